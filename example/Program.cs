// Does Rhino's part and no more: loads Grasshopper and the plug-in through the RhinoCommon stand-in,
// then runs each command named on the command line, in order, writing whether it succeeded.
using System;
using System.IO;
using Rhino;
using Rhino.PlugIns;

PlugIn.LoadPlugIn(Path.Combine(AppContext.BaseDirectory, "Grasshopper.dll"));
PlugIn.LoadPlugIn(Path.Combine(AppContext.BaseDirectory, "SolsaNor.dll"));
foreach (string command in args)
    Console.WriteLine("{0}: {1}", command, RhinoApp.RunScript(command) ? "succeeded" : "failed");
