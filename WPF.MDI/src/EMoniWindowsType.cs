namespace WPF.MDI
{
    /// <summary>
    /// Kind of monitor page (MoniWindowBase.PageType). MoniApp is 0: the project page passes a
    /// literal 0.
    /// </summary>
    public enum EMoniWindowsType
    {
        MoniApp = 0,
        MoniFlow,
        MoniModul,
        MoniTitle,
        MoniJob,
        MoniGraph
    }
}
