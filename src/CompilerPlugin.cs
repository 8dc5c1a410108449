/*
 * Plug-in entry for these commands. OnLoad defers to the base loader and prints a line to the
 * command line.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.PlugIns;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino.Render;

// Namespace is based on the project default namespace and folder structure
namespace SolsaNor
{
    public class CompilerPlugin : PlugIn
    {
        private static bool librariesLoaded = false;
        /// <summary>
        /// Only flips a static flag shared by every script command. After the first call it returns
        /// at once.
        /// </summary>
        internal static void LoadLibraries()
        {
            if (librariesLoaded)
                return;
            librariesLoaded = true;
        }

        protected override LoadReturnCode OnLoad(ref string errorMessage)
        {
            LoadReturnCode rc = base.OnLoad(ref errorMessage);
            RhinoApp.WriteLine("SolsaNor");

            return rc;
        }
    }
}
