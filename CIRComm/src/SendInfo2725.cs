namespace CIRComm
{
    /// <summary>
    /// Request record for 2725 (deleting one module of a flow), named by CommInfo. Nothing sends
    /// 2725 (modules are deleted through 2721), so it has no fields.
    /// </summary>
    public class SendInfo2725
    {
    }
}
