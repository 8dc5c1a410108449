// Stand-in for Rhino's RhinoCommon (Rhino is a CAD host program that is not rebuilt here): plug-ins,
// loaded as Rhino loads them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rhino.Commands;

namespace Rhino.PlugIns
{
    public enum LoadReturnCode
    {
        Success,
        ErrorNoDialog
    }

    public abstract class PlugIn
    {
        internal static readonly List<PlugIn> Loaded = new List<PlugIn>();

        internal readonly List<Command> Commands = new List<Command>();

        /// <summary>
        /// Loads the plug-in assembly at this path: creates its PlugIn, calls OnLoad and, when that
        /// succeeds, creates each of its commands.
        /// </summary>
        public static LoadReturnCode LoadPlugIn(string path)
        {
            var types = Assembly.LoadFrom(path).GetTypes().Where(t => !t.IsAbstract).ToList();
            var plugIn = (PlugIn)Activator.CreateInstance(types.First(t => t.IsSubclassOf(typeof(PlugIn))));
            string errorMessage = null;
            LoadReturnCode rc = plugIn.OnLoad(ref errorMessage);
            if (rc != LoadReturnCode.Success)
                return rc;

            foreach (var type in types.Where(t => t.IsSubclassOf(typeof(Command))))
                plugIn.Commands.Add((Command)Activator.CreateInstance(type));
            Loaded.Add(plugIn);
            return rc;
        }

        protected virtual LoadReturnCode OnLoad(ref string errorMessage)
        {
            return LoadReturnCode.Success;
        }

        public virtual object GetPlugInObject()
        {
            return null;
        }
    }
}
