using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Tokens;

namespace TelsaTo.Jep.ConfigurableParser
{
    /// <summary>
    /// A parser built from token matchers: white space and comments, numbers, strings, names, the
    /// operators of the instance's OperatorTable (longest symbol first), and brackets and
    /// separators. The first matcher that recognises the text at a position makes the token. Its
    /// grammar is the standard one, which takes precedence and associativity from the operators,
    /// so it gives the same trees as the standard parser.
    /// </summary>
    public class StandardConfigurableParser : StandardParser
    {
        private readonly List<TokenMatcher> matchers = new List<TokenMatcher>();

        public override void Init(JepInstance jep)
        {
            base.Init(jep);
            IEnumerable<string> symbols = jep.OpTab.Operators
                .Where(op => op.Kind == OperatorKind.Binary || op.Kind == OperatorKind.Prefix)
                .Select(op => op.Symbol).Distinct().OrderByDescending(s => s.Length).Select(Regex.Escape);
            matchers.Clear();
            matchers.Add(new TokenMatcher(@"\s+|//[^\n]*|/\*.*?\*/", s => new Token(Token.WHITESPACE, s)));
            matchers.Add(new TokenMatcher(@"(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?", s => new NumberToken(s)));
            matchers.Add(new TokenMatcher(@"""(\\.|[^""\\])*""", s => new StringToken(s)));
            matchers.Add(new TokenMatcher(@"[\p{L}_][\p{L}\p{Nd}_]*", s => new Token(Token.IDENTIFIER, s)));
            matchers.Add(new TokenMatcher(string.Join("|", symbols), s => new Token(Token.OPERATOR, s)));
            matchers.Add(new TokenMatcher(@"[()\[\],;]", s => new Token(Token.SYMBOL, s)));
        }

        protected override List<Token> Tokenize(string text)
        {
            List<Token> tokens = new List<Token>();
            for (int i = 0; i < text.Length;)
            {
                Token t = null;
                foreach (TokenMatcher matcher in matchers)
                    if ((t = matcher.Match(text, i)) != null) break;
                if (t == null) throw Error("Unexpected character '" + text[i] + "'");
                if (t.Kind != Token.WHITESPACE) tokens.Add(t);
                i += t.Image.Length;
            }
            return tokens;
        }
    }
}
