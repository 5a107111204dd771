/*
 * Exposes a PrintEventArgs through IPrintEventArgs, forwarding PrintAction reads and Cancel writes
 * to the wrapped arguments.
 */
using System.Drawing.Printing;

namespace RPPMAN.Print
{
    internal class PrintEventArgsAdapter : IPrintEventArgs
    {
        private readonly PrintEventArgs e;

        internal PrintEventArgsAdapter(PrintEventArgs e)
        {
            this.e = e;
        }

        public PrintAction PrintAction => e.PrintAction;

        public bool Cancel { set => e.Cancel = value; }
    }
}
