// Added: the token automaton of the Python scanner (NextTokenImpl), which the generated scanner holds and the
// first commit does not: NextToken (Scanner.cs) skips the blanks and line ends, runs the custom scan (comments
// and magic arguments, Scanner.CustomScan.cs) and hands every other token to this method. Written from the token
// kinds of Tokens.cs, the keyword table of InitLiterals and the parser's use of the tokens: names (keywords
// through CheckLiteral), numbers, strings with their prefixes and quote styles, operators and punctuators
// (longest match), the line-continuation backslash. ch is the lower-cased current character, valCh the
// character as written (the one AddCh keeps).
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Token = Zenletia.Parsers.Coco.Token;

namespace Snowflake.SnowConvert.Python.Parser
{
	public partial class Scanner
	{
		protected override Token NextTokenImpl(int recEnd)
		{
			if (ch == Buffer.EOF)
			{
				t.kind = Tokens.EOF;
				t.val = string.Empty;
				return t;
			}

			if (IsNameStart(ch))
			{
				while (ch != Buffer.EOF && IsNameChar(ch)) AddCh();
				if ((ch == '\'' || ch == '"') && IsStringPrefix())
				{
					ScanString(HasBytePrefix());
					return EndToken();
				}
				t.kind = Tokens.NAME;
				t.val = new string(tval, 0, tlen);
				CheckLiteral();
				return t;
			}

			if (ch >= '0' && ch <= '9' || ch == '.' && IsDigit(buffer.Peek()))
			{
				ScanNumber();
				return EndToken();
			}

			if (ch == '\'' || ch == '"')
			{
				ScanString(false);
				return EndToken();
			}

			ScanOperator();
			return EndToken();
		}

		private Token EndToken()
		{
			t.val = new string(tval, 0, tlen);
			OnNextTokenCore();
			OnNextToken();
			return t;
		}

		private static bool IsDigit(int c) => c >= '0' && c <= '9';

		private static bool IsNameStart(int c) => c == '_' || c >= 'a' && c <= 'z' || c > 127 && char.IsLetter((char)c);

		private static bool IsNameChar(int c) => IsNameStart(c) || IsDigit(c) || c > 127 && char.IsLetterOrDigit((char)c);

		/// <summary>Whether the name scanned so far is a string prefix (r, u, b, f and their pairs).</summary>
		private bool IsStringPrefix()
		{
			var prefix = new string(tval, 0, tlen).ToLowerInvariant();
			return prefix is "r" or "u" or "b" or "f" or "br" or "rb" or "fr" or "rf";
		}

		private bool HasBytePrefix() => new string(tval, 0, tlen).ToLowerInvariant().Contains('b');

		/// <summary>
		/// A string from its opening quote: one quote ends it on its line, three quotes span lines until the
		/// same three. A backslash keeps the character after it in the string.
		/// </summary>
		private void ScanString(bool bytes)
		{
			int quote = ch;
			AddCh();
			bool triple = false;
			if (ch == quote && buffer.Peek() == quote)
			{
				AddCh();
				AddCh();
				triple = true;
			}
			else if (ch == quote)
			{
				AddCh();
				t.kind = Kind(quote, false, bytes);
				return;
			}

			while (ch != Buffer.EOF)
			{
				if (ch == '\\')
				{
					AddCh();
					if (ch != Buffer.EOF) AddCh();
					continue;
				}
				if (!triple && ch == LineFeed) break;
				if (ch == quote)
				{
					if (!triple)
					{
						AddCh();
						break;
					}
					AddCh();
					if (ch == quote)
					{
						AddCh();
						if (ch == quote)
						{
							AddCh();
							break;
						}
					}
					continue;
				}
				AddCh();
			}
			t.kind = Kind(quote, triple, bytes);
		}

		private static int Kind(int quote, bool triple, bool bytes)
		{
			if (bytes)
				return quote == '\'' ? (triple ? Tokens.MSBYTELITERAL : Tokens.SBYTELITERAL) : (triple ? Tokens.MDBYTELITERAL : Tokens.DBYTELITERAL);
			return quote == '\'' ? (triple ? Tokens.MSSTRINGLITERAL : Tokens.SSTRINGLITERAL) : (triple ? Tokens.MDSTRINGLITERAL : Tokens.DSTRINGLITERAL);
		}

