/*
 * Holds one shared CIRImageManager, so the cached images load only once.
 */
namespace CIRResources
{
    public static class SImageManager
    {
        public static CIRImageManager ImageManager = new CIRImageManager();
    }
}
