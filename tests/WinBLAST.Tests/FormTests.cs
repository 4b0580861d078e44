/*
 * xUnit tests for XmlBlastOutputForm, built from report.xml through XmlBlastOutputReader. They use
 * reflection to read the form's private tree and text box fields and to call the TreeView's
 * protected OnMouseUp, so a click can be simulated without real input. One test flattens the tree
 * into indented text and compares it with the whole expected layout. Another clicks nodes and
 * checks the alignment that is shown, and the last runs Program.Main with no arguments and
 * captures standard error.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WinBLAST.xmlBlastOutput;
using Xunit;

namespace WinBLAST.Tests {
    public class FormTests {
        /// <summary>
        /// Builds the window as Main does.
        /// </summary>
        private static XmlBlastOutputForm openForm() {
            // The relative path is resolved against the current directory when the test runs.
            return new XmlBlastOutputForm(XmlBlastOutputReader.read("report.xml"));
        }

        /// <summary>
        /// If no field has that name, GetField returns null and the call throws, so renaming a form
        /// field shows up here as a test failure.
        /// </summary>
        private static T field<T>(XmlBlastOutputForm form, String name) {
            return (T) typeof(XmlBlastOutputForm)
                .GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Walks the tree depth-first in display order and indents each level by two more spaces.
        /// For example, a hit node sits at "  " and its Molecule child at "    ".
        /// </summary>
        private static void list(TreeNodeCollection nodes, String indent, StringBuilder text) {
            foreach (TreeNode node in nodes) {
                text.Append(indent).Append(node.Text).Append('\n');
                list(node.Nodes, indent + "  ", text);
            }
        }

        [Fact]
        public void treeShowsEveryIterationHitAndHsp() {
            using (XmlBlastOutputForm form = openForm()) {
                StringBuilder text = new StringBuilder();
                list(field<TreeView>(form, "m_results").Nodes, "", text);
                // Percentages in the expected text are truncated, not rounded. For example, 13/14
                // is 92.86% and appears as 92%.
                Assert.Equal(
                    "Length: 60\n" +
                    "Hits: 1 Molecules\n" +
                    "  gnl|BL_ORD_ID|0(1 elements)\n" +
                    "    Molecule: s1 first subject\n" +
                    "    Length: 120\n" +
                    "    Score: 20 (Bits: 38.1576), Expectation: 2.39556E-13\n" +
                    "      Identities: 20/20 (100%)\n" +
                    "      Query: 1-20; Direct\n" +
                    "      Hit: 11-30; Direct\n" +
                    "Hits: 2 Molecules\n" +
                    "  gnl|BL_ORD_ID|1(1 elements)\n" +
                    "    Molecule: s2 second subject\n" +
                    "    Length: 90\n" +
                    "    Score: 14 (Bits: 26.5), Expectation: 0.0021\n" +
                    "      Identities: 13/14 (92%)\n" +
                    "      Query: 35-48; Direct\n" +
                    "      Hit: 18-5; Complementary\n" +
                    "  gnl|BL_ORD_ID|2(2 elements)\n" +
                    "    Molecule: s3 third subject\n" +
                    "    Length: 120\n" +
                    "    Score: 16 (Bits: 30.1), Expectation: 1.5E-05\n" +
                    "      Identities: 16/16 (100%)\n" +
                    "      Query: 1-16; Direct\n" +
                    "      Hit: 101-116; Direct\n" +
                    "    Score: 13 (Bits: 24.3), Expectation: 0.0083\n" +
                    "      Identities: 17/20 (85%)\n" +
                    "      Gaps: 2/20 (10%)\n" +
                    "      Query: 21-38; Direct\n" +
                    "      Hit: 40-58; Direct\n" +
                    "Hits: 0 Molecules\n",
                    text.ToString());
            }
        }

        /// <summary>
        /// Raises the tree's MouseUp as the TreeView does, at the middle of the node's bounds.
        /// </summary>
        private static void mouseUp(TreeView tree, TreeNode node) {
            // Expands the parents and scrolls the node into view, so that Bounds describes a
            // visible row that hit-testing can find.
            node.EnsureVisible();
            Rectangle bounds = node.Bounds;
            // Calling the protected OnMouseUp raises MouseUp to the form's handlers just as a real
            // release of the left button would.
            typeof(TreeView).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1,
                    bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0) });
        }

        [Fact]
        public void clickOnScoreShowsThatAlignment() {
            using (XmlBlastOutputForm form = openForm()) {
                // Showing the form creates the window handles that node bounds and hit-testing
                // need.
                form.Show();
                TreeView tree = field<TreeView>(form, "m_results");
                TextBox seqOutput = field<TextBox>(form, "m_seqOutput");
                // Root index 2 is the second "Hits:" node, because index 0 is "Length: 60". Its
                // child at index 1 is the s3 hit, whose children are Molecule, Length and two
                // Score nodes.
                TreeNode hit = tree.Nodes[2].Nodes[1];

                mouseUp(tree, hit.Nodes[3]);
                // The lines are joined with "\r\n" because that is the break a multiline TextBox
                // shows.
                String shown = "CCGTA--GGATCCTAGGCAT\r\n|||||  |||||||||| ||\r\nCCGTACTGGATCCTAGGGAT";
                Assert.Equal(shown, seqOutput.Text);

                // Clicking the Molecule node after a Score node must leave the text box showing
                // the previous alignment.
                mouseUp(tree, hit.Nodes[0]);
                Assert.Equal(shown, seqOutput.Text);
            }
        }

        [Fact]
        public void mainWithoutReportPrintsUsage() {
            // Standard error is restored in the finally block, so other tests are not left writing
            // into this StringWriter when an assertion fails.
            TextWriter error = Console.Error;
            StringWriter usage = new StringWriter();
            try {
                Console.SetError(usage);
                Assert.NotEqual(0, Program.Main(new String[0]));
            } finally {
                Console.SetError(error);
            }
            Assert.StartsWith("usage: ", usage.ToString());
        }
    }
}
