/*
 * Turns expression text into trees. Restart cuts the whole text into tokens and resets the read
 * position. Each ContinueParse call then parses one ';'-separated statement, and returns null once
 * none is left. Parsing goes from ParseExpression, which handles binary operators by precedence
 * climbing, down to ParseUnary for prefix operators and ParsePrimary for operands. All of them
 * advance the shared index pos through Peek, IsSymbol and Expect. Operators come from jep.OpTab,
 * functions from jep.FunTab and nodes from jep.NodeFac, so Init must run before parsing.
 */
using System;
using System.Collections.Generic;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Tokens;

namespace TelsaTo.Jep.Parser
{
    /// <summary>
    /// The standard parser. Its tokenizer reads numbers, strings, names, the operators
    /// + - * / ^ = == != &lt; &gt; &lt;= &gt;= &amp;&amp; || !, brackets, ',' and ';', and skips white
    /// space and // and /* */ comments. Its grammar takes each binary operator's precedence and
    /// associativity from the OperatorTable; prefix operators bind tighter than * and looser than
    /// ^, whose exponent may start with a sign. With ImplicitMul on, an operand that follows
    /// another (2x, x 2, 3(2+4), (x+1)(x-1), x(x-1) when x is no function) multiplies it.
    /// </summary>
    public class StandardParser : IParser
    {
        private static readonly string[] TwoCharOperators = { "==", "!=", "<=", ">=", "&&", "||" };
        private const string OneCharOperators = "+-*/^<>=!";
        private const string Symbols = "()[],;";

        protected JepInstance jep;
        private List<Token> tokens = new List<Token>();
        /// <summary>
        /// Index of the next unread token in tokens; every parse method reads it and advances it.
        /// </summary>
        private int pos;

        public virtual void Init(JepInstance jep)
        {
            this.jep = jep;
        }

        public void Restart(string text)
        {
            tokens = Tokenize(text);
            pos = 0;
        }

        public INode ContinueParse()
        {
            while (IsSymbol(";")) pos++;
            // The loop above skips leading ';', including the one that ended the previous
            // statement, which is left unconsumed. A null result means there are no more
            // statements.
            if (Peek() == null) return null;
            INode node = ParseExpression(0);
            // A statement must end at ';' or at the end of the text, so "1 )" fails here on the
            // ')'.
            if (Peek() != null && !IsSymbol(";"))
                throw Error("Unexpected \"" + Peek().Image + "\"", Token.OPERATOR, Token.SYMBOL);
            return node;
        }

