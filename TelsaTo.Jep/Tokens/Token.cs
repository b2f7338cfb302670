using System.Globalization;
using System.Text;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Tokens
{
    /// <summary>A piece of the text, as the parsers' tokenizers cut it.</summary>
    public class Token
    {
        // Token kinds; ParseException.expectedTokenSequences lists them.
        public const int NUMBER = 1, STRING = 2, IDENTIFIER = 3, OPERATOR = 4, SYMBOL = 5, WHITESPACE = 6;

        public Token(int kind, string image)
        {
            Kind = kind;
            Image = image;
        }

        public int Kind { get; }

        /// <summary>The text of the token as it stands in the input.</summary>
        public string Image { get; }
    }

    /// <summary>A number literal such as 1, 1.5, .5 or 5e-2.</summary>
    public class NumberToken : Token
    {
        public NumberToken(string image) : base(NUMBER, image)
        {
            Value = new JepDouble(double.Parse(image, CultureInfo.InvariantCulture));
        }

        public JepDouble Value { get; }
    }

    /// <summary>A quoted string; Value has the escapes \" \\ \b \f \n \r \t replaced.</summary>
    public class StringToken : Token
    {
        public StringToken(string image) : base(STRING, image)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < image.Length - 1; i++)
            {
                char c = image[i];
                if (c == '\\')
                {
                    c = image[++i];
                    int k = "bfnrt".IndexOf(c);
                    if (k >= 0) c = "\b\f\n\r\t"[k];
                }
                sb.Append(c);
            }
            Value = sb.ToString();
        }

        public string Value { get; }
    }
}
