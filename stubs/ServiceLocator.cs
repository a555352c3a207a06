// Stands in for Microsoft.Practices.ServiceLocation (the old service locator library, not served by NuGet here):
// ServiceLocator.Current hands on to the package CommonServiceLocator 2.0.5. The host sets the locator with
// CommonServiceLocator.ServiceLocator.SetLocatorProvider(...) and registers the services the library resolves.
namespace Microsoft.Practices.ServiceLocation
{
    public static class ServiceLocator
    {
        public static CommonServiceLocator.IServiceLocator Current => CommonServiceLocator.ServiceLocator.Current;
    }
}
