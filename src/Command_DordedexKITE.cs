/*
 * Command that decrypts, compiles and runs an embedded Python script. Its compiled form is cached
 * in m_compiledCode after the first successful compile. Every run binds m_script to the current
 * document, sets __name__ to "__main__", executes the code and reports Success.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.PlugIns;

// Namespace is based on the project default namespace and folder structure
namespace SolsaNor
{
    [CommandStyle(Style.ScriptRunner)]
    public class Command_DordedexKITE : Command
    {
        private Rhino.Runtime.PythonScript m_script;
        private Rhino.Runtime.PythonCompiledCode m_compiledCode;

        public override string EnglishName { get { return "DordedexKITE"; } }

        protected override Rhino.Commands.Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // Only sets a shared static flag on its first call.
            CompilerPlugin.LoadLibraries();

            if (null == m_compiledCode)
            {
                // Load the script the first time the command is called
                var resourceManager = new System.Resources.ResourceManager("ScriptCode", System.Reflection.Assembly.GetExecutingAssembly());
                // Keyed by EnglishName. A missing entry makes DecryptString throw
                // ArgumentNullException before any compile is tried.
                string code = resourceManager.GetString(EnglishName);
                code = DecryptString(code);

                m_script = Rhino.Runtime.PythonScript.Create();
                m_compiledCode = m_script.Compile(code);
            }

            // Also covers a compile that returned null. Since nothing was cached, the next run
            // repeats the load.
            if (null == m_compiledCode)
            {
                Rhino.RhinoApp.WriteLine("The script code for {0} could not be retrieved or compiled.", EnglishName);
                return Result.Failure;
            }

            m_script.ScriptContextDoc = doc;
            m_script.SetVariable("__name__", "__main__");
            // Execution happens after the document and __name__ are set, so the script sees both.
            m_compiledCode.Execute(m_script);
            return Result.Success;

        }

        /// <summary>
        /// AES-128 CBC with PKCS7 padding over Base64 input, returning UTF-8 text. Empty input
        /// returns empty.
        /// </summary>
        private string DecryptString(string text)
        {
            if (text == null)
                throw new ArgumentNullException(nameof(text));

            // Shortcut for zero-length strings
            if (text.Length == 0)
                return string.Empty;

            // Base64 decode
            var bytes = System.Convert.FromBase64String(text);

            var provider = new System.Security.Cryptography.RijndaelManaged();
            provider.KeySize = 128;
            provider.BlockSize = 128;
            var guid = new Guid("1b36998f-2bf3-fe0d-47a3-6bae6e8f0fab");
            // Both Key and IV come from this GUID's 16-byte array.
            provider.Key = guid.ToByteArray();
            provider.IV = guid.ToByteArray();
            provider.Mode = System.Security.Cryptography.CipherMode.CBC;
            provider.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

            var transform = provider.CreateDecryptor();
            var decrypted = transform.TransformFinalBlock(bytes, 0, bytes.Length);
            return System.Text.Encoding.UTF8.GetString(decrypted);
        }
    }
}