        /// <summary>Cuts the text into tokens, leaving out white space and comments.</summary>
        protected virtual List<Token> Tokenize(string text)
        {
            List<Token> list = new List<Token>();
            int i = 0, n = text.Length;
            while (i < n)
            {
                int start = i;
                char c = text[i];
                // This is empty at the last character, so no comment or two-character operator can
                // start there.
                string two = i + 1 < n ? text.Substring(i, 2) : "";
                if (char.IsWhiteSpace(c)) i++;
                else if (two == "//")
                {
                    // A // comment runs up to the newline, which the next round skips as white
                    // space; with no newline it runs to the end of the text.
                    i = text.IndexOf('\n', i);
                    if (i < 0) i = n;
                }
                else if (two == "/*")
                {
                    i = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (i < 0) throw Error("Unterminated comment");
                    i += 2;
                }
                else if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(text[i + 1]))
                {
                    i = SkipDigits(text, i);
                    if (i < n && text[i] == '.') i = SkipDigits(text, i + 1);
                    // The exponent is taken only when digits follow the optional sign. So "2e"
                    // gives the number 2 and then the name e, while "1.5e-3" is one token.
                    if (i < n && char.ToLowerInvariant(text[i]) == 'e')
                    {
                        int j = i + 1;
                        if (j < n && (text[j] == '+' || text[j] == '-')) j++;
                        if (j < n && char.IsDigit(text[j])) i = SkipDigits(text, j);
                    }
                    list.Add(new NumberToken(text.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < n && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    list.Add(new Token(Token.IDENTIFIER, text.Substring(start, i - start)));
                }
                else if (c == '"')
                {
                    // A backslash skips the character after it, so \" does not end the string; the
                    // token image keeps both quotes.
                    for (i++; i < n && text[i] != '"'; i++)
                        if (text[i] == '\\') i++;
                    if (i >= n) throw Error("Unterminated string");
                    list.Add(new StringToken(text.Substring(start, ++i - start)));
                }
                else if (Array.IndexOf(TwoCharOperators, two) >= 0)
                {
                    list.Add(new Token(Token.OPERATOR, two));
                    i += 2;
                }
                else if (OneCharOperators.IndexOf(c) >= 0 || Symbols.IndexOf(c) >= 0)
                {
                    list.Add(new Token(OneCharOperators.IndexOf(c) >= 0 ? Token.OPERATOR : Token.SYMBOL, c.ToString()));
                    i++;
                }
                else throw Error("Unexpected character '" + c + "'");
            }
            return list;
        }

        private static int SkipDigits(string text, int i)
        {
            while (i < text.Length && char.IsDigit(text[i])) i++;
            return i;
        }

        /// <summary>Precedence climbing: takes binary operators that bind at least as tightly as minPrecedence.</summary>
        private INode ParseExpression(int minPrecedence)
        {
            OperatorTable ot = jep.OpTab;
            INode left = ParseUnary();
            while (true)
            {
                Token t = Peek();
                // Only Binary operators are looked up here, so a prefix-only symbol such as "!"
                // ends the expression.
                Operator op = t != null && t.Kind == Token.OPERATOR ? ot.GetOperator(t.Image, OperatorKind.Binary) : null;
                // When ImplicitMul is on, a number, name or '(' right after an operand means
                // multiplication. '[' is not among them because ParsePrimary has already taken any
                // index.
                bool implicitMul = op == null && jep.ImplicitMul && t != null
                    && (t.Kind == Token.NUMBER || t.Kind == Token.IDENTIFIER || IsSymbol("("));
                if (implicitMul) op = ot.GetMultiply();
                // Operators binding looser than minPrecedence are left to the caller. For example,
                // in a/2x the call for the right side of '/' (minimum 8) returns 2 at the implicit
                // '*' (7), which gives (a/2)*x.
                if (op == null || op.Precedence < minPrecedence) return left;
                // Implicit multiplication has no token of its own to consume.
                if (!implicitMul) pos++;
                // The check runs before the right side is parsed and looks at the whole left
                // operand, so x+1=2 fails here.
                if (op == ot.GetAssign()) CheckAssignment(left);
                // A right-associative operator parses its right side at its own precedence, so
                // 2^3^2 is 2^(3^2). The others use one level higher, so a-b-c is (a-b)-c.
                INode right = ParseExpression(op.RightAssociative ? op.Precedence : op.Precedence + 1);
                left = jep.NodeFac.BuildOperatorNode(op, left, right);
            }
        }

        private void CheckAssignment(INode left)
        {
            if (!jep.AllowAssignment) throw Error("Assignment is not allowed");
            // Only a variable not marked constant, or an x[i] node, may be assigned. The x[i] case
            // is matched by identity with the table's element operator.
            bool assignable = left is ASTVarNode ? !((ASTVarNode)left).Var.IsConstant
                : left is ASTOpNode && ((ASTOpNode)left).GetOperator() == jep.OpTab.GetElement();
            if (!assignable) throw Error("Can not assign to " + jep.ToString(left));
        }

        /// <summary>A prefix operator takes an operand made of operators that bind tighter than it; a '+' sign is dropped.</summary>
        private INode ParseUnary()
        {
            Token t = Peek();
            if (t != null && t.Kind == Token.OPERATOR)
            {
                // There is no prefix '+', so a leading plus is dropped: +x and ++x both parse as
                // x.
                if (t.Image == "+")
                {
                    pos++;
                    return ParseUnary();
                }
                Operator op = jep.OpTab.GetOperator(t.Image, OperatorKind.Prefix);
                if (op != null)
                {
                    pos++;
                    // The operand takes only operators of the prefix's precedence or higher, that
                    // is, further prefixes and ^.
                    return jep.NodeFac.BuildOperatorNode(op, ParseExpression(op.Precedence));
                }
            }
            return ParsePrimary();
        }

        /// <summary>A number, string, variable, function call, bracketed expression or list, then any [index].</summary>
        private INode ParsePrimary()
        {
            Token t = Peek();
            // A token such as a leading '*', or any symbol other than '(' and '[', cannot start an
            // operand.
            if (t == null || t.Kind == Token.OPERATOR || t.Kind == Token.SYMBOL && t.Image != "(" && t.Image != "[")
                throw Error(t == null ? "Unexpected end of input" : "Unexpected \"" + t.Image + "\"",
                    Token.NUMBER, Token.STRING, Token.IDENTIFIER, Token.SYMBOL, Token.OPERATOR);
            pos++;
            NodeFactory nf = jep.NodeFac;
            INode node;
            if (t is NumberToken) node = nf.BuildConstantNode(((NumberToken)t).Value);
            else if (t is StringToken) node = nf.BuildConstantNode(((StringToken)t).Value);
            else if (t.Image == "(")
            {
                node = ParseExpression(0);
                Expect(")");
            }
            else if (t.Image == "[") node = nf.BuildOperatorNode(jep.OpTab.GetList(), ParseArguments("]"));
            else
            {
                PostfixMathCommand pfmc = jep.FunTab.GetFunction(t.Image);
                // A name is a call only when it is a known function followed by '('. Otherwise,
                // even a function name becomes a variable node.
                if (pfmc != null && IsSymbol("("))
                {
                    pos++;
                    node = nf.BuildFunctionNode(t.Image, pfmc, ParseArguments(")"));
                }
                else node = nf.BuildVariableNode(t.Image);
            }
            // Indexes chain from left to right: x[1][2] indexes the result of x[1].
            while (IsSymbol("["))
            {
                pos++;
                node = nf.BuildOperatorNode(jep.OpTab.GetElement(), node, ParseExpression(0));
                Expect("]");
            }
            return node;
        }

        /// <summary>Expressions separated by ',' up to the closing bracket, which is consumed.</summary>
        private INode[] ParseArguments(string close)
        {
            List<INode> args = new List<INode>();
            // Empty brackets give no arguments, and each argument after the first must be preceded
            // by ','. With ImplicitMul on, f(1 2) passes a single argument, 1*2. If the text ends
            // before the closing bracket, Expect or ParsePrimary fails.
            while (!IsSymbol(close))
            {
                if (args.Count > 0) Expect(",");
                args.Add(ParseExpression(0));
            }
            // Consumes the closing bracket the loop stopped at.
            pos++;
            return args.ToArray();
        }

        private Token Peek()
        {
            // Null marks the end of the tokens, and the callers test for it.
            return pos < tokens.Count ? tokens[pos] : null;
        }

        private bool IsSymbol(string symbol)
        {
            Token t = Peek();
            return t != null && t.Kind == Token.SYMBOL && t.Image == symbol;
        }

        private void Expect(string symbol)
        {
            if (!IsSymbol(symbol))
                throw Error(Peek() == null ? "Expected \"" + symbol + "\" at the end" : "Expected \"" + symbol + "\" before \"" + Peek().Image + "\"", Token.SYMBOL);
            pos++;
        }

        /// <summary>A ParseException expecting one token of each kind given.</summary>
        protected static ParseException Error(string message, params int[] expectedKinds)
        {
            // Each expected kind becomes its own one-token sequence, so (SYMBOL) gives { { SYMBOL
            // } }. The exception is returned for the caller to throw.
            return new ParseException(message, Array.ConvertAll(expectedKinds, kind => new[] { kind }));
        }
    }
}
