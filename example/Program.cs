using System;
using Resto.Front.Api;

namespace Example
{
    /// <summary>
    /// Does the POS host's part: hands the plugin a console log and a terminal and restaurant from
    /// the command line, creates the plugin, and disposes it on Enter. It starts the plugin as the
    /// host does once its licence check has passed, and neither checks nor grants that licence.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: Example.exe <terminal name> <restaurant name> <department code>");
                return 1;
            }

            PluginContext.Log = new ConsoleLog();
            PluginContext.Operations = new Host(args[0], args[1], args[2]);
            var plugin = new Plugin.EntryPoint();
            Console.WriteLine("Press Enter to stop the plugin.");
            Console.ReadLine();
            plugin.Dispose();
            return 0;
        }

        private sealed class ConsoleLog : ILog
        {
            public void Info(string message) => Console.WriteLine("INFO " + message);

            public void Warn(string message) => Console.WriteLine("WARN " + message);

            public void Error(string message) => Console.WriteLine("ERROR " + message);

            public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
        }

        private sealed class Host : IOperationService, ITerminal, IRestaurant
        {
            private readonly string restaurantName;

            public Host(string terminalName, string restaurantName, string departmentCode)
            {
                Name = terminalName;
                this.restaurantName = restaurantName;
                DepartmentCode = departmentCode;
            }

            public Guid Id { get; } = Guid.NewGuid();

            public string Name { get; }

            string IRestaurant.Name => restaurantName;

            public string DepartmentCode { get; }

            public ITerminal GetHostTerminal() => this;

            public IRestaurant GetHostRestaurant() => this;
        }
    }
}
