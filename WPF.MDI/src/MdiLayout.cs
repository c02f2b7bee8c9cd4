namespace WPF.MDI
{
    /// <summary>
    /// How MdiContainer arranges its children that are not minimized.
    /// </summary>
    public enum MdiLayout
    {
        Cascade,
        Horizontal,
        Vertical
    }
}
