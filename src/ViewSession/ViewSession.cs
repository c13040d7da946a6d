using Serilog;

namespace Awesome.Iiko.ViewSession
{
    /// <summary>
    /// The plugin's view session, open from before the integration runs until after it stops.
    /// </summary>
    public static class ViewSession
    {
        public static void Initialize()
        {
            Log.Information("View session opened.");
        }

        public static void Shutdown()
        {
            Log.Information("View session closed.");
        }
    }
}
