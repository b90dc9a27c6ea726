/*
 * Turns a character buffer into tokens. NextToken skips whitespace when IsAutoSkip is set, lets
 * CustomScan recognise comments based on the current ScanState, and otherwise hands over to
 * NextTokenImpl. That method picks a first state from the static start table and follows a
 * goto-driven state machine to an accepting point or backs up to one. All reading goes through
 * NextCh, which counts lines, columns and positions and lowercases the working character. AddCh
 * collects the original characters into tval, so matching ignores case while token text keeps it.
 * Block comments may nest and span lines: NestedBlockLevel carries the depth between tokens, and
 * OnNextToken pushes or pops the InBlockComment state. The constructor's Init must read the first
 * character before any token is requested.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.Tools.Parser;
using Miberia.Transact.Parser;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;

namespace Miberia.Transact.Script.Parser
{
	// 1. Changed init method to start column count at zero instead of -1
	//	  this is why we get the first character and then NextCh, which actually does col++

	// 2. NestedBlockLevel was added to track nested comments.

	// 3. A block comment start is scanned by ScanBlockCommentStart and continued by
	//    ScanBlockCommentContinuation, so nested /* */ pairs stay inside the outer
	//    comment, and a line break inside a block comment ends the current token.

	public class Scanner : Zenletia.Common.Tools.Parser.Scanner
	{
		private const int BlockCommentFlag = 0x10000000;
		/// <summary>
		/// Scan state that OnNextToken pushes while a block comment runs past a line break. It
		/// shares no bit with the 0x20000000 mask tested in CustomScan and OnNextToken, so in this
		/// state only their else-if branches apply.
		/// </summary>
		private const int InBlockComment = 0x50000000;
		/// <summary>
		/// Compared with ch as an int; NextCh also turns a lone carriage return into this value.
		/// </summary>
		private const int LineFeed = 10;
		private const int CarriageReturn = 13;
		/// <summary>
		/// Depth of open block comments. It is an instance field, not a local, so the depth
		/// survives between the tokens of a comment split at line breaks. CustomScan counts the
		/// outermost opener, and ScanBlockCommentContinuation counts inner openers and closers.
		/// </summary>
		private int NestedBlockLevel = 0;


		private const char EOL = '\n';
		private const int eofSym = 0;
		
		/// <summary>
		/// When true, each inner close of a nested block comment becomes a single space in the
		/// token text. The outermost close is removed from the text whatever this is set to.
		/// </summary>
		public bool DropNestedCommentCloses{ get; set; }
		
		#region COMMENT SCANNER EXTENSIONS
		/// <summary>
		/// This a custom scanner extension that changes the way block comment starts are handled.
		/// That is, if it encounters a block comment start, then it starts a comment and knows
		/// that it is "inside a nested comment".
		/// </summary>
		/// <param name="tstart">The start state reference by the state variable</param>
		private void ScanBlockCommentStart(ref int tstart)
		{
			// Both opener characters go into tval, and the caller has already raised
			// NestedBlockLevel for this opener.
			AddCh();
			AddCh();
			// With tstart = 2, NextToken builds the value from index 2, so the opener never
			// appears in t.val.
			tstart = 2;
			
			// The rest of the comment, up to its outermost close, a line break or end of input,
			// goes into the same token.
			ScanBlockCommentContinuation();
		}

		/// <summary>
		/// Appends comment characters to tval until the token must end, and reports how it ended
		/// through t.kind. Kind 20000 means the comment is finished, by its outermost close or by
		/// end of input; kind 20001 means a line break interrupted it, and OnNextToken reacts to
		/// both. It runs right after an opener, and also at the start of a later token in the
		/// InBlockComment state, where tstart stays 0 and the whole text is kept.
		/// </summary>
		private void ScanBlockCommentContinuation()
		{
			// end of input ends the comment
			if(ch == char.MaxValue + 1)
			{
				// char.MaxValue + 1 is the end-of-input value; ch is an int, so no real character
				// equals it. NestedBlockLevel is left unchanged on this path.
				t.kind = 20000;
				return;
			}

			while(true)
			{
				// The line break is not consumed, so it is the first character the next NextToken
				// call sees.
				if(ch == LineFeed || ch == CarriageReturn)
				{
					// a line break ends the current token, the comment itself
					// continues on the next line.
					t.kind = 20001;
					return;
				}
				else if(ch == char.MaxValue + 1)
				{
					// This should be a general error, but we'll just
					// end the comment block.
					t.kind = 20000;
					return;
				}
				else if(ch == '/' && buffer.Peek() == '*')
				{
					// continue lexing block comment:
					this.NestedBlockLevel++;
					// Both characters of an inner opener stay in the text; only the outermost
					// opener is stripped, through tstart.
					AddCh();
					AddCh();
				}
				else if(ch == '*' && buffer.Peek() == '/')
				{
					// end a comment level, don't return the token but instead continue lexing it as
					// block comment continuation
					this.NestedBlockLevel --;
					// The closer is appended first, which is why the trimming below counts back
					// from tlen.
					AddCh();
					AddCh();
					
					if(NestedBlockLevel == 0)
					{
						// The current block comment matches the outermost level,
						// we can return the typical ending block comment, and 
						// drop the comment close ( * /  ) from the text.
						tlen -= 2;

						t.kind = 20000;
						return;
					}
					else
					{
						// The close of a nested comment is replaced by a single space
						// when this property is set.
						if(DropNestedCommentCloses)						
						{
						     tval[tlen-2]=' ';
						     tlen--;
						} 
					}		
				}
				else // get the next character as part of the block comment:
				{
					
					// Any other character, including a quote, joins the comment text; strings get
					// no special handling inside a comment.
					AddCh();
				}
			}
		}

		/// <summary>
		/// Scans a comment that runs from two leading characters to the end of the line and gives
		/// it kind Tokens._LINECOMMENT. tstart = 2 keeps the two leading characters out of t.val.
		/// The loop stops before the line break or at end of input without consuming it, so line
		/// counting stays with the following token.
		/// </summary>
		private void ScanLineComment(ref int tstart)
		{
			AddCh();
			AddCh();
			tstart = 2;
			t.kind = Tokens._LINECOMMENT;
			// Only a line feed or carriage return ends the comment; NextCh has already turned a
			// lone carriage return into a line feed.
			while (ch != char.MaxValue + 1)
			{
				if (ch == LineFeed || ch == CarriageReturn)
					break;
				AddCh();
			}
		}
		#endregion
	


		#region COPIED GENERATED CODE
		/// <summary>
		/// Text of the current token in its original case; AddCh doubles the array when it is full.
		/// The comment scanners may shorten tlen or overwrite entries in place before NextToken
		/// turns the range into a string.
		/// </summary>
		protected char[] tval = new char[128];

		/// <summary>
		/// Init reads the first character, so ch and valCh are valid before the first NextToken
		/// call.
		/// </summary>
		public Scanner(Zenletia.Parsers.Coco.Buffer buffer)
			: base(buffer)
		{
			Init();
		}

		void Init()
		{
			// charPos starts at -1 so the first NextCh, which increments it, gives the first
			// character position 0.
			pos = -1; line = 1; col = 0; charPos = -1;
			OnInitCore();
			// oldEols counts line feeds still to be reported without reading the buffer; the first
			// branch of NextCh emits them one at a time.
			oldEols = 0;
			NextCh();
		}

		/// <summary>
		/// Advances one character. pos records the buffer position before the read, and col and
		/// charPos step forward. A line feed starts a new line at column 0 and calls OnNewLineCore,
		/// so the first character after it gets column 1.
		/// </summary>
		protected sealed override void NextCh()
		{
			if (oldEols > 0) { ch = LineFeed; oldEols--; } 
			else {
				pos = buffer.Pos;
				// buffer reads unicode chars, if UTF8 has been detected
				ch = buffer.Read(); col++; charPos++;
				// replace isolated '\r' by '\n' in order to make
				// eol handling uniform across Windows, Unix and Mac
				if (ch == '\r' && buffer.Peek() != '\n') ch = LineFeed;
				// A CR LF pair still counts as one line: the carriage return is kept as it is
				// because a line feed follows, and only that line feed raises line.
				if (ch == LineFeed) {
					line++; col= 0;
					OnNewLineCore();
				}
			}
			// valCh keeps the character as read for the token text, while ch is lowered for
			// matching. For input 'X', valCh is 'X' and ch is 'x', so case 38 takes its 'x' branch
			// either way. At end of input valCh keeps the previous character.
			if (ch != char.MaxValue + 1) {
				valCh = ((char)ch);
				ch = char.ToLower((char)ch);
			}
		}

		/// <summary>
		/// Appends the current character to tval and advances. At end of input nothing is appended
		/// and the scanner does not move, so any loop that calls it must test for the end value
		/// itself to stop.
		/// </summary>
		protected void AddCh()
		{
			// Sizes go from 128 to 256, 512 and so on, copying the old contents each time.
			if (tlen >= tval.Length) {
				char[] newBuf = new char[2 * tval.Length];
				Array.Copy(tval, 0, newBuf, 0, tval.Length);
				tval = newBuf;
			}
			if (ch != char.MaxValue + 1) {
				tval[tlen++] = valCh;
				OnAddChCore();
				NextCh();
			}
		}
		/// <summary>
		/// noSym (11) is the kind given to input that reaches no accepting state. NextTokenImpl
		/// also starts its kind variable at noSym to mean that nothing has been accepted yet.
		/// </summary>
		static readonly int maxT = 11;
		static readonly int noSym = 11;
		public static readonly int UnknownToken = noSym;
		/// <summary>
		/// Keyword table shared by all instances and built on first use; each instance keeps its
		/// own reference in literalKinds.
		/// </summary>
		protected static ImmutableDictionary<string,int> literalKinds0;
		protected ImmutableDictionary<string, int> literalKinds;

		protected override void InitLiterals()
		{
			if (literalKinds == null)
			{
				if (literalKinds0 == null)
				{
					// Lookups ignore case under the invariant culture, so "GO", "Go" and "go" all
					// map to kind 7.
					ImmutableDictionary<string,int>.Builder builder = ImmutableDictionary.CreateBuilder<string,int>(StringComparer.InvariantCultureIgnoreCase);
					builder.Add("go", 7);
					// If two scanners build the table at once, CompareExchange stores only the
					// first one to finish, and every builder then reads that stored table on the
					// next line.
					Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
				}
				this.literalKinds = literalKinds0;
			}
		}

		/// <summary>
		/// Retypes an identifier whose text matches a keyword, then runs the end-of-token hooks.
		/// The identifier states return straight after calling this, so this is where those tokens
		/// get OnNextTokenCore and OnNextToken, instead of the calls after the switch.
		/// </summary>
		protected void CheckLiteral()
		{
			if(literalKinds==null) {
				InitLiterals();
			}

			int val;
			// t.val must already be set; every caller in the switch sets it from tval just before
			// the call.
			if (literalKinds.TryGetValue(t.val, out val)) {
				t.kind = val;
			}
			OnNextTokenCore();
			OnNextToken();
		}

		public const int EofSymbol = 0; // end of file terminal code
		protected int charPos; // position by unicode characters starting with 0
		/// <summary>
		/// Maps a character code to the first state of NextTokenImpl's switch; codes without an
		/// entry start in state 0.
		/// </summary>
		private static readonly Dictionary<int, int> start;
		private char valCh;       // current input character (valCh + ch - just for performance reasons)
		/// <summary>
		/// Fills the start table once per process. Each loop writes one inclusive range of codes,
		/// and a later write for a code would replace an earlier one.
		/// </summary>
		static Scanner()
		{
			start = new Dictionary<int, int>(128);
			// Codes given state 2 begin an identifier, which the loop in case 2 continues.
			for (int i = 95; i <= 95; ++i) start[i] = 2;
			// One code is skipped between this range and the next. It is routed to state 41
			// further down, which acts like the identifier states but adds a branch into a quoted
			// literal.
			for (int i = 97; i <= 109; ++i) start[i] = 2;
			for (int i = 111; i <= 122; ++i) start[i] = 2;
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
			// Codes in state 37 start a number. The single code sent to state 38 further down gets
			// the same branches plus the 'x' and 'b' prefixes.
			for (int i = 49; i <= 57; ++i) start[i] = 37;
			// The codes given state 36 are exactly the characters that the loop in case 36
			// accepts, so a run of them forms one kind-13 token.
			for (int i = 9; i <= 9; ++i) start[i] = 36;
			for (int i = 11; i <= 12; ++i) start[i] = 36;
			for (int i = 32; i <= 32; ++i) start[i] = 36;
			for (int i = 160; i <= 160; ++i) start[i] = 36;
			for (int i = 5760; i <= 5760; ++i) start[i] = 36;
			for (int i = 8192; i <= 8202; ++i) start[i] = 36;
			for (int i = 8239; i <= 8239; ++i) start[i] = 36;
			for (int i = 8287; i <= 8287; ++i) start[i] = 36;
			for (int i = 12288; i <= 12288; ++i) start[i] = 36;
			for (int i = 65279; i <= 65279; ++i) start[i] = 36;
			// State 4 expects a 'u' escape before any identifier character.
			start[92] = 4; 
			// Codes in state 1 need an identifier letter or an escape next; alone they fall
			// through case 0 as a one-character token of kind noSym.
			for (int i = 36; i <= 36; ++i) start[i] = 1;
			for (int i = 38; i <= 38; ++i) start[i] = 1;
			for (int i = 64; i <= 64; ++i) start[i] = 1;
			start[48] = 38; 
			start[46] = 8; 
			start[34] = 39; 
			start[39] = 40; 
			start[110] = 41; 
			// States 31 to 33 each accept a single character, as kinds 8, 9 and 10.
			start[40] = 31; 
			start[41] = 32; 
			start[59] = 33; 
			start[45] = 34; 
			// The end-of-input value maps to -1, which case -1 turns into the end-of-file kind.
			start[char.MaxValue + 1] = -1; 
		}
		
		private Zenletia.Parsers.Coco.Token pt;   // current peek token
		/// <summary>
		/// Represents the length of a string being recognized (it could change a lot depending the scanning function).
		/// </summary>
		protected int tlen; // length of current token

		
		/// <summary>
		/// Starts each token: an optional whitespace skip, a fresh token stamped with position,
		/// line, column and character position, then the comment hook, then the state machine.
		/// state doubles as the tstart argument, so it ends up holding the index where the comment
		/// text begins.
		/// </summary>
		protected sealed override Zenletia.Parsers.Coco.Token NextToken()
		{
			if(IsAutoSkip)
			{
				// Only space, tab, line feed and carriage return are skipped. Vertical tab and
				// form feed are left for the state machine, where state 36 makes them a kind-13
				// token.
				while (ch == ' ' || ch >= '\t' && ch <= LineFeed || ch == CarriageReturn) {
					OnCharReadCore();
					NextCh();
				}
			}
			// recEnd starts at the buffer position of the token start. NextTokenImpl moves it to
			// the last accepting point and backs up there when a longer match fails.
			int recEnd = pos;
			t = NewToken();
			t.pos = pos; t.col = col; t.line = line; t.charPos = charPos;
			OnNewTokenCore();
			// t.kind = -1 lets CustomScan signal a finished token by setting a non-negative kind.
			tlen = 0; t.kind = -1;
			int state = 0;
			
			this.CustomScan(ref state); 
			// Example: a line comment of 12 characters leaves tlen 12 and state 2, so t.val is the
			// 10 characters after the leading pair. A continuation token keeps state 0 and its
			// whole text.
			if(t.kind >= 0) {
				t.val = tlen==0 ? "" : new String(tval, state, tlen-state);
				OnNextTokenCore();
				OnNextToken();
				return t;
			}
			// CustomScan recognised nothing and added nothing, so the state machine starts from
			// the same character with tlen 0.
			return NextTokenImpl(recEnd);
		}

		
		/// <summary>
		/// Runs the state machine: each case tests the lowercased ch, appends with AddCh and jumps
		/// with goto. Accepting states store recEnd and kind before looking further, so a later
		/// failure can fall back through case 0 to the longest match seen so far.
		/// </summary>
		protected  virtual Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
		{
			// apx counts characters appended after the last point where an integer could end, for
			// the '.' lookahead of cases 37, 60 and 62. kind stays noSym until some accepting
			// state is passed.
			int apx = 0; int kind = noSym;
			int state;
			// A code missing from start selects state 0. The character is still appended below, so
			// it becomes a one-character token of kind noSym (11).
			if (!start.TryGetValue(ch,out state))
			    state = 0;

			// The first character is appended before the switch, so each case inspects the
			// character after it. At end of input AddCh appends nothing, and case -1 leaves an
			// empty value.
			AddCh();
			switch (state)
			{
				case -1: { t.kind = eofSym; break; } // NextCh already done
				// Shared failure exit. If an accepting state was passed, tlen is cut back to
				// recEnd - t.pos and SetScannerBehindT rereads the input so scanning resumes right
				// after the shorter token. Example, with one buffer position per character: "1_x"
				// passes state 37 with recEnd at the '_' and fails in state 61 at 'x'. It yields
				// "1" as kind 2, and "_x" is scanned next.
				case 0:
					if (kind != noSym) {
						tlen = recEnd - t.pos; SetScannerBehindT();
					}
					t.kind = kind; break;
				// Only an identifier letter or a backslash may follow the first character here;
				// anything else sends the single character to case 0.
				case 1:
					if (ch == '_' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch == '\u00ba' || ch >= '\u00c0' && ch <= '\uffff' && (Bits.startLetter[ch - '\u00c0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch == '\\') {AddCh(); goto case 4;}
					else {goto case 0;}
				// Identifier loop: digits, letters and '_' extend the name, and a backslash starts
				// an escape. On any other character the token ends here, and CheckLiteral may turn
				// it into a keyword, so "Go" becomes kind 7.
				case 2:
					recEnd = pos; kind = 1;
					if (ch >= '0' && ch <= '9' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch >= '\u00ba' && ch <= '\uffff' && (Bits.partLetter[ch - '\u00b0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				// After a backslash only 'u' continues. Cases 42, 65, 70 and 72 then each require
				// a hex digit before state 74 accepts the name again.
				case 3:
					if (ch == 'u') {AddCh(); goto case 42;}
					else {goto case 0;}
				// The same escape path for a name that has no letters yet, running through cases
				// 43, 66, 71 and 73 to 75.
				case 4:
					if (ch == 'u') {AddCh(); goto case 43;}
					else {goto case 0;}
				// Reached after digits, a point and one non-digit. Unless 'u' or 'l' follows, tlen
				// drops by apx and the scanner is reset. So "1.a " yields "1" (apx 2, for the
				// point and 'a'), and the point is scanned again.
				case 5:
					recEnd = pos; kind = 2;
					if (ch == 'u') {apx = 0; AddCh(); goto case 44;}
					else if (ch == 'l') {apx = 0; AddCh(); goto case 45;}
					else {tlen -= apx; SetScannerBehindT(); t.kind = 2; break;}
				// After the 'x' prefix of state 38 a hex digit is required, with any '_' before
				// it; case 48 then loops over hex digits.
				case 6:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 48;}
					else if (ch == '_') {AddCh(); goto case 6;}
					else {goto case 0;}
				// After the 'b' prefix only binary digits are allowed, looping in case 49.
				case 7:
					if (ch >= '0' && ch <= '1') {AddCh(); goto case 49;}
					else if (ch == '_') {AddCh(); goto case 7;}
					else {goto case 0;}
				// A number that starts with the point itself needs a digit next; case 9 then
				// accepts it as kind 3.
				case 8:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 9;}
					else {goto case 0;}
				// Fraction digits: more digits go to 50, an 'e' opens the exponent cases 10 to 12,
				// and 'd', 'f' or 'm' ends the literal through case 51.
				case 9:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 50;}
					else if (ch == '_') {AddCh(); goto case 14;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else if (ch == 'e') {AddCh(); goto case 10;}
					else {t.kind = 3; break;}
				// An exponent takes an optional sign and then at least one digit. For ".5e+x" the
				// failure at 'x' backs up to ".5", the last accepting point.
				case 10:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 12;}
					else if (ch == '+' || ch == '-') {AddCh(); goto case 11;}
					else {goto case 0;}
				case 11:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 12;}
					else {goto case 0;}
				case 12:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 52;}
					else if (ch == '_') {AddCh(); goto case 13;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else {t.kind = 3; break;}
				// The underscore states 13, 14, 19, 20 and 24 allow only more '_' or a digit, so a
				// number cannot end on '_'.
				case 13:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 52;}
					else if (ch == '_') {AddCh(); goto case 13;}
					else {goto case 0;}
				case 14:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 50;}
					else if (ch == '_') {AddCh(); goto case 14;}
					else {goto case 0;}
				// Fraction digits after an integer part, reached from 62. The branches match 9,
				// but the exponent goes through 16 to 18.
				case 15:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 53;}
					else if (ch == '_') {AddCh(); goto case 20;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else if (ch == 'e') {AddCh(); goto case 16;}
					else {t.kind = 3; break;}
				case 16:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 18;}
					else if (ch == '+' || ch == '-') {AddCh(); goto case 17;}
					else {goto case 0;}
				case 17:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 18;}
					else {goto case 0;}
				case 18:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 54;}
					else if (ch == '_') {AddCh(); goto case 19;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else {t.kind = 3; break;}
				case 19:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 54;}
					else if (ch == '_') {AddCh(); goto case 19;}
					else {goto case 0;}
				case 20:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 53;}
					else if (ch == '_') {AddCh(); goto case 20;}
					else {goto case 0;}
				// Exponent directly after integer digits, as in "2e5", through cases 21 to 23.
				case 21:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 23;}
					else if (ch == '+' || ch == '-') {AddCh(); goto case 22;}
					else {goto case 0;}
				case 22:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 23;}
					else {goto case 0;}
				case 23:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 55;}
					else if (ch == '_') {AddCh(); goto case 24;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else {t.kind = 3; break;}
				case 24:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 55;}
					else if (ch == '_') {AddCh(); goto case 24;}
					else {goto case 0;}
				// Body of a double-quoted literal. Anything except the quote, backslash, line feed
				// and carriage return loops here, so a line break before the closing quote fails
				// to case 0. A backslash moves to 56.
				case 25:
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 25;}
					else if (ch == '"') {AddCh(); goto case 27;}
					else if (ch == '\\') {AddCh(); goto case 56;}
					else {goto case 0;}
				// Single-quoted counterpart of case 25, with 57 and 69 handling the backslash.
				case 26:
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '&' || ch >= '(' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 26;}
					else if (ch == '\'') {AddCh(); goto case 27;}
					else if (ch == '\\') {AddCh(); goto case 57;}
					else {goto case 0;}
				// Closing quote reached: kind 4, with the quotes kept in the text.
				case 27:
					t.kind = 4; break;
				// Reached only when a quoted literal is followed by 'x' (cases 63 and 64). A 'b'
				// must come next to give kind 5; otherwise case 0 backs up to the literal itself.
				case 28:
					if (ch == 'b') {AddCh(); goto case 58;}
					else {goto case 0;}
				case 29:
					if (ch == 'b') {AddCh(); goto case 58;}
					else {goto case 0;}
				// Quoted body entered from case 41. A quote goes to 59, where a second quote
				// returns here, so a doubled quote stays inside the text and a single one ends it
				// as kind 6.
				case 30:
					if (ch <= '&' || ch >= '(' && ch <= '\uffff') {AddCh(); goto case 30;}
					else if (ch == '\'') {AddCh(); goto case 59;}
					else {goto case 0;}
				case 31:
					t.kind = 8; break;
				case 32:
					t.kind = 9; break;
				case 33:
					t.kind = 10; break;
				// The first character must be followed by '-', and then case 35 takes everything
				// up to the line break or end of input as kind 12. When the scan state has the
				// 0x20000000 bit set, CustomScan takes this pair first as a line comment.
				case 34:
					if (ch == '-') {AddCh(); goto case 35;}
					else {goto case 0;}
				case 35:
					recEnd = pos; kind = 12;
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '\uffff') {AddCh(); goto case 35;}
					else {t.kind = 12; break;}
				// A run of blank characters becomes one kind-13 token. It is reached only for
				// blanks NextToken did not skip, or for all of them when IsAutoSkip is false.
				case 36:
					recEnd = pos; kind = 13;
					if (ch == '\t' || ch >= '\u000b' && ch <= '\f' || ch == ' ' || ch == '\u00a0' || ch == '\u1680' || ch >= '\u2000' && ch <= '\u200a' || ch == '\u202f' || ch == '\u205f' || ch == '\u3000' || ch == '\ufeff') {AddCh(); goto case 36;}
					else {t.kind = 13; break;}
				// Integer digits: '_' needs a digit after it, and the 'u' and 'l' suffixes go to
				// 46 and 47. A point is counted in apx because it may not belong to the number.
				case 37:
					recEnd = pos; kind = 2;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 60;}
					else if (ch == '_') {AddCh(); goto case 61;}
					else if (ch == 'u') {AddCh(); goto case 46;}
					else if (ch == 'l') {AddCh(); goto case 47;}
					else if (ch == '.') {apx++; AddCh(); goto case 62;}
					else if (ch == 'e') {AddCh(); goto case 21;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else {t.kind = 2; break;}
				// Same as 37 plus the 'x' and 'b' prefixes. "0X1F" is matched as 0x1f, ends in
				// case 48 and keeps the text "0X1F" as kind 2.
				case 38:
					recEnd = pos; kind = 2;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 60;}
					else if (ch == '_') {AddCh(); goto case 61;}
					else if (ch == 'u') {AddCh(); goto case 46;}
					else if (ch == 'l') {AddCh(); goto case 47;}
					else if (ch == '.') {apx++; AddCh(); goto case 62;}
					else if (ch == 'x') {AddCh(); goto case 6;}
					else if (ch == 'b') {AddCh(); goto case 7;}
					else if (ch == 'e') {AddCh(); goto case 21;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else {t.kind = 2; break;}
				// First character after an opening double quote. Hex digits stay in 39 and other
				// text moves to 25. A closing quote reached from 39 goes to 63, where a trailing
				// 'x' may follow.
				case 39:
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '\uffff' && (Bits.anonym3[ch - ' ' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 25;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 39;}
					else if (ch == '"') {AddCh(); goto case 63;}
					else if (ch == '\\') {AddCh(); goto case 56;}
					else {goto case 0;}
				case 40:
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '&' || ch >= '(' && ch <= '\uffff' && (Bits.anonym4[ch - ' ' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 26;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 40;}
					else if (ch == '\'') {AddCh(); goto case 64;}
					else if (ch == '\\') {AddCh(); goto case 57;}
					else {goto case 0;}
				// Entered from the single code routed to 41. It acts as a one-character identifier
				// that may continue as a name, or, on a quote, opens the doubled-quote literal of
				// case 30.
				case 41:
					recEnd = pos; kind = 1;
					if (ch >= '0' && ch <= '9' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch >= '\u00ba' && ch <= '\uffff' && (Bits.partLetter[ch - '\u00b0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else if (ch == '\'') {AddCh(); goto case 30;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				case 42:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 65;}
					else {goto case 0;}
				case 43:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 66;}
					else {goto case 0;}
				// A 'u' or 'l' suffix may be followed once by the other letter, ending in case 67,
				// so "5ul" and "5lu" both give kind 2.
				case 44:
					recEnd = pos; kind = 2;
					if (ch == 'l') {AddCh(); goto case 67;}
					else {t.kind = 2; break;}
				case 45:
					recEnd = pos; kind = 2;
					if (ch == 'u') {AddCh(); goto case 67;}
					else {t.kind = 2; break;}
				case 46:
					recEnd = pos; kind = 2;
					if (ch == 'l') {AddCh(); goto case 67;}
					else {t.kind = 2; break;}
				case 47:
					recEnd = pos; kind = 2;
					if (ch == 'u') {AddCh(); goto case 67;}
					else {t.kind = 2; break;}
				// Hex digit loop. apx is zeroed because each digit belongs to the number, so the
				// tlen -= apx at the end removes nothing here.
				case 48:
					recEnd = pos; kind = 2;
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {apx = 0; AddCh(); goto case 48;}
					else if (ch == 'u') {apx = 0; AddCh(); goto case 44;}
					else if (ch == 'l') {apx = 0; AddCh(); goto case 45;}
					else if (ch == '_') {apx = 0; AddCh(); goto case 6;}
					else {tlen -= apx; SetScannerBehindT(); t.kind = 2; break;}
				case 49:
					recEnd = pos; kind = 2;
					if (ch >= '0' && ch <= '1') {apx = 0; AddCh(); goto case 49;}
					else if (ch == 'u') {apx = 0; AddCh(); goto case 44;}
					else if (ch == 'l') {apx = 0; AddCh(); goto case 45;}
					else if (ch == '_') {apx = 0; AddCh(); goto case 7;}
					else {tlen -= apx; SetScannerBehindT(); t.kind = 2; break;}
				case 50:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 50;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else if (ch == 'e') {AddCh(); goto case 10;}
					else if (ch == '_') {AddCh(); goto case 14;}
					else {t.kind = 3; break;}
				// A d, f or m suffix ends the real literal, whatever came before it.
				case 51:
					t.kind = 3; break;
				case 52:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 52;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else if (ch == '_') {AddCh(); goto case 13;}
					else {t.kind = 3; break;}
				case 53:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 53;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else if (ch == 'e') {AddCh(); goto case 16;}
					else if (ch == '_') {AddCh(); goto case 20;}
					else {t.kind = 3; break;}
				case 54:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 54;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else if (ch == '_') {AddCh(); goto case 19;}
					else {t.kind = 3; break;}
				case 55:
					recEnd = pos; kind = 3;
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 55;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {AddCh(); goto case 51;}
					else if (ch == '_') {AddCh(); goto case 24;}
					else {t.kind = 3; break;}
				// After a backslash in a double-quoted literal, another backslash stays here. A
				// quote goes to 68, which accepts kind 4 but keeps reading if more text follows.
				case 56:
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 25;}
					else if (ch == '"') {AddCh(); goto case 68;}
					else if (ch == '\\') {AddCh(); goto case 56;}
					else {goto case 0;}
				case 57:
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '&' || ch >= '(' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 26;}
					else if (ch == '\'') {AddCh(); goto case 69;}
					else if (ch == '\\') {AddCh(); goto case 57;}
					else {goto case 0;}
				case 58:
					t.kind = 5; break;
				case 59:
					recEnd = pos; kind = 6;
					if (ch == '\'') {AddCh(); goto case 30;}
					else {t.kind = 6; break;}
				case 60:
					recEnd = pos; kind = 2;
					if (ch >= '0' && ch <= '9') {apx = 0; AddCh(); goto case 60;}
					else if (ch == 'u') {apx = 0; AddCh(); goto case 44;}
					else if (ch == 'l') {apx = 0; AddCh(); goto case 45;}
					else if (ch == '_') {apx = 0; AddCh(); goto case 61;}
					else if (ch == '.') {apx++; AddCh(); goto case 62;}
					else if (ch == 'e') {apx = 0; AddCh(); goto case 21;}
					else if (ch == 'd' || ch == 'f' || ch == 'm') {apx = 0; AddCh(); goto case 51;}
					else {t.kind = 2; break;}
				case 61:
					if (ch >= '0' && ch <= '9') {AddCh(); goto case 60;}
					else if (ch == '_') {AddCh(); goto case 61;}
					else {goto case 0;}
				case 62:
					if (ch <= '/' || ch >= ':' && ch <= '\uffff') {apx++; AddCh(); goto case 5;}
					else if (ch >= '0' && ch <= '9') {apx = 0; AddCh(); goto case 15;}
					else {goto case 0;}
				case 63:
					recEnd = pos; kind = 4;
					if (ch == 'x') {AddCh(); goto case 28;}
					else {t.kind = 4; break;}
				case 64:
					recEnd = pos; kind = 4;
					if (ch == 'x') {AddCh(); goto case 29;}
					else {t.kind = 4; break;}
				case 65:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 70;}
					else {goto case 0;}
				case 66:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 71;}
					else {goto case 0;}
				// Both suffix letters are used, so nothing more is read.
				case 67:
					t.kind = 2; break;
				// A quote after a backslash may end the literal here, yet further characters
				// continue it through 25, so the longest form wins.
				case 68:
					recEnd = pos; kind = 4;
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 25;}
					else if (ch == '"') {AddCh(); goto case 27;}
					else if (ch == '\\') {AddCh(); goto case 56;}
					else {t.kind = 4; break;}
				case 69:
					recEnd = pos; kind = 4;
					if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '&' || ch >= '(' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 26;}
					else if (ch == '\'') {AddCh(); goto case 27;}
					else if (ch == '\\') {AddCh(); goto case 57;}
					else {t.kind = 4; break;}
				case 70:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 72;}
					else {goto case 0;}
				case 71:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 73;}
					else {goto case 0;}
				case 72:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 74;}
					else {goto case 0;}
				case 73:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 75;}
					else {goto case 0;}
				// The escape's hex digits are complete and the name is accepted. Further hex
				// digits step through 76, 78 and 80, while other name characters return to state
				// 2.
				case 74:
					recEnd = pos; kind = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch == '\u00ba' || ch >= '\u00c0' && ch <= '\uffff' && (Bits.anonym14[ch - '\u00c0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 76;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				case 75:
					recEnd = pos; kind = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch == '\u00ba' || ch >= '\u00c0' && ch <= '\uffff' && (Bits.anonym14[ch - '\u00c0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 77;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				case 76:
					recEnd = pos; kind = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch == '\u00ba' || ch >= '\u00c0' && ch <= '\uffff' && (Bits.anonym14[ch - '\u00c0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 78;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				case 77:
					recEnd = pos; kind = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch == '\u00ba' || ch >= '\u00c0' && ch <= '\uffff' && (Bits.anonym14[ch - '\u00c0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 79;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				case 78:
					recEnd = pos; kind = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch == '\u00ba' || ch >= '\u00c0' && ch <= '\uffff' && (Bits.anonym14[ch - '\u00c0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 80;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				case 79:
					recEnd = pos; kind = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch == '\u00ba' || ch >= '\u00c0' && ch <= '\uffff' && (Bits.anonym14[ch - '\u00c0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 81;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				// Past the hex chain, any name character continues the identifier in state 2.
				case 80:
					recEnd = pos; kind = 1;
					if (ch >= '0' && ch <= '9' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch >= '\u00ba' && ch <= '\uffff' && (Bits.partLetter[ch - '\u00b0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
				case 81:
					recEnd = pos; kind = 1;
					if (ch >= '0' && ch <= '9' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch >= '\u00ba' && ch <= '\uffff' && (Bits.partLetter[ch - '\u00b0' >> 4] & 1 << (ch & 15)) != 0) {AddCh(); goto case 2;}
					else if (ch == '\\') {AddCh(); goto case 3;}
					else {t.kind = 1; t.val = new String(tval, 0, tlen); CheckLiteral(); return t;}
			}
			// Value for tokens that ended with break; the identifier cases returned earlier with
			// their own value.
			t.val = tlen==0 ? "" : new String(tval, 0, tlen);
			// Hooks run once per token here, matching the calls in CheckLiteral and NextToken.
			OnNextTokenCore();
			OnNextToken();
			return t;
		}

		/// <summary>
		/// Moves the scanner to just after a token that was cut back to tlen characters. It seeks
		/// the buffer to the token start, reads that first character, then restores line, column
		/// and character position from t. It then reads tlen more characters, so NextCh recounts
		/// any line feeds.
		/// </summary>
		protected void SetScannerBehindT()
		{
			buffer.Pos = t.pos;
			NextCh();
			line = t.line; col = t.col; charPos = t.charPos;
			// Example: for a token cut to "1" from "1.a", tlen is 1, so one more NextCh leaves ch
			// on the point.
			for (int i = 0; i < tlen; i++)
			{
				OnAddChCore();
				NextCh();
			}
		}
		#endregion



		#region INSERTED CUSTOM SCANNER METHODS
		/// <summary>
		/// This method is inserted right before the regular scanner.  It comes into
		/// play when a specific scan state, other than a typical terminal, is used by the scanner.
		/// </summary>
		/// <param name="tstart">It represents the initial state of the state variable being used.</param>
		private void CustomScan(ref int tstart)
		{
			// Only scan states with the 0x20000000 bit set recognise new comment openers, and the
			// InBlockComment state resumes the comment body instead. In any other state nothing is
			// added and NextToken falls through to the state machine.
			int curState = this.ScanState;
			if((curState & 0x20000000) != 0)
			{  
				if(ch == '/' && buffer.Peek() == '*')
				{
					// The outermost opener is counted here because ScanBlockCommentStart does not
					// raise the depth itself.
					NestedBlockLevel++;
					ScanBlockCommentStart(ref tstart);
				}
				else if(ch == '-' && buffer.Peek() == '-') 
				    ScanLineComment(ref tstart);
			}
			else if(curState == Scanner.InBlockComment)
			    ScanBlockCommentContinuation();
		}

		/// <summary>
		/// Keeps the scan-state stack in step with block comments. A comment cut by a line break
		/// (kind 20001) pushes InBlockComment so the next token resumes the body. The final close
		/// or end of input (kind 20000) pops it. A further line break while already inside changes
		/// nothing, so one push is matched by one pop however many lines the comment spans.
		/// </summary>
		private void OnNextToken()
		{
			int curState = this.ScanState;
			if((curState & 0x20000000) != 0)
			{  
				if(t.kind == 20001)
				    this.PushState(Scanner.InBlockComment);
			}
			else if(curState == Scanner.InBlockComment && t.kind == 20000)
			    this.PopState();
				
		}
		#endregion
	}
}
