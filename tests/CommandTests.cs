using System;
using System.IO;
using Rhino;
using Rhino.PlugIns;
using Xunit;

namespace SolsaNor.Tests
{
    /// <summary>
    /// Loads Grasshopper and the plug-in once, as the example does, and runs the commands by name.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// This is a field initializer, so loading happens when xUnit builds the fixture, once for
        /// all tests in the class.
        /// </summary>
        public readonly string LoadOutput = CommandTests.Capture(() =>
        {
            PlugIn.LoadPlugIn(Path.Combine(AppContext.BaseDirectory, "Grasshopper.dll"));
            PlugIn.LoadPlugIn(Path.Combine(AppContext.BaseDirectory, "SolsaNor.dll"));
        });
    }

    public class CommandTests : IClassFixture<Host>
    {
        private readonly Host host;

        public CommandTests(Host host)
        {
            this.host = host;
        }

        internal static string Capture(Action action)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally so that an action that throws does not leave later output
                // redirected.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private static void RunsTwiceWriting(string command, string line)
        {
            // The second run must write the same single line, so a command that writes only on its
            // first run fails.
            for (int run = 0; run < 2; run++)
            {
                bool succeeded = false;
                string output = Capture(() => succeeded = RhinoApp.RunScript(command));
                Assert.True(succeeded, command);
                Assert.Equal(line + Environment.NewLine, output);
            }
        }

        [Fact]
        public void LoadingThePlugInAnnouncesIt()
        {
            Assert.Equal("SolsaNor" + Environment.NewLine, host.LoadOutput);
        }

        [Fact]
        public void EachPythonCommandRunsItsOwnScriptTwice()
        {
            foreach (string command in new[] { "DordedexGHOST", "DordedexKITE", "DordedexTUNE", "DordedexWING", "DK_Load" })
                RunsTwiceWriting(command, command);
        }

        [Fact]
        public void EachDefinitionCommandSolvesItsOwnDefinitionTwice()
        {
            foreach (string command in new[] { "DK_Dordedex_Ghost", "DK_Dordedex_Kite", "DK_Dordedex_Tune", "DK_Dordedex_Wing" })
                RunsTwiceWriting(command, "Solved " + command);
        }
    }
}
