namespace TelsaTo.Jep
{
    /// <summary>
    /// A named value. A variable created while parsing has no value (null) until it is assigned,
    /// unless the instance has a default value. A constant can not be assigned in an expression.
    /// </summary>
    public class Variable
    {
        public Variable(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object Value { get; set; }

        public bool IsConstant { get; set; }

        public override string ToString()
        {
            return Name + "=" + Value;
        }
    }
}
