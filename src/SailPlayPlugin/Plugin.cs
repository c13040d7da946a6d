/*
 * Logs the integration's start, with its release and the host terminal's name, and its stop. The
 * terminal comes from SailPlayPlugin's PluginContext, which must be initialized before Run or the
 * lookup throws.
 */
using System;
using System.Collections.Generic;
using Plugin;
using Serilog;

namespace SailPlayPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            Log.Information(
                "{ProjectName:l} {ReleaseVersion:l} ({ReleaseType:l}) started on terminal {TerminalName:l}.",
                projectName,
                releaseVersion,
                releaseType,
                PluginContext.Operations.GetHostTerminal().Name);
        }

        public static void Stop()
        {
            Log.Information("{PluginName:l} stopped.", Consts.PluginName);
        }
    }
}
