/*
 * Starts the plugin: the constructor configures Serilog to write to Sentry and the Resto log,
 * initializes the view session, then runs the SailPlay plugin with a stack for its disposables.
 * Dispose reverses this by stopping the plugin, disposing the stacked items newest first, shutting
 * the view session down, and flushing the logger. Each cleanup step catches its own exceptions so
 * later steps still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Attributes.JetBrains;
using Serilog;
using Serilog.Events;

namespace Plugin
{
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin, IDisposable
    {
        /// <summary>
        /// Passed to SailPlayPlugin.Plugin.Run to collect disposables; Dispose pops them, so the
        /// newest is released first.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            // A startup failure is written to the Resto log and swallowed, so construction
            // completes even when the plugin did not start.
            try
            {
                InitializeComponents();
                Awesome.Iiko.ViewSession.ViewSession.Initialize();
                SailPlayPlugin.Plugin.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }
        
        private void InitializeComponents()
        {
            // Runs first so that anything logged through Serilog during PluginContext
            // initialization reaches the configured sinks.
            InitializeLogger();
            SailPlayPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = Consts.SentryDsn;
                    item.SendDefaultPii = true;
                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 100;
                    item.Environment = Consts.ReleaseType;
                    item.Release = Consts.ReleaseVersion;
                    // Information-level logs become breadcrumbs attached to later events; only
                    // Warning and above are sent as Sentry events.
                    item.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    item.MinimumEventLevel = LogEventLevel.Warning;
                    item.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    item.DefaultTags.Add("SourceName", Consts.SourceName);
                    item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            // Terminal and restaurant are read once at logger setup, so these tags stay fixed for
            // the logger's lifetime.
            var host = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", host.Id.ToString());
            item.DefaultTags.Add("TerminalName", host.Name);
            var restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }
        
        [UsedImplicitly]
        public void Dispose()
        {
            // The plugin is stopped before its subscriptions are disposed; an
            // InvalidComObjectException here is ignored without logging, and other errors are
            // logged.
            try
            {
                SailPlayPlugin.Plugin.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop()
                        .Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                Awesome.Iiko.ViewSession.ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Closes the Serilog sinks; the final message goes straight to PluginContext.Log
            // because Serilog is closed by then.
            Log.CloseAndFlush();
            PluginContext.Log.Info(@"Plugin stopped.");
        }
    }
}
