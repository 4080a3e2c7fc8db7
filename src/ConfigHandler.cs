using System.Collections.ObjectModel;

namespace ZENDADORFileHandler
{
    /// <summary>
    /// Settings of a connector file: modules by name, each holding variables by name, both kept
    /// in the order they were read.
    /// </summary>
    public class ConfigHandler
    {
        public ModuleCollection Modules { get; } = new ModuleCollection();
    }

    public class Module
    {
        public Module(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public VariableCollection Variables { get; } = new VariableCollection();
    }

    public class Variable
    {
        public Variable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; set; }
    }

    public class ModuleCollection : KeyedCollection<string, Module>
    {
        protected override string GetKeyForItem(Module item)
        {
            return item.Name;
        }
    }

    public class VariableCollection : KeyedCollection<string, Variable>
    {
        protected override string GetKeyForItem(Variable item)
        {
            return item.Name;
        }
    }
}
