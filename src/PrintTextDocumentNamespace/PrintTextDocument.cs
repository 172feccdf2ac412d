using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace PrintTextDocumentNamespace
{
    // PrintTextDocument prints the lines of a text file, in PrintFont, over as many pages as they need.
    public class PrintTextDocument : PrintDocument
    {
        #region FIELDS

        private string _pathToTextFile;
        private Font _printFont = new Font("Courier New", 10);
        private bool _printLineNumbers;
        private PrintTextMode _printMode = PrintTextMode.WrapText;

        // The file's lines still to be printed, and the rest of a wrapped line, printed before them.
        private Queue<string> _pendingLines;
        private string _restOfWrappedLine;

        #endregion FIELDS

        #region CONSTRUCTORS

        public PrintTextDocument(string pathToTextFile)
        {
            _pathToTextFile = pathToTextFile;
            this.DocumentName = Path.GetFileName(pathToTextFile);
        }// overloaded constructor

        #endregion CONSTRUCTORS

        #region PROPERTIES

        public Font PrintFont
        {
            get { return _printFont; }
            set { _printFont = value; }
        }// PrintFont

        public bool PrintLineNumbers
        {
            get { return _printLineNumbers; }
            set { _printLineNumbers = value; }
        }// PrintLineNumbers

        public PrintTextMode PrintMode
        {
            get { return _printMode; }
            set { _printMode = value; }
        }// PrintMode

        #endregion PROPERTIES

        #region METHODS

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            _pendingLines = new Queue<string>();
            _restOfWrappedLine = null;
            string[] lines = File.ReadAllLines(_pathToTextFile);
            for (int i = 0; i < lines.Length; i++)
            {
                _pendingLines.Enqueue(_printLineNumbers ? (i + 1).ToString() + ": " + lines[i] : lines[i]);
            }
        }// OnBeginPrint

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            // The margins are in hundredths of an inch. Mono's printer graphics take coordinates
            // in points whatever their PageUnit, .NET's in hundredths of an inch.
            float scale = Type.GetType("Mono.Runtime") != null ? 0.72f : 1f;
            float left = e.MarginBounds.Left * scale;
            float width = e.MarginBounds.Width * scale;
            float bottom = e.MarginBounds.Bottom * scale;
            float lineHeight = _printFont.GetHeight(100f * scale);
            float y = e.MarginBounds.Top * scale;

            // At least one line goes on every page, however large the font.
            do
            {
                if (_restOfWrappedLine == null && _pendingLines.Count == 0)
                {
                    break;
                }
                string line = _restOfWrappedLine ?? _pendingLines.Dequeue();
                _restOfWrappedLine = null;
                int fits = charactersThatFit(e.Graphics, line, width);
                if (fits < line.Length && _printMode == PrintTextMode.WrapText)
                {
                    _restOfWrappedLine = line.Substring(fits).TrimStart();
                }
                e.Graphics.DrawString(line.Substring(0, fits), _printFont, Brushes.Black, left, y);
                y += lineHeight;
            } while (y + lineHeight <= bottom);

            e.HasMorePages = _restOfWrappedLine != null || _pendingLines.Count > 0;
        }// OnPrintPage

        // The length of the longest start of the line that fits the width, cut after a space where
        // there is one.
        private int charactersThatFit(Graphics g, string line, float width)
        {
            if (g.MeasureString(line, _printFont).Width <= width)
            {
                return line.Length;
            }
            int low = 1;
            int high = line.Length;
            while (low < high)
            {
                int middle = (low + high + 1) / 2;
                if (g.MeasureString(line.Substring(0, middle), _printFont).Width <= width)
                {
                    low = middle;
                }
                else
                {
                    high = middle - 1;
                }
            }
            int lastSpace = line.LastIndexOf(' ', low - 1);
            return lastSpace > 0 ? lastSpace + 1 : low;
        }// charactersThatFit

        #endregion METHODS
    }// PrintTextDocument
}
