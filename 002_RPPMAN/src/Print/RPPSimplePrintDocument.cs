namespace RPPMAN.Print
{
    /// <summary>
    /// Prints lines of text as they are (the statistics lists), one after another at the left of
    /// the margins, on a page PAGE_WIDTH wide.
    /// </summary>
    public class RPPSimplePrintDocument : RPPPrintDocument
    {
        private readonly string[] m_lines;
        private readonly float m_page_width;

        public RPPSimplePrintDocument(string[] lines, float page_width)
            : base(null)
        {
            m_lines = lines;
            m_page_width = page_width;
            m_variable_table["FILE"] = DrawFILE;
        }

        protected override float PAGE_WIDTH { get { return m_page_width; } }

        protected override IndentUnits IndentUnit { get { return IndentUnits.DOTNET_FRAMEWORK; } }

        void DrawFILE()
        {
            foreach (var line in m_lines)
            {
                DrawTextLine(line);
            }
        }
    }
}
