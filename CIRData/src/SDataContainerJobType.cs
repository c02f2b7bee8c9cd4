/*
 * Static holder for one shared job type container. SetCDataContainer replaces any container
 * previously set.
 */
namespace CIRData
{
    public static class SDataContainerJobType
    {
        public static CDataContainer_JobType MCDataContainer_JobType;


        public static void SetCDataContainer(
            CDataContainer_JobType data)
        {
            MCDataContainer_JobType = data;
        }
    
        
        
    }
}
