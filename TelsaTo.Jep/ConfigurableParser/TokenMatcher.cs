using System;
using System.Text.RegularExpressions;
using TelsaTo.Jep.Tokens;

namespace TelsaTo.Jep.ConfigurableParser
{
    /// <summary>
    /// Recognises one kind of token by a regular expression, anchored where the tokenizer stands,
    /// and makes the token from the matched text.
    /// </summary>
    public class TokenMatcher
    {
        private readonly Regex regex;
        private readonly Func<string, Token> make;

        public TokenMatcher(string pattern, Func<string, Token> make)
        {
            regex = new Regex(@"\G(?:" + pattern + ")", RegexOptions.Singleline);
            this.make = make;
        }

        /// <summary>The token that starts at pos, or null.</summary>
        public Token Match(string text, int pos)
        {
            Match m = regex.Match(text, pos);
            return m.Success && m.Length > 0 ? make(m.Value) : null;
        }
    }
}
