namespace CIRComm
{
    /// <summary>
    /// Reply record for 2725, named by CommInfo. Nothing sends 2725, so it has no fields.
    /// </summary>
    public class RecvInfo2725
    {
    }
}
