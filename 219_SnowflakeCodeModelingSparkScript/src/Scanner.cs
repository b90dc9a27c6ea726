/*
 * Splits input text into tokens with a state machine written as one switch. NextTokenImpl looks up
 * a start state for the first character, then reads one character per step through numbered states
 * until a case sets the token kind. Static predicates over code point ranges decide which
 * characters may appear in identifiers, numbers, quoted literals, brace-quoted and hash-delimited
 * names, and whitespace runs. While scanning, the method records the position and kind of the last
 * accepting state, so a later failing character can fall back to that shorter token. The token
 * text is built once at the end, and then two notification hooks run in a fixed order.
 */
using Zenletia.Parsers.Coco;

namespace Snowflake.CodeModeling.Spark.Script.Parser
{
	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
	{
		/// <summary>
		/// Inclusive low/high code point pairs, sorted ascending and not overlapping, which is the
		/// layout InRanges depends on. A character can begin an identifier when it lies inside one
		/// pair. Digits 48–57 and ASCII uppercase 65–90 are absent, while underscore (95) and
		/// lowercase a–z (97–122) come first. This matches the other predicates here, which test
		/// only lowercase letters.
		/// </summary>
		private static readonly int[] IdentifierStartRanges =
		{
			95, 95, 97, 122, 170, 170, 181, 181, 186, 186, 192, 214, 216, 246, 248, 705, 710, 721, 736, 740, 750, 750,
			890, 893, 902, 902, 904, 906, 908, 908, 910, 929, 931, 974, 976, 1013, 1015, 1153, 1162, 1299, 1329, 1366,
			1369, 1369, 1377, 1415, 1488, 1514, 1520, 1522, 1569, 1594, 1600, 1610, 1646, 1647, 1649, 1747, 1749, 1749,
			1765, 1766, 1774, 1775, 1786, 1788, 1791, 1791, 1808, 1808, 1810, 1839, 1869, 1901, 1920, 1957, 1969, 1969,
			1994, 2026, 2036, 2037, 2042, 2042, 2308, 2361, 2365, 2365, 2384, 2384, 2392, 2401, 2427, 2431, 2437, 2444,
			2447, 2448, 2451, 2472, 2474, 2480, 2482, 2482, 2486, 2489, 2493, 2493, 2510, 2510, 2524, 2525, 2527, 2529,
			2544, 2545, 2565, 2570, 2575, 2576, 2579, 2600, 2602, 2608, 2610, 2611, 2613, 2614, 2616, 2617, 2649, 2652,
			2654, 2654, 2674, 2676, 2693, 2701, 2703, 2705, 2707, 2728, 2730, 2736, 2738, 2739, 2741, 2745, 2749, 2749,
			2768, 2768, 2784, 2785, 2821, 2828, 2831, 2832, 2835, 2856, 2858, 2864, 2866, 2867, 2869, 2873, 2877, 2877,
			2908, 2909, 2911, 2913, 2929, 2929, 2947, 2947, 2949, 2954, 2958, 2960, 2962, 2965, 2969, 2970, 2972, 2972,
			2974, 2975, 2979, 2980, 2984, 2986, 2990, 3001, 3077, 3084, 3086, 3088, 3090, 3112, 3114, 3123, 3125, 3129,
			3168, 3169, 3205, 3212, 3214, 3216, 3218, 3240, 3242, 3251, 3253, 3257, 3261, 3261, 3294, 3294, 3296, 3297,
			3333, 3340, 3342, 3344, 3346, 3368, 3370, 3385, 3424, 3425, 3461, 3478, 3482, 3505, 3507, 3515, 3517, 3517,
			3520, 3526, 3585, 3632, 3634, 3635, 3648, 3654, 3713, 3714, 3716, 3716, 3719, 3720, 3722, 3722, 3725, 3725,
			3732, 3735, 3737, 3743, 3745, 3747, 3749, 3749, 3751, 3751, 3754, 3755, 3757, 3760, 3762, 3763, 3773, 3773,
			3776, 3780, 3782, 3782, 3804, 3805, 3840, 3840, 3904, 3911, 3913, 3946, 3976, 3979, 4096, 4129, 4131, 4135,
			4137, 4138, 4176, 4181, 4256, 4293, 4304, 4346, 4348, 4348, 4352, 4441, 4447, 4514, 4520, 4601, 4608, 4680,
			4682, 4685, 4688, 4694, 4696, 4696, 4698, 4701, 4704, 4744, 4746, 4749, 4752, 4784, 4786, 4789, 4792, 4798,
			4800, 4800, 4802, 4805, 4808, 4822, 4824, 4880, 4882, 4885, 4888, 4954, 4992, 5007, 5024, 5108, 5121, 5740,
			5743, 5750, 5761, 5786, 5792, 5866, 5870, 5872, 5888, 5900, 5902, 5905, 5920, 5937, 5952, 5969, 5984, 5996,
			5998, 6000, 6016, 6067, 6103, 6103, 6108, 6108, 6176, 6263, 6272, 6312, 6400, 6428, 6480, 6509, 6512, 6516,
			6528, 6569, 6593, 6599, 6656, 6678, 6917, 6963, 6981, 6987, 7424, 7615, 7680, 7835, 7840, 7929, 7936, 7957,
			7960, 7965, 7968, 8005, 8008, 8013, 8016, 8023, 8025, 8025, 8027, 8027, 8029, 8029, 8031, 8061, 8064, 8116,
			8118, 8124, 8126, 8126, 8130, 8132, 8134, 8140, 8144, 8147, 8150, 8155, 8160, 8172, 8178, 8180, 8182, 8188,
			8305, 8305, 8319, 8319, 8336, 8340, 8450, 8450, 8455, 8455, 8458, 8467, 8469, 8469, 8473, 8477, 8484, 8484,
			8486, 8486, 8488, 8488, 8490, 8493, 8495, 8505, 8508, 8511, 8517, 8521, 8526, 8526, 8544, 8580,
			11264, 11310, 11312, 11358, 11360, 11372, 11380, 11383, 11392, 11492, 11520, 11557, 11568, 11621, 11631, 11631,
			11648, 11670, 11680, 11686, 11688, 11694, 11696, 11702, 11704, 11710, 11712, 11718, 11720, 11726, 11728, 11734,
			11736, 11742, 12293, 12295, 12321, 12329, 12337, 12341, 12344, 12348, 12353, 12438, 12445, 12447, 12449, 12538,
			12540, 12543, 12549, 12588, 12593, 12686, 12704, 12727, 12784, 12799, 13312, 19893, 19968, 40891, 40960, 42124,
			42775, 42778, 43008, 43009, 43011, 43013, 43015, 43018, 43020, 43042, 43072, 43123, 44032, 55203, 63744, 64045,
			64048, 64106, 64112, 64217, 64256, 64262, 64275, 64279, 64285, 64285, 64287, 64296, 64298, 64310, 64312, 64316,
			64318, 64318, 64320, 64321, 64323, 64324, 64326, 64433, 64467, 64829, 64848, 64911, 64914, 64967, 65008, 65019,
			65136, 65140, 65142, 65276, 65313, 65338, 65345, 65370, 65382, 65470, 65474, 65479, 65482, 65487, 65490, 65495,
			65498, 65500
		};

		private static readonly int[] IdentifierPartRanges =
		{
			48, 57, 95, 95, 97, 122, 170, 170, 181, 181, 186, 186, 192, 214, 216, 246, 248, 705, 710, 721, 736, 740,
			750, 750, 768, 879, 890, 893, 902, 902, 904, 906, 908, 908, 910, 929, 931, 974, 976, 1013, 1015, 1153,
			1155, 1158, 1162, 1299, 1329, 1366, 1369, 1369, 1377, 1415, 1425, 1469, 1471, 1471, 1473, 1474, 1476, 1477,
			1479, 1479, 1488, 1514, 1520, 1522, 1536, 1539, 1552, 1557, 1569, 1594, 1600, 1630, 1632, 1641, 1646, 1747,
			1749, 1757, 1759, 1768, 1770, 1788, 1791, 1791, 1807, 1866, 1869, 1901, 1920, 1969, 1984, 2037, 2042, 2042,
			2305, 2361, 2364, 2381, 2384, 2388, 2392, 2403, 2406, 2415, 2427, 2431, 2433, 2435, 2437, 2444, 2447, 2448,
			2451, 2472, 2474, 2480, 2482, 2482, 2486, 2489, 2492, 2500, 2503, 2504, 2507, 2510, 2519, 2519, 2524, 2525,
			2527, 2531, 2534, 2545, 2561, 2563, 2565, 2570, 2575, 2576, 2579, 2600, 2602, 2608, 2610, 2611, 2613, 2614,
			2616, 2617, 2620, 2620, 2622, 2626, 2631, 2632, 2635, 2637, 2649, 2652, 2654, 2654, 2662, 2676, 2689, 2691,
			2693, 2701, 2703, 2705, 2707, 2728, 2730, 2736, 2738, 2739, 2741, 2745, 2748, 2757, 2759, 2761, 2763, 2765,
			2768, 2768, 2784, 2787, 2790, 2799, 2817, 2819, 2821, 2828, 2831, 2832, 2835, 2856, 2858, 2864, 2866, 2867,
			2869, 2873, 2876, 2883, 2887, 2888, 2891, 2893, 2902, 2903, 2908, 2909, 2911, 2913, 2918, 2927, 2929, 2929,
			2946, 2947, 2949, 2954, 2958, 2960, 2962, 2965, 2969, 2970, 2972, 2972, 2974, 2975, 2979, 2980, 2984, 2986,
			2990, 3001, 3006, 3010, 3014, 3016, 3018, 3021, 3031, 3031, 3046, 3055, 3073, 3075, 3077, 3084, 3086, 3088,
			3090, 3112, 3114, 3123, 3125, 3129, 3134, 3140, 3142, 3144, 3146, 3149, 3157, 3158, 3168, 3169, 3174, 3183,
			3202, 3203, 3205, 3212, 3214, 3216, 3218, 3240, 3242, 3251, 3253, 3257, 3260, 3268, 3270, 3272, 3274, 3277,
			3285, 3286, 3294, 3294, 3296, 3299, 3302, 3311, 3330, 3331, 3333, 3340, 3342, 3344, 3346, 3368, 3370, 3385,
			3390, 3395, 3398, 3400, 3402, 3405, 3415, 3415, 3424, 3425, 3430, 3439, 3458, 3459, 3461, 3478, 3482, 3505,
			3507, 3515, 3517, 3517, 3520, 3526, 3530, 3530, 3535, 3540, 3542, 3542, 3544, 3551, 3570, 3571, 3585, 3642,
			3648, 3662, 3664, 3673, 3713, 3714, 3716, 3716, 3719, 3720, 3722, 3722, 3725, 3725, 3732, 3735, 3737, 3743,
			3745, 3747, 3749, 3749, 3751, 3751, 3754, 3755, 3757, 3769, 3771, 3773, 3776, 3780, 3782, 3782, 3784, 3789,
			3792, 3801, 3804, 3805, 3840, 3840, 3864, 3865, 3872, 3881, 3893, 3893, 3895, 3895, 3897, 3897, 3902, 3911,
			3913, 3946, 3953, 3972, 3974, 3979, 3984, 3991, 3993, 4028, 4038, 4038, 4096, 4129, 4131, 4135, 4137, 4138,
			4140, 4146, 4150, 4153, 4160, 4169, 4176, 4185, 4256, 4293, 4304, 4346, 4348, 4348, 4352, 4441, 4447, 4514,
			4520, 4601, 4608, 4680, 4682, 4685, 4688, 4694, 4696, 4696, 4698, 4701, 4704, 4744, 4746, 4749, 4752, 4784,
			4786, 4789, 4792, 4798, 4800, 4800, 4802, 4805, 4808, 4822, 4824, 4880, 4882, 4885, 4888, 4954, 4959, 4959,
			4992, 5007, 5024, 5108, 5121, 5740, 5743, 5750, 5761, 5786, 5792, 5866, 5870, 5872, 5888, 5900, 5902, 5908,
			5920, 5940, 5952, 5971, 5984, 5996, 5998, 6000, 6002, 6003, 6016, 6099, 6103, 6103, 6108, 6109, 6112, 6121,
			6155, 6157, 6160, 6169, 6176, 6263, 6272, 6313, 6400, 6428, 6432, 6443, 6448, 6459, 6470, 6509, 6512, 6516,
			6528, 6569, 6576, 6601, 6608, 6617, 6656, 6683, 6912, 6987, 6992, 7001, 7019, 7027, 7424, 7626, 7678, 7835,
			7840, 7929, 7936, 7957, 7960, 7965, 7968, 8005, 8008, 8013, 8016, 8023, 8025, 8025, 8027, 8027, 8029, 8029,
			8031, 8061, 8064, 8116, 8118, 8124, 8126, 8126, 8130, 8132, 8134, 8140, 8144, 8147, 8150, 8155, 8160, 8172,
			8178, 8180, 8182, 8188, 8203, 8207, 8234, 8238, 8255, 8256, 8276, 8276, 8288, 8291, 8298, 8303, 8305, 8305,
			8319, 8319, 8336, 8340, 8400, 8412, 8417, 8417, 8421, 8431, 8450, 8450, 8455, 8455, 8458, 8467, 8469, 8469,
			8473, 8477, 8484, 8484, 8486, 8486, 8488, 8488, 8490, 8493, 8495, 8505, 8508, 8511, 8517, 8521, 8526, 8526,
			8544, 8580, 11264, 11310, 11312, 11358, 11360, 11372, 11380, 11383, 11392, 11492, 11520, 11557, 11568, 11621,
			11631, 11631, 11648, 11670, 11680, 11686, 11688, 11694, 11696, 11702, 11704, 11710, 11712, 11718, 11720, 11726,
			11728, 11734, 11736, 11742, 12293, 12295, 12321, 12335, 12337, 12341, 12344, 12348, 12353, 12438, 12441, 12442,
			12445, 12447, 12449, 12538, 12540, 12543, 12549, 12588, 12593, 12686, 12704, 12727, 12784, 12799, 13312, 19893,
			19968, 40891, 40960, 42124, 42775, 42778, 43008, 43047, 43072, 43123, 44032, 55203, 63744, 64045, 64048, 64106,
			64112, 64217, 64256, 64262, 64275, 64279, 64285, 64296, 64298, 64310, 64312, 64316, 64318, 64318, 64320, 64321,
			64323, 64324, 64326, 64433, 64467, 64829, 64848, 64911, 64914, 64967, 65008, 65019, 65024, 65039, 65056, 65059,
			65075, 65076, 65101, 65103, 65136, 65140, 65142, 65276, 65296, 65305, 65313, 65338, 65343, 65343, 65345, 65370,
			65382, 65470, 65474, 65479, 65482, 65487, 65490, 65495, 65498, 65500, 65529, 65531
		};

		/// <summary>
		/// Checks whether ch lies in any pair of a sorted range table by scanning from the front.
		/// Example with IdentifierStartRanges: ch = 100 passes the pair (95,95), then meets
		/// (97,122) and returns true. ch = 96 passes (95,95) but is below 97, so it returns false
		/// at once. The table must have an even length and ascending pairs, or the early exit gives
		/// wrong answers.
		/// </summary>
		private static bool InRanges(int ch, int[] ranges)
		{
			// Each pair takes two slots, so i always points at a low bound and i + 1 at its high
			// bound.
			for (int i = 0; i < ranges.Length; i += 2)
			{
				// Because the pairs ascend, a value below this low bound cannot lie in any later
				// pair, so the scan stops here. A negative ch stops at the first pair.
				if (ch < ranges[i])
				{
					return false;
				}
				// At this point ch is at least the low bound, so being at or below the high bound
				// means it is inside this pair.
				if (ch <= ranges[i + 1])
				{
					return true;
				}
			}
			// Reached only when ch is above the last high bound, or when the table is empty.
			return false;
		}

		private static bool IsIdentifierStart(int ch)
		{
			// Used for the first character of an identifier (states 1 and 54). Later characters
			// use IsIdentifierPart.
			return InRanges(ch, IdentifierStartRanges);
		}

		private static bool IsIdentifierPart(int ch)
		{
			// Accepts a wider set than IsIdentifierStart, so digits can follow the first
			// identifier character.
			return InRanges(ch, IdentifierPartRanges);
		}

		private static bool IsDigit(int ch)
		{
			// Only the ASCII digits count here. Digits from other scripts go only through
			// IdentifierPartRanges.
			return ch >= '0' && ch <= '9';
		}

		private static bool IsHexDigit(int ch)
		{
			// Only lowercase a–f count as hex digits, so an uppercase letter ends or breaks a hex
			// run in every state that calls this.
			return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f');
		}

		private static bool IsRealSuffix(int ch)
		{
			// Any of these letters after a number's digits moves to state 79, which always yields
			// kind 5, even when the number has no point or exponent, as in 10f.
			return ch == 'd' || ch == 'f' || ch == 'm';
		}

		private static bool IsStringChar(int ch)
		{
			// Accepts every value up to 65535 except 10 and 13 (line breaks), 34 (the double
			// quote) and 92 (the backslash). States 31, 84 and 101 handle those four separately,
			// which is why a double-quoted literal cannot cross a line break unescaped.
			return ch <= 9 || (ch >= 11 && ch <= 12) || (ch >= 14 && ch <= 33) || (ch >= 35 && ch <= 91) || (ch >= 93 && ch <= 65535);
		}

		private static bool IsCharLiteralChar(int ch)
		{
			// Excludes only 39 (the apostrophe) and 92 (the backslash), so unlike IsStringChar it
			// lets line breaks and the double quote appear inside an apostrophe-quoted literal.
			return ch <= 38 || (ch >= 40 && ch <= 91) || (ch >= 93 && ch <= 65535);
		}

		private static bool IsBlockChar(int ch)
		{
			// Removes the braces from the string characters, so in state 5 a '}' closes the
			// brace-quoted token instead of being read as body text.
			return IsStringChar(ch) && ch != '{' && ch != '}';
		}

		private static bool IsHashBlockChar(int ch)
		{
			// Also removes '#', so inside a hash-delimited token each '#' is routed to the closing
			// states 67, 70, 98 or 99.
			return IsBlockChar(ch) && ch != '#';
		}

		private static bool IsEscapeChar(int ch)
		{
			// These are the characters allowed after a backslash in brace-quoted and
			// hash-delimited bodies (states 64 and 68). 'x' and 'u' are tested separately there
			// because they must be followed by hex digits.
			return ch == '"' || ch == '\'' || ch == '0' || ch == '\\' || ch == 'a' || ch == 'b' || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't' || ch == 'v';
		}

		private static bool IsWhitespace(int ch)
		{
			// Neither 10 nor 13 is listed, so the whitespace run in state 52 stops at a line break
			// and leaves it for the next token.
			return ch == 9 || (ch >= 11 && ch <= 12) || ch == 32 || ch == 160 || ch == 5760 || (ch >= 8192 && ch <= 8202) || ch == 8239 || ch == 8287 || ch == 12288 || ch == 65279;
		}

		/// <summary>
		/// Consumes the current character through AddCh and returns the given state. This lets a
		/// case both accept a character and move on in one assignment, such as state =
		/// this.Accept(2).
		/// </summary>
		private int Accept(int next)
		{
			this.AddCh();
			return next;
		}

		/// <summary>
		/// Consumes the character only if it is a hex digit and returns next. Otherwise it consumes
		/// nothing and returns 0, which NextTokenImpl treats as NoMatch, so the fallback to the
		/// last accepting state follows.
		/// </summary>
		private int AcceptHexDigit(int next)
		{
			if (!IsHexDigit(this.ch))
			{
				return 0;
			}
			this.AddCh();
			return next;
		}

		/// <summary>
		/// Scans one token starting at the current character and returns the base scanner's token
		/// object t with kind and val set. recEnd comes from the caller and is overwritten by every
		/// accepting state. q holds the kind of the last accepting state, so the NoMatch case can
		/// return the longest valid prefix instead of failing outright.
		/// </summary>
		protected virtual Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
		{
			// State 0 is the failure state. Both the start lookup (when the character has no
			// entry) and AcceptHexDigit produce it.
			const int NoMatch = 0;
			// The loop ends only when state becomes Done. Every case either advances state, keeps
			// it for a looping character, or sets t.kind and then Done.
			const int Done = -2;
			// Counts characters read tentatively past a number's integer part after a '.', so
			// state 12 can remove them again. It is reset to 0 whenever those characters turn out
			// to belong to the number.
			int c = 0;
			// Starts as noSym, meaning nothing accepted yet. Each accepting state overwrites it
			// with its own kind.
			int q = this.noSym;
			int state;
			// If the current character has no start entry, state keeps its default of 0, and the
			// first loop pass goes to NoMatch with q still noSym.
			this.start.TryGetValue(this.ch, out state);
			// The first character is always consumed before the loop, so even a failed scan yields
			// a token at least one character long.
			this.AddCh();
			while (state != Done)
			{
				switch (state)
				{
				// The start table maps some character to -1; that case produces a kind 0 token
				// with no further reading.
				case -1:
					this.t.kind = 0;
					state = Done;
					break;
				// Falls back to the last accepting state. Example: for 1e+ followed by a space,
				// state 53 accepted after the 1, then 27 and 28 read e and +, and the space fails.
				// tlen is cut to recEnd - t.pos (1) and SetScannerBehindT is called, giving a kind
				// 4 token for 1. If nothing was accepted, q is noSym and the consumed text is
				// kept.
				case NoMatch:
					if (q != this.noSym)
					{
						this.tlen = recEnd - this.t.pos;
						// Called after tlen is shortened, so the scanner state matches the trimmed
						// token end.
						this.SetScannerBehindT();
					}
					this.t.kind = q;
					state = Done;
					break;
				// Requires an identifier start or a backslash, so this state accepts nothing on
				// its own. A lone leading character followed by neither fails.
				case 1:
					if (IsIdentifierStart(this.ch))
						state = this.Accept(2);
					else if (this.ch == '\\')
						state = this.Accept(4);
					else
						state = NoMatch;
					break;
				case 2:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch))
						this.AddCh();
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				// After a backslash inside an identifier only 'u' is allowed. States 62, 94, 102
				// and 106 then require four hex digits before state 110 accepts again.
				case 3:
					state = this.ch == 'u' ? this.Accept(62) : NoMatch;
					break;
				// Same as state 3, but the escape starts the identifier. States 63, 95, 103 and
				// 107 require four hex digits before 111 accepts.
				case 4:
					state = this.ch == 'u' ? this.Accept(63) : NoMatch;
					break;
				// Body of a brace-quoted token. The closing '}' leads to state 8, and a backslash
				// starts an escape in state 64. A line break, quote or '{' here fails, because
				// IsBlockChar excludes them.
				case 5:
					if (IsBlockChar(this.ch))
						this.AddCh();
					else if (this.ch == '}')
						state = this.Accept(8);
					else if (this.ch == '\\')
						state = this.Accept(64);
					else
						state = NoMatch;
					break;
				// After \x at least one hex digit is mandatory. More hex digits are taken by
				// states 7, 65 and 66.
				case 6:
					state = this.AcceptHexDigit(7);
					break;
				// The non-hex branch is tested first, so a hex digit always goes to 65 and
				// continues the \x run rather than counting as plain body text.
				case 7:
					if (IsBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(5);
					else if (IsHexDigit(this.ch))
						state = this.Accept(65);
					else if (this.ch == '}')
						state = this.Accept(8);
					else if (this.ch == '\\')
						state = this.Accept(64);
					else
						state = NoMatch;
					break;
				// Reached only by consuming '}', so the token already includes the closing brace.
				case 8:
					this.t.kind = 2;
					state = Done;
					break;
				// Body of a hash-delimited token. It mirrors state 5, with '#' in place of '}' and
				// state 68 as the escape state.
				case 9:
					if (IsHashBlockChar(this.ch))
						this.AddCh();
					else if (this.ch == '#')
						state = this.Accept(67);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				// After \x in a hash-delimited body at least one hex digit is required.
				case 10:
					state = this.AcceptHexDigit(11);
					break;
				// The non-hex branch is tested first, as in state 7. A '#' right after the hex
				// digits goes to the accepting state 70.
				case 11:
					if (IsHashBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(9);
					else if (IsHexDigit(this.ch))
						state = this.Accept(69);
					else if (this.ch == '#')
						state = this.Accept(70);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				// Reached from state 90 when a non-digit followed a '.'. Example: for 7.x; the '.'
				// and x raise c to 2, and at ';' tlen drops by 2, so the token becomes 7 with kind
				// 4 and scanning resumes at the '.'.
				case 12:
					recEnd = this.pos;
					q = 4;
					if (this.ch == 'u')
					{
						c = 0;
						state = this.Accept(72);
					}
					else if (this.ch == 'l')
					{
						c = 0;
						state = this.Accept(73);
					}
					else
					{
						// Removes the c characters read after the integer part from the token text
						// before the scanner is repositioned.
						this.tlen -= c;
						this.SetScannerBehindT();
						this.t.kind = 4;
						state = Done;
					}
					break;
				// After the x prefix, underscores may repeat but at least one hex digit is needed.
				// State 76 then accepts.
				case 13:
					if (IsHexDigit(this.ch))
						state = this.Accept(76);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// Binary digits after the b prefix: only 0 and 1, with underscores allowed before
				// them.
				case 14:
					if (this.ch >= '0' && this.ch <= '1')
						state = this.Accept(77);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// Fraction digits that began with a '.'. It accepts kind 5 at once and allows a
				// suffix, an exponent, or underscores that must be followed by a digit (state 20).
				case 15:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						state = this.Accept(78);
					else if (this.ch == '_')
						state = this.Accept(20);
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else if (this.ch == 'e')
						state = this.Accept(16);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				// Exponent of a number that started with '.'. A sign is optional, but a digit is
				// required, through states 17 and 18.
				case 16:
					if (IsDigit(this.ch))
						state = this.Accept(18);
					else if (this.ch == '+' || this.ch == '-')
						state = this.Accept(17);
					else
						state = NoMatch;
					break;
				case 17:
					state = IsDigit(this.ch) ? this.Accept(18) : NoMatch;
					break;
				// Exponent digits. This is accepting, so 1.5e3 ends here as kind 5; underscores go
				// to 19, which needs another digit.
				case 18:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						state = this.Accept(80);
					else if (this.ch == '_')
						state = this.Accept(19);
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				// An underscore cannot end a number: state 19 accepts nothing and loops only on
				// further underscores.
				case 19:
					if (IsDigit(this.ch))
						state = this.Accept(80);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// Same rule as state 19 for the fraction digits of a number that started with '.'.
				case 20:
					if (IsDigit(this.ch))
						state = this.Accept(78);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// Fraction digits after an integer part and a '.' (from state 90). It has the same
				// layout as state 15, using states 81, 26 and 22.
				case 21:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						state = this.Accept(81);
					else if (this.ch == '_')
						state = this.Accept(26);
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else if (this.ch == 'e')
						state = this.Accept(22);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				// Exponent after a fraction that had an integer part. As in state 16, a digit is
				// mandatory after an optional sign.
				case 22:
					if (IsDigit(this.ch))
						state = this.Accept(24);
					else if (this.ch == '+' || this.ch == '-')
						state = this.Accept(23);
					else
						state = NoMatch;
					break;
				case 23:
					state = IsDigit(this.ch) ? this.Accept(24) : NoMatch;
					break;
				case 24:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						state = this.Accept(82);
					else if (this.ch == '_')
						state = this.Accept(25);
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				case 25:
					if (IsDigit(this.ch))
						state = this.Accept(82);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				case 26:
					if (IsDigit(this.ch))
						state = this.Accept(81);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// Exponent right after integer digits (1e5). The number becomes kind 5 once state
				// 29 accepts.
				case 27:
					if (IsDigit(this.ch))
						state = this.Accept(29);
					else if (this.ch == '+' || this.ch == '-')
						state = this.Accept(28);
					else
						state = NoMatch;
					break;
				case 28:
					state = IsDigit(this.ch) ? this.Accept(29) : NoMatch;
					break;
				case 29:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						state = this.Accept(83);
					else if (this.ch == '_')
						state = this.Accept(30);
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				case 30:
					if (IsDigit(this.ch))
						state = this.Accept(83);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// Body of a double-quoted literal. A backslash may precede any string character,
				// the quote, or another backslash (state 84).
				case 31:
					if (IsStringChar(this.ch))
						this.AddCh();
					else if (this.ch == '"')
						state = this.Accept(33);
					else if (this.ch == '\\')
						state = this.Accept(84);
					else
						state = NoMatch;
					break;
				// Body of an apostrophe-quoted literal. It has no recEnd, so an unterminated
				// literal falls back to the last accepting state or fails.
				case 32:
					if (IsCharLiteralChar(this.ch))
						this.AddCh();
					else if (this.ch == '\'')
						state = this.Accept(85);
					else if (this.ch == '\\')
						state = this.Accept(86);
					else
						state = NoMatch;
					break;
				// Reached only by consuming the closing quote, so kind 6 includes both quotes.
				case 33:
					this.t.kind = 6;
					state = Done;
					break;
				// States 34 and 35 both come after a closing quote followed by x. Only a following
				// b completes the kind 7 token; anything else fails back to the kind 6 accepted
				// before the x.
				case 34:
				case 35:
					state = this.ch == 'b' ? this.Accept(87) : NoMatch;
					break;
				case 36:
					this.t.kind = 8;
					state = Done;
					break;
				// LineFeed and CarriageReturn are base scanner constants used as token kinds here;
				// states 37 and 39 are reached from 59 and 60.
				case 37:
					this.t.kind = LineFeed;
					state = Done;
					break;
				case 38:
					this.t.kind = 12;
					state = Done;
					break;
				case 39:
					this.t.kind = CarriageReturn;
					state = Done;
					break;
				case 40:
					this.t.kind = 14;
					state = Done;
					break;
				// A first '|' alone has no accepting state, so only the pair || yields kind 16.
				case 41:
					state = this.ch == '|' ? this.Accept(42) : NoMatch;
					break;
				case 42:
					this.t.kind = 16;
					state = Done;
					break;
				case 43:
					this.t.kind = 18;
					state = Done;
					break;
				case 44:
					this.t.kind = 20;
					state = Done;
					break;
				case 45:
					this.t.kind = 21;
					state = Done;
					break;
				case 46:
					this.t.kind = 22;
					state = Done;
					break;
				case 47:
					this.t.kind = 23;
					state = Done;
					break;
				case 48:
					this.t.kind = 24;
					state = Done;
					break;
				case 49:
					this.t.kind = 25;
					state = Done;
					break;
				case 50:
					this.t.kind = 26;
					state = Done;
					break;
				// Reached from state 61 after two '-'. It consumes everything up to, but not
				// including, a line break (10 or 13), and is accepted at each step as kind 28.
				case 51:
					recEnd = this.pos;
					q = 28;
					if (this.ch <= 9 || (this.ch >= 11 && this.ch <= 12) || (this.ch >= 14 && this.ch <= 65535))
						this.AddCh();
					else
					{
						this.t.kind = 28;
						state = Done;
					}
					break;
				// Consumes a run of IsWhitespace characters as one kind 29 token. Line breaks are
				// excluded, so they end the run.
				case 52:
					recEnd = this.pos;
					q = 29;
					if (IsWhitespace(this.ch))
						this.AddCh();
					else
					{
						this.t.kind = 29;
						state = Done;
					}
					break;
				// Integer digits that may go on to a fraction, exponent, u/l suffix or real
				// suffix. A '.' increments c, because the characters read after it may be removed
				// again in state 12.
				case 53:
					recEnd = this.pos;
					q = 4;
					if (IsDigit(this.ch))
						state = this.Accept(88);
					else if (this.ch == '_')
						state = this.Accept(89);
					else if (this.ch == 'u')
						state = this.Accept(74);
					else if (this.ch == 'l')
						state = this.Accept(75);
					else if (this.ch == '.')
					{
						c++;
						state = this.Accept(90);
					}
					else if (this.ch == 'e')
						state = this.Accept(27);
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else
					{
						this.t.kind = 4;
						state = Done;
					}
					break;
				// Like state 1, but it also allows '{', which enters the brace-quoted body of
				// state 5.
				case 54:
					if (IsIdentifierStart(this.ch))
						state = this.Accept(2);
					else if (this.ch == '\\')
						state = this.Accept(4);
					else if (this.ch == '{')
						state = this.Accept(5);
					else
						state = NoMatch;
					break;
				// State 53 plus the x and b prefixes. The prefixes are checked before
				// IsRealSuffix, so here they always mean hex or binary.
				case 55:
					recEnd = this.pos;
					q = 4;
					if (IsDigit(this.ch))
						state = this.Accept(88);
					else if (this.ch == '_')
						state = this.Accept(89);
					else if (this.ch == 'u')
						state = this.Accept(74);
					else if (this.ch == 'l')
						state = this.Accept(75);
					else if (this.ch == '.')
					{
						c++;
						state = this.Accept(90);
					}
					else if (this.ch == 'x')
						state = this.Accept(13);
					else if (this.ch == 'b')
						state = this.Accept(14);
					else if (this.ch == 'e')
						state = this.Accept(27);
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else
					{
						this.t.kind = 4;
						state = Done;
					}
					break;
				// Accepts kind 15 on its own. A following digit turns the token into a number with
				// a fraction (state 15).
				case 56:
					recEnd = this.pos;
					q = 15;
					if (IsDigit(this.ch))
						state = this.Accept(15);
					else
					{
						this.t.kind = 15;
						state = Done;
					}
					break;
				// Quoted text whose body has so far been only hex digits. A non-hex character
				// drops to the general string body (31). A closing quote goes to 91, where the x
				// then b suffix is still possible.
				case 57:
					if (IsStringChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(31);
					else if (IsHexDigit(this.ch))
						this.AddCh();
					else if (this.ch == '"')
						state = this.Accept(91);
					else if (this.ch == '\\')
						state = this.Accept(84);
					else
						state = NoMatch;
					break;
				// Accepts kind 19 immediately. Further characters make it an apostrophe-quoted
				// literal; hex digits go to 92, which keeps the x then b suffix open.
				case 58:
					recEnd = this.pos;
					q = 19;
					if (IsCharLiteralChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(32);
					else if (IsHexDigit(this.ch))
						state = this.Accept(92);
					else if (this.ch == '\'')
						state = this.Accept(93);
					else if (this.ch == '\\')
						state = this.Accept(86);
					else
					{
						this.t.kind = 19;
						state = Done;
					}
					break;
				// Single character kind 9, or kind LineFeed when '=' follows.
				case 59:
					recEnd = this.pos;
					q = 9;
					if (this.ch == '=')
						state = this.Accept(37);
					else
					{
						this.t.kind = 9;
						state = Done;
					}
					break;
				// Kind 11 alone, kind 12 with a following '=', or kind CarriageReturn with a
				// following '>'.
				case 60:
					recEnd = this.pos;
					q = 11;
					if (this.ch == '=')
						state = this.Accept(38);
					else if (this.ch == '>')
						state = this.Accept(39);
					else
					{
						this.t.kind = 11;
						state = Done;
					}
					break;
				// A single '-' is kind 17. A second '-' switches to the rest-of-line token in
				// state 51.
				case 61:
					recEnd = this.pos;
					q = 17;
					if (this.ch == '-')
						state = this.Accept(51);
					else
					{
						this.t.kind = 17;
						state = Done;
					}
					break;
				// Part of the fixed chain 62 → 94 → 102 → 106 → 110, each step consuming exactly
				// one hex digit through AcceptHexDigit.
				case 62:
					state = this.AcceptHexDigit(94);
					break;
				case 63:
					state = this.AcceptHexDigit(95);
					break;
				case 64:
					if (IsEscapeChar(this.ch))
						state = this.Accept(5);
					else if (this.ch == 'x')
						state = this.Accept(6);
					else if (this.ch == 'u')
						state = this.Accept(96);
					else
						state = NoMatch;
					break;
				// Second hex digit of a \x escape. A third digit goes to 66, after which hex
				// digits are ordinary body text.
				case 65:
					if (IsHexDigit(this.ch))
						state = this.Accept(66);
					else if (IsBlockChar(this.ch))
						state = this.Accept(5);
					else if (this.ch == '}')
						state = this.Accept(8);
					else if (this.ch == '\\')
						state = this.Accept(64);
					else
						state = NoMatch;
					break;
				case 66:
				case 126:
					if (IsBlockChar(this.ch))
						state = this.Accept(5);
					else if (this.ch == '}')
						state = this.Accept(8);
					else if (this.ch == '\\')
						state = this.Accept(64);
					else
						state = NoMatch;
					break;
				// Accepting state after a '#'. Further '#' characters loop here, and body
				// characters reopen the body in state 9. By longest match, the token ends only at
				// a character that fits none of these.
				case 67:
					recEnd = this.pos;
					q = 3;
					if (IsHashBlockChar(this.ch))
						state = this.Accept(9);
					else if (this.ch == '#')
						this.AddCh();
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
					{
						this.t.kind = 3;
						state = Done;
					}
					break;
				case 68:
					if (IsEscapeChar(this.ch))
						state = this.Accept(9);
					else if (this.ch == 'x')
						state = this.Accept(10);
					else if (this.ch == 'u')
						state = this.Accept(97);
					else
						state = NoMatch;
					break;
				case 69:
					if (IsHexDigit(this.ch))
						state = this.Accept(71);
					else if (IsHashBlockChar(this.ch))
						state = this.Accept(9);
					else if (this.ch == '#')
						state = this.Accept(98);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				// Accepting states reached by a '#' right after one to three \x hex digits. They
				// behave like state 67, except that another '#' moves to 67 instead of looping.
				case 70:
				case 98:
				case 99:
					recEnd = this.pos;
					q = 3;
					if (IsHashBlockChar(this.ch))
						state = this.Accept(9);
					else if (this.ch == '#')
						state = this.Accept(67);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
					{
						this.t.kind = 3;
						state = Done;
					}
					break;
				case 71:
					if (IsHashBlockChar(this.ch))
						state = this.Accept(9);
					else if (this.ch == '#')
						state = this.Accept(99);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				// After u (72) or l (74), a matching l completes the two-letter suffix in state
				// 100. The number is already accepted as kind 4 without it.
				case 72:
				case 74:
					recEnd = this.pos;
					q = 4;
					if (this.ch == 'l')
						state = this.Accept(100);
					else
					{
						this.t.kind = 4;
						state = Done;
					}
					break;
				// Mirror of 72 and 74: after l, a u completes the suffix.
				case 73:
				case 75:
					recEnd = this.pos;
					q = 4;
					if (this.ch == 'u')
						state = this.Accept(100);
					else
					{
						this.t.kind = 4;
						state = Done;
					}
					break;
				// Hex digits after the x prefix. c is zeroed on every step, so the trim in the
				// final branch removes nothing on this path and the digits stay in the token.
				case 76:
					recEnd = this.pos;
					q = 4;
					if (IsHexDigit(this.ch))
					{
						c = 0;
						this.AddCh();
					}
					else if (this.ch == 'u')
					{
						c = 0;
						state = this.Accept(72);
					}
					else if (this.ch == 'l')
					{
						c = 0;
						state = this.Accept(73);
					}
					else if (this.ch == '_')
					{
						c = 0;
						state = this.Accept(13);
					}
					else
					{
						this.tlen -= c;
						this.SetScannerBehindT();
						this.t.kind = 4;
						state = Done;
					}
					break;
				// Binary digits after the b prefix. It has the same structure as state 76, with 0
				// and 1 as the only digits.
				case 77:
					recEnd = this.pos;
					q = 4;
					if (this.ch >= '0' && this.ch <= '1')
					{
						c = 0;
						this.AddCh();
					}
					else if (this.ch == 'u')
					{
						c = 0;
						state = this.Accept(72);
					}
					else if (this.ch == 'l')
					{
						c = 0;
						state = this.Accept(73);
					}
					else if (this.ch == '_')
					{
						c = 0;
						state = this.Accept(14);
					}
					else
					{
						this.tlen -= c;
						this.SetScannerBehindT();
						this.t.kind = 4;
						state = Done;
					}
					break;
				// Fraction digits that started with '.'. Digits loop here, while underscores go to
				// 20, which needs another digit.
				case 78:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						this.AddCh();
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else if (this.ch == 'e')
						state = this.Accept(16);
					else if (this.ch == '_')
						state = this.Accept(20);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				// Reached after a real suffix letter has been consumed. Nothing can follow it
				// inside the same token.
				case 79:
					this.t.kind = 5;
					state = Done;
					break;
				case 80:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						this.AddCh();
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else if (this.ch == '_')
						state = this.Accept(19);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				case 81:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						this.AddCh();
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else if (this.ch == 'e')
						state = this.Accept(22);
					else if (this.ch == '_')
						state = this.Accept(26);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				case 82:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						this.AddCh();
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else if (this.ch == '_')
						state = this.Accept(25);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				case 83:
					recEnd = this.pos;
					q = 5;
					if (IsDigit(this.ch))
						this.AddCh();
					else if (IsRealSuffix(this.ch))
						state = this.Accept(79);
					else if (this.ch == '_')
						state = this.Accept(30);
					else
					{
						this.t.kind = 5;
						state = Done;
					}
					break;
				// After a backslash in a double-quoted literal, a backslash loops here, so each
				// backslash is consumed in turn. A quote goes to 101 instead of ending the
				// literal.
				case 84:
					if (IsStringChar(this.ch))
						state = this.Accept(31);
					else if (this.ch == '"')
						state = this.Accept(101);
					else if (this.ch == '\\')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// After a closing apostrophe, a second apostrophe returns to the body. So in
				// 'it''s' the doubled quote stays inside one kind 6 token.
				case 85:
					recEnd = this.pos;
					q = 6;
					if (this.ch == '\'')
						state = this.Accept(32);
					else
					{
						this.t.kind = 6;
						state = Done;
					}
					break;
				// After a backslash in an apostrophe-quoted literal, the apostrophe goes to 85,
				// which can end the literal right there.
				case 86:
					if (IsCharLiteralChar(this.ch))
						state = this.Accept(32);
					else if (this.ch == '\'')
						state = this.Accept(85);
					else if (this.ch == '\\')
						this.AddCh();
					else
						state = NoMatch;
					break;
				case 87:
					this.t.kind = 7;
					state = Done;
					break;
				// Integer digits after the first. The '.' branch increments c instead of resetting
				// it, because that '.' may belong to a later token (see states 90 and 12).
				case 88:
					recEnd = this.pos;
					q = 4;
					if (IsDigit(this.ch))
					{
						c = 0;
						this.AddCh();
					}
					else if (this.ch == 'u')
					{
						c = 0;
						state = this.Accept(72);
					}
					else if (this.ch == 'l')
					{
						c = 0;
						state = this.Accept(73);
					}
					else if (this.ch == '_')
					{
						c = 0;
						state = this.Accept(89);
					}
					else if (this.ch == '.')
					{
						c++;
						state = this.Accept(90);
					}
					else if (this.ch == 'e')
					{
						c = 0;
						state = this.Accept(27);
					}
					else if (IsRealSuffix(this.ch))
					{
						c = 0;
						state = this.Accept(79);
					}
					else
					{
						this.t.kind = 4;
						state = Done;
					}
					break;
				// An underscore between integer digits must be followed by a digit. A trailing
				// underscore makes the scan fall back to the digits before it.
				case 89:
					if (IsDigit(this.ch))
						state = this.Accept(88);
					else if (this.ch == '_')
						this.AddCh();
					else
						state = NoMatch;
					break;
				// After integer digits and a '.', a digit (7.5) commits to a real number and
				// clears c. Any other character is counted in c and handed to state 12, which
				// removes the '.' and that character from the token.
				case 90:
					if (this.ch <= 47 || (this.ch >= 58 && this.ch <= 65535))
					{
						c++;
						state = this.Accept(12);
					}
					else if (IsDigit(this.ch))
					{
						c = 0;
						state = this.Accept(21);
					}
					else
						state = NoMatch;
					break;
				// A quoted literal of hex digits, now closed. It is kind 6 unless x and then b
				// follow.
				case 91:
					recEnd = this.pos;
					q = 6;
					if (this.ch == 'x')
						state = this.Accept(34);
					else
					{
						this.t.kind = 6;
						state = Done;
					}
					break;
				case 92:
					if (IsCharLiteralChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(32);
					else if (IsHexDigit(this.ch))
						this.AddCh();
					else if (this.ch == '\'')
						state = this.Accept(93);
					else if (this.ch == '\\')
						state = this.Accept(86);
					else
						state = NoMatch;
					break;
				// The apostrophe form of state 91. A further apostrophe continues the literal, and
				// x then b leads to kind 7.
				case 93:
					recEnd = this.pos;
					q = 6;
					if (this.ch == '\'')
						state = this.Accept(32);
					else if (this.ch == 'x')
						state = this.Accept(35);
					else
					{
						this.t.kind = 6;
						state = Done;
					}
					break;
				case 94:
					state = this.AcceptHexDigit(102);
					break;
				case 95:
					state = this.AcceptHexDigit(103);
					break;
				case 96:
					state = this.AcceptHexDigit(104);
					break;
				case 97:
					state = this.AcceptHexDigit(105);
					break;
				// Two-letter integer suffix complete (ul or lu). The token ends here.
				case 100:
					this.t.kind = 4;
					state = Done;
					break;
				// Accepting state after a backslash and a quote. If the next character fits none
				// of the branches, the token ends here as kind 6, with the escaped quote as its
				// last character.
				case 101:
					recEnd = this.pos;
					q = 6;
					if (IsStringChar(this.ch))
						state = this.Accept(31);
					else if (this.ch == '"')
						state = this.Accept(33);
					else if (this.ch == '\\')
						state = this.Accept(84);
					else
					{
						this.t.kind = 6;
						state = Done;
					}
					break;
				case 102:
					state = this.AcceptHexDigit(106);
					break;
				case 103:
					state = this.AcceptHexDigit(107);
					break;
				case 104:
					state = this.AcceptHexDigit(108);
					break;
				case 105:
					state = this.AcceptHexDigit(109);
					break;
				case 106:
					state = this.AcceptHexDigit(110);
					break;
				case 107:
					state = this.AcceptHexDigit(111);
					break;
				case 108:
					state = this.AcceptHexDigit(112);
					break;
				case 109:
					state = this.AcceptHexDigit(113);
					break;
				case 110:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(2);
					else if (IsHexDigit(this.ch))
						state = this.Accept(114);
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				case 111:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(2);
					else if (IsHexDigit(this.ch))
						state = this.Accept(115);
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				case 112:
					state = this.AcceptHexDigit(116);
					break;
				case 113:
					state = this.AcceptHexDigit(117);
					break;
				case 114:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(2);
					else if (IsHexDigit(this.ch))
						state = this.Accept(118);
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				case 115:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(2);
					else if (IsHexDigit(this.ch))
						state = this.Accept(119);
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				case 116:
					if (IsBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(5);
					else if (IsHexDigit(this.ch))
						state = this.Accept(120);
					else if (this.ch == '}')
						state = this.Accept(8);
					else if (this.ch == '\\')
						state = this.Accept(64);
					else
						state = NoMatch;
					break;
				case 117:
					if (IsHashBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(9);
					else if (IsHexDigit(this.ch))
						state = this.Accept(121);
					else if (this.ch == '#')
						state = this.Accept(67);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				case 118:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(2);
					else if (IsHexDigit(this.ch))
						state = this.Accept(122);
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				case 119:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(2);
					else if (IsHexDigit(this.ch))
						state = this.Accept(123);
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				case 120:
					if (IsBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(5);
					else if (IsHexDigit(this.ch))
						state = this.Accept(124);
					else if (this.ch == '}')
						state = this.Accept(8);
					else if (this.ch == '\\')
						state = this.Accept(64);
					else
						state = NoMatch;
					break;
				case 121:
					if (IsHashBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(9);
					else if (IsHexDigit(this.ch))
						state = this.Accept(125);
					else if (this.ch == '#')
						state = this.Accept(67);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				// After seven hex digits, further hex digits are accepted only as ordinary
				// identifier part characters through state 2.
				case 122:
				case 123:
					recEnd = this.pos;
					q = 1;
					if (IsIdentifierPart(this.ch))
						state = this.Accept(2);
					else if (this.ch == '\\')
						state = this.Accept(3);
					else
					{
						this.t.kind = 1;
						state = Done;
					}
					break;
				case 124:
					if (IsBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(5);
					else if (IsHexDigit(this.ch))
						state = this.Accept(126);
					else if (this.ch == '}')
						state = this.Accept(8);
					else if (this.ch == '\\')
						state = this.Accept(64);
					else
						state = NoMatch;
					break;
				case 125:
					if (IsHashBlockChar(this.ch) && !IsHexDigit(this.ch))
						state = this.Accept(9);
					else if (IsHexDigit(this.ch))
						state = this.Accept(127);
					else if (this.ch == '#')
						state = this.Accept(67);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				case 127:
					if (IsHashBlockChar(this.ch))
						state = this.Accept(9);
					else if (this.ch == '#')
						state = this.Accept(67);
					else if (this.ch == '\\')
						state = this.Accept(68);
					else
						state = NoMatch;
					break;
				// Any state number without a case stops the loop without setting t.kind in this
				// method.
				default:
					state = Done;
					break;
				}
			}
			// The text is built only once the state loop has finished, so any trimming of tlen
			// above is already applied. tval holds the consumed characters, and a zero length
			// gives an empty string.
			this.t.val = (this.tlen == 0) ? "" : new string(this.tval, 0, this.tlen);
			// The base hook runs first, then this class's OnNextToken, and both see the finished
			// kind and val.
			base.OnNextTokenCore();
			this.OnNextToken();
			return this.t;
		}
	}
}
