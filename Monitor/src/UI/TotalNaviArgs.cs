namespace Monitor.UI
{
    /// <summary>
    /// 委托
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void TotalNaviEventHandler(object sender, WPF.MDI.EventTotalPanelArgs e);
}
