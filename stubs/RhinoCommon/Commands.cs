// Stand-in for Rhino's RhinoCommon (Rhino is a CAD host program that is not rebuilt here): commands.
using System;

namespace Rhino.Commands
{
    public enum Result
    {
        Success,
        Failure
    }

    public enum RunMode
    {
        Scripted
    }

    [Flags]
    public enum Style
    {
        Hidden = 1,
        ScriptRunner = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandStyleAttribute : Attribute
    {
        public CommandStyleAttribute(Style styles)
        {
        }
    }

    public abstract class Command
    {
        public abstract string EnglishName { get; }

        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);

        internal Result Run(RhinoDoc doc, RunMode mode)
        {
            return RunCommand(doc, mode);
        }
    }
}
