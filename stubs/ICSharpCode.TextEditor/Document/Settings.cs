// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. Folding, highlighting and view settings. A plain WinForms text box can
// neither fold nor colour text, so these are kept as set and have no effect.
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
    public enum LineViewerStyle
    {
        None,
        FullRow
    }

    public interface ITextEditorProperties
    {
        bool ConvertTabsToSpaces { get; }

        int IndentationSize { get; }
    }

    internal sealed class DefaultTextEditorProperties : ITextEditorProperties
    {
        public bool ConvertTabsToSpaces
        {
            get { return false; }
        }

        public int IndentationSize
        {
            get { return 4; }
        }
    }

    public interface IHighlightingStrategy
    {
    }

    internal sealed class DefaultHighlightingStrategy : IHighlightingStrategy
    {
    }

    public static class HighlightingStrategyFactory
    {
        public static IHighlightingStrategy CreateHighlightingStrategy(string name)
        {
            return new DefaultHighlightingStrategy();
        }
    }

    /// <summary>
    /// A region of the text that could be folded away; nothing folds, so nothing is kept of it.
    /// </summary>
    public class FoldMarker
    {
        public FoldMarker(IDocument document, int startLine, int startColumn, int endLine, int endColumn, string foldText)
        {
        }
    }

    public interface IFoldingStrategy
    {
        List<FoldMarker> GenerateFoldMarkers(IDocument document, string fileName, object parseInformation);
    }

    /// <summary>
    /// Holds the folding strategy. The text box cannot fold, so updating the foldings does
    /// nothing and the strategy is not asked.
    /// </summary>
    public class FoldingManager
    {
        public IFoldingStrategy FoldingStrategy { get; set; }

        public void UpdateFoldings(string fileName, object parseInfo)
        {
        }
    }
}
