/*
 * Acts as the host for a test. Building a TestHost installs it in the static plugin context as
 * both the log and the operations service, so it must be created before the plugin. It records log
 * calls as prefixed strings in Lines. Test parallelization is turned off, so tests run one at a
 * time over this shared static state.
 */
using System;
using System.Collections.Generic;
using Resto.Front.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    /// <summary>
    /// Does the host's part for a test: records the host log and answers for the terminal and,
    /// unless told there is none, the restaurant.
    /// </summary>
    internal sealed class TestHost : ILog, IOperationService, ITerminal, IRestaurant
    {
        public readonly List<string> Lines = new List<string>();
        private readonly bool hasRestaurant;

        public TestHost(bool hasRestaurant = true)
        {
            this.hasRestaurant = hasRestaurant;
            // A later TestHost replaces these static values, so only the newest instance receives
            // log lines.
            PluginContext.Log = this;
            PluginContext.Operations = this;
        }

        public Guid Id { get; } = Guid.NewGuid();

        public string Name => "Till 1";

        string IRestaurant.Name => "Corner Cafe";

        public string DepartmentCode => "D-01";

        public void Info(string message) => Lines.Add("INFO " + message);

        public void Warn(string message) => Lines.Add("WARN " + message);

        public void Error(string message) => Lines.Add("ERROR " + message);

        /// <summary>
        /// Keeps only the exception's type name after a pipe, e.g. "ERROR failed |
        /// InvalidOperationException".
        /// </summary>
        public void Error(string message, Exception exception) => Lines.Add("ERROR " + message + " | " + exception.GetType().Name);

        public ITerminal GetHostTerminal() => this;

        /// <summary>
        /// When hasRestaurant is false this returns null, so a test can reach the plugin's
        /// no-restaurant path.
        /// </summary>
        public IRestaurant GetHostRestaurant() => hasRestaurant ? this : null;
    }
}
