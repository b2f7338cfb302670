using TelsaTo.Jep.Parser;

namespace TelsaTo.Jep
{
    /// <summary>
    /// Turns text into trees of nodes. The text may hold several statements separated by ';':
    /// Restart takes the text and each ContinueParse returns the next statement's tree, skipping
    /// empty statements, or null when the text is used up.
    /// </summary>
    public interface IParser : IJepComponent
    {
        /// <summary>Gives the parser the instance whose tables, node factory and settings it uses.</summary>
        void Init(JepInstance jep);

        void Restart(string text);

        INode ContinueParse();
    }
}
