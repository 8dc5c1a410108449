/*
 * Plays a Grasshopper definition kept as an encrypted string resource. The first call to
 * RunCommand loads it once: resource lookup by command name, DecryptString, Base64 or XML
 * deserialization into a GH_Archive, then extraction into _ghDoc. Later calls skip straight to the
 * reflective RunAsCommand call on the Grasshopper plug-in object, after expiring the cached
 * document's solution.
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
    [CommandStyle(Style.Hidden | Style.ScriptRunner)]
    public class Command_DK_Dordedex_Kite : Command
    {
        private string _definitionName = "DK_Dordedex_Kite.gh";

        /// <summary>
        /// Holds the loaded definition for as long as this command object lives. Its null state is
        /// the only signal that loading is still needed.
        /// </summary>
        private Grasshopper.Kernel.GH_Document _ghDoc;

        public override string EnglishName { get { return "DK_Dordedex_Kite"; } }

        protected override Rhino.Commands.Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // Load the script if we haven't yet
            if (_ghDoc == null) {
                var archive = new GH_IO.Serialization.GH_Archive();

                // Decrypt & retrieve the script code
                var resourceManager = new System.Resources.ResourceManager("ScriptCode", System.Reflection.Assembly.GetExecutingAssembly());
                string code = resourceManager.GetString(EnglishName);
                code = DecryptString(code);

                // Depending on the file type, do the right thing
                if (_definitionName.EndsWith(".gh", StringComparison.OrdinalIgnoreCase)) {
                    // The decrypted plaintext is Base64 again. It becomes raw bytes here before
                    // Deserialize_Binary reads them.
                    var bytes = Convert.FromBase64String(code);
                    archive.Deserialize_Binary(bytes);
                } else {
                    archive.Deserialize_Xml(code);
                }

                // Create a new document
                _ghDoc = new Grasshopper.Kernel.GH_Document();
                archive.ExtractObject(_ghDoc, "Definition");
            }

            // Run the dynammic script via reflection
            var ghp = Rhino.RhinoApp.GetPlugInObject("Grasshopper");
            var runAsCommand = ghp.GetType().GetMethod("RunAsCommand");
            // A null result means the loaded Grasshopper exposes no RunAsCommand. The command then
            // prints a message and fails without running anything.
            if (runAsCommand == null)
            {
                Rhino.RhinoApp.WriteLine($"GrasshopperPlayer functionality not found. Make sure you are runninng at least Rhino 7");
                return Rhino.Commands.Result.Failure;
            }
            _ghDoc.ExpireSolution();
            // The argument order is the Grasshopper document, this command, the Rhino document,
            // then the run mode. The boxed return value is unboxed directly to Result.
            return (Rhino.Commands.Result)runAsCommand.Invoke(ghp, new object[] { _ghDoc, this, doc, mode });
        }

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
            var guid = new Guid("e77f1796-49ee-4cb0-1701-a4735d8f1fdc");
            // Key and IV are both the 16 bytes this GUID yields, matching the 128-bit key and
            // block sizes. Changing the GUID means the stored resource must be encrypted again
            // with the new value.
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
