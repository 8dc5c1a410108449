// Stand-in for Rhino's RhinoCommon (Rhino is a CAD host program that is not rebuilt here): its
// Python engine, handed on to IronPython. A script sees ScriptContextDoc as scriptcontext.doc, and
// what it prints goes to the command line.
using System;
using System.IO;
using System.Text;
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;

namespace Rhino.Runtime
{
    public class PythonScript
    {
        /// <summary>
        /// Collects what a script prints, for Execute to hand on to the command line.
        /// </summary>
        internal static readonly MemoryStream Output = new MemoryStream();

        private static readonly ScriptEngine engine = CreateEngine();
        private static readonly ScriptScope scriptcontext = Python.CreateModule(engine, "scriptcontext");

        internal readonly ScriptScope Scope = engine.CreateScope();

        /// <summary>
        /// IronPython fixes the encoding of print's output when its engine starts, so UTF-8 is set before.
        /// </summary>
        private static ScriptEngine CreateEngine()
        {
            var runtime = Python.CreateRuntime();
            runtime.IO.SetOutput(Output, Encoding.UTF8);
            return Python.GetEngine(runtime);
        }

        public static PythonScript Create()
        {
            return new PythonScript();
        }

        /// <summary>
        /// Null when the code does not compile.
        /// </summary>
        public PythonCompiledCode Compile(string script)
        {
            try
            {
                return new PythonCompiledCode(engine.CreateScriptSourceFromString(script, SourceCodeKind.Statements).Compile());
            }
            catch (SyntaxErrorException)
            {
                return null;
            }
        }

        public RhinoDoc ScriptContextDoc
        {
            set { scriptcontext.SetVariable("doc", value); }
        }

        public void SetVariable(string name, object value)
        {
            Scope.SetVariable(name, value);
        }
    }

    public class PythonCompiledCode
    {
        private readonly CompiledCode code;

        internal PythonCompiledCode(CompiledCode code)
        {
            this.code = code;
        }

        public void Execute(PythonScript scope)
        {
            code.Execute(scope.Scope);
            Console.Out.Write(Encoding.UTF8.GetString(PythonScript.Output.ToArray()));
            PythonScript.Output.SetLength(0);
        }
    }
}
