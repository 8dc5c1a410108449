// Stand-in for Rhino's RhinoCommon (Rhino is a CAD host program that is not rebuilt here): the
// plug-in names these namespaces in its usings and uses nothing in them.
namespace Rhino.Geometry
{
    internal class Placeholder { }
}

namespace Rhino.Input
{
    internal class Placeholder { }
}

namespace Rhino.Input.Custom
{
    internal class Placeholder { }
}

namespace Rhino.DocObjects
{
    internal class Placeholder { }
}

namespace Rhino.Display
{
    internal class Placeholder { }
}

namespace Rhino.Render
{
    internal class Placeholder { }
}
