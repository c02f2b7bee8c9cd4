// Stand-in for the ICSharpCode text editor, written from this repo's callers: it is not the
// original library. The Designer imports this namespace but uses nothing from it; a namespace
// only exists in an assembly through a type, so this empty internal class gives it one.
namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
    internal static class NamespaceMarker
    {
    }
}
