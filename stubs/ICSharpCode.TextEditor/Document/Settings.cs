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
        string Name { get; }
    }

    internal sealed class NamedHighlightingStrategy : IHighlightingStrategy
    {
        public NamedHighlightingStrategy(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class HighlightingStrategyFactory
    {
        public static IHighlightingStrategy CreateHighlightingStrategy(string name)
        {
            return new NamedHighlightingStrategy(name);
        }
    }

    /// <summary>
    /// A region of the text that could be folded away.
    /// </summary>
    public class FoldMarker
    {
        public FoldMarker(IDocument document, int startLine, int startColumn, int endLine, int endColumn, string foldText)
        {
            StartLine = startLine;
            StartColumn = startColumn;
            EndLine = endLine;
            EndColumn = endColumn;
            FoldText = foldText;
        }

        public int StartLine { get; private set; }

        public int StartColumn { get; private set; }

        public int EndLine { get; private set; }

        public int EndColumn { get; private set; }

        public string FoldText { get; private set; }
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