		/// <summary>
		/// A number: decimal, hexadecimal, octal or binary integers (with underscores), decimals with a
		/// fraction or an exponent, and imaginary numbers (suffix j) are floating literals.
		/// </summary>
		private void ScanNumber()
		{
			bool isFloat = false;
			if (ch == '0' && (buffer.Peek() is 'x' or 'X' or 'o' or 'O' or 'b' or 'B'))
			{
				AddCh();
				AddCh();
				while (ch != Buffer.EOF && (IsDigit(ch) || ch >= 'a' && ch <= 'f' || ch == '_')) AddCh();
				t.kind = Tokens.INTLITERAL;
				return;
			}
			while (IsDigit(ch) || ch == '_') AddCh();
			if (ch == '.' && buffer.Peek() != '.')
			{
				isFloat = true;
				AddCh();
				while (IsDigit(ch) || ch == '_') AddCh();
			}
			if (ch == 'e' && (IsDigit(buffer.Peek()) || buffer.Peek() is '+' or '-'))
			{
				isFloat = true;
				AddCh();
				if (ch == '+' || ch == '-') AddCh();
				while (IsDigit(ch) || ch == '_') AddCh();
			}
			if (ch == 'j')
			{
				isFloat = true;
				AddCh();
			}
			else if (ch == 'l')
			{
				AddCh();
			}
			t.kind = isFloat ? Tokens.FLOATLITERAL : Tokens.INTLITERAL;
		}

		/// <summary>Operators and punctuators, the longest that matches.</summary>
		private void ScanOperator()
		{
			int first = ch;
			AddCh();
			switch (first)
			{
				case '(': t.kind = Tokens.LPAR; return;
				case ')': t.kind = Tokens.RPAR; return;
				case '[': t.kind = Tokens.LBRACKET; return;
				case ']': t.kind = Tokens.RBRACKET; return;
				case '{': t.kind = Tokens.LBRACE; return;
				case '}': t.kind = Tokens.RBRACE; return;
				case ',': t.kind = Tokens.COMMA; return;
				case ';': t.kind = Tokens.SEMICOLON; return;
				case '~': t.kind = Tokens.INVERT; return;
				case '\\': t.kind = Tokens.BACKSLASH; return;
				case '.':
					if (ch == '.' && buffer.Peek() == '.')
					{
						AddCh();
						AddCh();
						t.kind = Tokens.ELLIPSIS;
						return;
					}
					t.kind = Tokens.DOT;
					return;
				case ':': t.kind = Take('=') ? Tokens.WALRUS : Tokens.COLON; return;
				case '=': t.kind = Take('=') ? Tokens.DOUBLE_EQUAL : Tokens.EQUAL; return;
				case '!': t.kind = Take('=') ? Tokens.DISTINCT : Tokens.SYMBOLLITERAL; return;
				case '+': t.kind = Take('=') ? Tokens.PLUS_ASSIGN : Tokens.PLUS; return;
				case '-':
					if (Take('>')) t.kind = Tokens.ARROW;
					else t.kind = Take('=') ? Tokens.MINUS_ASSIGN : Tokens.MINUS;
					return;
				case '@': t.kind = Take('=') ? Tokens.AT_ASSIGN : Tokens.AT; return;
				case '%': t.kind = Take('=') ? Tokens.MODULO_ASSIGN : Tokens.PERCENTAGE; return;
				case '&': t.kind = Take('=') ? Tokens.BTWSAND_ASSIGN : Tokens.AMPERSAND; return;
				case '|': t.kind = Take('=') ? Tokens.BTWSOR_ASSIGN : Tokens.PIPE; return;
				case '^': t.kind = Take('=') ? Tokens.BTWSXOR_ASSIGN : Tokens.CIRCUMFLEX; return;
				case '*':
					if (Take('*')) t.kind = Take('=') ? Tokens.DOUBLESTAR_ASSIGN : Tokens.DOUBLE_STAR;
					else t.kind = Take('=') ? Tokens.STAR_ASSIGN : Tokens.STAR;
					return;
				case '/':
					if (Take('/')) t.kind = Take('=') ? Tokens.FDIV_ASSIGN : Tokens.DOUBLE_SLASH;
					else t.kind = Take('=') ? Tokens.DIV_ASSIGN : Tokens.SLASH;
					return;
				case '<':
					if (Take('<')) t.kind = Take('=') ? Tokens.SHIFTLEFT_ASSIGN : Tokens.SHIFTL;
					else if (Take('>')) t.kind = Tokens.DISTINCT_LG;
					else t.kind = Take('=') ? Tokens.LT_EQUAL : Tokens.LT;
					return;
				case '>':
					if (Take('>')) t.kind = Take('=') ? Tokens.SHIFTRIGHT_ASSIGN : Tokens.SHIFTR;
					else t.kind = Take('=') ? Tokens.GT_EQUAL : Tokens.GT;
					return;
				default:
					// A character no Python token starts with.
					t.kind = Tokens.SYMBOLLITERAL;
					return;
			}
		}

		/// <summary>Takes the current character into the token when it is <paramref name="c"/>.</summary>
		private bool Take(char c)
		{
			if (ch != c) return false;
			AddCh();
			return true;
		}
	}
}
