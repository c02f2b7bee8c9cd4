namespace WPF.MDI
{
    /// <summary>
    /// The glyph of a MaximizedButtoncs and, in EventMaximizedButtonArgs, the button pressed.
    /// </summary>
    public enum ButonStyles
    {
        Maximize,
        MaximizedMinimize,
        MaximizedRestore,
        MaximizedClose,
        /// <summary>
        /// MdiManager (Monitor) tells the strip's presses apart under these two names.
        /// </summary>
        Close = MaximizedClose,
        Restore = MaximizedRestore
    }
}
