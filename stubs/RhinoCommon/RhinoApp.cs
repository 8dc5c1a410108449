// Stand-in for Rhino's RhinoCommon (Rhino is a CAD host program that is not rebuilt here):
// the command line is standard output, and the host's part runs plug-ins and their commands.
using System;
using System.Linq;
using Rhino.Commands;
using Rhino.PlugIns;

namespace Rhino
{
    public static class RhinoApp
    {
        public static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }

        public static void WriteLine(string format, object arg0)
        {
            Console.WriteLine(format, arg0);
        }

        /// <summary>
        /// The object that the loaded plug-in of this assembly name exposes; null when none is loaded.
        /// </summary>
        public static object GetPlugInObject(string plugIn)
        {
            return PlugIn.Loaded.FirstOrDefault(p => p.GetType().Assembly.GetName().Name == plugIn)?.GetPlugInObject();
        }

        /// <summary>
        /// Runs the loaded command of this English name against the active document; true when it succeeds.
        /// </summary>
        public static bool RunScript(string script)
        {
            var command = PlugIn.Loaded.SelectMany(p => p.Commands).FirstOrDefault(c => c.EnglishName == script);
            return command != null && command.Run(RhinoDoc.ActiveDoc, RunMode.Scripted) == Result.Success;
        }
    }

    public class RhinoDoc
    {
        public static RhinoDoc ActiveDoc { get; } = new RhinoDoc();
    }
}
