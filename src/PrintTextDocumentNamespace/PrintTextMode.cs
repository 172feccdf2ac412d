using System.Windows.Forms;

namespace PrintTextDocumentNamespace
{
    // PrintTextMode indicates whether we'll wrap longer text, or truncate it.
    public enum PrintTextMode { WrapText, Truncate, BannerLike };
}
