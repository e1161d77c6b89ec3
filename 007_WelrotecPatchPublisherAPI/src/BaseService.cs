namespace Welrotec.PatchPublisher.API;

/// <summary>
/// Base class for all API services that provides common functionality
/// </summary>
public abstract class BaseService
{
    /// <summary>
    /// Gets the fully qualified method name for logging
    /// </summary>
    /// <param name="method">The method name</param>
    /// <returns>Fully qualified method name</returns>
    protected virtual string GetFullMethodName(string method)
    {
        // GetType returns the runtime type, so a derived service logs under its own full name, not
        // under BaseService.
        return GetType().FullName + "." + method;
    }
}
