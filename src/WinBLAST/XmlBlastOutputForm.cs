/*
 * Shows a BLAST result as a tree and, when a score node is clicked, prints that alignment's
 * sequences below it. The constructor calls updateTree, which walks iterations, hits and HSPs by
 * setting the result's current position at each level before reading values, while addHit and
 * addHspInfo add the child nodes. The mouse handler reverses this: it turns the clicked node's
 * tree indexes back into 1-based iteration, hit and HSP numbers and sets them on the stored
 * result. Both paths move the same cursor, so every read must follow the matching set calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinBLAST.xmlBlastOutput;

namespace WinBLAST {
    internal class XmlBlastOutputForm : Form {
        private System.Windows.Forms.TreeView m_results;
        private System.Windows.Forms.TextBox m_seqOutput;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Kept so the click handler can move its cursor to the clicked HSP and read that
        /// alignment's sequences.
        /// </summary>
        private BlastOutput m_blastOutput;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        internal XmlBlastOutputForm(BlastOutput blastOutput) {
            InitializeComponent();

            // The tree is built from the parameter before the field is assigned; clicks can only
            // arrive after construction, when the field is set.
            updateTree(blastOutput);
            m_blastOutput = blastOutput;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XmlBlastOutputForm));
            this.m_results = new System.Windows.Forms.TreeView();
            this.m_seqOutput = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_results
            // 
            this.m_results.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.m_results.ImageIndex = -1;
            this.m_results.Location = new System.Drawing.Point(8, 8);
            this.m_results.Name = "m_results";
            this.m_results.SelectedImageIndex = -1;
            this.m_results.Size = new System.Drawing.Size(560, 408);
            this.m_results.TabIndex = 0;
            this.m_results.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_results_MouseUp);
            // 
            // m_seqOutput
            // 
            this.m_seqOutput.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.m_seqOutput.Font = new System.Drawing.Font("Lucida Console", 8.25f,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_seqOutput.Location = new System.Drawing.Point(104, 424);
            this.m_seqOutput.Multiline = true;
            this.m_seqOutput.Name = "m_seqOutput";
            this.m_seqOutput.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.m_seqOutput.Size = new System.Drawing.Size(464, 56);
            this.m_seqOutput.TabIndex = 1;
            this.m_seqOutput.Text = "";
            this.m_seqOutput.WordWrap = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(8, 424);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Query Sequence:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.Location = new System.Drawing.Point(8, 448);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Hit Sequence:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // XmlBlastOutputForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(576, 485);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_seqOutput);
            this.Controls.Add(this.m_results);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "XmlBlastOutputForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Blast Results Viewer";
            this.ResumeLayout(false);
        }
        #endregion

        private void m_results_MouseUp(object sender, MouseEventArgs e) {
            // See what was clicked.

            TreeNode node = m_results.GetNodeAt(e.X, e.Y);
            if (node == null) return;

            // Only HSP nodes carry this prefix, so clicks on iteration, hit, detail or length
            // nodes do nothing.
            if (!node.Text.StartsWith("Score: ")) return;

            // This must be a result node. I can write info to m_seqOutput.

            int hspNum = node.Index - 1; // There are "Molecule: " and "Length: " nodes on the beginning of parent's list.
            TreeNode hitNode = node.Parent;
            // Hit nodes start at index 0 under their iteration node, so one is added for the
            // 1-based hit number.
            int hitNum = hitNode.Index + 1;
            TreeNode iterNode = hitNode.Parent;
            // Top-level index 0 holds the query length node, so the first iteration node has index
            // 1 and already matches the 1-based count.
            int iterNum = iterNode.Index;

            // Set outer to inner, in the same order updateTree used when building the nodes.
            m_blastOutput.setCurrentIteration(iterNum);
            m_blastOutput.setCurrentHit(hitNum);
            m_blastOutput.setCurrentHsp(hspNum);

            // The text box uses a monospaced font without word wrap, so the three lines stay
            // aligned column by column.
            m_seqOutput.Text =
                m_blastOutput.getQSeq() + "\r\n" +
                m_blastOutput.getMidLine() + "\r\n" +
                m_blastOutput.getHSeq();
        }

        /// <summary>
        /// Clears and rebuilds the whole tree; BeginUpdate and EndUpdate hold off redrawing until
        /// all nodes are added.
        /// </summary>
        internal void updateTree(BlastOutput blastOutput) {
            m_results.BeginUpdate();
            m_results.Nodes.Clear();
            m_results.Nodes.Add(new TreeNode("Length: " + blastOutput.getQueryLength()));
            // Counts are 1-based and inclusive; with zero iterations only the query length node is
            // shown.
            for (int i = 1; i <= blastOutput.getNumOfIteration(); ++i) {
                blastOutput.setCurrentIteration(i);
                int numOfHits = blastOutput.getNumOfHits();
                TreeNode hitRoot = new TreeNode("Hits: " + numOfHits + " Molecules");
                m_results.Nodes.Add(hitRoot);
                for (int j = 1; j <= numOfHits; ++j) {
                    blastOutput.setCurrentHit(j);
                    addHit(blastOutput, hitRoot);
                }
                hitRoot.Expand();
            }
            m_results.EndUpdate();
        }

        private void addHit(BlastOutput blastOutput, TreeNode iterationRoot) {
            int numOfHsps = blastOutput.getNumOfHsps();
            TreeNode hitNode = new TreeNode(blastOutput.getHitID()
                + "(" + numOfHsps + " elements)");
            iterationRoot.Nodes.Add(hitNode);
            // The click handler's index offset depends on exactly these two nodes preceding the
            // HSP nodes.
            hitNode.Nodes.Add(new TreeNode("Molecule: "
                + blastOutput.getHitDef()));
            hitNode.Nodes.Add(new TreeNode("Length: "
                + blastOutput.getHitLength()));

            for (int j = 1; j <= numOfHsps; ++j) {
                blastOutput.setCurrentHsp(j);
                TreeNode hspNode = new TreeNode("Score: "
                    + blastOutput.getScore() + " (Bits: "
                    + blastOutput.getBitScore()
                    + "), Expectation: "
                    + blastOutput.getEValue());
                hitNode.Nodes.Add(hspNode);
                addHspInfo(blastOutput, hspNode);
            }
            hitNode.Expand();
        }

        private void addHspInfo(BlastOutput blastOutput, TreeNode hspRoot) {
            double identity = blastOutput.getIdentity();
            double gaps = blastOutput.getGaps();
            double alignLength = blastOutput.getAlignLength();
            // Percentages are truncated, not rounded: 47 identities over 50 gives 94.0, while 2
            // gaps over 3 gives 66.
            int ident = (int) (identity / alignLength * 100.0);
            int gap = (int) (gaps / alignLength * 100.0);
            hspRoot.Nodes.Add(new TreeNode("Identities: " + identity +
                    "/" + alignLength + " ("
                    + ident + "%)"));
            if (gaps > 0) {     // Do not write it if gaps are 0
                hspRoot.Nodes.Add(new TreeNode("Gaps: " + gaps +
                        "/" + alignLength + " ("
                        + gap + "%)"));
            }
            int queryFrom = blastOutput.getQueryFrom();
            int queryTo = blastOutput.getQueryTo();
            bool complementary = false;
            // A reversed query range marks the alignment as complementary; the range is then shown
            // in ascending order.
            if (queryFrom > queryTo) {
                int itmp = queryFrom;
                queryFrom = queryTo;
                queryTo = itmp;
                complementary = true;
            }
            hspRoot.Nodes.Add(new TreeNode("Query: " + queryFrom +
                    "-" + queryTo + "; Direct"));
            // In the complementary case the hit ends are swapped too: from 10 to 50 is shown as
            // 50-10.
            int hitFrom = complementary ? blastOutput.getHitTo()
                : blastOutput.getHitFrom();
            int hitTo = complementary ? blastOutput.getHitFrom()
                : blastOutput.getHitTo();
            hspRoot.Nodes.Add(new TreeNode("Hit: " + hitFrom +
                    "-" + hitTo + "; " + (complementary ? "Complementary" : "Direct")));
        }
    }
}
