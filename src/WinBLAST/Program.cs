using System;
using System.Windows.Forms;
using WinBLAST.xmlBlastOutput;

namespace WinBLAST {
    internal class Program {
        /// <summary>
        /// Opens the viewer on the BLAST XML report (-outfmt 5) named by the one argument.
        /// </summary>
        [STAThread]
        internal static int Main(string[] args) {
            if (args.Length != 1) {
                Console.Error.WriteLine("usage: WinBLAST.exe <BLAST XML report (blastn ... -outfmt 5)>");
                return 1;
            }
            BlastOutput report = XmlBlastOutputReader.read(args[0]);
            Application.Run(new XmlBlastOutputForm(report));
            return 0;
        }
    }
}
