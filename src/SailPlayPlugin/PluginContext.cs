using Resto.Front.Api;

namespace SailPlayPlugin
{
    /// <summary>
    /// The integration's context: the host services it works with.
    /// </summary>
    public static class PluginContext
    {
        public static IOperationService Operations { get; private set; }

        public static void Initialize()
        {
            Operations = Resto.Front.Api.PluginContext.Operations;
        }
    }
}
