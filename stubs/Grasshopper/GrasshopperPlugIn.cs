// Stand-in for Grasshopper (a part of the Rhino host that is not rebuilt here): the plug-in that Rhino
// loads, whose plug-in object runs a document as a command.
using Rhino;
using Rhino.Commands;
using Rhino.PlugIns;

namespace Grasshopper.Kernel
{
    public class GrasshopperPlugIn : PlugIn
    {
        public override object GetPlugInObject()
        {
            return this;
        }

        /// <summary>
        /// Solves the expired document and names the solved definition on the command line; a document
        /// that holds no definition fails.
        /// </summary>
        public Result RunAsCommand(GH_Document document, Command command, RhinoDoc doc, RunMode mode)
        {
            if (document.Definition == null)
                return Result.Failure;

            if (document.SolutionExpired)
            {
                RhinoApp.WriteLine("Solved {0}", (string)document.Definition.Attribute("title"));
                document.SolutionExpired = false;
            }
            return Result.Success;
        }
    }
}
