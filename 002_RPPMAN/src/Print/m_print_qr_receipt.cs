/*
 * Prints a narrow page 154 wide with no template rows; its constructor points the FILE variable at
 * a handler that draws only the QR code.
 */
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Print
{
    class 電子お薬手帳Document : 受付Document
    {
        protected override float PAGE_WIDTH { get { return 154; } }
        protected override RPPPrintDocument.IndentUnits IndentUnit { get { return RPPPrintDocument.IndentUnits.DOTNET_FRAMEWORK; } }

        internal 電子お薬手帳Document(I受付 受付)
            : base(受付, (ReceptDataSet.PRINTRow[])null)
        {
            m_variable_table["FILE"] = DrawFILE;
        }

        void DrawFILE() {
            DrawQRCode();
        }
    }
}
