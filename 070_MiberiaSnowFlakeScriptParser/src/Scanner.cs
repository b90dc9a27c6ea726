/*
 * Turns a character buffer into tokens for a parser, using a table-driven state machine plus
 * hand-written handling of comments. The constructor reads the first character. Each NextToken
 * call may skip blanks, then lets CustomScan try a comment form chosen by the base class's
 * ScanState; if none matches, it runs NextTokenImpl, which walks the DFA from the state the start
 * table gives for the first character. NextCh lowercases ch for matching while valCh keeps the
 * original, and AddCh stores that original in tval, so token text keeps its case. A block comment
 * that spans lines comes out as one token per line, and OnNextToken pushes and pops a scan state
 * so the next call resumes inside the comment.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.SnowFlake.Script.Parser
{
    /// <summary>
    /// Methods share per-token state: ch is the current character lowercased, valCh is its original
    /// form, tval and tlen hold the text gathered so far, and t is the token being built. Because
    /// ch is lowercased, the DFA tests lowercase letters and matches either case.
    /// </summary>
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        const int BlockCommentFlag = 268435456; //0x10000000
    /// <summary>
    /// Scan state pushed while a block comment stays open past a line end. Its bits are 0x10000000
    /// and 0x40000000 and do not include the 0x20000000 bit that CustomScan and OnNextToken test
    /// first, so in this state their first branch fails and their InBlockComment branch runs.
    /// </summary>
    const int InBlockComment = 1342177280; //0x50000000
        const int LineFeed = 10;
        const int CarriageReturn = 13;
        const char EOL = '\n';
        const int eofSym = 0; /* pdt */
        static readonly int maxT = 12;
        /// <summary>
        /// Kind given when no accepting state was reached. NextTokenImpl also starts its
        /// last-accepted kind s at this value, so state 0 can tell whether there is anything to
        /// fall back to.
        /// </summary>
        static readonly int noSym = 12;
        /// <summary>
        /// Literal table shared by all instances, built at most once by InitLiterals and compared
        /// ignoring case.
        /// </summary>
        protected static ImmutableDictionary<string, int> literalKinds0;

        #region Scanner fields and constants
        public static readonly int UnknownToken = noSym;
        public const int EofSymbol = 0; /* pdt */
        /// <summary>
        /// Count of characters read, starting at -1 before the first read; pos instead copies
        /// buffer.Pos.
        /// </summary>
        protected int charPos;
        #endregion

        /// <summary>
        /// Maps a first character, already lowercased, to the DFA state NextTokenImpl starts in. A
        /// character with no entry starts in state 0 and becomes a one-character token of kind
        /// noSym.
        /// </summary>
        static readonly Dictionary<int, int> start;
        /// <summary>
        /// Original-case text of the token being scanned. AddCh doubles the array when it is full,
        /// so 128 is only the starting size.
        /// </summary>
        protected char[] tval = new char[128];
        /// <summary>
        /// Per-instance reference to literalKinds0, set by InitLiterals.
        /// </summary>
        protected ImmutableDictionary<string, int> literalKinds;
        private Zenletia.Parsers.Coco.Token pt;
        /// <summary>
        /// Character as read, before NextCh lowercases ch; AddCh stores this value, not ch, in
        /// tval.
        /// </summary>
        char valCh = (char)0;
        /// <summary>
        /// Number of characters in tval that belong to the current token. NextToken resets it to 0,
        /// and the DFA and comment scanners lower it to drop characters they rescan or trim.
        /// </summary>
        protected int tlen;

        /// <summary>
        /// Fills the start table once per process. Later assignments overwrite earlier ones, so the
        /// single-character entries at the end win over any range that also covers them.
        /// </summary>
        static Scanner()
        {
            start = new Dictionary<int, int>(128);

            // inclusive ranges of characters that start an identifier
            int[] identifierStart =
            {
                95, 95, 97, 122, 170, 170, 181, 181, 186, 186, 192, 214, 216, 246, 248, 705,
                710, 721, 736, 740, 750, 750, 890, 893, 902, 902, 904, 906, 908, 908, 910, 929,
                931, 974, 976, 1013, 1015, 1153, 1162, 1299, 1329, 1366, 1369, 1369, 1377, 1415,
                1488, 1514, 1520, 1522, 1569, 1594, 1600, 1610, 1646, 1647, 1649, 1747, 1749, 1749,
                1765, 1766, 1774, 1775, 1786, 1788, 1791, 1791, 1808, 1808, 1810, 1839, 1869, 1901,
                1920, 1957, 1969, 1969, 1994, 2026, 2036, 2037, 2042, 2042, 2308, 2361, 2365, 2365,
                2384, 2384, 2392, 2401, 2427, 2431, 2437, 2444, 2447, 2448, 2451, 2472, 2474, 2480,
                2482, 2482, 2486, 2489, 2493, 2493, 2510, 2510, 2524, 2525, 2527, 2529, 2544, 2545,
                2565, 2570, 2575, 2576, 2579, 2600, 2602, 2608, 2610, 2611, 2613, 2614, 2616, 2617,
                2649, 2652, 2654, 2654, 2674, 2676, 2693, 2701, 2703, 2705, 2707, 2728, 2730, 2736,
                2738, 2739, 2741, 2745, 2749, 2749, 2768, 2768, 2784, 2785, 2821, 2828, 2831, 2832,
                2835, 2856, 2858, 2864, 2866, 2867, 2869, 2873, 2877, 2877, 2908, 2909, 2911, 2913,
                2929, 2929, 2947, 2947, 2949, 2954, 2958, 2960, 2962, 2965, 2969, 2970, 2972, 2972,
                2974, 2975, 2979, 2980, 2984, 2986, 2990, 3001, 3077, 3084, 3086, 3088, 3090, 3112,
                3114, 3123, 3125, 3129, 3168, 3169, 3205, 3212, 3214, 3216, 3218, 3240, 3242, 3251,
                3253, 3257, 3261, 3261, 3294, 3294, 3296, 3297, 3333, 3340, 3342, 3344, 3346, 3368,
                3370, 3385, 3424, 3425, 3461, 3478, 3482, 3505, 3507, 3515, 3517, 3517, 3520, 3526,
                3585, 3632, 3634, 3635, 3648, 3654, 3713, 3714, 3716, 3716, 3719, 3720, 3722, 3722,
                3725, 3725, 3732, 3735, 3737, 3743, 3745, 3747, 3749, 3749, 3751, 3751, 3754, 3755,
                3757, 3760, 3762, 3763, 3773, 3773, 3776, 3780, 3782, 3782, 3804, 3805, 3840, 3840,
                3904, 3911, 3913, 3946, 3976, 3979, 4096, 4129, 4131, 4135, 4137, 4138, 4176, 4181,
                4256, 4293, 4304, 4346, 4348, 4348, 4352, 4441, 4447, 4514, 4520, 4601, 4608, 4680,
                4682, 4685, 4688, 4694, 4696, 4696, 4698, 4701, 4704, 4744, 4746, 4749, 4752, 4784,
                4786, 4789, 4792, 4798, 4800, 4800, 4802, 4805, 4808, 4822, 4824, 4880, 4882, 4885,
                4888, 4954, 4992, 5007, 5024, 5108, 5121, 5740, 5743, 5750, 5761, 5786, 5792, 5866,
                5870, 5872, 5888, 5900, 5902, 5905, 5920, 5937, 5952, 5969, 5984, 5996, 5998, 6000,
                6016, 6067, 6103, 6103, 6108, 6108, 6176, 6263, 6272, 6312, 6400, 6428, 6480, 6509,
                6512, 6516, 6528, 6569, 6593, 6599, 6656, 6678, 6917, 6963, 6981, 6987, 7424, 7615,
                7680, 7835, 7840, 7929, 7936, 7957, 7960, 7965, 7968, 8005, 8008, 8013, 8016, 8023,
                8025, 8025, 8027, 8027, 8029, 8029, 8031, 8061, 8064, 8116, 8118, 8124, 8126, 8126,
                8130, 8132, 8134, 8140, 8144, 8147, 8150, 8155, 8160, 8172, 8178, 8180, 8182, 8188,
                8305, 8305, 8319, 8319, 8336, 8340, 8450, 8450, 8455, 8455, 8458, 8467, 8469, 8469,
                8473, 8477, 8484, 8484, 8486, 8486, 8488, 8488, 8490, 8493, 8495, 8505, 8508, 8511,
                8517, 8521, 8526, 8526, 8544, 8580, 11264, 11310, 11312, 11358, 11360, 11372,
                11380, 11383, 11392, 11492, 11520, 11557, 11568, 11621, 11631, 11631, 11648, 11670,
                11680, 11686, 11688, 11694, 11696, 11702, 11704, 11710, 11712, 11718, 11720, 11726,
                11728, 11734, 11736, 11742, 12293, 12295, 12321, 12329, 12337, 12341, 12344, 12348,
                12353, 12438, 12445, 12447, 12449, 12538, 12540, 12543, 12549, 12588, 12593, 12686,
                12704, 12727, 12784, 12799, 13312, 19893, 19968, 40891, 40960, 42124, 42775, 42778,
                43008, 43009, 43011, 43013, 43015, 43018, 43020, 43042, 43072, 43123, 44032, 55203,
                63744, 64045, 64048, 64106, 64112, 64217, 64256, 64262, 64275, 64279, 64285, 64285,
                64287, 64296, 64298, 64310, 64312, 64316, 64318, 64318, 64320, 64321, 64323, 64324,
                64326, 64433, 64467, 64829, 64848, 64911, 64914, 64967, 65008, 65019, 65136, 65140,
                65142, 65276, 65313, 65338, 65345, 65370, 65382, 65470, 65474, 65479, 65482, 65487,
                65490, 65495, 65498, 65500
            };
            // Walks the table two entries at a time and maps every code point in each range to
            // state 2, the identifier body state.
            for (int i = 0; i < identifierStart.Length; i += 2)
            {
                for (int c = identifierStart[i]; c <= identifierStart[i + 1]; c++)
                {
                    start[c] = 2;
                }
            }

            // '0' is left out here and given state 41 below, which also accepts the x and b
            // prefixes of hex and binary numbers.
            for (int c = '1'; c <= '9'; c++)
            {
                start[c] = 39;
            }

            // inclusive ranges of whitespace characters
            int[] whitespace =
            {
                9, 9, 11, 12, 32, 32, 160, 160, 5760, 5760, 8192, 8202,
                8239, 8239, 8287, 8287, 12288, 12288, 65279, 65279
            };
            // Whitespace starts state 38, which gathers a run into one kind 14 token. Line feed
            // and carriage return are not in this table, so when auto skip is off they reach the
            // DFA as unknown characters.
            for (int i = 0; i < whitespace.Length; i += 2)
            {
                for (int c = whitespace[i]; c <= whitespace[i + 1]; c++)
                {
                    start[c] = 38;
                }
            }

            // A leading backslash must be followed by 'u' and four hex digits (states 45, 67, 71,
            // 73) before the token is accepted as an identifier in state 75.
            start['\\'] = 4;
            // '&' and '@' lead into state 1, which goes on only if an identifier start or a
            // backslash escape follows; otherwise the token falls back to kind noSym.
            start['&'] = 1;
            start['@'] = 1;
            // '$' goes to state 40: an identifier start or escape turns it into an identifier, and
            // a second '$' gives a kind 11 token.
            start['$'] = 40;
            start['0'] = 41;
            // A leading '.' is accepted only when a digit follows, giving a kind 3 number such as
            // .5.
            start['.'] = 8;
            // Double and single quotes open strings through states 42 and 43, which close as kind
            // 4.
            start['"'] = 42;
            start['\''] = 43;
            // Single punctuation characters map straight to final states; ',' reaches state 30 and
            // ends as kind 6 after one character.
            start[','] = 30;
            start['('] = 31;
            start[')'] = 32;
            start[';'] = 33;
            // A lone '/' ends as kind 10. Comment forms that begin with '/' are caught earlier by
            // CustomScan when the scan state allows them.
            start['/'] = 34;
            // '-' is accepted only when a second '-' follows; the pair and the rest of the line
            // become a kind 13 token.
            start['-'] = 36;
            // 65536 is the value the comment scanners treat as end of input; state -1 turns it
            // into kind 0, the EOF symbol.
            start[65536] = -1;
        }

        /// <summary>
        /// Consumes the two opener characters and sets tstart to 2, so NextToken drops them from
        /// the token value. It then scans the body the same way a resumed comment is scanned.
        /// </summary>
        void ScanBlockCommentStart(ref int tstart)
        {
            AddCh();
            AddCh();
            tstart = 2;
            ScanBlockCommentContinuation();
        }

        void ScanBlockCommentContinuation()
        {
            // End of input right at the start still gives the closing kind, so the comment state
            // is popped rather than left open.
            if (ch == 65536)
            {
                t.kind = 20000;
                return;
            }

            while (true)
            {
                // A line end with nothing gathered yet is consumed and scanning goes on, so empty
                // lines inside a comment fold into the next segment. A line end after some text
                // stops the token before it.
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    if (tlen == 0)
                    {
                        AddCh();
                        continue;
                    }
                    t.kind = 20001;
                    break;
                }

                if (ch == '*' && buffer.Peek() == '/')
                {
                    AddCh();
                    AddCh();
                    tlen -= 2;
                    t.kind = 20000;
                    break;
                }

                if (ch == 65536)
                {
                    t.kind = 20000;
                    break;
                }

                AddCh();
            }
        }

        /// <summary>
        /// Consumes the two-character opener ('//' or '--') and sets tstart to 2, so the value
        /// holds only the comment text. It then reads to the line end or end of input; the line end
        /// stays for the next token.
        /// </summary>
        void ScanLineComment(ref int tstart)
        {
            AddCh();
            AddCh();
            tstart = 2;
            t.kind = Tokens._LINECOMMENT;
            while (ch != 65536 && !(ch == LineFeed || ch == CarriageReturn))
            {
                AddCh();
            }
        }

        /// <summary>
        /// Resets the position counters and reads the first character, so ch is valid before the
        /// first NextToken call.
        /// </summary>
        public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer)
        {
            Init();
        }

        void Init()
        {
            // Counters start one before the first character; the first NextCh sets pos from the
            // buffer and moves col to 1 and charPos to 0.
            pos = -1;
            line = 1;
            col = 0;
            charPos = -1;
            OnInitCore();
            oldEols = 0;
            NextCh();
        }

        /// <summary>
        /// Moves ch on by one character. Pending oldEols are replayed as line feeds first without
        /// touching the buffer. A CR followed by LF is kept as CR and only the LF raises the line
        /// count, so CR LF, LF and a lone CR each count one line.
        /// </summary>
        protected sealed override void NextCh()
        {
            // Replayed line feeds change neither pos, col nor charPos.
            if (oldEols > 0)
            {
                ch = LineFeed;
                oldEols--;
            }
            else
            {
                pos = buffer.Pos;
                // buffer reads unicode chars, if UTF8 has been detected
                ch = buffer.Read(); col++; charPos++;
                // replace isolated '\r' by '\n' in order to make
                // eol handling uniform across Windows, Unix and Mac
                if (ch == CarriageReturn && buffer.Peek() != LineFeed) ch = LineFeed;
                // Each line feed, including one made from a lone carriage return, starts a new
                // line with col 0, so the next character gets col 1.
                if (ch == LineFeed) { line++; col = 0; OnNewLineCore(); }
            }
            // End of input is left unchanged. Any other character is kept as read in valCh and
            // lowercased in ch, so the DFA compares lowercase only while token text keeps its
            // case.
            if (ch != Buffer.EOF)
            {
                valCh = (char)ch;

                ch = char.ToLower((char)ch);
            }
        } // end NextCh()


        /// <summary>
        /// Appends the original-case current character to tval and advances. At end of input
        /// nothing is appended and ch does not move, so repeated calls there leave tlen and the
        /// position unchanged.
        /// </summary>
        protected void AddCh()
        {
            // Growth is checked before the write, even at end of input; doubling keeps the total
            // copying linear in the token length.
            if (tlen >= tval.Length)
            {
                var newBuf = new char[2 * tval.Length];
                Array.Copy(tval, 0, newBuf, 0, tval.Length);
                tval = newBuf;
            }
            if (ch != Buffer.EOF)
            {
                tval[tlen++] = valCh;
                OnAddChCore();
                NextCh();
            }
        }

        /// <summary>
        /// Gives the instance the shared table, creating it on first use.
        /// </summary>
        protected override void InitLiterals() {
            if (literalKinds == null) {
                if (literalKinds0 == null) {
                    var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
                    // Several threads may build a table at once. CompareExchange stores only the
                    // first one into literalKinds0 and the others are dropped, so every instance
                    // then reads the stored table.
                    Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
                }

                literalKinds = literalKinds0;
            }
        }

        /// <summary>
        /// Replaces t.kind with the literal's kind when the token text is in the table, ignoring
        /// case through the table's comparer. It then runs the same token hooks NextToken runs.
        /// </summary>
        protected void CheckLiteral() {
            if (literalKinds == null) {
                InitLiterals();
            }

            int val;
            if (literalKinds.TryGetValue(t.val, out val)) {
                t.kind = val;
            }

            OnNextTokenCore();
            OnNextToken();
        }
        /// <summary>
        /// Builds the next token. Position fields are copied before any of its characters are
        /// consumed, so t.pos, t.line, t.col and t.charPos point at its first character. CustomScan
        /// gets the first try. A kind still at -1 afterwards means no comment was scanned, and
        /// NextTokenImpl takes over with nothing consumed yet.
        /// </summary>
        protected sealed override Zenletia.Parsers.Coco.Token NextToken()
        {
            if (IsAutoSkip)
            {
                // Skips only space, tab, line feed and carriage return; other whitespace such as
                // form feed is left for state 38 to return as a token.
                while (ch == ' ' || (ch >= 9 && ch <= 10 || ch == 13))
                {
                    OnCharReadCore();
                    NextCh();
                }
            }
            // Buffer position of the token start. NextTokenImpl moves it forward each time it
            // passes an accepting state and falls back to it when a later state fails.
            int recEnd = pos;
            t = Zenletia.Common.Tools.Parser.Scanner.NewToken();
            t.pos = pos; t.col = col; t.line = line;
            t.charPos = charPos;
            OnNewTokenCore();
            tlen = 0;
            t.kind = -1; int startState = 0;
            CustomScan(ref startState);
            if (t.kind >= 0)
            {
                // startState holds the tstart value the comment scanners set, so the opener is cut
                // off. For "// hi", tval holds 5 characters, tstart is 2 and the value is " hi". A
                // resumed block-comment segment leaves it at 0.
                t.val = tlen == 0 ? "" : new string(tval, startState, tlen - startState);
                OnNextTokenCore();
                OnNextToken();
                return t;
            }
            else return NextTokenImpl(recEnd);
        }

        /// <summary>
        /// Runs the DFA one character at a time. Each case tests ch, then either calls AddCh and
        /// moves to the next state or stops with a final kind. Accepting states record recEnd and
        /// s, so a failed longer match falls back to the longest one seen.
        /// </summary>
        protected virtual Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
        {
            // Characters consumed past the end of the last accepted number during the '.'
            // look-ahead in states 39, 41, 61 and 63; states 5, 50 and 51 subtract it from tlen.
            int apx = 0;
            // Kind of the last accepting state passed; noSym means none yet.
            int s = noSym;
            // A character without an entry leaves state at 0, the fallback state.
            start.TryGetValue(ch, out int state);
            // The first character is consumed before the switch, so an unknown character becomes a
            // one-character token and scanning moves past it.
            AddCh();
            while (true)
            {
                switch (state)
                {
                    // End of input gives kind 0 with an empty value, because AddCh appended
                    // nothing.
                    case -1:
                        t.kind = 0; break;
                    // Fallback after a failed transition. If an accepting state was passed, the
                    // token is cut back to recEnd and the scanner is rewound to just after it. For
                    // "1ex", state 39 records recEnd at 'e' with s 2, and state 21 fails on 'x'.
                    // So tlen becomes 1, the token is "1" of kind 2, and 'e' is read again next
                    // time.
                    case 0:
                        if (s != noSym)
                        {
                            tlen = recEnd - t.pos;
                            SetScannerBehindT();
                        }
                        t.kind = s; break;
                    case 1:
                        // Above 191 the test reads a bit set with 16 code points per element:
                        // element (ch - 192) >> 4, bit ch & 15. Since 192 is a multiple of 16, ch
                        // & 15 is the offset within that element; for ch 200 it reads element 0,
                        // bit 8.
                        if (ch == '_'
                            || ch >= 'a' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.startLetter[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch == '\\') { AddCh(); state = 4; continue; }
                        state = 0; continue;
                    // Identifier body, accepting kind 1. Every step records recEnd and s, so an
                    // escape that later fails falls back to the identifier before the backslash.
                    case 2:
                        recEnd = pos; s = 1;
                        // partLetter is indexed from 176, also a multiple of 16, so the same bit
                        // arithmetic holds.
                        if (ch >= '0' && ch <= '9'
                            || ch == '_'
                            || ch >= 'a' && ch <= 'z'
                            || ch == 170 || ch == 181
                            || ch >= 186 && ch <= 65535 && (Bits.partLetter[ch - 176 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    // After a backslash inside an identifier only 'u' goes on; states 44, 66, 70
                    // and 72 then require four hex digits to reach state 74.
                    case 3:
                        if (ch == 'u') { AddCh(); state = 44; continue; }
                        state = 0; continue;
                    case 4:
                        if (ch == 'u') { AddCh(); state = 45; continue; }
                        state = 0; continue;
                    // Reached after digits, a '.' and one non-digit, with apx at 2. Unless a 'u'
                    // or 'l' follows, those two characters are trimmed and the input rewound. For
                    // "1.x", tlen 3 minus 2 is 1, so the token is "1" of kind 2 and '.' is scanned
                    // next.
                    case 5:
                        recEnd = pos; s = 2;
                        if (ch == 'u') { apx = 0; AddCh(); state = 46; continue; }
                        if (ch == 'l') { apx = 0; AddCh(); state = 47; continue; }
                        tlen -= apx; SetScannerBehindT(); t.kind = 2; break;
                    // Hex digits after "0x". Underscores may come before or between digits, but a
                    // trailing one falls back to the digits before it.
                    case 6:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 50; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    // Binary digits after "0b", with the same underscore rule, accepting in state
                    // 51.
                    case 7:
                        if (ch == '0' || ch == '1') { AddCh(); state = 51; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    // Without a digit after the leading '.', state 0 has no accepting state to
                    // fall back to, giving a one-character kind noSym token.
                    case 8:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 9; continue; }
                        state = 0; continue;
                    // Fraction digits, accepting kind 3. A 'd', 'f' or 'm' suffix ends the number
                    // in state 53, and 'e' opens an exponent.
                    case 9:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 52; continue; }
                        if (ch == '_') { AddCh(); state = 14; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        if (ch == 'e') { AddCh(); state = 10; continue; }
                        t.kind = 3; break;
                    // Exponent start: the sign is optional and one digit is required. ".5e+"
                    // followed by a non-digit falls back to ".5", because state 9 recorded recEnd
                    // at the 'e'.
                    case 10:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 12; continue; }
                        if (ch == '+' || ch == '-') { AddCh(); state = 11; continue; }
                        state = 0; continue;
                    case 11:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 12; continue; }
                        state = 0; continue;
                    case 12:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 54; continue; }
                        if (ch == '_') { AddCh(); state = 13; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        t.kind = 3; break;
                    case 13:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 54; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    case 14:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 52; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    // Fraction after integer digits and '.', reached from state 63; states 15 to
                    // 20, 55 and 56 mirror states 9 to 14, 52 and 54.
                    case 15:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 55; continue; }
                        if (ch == '_') { AddCh(); state = 20; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        if (ch == 'e') { AddCh(); state = 16; continue; }
                        t.kind = 3; break;
                    case 16:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 18; continue; }
                        if (ch == '+' || ch == '-') { AddCh(); state = 17; continue; }
                        state = 0; continue;
                    case 17:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 18; continue; }
                        state = 0; continue;
                    case 18:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 56; continue; }
                        if (ch == '_') { AddCh(); state = 19; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        t.kind = 3; break;
                    case 19:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 56; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    case 20:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 55; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    // Exponent straight after integer digits; "1e5" reaches state 23 as kind 3.
                    case 21:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 23; continue; }
                        if (ch == '+' || ch == '-') { AddCh(); state = 22; continue; }
                        state = 0; continue;
                    case 22:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 23; continue; }
                        state = 0; continue;
                    case 23:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 57; continue; }
                        if (ch == '_') { AddCh(); state = 24; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        t.kind = 3; break;
                    case 24:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 57; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    // Double-quoted string body. Any character except line feed, carriage return,
                    // '"' and backslash stays here, so a string cannot span lines. A quote closes
                    // it in state 27, and a backslash goes to state 58.
                    case 25:
                        if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 65535) { AddCh(); continue; }
                        if (ch == '"') { AddCh(); state = 27; continue; }
                        if (ch == '\\') { AddCh(); state = 58; continue; }
                        state = 0; continue;
                    // Single-quoted body, with the same rule and ''' as the closing quote; escapes
                    // go to state 59.
                    case 26:
                        if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '&' || ch >= '(' && ch <= '[' || ch >= ']' && ch <= 65535) { AddCh(); continue; }
                        if (ch == '\'') { AddCh(); state = 27; continue; }
                        if (ch == '\\') { AddCh(); state = 59; continue; }
                        state = 0; continue;
                    case 27:
                        t.kind = 4; break;
                    // Second letter of the xb suffix; see state 64.
                    case 28:
                        if (ch == 'b') { AddCh(); state = 60; continue; }
                        state = 0; continue;
                    case 29:
                        if (ch == 'b') { AddCh(); state = 60; continue; }
                        state = 0; continue;
                    case 30:
                        t.kind = 6; break;
                    case 31:
                        t.kind = 7; break;
                    case 32:
                        t.kind = 8; break;
                    case 33:
                        t.kind = 9; break;
                    case 34:
                        t.kind = 10; break;
                    case 35:
                        t.kind = 11; break;
                    case 36:
                        if (ch == '-') { AddCh(); state = 37; continue; }
                        state = 0; continue;
                    // Body of a '--' line comment. Every character except line feed and carriage
                    // return is taken, so the token runs to the line end, which is left for the
                    // next token.
                    case 37:
                        recEnd = pos; s = 13;
                        if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= 65535) { AddCh(); continue; }
                        t.kind = 13; break;
                    // Gathers a run of non-line-end whitespace into one kind 14 token.
                    case 38:
                        recEnd = pos; s = 14;
                        if (ch == 9
                            || ch >= 11 && ch <= 12
                            || ch == ' '
                            || ch == 160 || ch == 5760 || ch >= 8192 && ch <= 8202 || ch == 8239 || ch == 8287 || ch == 12288 || ch == 65279)
                        { AddCh(); continue; }
                        t.kind = 14; break;
                    // Integer digits starting with 1 to 9, accepting kind 2. Each branch leads to
                    // a longer form: digits and '_' separators (61, 62), 'u' or 'l' suffixes (48,
                    // 49), a '.' that may start a fraction (63), an exponent (21) or a real suffix
                    // (53).
                    case 39:
                        recEnd = pos; s = 2;
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 61; continue; }
                        if (ch == '_') { AddCh(); state = 62; continue; }
                        if (ch == 'u') { AddCh(); state = 48; continue; }
                        if (ch == 'l') { AddCh(); state = 49; continue; }
                        if (ch == '.') { apx++; AddCh(); state = 63; continue; }
                        if (ch == 'e') { AddCh(); state = 21; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        t.kind = 2; break;
                    // The '$' test comes after the identifier test, so "$$" is kind 11 while "$a"
                    // is an identifier whose value includes the '$'.
                    case 40:
                        if (ch == '_'
                            || ch >= 'a' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.startLetter[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch == '\\') { AddCh(); state = 4; continue; }
                        if (ch == '$') { AddCh(); state = 35; continue; }
                        state = 0; continue;
                    // Like state 39, plus the "0x" and "0b" prefixes; a lone "0" is kind 2.
                    case 41:
                        recEnd = pos; s = 2;
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 61; continue; }
                        if (ch == '_') { AddCh(); state = 62; continue; }
                        if (ch == 'u') { AddCh(); state = 48; continue; }
                        if (ch == 'l') { AddCh(); state = 49; continue; }
                        if (ch == '.') { apx++; AddCh(); state = 63; continue; }
                        if (ch == 'x') { AddCh(); state = 6; continue; }
                        if (ch == 'b') { AddCh(); state = 7; continue; }
                        if (ch == 'e') { AddCh(); state = 21; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        t.kind = 2; break;
                    // Just after an opening '"'. The Bits.anonym2 test runs before the hex-digit
                    // test, so a character passing both goes to the string body in state 25. A
                    // quote right away goes to state 64.
                    case 42:
                        if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!'
                            || ch >= '#' && ch <= 65535 && (Bits.anonym2[ch - 32 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 25; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); continue; }
                        if (ch == '"') { AddCh(); state = 64; continue; }
                        if (ch == '\\') { AddCh(); state = 58; continue; }
                        state = 0; continue;
                    // Single-quote counterpart of state 42, using Bits.anonym3 and going on to
                    // states 26, 65 and 59.
                    case 43:
                        if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '&'
                            || ch >= '(' && ch <= 65535 && (Bits.anonym3[ch - 32 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 26; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); continue; }
                        if (ch == '\'') { AddCh(); state = 65; continue; }
                        if (ch == '\\') { AddCh(); state = 59; continue; }
                        state = 0; continue;
                    case 44:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 66; continue; }
                        state = 0; continue;
                    case 45:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 67; continue; }
                        state = 0; continue;
                    // After one of 'u' or 'l', the other may follow once to end in state 68. A
                    // repeated letter stops the token without consuming it, so "1uu" gives "1u".
                    case 46:
                        recEnd = pos; s = 2;
                        if (ch == 'l') { AddCh(); state = 68; continue; }
                        t.kind = 2; break;
                    case 47:
                        recEnd = pos; s = 2;
                        if (ch == 'u') { AddCh(); state = 68; continue; }
                        t.kind = 2; break;
                    case 48:
                        recEnd = pos; s = 2;
                        if (ch == 'l') { AddCh(); state = 68; continue; }
                        t.kind = 2; break;
                    case 49:
                        recEnd = pos; s = 2;
                        if (ch == 'u') { AddCh(); state = 68; continue; }
                        t.kind = 2; break;
                    // Hex digits accepting kind 2. '_' returns to state 6, so a trailing separator
                    // such as in "0x1_" falls back to "0x1".
                    case 50:
                        recEnd = pos; s = 2;
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { apx = 0; AddCh(); continue; }
                        if (ch == 'u') { apx = 0; AddCh(); state = 46; continue; }
                        if (ch == 'l') { apx = 0; AddCh(); state = 47; continue; }
                        if (ch == '_') { apx = 0; AddCh(); state = 6; continue; }
                        tlen -= apx; SetScannerBehindT(); t.kind = 2; break;
                    // Binary digits, shaped like state 50 but with '0' and '1' only.
                    case 51:
                        recEnd = pos; s = 2;
                        if (ch == '0' || ch == '1') { apx = 0; AddCh(); continue; }
                        if (ch == 'u') { apx = 0; AddCh(); state = 46; continue; }
                        if (ch == 'l') { apx = 0; AddCh(); state = 47; continue; }
                        if (ch == '_') { apx = 0; AddCh(); state = 7; continue; }
                        tlen -= apx; SetScannerBehindT(); t.kind = 2; break;
                    // Fraction digits after a leading '.'; '_' goes to state 14, which needs
                    // another digit.
                    case 52:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        if (ch == 'e') { AddCh(); state = 10; continue; }
                        if (ch == '_') { AddCh(); state = 14; continue; }
                        t.kind = 3; break;
                    // Final state after a 'd', 'f' or 'm' suffix; it gives kind 3 even without a
                    // fraction, so "2f" is kind 3.
                    case 53:
                        t.kind = 3; break;
                    case 54:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        if (ch == '_') { AddCh(); state = 13; continue; }
                        t.kind = 3; break;
                    case 55:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        if (ch == 'e') { AddCh(); state = 16; continue; }
                        if (ch == '_') { AddCh(); state = 20; continue; }
                        t.kind = 3; break;
                    case 56:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        if (ch == '_') { AddCh(); state = 19; continue; }
                        t.kind = 3; break;
                    case 57:
                        recEnd = pos; s = 3;
                        if (ch >= '0' && ch <= '9') { AddCh(); continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { AddCh(); state = 53; continue; }
                        if (ch == '_') { AddCh(); state = 24; continue; }
                        t.kind = 3; break;
                    // After a backslash in a double-quoted string, any character other than a line
                    // end or a quote is taken and scanning returns to the body; a quote goes to
                    // state 69.
                    case 58:
                        if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 65535) { AddCh(); state = 25; continue; }
                        if (ch == '"') { AddCh(); state = 69; continue; }
                        // An escaped backslash returns to the string body, so "\\\\" does not
                        // escape the quote that follows it.
                        if (ch == '\\') { AddCh(); state = 25; continue; }
                        state = 0; continue;
                    // Single-quoted strings accept only the listed escape letters after a
                    // backslash, with 'a' and 'b' given as a range. Any other letter fails back to
                    // the last accepting state or to noSym.
                    case 59:
                        if (ch == '"' || ch == '\'' || ch == '0' || ch == '\\'
                            || ch >= 'a' && ch <= 'b'
                            || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't' || ch == 'v')
                        { AddCh(); state = 26; continue; }
                        state = 0; continue;
                    case 60:
                        t.kind = 5; break;
                    // More integer digits. '.' adds to apx instead of resetting it, because the
                    // '.' and the character after it are kept only if state 63 then sees a digit.
                    case 61:
                        recEnd = pos; s = 2;
                        if (ch >= '0' && ch <= '9') { apx = 0; AddCh(); continue; }
                        if (ch == 'u') { apx = 0; AddCh(); state = 46; continue; }
                        if (ch == 'l') { apx = 0; AddCh(); state = 47; continue; }
                        if (ch == '_') { apx = 0; AddCh(); state = 62; continue; }
                        if (ch == '.') { apx++; AddCh(); state = 63; continue; }
                        if (ch == 'e') { apx = 0; AddCh(); state = 21; continue; }
                        if (ch == 'd' || ch == 'f' || ch == 'm') { apx = 0; AddCh(); state = 53; continue; }
                        t.kind = 2; break;
                    // After a digit separator, more '_' are allowed but a digit must come next.
                    case 62:
                        if (ch >= '0' && ch <= '9') { AddCh(); state = 61; continue; }
                        if (ch == '_') { AddCh(); continue; }
                        state = 0; continue;
                    // Character after '.'. A digit clears apx and goes on to a fraction in state
                    // 15. Any other character except end of input is counted in apx and taken to
                    // state 5, which trims it off again with the '.'. At end of input, state 0
                    // falls back to the digits before the '.'.
                    case 63:
                        if (ch <= '/' || ch >= ':' && ch <= 65535) { apx++; AddCh(); state = 5; continue; }
                        if (ch >= '0' && ch <= '9') { apx = 0; AddCh(); state = 15; continue; }
                        state = 0; continue;
                    // A closing quote reached straight from state 42 accepts kind 4. A following
                    // "xb" through states 28 and 60 makes it kind 5, while an 'x' without 'b'
                    // falls back to the kind 4 string.
                    case 64:
                        recEnd = pos; s = 4;
                        if (ch == 'x') { AddCh(); state = 28; continue; }
                        t.kind = 4; break;
                    case 65:
                        recEnd = pos; s = 4;
                        if (ch == 'x') { AddCh(); state = 29; continue; }
                        t.kind = 4; break;
                    case 66:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 70; continue; }
                        state = 0; continue;
                    case 67:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 71; continue; }
                        state = 0; continue;
                    // Both integer suffixes are used, so the token ends as kind 2.
                    case 68:
                        t.kind = 2; break;
                    case 69:
                        recEnd = pos; s = 4;
                        if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 65535) { AddCh(); state = 25; continue; }
                        if (ch == '"') { AddCh(); state = 27; continue; }
                        if (ch == '\\') { AddCh(); state = 58; continue; }
                        t.kind = 4; break;
                    case 70:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 72; continue; }
                        state = 0; continue;
                    case 71:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 73; continue; }
                        state = 0; continue;
                    case 72:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 74; continue; }
                        state = 0; continue;
                    case 73:
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 75; continue; }
                        state = 0; continue;
                    // Four hex digits of an escape inside an identifier, accepting kind 1. An
                    // identifier character that is not a hex digit returns to state 2, while
                    // further hex digits pass through states 76, 78 and 80 before joining state 2.
                    case 74:
                        recEnd = pos; s = 1;
                        if (ch == '_'
                            || ch >= 'g' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.anonym13[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 76; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    // Same as state 74 for an escape at the token start, going through states 77,
                    // 79 and 81.
                    case 75:
                        recEnd = pos; s = 1;
                        if (ch == '_'
                            || ch >= 'g' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.anonym13[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 77; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    case 76:
                        recEnd = pos; s = 1;
                        if (ch == '_'
                            || ch >= 'g' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.anonym13[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 78; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    case 77:
                        recEnd = pos; s = 1;
                        if (ch == '_'
                            || ch >= 'g' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.anonym13[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 79; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    case 78:
                        recEnd = pos; s = 1;
                        if (ch == '_'
                            || ch >= 'g' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.anonym13[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 80; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    case 79:
                        recEnd = pos; s = 1;
                        if (ch == '_'
                            || ch >= 'g' && ch <= 'z'
                            || ch == 170 || ch == 181 || ch == 186
                            || ch >= 192 && ch <= 65535 && (Bits.anonym13[ch - 192 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); state = 81; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    case 80:
                        recEnd = pos; s = 1;
                        if (ch >= '0' && ch <= '9'
                            || ch == '_'
                            || ch >= 'a' && ch <= 'z'
                            || ch == 170 || ch == 181
                            || ch >= 186 && ch <= 65535 && (Bits.partLetter[ch - 176 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    case 81:
                        recEnd = pos; s = 1;
                        if (ch >= '0' && ch <= '9'
                            || ch == '_'
                            || ch >= 'a' && ch <= 'z'
                            || ch == 170 || ch == 181
                            || ch >= 186 && ch <= 65535 && (Bits.partLetter[ch - 176 >> 4] & 1 << (ch & 15)) != 0)
                        { AddCh(); state = 2; continue; }
                        if (ch == '\\') { AddCh(); state = 3; continue; }
                        t.kind = 1; break;
                    default:
                        break;
                }
                // Reached only after a case sets t.kind and breaks out of the switch; this break
                // leaves the while loop.
                break;
            }
            // The value is built after any rewind, so it reflects the shortened tlen. Here the
            // slice starts at 0, unlike the comment path in NextToken.
            t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
            OnNextTokenCore();
            OnNextToken();
            return t;
        }

        /// <summary>
        /// Rewinds the buffer to the token start, restores line, col and charPos, and replays
        /// exactly tlen characters through NextCh. Afterwards ch is the first character after the
        /// shortened token. OnAddChCore runs once per replayed character, as it did in AddCh. tval
        /// is not written, since it already holds those characters.
        /// </summary>
        protected void SetScannerBehindT()
        {
            buffer.Pos = t.pos; NextCh();
            line = t.line; col = t.col; charPos = t.charPos;
            for (int i = 0; i < tlen; i++)
            {
                OnAddChCore();
                NextCh();
            }
        }

        private void CustomScan(ref int tstart)
        {
            int lastState = ScanState;
            if ((lastState & 536870912) != 0)
            {
                if (ch == '/')
                {
                    if (buffer.Peek() == '*')
                    {
                        ScanBlockCommentStart(ref tstart);
                        return;
                    }

                    if (buffer.Peek() == '/')
                    {
                        ScanLineComment(ref tstart);
                        return;
                    }
                }
                else if (ch == '-' && buffer.Peek() == '-')
                {
                    // With the bit set, "--" becomes a Tokens._LINECOMMENT token here instead of
                    // reaching DFA state 36 as kind 13.
                    ScanLineComment(ref tstart);
                    return;
                }
            }
            else if (lastState == InBlockComment)
            {
                ScanBlockCommentContinuation();
            }
            return;
        }

        /// <summary>
        /// Keeps the comment scan state in step with the tokens. A block comment cut by a line end
        /// pushes InBlockComment, and the token that closes it or reaches end of input pops it. A
        /// kind 20001 token while already inside the comment changes nothing, so the state stays
        /// pushed across any number of lines.
        /// </summary>
        void OnNextToken()
        {
            int lastState = ScanState;
            if ((lastState & 536870912) != 0)
            {
                if (t.kind == 20001)
                {
                    PushState(InBlockComment);
                }
            }
            else if (lastState == InBlockComment)
            {
                if (t.kind == 20000)
                {
                    PopState();
                }
            }
        }
    }
}
