/*
 * Reads config.ini into the inherited, ordered module collection and writes it back in the same
 * order. MakeFromFile has to run before Ident is used, because Ident indexes the (_ini_asl5000)
 * module and the keyed indexer throws when that module was never loaded.
 */
using System.Collections.Generic;
using System.IO;
using ZENDADORFileHandler;

namespace ASLFileHandler
{
    /// <summary>
    /// The connector's config.ini: a module's name on a line of its own, such as "(_ini_computer)",
    /// followed by its "name=value" lines.
    /// </summary>
    public class INIConfigHandler : ConfigHandler
    {
        private readonly string _file;

        public INIConfigHandler(string path)
        {
            _file = System.IO.Path.Combine(path, "config.ini");
        }

        /// <summary>
        /// The unit's ident, asl_ident_str of (_ini_asl5000); null when absent, and setting null
        /// removes it.
        /// </summary>
        public string Ident
        {
            get
            {
                VariableCollection variables = Modules["(_ini_asl5000)"].Variables;
                return variables.Contains("asl_ident_str") ? variables["asl_ident_str"].Value : null;
            }
            set
            {
                VariableCollection variables = Modules["(_ini_asl5000)"].Variables;
                if (value == null)
                    variables.Remove("asl_ident_str");
                else if (variables.Contains("asl_ident_str"))
                    variables["asl_ident_str"].Value = value;
                else
                    variables.Add(new Variable("asl_ident_str", value));
            }
        }

        public void MakeFromFile()
        {
            // Clearing first lets a second call reload the file instead of adding names that are
            // already present, which the keyed collections would reject with an exception.
            Modules.Clear();
            Module module = null;
            foreach (string line in File.ReadAllLines(_file))
            {
                if (line.Trim().Length == 0)
                    continue;

                // A line with no '=' opens a new module; otherwise the name is the text before the
                // first '=' and the value is everything after it, so "a=b=c" gives name "a" and
                // value "b=c".
                int split = line.IndexOf('=');
                if (split < 0)
                {
                    module = new Module(line.Trim());
                    Modules.Add(module);
                }
                else
                {
                    // Neither part is trimmed, so "a = b" is stored as name "a " and value " b",
                    // and a repeated name within one module throws.
                    module.Variables.Add(new Variable(line.Substring(0, split), line.Substring(split + 1)));
                }
            }
        }

        public void WriteFull()
        {
            List<string> lines = new List<string>();
            foreach (Module module in Modules)
            {
                lines.Add(module.Name);
                foreach (Variable variable in module.Variables)
                    lines.Add(variable.Name + "=" + variable.Value);
            }
            // Blank lines are not written back, and module lines come out trimmed.
            File.WriteAllLines(_file, lines);
        }
    }
}
