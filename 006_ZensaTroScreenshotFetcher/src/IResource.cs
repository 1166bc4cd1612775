/*
 * Contract for a refreshable resource whose current instance can be handed off.
 */
namespace ZensaTro.ScreenshotFetcher
{
    public interface IResource<T>
    {
        void NewResourceInstance(out T oldInstance);
        void UpdateResource();
    }
}
