using System.Collections.Generic;

namespace TelsaTo.Jep
{
    /// <summary>
    /// The variables and constants of a JepInstance, by name.
    /// </summary>
    public class VariableTable
    {
        private readonly Dictionary<string, Variable> table = new Dictionary<string, Variable>();

        /// <summary>Returns the variable of that name, created with no value if there is none.</summary>
        public Variable AddVariable(string name)
        {
            Variable v = GetVariable(name);
            if (v == null) table[name] = v = new Variable(name);
            return v;
        }

        public Variable GetVariable(string name)
        {
            Variable v;
            table.TryGetValue(name, out v);
            return v;
        }

        public void Remove(string name)
        {
            table.Remove(name);
        }

        public void Clear()
        {
            table.Clear();
        }

        public int Size()
        {
            return table.Count;
        }

        public bool IsEmpty()
        {
            return table.Count == 0;
        }
    }
}
