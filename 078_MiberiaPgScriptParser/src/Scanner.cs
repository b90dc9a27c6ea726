// Added: Miberia.Pg.Script.Parser.Scanner (the scanner PgsParser.CreateScanner makes) is used by the first
// commit but not held by it; its twin, the Redshift script scanner of 145_MiberiaRSScriptParser (a script
// language derived from this one, with the same token kinds), is taken over here; the token automaton is in
// Scanner.Automaton.cs.
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Pg.Script.Parser
{
	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
	{
		protected const int NextFlag = 1 << 27;
		/// <summary>
		/// The automaton half compares ch with these codes, for example to end a psql meta-command
		/// at a line break.
		/// </summary>
		protected const int LineFeed = 10;
		protected const int CarriageReturn = 13;

		// Script script state machine
		private const int BlockCommentFlag = 1 << 28;
		/// <summary>
		/// InBlockComment is compared whole against ScanState. Its bits are 1&lt;&lt;28 and
		/// 1&lt;&lt;30 (268435456 + 1073741824 = 1342177280), so bit 29, which CustomScan and
		/// OnNextToken test for the script state, is clear and this state never passes that test.
		/// </summary>
		private const int InBlockComment = BlockCommentFlag + (1 << 30);
		private int NestedBlockLevel;

		public System.Func<int, bool> FinishingFunction { get; set; }

		public Flag Flags = 0;

		public enum Flag
		{
			None = 0,
			NestedComments = 1,
		}

		/// <summary>
		/// Public entry that returns the next token through NextToken, with comment handling and
		/// the state hooks applied.
		/// </summary>
		public Token GetNextToken()
		{ 
			return this.NextToken();
		}

		/// <summary>
		/// Hook for subclasses, called from OnNextToken for each token read outside the
		/// InBlockComment state, except a block comment cut at a line break in the script state;
		/// the base does nothing.
		/// </summary>
		protected virtual void ExtendedOnNextToken()
		{

		}

		/// <summary>
		/// Hook for subclasses, called by CustomScan when no comment starts here. To claim the
		/// token it must consume characters with AddCh and set t.kind to zero or more, and it may
		/// set tstart to drop a prefix from t.val; leaving t.kind at -1 hands the character to
		/// NextTokenImpl.
		/// </summary>
		protected virtual void ExtendedScan(ref int tstart)
		{
			 
		}

		/// <summary>
		/// Returns the next characterCount characters after ch without consuming them; ScanDollar
		/// and ScanNumber use it to look further ahead than the one-character Peek.
		/// </summary>
		protected char[] GetPeekCharacters(int characterCount)
		{
			char[] text = new char[characterCount];
			this.buffer.Peek(characterCount, text);
			return text;
		}

		/// <summary>
		/// Consumes the current character plus characterCount more, because the loop runs
		/// characterCount + 1 times, so characterCount 1 takes two characters; then it sets the
		/// token kind.
		/// </summary>
		protected void ScanExtensionAssignToken(int characterCount, int token)
		{
			for (int i = 0; i <= characterCount; i++)
			{
				this.AddCh();
			}
			this.t.kind = token;
		}

		/// <summary>
		/// Reads the rest of a line comment into the token; the line break stays unread, so it is
		/// not part of the text and is skipped or scanned as the next token.
		/// </summary>
		protected void ReadLineComment()
		{
			// The kind is set before the loop, so "--" right at the end of input still gets it.
			this.t.kind = 28;
			while (this.ch != Buffer.EOF)
			{
				if (this.ch == LineFeed || this.ch == CarriageReturn)
				{
					break;
				}
				this.AddCh();
			}
			return;
		}

		private void ScanBlockCommentStart(ref int tstart)
		{
			this.AddCh();
			this.AddCh();
			tstart = 2;
			this.ScanBlockCommentContinuation();
		}

		/// <summary>
		/// Reads block comment text until the comment ends, a line break or the end of input. It
		/// serves both the first piece, from ScanBlockCommentStart, and each following line, from
		/// CustomScan in the InBlockComment state.
		/// </summary>
		private void ScanBlockCommentContinuation()
		{
			// Input ending right where a piece would start gives kind 20000, which OnNextToken
			// treats as the end of the comment.
			if (this.ch == Buffer.EOF)
			{
				this.t.kind = 20000;
				return;
			}

			while (true)
			{
				if (this.ch == LineFeed || this.ch == CarriageReturn)
				{
					this.t.kind = 20001;
					return;
				}
				if (this.ch == '/' && this.IsOpenComment())
				{
					this.NestedBlockLevel = this.NestedBlockLevel + 1;
					this.AddCh();
					this.AddCh();
				}
				if (this.ch == '*' && this.buffer.Peek() == '/')
				{
					this.NestedBlockLevel = this.NestedBlockLevel - 1;
					this.AddCh();
					this.AddCh();
					if (this.Flags == Flag.None || (this.Flags == Flag.NestedComments && this.NestedBlockLevel == 0))
					{
						this.tlen = this.tlen - 2;
						this.t.kind = 20000;
						return;
					}
					// The closing marker of an inner comment stays in the text, and scanning goes
					// on with the character after it.
					continue;
				}
				else if (this.ch == Buffer.EOF)
				{
					// An unclosed comment at the end of input leaves the loop and still ends with
					// kind 20000, so the token counts as a finished comment.
					break;
				}
				this.AddCh();
			}
			this.t.kind = 20000;
			return;
		}

		private bool IsOpenComment()
		{
			char[] next = new char[2];
			this.buffer.Peek(2, next);
			return next[0] == '*' && next[1] != '/';
		}

		/// <summary>
		/// Takes "--" and sets tstart to 2, so t.val holds only the comment text: "-- hi" has tlen
		/// 5 and gives " hi".
		/// </summary>
		private void ScanLineComment(ref int tstart)
		{
			this.AddCh();
			this.AddCh();
			tstart = 2;
			this.ReadLineComment();
		}
		// End of script state machine


		static readonly int maxT = 27; static readonly int noSym = 27;
		/// <summary>
		/// Exposes the kind that the automaton gives to characters that start no token.
		/// </summary>
		public static readonly int UnknownToken = noSym;
		/// <summary>
		/// Holds the original-case characters of the current token; AddCh doubles it when full, for
		/// example from 128 to 256, so token length has no fixed limit.
		/// </summary>
		protected char[] tval = new char[128]; // token text used in NextToken(), dynamically enlarged
		protected int charPos;
		/// <summary>
		/// Original-case copy of the current character. ch itself is lowercased by NextCh, so the
		/// automaton compares in lowercase while the token text keeps its case.
		/// </summary>
		private char valCh;		// current input character (character buffer)
		private Token pt;
		/// <summary>
		/// Number of characters of the current token in tval; NextToken resets it to 0.
		/// </summary>
		protected int tlen;

		/// <summary>
		/// Case-insensitive keyword table shared by all scanners and built once; literalKinds is
		/// each instance's reference to it.
		/// </summary>
		protected static ImmutableDictionary<string, int> literalKinds0;
		protected ImmutableDictionary<string, int> literalKinds;

		public Scanner(Zenletia.Parsers.Coco.Buffer buffer)
			:base(buffer)
		{
			// Init reads the first character, so ch is valid before the first NextToken.
			Init();
		}

		const char EOL = '\n';
		/// <summary>
		/// Kind of the end-of-input token, which NextTokenImpl gives when ch is Buffer.EOF.
		/// </summary>
		const int eofSym = 0; // end of file token

		/// <summary>
		/// Maps a character code to the automaton's start state; it is filled once in the static
		/// constructor and read by NextTokenImpl.
		/// </summary>
		static readonly System.Collections.Generic.Dictionary<int, int> start;

		public const int EofSymbol = 0;

		void Init()
		{
			// The counters start at -1 and 0, so the NextCh below gives the first character
			// charPos 0 and column 1.
			pos = -1; line = 1; col = 0; charPos = -1;
			OnInitCore();
			oldEols = 0;
			NextCh();
		}

		protected sealed override void NextCh()
		{
			// While line feeds are owed in oldEols, they are handed out one by one without reading
			// the buffer or moving line, col and charPos.
			if (oldEols > 0)
			{
				ch = EOL; oldEols--;
			}
			else
			{
				// pos records the buffer position of the character about to be read, and NextToken
				// copies it into t.pos.
				pos = buffer.Pos;
				// buffer reads unicode chars, if UTF8 has been detected
				ch = buffer.Read(); col++; charPos++;
				// replace isolated '\r' by '\n' in order to make
				// eol handling uniform across Windows, Unix and Mac
				if (ch == CarriageReturn && buffer.Peek() != LineFeed) ch = LineFeed;
				// "\r\n" counts as one line: its '\r' stays 13 here, and only the following '\n'
				// raises line.
				if (ch == LineFeed) { line++; col = 0; OnNewLineCore(); }
			}
			if (ch != Buffer.EOF)
			{
				// valCh is taken after the '\r' replacement, so an isolated carriage return is
				// stored as a line feed in the token text.
				valCh = (char)ch;
				// Lowercasing lets the start table and the automaton list only lowercase letters;
				// codes 65 to 90 have no entry in start.
				ch = char.ToLower((char)ch);
			}
		}

			protected void AddCh()
		{
			// Grows tval before writing, so tlen stays within the array.
			if (tlen >= tval.Length)
			{
				char[] newBuf = new char[2 * tval.Length];
				Array.Copy(tval, 0, newBuf, 0, tval.Length);
				tval = newBuf;
			}
			// At end of input nothing is stored and ch stays Buffer.EOF, so scanning loops must
			// test for EOF themselves in order to stop.
			if (ch != Buffer.EOF)
			{
				tval[tlen++] = valCh;
				OnAddChCore();
				NextCh();
			}
		}

#region Init
		/// <summary>
		/// Builds the shared table on first use; CompareExchange makes concurrent first calls keep
		/// a single instance, and the comparer ignores case.
		/// </summary>
		protected override void InitLiterals()
		{
			if (this.literalKinds == null)
			{
				if (literalKinds0 == null)
				{
					var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
					System.Threading.Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
				}
				this.literalKinds = literalKinds0;
			}
		}
#endregion

		// get a token by finite automaton scanning
#region NextToken
		protected void CheckLiteral()
		{
			if (this.literalKinds == null)
				this.InitLiterals();

			int kind;
			// A hit replaces the kind, IDENT when called from NextTokenImpl, with the keyword's
			// kind.
			if (this.literalKinds.TryGetValue(this.t.val, out kind))
			{
				t.kind = kind;
			}

			// The token hooks run here because NextTokenImpl returns right after CheckLiteral for
			// identifiers, so they still run once per token.
			this.OnNextTokenCore();

			this.OnNextToken();
		}

		protected sealed override Token NextToken()
		{
			// Auto-skip drops space, tab, line feed and carriage return (codes 32, 9, 10, 13);
			// vertical tab, form feed and the other codes mapped to state 52 are left for the
			// automaton.
			if (IsAutoSkip)
			{
			    while (ch == 32
			    || ch >= 9 && ch <= 10 || ch == 13 ) { OnCharReadCore(); NextCh(); }
			}
			int recEnd = pos;
			t = NewToken();
			t.pos = pos; t.col = col; t.line = line; t.charPos = charPos;
			OnNewTokenCore();
			tlen = 0;
			// -1 means no token yet: CustomScan, ExtendedScan included, sets a kind of zero or
			// more only when it has consumed a token.
			t.kind = -1;
			int tstart = 0;

			CustomScan(ref tstart);

			if (t.kind >= 0)
			{
				// OnTokenText may lengthen an INTCON into a REALCON before t.val is built.
				this.OnTokenText();

				// A token that consumed nothing, such as a comment piece at the end of input, gets
				// an empty text.
				if ( tlen == 0 ) t.val = "";
				else t.val = (new String(tval, tstart, tlen-tstart)); // return literal string token

                this.OnNextTokenCore();

				this.OnNextToken();

				return t;
			}

			// Tokens not taken by comment handling or ExtendedScan go to the automaton, which sets
			// t.val and runs the hooks itself.
			return NextTokenImpl(recEnd);
		}
#endregion

#region Scanning

		/// <summary>
		/// Moves the reader back to the start of t and then forward over its tlen characters, so
		/// the scanner stands right after t's text with line, col and charPos matching; tval is not
		/// rewritten.
		/// </summary>
		protected void SetScannerBehindT()
		{
			buffer.Pos = t.pos;
			NextCh();
			line = t.line;
			col = t.col;
			charPos = t.charPos;
			for (int i = 0; i < tlen; i++)
			{
				OnAddChCore();
				NextCh();
			}
		}

		/// <summary>
		/// Fills start once per process: state 2 for '_', the lowercase letters and the listed
		/// letter ranges beyond ASCII, 53 for '1' to '9', 52 for whitespace that auto-skip leaves,
		/// and one entry per punctuator. A code without an entry makes NextTokenImpl emit a noSym
		/// token.
		/// </summary>
		static Scanner ()
		{
			start = new Dictionary<int, int>(128);
			for (int i = 95; i <= 95; ++i) start[i] = 2;
			for (int i = 97; i <= 122; ++i) start[i] = 2;
			for (int i = 170; i <= 170; ++i) start[i] = 2;
			for (int i = 181; i <= 181; ++i) start[i] = 2;
			for (int i = 186; i <= 186; ++i) start[i] = 2;
			for (int i = 192; i <= 214; ++i) start[i] = 2;
			for (int i = 216; i <= 246; ++i) start[i] = 2;
			for (int i = 248; i <= 705; ++i) start[i] = 2;
			for (int i = 710; i <= 721; ++i) start[i] = 2;
			for (int i = 736; i <= 740; ++i) start[i] = 2;
			for (int i = 750; i <= 750; ++i) start[i] = 2;
			for (int i = 890; i <= 893; ++i) start[i] = 2;
			for (int i = 902; i <= 902; ++i) start[i] = 2;
			for (int i = 904; i <= 906; ++i) start[i] = 2;
			for (int i = 908; i <= 908; ++i) start[i] = 2;
			for (int i = 910; i <= 929; ++i) start[i] = 2;
			for (int i = 931; i <= 974; ++i) start[i] = 2;
			for (int i = 976; i <= 1013; ++i) start[i] = 2;
			for (int i = 1015; i <= 1153; ++i) start[i] = 2;
			for (int i = 1162; i <= 1299; ++i) start[i] = 2;
			for (int i = 1329; i <= 1366; ++i) start[i] = 2;
			for (int i = 1369; i <= 1369; ++i) start[i] = 2;
			for (int i = 1377; i <= 1415; ++i) start[i] = 2;
			for (int i = 1488; i <= 1514; ++i) start[i] = 2;
			for (int i = 1520; i <= 1522; ++i) start[i] = 2;
			for (int i = 1569; i <= 1594; ++i) start[i] = 2;
			for (int i = 1600; i <= 1610; ++i) start[i] = 2;
			for (int i = 1646; i <= 1647; ++i) start[i] = 2;
			for (int i = 1649; i <= 1747; ++i) start[i] = 2;
			for (int i = 1749; i <= 1749; ++i) start[i] = 2;
			for (int i = 1765; i <= 1766; ++i) start[i] = 2;
			for (int i = 1774; i <= 1775; ++i) start[i] = 2;
			for (int i = 1786; i <= 1788; ++i) start[i] = 2;
			for (int i = 1791; i <= 1791; ++i) start[i] = 2;
			for (int i = 1808; i <= 1808; ++i) start[i] = 2;
			for (int i = 1810; i <= 1839; ++i) start[i] = 2;
			for (int i = 1869; i <= 1901; ++i) start[i] = 2;
			for (int i = 1920; i <= 1957; ++i) start[i] = 2;
			for (int i = 1969; i <= 1969; ++i) start[i] = 2;
			for (int i = 1994; i <= 2026; ++i) start[i] = 2;
			for (int i = 2036; i <= 2037; ++i) start[i] = 2;
			for (int i = 2042; i <= 2042; ++i) start[i] = 2;
			for (int i = 2308; i <= 2361; ++i) start[i] = 2;
			for (int i = 2365; i <= 2365; ++i) start[i] = 2;
			for (int i = 2384; i <= 2384; ++i) start[i] = 2;
			for (int i = 2392; i <= 2401; ++i) start[i] = 2;
			for (int i = 2427; i <= 2431; ++i) start[i] = 2;
			for (int i = 2437; i <= 2444; ++i) start[i] = 2;
			for (int i = 2447; i <= 2448; ++i) start[i] = 2;
			for (int i = 2451; i <= 2472; ++i) start[i] = 2;
			for (int i = 2474; i <= 2480; ++i) start[i] = 2;
			for (int i = 2482; i <= 2482; ++i) start[i] = 2;
			for (int i = 2486; i <= 2489; ++i) start[i] = 2;
			for (int i = 2493; i <= 2493; ++i) start[i] = 2;
			for (int i = 2510; i <= 2510; ++i) start[i] = 2;
			for (int i = 2524; i <= 2525; ++i) start[i] = 2;
			for (int i = 2527; i <= 2529; ++i) start[i] = 2;
			for (int i = 2544; i <= 2545; ++i) start[i] = 2;
			for (int i = 2565; i <= 2570; ++i) start[i] = 2;
			for (int i = 2575; i <= 2576; ++i) start[i] = 2;
			for (int i = 2579; i <= 2600; ++i) start[i] = 2;
			for (int i = 2602; i <= 2608; ++i) start[i] = 2;
			for (int i = 2610; i <= 2611; ++i) start[i] = 2;
			for (int i = 2613; i <= 2614; ++i) start[i] = 2;
			for (int i = 2616; i <= 2617; ++i) start[i] = 2;
			for (int i = 2649; i <= 2652; ++i) start[i] = 2;
			for (int i = 2654; i <= 2654; ++i) start[i] = 2;
			for (int i = 2674; i <= 2676; ++i) start[i] = 2;
			for (int i = 2693; i <= 2701; ++i) start[i] = 2;
			for (int i = 2703; i <= 2705; ++i) start[i] = 2;
			for (int i = 2707; i <= 2728; ++i) start[i] = 2;
			for (int i = 2730; i <= 2736; ++i) start[i] = 2;
			for (int i = 2738; i <= 2739; ++i) start[i] = 2;
			for (int i = 2741; i <= 2745; ++i) start[i] = 2;
			for (int i = 2749; i <= 2749; ++i) start[i] = 2;
			for (int i = 2768; i <= 2768; ++i) start[i] = 2;
			for (int i = 2784; i <= 2785; ++i) start[i] = 2;
			for (int i = 2821; i <= 2828; ++i) start[i] = 2;
			for (int i = 2831; i <= 2832; ++i) start[i] = 2;
			for (int i = 2835; i <= 2856; ++i) start[i] = 2;
			for (int i = 2858; i <= 2864; ++i) start[i] = 2;
			for (int i = 2866; i <= 2867; ++i) start[i] = 2;
			for (int i = 2869; i <= 2873; ++i) start[i] = 2;
			for (int i = 2877; i <= 2877; ++i) start[i] = 2;
			for (int i = 2908; i <= 2909; ++i) start[i] = 2;
			for (int i = 2911; i <= 2913; ++i) start[i] = 2;
			for (int i = 2929; i <= 2929; ++i) start[i] = 2;
			for (int i = 2947; i <= 2947; ++i) start[i] = 2;
			for (int i = 2949; i <= 2954; ++i) start[i] = 2;
			for (int i = 2958; i <= 2960; ++i) start[i] = 2;
			for (int i = 2962; i <= 2965; ++i) start[i] = 2;
			for (int i = 2969; i <= 2970; ++i) start[i] = 2;
			for (int i = 2972; i <= 2972; ++i) start[i] = 2;
			for (int i = 2974; i <= 2975; ++i) start[i] = 2;
			for (int i = 2979; i <= 2980; ++i) start[i] = 2;
			for (int i = 2984; i <= 2986; ++i) start[i] = 2;
			for (int i = 2990; i <= 3001; ++i) start[i] = 2;
			for (int i = 3077; i <= 3084; ++i) start[i] = 2;
			for (int i = 3086; i <= 3088; ++i) start[i] = 2;
			for (int i = 3090; i <= 3112; ++i) start[i] = 2;
			for (int i = 3114; i <= 3123; ++i) start[i] = 2;
			for (int i = 3125; i <= 3129; ++i) start[i] = 2;
			for (int i = 3168; i <= 3169; ++i) start[i] = 2;
			for (int i = 3205; i <= 3212; ++i) start[i] = 2;
			for (int i = 3214; i <= 3216; ++i) start[i] = 2;
			for (int i = 3218; i <= 3240; ++i) start[i] = 2;
			for (int i = 3242; i <= 3251; ++i) start[i] = 2;
			for (int i = 3253; i <= 3257; ++i) start[i] = 2;
			for (int i = 3261; i <= 3261; ++i) start[i] = 2;
			for (int i = 3294; i <= 3294; ++i) start[i] = 2;
			for (int i = 3296; i <= 3297; ++i) start[i] = 2;
			for (int i = 3333; i <= 3340; ++i) start[i] = 2;
			for (int i = 3342; i <= 3344; ++i) start[i] = 2;
			for (int i = 3346; i <= 3368; ++i) start[i] = 2;
			for (int i = 3370; i <= 3385; ++i) start[i] = 2;
			for (int i = 3424; i <= 3425; ++i) start[i] = 2;
			for (int i = 3461; i <= 3478; ++i) start[i] = 2;
			for (int i = 3482; i <= 3505; ++i) start[i] = 2;
			for (int i = 3507; i <= 3515; ++i) start[i] = 2;
			for (int i = 3517; i <= 3517; ++i) start[i] = 2;
			for (int i = 3520; i <= 3526; ++i) start[i] = 2;
			for (int i = 3585; i <= 3632; ++i) start[i] = 2;
			for (int i = 3634; i <= 3635; ++i) start[i] = 2;
			for (int i = 3648; i <= 3654; ++i) start[i] = 2;
			for (int i = 3713; i <= 3714; ++i) start[i] = 2;
			for (int i = 3716; i <= 3716; ++i) start[i] = 2;
			for (int i = 3719; i <= 3720; ++i) start[i] = 2;
			for (int i = 3722; i <= 3722; ++i) start[i] = 2;
			for (int i = 3725; i <= 3725; ++i) start[i] = 2;
			for (int i = 3732; i <= 3735; ++i) start[i] = 2;
			for (int i = 3737; i <= 3743; ++i) start[i] = 2;
			for (int i = 3745; i <= 3747; ++i) start[i] = 2;
			for (int i = 3749; i <= 3749; ++i) start[i] = 2;
			for (int i = 3751; i <= 3751; ++i) start[i] = 2;
			for (int i = 3754; i <= 3755; ++i) start[i] = 2;
			for (int i = 3757; i <= 3760; ++i) start[i] = 2;
			for (int i = 3762; i <= 3763; ++i) start[i] = 2;
			for (int i = 3773; i <= 3773; ++i) start[i] = 2;
			for (int i = 3776; i <= 3780; ++i) start[i] = 2;
			for (int i = 3782; i <= 3782; ++i) start[i] = 2;
			for (int i = 3804; i <= 3805; ++i) start[i] = 2;
			for (int i = 3840; i <= 3840; ++i) start[i] = 2;
			for (int i = 3904; i <= 3911; ++i) start[i] = 2;
			for (int i = 3913; i <= 3946; ++i) start[i] = 2;
			for (int i = 3976; i <= 3979; ++i) start[i] = 2;
			for (int i = 4096; i <= 4129; ++i) start[i] = 2;
			for (int i = 4131; i <= 4135; ++i) start[i] = 2;
			for (int i = 4137; i <= 4138; ++i) start[i] = 2;
			for (int i = 4176; i <= 4181; ++i) start[i] = 2;
			for (int i = 4256; i <= 4293; ++i) start[i] = 2;
			for (int i = 4304; i <= 4346; ++i) start[i] = 2;
			for (int i = 4348; i <= 4348; ++i) start[i] = 2;
			for (int i = 4352; i <= 4441; ++i) start[i] = 2;
			for (int i = 4447; i <= 4514; ++i) start[i] = 2;
			for (int i = 4520; i <= 4601; ++i) start[i] = 2;
			for (int i = 4608; i <= 4680; ++i) start[i] = 2;
			for (int i = 4682; i <= 4685; ++i) start[i] = 2;
			for (int i = 4688; i <= 4694; ++i) start[i] = 2;
			for (int i = 4696; i <= 4696; ++i) start[i] = 2;
			for (int i = 4698; i <= 4701; ++i) start[i] = 2;
			for (int i = 4704; i <= 4744; ++i) start[i] = 2;
			for (int i = 4746; i <= 4749; ++i) start[i] = 2;
			for (int i = 4752; i <= 4784; ++i) start[i] = 2;
			for (int i = 4786; i <= 4789; ++i) start[i] = 2;
			for (int i = 4792; i <= 4798; ++i) start[i] = 2;
			for (int i = 4800; i <= 4800; ++i) start[i] = 2;
			for (int i = 4802; i <= 4805; ++i) start[i] = 2;
			for (int i = 4808; i <= 4822; ++i) start[i] = 2;
			for (int i = 4824; i <= 4880; ++i) start[i] = 2;
			for (int i = 4882; i <= 4885; ++i) start[i] = 2;
			for (int i = 4888; i <= 4954; ++i) start[i] = 2;
			for (int i = 4992; i <= 5007; ++i) start[i] = 2;
			for (int i = 5024; i <= 5108; ++i) start[i] = 2;
			for (int i = 5121; i <= 5740; ++i) start[i] = 2;
			for (int i = 5743; i <= 5750; ++i) start[i] = 2;
			for (int i = 5761; i <= 5786; ++i) start[i] = 2;
			for (int i = 5792; i <= 5866; ++i) start[i] = 2;
			for (int i = 5870; i <= 5872; ++i) start[i] = 2;
			for (int i = 5888; i <= 5900; ++i) start[i] = 2;
			for (int i = 5902; i <= 5905; ++i) start[i] = 2;
			for (int i = 5920; i <= 5937; ++i) start[i] = 2;
			for (int i = 5952; i <= 5969; ++i) start[i] = 2;
			for (int i = 5984; i <= 5996; ++i) start[i] = 2;
			for (int i = 5998; i <= 6000; ++i) start[i] = 2;
			for (int i = 6016; i <= 6067; ++i) start[i] = 2;
			for (int i = 6103; i <= 6103; ++i) start[i] = 2;
			for (int i = 6108; i <= 6108; ++i) start[i] = 2;
			for (int i = 6176; i <= 6263; ++i) start[i] = 2;
			for (int i = 6272; i <= 6312; ++i) start[i] = 2;
			for (int i = 6400; i <= 6428; ++i) start[i] = 2;
			for (int i = 6480; i <= 6509; ++i) start[i] = 2;
			for (int i = 6512; i <= 6516; ++i) start[i] = 2;
			for (int i = 6528; i <= 6569; ++i) start[i] = 2;
			for (int i = 6593; i <= 6599; ++i) start[i] = 2;
			for (int i = 6656; i <= 6678; ++i) start[i] = 2;
			for (int i = 6917; i <= 6963; ++i) start[i] = 2;
			for (int i = 6981; i <= 6987; ++i) start[i] = 2;
			for (int i = 7424; i <= 7615; ++i) start[i] = 2;
			for (int i = 7680; i <= 7835; ++i) start[i] = 2;
			for (int i = 7840; i <= 7929; ++i) start[i] = 2;
			for (int i = 7936; i <= 7957; ++i) start[i] = 2;
			for (int i = 7960; i <= 7965; ++i) start[i] = 2;
			for (int i = 7968; i <= 8005; ++i) start[i] = 2;
			for (int i = 8008; i <= 8013; ++i) start[i] = 2;
			for (int i = 8016; i <= 8023; ++i) start[i] = 2;
			for (int i = 8025; i <= 8025; ++i) start[i] = 2;
			for (int i = 8027; i <= 8027; ++i) start[i] = 2;
			for (int i = 8029; i <= 8029; ++i) start[i] = 2;
			for (int i = 8031; i <= 8061; ++i) start[i] = 2;
			for (int i = 8064; i <= 8116; ++i) start[i] = 2;
			for (int i = 8118; i <= 8124; ++i) start[i] = 2;
			for (int i = 8126; i <= 8126; ++i) start[i] = 2;
			for (int i = 8130; i <= 8132; ++i) start[i] = 2;
			for (int i = 8134; i <= 8140; ++i) start[i] = 2;
			for (int i = 8144; i <= 8147; ++i) start[i] = 2;
			for (int i = 8150; i <= 8155; ++i) start[i] = 2;
			for (int i = 8160; i <= 8172; ++i) start[i] = 2;
			for (int i = 8178; i <= 8180; ++i) start[i] = 2;
			for (int i = 8182; i <= 8188; ++i) start[i] = 2;
			for (int i = 8305; i <= 8305; ++i) start[i] = 2;
			for (int i = 8319; i <= 8319; ++i) start[i] = 2;
			for (int i = 8336; i <= 8340; ++i) start[i] = 2;
			for (int i = 8450; i <= 8450; ++i) start[i] = 2;
			for (int i = 8455; i <= 8455; ++i) start[i] = 2;
			for (int i = 8458; i <= 8467; ++i) start[i] = 2;
			for (int i = 8469; i <= 8469; ++i) start[i] = 2;
			for (int i = 8473; i <= 8477; ++i) start[i] = 2;
			for (int i = 8484; i <= 8484; ++i) start[i] = 2;
			for (int i = 8486; i <= 8486; ++i) start[i] = 2;
			for (int i = 8488; i <= 8488; ++i) start[i] = 2;
			for (int i = 8490; i <= 8493; ++i) start[i] = 2;
			for (int i = 8495; i <= 8505; ++i) start[i] = 2;
			for (int i = 8508; i <= 8511; ++i) start[i] = 2;
			for (int i = 8517; i <= 8521; ++i) start[i] = 2;
			for (int i = 8526; i <= 8526; ++i) start[i] = 2;
			for (int i = 8544; i <= 8580; ++i) start[i] = 2;
			for (int i = 11264; i <= 11310; ++i) start[i] = 2;
			for (int i = 11312; i <= 11358; ++i) start[i] = 2;
			for (int i = 11360; i <= 11372; ++i) start[i] = 2;
			for (int i = 11380; i <= 11383; ++i) start[i] = 2;
			for (int i = 11392; i <= 11492; ++i) start[i] = 2;
			for (int i = 11520; i <= 11557; ++i) start[i] = 2;
			for (int i = 11568; i <= 11621; ++i) start[i] = 2;
			for (int i = 11631; i <= 11631; ++i) start[i] = 2;
			for (int i = 11648; i <= 11670; ++i) start[i] = 2;
			for (int i = 11680; i <= 11686; ++i) start[i] = 2;
			for (int i = 11688; i <= 11694; ++i) start[i] = 2;
			for (int i = 11696; i <= 11702; ++i) start[i] = 2;
			for (int i = 11704; i <= 11710; ++i) start[i] = 2;
			for (int i = 11712; i <= 11718; ++i) start[i] = 2;
			for (int i = 11720; i <= 11726; ++i) start[i] = 2;
			for (int i = 11728; i <= 11734; ++i) start[i] = 2;
			for (int i = 11736; i <= 11742; ++i) start[i] = 2;
			for (int i = 12293; i <= 12295; ++i) start[i] = 2;
			for (int i = 12321; i <= 12329; ++i) start[i] = 2;
			for (int i = 12337; i <= 12341; ++i) start[i] = 2;
			for (int i = 12344; i <= 12348; ++i) start[i] = 2;
			for (int i = 12353; i <= 12438; ++i) start[i] = 2;
			for (int i = 12445; i <= 12447; ++i) start[i] = 2;
			for (int i = 12449; i <= 12538; ++i) start[i] = 2;
			for (int i = 12540; i <= 12543; ++i) start[i] = 2;
			for (int i = 12549; i <= 12588; ++i) start[i] = 2;
			for (int i = 12593; i <= 12686; ++i) start[i] = 2;
			for (int i = 12704; i <= 12727; ++i) start[i] = 2;
			for (int i = 12784; i <= 12799; ++i) start[i] = 2;
			for (int i = 13312; i <= 19893; ++i) start[i] = 2;
			for (int i = 19968; i <= 40891; ++i) start[i] = 2;
			for (int i = 40960; i <= 42124; ++i) start[i] = 2;
			for (int i = 42775; i <= 42778; ++i) start[i] = 2;
			for (int i = 43008; i <= 43009; ++i) start[i] = 2;
			for (int i = 43011; i <= 43013; ++i) start[i] = 2;
			for (int i = 43015; i <= 43018; ++i) start[i] = 2;
			for (int i = 43020; i <= 43042; ++i) start[i] = 2;
			for (int i = 43072; i <= 43123; ++i) start[i] = 2;
			for (int i = 44032; i <= 55203; ++i) start[i] = 2;
			for (int i = 63744; i <= 64045; ++i) start[i] = 2;
			for (int i = 64048; i <= 64106; ++i) start[i] = 2;
			for (int i = 64112; i <= 64217; ++i) start[i] = 2;
			for (int i = 64256; i <= 64262; ++i) start[i] = 2;
			for (int i = 64275; i <= 64279; ++i) start[i] = 2;
			for (int i = 64285; i <= 64285; ++i) start[i] = 2;
			for (int i = 64287; i <= 64296; ++i) start[i] = 2;
			for (int i = 64298; i <= 64310; ++i) start[i] = 2;
			for (int i = 64312; i <= 64316; ++i) start[i] = 2;
			for (int i = 64318; i <= 64318; ++i) start[i] = 2;
			for (int i = 64320; i <= 64321; ++i) start[i] = 2;
			for (int i = 64323; i <= 64324; ++i) start[i] = 2;
			for (int i = 64326; i <= 64433; ++i) start[i] = 2;
			for (int i = 64467; i <= 64829; ++i) start[i] = 2;
			for (int i = 64848; i <= 64911; ++i) start[i] = 2;
			for (int i = 64914; i <= 64967; ++i) start[i] = 2;
			for (int i = 65008; i <= 65019; ++i) start[i] = 2;
			for (int i = 65136; i <= 65140; ++i) start[i] = 2;
			for (int i = 65142; i <= 65276; ++i) start[i] = 2;
			for (int i = 65313; i <= 65338; ++i) start[i] = 2;
			for (int i = 65345; i <= 65370; ++i) start[i] = 2;
			for (int i = 65382; i <= 65470; ++i) start[i] = 2;
			for (int i = 65474; i <= 65479; ++i) start[i] = 2;
			for (int i = 65482; i <= 65487; ++i) start[i] = 2;
			for (int i = 65490; i <= 65495; ++i) start[i] = 2;
			for (int i = 65498; i <= 65500; ++i) start[i] = 2;
			// '0' is left out here and gets its own state below, so the automaton can test for a
			// hexadecimal "0x" prefix.
			for (int i = 49; i <= 57; ++i) start[i] = 53;
			for (int i = 9; i <= 9; ++i) start[i] = 52;
			for (int i = 11; i <= 12; ++i) start[i] = 52;
			for (int i = 32; i <= 32; ++i) start[i] = 52;
			for (int i = 160; i <= 160; ++i) start[i] = 52;
			for (int i = 5760; i <= 5760; ++i) start[i] = 52;
			for (int i = 8192; i <= 8202; ++i) start[i] = 52;
			for (int i = 8239; i <= 8239; ++i) start[i] = 52;
			for (int i = 8287; i <= 8287; ++i) start[i] = 52;
			for (int i = 12288; i <= 12288; ++i) start[i] = 52;
			for (int i = 65279; i <= 65279; ++i) start[i] = 52;
			// Backslash enters state 4, which reads up to the end of the line as one PSQLCOMMAND
			// token.
			start[92] = 4; 
			start[35] = 54; 
			// '&' and '@' share state 1, which reads an IDENT and keeps the prefix in its text.
			start[38] = 1; 
			start[64] = 1; 
			start[36] = 55; 
			start[48] = 56; 
			start[46] = 57; 
			start[34] = 58; 
			start[39] = 59; 
			start[61] = 36; 
			start[62] = 60; 
			start[60] = 61; 
			start[42] = 40; 
			start[124] = 41; 
			// '-' gets state 62, a lone MINUS; in the script state "--" never reaches it, because
			// CustomScan takes it first.
			start[45] = 62; 
			start[43] = 43; 
			start[59] = 44; 
			start[44] = 45; 
			start[40] = 46; 
			start[41] = 47; 
			start[91] = 48; 
			start[93] = 49; 
			start[47] = 50; 
			// The end-of-input code is mapped too, but NextTokenImpl tests for Buffer.EOF before
			// it looks into start.
			start[Buffer.EOF] = -1; 
		}
#endregion

#region Extended States
		/// <summary>
		/// Picks the scanning mode from ScanState. With bit 29 set (the script state) comments are
		/// recognised first; in InBlockComment the block comment from the previous line is
		/// continued; otherwise only ExtendedScan runs.
		/// </summary>
		private void CustomScan(ref int tstart)
		{
			int scanState = this.ScanState;
			// Determine if in Script state
			if ( (scanState & (1 << 29)) != 0 )
			{
				// Determine if comment start
				if (this.ch == '/')
				{
					// A '/' not followed by '*' falls through to ExtendedScan below and, if still
					// unclaimed, to the SLASH state of the automaton.
					if (this.buffer.Peek() == '*')
					{
						// The opening marker is counted here because ScanBlockCommentContinuation
						// counts only inner ones.
						NestedBlockLevel++;
						ScanBlockCommentStart(ref tstart);
						return;
					}
				}
				else if (this.ch == '-' && this.buffer.Peek() == '-')
				{
					ScanLineComment(ref tstart);
					return;
				} 
				
				this.ExtendedScan(ref tstart);

			}
			else if (scanState == InBlockComment)
			{
				ScanBlockCommentContinuation();
			}
			else
			{
				ExtendedScan(ref tstart);
			}
		}

		/// <summary>
		/// Runs after every token and keeps the state stack in step with block comments: the script
		/// state pushes InBlockComment for a comment cut at a line break, and InBlockComment pops
		/// once a piece ends the comment.
		/// </summary>
		private void OnNextToken()
		{
			int scanState = this.ScanState;
			if ((scanState & (1 << 29)) != 0)
			{
				if (this.t.kind == 20001)
				{
					this.PushState(InBlockComment);
				}
				else
					this.ExtendedOnNextToken();
			}
			else if (scanState == InBlockComment)
			{
				// Kind 20001 leaves the state pushed, so a comment over three or more lines stays
				// in it for each middle line.
				if (this.t.kind == 20000)
				{
					this.PopState();
				}
			}
			else
			{
				ExtendedOnNextToken();
			}
		}

		/// <summary>
		/// Extends an integer claimed through CustomScan into a real when a '.' follows. "12." with
		/// no second dot consumes the point and becomes REALCON "12.", while "12.." stays INTCON
		/// "12" so that the two dots are scanned apart.
		/// </summary>
		private void OnTokenText()
		{
			if (t.kind == Tokens._INTCON)
			{
				char last = tval[tlen - 1];
				if (last >= '0' && last <= '9' && this.ch == '.')
				{
					switch (this.buffer.Peek())
					{
						case 0: break;
						case '.':
							return;
					}
					AddCh();
					t.kind = Tokens._REALCON;
				}
			}
		}
#endregion
	}
}
