namespace Monitor
{
    /// <summary>
    /// Channel numbers the monitor's connections announce in their message header. The status
    /// refresher polls on the tick channel, the number SocketCommTick starts with.
    /// </summary>
    public enum EConnChannel
    {
        Tick = 5000
    }
}
