namespace WPF.MDI
{
    /// <summary>
    /// Look of the child windows' frames.
    /// </summary>
    public enum ThemeType
    {
        Expression
    }
}
