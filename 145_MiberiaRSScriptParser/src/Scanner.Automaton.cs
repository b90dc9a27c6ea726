// Added: the token automaton (NextTokenImpl) of the RS script scanner: the generated half of the
// partial Scanner that the first commit does not hold. Written from the half it holds (145's Scanner.cs: the
// start-state table, the comment states, the INTCON/REALCON fix-up) and the token kinds of the script Tokens
// class. The script scanner only cuts a script into statements and psql commands (the text of each
// statement is scanned again by the nested SQL parser), so it reads whole identifiers (also "quoted" and
// &/@/# prefixed ones), numbers, strings ('...', E'...' with backslash escapes, $tag$...$tag$), the
// placeholders ${...} and #{...}, the operators and punctuators of Tokens, and a psql meta-command
// (a backslash up to the end of its line) as one PSQLCOMMAND token.
using System;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.RS.Script.Parser
{
	public partial class Scanner
	{
		protected override Token NextTokenImpl(int recEnd)
		{
			int state;
			if (ch == Buffer.EOF)
			{
				t.kind = eofSym;
			}
			else if (!start.TryGetValue(ch, out state))
			{
				// A character that starts no token of the script (':', '!', '%' ...).
				AddCh();
				t.kind = noSym;
			}
			else
			{
				switch (state)
				{
					case 1:  // & @: a prefixed name (a substitution variable)
						AddCh();
						ScanIdentRest();
						t.kind = Tokens._IDENT;
						break;
					case 2:  // a letter or '_'
						ScanWord();
						break;
					case 4:  // '\': a psql meta-command up to the end of the line
						while (ch != Buffer.EOF && ch != LineFeed && ch != CarriageReturn)
							AddCh();
						t.kind = Tokens._PSQLCOMMAND;
						break;
					case 36: AddCh(); t.kind = Tokens._EQ; break;
					case 40: AddCh(); t.kind = Tokens._STAR; break;
					case 41:  // '|'
						AddCh();
						if (ch == '|') { AddCh(); t.kind = Tokens._CONCAT; }
						else t.kind = noSym;
						break;
					case 43: AddCh(); t.kind = Tokens._PLUS; break;
					case 44: AddCh(); t.kind = Tokens._SEMICOLON; break;
					case 45: AddCh(); t.kind = Tokens._COMMA; break;
					case 46: AddCh(); t.kind = Tokens._LPAR; break;
					case 47: AddCh(); t.kind = Tokens._RPAR; break;
					case 48: AddCh(); t.kind = Tokens._LBRACK; break;
					case 49: AddCh(); t.kind = Tokens._RBRACK; break;
					case 50: AddCh(); t.kind = Tokens._SLASH; break;
					case 52:  // whitespace that the automatic skip leaves
						while (ch != Buffer.EOF && start.TryGetValue(ch, out var ws) && ws == 52)
							AddCh();
						t.kind = Tokens._SPECIALWHITESPACECOMMENT;
						break;
					case 53: ScanNumber(); break;  // 1-9
					case 54:  // '#'
						AddCh();
						if (ch == '{') { ScanBraced(); t.kind = Tokens._NUMBERBRACEIDENTIFIER; }
						else { ScanIdentRest(); t.kind = Tokens._IDENT; }
						break;
					case 55: ScanDollar(); break;
					case 56:  // '0'
						if (buffer.Peek() == 'x' || buffer.Peek() == 'X')
						{
							AddCh(); AddCh();
							while (ch != Buffer.EOF && Uri.IsHexDigit((char)ch))
								AddCh();
							t.kind = Tokens._HEXCON;
						}
						else
							ScanNumber();
						break;
					case 57:  // '.'
						if (buffer.Peek() >= '0' && buffer.Peek() <= '9')
							ScanNumber();
						else { AddCh(); t.kind = Tokens._POINT; }
						break;
					case 58:  // "quoted identifier"
						ScanQuoted('"', false);
						t.kind = Tokens._IDENT;
						break;
					case 59:
						ScanQuoted('\'', false);
						t.kind = Tokens._STRINGCON;
						break;
					case 60:  // '>'
						AddCh();
						if (ch == '=') { AddCh(); t.kind = Tokens._GTEQ; }
						else t.kind = Tokens._GT;
						break;
					case 61:  // '<'
						AddCh();
						if (ch == '=') { AddCh(); t.kind = Tokens._LTEQ; }
						else if (ch == '>') { AddCh(); t.kind = Tokens._NEQ; }
						else t.kind = Tokens._LT;
						break;
					case 62: AddCh(); t.kind = Tokens._MINUS; break;  // "--" was taken by CustomScan
					default:
						AddCh();
						t.kind = noSym;
						break;
				}
			}
			t.val = tlen == 0 ? string.Empty : new String(tval, 0, tlen);
			if (t.kind == Tokens._IDENT)
			{
				CheckLiteral();
				return t;
			}
			this.OnNextTokenCore();
			this.OnNextToken();
			return t;
		}

		private static bool IsIdentPart(int c)
			=> c != Buffer.EOF && (char.IsLetterOrDigit((char)c) || c == '_' || c == '$' || c == '#' || c == '@');

		private void ScanIdentRest()
		{
			while (IsIdentPart(ch))
				AddCh();
		}

		/// <summary>
		/// A word, or a string with a one-letter prefix: E'...' (backslash escapes), X'...' (hexadecimal),
		/// B'...' and N'...'.
		/// </summary>
		private void ScanWord()
		{
			if (buffer.Peek() == '\'')
			{
				switch (ch)
				{
					case 'e':
						AddCh();
						ScanQuoted('\'', true);
						t.kind = Tokens._STRINGCON;
						return;
					case 'x':
						AddCh();
						ScanQuoted('\'', false);
						t.kind = Tokens._HEXCON;
						return;
					case 'b':
					case 'n':
						AddCh();
						ScanQuoted('\'', false);
						t.kind = Tokens._STRINGCON;
						return;
				}
			}
			ScanIdentRest();
			t.kind = Tokens._IDENT;
		}

		/// <summary>
		/// Reads a text in <paramref name="quote"/>s (a doubled quote stands for one inside it; with
		/// <paramref name="backslashEscapes"/> a backslash takes the next character as it is). An unclosed
		/// text ends at the end of the input.
		/// </summary>
		private void ScanQuoted(char quote, bool backslashEscapes)
		{
			AddCh();
			while (ch != Buffer.EOF)
			{
				if (backslashEscapes && ch == '\\')
				{
					AddCh();
					if (ch != Buffer.EOF)
						AddCh();
					continue;
				}
				if (ch == quote)
				{
					AddCh();
					if (ch != quote)
						return;
				}
				AddCh();
			}
		}

		/// <summary>Reads "{...}" up to the closing brace.</summary>
		private void ScanBraced()
		{
			while (ch != Buffer.EOF && ch != '}' && ch != LineFeed)
				AddCh();
			if (ch == '}')
				AddCh();
		}

		/// <summary>
		/// '$': ${name} (a placeholder), $1 (a parameter, read as a name), $$...$$ or $tag$...$tag$ (a
		/// dollar-quoted string, whose text may hold any character, semicolons included), else a lone '$'.
		/// </summary>
		private void ScanDollar()
		{
			int next = buffer.Peek();
			if (next == '{')
			{
				AddCh();
				ScanBraced();
				t.kind = Tokens._DOLLARBRACEIDENTIFIER;
				return;
			}
			if (next >= '0' && next <= '9')
			{
				AddCh();
				while (ch >= '0' && ch <= '9')
					AddCh();
				t.kind = Tokens._IDENT;
				return;
			}
			// The tag: "$", then letters, digits or '_', then "$".
			int length = 1;
			char[] peeked;
			while (true)
			{
				peeked = GetPeekCharacters(length);
				char c = peeked[length - 1];
				if (c == '$')
					break;
				if (!(char.IsLetterOrDigit(c) || c == '_') || (length == 1 && char.IsDigit(c)))
				{
					AddCh();
					t.kind = noSym;
					return;
				}
				length++;
			}
			int tagStart = tlen;
			for (int i = 0; i <= length; i++)
				AddCh();
			string delimiter = new String(tval, tagStart, length + 1);
			// The body, up to the same delimiter.
			while (ch != Buffer.EOF)
			{
				if (ch == '$' && EndsWithDelimiter(delimiter))
				{
					for (int i = 0; i < delimiter.Length; i++)
						AddCh();
					t.kind = Tokens._STRINGCON;
					return;
				}
				AddCh();
			}
			t.kind = Tokens._STRINGCON;
		}

		/// <summary>Whether the text from the current character on starts with <paramref name="delimiter"/>.</summary>
		private bool EndsWithDelimiter(string delimiter)
		{
			if (delimiter.Length == 1)
				return true;
			var rest = GetPeekCharacters(delimiter.Length - 1);
			for (int i = 1; i < delimiter.Length; i++)
				if (rest[i - 1] != delimiter[i])
					return false;
			return true;
		}

		private void ScanNumber()
		{
			bool real = false;
			while (ch >= '0' && ch <= '9')
				AddCh();
			if (ch == '.' && buffer.Peek() != '.')
			{
				real = true;
				AddCh();
				while (ch >= '0' && ch <= '9')
					AddCh();
			}
			if (ch == 'e')
			{
				var next = GetPeekCharacters(2);
				if (char.IsDigit(next[0]) || ((next[0] == '+' || next[0] == '-') && char.IsDigit(next[1])))
				{
					real = true;
					AddCh();
					if (ch == '+' || ch == '-')
						AddCh();
					while (ch >= '0' && ch <= '9')
						AddCh();
				}
			}
			t.kind = real ? Tokens._REALCON : Tokens._INTCON;
		}
	}
}
