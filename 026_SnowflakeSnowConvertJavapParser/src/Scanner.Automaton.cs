// Added: the token automaton of the javap scanner (NextTokenImpl), which the generated scanner holds and the
// first commit does not: NextToken (Snowflake.SnowConvert.Javap.Parser.cs) skips the blanks and line ends,
// runs the custom scan (Scanner.CustomScan.cs) and hands every other token to this method. Written from the token
// kinds of Tokens (Scanner.CustomScan.cs), the start table of the static constructor (Scanner.cs: names start with a
// letter or '$', one state per punctuation character, '.' may begin '...') and the keyword table of
// InitLiterals. ch is the lower-cased current character, valCh the character as written (the one AddCh keeps).
using Token = Zenletia.Parsers.Coco.Token;

namespace Snowflake.SnowConvert.Javap.Parser
{
	public partial class Scanner
	{
		protected override Token NextTokenImpl(int recEnd)
		{
			if (ch == EndOfFile)
			{
				t.kind = Tokens.EOF;
				t.val = string.Empty;
				return t;
			}

			if (IsNameChar(ch))
			{
				while (ch != EndOfFile && IsNameChar(ch)) AddCh();
				t.kind = Tokens.IDENT;
				t.val = new string(tval, 0, tlen);
				CheckLiteral();
				return t;
			}

			int kind = ch switch
			{
				';' => Tokens.SEMICOLON,
				'[' => Tokens.LBRACKET,
				']' => Tokens.RBRACKET,
				'(' => Tokens.LPAR,
				')' => Tokens.RPAR,
				'{' => Tokens.LBRACE,
				'}' => Tokens.RBRACE,
				',' => Tokens.COMMA,
				'.' => Tokens.DOT,
				'<' => Tokens.LANGLEBRACKET,
				'>' => Tokens.RANGLEBRACKET,
				'?' => Tokens.QUESTION,
				'/' => Tokens.SLASH,
				'&' => Tokens.AMPERSAND,
				LineFeed => Tokens.NEWLINE,
				_ => noSym,
			};
			AddCh();
			if (kind == Tokens.DOT && ch == '.' && buffer.Peek() == '.')
			{
				AddCh();
				AddCh();
				kind = Tokens.ELIPSIS;
			}
			t.kind = kind;
			t.val = new string(tval, 0, tlen);
			OnNextTokenCore();
			OnNextToken();
			return t;
		}

		private static bool IsNameChar(int c)
			=> c == '$' || c == '_' || c >= 'a' && c <= 'z' || c >= '0' && c <= '9' || c > 127 && char.IsLetterOrDigit((char)c);
	}
}
