/*
 * Splits a character buffer into tokens for a script parser. NextToken can skip blanks, stamps a
 * new token with the current position, and lets CustomScan handle the comment forms chosen by the
 * base class's scan state. If CustomScan takes nothing, NextTokenImpl walks a goto-driven state
 * machine whose entry state comes from the static start table, keyed by the lowercased character.
 * A dead end rewinds through SetScannerBehindT to the last accepting state. NextCh and AddCh feed
 * every step, and OnNextToken pushes or pops a scan state so a block comment spanning lines comes
 * back as one token per line.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;

namespace Miberia.Vt.Script.Parser {
  
	using System;
	using Buffer = Zenletia.Parsers.Coco.Buffer;
	
	/// <summary>
	/// Per-instance state sits beside fields of the base scanner (ch, pos, line, col, t, buffer,
	/// oldEols) that this class reads and writes directly. Each NextToken call replaces t, while
	/// tval is reused and only ever grows.
	/// </summary>
	public class Scanner : Zenletia.Common.Tools.Parser.Scanner
	{

    private const int BlockCommentFlag = 0x10000000;
    /// <summary>
    /// Scan state pushed while a block comment runs across lines. Its bits, 0x50000000, have
    /// nothing in common with 0x20000000 (hex 5 is binary 0101, hex 2 is 0010). So CustomScan and
    /// OnNextToken reach their InBlockComment branches only after the 0x20000000 test has failed.
    /// </summary>
    private const int InBlockComment = 0x50000000;

		const int  LineFeed = 10;
		
		const int CarriageReturn = 13;
		
	    /// <summary>
	    /// NextCh yields this for a lone carriage return and for each pending count in oldEols, so
	    /// a bare CR reaches the states as '\n'.
	    /// </summary>
	    const char EOL = '\n';	
	    const int eofSym = 0; /* pdt */
		static readonly int  maxT = 27;
	    /// <summary>
	    /// noSym has two roles: it is the kind of an unrecognised character, and it is
	    /// NextTokenImpl's marker that no accepting state has been passed yet. No case in the
	    /// switch assigns 27 as a kind or as a recorded state, so the two roles cannot be confused.
	    /// </summary>
	    static readonly int noSym = 27;
    
        /// <summary>This is the value of the field noSym.</summary>
        public static readonly int UnknownToken = noSym;
        /// <summary>NOTE: This is the value of the field eofSym. This is the constant representing the EOF token.</summary>
        public const int EofSymbol = 0;
    


		/// <summary>
		/// Shared by all instances and created once by InitLiterals; each instance's literalKinds
		/// points at it after the first lookup.
		/// </summary>
		protected static ImmutableDictionary<string, int> literalKinds0;
		protected ImmutableDictionary<string, int> literalKinds;
		/// <summary>
		/// Holds the original-case characters of the token being scanned. AddCh doubles the array
		/// when it is full, so 128 is only the starting size.
		/// </summary>
		protected char[] tval = new char[128];
		private char valCh;          // current input character (for token)
		/// <summary>
		/// Starts at -1 in Init so that the first character read is at 0. SetScannerBehindT
		/// restores it from the token when rewinding.
		/// </summary>
		protected int charPos;       // position of the last read character in buffer
			
        /// <summary>
        /// Maps a lowercased first character to NextTokenImpl's entry state. A character with no
        /// entry leaves TryGetValue's out value at 0, which NextTokenImpl handles as an unknown
        /// character.
        /// </summary>
        static readonly Dictionary<int, int> start;
        private Zenletia.Parsers.Coco.Token pt;		// current peek token
        
        /// <summary>
        /// Number of characters stored in tval for the current token. NextToken resets it to 0, the
        /// dead-end path shortens it to the last accepted length, and the comment scanners trim it
        /// so that closing delimiters drop out of the value.
        /// </summary>
        protected int tlen;          // length of current token

		private void ScanBlockCommentStart(ref int tstart)
		{
			AddCh();
			AddCh();
			tstart = 2;
			ScanBlockCommentContinuation();
		}
		
		/// <summary>
		/// Consumes comment text up to a line break, the closing pair or end of input, and sets the
		/// kind OnNextToken reacts to. A line feed or carriage return gives 20001; the closing pair
		/// or end of input gives 20000. The line break itself is not consumed and is left for the
		/// next NextToken call. The method runs right after an opening pair, and also at the start
		/// of a later line while InBlockComment is pushed; there tstart stays 0, so the whole line
		/// piece is the value.
		/// </summary>
		private void ScanBlockCommentContinuation()
		{
			// Input that is already exhausted gets kind 20000 at once, the same result the loop
			// gives when it meets end of input.
			if(this.ch == Buffer.EOF) {
				this.t.kind = 20000;
				return;
			}
			while(true) {
				// A line break ends this token before the comment is closed. Kind 20001 makes
				// OnNextToken push InBlockComment while the outer scan state has bit 0x20000000.
				if(ch == LineFeed || ch == CarriageReturn) {
					this.t.kind = 20001;
					return;    
				}
				if(this.ch == '*') {
					// Peek looks one character past ch without consuming it, so a '*' not followed
					// by '/' is stored as ordinary comment text and the loop goes on.
					if(this.buffer.Peek() == '/') {
						AddCh();
						AddCh();
						// The two AddCh calls move the scanner past the closing pair. Subtracting
						// 2 drops that pair from the token value while the position stays after
						// it.
						this.tlen -= 2;
						this.t.kind = 20000;
						return;
					} else {
						AddCh();
					}
				} else if (this.ch == Buffer.EOF) {
					this.t.kind = 20000;
					return;
				} else {
					AddCh();
				}
			}
		}
	
		// line comment State
		private void ScanLineComment(ref int tstart)
		{
			// Entered with ch and the next character both '-'. It stores the two dashes, sets
			// tstart to 2 so the value excludes them, and sets kind 28 up front, the same kind the
			// state machine's own '--' path gives. Text is then stored up to, but not including, a
			// line feed, carriage return or end of input. Example: "-- hi\n" yields the value "
			// hi" and leaves ch on the line feed.
			AddCh();
			AddCh();
			tstart = 2;
			this.t.kind = 28;
			while(this.ch != Buffer.EOF) {
				if(ch == LineFeed || ch == CarriageReturn) {
					break;
				}
				AddCh();
			}
		}

		/// <summary>
		/// Fills start once per type. Uppercase ASCII letters get no entries because NextCh
		/// lowercases ch before the lookup, so 'A' is found under 'a'. The indexer assignment means
		/// a repeated key keeps its last value.
		/// </summary>
		static Scanner()
		{
			// 128 is only the initial capacity. The ranges below add many thousands of keys, one
			// per code point, so the dictionary grows while this constructor runs.
			start = new Dictionary<int, int>(128);
			// '_' (95) and 'a'..'z' (97..122) enter state 2, the identifier body. Every range from
			// here down to 65498..65500 enters that same state.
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
			// Each loop adds one dictionary entry per code point, so wide ranges such as this one
			// account for most of the table's size.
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
			// '1'..'9' (49..57) enter state 53, an integer that may continue with more digits, '_'
			// separators, a u/l suffix, a fraction, an exponent or a d/f/m suffix. '0' gets its
			// own state below because it can also begin the 0x and 0b forms.
			for (int i = 49; i <= 57; ++i) start[i] = 53;
			// Tab, vertical tab and form feed (9, 11, 12), space, no-break space (160) and the
			// other code points down to 65279 enter state 52, which gathers a run of them into one
			// kind-29 token. Line feed and carriage return are not listed, so without auto-skip
			// they reach state 0 and come out as one-character noSym tokens.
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
			start[92] = 4; 
			for (int i = 38; i <= 38; ++i) start[i] = 1;
			for (int i = 64; i <= 64; ++i) start[i] = 1;
			// '$' (36) enters state 54, which accepts the same continuations as state 1 plus '{'.
			// The '{' opens a kind-2 token that is closed by '}'.
			start[36] = 54; 
			// '#' (35) enters state 9, text running to a closing '#' that gives kind 3.
			start[35] = 9; 
			// '0' enters state 55. It works like state 53 but also accepts 'x' for hex digits and
			// 'b' for binary digits.
			start[48] = 55; 
			// '.' enters state 56. Alone it is kind 15; followed by digits it becomes a kind-5
			// number such as ".5".
			start[46] = 56; 
			// '"' here and '\'' on the next line enter the two quoted forms. Both give kind 6, or
			// kind 7 when only hex digits lie between the quotes and "xb" follows.
			start[34] = 57; 
			start[39] = 58; 
			start[61] = 36; 
			start[62] = 59; 
			start[60] = 60; 
			start[42] = 40; 
			start[124] = 41; 
			start[45] = 61; 
			start[43] = 43; 
			start[59] = 44; 
			start[44] = 45; 
			start[40] = 46; 
			start[41] = 47; 
			start[91] = 48; 
			start[93] = 49; 
			start[47] = 50; 
			// End of input maps to -1, the only case that yields eofSym. AddCh does not advance at
			// end of input, so later calls keep returning eofSym tokens with empty values.
			start[Buffer.EOF] = -1;
		}

        /// <summary>
        /// Passes the buffer to the base scanner and calls Init, which primes ch with the first
        /// character, so a new instance is ready for NextToken straight away.
        /// </summary>
        public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) { Init(); }

        private void Init()
		{
		    pos = -1; line = 1; col = 0;
		    charPos = -1;
		    // OnInitCore runs before oldEols is cleared and before the first character is read.
		    OnInitCore();
		    oldEols = 0;
		    NextCh();
		}
		
		/// <summary>
		/// Reads one character into ch. Line ends still counted in oldEols are emitted first as
		/// '\n', without touching the buffer or the line count. Otherwise pos is taken before the
		/// read, so pos is the buffer position of the character now in ch; NextToken and the rewind
		/// logic use pos that way.
		/// </summary>
		protected sealed override void NextCh() {
			if (oldEols > 0) { ch = EOL; oldEols--; } 
			else {
			pos = buffer.Pos;
			// buffer reads unicode chars, if UTF8 has been detected
			ch = buffer.Read(); col++; charPos++;
			// replace isolated '\r' by '\n' in order to make
			// eol handling uniform across Windows, Unix and Mac
			if (ch == CarriageReturn && buffer.Peek() != LineFeed) ch = EOL;
			// A line feed or a lone carriage return advances line and resets col to 0, so the next
			// character read is at column 1. A carriage return followed by a line feed stays 13
			// and is not counted; the line feed that follows does the counting.
			if (ch == EOL) { line++; col = 0; OnNewLineCore(); }
			}
			// valCh keeps the original case for AddCh, while ch is lowercased for every state test
			// and for the start lookup. At end of input, ch keeps the end marker and valCh is left
			// unchanged.
			if (ch != Buffer.EOF) {
			    valCh = (char) ch;
				ch = char.ToLower((char) ch);
			}
		}

		/// <summary>
		/// Appends valCh to tval and advances. The array doubles when full (128, 256, 512), copying
		/// the old contents. At end of input nothing is stored and ch stays on the end marker, so
		/// the looping states cannot run past the input.
		/// </summary>
		protected void AddCh() {
            if (tlen >= tval.Length) {
                var newBuf = new char[2 * tval.Length];
                Array.Copy(tval, 0, newBuf, 0, tval.Length);
                tval = newBuf;
			}
			if (ch != Buffer.EOF) {
				tval[tlen++] = valCh;
				OnAddChCore();
				NextCh();
			}
		}
		
		/// <summary>
		/// Creates the shared literal table on first use and caches it per instance. The builder
		/// gets no entries here, so the table is empty and compares keys case-insensitively under
		/// the invariant culture. Interlocked.CompareExchange installs the new table only while the
		/// static is still null, so racing threads all end up reading the same instance.
		/// </summary>
		protected override void InitLiterals()
		{
			if (literalKinds == null) {
				if(literalKinds0 == null) {
					var d = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
					Interlocked.CompareExchange(ref literalKinds0, d.ToImmutable(), null); 
				}
				literalKinds = literalKinds0;
			}
		}

		
		/// <summary>
		/// Looks up the whole token value, ignoring case, and replaces t.kind when there is a
		/// match. It then raises the same two hooks, in the same order, that NextToken and
		/// NextTokenImpl raise. t.val must already be set, because it is the lookup key.
		/// </summary>
		protected void CheckLiteral() {
			if(literalKinds == null) {
				InitLiterals();
			}
		    if (literalKinds.TryGetValue(t.val, out int kind)) t.kind = kind;

			OnNextTokenCore();
			OnNextToken();
		}

		/// <summary>
		/// Produces the next token. After optional blank skipping, it creates the token, stamps it
		/// with the current character's position, and sets kind to -1 as a sentinel. CustomScan
		/// leaves -1 when it recognises nothing, and only then does the state machine run.
		/// </summary>
		protected sealed override Zenletia.Parsers.Coco.Token NextToken() {
			if(IsAutoSkip)  {
                // Auto-skip drops only space, tab, line feed and carriage return. Vertical tab,
                // form feed and the other blanks in state 52 are still returned as kind-29 tokens.
                while (ch == ' ' || ch >= 9 && ch <= 10 || ch == 13) {
					OnCharReadCore();
					NextCh();
				}
			}
			// pos is the buffer position of ch, the first character of the new token. It becomes
			// NextTokenImpl's initial recEnd.
			int apx = pos;	// buffer position of previous token
			t = Zenletia.Common.Tools.Parser.Scanner.NewToken();
			// These values are copied before any character is consumed. SetScannerBehindT relies
			// on them to rewind to the token start and restore line and column.
			t.pos = pos; t.col = col; t.line = line; t.charPos = charPos; 
			OnNewTokenCore();
			tlen = 0; t.kind = -1; 
			int tstart = 0;
			// CustomScan some tokens.
			CustomScan(ref tstart);
			// Kinds 20000, 20001 and 28 from the comment scanners are all non-negative, so any
			// custom token is returned here with its trimmed value and never enters the state
			// machine.
			if (t.kind >= 0) {
				t.val = tlen == 0 ? "" : new string(tval, tstart, tlen - tstart);
				OnNextTokenCore();
				OnNextToken();
				return t;
			}
			return NextTokenImpl(apx);
		}

        /// <summary>This is the actual automatically generated token scanner implementation.</summary>
		protected virtual Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
		{
			int startCol = 0, state = noSym, tmpState;
            // A character with no entry leaves tmpState at 0. It is consumed and goes straight to
            // case 0, coming out as a one-character noSym token.
            start.TryGetValue(ch, out tmpState);
			// The first character is stored and consumed before the switch, so every case tests
			// the character after the one that led to it. At end of input AddCh stores nothing.
			AddCh();
			switch (tmpState) {
				case -1:
					{t.kind = eofSym; break;}
				// Dead end. If an accepting state was passed, tlen is cut back to the length
				// recorded there and the scanner rewinds. Example: "0x" followed by a space. State
				// 55 records recEnd at the 'x' with state 4, and state 13 finds no hex digit. tlen
				// becomes 1, the token is "0" of kind 4, and scanning resumes at the 'x'.
				case 0: case_0:
					if (state != noSym) {
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					// With no accepting state passed, the kind is noSym and every consumed
					// character stays in the value. For example, a single '|' followed by a space
					// becomes "|" of kind 27.
					t.kind = state;
					break;
				// Reached only from '&' or '@'. An identifier start or a backslash must follow;
				// anything else leaves state at noSym, so "@ " is returned as "@" of kind noSym.
				case 1: case_1:
					// Above 191 the test uses a bit table. (ch - 192) >> 4 picks a block of 16
					// code points, and 1 << (ch & 15) picks the code point within it. For ch = 200
					// that is block 0, bit 8.
					if (ch == '_' || ch >= 'a' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.startLetter[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 4;
					} 
					else goto case 0;
				case 2: case_2:
					recEnd = pos; state = 1;
					if (ch >= '0' && ch <= '9' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 170 || ch == 181 || ch >= 186 && ch <= 65535 && (Bits.partLetter[ch - 176 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				// States 3 and 4 both require 'u' after the backslash; 3 continues an identifier
				// and 4 starts one. Their four-hex-digit chains (62, 94, 102, 106 and 63, 95, 103,
				// 107) end in the accepting states 110 and 111.
				case 3: case_3:
					if (ch == 'u') {
						AddCh(); goto case 62;
					} 
					else goto case 0;
				case 4: case_4:
					if (ch == 'u') {
						AddCh(); goto case 63;
					} 
					else goto case 0;
				// Body of a "${" token. Any character except line feed, carriage return, '"', '{',
				// '}' and backslash stays here. '}' closes the token as kind 2, and a backslash
				// starts an escape in state 64. No state on this path records an accepting point,
				// so an unclosed body becomes a noSym token holding every consumed character.
				case 5: case_5:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 5;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				// After \x, one hex digit is required. States 7, 65 and 66 accept further hex
				// digits, and hex digits are also ordinary body characters, so the number of
				// digits after the first is not limited.
				case 6: case_6:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 7;
					} 
					else goto case 0;
				case 7: case_7:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= 65535 && (Bits.anonym1[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 5;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 65;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				// '}' reached. The kind-2 value keeps the '$', both braces and the raw escape
				// text.
				case 8: case_8:
					{t.kind = 2; break;}
				// Body of a '#' token. It stops at the same characters as state 5 ('{', '}', '"',
				// backslash, line feed, carriage return), but here '#' ends the text instead of
				// '}'. Escapes go through state 68, which follows the same rules as 64.
				case 9: case_9:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
				// States 10 and 11 play the same part for \x inside a '#' token that 6 and 7 play
				// inside "${".
				case 10: case_10:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 11;
					} 
					else goto case 0;
				case 11: case_11:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= 65535 && (Bits.anonym3[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 9;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 69;
					} 
					else if (ch == '#') {
						AddCh(); goto case 70;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
				// Reached after digits, a '.', and one non-digit, with startCol counting the '.'
				// and that character. If the token ends here, those two characters are given back.
				// Example: "1.a ": tlen 3 minus startCol 2 leaves "1" of kind 4, and scanning
				// resumes at the '.'.
				case 12: case_12:
					recEnd = pos; state = 4;
					if (ch == 'u') {
						startCol = 0; AddCh(); goto case 72;
					} 
					else if (ch == 'l') {
						startCol = 0; AddCh(); goto case 73;
					} 
					else {tlen -= startCol; SetScannerBehindT(); t.kind = 4; break;}
				// After 0x, at least one hex digit is needed before state 76 accepts. '_' may
				// appear and repeat between digits, but a trailing '_' dead-ends: "0x1_ " rewinds
				// to "0x1".
				case 13: case_13:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 76;
					} 
					else if (ch == '_') {
						AddCh(); goto case 13;
					} 
					else goto case 0;
				// The same rules for 0b, with only '0' and '1' as digits; state 77 accepts.
				case 14: case_14:
					if (ch >= '0' && ch <= '1') {
						AddCh(); goto case 77;
					} 
					else if (ch == '_') {
						AddCh(); goto case 14;
					} 
					else goto case 0;
				// A '.' followed by a digit. Kind 5 so far; more digits, '_' separators, an 'e'
				// exponent or one d, f or m suffix may follow.
				case 15: case_15:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 78;
					} 
					else if (ch == '_') {
						AddCh(); goto case 20;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else if (ch == 'e') {
						AddCh(); goto case 16;
					} 
					else {t.kind = 5; break;}
				// An exponent needs at least one digit, optionally after one sign. Without a
				// digit, the rewind goes back to the number recorded before the 'e'.
				case 16: case_16:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 18;
					} 
					else if (ch == '+' || ch == '-') {
						AddCh(); goto case 17;
					} 
					else goto case 0;
				case 17: case_17:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 18;
					} 
					else goto case 0;
				case 18: case_18:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 80;
					} 
					else if (ch == '_') {
						AddCh(); goto case 19;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else {t.kind = 5; break;}
				case 19: case_19:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 80;
					} 
					else if (ch == '_') {
						AddCh(); goto case 19;
					} 
					else goto case 0;
				case 20: case_20:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 78;
					} 
					else if (ch == '_') {
						AddCh(); goto case 20;
					} 
					else goto case 0;
				case 21: case_21:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 81;
					} 
					else if (ch == '_') {
						AddCh(); goto case 26;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else if (ch == 'e') {
						AddCh(); goto case 22;
					} 
					else {t.kind = 5; break;}
				// Exponent after fraction digits. "1.5e+" followed by a space dead-ends in state
				// 23 and rewinds to "1.5" of kind 5, resuming at the 'e'.
				case 22: case_22:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 24;
					} 
					else if (ch == '+' || ch == '-') {
						AddCh(); goto case 23;
					} 
					else goto case 0;
				case 23: case_23:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 24;
					} 
					else goto case 0;
				case 24: case_24:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 82;
					} 
					else if (ch == '_') {
						AddCh(); goto case 25;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else {t.kind = 5; break;}
				case 25: case_25:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 82;
					} 
					else if (ch == '_') {
						AddCh(); goto case 25;
					} 
					else goto case 0;
				case 26: case_26:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 81;
					} 
					else if (ch == '_') {
						AddCh(); goto case 26;
					} 
					else goto case 0;
				// Exponent directly after integer digits. If no digit follows, the rewind falls
				// back to the integer recorded by 53, 55 or 88: "1e " gives "1" of kind 4 and
				// resumes at the 'e'.
				case 27: case_27:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 29;
					} 
					else if (ch == '+' || ch == '-') {
						AddCh(); goto case 28;
					} 
					else goto case 0;
				case 28: case_28:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 29;
					} 
					else goto case 0;
				case 29: case_29:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 83;
					} 
					else if (ch == '_') {
						AddCh(); goto case 30;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else {t.kind = 5; break;}
				case 30: case_30:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 83;
					} 
					else if (ch == '_') {
						AddCh(); goto case 30;
					} 
					else goto case 0;
				// Double-quoted body. Any character except line feed, carriage return, '"' and
				// backslash stays here; '"' closes the string as kind 6, and a backslash goes to
				// 84. A string cut off by a line break becomes a noSym token, unless an escaped
				// quote already recorded kind 6 in state 101.
				case 31: case_31:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 65535) {
						AddCh(); goto case 31;
					} 
					else if (ch == '"') {
						AddCh(); goto case 33;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 84;
					} 
					else goto case 0;
				case 32: case_32:
					// Single-quoted body. Every character except '\'' and backslash stays here,
					// line breaks included, so these strings can span lines.
					if (ch <= '&' || ch >= '(' && ch <= '[' || ch >= ']' && ch <= 65535) {
						AddCh(); goto case 32;
					} 
					else if (ch == '\'') {
						AddCh(); goto case 85;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 86;
					} 
					else goto case 0;
				case 33: case_33:
					{t.kind = 6; break;}
				// States 34 and 35 finish the xb form as kind 7. 91 and 93 reach them only when
				// nothing but hex digits, possibly none, lay between the quotes. An 'x' without a
				// 'b' rewinds to the kind-6 string.
				case 34: case_34:
					if (ch == 'b') {
						AddCh(); goto case 87;
					} 
					else goto case 0;
				case 35: case_35:
					if (ch == 'b') {
						AddCh(); goto case 87;
					} 
					else goto case 0;
				case 36: case_36:
					{t.kind = 8; break;}
				case 37: case_37:
					{t.kind = 10; break;}
				case 38: case_38:
					{t.kind = 12; break;}
				case 39: case_39:
					{t.kind = 13; break;}
				case 40: case_40:
					{t.kind = 14; break;}
				// '|' must be doubled: "||" is kind 16, and a single '|' comes back as a noSym
				// token.
				case 41: case_41:
					if (ch == '|') {
						AddCh(); goto case 42;
					} 
					else goto case 0;
				case 42: case_42:
					{t.kind = 16; break;}
				case 43: case_43:
					{t.kind = 18; break;}
				case 44: case_44:
					{t.kind = 20; break;}
				case 45: case_45:
					{t.kind = 21; break;}
				case 46: case_46:
					{t.kind = 22; break;}
				case 47: case_47:
					{t.kind = 23; break;}
				case 48: case_48:
					{t.kind = 24; break;}
				case 49: case_49:
					{t.kind = 25; break;}
				case 50: case_50:
					{t.kind = 26; break;}
				// Reached when "--" goes through the state machine, i.e. when CustomScan did not
				// take it. The rest of the line, up to a line feed or carriage return, is kind 28,
				// and the value keeps the dashes.
				case 51: case_51:
					recEnd = pos; state = 28;
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= 65535) {
						AddCh(); goto case 51;
					} 
					else {t.kind = 28; break;}
				// Gathers a run of the blanks listed in start into one kind-29 token. Line feed
				// and carriage return are not among them.
				case 52: case_52:
					recEnd = pos; state = 29;
					if (ch == 9 || ch >= 11 && ch <= 12 || ch == ' ' || ch == 160 || ch == 5760 || ch >= 8192 && ch <= 8202 || ch == 8239 || ch == 8287 || ch == 12288 || ch == 65279) {
						AddCh(); goto case 52;
					} 
					else {t.kind = 29; break;}
				// Integer digits. Each stop here is a valid kind-4 token. The branches lead to
				// more digits (88), a '_' separator (89), a u/l suffix, a fraction, an exponent,
				// or a d/f/m suffix that makes the token kind 5.
				case 53: case_53:
					recEnd = pos; state = 4;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 88;
					} 
					else if (ch == '_') {
						AddCh(); goto case 89;
					} 
					else if (ch == 'u') {
						AddCh(); goto case 74;
					} 
					else if (ch == 'l') {
						AddCh(); goto case 75;
					} 
					else if (ch == '.') {
						// startCol counts the '.' because a fraction needs a digit next. If none
						// comes, state 12 gives back the '.' and the character after it.
						startCol++; AddCh(); goto case 90;
					} 
					else if (ch == 'e') {
						AddCh(); goto case 27;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else {t.kind = 4; break;}
				case 54: case_54:
					if (ch == '_' || ch >= 'a' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.startLetter[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 4;
					} 
					else if (ch == '{') {
						AddCh(); goto case 5;
					} 
					else goto case 0;
				case 55: case_55:
					recEnd = pos; state = 4;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 88;
					} 
					else if (ch == '_') {
						AddCh(); goto case 89;
					} 
					else if (ch == 'u') {
						AddCh(); goto case 74;
					} 
					else if (ch == 'l') {
						AddCh(); goto case 75;
					} 
					else if (ch == '.') {
						startCol++; AddCh(); goto case 90;
					} 
					else if (ch == 'x') {
						AddCh(); goto case 13;
					} 
					else if (ch == 'b') {
						AddCh(); goto case 14;
					} 
					else if (ch == 'e') {
						AddCh(); goto case 27;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else {t.kind = 4; break;}
				case 56: case_56:
					recEnd = pos; state = 15;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 15;
					} 
					else {t.kind = 15; break;}
				// Opening '"'. Hex digits keep the scan in this state so that a closing quote can
				// still begin the xb form. Any other allowed character drops into the plain body,
				// state 31.
				case 57: case_57:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= 65535 && (Bits.anonym6[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 31;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 57;
					} 
					else if (ch == '"') {
						AddCh(); goto case 91;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 84;
					} 
					else goto case 0;
				// Opening '\''. Kind 19 is recorded for the quote alone, so an unclosed
				// single-quoted string rewinds to just the quote. Example: "'abc" at end of input
				// scans to the end, dead-ends, and returns "'" of kind 19, with scanning resuming
				// at 'a'.
				case 58: case_58:
					recEnd = pos; state = 19;
					if (ch <= '&' || ch >= '(' && ch <= '/' || ch >= ':' && ch <= '[' || ch >= ']' && ch <= '`' || ch >= 'g' && ch <= 65535) {
						AddCh(); goto case 32;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 92;
					} 
					else if (ch == '\'') {
						AddCh(); goto case 93;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 86;
					} 
					else {t.kind = 19; break;}
				case 59: case_59:
					recEnd = pos; state = 9;
					if (ch == '=') {
						AddCh(); goto case 37;
					} 
					else {t.kind = 9; break;}
				case 60: case_60:
					recEnd = pos; state = 11;
					if (ch == '=') {
						AddCh(); goto case 38;
					} 
					else if (ch == '>') {
						AddCh(); goto case 39;
					} 
					else {t.kind = 11; break;}
				// A lone '-' is kind 17; a second '-' turns it into a line comment in state 51.
				case 61: case_61:
					recEnd = pos; state = 17;
					if (ch == '-') {
						AddCh(); goto case 51;
					} 
					else {t.kind = 17; break;}
				case 62: case_62:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 94;
					} 
					else goto case 0;
				case 63: case_63:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 95;
					} 
					else goto case 0;
				// Escape after a backslash in a "${" body. Quotes, '0', backslash and the letters
				// a, b, f, n, r, t, v return to the body. 'x' needs hex digits (state 6). 'u'
				// needs four hex digits through 96, 104, 108 and 112 before state 116 returns to
				// the body. Any other character dead-ends.
				case 64: case_64:
					if (ch == '"' || ch == '\'' || ch == '0' || ch == '\\' || ch >= 'a' && ch <= 'b' || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't' || ch == 'v') {
						AddCh(); goto case 5;
					} 
					else if (ch == 'x') {
						AddCh(); goto case 6;
					} 
					else if (ch == 'u') {
						AddCh(); goto case 96;
					} 
					else goto case 0;
				case 65: case_65:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 66;
					} 
					else if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= 65535 && (Bits.anonym1[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 5;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				case 66: case_66:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 5;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				// A closing '#' accepts kind 3, but the token may go on: more text returns to 9,
				// and another '#' stays here. So "#a#b#" is one token, and "#a#b" at end of input
				// rewinds to "#a#", the longest text ending in '#'.
				case 67: case_67:
					recEnd = pos; state = 3;
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else {t.kind = 3; break;}
				case 68: case_68:
					if (ch == '"' || ch == '\'' || ch == '0' || ch == '\\' || ch >= 'a' && ch <= 'b' || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't' || ch == 'v') {
						AddCh(); goto case 9;
					} 
					else if (ch == 'x') {
						AddCh(); goto case 10;
					} 
					else if (ch == 'u') {
						AddCh(); goto case 97;
					} 
					else goto case 0;
				case 69: case_69:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 71;
					} 
					else if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= 65535 && (Bits.anonym3[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 98;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
				// States 70, 98 and 99 handle a '#' met right after the hex digits of a \x escape.
				// Like 67, they accept kind 3 and may still continue.
				case 70: case_70:
					recEnd = pos; state = 3;
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else {t.kind = 3; break;}
				case 71: case_71:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 99;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
				// u and l suffixes. 72 and 74 allow an 'l' after 'u', and 73 and 75 allow a 'u'
				// after 'l', so "5ul" and "5lu" end as kind 4 in state 100. "5uu" stops after the
				// first 'u' with the value "5u".
				case 72: case_72:
					recEnd = pos; state = 4;
					if (ch == 'l') {
						AddCh(); goto case 100;
					} 
					else {t.kind = 4; break;}
				case 73: case_73:
					recEnd = pos; state = 4;
					if (ch == 'u') {
						AddCh(); goto case 100;
					} 
					else {t.kind = 4; break;}
				case 74: case_74:
					recEnd = pos; state = 4;
					if (ch == 'l') {
						AddCh(); goto case 100;
					} 
					else {t.kind = 4; break;}
				case 75: case_75:
					recEnd = pos; state = 4;
					if (ch == 'u') {
						AddCh(); goto case 100;
					} 
					else {t.kind = 4; break;}
				// Hex digits after 0x. Each one refreshes the accepted integer, and a '_' goes
				// back to 13, which insists on another hex digit. On this path startCol is 0, so
				// the else branch removes nothing and SetScannerBehindT re-reads the same
				// characters, leaving ch where it was.
				case 76: case_76:
					recEnd = pos; state = 4;
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						startCol = 0; AddCh(); goto case 76;
					} 
					else if (ch == 'u') {
						startCol = 0; AddCh(); goto case 72;
					} 
					else if (ch == 'l') {
						startCol = 0; AddCh(); goto case 73;
					} 
					else if (ch == '_') {
						startCol = 0; AddCh(); goto case 13;
					} 
					else {tlen -= startCol; SetScannerBehindT(); t.kind = 4; break;}
				case 77: case_77:
					recEnd = pos; state = 4;
					if (ch >= '0' && ch <= '1') {
						startCol = 0; AddCh(); goto case 77;
					} 
					else if (ch == 'u') {
						startCol = 0; AddCh(); goto case 72;
					} 
					else if (ch == 'l') {
						startCol = 0; AddCh(); goto case 73;
					} 
					else if (ch == '_') {
						startCol = 0; AddCh(); goto case 14;
					} 
					else {tlen -= startCol; SetScannerBehindT(); t.kind = 4; break;}
				// Digits after a fraction's first digit. The '_' state (20) needs a digit next,
				// and 'e' leads to the exponent in 16.
				case 78: case_78:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 78;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else if (ch == 'e') {
						AddCh(); goto case 16;
					} 
					else if (ch == '_') {
						AddCh(); goto case 20;
					} 
					else {t.kind = 5; break;}
				// A d, f or m suffix ends the number at once as kind 5, so "1fx" splits into "1f"
				// and a new token starting at 'x'. In the 0x path, 'd' and 'f' are hex digits and
				// never get here.
				case 79: case_79:
					{t.kind = 5; break;}
				// States 80 to 83 are the digit loops after an exponent or a fraction. Each is
				// paired with a '_' state (19, 26, 25, 30) that requires a digit next.
				case 80: case_80:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 80;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else if (ch == '_') {
						AddCh(); goto case 19;
					} 
					else {t.kind = 5; break;}
				case 81: case_81:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 81;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else if (ch == 'e') {
						AddCh(); goto case 22;
					} 
					else if (ch == '_') {
						AddCh(); goto case 26;
					} 
					else {t.kind = 5; break;}
				case 82: case_82:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 82;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else if (ch == '_') {
						AddCh(); goto case 25;
					} 
					else {t.kind = 5; break;}
				case 83: case_83:
					recEnd = pos; state = 5;
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 83;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						AddCh(); goto case 79;
					} 
					else if (ch == '_') {
						AddCh(); goto case 30;
					} 
					else {t.kind = 5; break;}
				// After a backslash in a double-quoted string, any character except a line break
				// continues the body. An escaped quote goes to 101, and another backslash stays
				// here.
				case 84: case_84:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 65535) {
						AddCh(); goto case 31;
					} 
					else if (ch == '"') {
						AddCh(); goto case 101;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 84;
					} 
					else goto case 0;
				// A quote inside single quotes accepts kind 6. A second quote right after it is a
				// doubled quote and returns to the body, so 'it''s' is one token.
				case 85: case_85:
					recEnd = pos; state = 6;
					if (ch == '\'') {
						AddCh(); goto case 32;
					} 
					else {t.kind = 6; break;}
				// Backslash in single quotes. Any character other than a quote or backslash
				// returns to the body; a quote goes to 85 as it would from the body; another
				// backslash stays here.
				case 86: case_86:
					if (ch <= '&' || ch >= '(' && ch <= '[' || ch >= ']' && ch <= 65535) {
						AddCh(); goto case 32;
					} 
					else if (ch == '\'') {
						AddCh(); goto case 85;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 86;
					} 
					else goto case 0;
				case 87: case_87:
					{t.kind = 7; break;}
				// Further integer digits. The '.' branch increments startCol from 0 under the same
				// give-back rule as state 53.
				case 88: case_88:
					recEnd = pos; state = 4;
					if (ch >= '0' && ch <= '9') {
						startCol = 0; AddCh(); goto case 88;
					} 
					else if (ch == 'u') {
						startCol = 0; AddCh(); goto case 72;
					} 
					else if (ch == 'l') {
						startCol = 0; AddCh(); goto case 73;
					} 
					else if (ch == '_') {
						startCol = 0; AddCh(); goto case 89;
					} 
					else if (ch == '.') {
						startCol++; AddCh(); goto case 90;
					} 
					else if (ch == 'e') {
						startCol = 0; AddCh(); goto case 27;
					} 
					else if (ch == 'd' || ch == 'f' || ch == 'm') {
						startCol = 0; AddCh(); goto case 79;
					} 
					else {t.kind = 4; break;}
				case 89: case_89:
					if (ch >= '0' && ch <= '9') {
						AddCh(); goto case 88;
					} 
					else if (ch == '_') {
						AddCh(); goto case 89;
					} 
					else goto case 0;
				// After "digits.": a digit clears startCol and continues the fraction in 21. Any
				// other character is counted in startCol and goes to 12 for the give-back. End of
				// input dead-ends and rewinds to the digits before the '.'.
				case 90: case_90:
					if (ch <= '/' || ch >= ':' && ch <= 65535) {
						startCol++; AddCh(); goto case 12;
					} 
					else if (ch >= '0' && ch <= '9') {
						startCol = 0; AddCh(); goto case 21;
					} 
					else goto case 0;
				case 91: case_91:
					recEnd = pos; state = 6;
					if (ch == 'x') {
						AddCh(); goto case 34;
					} 
					else {t.kind = 6; break;}
				case 92: case_92:
					if (ch <= '&' || ch >= '(' && ch <= '/' || ch >= ':' && ch <= '[' || ch >= ']' && ch <= '`' || ch >= 'g' && ch <= 65535) {
						AddCh(); goto case 32;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 92;
					} 
					else if (ch == '\'') {
						AddCh(); goto case 93;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 86;
					} 
					else goto case 0;
				// Closing quote after only hex digits (or none). Kind 6 is recorded; a doubled
				// quote continues the body, and 'x' tries the xb form in 35.
				case 93: case_93:
					recEnd = pos; state = 6;
					if (ch == '\'') {
						AddCh(); goto case 32;
					} 
					else if (ch == 'x') {
						AddCh(); goto case 35;
					} 
					else {t.kind = 6; break;}
				case 94: case_94:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 102;
					} 
					else goto case 0;
				case 95: case_95:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 103;
					} 
					else goto case 0;
				case 96: case_96:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 104;
					} 
					else goto case 0;
				case 97: case_97:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 105;
					} 
					else goto case 0;
				case 98: case_98:
					recEnd = pos; state = 3;
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else {t.kind = 3; break;}
				case 99: case_99:
					recEnd = pos; state = 3;
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else {t.kind = 3; break;}
				// Both suffix letters have been read; nothing more can join the integer.
				case 100: case_100:
					{t.kind = 4; break;}
				// An escaped quote has just been read. The text so far counts as a complete kind-6
				// string, so an unterminated string that contains a backslash-quote rewinds to
				// this point instead of becoming noSym. More body text returns to 31.
				case 101: case_101:
					recEnd = pos; state = 6;
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 65535) {
						AddCh(); goto case 31;
					} 
					else if (ch == '"') {
						AddCh(); goto case 33;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 84;
					} 
					else {t.kind = 6; break;}
				case 102: case_102:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 106;
					} 
					else goto case 0;
				case 103: case_103:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 107;
					} 
					else goto case 0;
				case 104: case_104:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 108;
					} 
					else goto case 0;
				case 105: case_105:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 109;
					} 
					else goto case 0;
				case 106: case_106:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 110;
					} 
					else goto case 0;
				case 107: case_107:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 111;
					} 
					else goto case 0;
				case 108: case_108:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 112;
					} 
					else goto case 0;
				case 109: case_109:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 113;
					} 
					else goto case 0;
				case 110: case_110:
					recEnd = pos; state = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.anonym26[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 114;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 111: case_111:
					recEnd = pos; state = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.anonym26[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 115;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 112: case_112:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 116;
					} 
					else goto case 0;
				case 113: case_113:
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 117;
					} 
					else goto case 0;
				case 114: case_114:
					recEnd = pos; state = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.anonym26[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 118;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 115: case_115:
					recEnd = pos; state = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.anonym26[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 119;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 116: case_116:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= 65535 && (Bits.anonym1[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 5;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 120;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				case 117: case_117:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= 65535 && (Bits.anonym3[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 9;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 121;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
				case 118: case_118:
					recEnd = pos; state = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.anonym26[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 122;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 119: case_119:
					recEnd = pos; state = 1;
					if (ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch == 181 || ch == 186 || ch >= 192 && ch <= 65535 && (Bits.anonym26[ch - 192 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 123;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 120: case_120:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= 65535 && (Bits.anonym1[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 5;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 124;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				case 121: case_121:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= 65535 && (Bits.anonym3[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 9;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 125;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
				// States 122 and 123 use the same partLetter test as state 2 and send every
				// accepted character there, ending the escape tracking.
				case 122: case_122:
					recEnd = pos; state = 1;
					if (ch >= '0' && ch <= '9' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 170 || ch == 181 || ch >= 186 && ch <= 65535 && (Bits.partLetter[ch - 176 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 123: case_123:
					recEnd = pos; state = 1;
					if (ch >= '0' && ch <= '9' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 170 || ch == 181 || ch >= 186 && ch <= 65535 && (Bits.partLetter[ch - 176 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 2;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 3;
					} 
					else {t.kind = 1; break;}
				case 124: case_124:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= 65535 && (Bits.anonym1[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 5;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 126;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				case 125: case_125:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= 65535 && (Bits.anonym3[ch - 32 >> 4] & 1 << (ch & 15)) != 0) {
						AddCh(); goto case 9;
					} 
					else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {
						AddCh(); goto case 127;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
				case 126: case_126:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 5;
					} 
					else if (ch == '}') {
						AddCh(); goto case 8;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 64;
					} 
					else goto case 0;
				case 127: case_127:
					if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '$' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= 65535) {
						AddCh(); goto case 9;
					} 
					else if (ch == '#') {
						AddCh(); goto case 67;
					} 
					else if (ch == '\\') {
						AddCh(); goto case 68;
					} 
					else goto case 0;
			}
			// Here the value always starts at tval[0], so the prefixes, quotes and delimiters
			// consumed are kept, up to the possibly shortened tlen.
			t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
			// Same hook order as NextToken's custom path. OnNextToken then checks the kind for the
			// block comment push or pop.
			OnNextTokenCore();
			OnNextToken();
			return t;
		}
		
		/// <summary>
		/// Rewinds the buffer to the token start and reads forward tlen characters, leaving ch on
		/// the first character after the kept text. The first NextCh lands on the token's first
		/// character; line, col and charPos are then reset to the token's values so the following
		/// reads count them again. OnAddChCore runs once per kept character, as AddCh would run it.
		/// Callers set tlen to the kept length before calling.
		/// </summary>
		protected void SetScannerBehindT()
		{	
			buffer.Pos = t.pos;
			NextCh();
			line = t.line; col = t.col; charPos = t.charPos;
			for (int i = 0; i < tlen; i++) {
				OnAddChCore();
				NextCh();
			}
		}

		private void CustomScan(ref int tstart)
	    {
	        var sc = ScanState;
			// Only this one bit is tested, so any scan state that has it enables both comment
			// forms.
			if ((sc & 0x20000000) != 0) {
				if (ch == '/') {
					if (this.buffer.Peek() == '*') {
						ScanBlockCommentStart(ref tstart);
						return;
					}
				}
				else if (ch == '-' && this.buffer.Peek() == '-') {
					ScanLineComment(ref tstart);
					return;
				}
			} else if (sc == InBlockComment) {
				// No opening pair is stored here, so tstart stays 0 and the whole line piece
				// becomes the value.
				ScanBlockCommentContinuation();
			}
		}
		
		/// <summary>
		/// Keeps the comment scan state in step with the tokens returned. A kind-20001 token pushes
		/// InBlockComment so the next call resumes inside the comment. A kind-20000 token produced
		/// while in that state pops it. InBlockComment lacks bit 0x20000000, so later line pieces
		/// do not push again: a comment spanning three lines pushes once and pops once.
		/// </summary>
		private void OnNextToken()
	    {
	        var sc = ScanState;
			if ((sc & 0x20000000) != 0) {
				// Only a comment cut off at a line end pushes; a comment opened and closed on one
				// line returns kind 20000 and leaves the state as it was.
				if (t.kind == 20001) {
					PushState(InBlockComment);
					return;
				}
			} else if (sc == InBlockComment && t.kind == 20000) {
				// Both the closing pair and end of input give kind 20000, so an unterminated
				// comment also restores the outer state.
				PopState();
			}
		}
	} // end Scanner
}
