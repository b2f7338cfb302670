namespace TelsaTo.Jep.Parser
{
    /// <summary>
    /// The parsers' own ParseException: besides the message it holds the token sequences that
    /// could have stood where parsing failed, each a list of Token kinds.
    /// </summary>
    public class ParseException : TelsaTo.Jep.ParseException
    {
        public int[][] expectedTokenSequences;

        public ParseException(string message, int[][] expectedTokenSequences) : base(message)
        {
            this.expectedTokenSequences = expectedTokenSequences;
        }
    }
}
