/*
 * xUnit tests for XmlBlastOutputReader against report.xml. The first test reads the report under a
 * comma-decimal culture and then moves through the model with the 1-based setCurrentIteration,
 * setCurrentHit and setCurrentHsp. It checks counts, strings and parsed numbers at each level. The
 * second test checks that BlastOutput.ToString lists the fields in document order, searching for
 * each fragment only after the end of the previous match.
 */
using System;
using System.Globalization;
using System.Threading;
using WinBLAST.xmlBlastOutput;
using Xunit;

namespace WinBLAST.Tests {
    public class ReaderTests {
        /// <summary>
        /// Read under a culture whose decimal separator is a comma: BLAST writes its doubles with
        /// a point whatever the locale.
        /// </summary>
        [Fact]
        public void readFillsTheModel() {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            BlastOutput report;
            try {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // Only the read runs under de-DE; the assertions after the finally block run under
                // the original culture.
                report = XmlBlastOutputReader.read("report.xml");
            } finally {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal("60", report.getQueryLength());
            // There are three iterations with one, two and zero hits, matching the three "Hits:"
            // nodes in the form tree.
            Assert.Equal(3, report.getNumOfIteration());
            report.setCurrentIteration(1);
            Assert.Equal(1, report.getNumOfHits());
            report.setCurrentIteration(3);
            Assert.Equal(0, report.getNumOfHits());

            report.setCurrentIteration(2);
            Assert.Equal(2, report.getNumOfHits());
            report.setCurrentHit(1);
            Assert.Equal("gnl|BL_ORD_ID|1", report.getHitID());
            report.setCurrentHsp(1);
            // The model returns 48 and 35 here, while the form tree shows this HSP as "Query:
            // 35-48", so these asserts fix the model's own order.
            Assert.Equal(48, report.getQueryFrom());
            Assert.Equal(35, report.getQueryTo());

            report.setCurrentHit(2);
            Assert.Equal("s3 third subject", report.getHitDef());
            Assert.Equal("120", report.getHitLength());
            Assert.Equal(2, report.getNumOfHsps());
            report.setCurrentHsp(2);
            // Exact double equality holds because the text "24.3" parsed with the invariant
            // culture gives the same double as the literal 24.3.
            Assert.Equal(24.3, report.getBitScore());
            Assert.Equal("13", report.getScore());
            Assert.Equal(0.0083, report.getEValue());
            // The nine getters are compared as one array, in the order shown, so a single failure
            // reports every value.
            Assert.Equal(new int[] { 21, 38, 40, 58, 1, 17, 17, 2, 20 }, new int[] {
                report.getQueryFrom(), report.getQueryTo(), report.getHitFrom(), report.getHitTo(),
                report.getHitFrame(), report.getIdentity(), report.getPositive(), report.getGaps(),
                report.getAlignLength() });
            Assert.Equal("CCGTA--GGATCCTAGGCAT", report.getQSeq());
            Assert.Equal("|||||  |||||||||| ||", report.getMidLine());
            Assert.Equal("CCGTACTGGATCCTAGGGAT", report.getHSeq());

            String text = report.ToString();
            Assert.Contains("Reference: Zhang & Miller (2000), \"A greedy algorithm\"\n", text);
            Assert.Contains("Query Sequence: ACGTTGCAAGGCTTACCGATCGATTACAGGCATCCGATAGCTTAGCCGATAGGCTAACGT\n", text);
            Assert.Contains("Parameters Entrez Query: all[filter]\n", text);
            // The report-level statistics close the text. Their kappa 0.41 differs from the 0.46
            // of iteration 3 that the other test finds, which shows that the inIteration split
            // keeps the two apart.
            Assert.EndsWith("Kappa: 0.41\nLambda: 0.625\nEntropy: 0.78", text);
        }

        [Fact]
        public void textReportListsTheReportInOrder() {
            String text = XmlBlastOutputReader.read("report.xml").ToString();
            String[] parts = {
                "Program: blastn\nVersion: BLASTN 2.12.0+\n",
                "Database: testdb\nQuery ID: Query_1\nQuery Definition: q1 first query\nQuery Length: 60\n",
                "Parameters Matrix: BLOSUM62\nParameters Expect: 10\nParameters Include: 0.005\n"
                    + "Parameters SC Match: 1\nParameters SC Mismatch: -2\nParameters Gap Open: 5\n"
                    + "Parameters Gap Extend: 2\nParameters Filter: L;m;\nParameters Pattern: GATC\n",
                "Iteration Number: 1\nQuery ID: Query_1\n",
                "Hit Number: 1\nHit ID: gnl|BL_ORD_ID|0\nHit Definition: s1 first subject\n"
                    + "Hit Accession: 0\nHit Length: 120\n",
                "Hsp Number: 1\nBit Score: 38.1576\nScore: 20\nE-Value: 2.39556E-13\n",
                "Number of Sequences: 3\nDB Length: 330\nHsp Length: 9\n",
                "Message: \n",
                "Iteration Number: 2\nQuery ID: Query_2\nQuery Definition: q2 second query\nQuery Length: 50\n",
                "Query From: 48\nQuery To: 35\nHit From: 5\nHit To: 18\n",
                "Hit Number: 2\n",
                "Hsp Number: 1\n",
                "Hsp Number: 2\n",
                "Query Frame: 1\nHit Frame: 1\nIdentity: 17\nPositive: 17\nGaps: 2\n"
                    + "Alignment Length: 20\nScore Density: 0.5\n"
                    + "CCGTA--GGATCCTAGGCAT\n|||||  |||||||||| ||\nCCGTACTGGATCCTAGGGAT\n",
                "Hsp Length: 8\n",
                "Iteration Number: 3\n",
                "Hsp Length: 7\nEffective Space: 6969\nKappa: 0.46\nLambda: 1.28\nEntropy: 0.85\n"
                    + "Message: No hits found\n",
                "Number of Sequences: 3\nDB Length: 330\nHsp Length: 0\n",
            };
            // Each search starts after the previous match, so the fragments must appear in array
            // order. Ordinal comparison keeps the search independent of the culture. The four "Hsp
            // Length" fragments (9, 8, 7, then 0) therefore pin each iteration's statistics ahead
            // of the report-level ones.
            int at = 0;
            foreach (String part in parts) {
                int found = text.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "missing in order: " + part);
                at = found + part.Length;
            }
        }
    }
}
