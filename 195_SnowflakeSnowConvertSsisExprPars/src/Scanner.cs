/*
 * Turns expression text into tokens by running a character-level state machine over a lowercased
 * view of the input, while storing the original-case characters as token text. NextToken skips
 * blanks and lets CustomScan claim block comments when a scan-state flag is set. Otherwise it
 * hands off to NextTokenImpl, which walks the static start table and the numbered states below.
 * The machine remembers the last accepting state it passed, with its kind and end position. At a
 * dead end it rewinds through SetScannerBehindT and emits that longest accepted prefix.
 * Identifiers that match the shared literal table are reclassified by CheckLiteral before being
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Common.Tools.Parser;
using Token = Zenletia.Parsers.Coco.Token;

namespace Snowflake.SnowConvert.SsisExpr.Parser;
public class Scanner : Zenletia.Common.Tools.Parser.Scanner
{
	private const char EOL = '\n';
	private const int eofSym = 0;
	private static readonly int maxT = 37;
	/// <summary>
	/// Kind given to input that no state accepts. NextTokenImpl also uses it as the "nothing
	/// accepted yet" marker for num, and it is exposed as UnknownToken.
	/// </summary>
	private static readonly int noSym = 37;
	/// <summary>
	/// Literal table shared by all instances and built once on first use; each instance's
	/// literalKinds points at it.
	/// </summary>
	protected static ImmutableDictionary<string, int> literalKinds0;
	protected ImmutableDictionary<string, int> literalKinds;
	/// <summary>
	/// Original-case copy of the current character. ch holds the lowercased form used for matching,
	/// and AddCh stores this one so token text keeps its case.
	/// </summary>
	private char valCh;
	public static readonly int UnknownToken = noSym;
	public const int EofSymbol = 0;
	/// <summary>
	/// Token text buffer. AddCh doubles it when full, so tokens are not limited to its initial 128
	/// characters.
	/// </summary>
	protected char[] tval = new char[128];
	/// <summary>
	/// Count of characters read, 0 for the first one, kept apart from pos, which is taken from the
	/// buffer position.
	/// </summary>
	protected int charPos;
	/// <summary>
	/// Maps a token's first character to its starting state. Characters missing from it give state
	/// 0, which yields the unknown kind.
	/// </summary>
	private static readonly Dictionary<int, int> start;
	private Token pt;
	protected int tlen;

	static Scanner()
	{
		start = new Dictionary<int, int>(128);
		// Pairs of inclusive lower and upper bounds; every character in each range starts an
		// identifier (state 1).
		int[] identifierStartRanges =
		{
			35, 35, 38, 38, 95, 95, 97, 122, 161, 161, 170, 170, 181, 181, 186, 186,
			192, 214, 216, 246, 248, 705, 710, 721, 736, 740, 750, 750, 890, 893, 902, 902,
			904, 906, 908, 908, 910, 929, 931, 974, 976, 1013, 1015, 1153, 1162, 1299, 1329, 1366,
			1369, 1369, 1377, 1415, 1488, 1514, 1520, 1522, 1569, 1594, 1600, 1610, 1646, 1647, 1649, 1747,
			1749, 1749, 1765, 1766, 1774, 1775, 1786, 1788, 1791, 1791, 1808, 1808, 1810, 1839, 1869, 1901,
			1920, 1957, 1969, 1969, 1994, 2026, 2036, 2037, 2042, 2042, 2308, 2361, 2365, 2365, 2384, 2384,
			2392, 2401, 2427, 2431, 2437, 2444, 2447, 2448, 2451, 2472, 2474, 2480, 2482, 2482, 2486, 2489,
			2493, 2493, 2510, 2510, 2524, 2525, 2527, 2529, 2544, 2545, 2565, 2570, 2575, 2576, 2579, 2600,
			2602, 2608, 2610, 2611, 2613, 2614, 2616, 2617, 2649, 2652, 2654, 2654, 2674, 2676, 2693, 2701,
			2703, 2705, 2707, 2728, 2730, 2736, 2738, 2739, 2741, 2745, 2749, 2749, 2768, 2768, 2784, 2785,
			2821, 2828, 2831, 2832, 2835, 2856, 2858, 2864, 2866, 2867, 2869, 2873, 2877, 2877, 2908, 2909,
			2911, 2913, 2929, 2929, 2947, 2947, 2949, 2954, 2958, 2960, 2962, 2965, 2969, 2970, 2972, 2972,
			2974, 2975, 2979, 2980, 2984, 2986, 2990, 3001, 3077, 3084, 3086, 3088, 3090, 3112, 3114, 3123,
			3125, 3129, 3168, 3169, 3205, 3212, 3214, 3216, 3218, 3240, 3242, 3251, 3253, 3257, 3261, 3261,
			3294, 3294, 3296, 3297, 3333, 3340, 3342, 3344, 3346, 3368, 3370, 3385, 3424, 3425, 3461, 3478,
			3482, 3505, 3507, 3515, 3517, 3517, 3520, 3526, 3585, 3632, 3634, 3635, 3648, 3654, 3713, 3714,
			3716, 3716, 3719, 3720, 3722, 3722, 3725, 3725, 3732, 3735, 3737, 3743, 3745, 3747, 3749, 3749,
			3751, 3751, 3754, 3755, 3757, 3760, 3762, 3763, 3773, 3773, 3776, 3780, 3782, 3782, 3804, 3805,
			3840, 3840, 3904, 3911, 3913, 3946, 3976, 3979, 4096, 4129, 4131, 4135, 4137, 4138, 4176, 4181,
			4256, 4293, 4304, 4346, 4348, 4348, 4352, 4441, 4447, 4514, 4520, 4601, 4608, 4680, 4682, 4685,
			4688, 4694, 4696, 4696, 4698, 4701, 4704, 4744, 4746, 4749, 4752, 4784, 4786, 4789, 4792, 4798,
			4800, 4800, 4802, 4805, 4808, 4822, 4824, 4880, 4882, 4885, 4888, 4954, 4992, 5007, 5024, 5108,
			5121, 5740, 5743, 5750, 5761, 5786, 5792, 5866, 5870, 5872, 5888, 5900, 5902, 5905, 5920, 5937,
			5952, 5969, 5984, 5996, 5998, 6000, 6016, 6067, 6103, 6103, 6108, 6108, 6176, 6263, 6272, 6312,
			6400, 6428, 6480, 6509, 6512, 6516, 6528, 6569, 6593, 6599, 6656, 6678, 6917, 6963, 6981, 6987,
			7424, 7615, 7680, 7835, 7840, 7929, 7936, 7957, 7960, 7965, 7968, 8005, 8008, 8013, 8016, 8023,
			8025, 8025, 8027, 8027, 8029, 8029, 8031, 8061, 8064, 8116, 8118, 8124, 8126, 8126, 8130, 8132,
			8134, 8140, 8144, 8147, 8150, 8155, 8160, 8172, 8178, 8180, 8182, 8188, 8254, 8254, 8305, 8305,
			8319, 8319, 8336, 8340, 8364, 8364, 8450, 8450, 8455, 8455, 8458, 8467, 8469, 8469, 8473, 8477,
			8484, 8484, 8486, 8486, 8488, 8488, 8490, 8493, 8495, 8505, 8508, 8511, 8517, 8521, 8526, 8526,
			8544, 8580, 11264, 11310, 11312, 11358, 11360, 11372, 11380, 11383, 11392, 11492, 11520, 11557, 11568, 11621,
			11631, 11631, 11648, 11670, 11680, 11686, 11688, 11694, 11696, 11702, 11704, 11710, 11712, 11718, 11720, 11726,
			11728, 11734, 11736, 11742, 12293, 12295, 12321, 12329, 12337, 12341, 12344, 12348, 12353, 12438, 12443, 12443,
			12445, 12447, 12449, 12538, 12540, 12543, 12549, 12588, 12593, 12686, 12704, 12727, 12784, 12799, 13312, 19893,
			19968, 40891, 40960, 42124, 42775, 42778, 43008, 43009, 43011, 43013, 43015, 43018, 43020, 43042, 43072, 43123,
			44032, 55203, 63744, 64045, 64048, 64106, 64112, 64217, 64256, 64262, 64275, 64279, 64285, 64285, 64287, 64296,
			64298, 64310, 64312, 64316, 64318, 64318, 64320, 64321, 64323, 64324, 64326, 64433, 64467, 64829, 64848, 64911,
			64914, 64967, 65008, 65019, 65136, 65140, 65142, 65276, 65283, 65284, 65313, 65338, 65343, 65343, 65345, 65370,
			65382, 65470, 65474, 65479, 65482, 65487, 65490, 65495, 65498, 65500
		};
		for (int i = 0; i < identifierStartRanges.Length; i += 2)
		{
			for (int c = identifierStartRanges[i]; c <= identifierStartRanges[i + 1]; c++)
			{
				start[c] = 1;
			}
		}
		// Nonzero digits start a decimal number. '0' gets its own state below because it may begin
		// a hex literal with 'x'.
		for (int c = '1'; c <= '9'; c++)
		{
			start[c] = 49;
		}
		start['['] = 50;
		start['@'] = 4;
		start['%'] = 51;
		start['0'] = 52;
		start['.'] = 53;
		start['\''] = 24;
		start['"'] = 25;
		start['!'] = 54;
		start['?'] = 28;
		start['-'] = 29;
		start['+'] = 30;
		start[':'] = 31;
		start['*'] = 32;
		start['/'] = 33;
		start['^'] = 34;
		start['<'] = 55;
		start['>'] = 56;
		start['='] = 57;
		start['|'] = 39;
		start[']'] = 42;
		start[','] = 43;
		start['('] = 44;
		start[')'] = 45;
		start['{'] = 46;
		start['}'] = 47;
		start[';'] = 48;
		// The end-of-input value 65536 maps to state -1, which produces kind 0, the EOF symbol.
		start[65536] = -1;
	}

	public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer)
	{
		Init();
	}

	private void Init()
	{
		// Positions start at -1 so the NextCh call below moves charPos to 0 and col to 1 for the
		// first character.
		pos = -1;
		line = 1;
		col = 0;
		charPos = -1;
		OnInitCore();
		oldEols = 0;
		// Loads the first character so ch is ready before the first NextToken call.
		NextCh();
	}

	protected sealed override void NextCh()
	{
		// Pending line ends are replayed as line feeds before any further buffer reads.
		if (oldEols > 0)
		{
			ch = (char)10;
			oldEols--;
		}
		else
		{
			pos = buffer.Pos;
			ch = buffer.Read();
			col++;
			charPos++;
			// A carriage return not followed by a line feed is treated as a line feed. In a CR LF
			// pair only the LF counts, so the line count rises once.
			if (ch == 13 && buffer.Peek() != 10)
			{
				ch = (char)10;
			}
			if (ch == 10)
			{
				line++;
				col = 0;
				OnNewLineCore();
			}
		}
		// Lowercasing here makes all state comparisons case-insensitive, e.g. "0X1F" takes the hex
		// path and "1E5" the exponent path. The end-of-input value is left untouched.
		if (ch != 65536)
		{
			valCh = (char)ch;
			ch = char.ToLower((char)ch);
		}
	}

	protected void AddCh()
	{
		if (tlen >= tval.Length)
		{
			char[] array = new char[2 * tval.Length];
			Array.Copy(tval, 0, array, 0, tval.Length);
			tval = array;
		}
		// At end of input nothing is stored and the scanner does not advance, so loops calling
		// AddCh must test for the end value themselves.
		if (ch != 65536)
		{
			tval[tlen++] = valCh;
			OnAddChCore();
			NextCh();
		}
	}

	private void ScanBlockCommentStart(ref int tstart)
	{
		AddCh();
		AddCh();
		tstart = 2;
		ScanBlockCommentContinuation();
	}

	private void ScanBlockCommentContinuation()
	{
		if (ch == 65536)
		{
			t.kind = Tokens._BLOCKCOMMENT;
			return;
		}
		while (true)
		{
			if (ch == 42 && buffer.Peek() == 47)
			{
				AddCh();
				AddCh();
				t.kind = Tokens._BLOCKCOMMENT;
				tlen -= 2;
				return;
			}
			if (ch == 65536)
			{
				break;
			}
			AddCh();
		}
		// An unterminated comment still gets the block comment kind, with everything up to end of
		// input as its value.
		t.kind = Tokens._BLOCKCOMMENT;
	}

	protected override void InitLiterals()
	{
		if (literalKinds == null)
		{
			if (literalKinds0 == null)
			{
				// Case-insensitive keys, so lookups ignore the case of token text.
				ImmutableDictionary<string, int>.Builder builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
				builder.Add("&", 22);
				builder.Add("&&", 23);
				// If several threads build the table at once, only the first one stored is kept,
				// and every instance shares it.
				Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
			}
			literalKinds = literalKinds0;
		}
	}

	protected void CheckLiteral()
	{
		if (literalKinds == null)
		{
			InitLiterals();
		}
		// '&' is accepted as an identifier character, so "&" and "&&" are first scanned as
		// identifiers and get their operator kinds here.
		if (literalKinds.TryGetValue(t.val, out var value))
		{
			t.kind = value;
		}
		OnNextTokenCore();
	}

	protected sealed override Token NextToken()
	{
		if (base.IsAutoSkip)
		{
			// Skips spaces, tabs, line feeds, carriage returns and character 8203 between tokens,
			// but only when auto-skip is on.
			while (ch == 32 || (ch >= '\t' && ch <= '\n') || ch == 13 || ch == 8203)
			{
				OnCharReadCore();
				NextCh();
			}
		}
		// Start position of the token, passed to NextTokenImpl as the initial recEnd.
		int pos = this.pos;
		t = Zenletia.Common.Tools.Parser.Scanner.NewToken();
		t.pos = this.pos;
		t.col = col;
		t.line = line;
		t.charPos = charPos;
		OnNewTokenCore();
		tlen = 0;
		// Kind -1 marks the token as unclaimed, so a nonnegative kind after CustomScan means a
		// comment was scanned.
		t.kind = -1;
		int tstart = 0;
		CustomScan(ref tstart);
		if (t.kind >= 0)
		{
			// The value skips the first tstart characters, which drops a comment opener.
			t.val = ((tlen == 0) ? "" : new string(tval, tstart, tlen - tstart));
			OnNextTokenCore();
			return t;
		}
		return NextTokenImpl(pos);
	}

	protected virtual Token NextTokenImpl(int recEnd)
	{
		// num holds the kind of the longest accepted prefix so far and recEnd its end position;
		// noSym means none yet.
		int num = noSym;
		// A character missing from the table leaves value at 0. In every case the first character
		// is consumed before the loop.
		start.TryGetValue(ch, out var value);
		AddCh();
		while (true)
		{
			switch (value)
			{
			case -1:
				t.kind = 0;
				break;
			// If an earlier state accepted, the token is cut back to that prefix. Otherwise the
			// consumed characters become an unknown token.
			case 0:
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			// Identifier: keeps consuming '#', '&', digits, '_', letters a-z (uppercase included
			// after lowercasing) and characters from 161 up that are flagged in Bits.partLetter,
			// looked up by word (ch - 160) >> 4 and bit ch & 15.
			case 1:
				while (true)
				{
					recEnd = pos;
					num = 1;
					if (ch != '#' && ch != '&' && (ch < '0' || ch > '9') && ch != '_' && (ch < 'a' || ch > 'z') && (ch < 161 || ch > 65535 || (Bits.partLetter[(ch - 160) >> 4] & (1 << (ch & 15))) == 0))
					{
						break;
					}
					AddCh();
				}
				t.kind = 1;
				t.val = new string(tval, 0, tlen);
				CheckLiteral();
				return t;
			// Bracketed text after '[' runs to ']' for kind 2. If input ends first, the scanner
			// rewinds and returns just '[' as kind 27, as accepted in state 50.
			case 2:
			{
				while ((ch <= '\\') || (ch >= '^' && ch <= 65535))
				{
					AddCh();
				}
				if (ch != ']')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
				}
				else
				{
					AddCh();
					t.kind = 2;
				}
				break;
			}
			case 3:
				t.kind = 2;
				break;
			// '@' must be followed by '[' and at least one character other than ']' before the
			// closing ']' (state 7, kind 3). Nothing shorter is accepted, so "@x" yields an
			// unknown token "@".
			case 4:
			{
				if (ch != '[')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
					break;
				}
				AddCh();
				value = 5;
				continue;
			}
			case 5:
			{
				if ((ch > '\\') && (ch < '^' || ch > 65535))
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
					break;
				}
				AddCh();
				value = 6;
				continue;
			}
			case 6:
			{
				while ((ch <= '\\') || (ch >= '^' && ch <= 65535))
				{
					AddCh();
				}
				if (ch != ']')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
				}
				else
				{
					AddCh();
					value = 7;
					continue;
				}
				break;
			}
			case 7:
				t.kind = 3;
				break;
			// Text between '%' signs ends at the second '%' for kind 4. Without it the scanner
			// falls back to a lone '%' (kind 36).
			case 8:
			{
				while ((ch <= '$') || (ch >= '&' && ch <= 65535))
				{
					AddCh();
				}
				if (ch != '%')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
				}
				else
				{
					AddCh();
					value = 9;
					continue;
				}
				break;
			}
			case 9:
				t.kind = 4;
				break;
			// Hex digits after "0x", with an optional 'l' suffix. "0x" with no digits is still
			// accepted as kind 5 because recEnd is set before the test.
			case 10:
				recEnd = pos;
				num = 5;
				if ((ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f'))
				{
					AddCh();
					value = 11;
					continue;
				}
				if (ch == 'l')
				{
					AddCh();
					value = 58;
					continue;
				}
				t.kind = 5;
				break;
			case 11:
				while (true)
				{
					recEnd = pos;
					num = 5;
					if ((ch < '0' || ch > '9') && (ch < 'a' || ch > 'f'))
					{
						break;
					}
					AddCh();
				}
				if (ch == 'l')
				{
					AddCh();
					value = 58;
					continue;
				}
				t.kind = 5;
				break;
			// Fraction digits after a leading '.', e.g. ".5", optionally followed by an exponent.
			case 12:
				while (true)
				{
					recEnd = pos;
					num = 6;
					if (ch < '0' || ch > '9')
					{
						break;
					}
					AddCh();
				}
				if (ch == 'e')
				{
					AddCh();
					value = 13;
					continue;
				}
				t.kind = 6;
				break;
			// An exponent after 'e' needs at least one digit, optionally signed. Otherwise the
			// token is cut back: ".5e+" rewinds to ".5" (kind 6), and "e+" is scanned again.
			case 13:
				if (ch >= '0' && ch <= '9')
				{
					AddCh();
					value = 15;
					continue;
				}
				if (ch == '+' || ch == '-')
				{
					AddCh();
					value = 14;
					continue;
				}
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			case 14:
				if (ch < '0' || ch > '9')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
				}
				else
				{
					AddCh();
					value = 15;
					continue;
				}
				break;
			case 15:
			{
				while (true)
				{
					recEnd = pos;
					num = 6;
					if (ch < '0' || ch > '9')
					{
						break;
					}
					AddCh();
				}
				t.kind = 6;
				break;
			}
			// After "digits." the number is already a kind 6 real, so "1." is accepted without
			// fraction digits.
			case 16:
				recEnd = pos;
				num = 6;
				if (ch >= '0' && ch <= '9')
				{
					AddCh();
					value = 17;
					continue;
				}
				t.kind = 6;
				break;
			case 17:
				while (true)
				{
					recEnd = pos;
					num = 6;
					if (ch < '0' || ch > '9')
					{
						break;
					}
					AddCh();
				}
				if (ch == 'e')
				{
					AddCh();
					value = 18;
					continue;
				}
				t.kind = 6;
				break;
			case 18:
				if (ch >= '0' && ch <= '9')
				{
					AddCh();
					value = 20;
					continue;
				}
				if (ch == '+' || ch == '-')
				{
					AddCh();
					value = 19;
					continue;
				}
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			case 19:
				if (ch < '0' || ch > '9')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
				}
				else
				{
					AddCh();
					value = 20;
					continue;
				}
				break;
			case 20:
			{
				while (true)
				{
					recEnd = pos;
					num = 6;
					if (ch < '0' || ch > '9')
					{
						break;
					}
					AddCh();
				}
				t.kind = 6;
				break;
			}
			// Exponent straight after integer digits. "1e" or "1e-" with no digit falls back to
			// the integer "1" (kind 5).
			case 21:
				if (ch >= '0' && ch <= '9')
				{
					AddCh();
					value = 23;
					continue;
				}
				if (ch == '+' || ch == '-')
				{
					AddCh();
					value = 22;
					continue;
				}
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			case 22:
				if (ch < '0' || ch > '9')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
				}
				else
				{
					AddCh();
					value = 23;
					continue;
				}
				break;
			case 23:
			{
				while (true)
				{
					recEnd = pos;
					num = 6;
					if (ch < '0' || ch > '9')
					{
						break;
					}
					AddCh();
				}
				t.kind = 6;
				break;
			}
			// Single-quoted string: a backslash moves to state 59 and the closing quote to state
			// 27 (kind 7). With no closing quote it rewinds to the last accepted end, or gives an
			// unknown token covering the text read.
			case 24:
				if ((ch <= '&') || (ch >= '(' && ch <= '[') || (ch >= ']' && ch <= 65535))
				{
					AddCh();
					value = 24;
					continue;
				}
				if (ch == '\'')
				{
					AddCh();
					value = 27;
					continue;
				}
				if (ch == '\\')
				{
					AddCh();
					value = 59;
					continue;
				}
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			// Double-quoted string: a backslash moves to state 26, which takes any one character,
			// so \" does not end the string.
			case 25:
				if ((ch <= '!') || (ch >= '#' && ch <= '[') || (ch >= ']' && ch <= 65535))
				{
					AddCh();
					value = 25;
					continue;
				}
				if (ch == '"')
				{
					AddCh();
					value = 27;
					continue;
				}
				if (ch == '\\')
				{
					AddCh();
					value = 26;
					continue;
				}
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			case 26:
				if (ch <= 65535)
				{
					AddCh();
					value = 25;
					continue;
				}
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			case 27:
				t.kind = 7;
				break;
			case 28:
				t.kind = 9;
				break;
			case 29:
				t.kind = 10;
				break;
			case 30:
				t.kind = 11;
				break;
			case 31:
				t.kind = 12;
				break;
			case 32:
				t.kind = 13;
				break;
			case 33:
				t.kind = 14;
				break;
			case 34:
				t.kind = 15;
				break;
			case 35:
				t.kind = 18;
				break;
			case 36:
				t.kind = 19;
				break;
			case 37:
				t.kind = 20;
				break;
			case 38:
				t.kind = 21;
				break;
			// A single '|' is not accepted on its own; only "||" yields kind 24.
			case 39:
				if (ch != '|')
				{
					if (num != noSym)
					{
						tlen = recEnd - t.pos;
						SetScannerBehindT();
					}
					t.kind = num;
					break;
				}
				AddCh();
				value = 40;
				continue;
			case 40:
				t.kind = 24;
				break;
			case 41:
				t.kind = 25;
				break;
			case 42:
				t.kind = 28;
				break;
			case 43:
				t.kind = 29;
				break;
			case 44:
				t.kind = 31;
				break;
			case 45:
				t.kind = 32;
				break;
			case 46:
				t.kind = 33;
				break;
			case 47:
				t.kind = 34;
				break;
			case 48:
				t.kind = 35;
				break;
			// Decimal integer digits, then an 'l' suffix (state 58), a '.' fraction or an 'e'
			// exponent. '0' followed by a digit also lands here, so "012" is a plain integer.
			case 49:
				while (true)
				{
					recEnd = pos;
					num = 5;
					if (ch < '0' || ch > '9')
					{
						break;
					}
					AddCh();
				}
				if (ch == 'l')
				{
					AddCh();
					value = 58;
					continue;
				}
				if (ch == '.')
				{
					AddCh();
					value = 16;
					continue;
				}
				if (ch == 'e')
				{
					AddCh();
					value = 21;
					continue;
				}
				t.kind = 5;
				break;
			// '[' alone is accepted as kind 27. Any following character other than ']' starts
			// bracketed text, so "[]" scans as '[' then ']'.
			case 50:
				recEnd = pos;
				num = 27;
				if ((ch <= '\\') || (ch >= '^' && ch <= 65535))
				{
					AddCh();
					value = 2;
					continue;
				}
				t.kind = 27;
				break;
			case 51:
				recEnd = pos;
				num = 36;
				if ((ch <= '$') || (ch >= '&' && ch <= 65535))
				{
					AddCh();
					value = 8;
					continue;
				}
				t.kind = 36;
				break;
			// Leading '0' is accepted alone as kind 5, with branches for more digits, 'l', hex
			// 'x', '.' and 'e'.
			case 52:
				recEnd = pos;
				num = 5;
				if (ch >= '0' && ch <= '9')
				{
					AddCh();
					value = 49;
					continue;
				}
				if (ch == 'l')
				{
					AddCh();
					value = 58;
					continue;
				}
				if (ch == 'x')
				{
					AddCh();
					value = 10;
					continue;
				}
				if (ch == '.')
				{
					AddCh();
					value = 16;
					continue;
				}
				if (ch == 'e')
				{
					AddCh();
					value = 21;
					continue;
				}
				t.kind = 5;
				break;
			// '.' alone is kind 30; a digit after it starts a real number.
			case 53:
				recEnd = pos;
				num = 30;
				if (ch >= '0' && ch <= '9')
				{
					AddCh();
					value = 12;
					continue;
				}
				t.kind = 30;
				break;
			// "!" is kind 8, "!=" kind 19 and "!!" kind 25. The next three states pair '<', '>'
			// and '=' with a following '=' in the same way.
			case 54:
				recEnd = pos;
				num = 8;
				if (ch == '=')
				{
					AddCh();
					value = 36;
					continue;
				}
				if (ch == '!')
				{
					AddCh();
					value = 41;
					continue;
				}
				t.kind = 8;
				break;
			case 55:
				recEnd = pos;
				num = 16;
				if (ch == '=')
				{
					AddCh();
					value = 38;
					continue;
				}
				t.kind = 16;
				break;
			case 56:
				recEnd = pos;
				num = 17;
				if (ch == '=')
				{
					AddCh();
					value = 37;
					continue;
				}
				t.kind = 17;
				break;
			case 57:
				recEnd = pos;
				num = 26;
				if (ch == '=')
				{
					AddCh();
					value = 35;
					continue;
				}
				t.kind = 26;
				break;
			case 58:
				t.kind = 5;
				break;
			// After a backslash in a single-quoted string, a quote moves to state 60, where the
			// string may end (kind 7) or continue. So 'a\'b' scans as one string, while 'a\' also
			// counts as complete.
			case 59:
				if ((ch <= '&') || (ch >= '(' && ch <= '[') || (ch >= ']' && ch <= 65535))
				{
					AddCh();
					value = 24;
					continue;
				}
				if (ch == '\'')
				{
					AddCh();
					value = 60;
					continue;
				}
				if (ch == '\\')
				{
					AddCh();
					value = 59;
					continue;
				}
				if (num != noSym)
				{
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = num;
				break;
			case 60:
			{
				recEnd = pos;
				num = 7;
				if ((ch <= '&') || (ch >= '(' && ch <= '[') || (ch >= ']' && ch <= 65535))
				{
					AddCh();
					value = 24;
					continue;
				}
				if (ch == '\'')
				{
					AddCh();
					value = 27;
					continue;
				}
				if (ch == '\\')
				{
					AddCh();
					value = 59;
					continue;
				}
				t.kind = 7;
				break;
			}
			default:
				break;
			}
			// Leaves the loop once a state sets a kind; states that move on to another state use
			// continue instead.
			break;
		}
		// After a rewind tlen holds only the accepted prefix, so the value excludes characters
		// read past it.
		t.val = ((tlen == 0) ? "" : new string(tval, 0, tlen));
		OnNextTokenCore();
		return t;
	}

	protected void SetScannerBehindT()
	{
		// Rewinds the buffer to the token start, rereads its first character and restores the
		// start line, column and character count.
		buffer.Pos = t.pos;
		NextCh();
		line = t.line;
		col = t.col;
		charPos = t.charPos;
		// Advances past the accepted prefix so ch ends on the first character after the token.
		// Line feeds inside it update line and col again.
		for (int i = 0; i < tlen; i++)
		{
			OnAddChCore();
			NextCh();
		}
	}

	private void CustomScan(ref int tstart)
	{
		if ((ScanState & 0x20000000) == 536870912 && ch == '/' && buffer.Peek() == 42)
		{
			ScanBlockCommentStart(ref tstart);
		}
	}
}
