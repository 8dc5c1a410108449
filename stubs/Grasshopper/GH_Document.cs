// Stand-in for Grasshopper (a part of the Rhino host that is not rebuilt here): a document that holds
// one definition, extracted into it from an archive.
using System.Xml.Linq;

namespace Grasshopper.Kernel
{
    public class GH_Document
    {
        internal XElement Definition;

        internal bool SolutionExpired;

        public void ExpireSolution()
        {
            SolutionExpired = true;
        }
    }
}
