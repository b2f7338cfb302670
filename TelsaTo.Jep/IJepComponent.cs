namespace TelsaTo.Jep
{
    /// <summary>
    /// A part of a JepInstance that can be swapped with JepInstance.SetComponents: the parser, the
    /// evaluator or the print visitor.
    /// </summary>
    public interface IJepComponent
    {
    }
}
