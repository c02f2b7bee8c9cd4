using CIRResources;
using Xunit;

namespace CIR.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryCommonIconHasASlotInsideTheImageList()
        {
            Assert.Equal((int)ECommonICON.endvalue - 1, (int)ECommonICON.NULLICON);
        }
    }
}
