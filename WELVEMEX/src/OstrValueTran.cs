/*
 * Carries a job together with its OstrInfo string.
 */
namespace WELVEMEX
{
    public class OstrValueTran
    {
        public CIRData.CData_Job Job { get; set; }
        public string OstrInfo { get; set; }
    }

}
