/*
 * Builds the scanner's character table: each character code is mapped to the number of the state
 * in which a token starting with that character is scanned. The same constructor sets the symbol
 * numbers maxT, noSym and UnknownToken. Letter ranges from many scripts go in first, then
 * combining marks and non-ASCII digits, then ASCII digits, space characters, and finally single
 * punctuation characters and a few lowercase letters, each with its own value. Because every write
 * uses the dictionary indexer, a later write to the same key replaces an earlier one, so the order
 * of the blocks matters. A code point that never gets a key has no start state in this table.
 */
using System.Collections.Generic;
using System.Diagnostics.SymbolStore;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Script.Parser {
public partial class Scanner: Zenletia.Common.Tools.Parser.Scanner {

    /// <summary>
    /// C# runs a static constructor once, before the first instance is created or any static member
    /// is used, so the table is complete before any scanning starts. Since everything set here is
    /// static, every Scanner instance reads the same symbol numbers and the same dictionary, and a
    /// later change to them would affect all instances.
    /// </summary>
    static Scanner() {
        // maxT and noSym get the same value, 363; editing only one of these two lines would make
        // them differ.
        maxT = 363;
        noSym = 363;
        // This copies noSym, so it must come after noSym is set; if the two lines were swapped,
        // UnknownToken would get whatever noSym held before rather than 363.
        UnknownToken = noSym;
        // 128 is only the starting capacity, and the dictionary grows as the loops add keys, which
        // run into the tens of thousands. The range 19968–40891 alone adds 40891 − 19968 + 1 =
        // 20,924 keys. Assigning through the indexer inserts a missing key or overwrites an
        // existing one, so a repeated key never throws and the last write wins.
        start = new Dictionary<int, int>(128);
		// Lowercase ASCII 'a' to 'k' (97–107) get state 67. The lowercase ranges skip 'l' (108),
		// 'o' (111), 's' (115) and 't' (116), which receive their own states near the end.
		// Uppercase ASCII 'A'–'Z' (65–90) get no key anywhere in the table. Example: 'x' is 120,
		// which lies in 117–122, so start[120] = 67.
		for (int i = 97; i <= 107; ++i) start[i] = 67;
		for (int i = 109; i <= 110; ++i) start[i] = 67;
		for (int i = 112; i <= 114; ++i) start[i] = 67;
		for (int i = 117; i <= 122; ++i) start[i] = 67;
		// A one-element range has the same effect as start[170] = 67. The keys 170, 181 and 186
		// are single Latin-1 letters (ª, µ, º) that stand apart from the letter ranges.
		for (int i = 170; i <= 170; ++i) start[i] = 67;
		for (int i = 181; i <= 181; ++i) start[i] = 67;
		for (int i = 186; i <= 186; ++i) start[i] = 67;
		// The ranges 192–214 and 216–246 leave out 215 (×) and 247 (÷), which are not letters, so
		// those two codes get no key.
		for (int i = 192; i <= 214; ++i) start[i] = 67;
		for (int i = 216; i <= 246; ++i) start[i] = 67;
		// Keys above 255 show that the table is indexed by 16-bit character code and not by byte.
		// This range runs on through the Latin Extended letters.
		for (int i = 248; i <= 705; ++i) start[i] = 67;
		for (int i = 710; i <= 721; ++i) start[i] = 67;
		for (int i = 736; i <= 740; ++i) start[i] = 67;
		for (int i = 750; i <= 750; ++i) start[i] = 67;
		for (int i = 890; i <= 893; ++i) start[i] = 67;
		for (int i = 902; i <= 902; ++i) start[i] = 67;
		for (int i = 904; i <= 906; ++i) start[i] = 67;
		for (int i = 908; i <= 908; ++i) start[i] = 67;
		for (int i = 910; i <= 929; ++i) start[i] = 67;
		for (int i = 931; i <= 974; ++i) start[i] = 67;
		for (int i = 976; i <= 1013; ++i) start[i] = 67;
		for (int i = 1015; i <= 1153; ++i) start[i] = 67;
		for (int i = 1162; i <= 1299; ++i) start[i] = 67;
		for (int i = 1329; i <= 1366; ++i) start[i] = 67;
		for (int i = 1369; i <= 1369; ++i) start[i] = 67;
		for (int i = 1377; i <= 1415; ++i) start[i] = 67;
		// Hebrew letters 1488–1514 map to the same state 67 as Latin letters. From here on, the
		// table treats letters of every script alike.
		for (int i = 1488; i <= 1514; ++i) start[i] = 67;
		for (int i = 1520; i <= 1522; ++i) start[i] = 67;
		for (int i = 1569; i <= 1594; ++i) start[i] = 67;
		for (int i = 1600; i <= 1610; ++i) start[i] = 67;
		for (int i = 1646; i <= 1647; ++i) start[i] = 67;
		for (int i = 1649; i <= 1747; ++i) start[i] = 67;
		for (int i = 1749; i <= 1749; ++i) start[i] = 67;
		for (int i = 1765; i <= 1766; ++i) start[i] = 67;
		for (int i = 1774; i <= 1775; ++i) start[i] = 67;
		for (int i = 1786; i <= 1788; ++i) start[i] = 67;
		for (int i = 1791; i <= 1791; ++i) start[i] = 67;
		for (int i = 1808; i <= 1808; ++i) start[i] = 67;
		for (int i = 1810; i <= 1839; ++i) start[i] = 67;
		for (int i = 1869; i <= 1901; ++i) start[i] = 67;
		for (int i = 1920; i <= 1957; ++i) start[i] = 67;
		for (int i = 1969; i <= 1969; ++i) start[i] = 67;
		for (int i = 1994; i <= 2026; ++i) start[i] = 67;
		for (int i = 2036; i <= 2037; ++i) start[i] = 67;
		for (int i = 2042; i <= 2042; ++i) start[i] = 67;
		for (int i = 2308; i <= 2361; ++i) start[i] = 67;
		for (int i = 2365; i <= 2365; ++i) start[i] = 67;
		for (int i = 2384; i <= 2384; ++i) start[i] = 67;
		for (int i = 2392; i <= 2401; ++i) start[i] = 67;
		for (int i = 2427; i <= 2431; ++i) start[i] = 67;
		for (int i = 2437; i <= 2444; ++i) start[i] = 67;
		for (int i = 2447; i <= 2448; ++i) start[i] = 67;
		for (int i = 2451; i <= 2472; ++i) start[i] = 67;
		for (int i = 2474; i <= 2480; ++i) start[i] = 67;
		for (int i = 2482; i <= 2482; ++i) start[i] = 67;
		for (int i = 2486; i <= 2489; ++i) start[i] = 67;
		for (int i = 2493; i <= 2493; ++i) start[i] = 67;
		for (int i = 2510; i <= 2510; ++i) start[i] = 67;
		for (int i = 2524; i <= 2525; ++i) start[i] = 67;
		for (int i = 2527; i <= 2529; ++i) start[i] = 67;
		for (int i = 2544; i <= 2545; ++i) start[i] = 67;
		for (int i = 2565; i <= 2570; ++i) start[i] = 67;
		for (int i = 2575; i <= 2576; ++i) start[i] = 67;
		for (int i = 2579; i <= 2600; ++i) start[i] = 67;
		for (int i = 2602; i <= 2608; ++i) start[i] = 67;
		for (int i = 2610; i <= 2611; ++i) start[i] = 67;
		for (int i = 2613; i <= 2614; ++i) start[i] = 67;
		for (int i = 2616; i <= 2617; ++i) start[i] = 67;
		for (int i = 2649; i <= 2652; ++i) start[i] = 67;
		for (int i = 2654; i <= 2654; ++i) start[i] = 67;
		for (int i = 2674; i <= 2676; ++i) start[i] = 67;
		for (int i = 2693; i <= 2701; ++i) start[i] = 67;
		for (int i = 2703; i <= 2705; ++i) start[i] = 67;
		for (int i = 2707; i <= 2728; ++i) start[i] = 67;
		for (int i = 2730; i <= 2736; ++i) start[i] = 67;
		for (int i = 2738; i <= 2739; ++i) start[i] = 67;
		for (int i = 2741; i <= 2745; ++i) start[i] = 67;
		for (int i = 2749; i <= 2749; ++i) start[i] = 67;
		for (int i = 2768; i <= 2768; ++i) start[i] = 67;
		for (int i = 2784; i <= 2785; ++i) start[i] = 67;
		for (int i = 2821; i <= 2828; ++i) start[i] = 67;
		for (int i = 2831; i <= 2832; ++i) start[i] = 67;
		for (int i = 2835; i <= 2856; ++i) start[i] = 67;
		for (int i = 2858; i <= 2864; ++i) start[i] = 67;
		for (int i = 2866; i <= 2867; ++i) start[i] = 67;
		for (int i = 2869; i <= 2873; ++i) start[i] = 67;
		for (int i = 2877; i <= 2877; ++i) start[i] = 67;
		for (int i = 2908; i <= 2909; ++i) start[i] = 67;
		for (int i = 2911; i <= 2913; ++i) start[i] = 67;
		for (int i = 2929; i <= 2929; ++i) start[i] = 67;
		for (int i = 2947; i <= 2947; ++i) start[i] = 67;
		for (int i = 2949; i <= 2954; ++i) start[i] = 67;
		for (int i = 2958; i <= 2960; ++i) start[i] = 67;
		for (int i = 2962; i <= 2965; ++i) start[i] = 67;
		for (int i = 2969; i <= 2970; ++i) start[i] = 67;
		for (int i = 2972; i <= 2972; ++i) start[i] = 67;
		for (int i = 2974; i <= 2975; ++i) start[i] = 67;
		for (int i = 2979; i <= 2980; ++i) start[i] = 67;
		for (int i = 2984; i <= 2986; ++i) start[i] = 67;
		for (int i = 2990; i <= 3001; ++i) start[i] = 67;
		for (int i = 3077; i <= 3084; ++i) start[i] = 67;
		for (int i = 3086; i <= 3088; ++i) start[i] = 67;
		for (int i = 3090; i <= 3112; ++i) start[i] = 67;
		for (int i = 3114; i <= 3123; ++i) start[i] = 67;
		for (int i = 3125; i <= 3129; ++i) start[i] = 67;
		for (int i = 3168; i <= 3169; ++i) start[i] = 67;
		for (int i = 3205; i <= 3212; ++i) start[i] = 67;
		for (int i = 3214; i <= 3216; ++i) start[i] = 67;
		for (int i = 3218; i <= 3240; ++i) start[i] = 67;
		for (int i = 3242; i <= 3251; ++i) start[i] = 67;
		for (int i = 3253; i <= 3257; ++i) start[i] = 67;
		for (int i = 3261; i <= 3261; ++i) start[i] = 67;
		for (int i = 3294; i <= 3294; ++i) start[i] = 67;
		for (int i = 3296; i <= 3297; ++i) start[i] = 67;
		for (int i = 3333; i <= 3340; ++i) start[i] = 67;
		for (int i = 3342; i <= 3344; ++i) start[i] = 67;
		for (int i = 3346; i <= 3368; ++i) start[i] = 67;
		for (int i = 3370; i <= 3385; ++i) start[i] = 67;
		for (int i = 3424; i <= 3425; ++i) start[i] = 67;
		for (int i = 3461; i <= 3478; ++i) start[i] = 67;
		for (int i = 3482; i <= 3505; ++i) start[i] = 67;
		for (int i = 3507; i <= 3515; ++i) start[i] = 67;
		for (int i = 3517; i <= 3517; ++i) start[i] = 67;
		for (int i = 3520; i <= 3526; ++i) start[i] = 67;
		for (int i = 3585; i <= 3632; ++i) start[i] = 67;
		for (int i = 3634; i <= 3635; ++i) start[i] = 67;
		for (int i = 3648; i <= 3654; ++i) start[i] = 67;
		for (int i = 3713; i <= 3714; ++i) start[i] = 67;
		for (int i = 3716; i <= 3716; ++i) start[i] = 67;
		for (int i = 3719; i <= 3720; ++i) start[i] = 67;
		for (int i = 3722; i <= 3722; ++i) start[i] = 67;
		for (int i = 3725; i <= 3725; ++i) start[i] = 67;
		for (int i = 3732; i <= 3735; ++i) start[i] = 67;
		for (int i = 3737; i <= 3743; ++i) start[i] = 67;
		for (int i = 3745; i <= 3747; ++i) start[i] = 67;
		for (int i = 3749; i <= 3749; ++i) start[i] = 67;
		for (int i = 3751; i <= 3751; ++i) start[i] = 67;
		for (int i = 3754; i <= 3755; ++i) start[i] = 67;
		for (int i = 3757; i <= 3760; ++i) start[i] = 67;
		for (int i = 3762; i <= 3763; ++i) start[i] = 67;
		for (int i = 3773; i <= 3773; ++i) start[i] = 67;
		for (int i = 3776; i <= 3780; ++i) start[i] = 67;
		for (int i = 3782; i <= 3782; ++i) start[i] = 67;
		for (int i = 3804; i <= 3805; ++i) start[i] = 67;
		for (int i = 3840; i <= 3840; ++i) start[i] = 67;
		for (int i = 3904; i <= 3911; ++i) start[i] = 67;
		for (int i = 3913; i <= 3946; ++i) start[i] = 67;
		for (int i = 3976; i <= 3979; ++i) start[i] = 67;
		for (int i = 4096; i <= 4129; ++i) start[i] = 67;
		for (int i = 4131; i <= 4135; ++i) start[i] = 67;
		for (int i = 4137; i <= 4138; ++i) start[i] = 67;
		for (int i = 4176; i <= 4181; ++i) start[i] = 67;
		for (int i = 4256; i <= 4293; ++i) start[i] = 67;
		for (int i = 4304; i <= 4346; ++i) start[i] = 67;
		for (int i = 4348; i <= 4348; ++i) start[i] = 67;
		for (int i = 4352; i <= 4441; ++i) start[i] = 67;
		for (int i = 4447; i <= 4514; ++i) start[i] = 67;
		for (int i = 4520; i <= 4601; ++i) start[i] = 67;
		for (int i = 4608; i <= 4680; ++i) start[i] = 67;
		for (int i = 4682; i <= 4685; ++i) start[i] = 67;
		for (int i = 4688; i <= 4694; ++i) start[i] = 67;
		for (int i = 4696; i <= 4696; ++i) start[i] = 67;
		for (int i = 4698; i <= 4701; ++i) start[i] = 67;
		for (int i = 4704; i <= 4744; ++i) start[i] = 67;
		for (int i = 4746; i <= 4749; ++i) start[i] = 67;
		for (int i = 4752; i <= 4784; ++i) start[i] = 67;
		for (int i = 4786; i <= 4789; ++i) start[i] = 67;
		for (int i = 4792; i <= 4798; ++i) start[i] = 67;
		for (int i = 4800; i <= 4800; ++i) start[i] = 67;
		for (int i = 4802; i <= 4805; ++i) start[i] = 67;
		for (int i = 4808; i <= 4822; ++i) start[i] = 67;
		for (int i = 4824; i <= 4880; ++i) start[i] = 67;
		for (int i = 4882; i <= 4885; ++i) start[i] = 67;
		for (int i = 4888; i <= 4954; ++i) start[i] = 67;
		for (int i = 4992; i <= 5007; ++i) start[i] = 67;
		for (int i = 5024; i <= 5108; ++i) start[i] = 67;
		for (int i = 5121; i <= 5740; ++i) start[i] = 67;
		for (int i = 5743; i <= 5750; ++i) start[i] = 67;
		for (int i = 5761; i <= 5786; ++i) start[i] = 67;
		for (int i = 5792; i <= 5866; ++i) start[i] = 67;
		for (int i = 5870; i <= 5872; ++i) start[i] = 67;
		for (int i = 5888; i <= 5900; ++i) start[i] = 67;
		for (int i = 5902; i <= 5905; ++i) start[i] = 67;
		for (int i = 5920; i <= 5937; ++i) start[i] = 67;
		for (int i = 5952; i <= 5969; ++i) start[i] = 67;
		for (int i = 5984; i <= 5996; ++i) start[i] = 67;
		for (int i = 5998; i <= 6000; ++i) start[i] = 67;
		for (int i = 6016; i <= 6067; ++i) start[i] = 67;
		for (int i = 6103; i <= 6103; ++i) start[i] = 67;
		for (int i = 6108; i <= 6108; ++i) start[i] = 67;
		for (int i = 6176; i <= 6263; ++i) start[i] = 67;
		for (int i = 6272; i <= 6312; ++i) start[i] = 67;
		for (int i = 6400; i <= 6428; ++i) start[i] = 67;
		for (int i = 6480; i <= 6509; ++i) start[i] = 67;
		for (int i = 6512; i <= 6516; ++i) start[i] = 67;
		for (int i = 6528; i <= 6569; ++i) start[i] = 67;
		for (int i = 6593; i <= 6599; ++i) start[i] = 67;
		for (int i = 6656; i <= 6678; ++i) start[i] = 67;
		for (int i = 6917; i <= 6963; ++i) start[i] = 67;
		for (int i = 6981; i <= 6987; ++i) start[i] = 67;
		for (int i = 7424; i <= 7615; ++i) start[i] = 67;
		for (int i = 7680; i <= 7835; ++i) start[i] = 67;
		for (int i = 7840; i <= 7929; ++i) start[i] = 67;
		for (int i = 7936; i <= 7957; ++i) start[i] = 67;
		for (int i = 7960; i <= 7965; ++i) start[i] = 67;
		for (int i = 7968; i <= 8005; ++i) start[i] = 67;
		for (int i = 8008; i <= 8013; ++i) start[i] = 67;
		for (int i = 8016; i <= 8023; ++i) start[i] = 67;
		for (int i = 8025; i <= 8025; ++i) start[i] = 67;
		for (int i = 8027; i <= 8027; ++i) start[i] = 67;
		for (int i = 8029; i <= 8029; ++i) start[i] = 67;
		for (int i = 8031; i <= 8061; ++i) start[i] = 67;
		for (int i = 8064; i <= 8116; ++i) start[i] = 67;
		for (int i = 8118; i <= 8124; ++i) start[i] = 67;
		for (int i = 8126; i <= 8126; ++i) start[i] = 67;
		for (int i = 8130; i <= 8132; ++i) start[i] = 67;
		for (int i = 8134; i <= 8140; ++i) start[i] = 67;
		for (int i = 8144; i <= 8147; ++i) start[i] = 67;
		for (int i = 8150; i <= 8155; ++i) start[i] = 67;
		for (int i = 8160; i <= 8172; ++i) start[i] = 67;
		for (int i = 8178; i <= 8180; ++i) start[i] = 67;
		for (int i = 8182; i <= 8188; ++i) start[i] = 67;
		for (int i = 8305; i <= 8305; ++i) start[i] = 67;
		for (int i = 8319; i <= 8319; ++i) start[i] = 67;
		for (int i = 8336; i <= 8340; ++i) start[i] = 67;
		for (int i = 8450; i <= 8450; ++i) start[i] = 67;
		for (int i = 8455; i <= 8455; ++i) start[i] = 67;
		for (int i = 8458; i <= 8467; ++i) start[i] = 67;
		for (int i = 8469; i <= 8469; ++i) start[i] = 67;
		for (int i = 8473; i <= 8477; ++i) start[i] = 67;
		for (int i = 8484; i <= 8484; ++i) start[i] = 67;
		for (int i = 8486; i <= 8486; ++i) start[i] = 67;
		for (int i = 8488; i <= 8488; ++i) start[i] = 67;
		for (int i = 8490; i <= 8493; ++i) start[i] = 67;
		for (int i = 8495; i <= 8505; ++i) start[i] = 67;
		for (int i = 8508; i <= 8511; ++i) start[i] = 67;
		for (int i = 8517; i <= 8521; ++i) start[i] = 67;
		for (int i = 8526; i <= 8526; ++i) start[i] = 67;
		for (int i = 8544; i <= 8580; ++i) start[i] = 67;
		// Between 8580 and 11264 no letter range is assigned, so code points 8581–11263 get state
		// 67 from none of these loops.
		for (int i = 11264; i <= 11310; ++i) start[i] = 67;
		for (int i = 11312; i <= 11358; ++i) start[i] = 67;
		for (int i = 11360; i <= 11372; ++i) start[i] = 67;
		for (int i = 11380; i <= 11383; ++i) start[i] = 67;
		for (int i = 11392; i <= 11492; ++i) start[i] = 67;
		for (int i = 11520; i <= 11557; ++i) start[i] = 67;
		for (int i = 11568; i <= 11621; ++i) start[i] = 67;
		for (int i = 11631; i <= 11631; ++i) start[i] = 67;
		for (int i = 11648; i <= 11670; ++i) start[i] = 67;
		for (int i = 11680; i <= 11686; ++i) start[i] = 67;
		for (int i = 11688; i <= 11694; ++i) start[i] = 67;
		for (int i = 11696; i <= 11702; ++i) start[i] = 67;
		for (int i = 11704; i <= 11710; ++i) start[i] = 67;
		for (int i = 11712; i <= 11718; ++i) start[i] = 67;
		for (int i = 11720; i <= 11726; ++i) start[i] = 67;
		for (int i = 11728; i <= 11734; ++i) start[i] = 67;
		for (int i = 11736; i <= 11742; ++i) start[i] = 67;
		for (int i = 12293; i <= 12295; ++i) start[i] = 67;
		for (int i = 12321; i <= 12329; ++i) start[i] = 67;
		for (int i = 12337; i <= 12341; ++i) start[i] = 67;
		for (int i = 12344; i <= 12348; ++i) start[i] = 67;
		// Hiragana (12353–12438) and, further on, Katakana (12449–12538) get the letter state.
		for (int i = 12353; i <= 12438; ++i) start[i] = 67;
		for (int i = 12445; i <= 12447; ++i) start[i] = 67;
		for (int i = 12449; i <= 12538; ++i) start[i] = 67;
		for (int i = 12540; i <= 12543; ++i) start[i] = 67;
		for (int i = 12549; i <= 12588; ++i) start[i] = 67;
		for (int i = 12593; i <= 12686; ++i) start[i] = 67;
		for (int i = 12704; i <= 12727; ++i) start[i] = 67;
		for (int i = 12784; i <= 12799; ++i) start[i] = 67;
		// This range and the next hold CJK ideographs and together add more than 27,000 keys. They
		// account for most of the dictionary's size.
		for (int i = 13312; i <= 19893; ++i) start[i] = 67;
		for (int i = 19968; i <= 40891; ++i) start[i] = 67;
		for (int i = 40960; i <= 42124; ++i) start[i] = 67;
		for (int i = 42775; i <= 42778; ++i) start[i] = 67;
		for (int i = 43008; i <= 43009; ++i) start[i] = 67;
		for (int i = 43011; i <= 43013; ++i) start[i] = 67;
		for (int i = 43015; i <= 43018; ++i) start[i] = 67;
		for (int i = 43020; i <= 43042; ++i) start[i] = 67;
		for (int i = 43072; i <= 43123; ++i) start[i] = 67;
		// Hangul syllables 44032–55203 add 11,172 keys. The next letter range starts at 63744, so
		// 55204–63743, which includes the UTF-16 surrogate range 55296–57343, has no key in this
		// table.
		for (int i = 44032; i <= 55203; ++i) start[i] = 67;
		for (int i = 63744; i <= 64045; ++i) start[i] = 67;
		for (int i = 64048; i <= 64106; ++i) start[i] = 67;
		for (int i = 64112; i <= 64217; ++i) start[i] = 67;
		for (int i = 64256; i <= 64262; ++i) start[i] = 67;
		for (int i = 64275; i <= 64279; ++i) start[i] = 67;
		for (int i = 64285; i <= 64285; ++i) start[i] = 67;
		for (int i = 64287; i <= 64296; ++i) start[i] = 67;
		for (int i = 64298; i <= 64310; ++i) start[i] = 67;
		for (int i = 64312; i <= 64316; ++i) start[i] = 67;
		for (int i = 64318; i <= 64318; ++i) start[i] = 67;
		for (int i = 64320; i <= 64321; ++i) start[i] = 67;
		for (int i = 64323; i <= 64324; ++i) start[i] = 67;
		for (int i = 64326; i <= 64433; ++i) start[i] = 67;
		for (int i = 64467; i <= 64829; ++i) start[i] = 67;
		for (int i = 64848; i <= 64911; ++i) start[i] = 67;
		for (int i = 64914; i <= 64967; ++i) start[i] = 67;
		for (int i = 65008; i <= 65019; ++i) start[i] = 67;
		for (int i = 65136; i <= 65140; ++i) start[i] = 67;
		for (int i = 65142; i <= 65276; ++i) start[i] = 67;
		// Fullwidth 'A'–'Z' (65313–65338) and fullwidth 'a'–'z' (65345–65370) map to 67, even
		// though plain ASCII uppercase has no key.
		for (int i = 65313; i <= 65338; ++i) start[i] = 67;
		for (int i = 65345; i <= 65370; ++i) start[i] = 67;
		for (int i = 65382; i <= 65470; ++i) start[i] = 67;
		for (int i = 65474; i <= 65479; ++i) start[i] = 67;
		for (int i = 65482; i <= 65487; ++i) start[i] = 67;
		for (int i = 65490; i <= 65495; ++i) start[i] = 67;
		for (int i = 65498; i <= 65500; ++i) start[i] = 67;
		// State 14 starts here and gathers combining marks, format characters and decimal digits
		// from non-Latin scripts, apart from the letter state 67. Example: the precomposed 'é'
		// (233) gets 67, but a lone combining acute accent (769) falls in 768–879 and gets 14.
		for (int i = 768; i <= 879; ++i) start[i] = 14;
		for (int i = 1155; i <= 1158; ++i) start[i] = 14;
		for (int i = 1425; i <= 1469; ++i) start[i] = 14;
		for (int i = 1471; i <= 1471; ++i) start[i] = 14;
		for (int i = 1473; i <= 1474; ++i) start[i] = 14;
		for (int i = 1476; i <= 1477; ++i) start[i] = 14;
		for (int i = 1479; i <= 1479; ++i) start[i] = 14;
		for (int i = 1536; i <= 1539; ++i) start[i] = 14;
		for (int i = 1552; i <= 1557; ++i) start[i] = 14;
		for (int i = 1611; i <= 1630; ++i) start[i] = 14;
		// Arabic-Indic digits 1632–1641 map to 14, not to the 68 used for ASCII '1'–'9', so a
		// number written with these digits starts in a different state from one written with ASCII
		// digits.
		for (int i = 1632; i <= 1641; ++i) start[i] = 14;
		for (int i = 1648; i <= 1648; ++i) start[i] = 14;
		for (int i = 1750; i <= 1757; ++i) start[i] = 14;
		for (int i = 1759; i <= 1764; ++i) start[i] = 14;
		for (int i = 1767; i <= 1768; ++i) start[i] = 14;
		for (int i = 1770; i <= 1773; ++i) start[i] = 14;
		for (int i = 1776; i <= 1785; ++i) start[i] = 14;
		for (int i = 1807; i <= 1807; ++i) start[i] = 14;
		for (int i = 1809; i <= 1809; ++i) start[i] = 14;
		for (int i = 1840; i <= 1866; ++i) start[i] = 14;
		for (int i = 1958; i <= 1968; ++i) start[i] = 14;
		for (int i = 1984; i <= 1993; ++i) start[i] = 14;
		for (int i = 2027; i <= 2035; ++i) start[i] = 14;
		for (int i = 2305; i <= 2307; ++i) start[i] = 14;
		for (int i = 2364; i <= 2364; ++i) start[i] = 14;
		for (int i = 2366; i <= 2381; ++i) start[i] = 14;
		for (int i = 2385; i <= 2388; ++i) start[i] = 14;
		for (int i = 2402; i <= 2403; ++i) start[i] = 14;
		// Devanagari digits 2406–2415 also get 14. The digit ranges of the other Indic scripts
		// that follow take the same value.
		for (int i = 2406; i <= 2415; ++i) start[i] = 14;
		for (int i = 2433; i <= 2435; ++i) start[i] = 14;
		for (int i = 2492; i <= 2492; ++i) start[i] = 14;
		for (int i = 2494; i <= 2500; ++i) start[i] = 14;
		for (int i = 2503; i <= 2504; ++i) start[i] = 14;
		for (int i = 2507; i <= 2509; ++i) start[i] = 14;
		for (int i = 2519; i <= 2519; ++i) start[i] = 14;
		for (int i = 2530; i <= 2531; ++i) start[i] = 14;
		for (int i = 2534; i <= 2543; ++i) start[i] = 14;
		for (int i = 2561; i <= 2563; ++i) start[i] = 14;
		for (int i = 2620; i <= 2620; ++i) start[i] = 14;
		for (int i = 2622; i <= 2626; ++i) start[i] = 14;
		for (int i = 2631; i <= 2632; ++i) start[i] = 14;
		for (int i = 2635; i <= 2637; ++i) start[i] = 14;
		for (int i = 2662; i <= 2673; ++i) start[i] = 14;
		for (int i = 2689; i <= 2691; ++i) start[i] = 14;
		for (int i = 2748; i <= 2748; ++i) start[i] = 14;
		for (int i = 2750; i <= 2757; ++i) start[i] = 14;
		for (int i = 2759; i <= 2761; ++i) start[i] = 14;
		for (int i = 2763; i <= 2765; ++i) start[i] = 14;
		for (int i = 2786; i <= 2787; ++i) start[i] = 14;
		for (int i = 2790; i <= 2799; ++i) start[i] = 14;
		for (int i = 2817; i <= 2819; ++i) start[i] = 14;
		for (int i = 2876; i <= 2876; ++i) start[i] = 14;
		for (int i = 2878; i <= 2883; ++i) start[i] = 14;
		for (int i = 2887; i <= 2888; ++i) start[i] = 14;
		for (int i = 2891; i <= 2893; ++i) start[i] = 14;
		for (int i = 2902; i <= 2903; ++i) start[i] = 14;
		for (int i = 2918; i <= 2927; ++i) start[i] = 14;
		for (int i = 2946; i <= 2946; ++i) start[i] = 14;
		for (int i = 3006; i <= 3010; ++i) start[i] = 14;
		for (int i = 3014; i <= 3016; ++i) start[i] = 14;
		for (int i = 3018; i <= 3021; ++i) start[i] = 14;
		for (int i = 3031; i <= 3031; ++i) start[i] = 14;
		for (int i = 3046; i <= 3055; ++i) start[i] = 14;
		for (int i = 3073; i <= 3075; ++i) start[i] = 14;
		for (int i = 3134; i <= 3140; ++i) start[i] = 14;
		for (int i = 3142; i <= 3144; ++i) start[i] = 14;
		for (int i = 3146; i <= 3149; ++i) start[i] = 14;
		for (int i = 3157; i <= 3158; ++i) start[i] = 14;
		for (int i = 3174; i <= 3183; ++i) start[i] = 14;
		for (int i = 3202; i <= 3203; ++i) start[i] = 14;
		for (int i = 3260; i <= 3260; ++i) start[i] = 14;
		for (int i = 3262; i <= 3268; ++i) start[i] = 14;
		for (int i = 3270; i <= 3272; ++i) start[i] = 14;
		for (int i = 3274; i <= 3277; ++i) start[i] = 14;
		for (int i = 3285; i <= 3286; ++i) start[i] = 14;
		for (int i = 3298; i <= 3299; ++i) start[i] = 14;
		for (int i = 3302; i <= 3311; ++i) start[i] = 14;
		for (int i = 3330; i <= 3331; ++i) start[i] = 14;
		for (int i = 3390; i <= 3395; ++i) start[i] = 14;
		for (int i = 3398; i <= 3400; ++i) start[i] = 14;
		for (int i = 3402; i <= 3405; ++i) start[i] = 14;
		for (int i = 3415; i <= 3415; ++i) start[i] = 14;
		for (int i = 3430; i <= 3439; ++i) start[i] = 14;
		for (int i = 3458; i <= 3459; ++i) start[i] = 14;
		for (int i = 3530; i <= 3530; ++i) start[i] = 14;
		for (int i = 3535; i <= 3540; ++i) start[i] = 14;
		for (int i = 3542; i <= 3542; ++i) start[i] = 14;
		for (int i = 3544; i <= 3551; ++i) start[i] = 14;
		for (int i = 3570; i <= 3571; ++i) start[i] = 14;
		for (int i = 3633; i <= 3633; ++i) start[i] = 14;
		for (int i = 3636; i <= 3642; ++i) start[i] = 14;
		for (int i = 3655; i <= 3662; ++i) start[i] = 14;
		for (int i = 3664; i <= 3673; ++i) start[i] = 14;
		for (int i = 3761; i <= 3761; ++i) start[i] = 14;
		for (int i = 3764; i <= 3769; ++i) start[i] = 14;
		for (int i = 3771; i <= 3772; ++i) start[i] = 14;
		for (int i = 3784; i <= 3789; ++i) start[i] = 14;
		for (int i = 3792; i <= 3801; ++i) start[i] = 14;
		for (int i = 3864; i <= 3865; ++i) start[i] = 14;
		for (int i = 3872; i <= 3881; ++i) start[i] = 14;
		for (int i = 3893; i <= 3893; ++i) start[i] = 14;
		for (int i = 3895; i <= 3895; ++i) start[i] = 14;
		for (int i = 3897; i <= 3897; ++i) start[i] = 14;
		for (int i = 3902; i <= 3903; ++i) start[i] = 14;
		for (int i = 3953; i <= 3972; ++i) start[i] = 14;
		for (int i = 3974; i <= 3975; ++i) start[i] = 14;
		for (int i = 3984; i <= 3991; ++i) start[i] = 14;
		for (int i = 3993; i <= 4028; ++i) start[i] = 14;
		for (int i = 4038; i <= 4038; ++i) start[i] = 14;
		for (int i = 4140; i <= 4146; ++i) start[i] = 14;
		for (int i = 4150; i <= 4153; ++i) start[i] = 14;
		for (int i = 4160; i <= 4169; ++i) start[i] = 14;
		for (int i = 4182; i <= 4185; ++i) start[i] = 14;
		for (int i = 4959; i <= 4959; ++i) start[i] = 14;
		for (int i = 5906; i <= 5908; ++i) start[i] = 14;
		for (int i = 5938; i <= 5940; ++i) start[i] = 14;
		for (int i = 5970; i <= 5971; ++i) start[i] = 14;
		for (int i = 6002; i <= 6003; ++i) start[i] = 14;
		for (int i = 6068; i <= 6099; ++i) start[i] = 14;
		for (int i = 6109; i <= 6109; ++i) start[i] = 14;
		for (int i = 6112; i <= 6121; ++i) start[i] = 14;
		for (int i = 6155; i <= 6157; ++i) start[i] = 14;
		for (int i = 6160; i <= 6169; ++i) start[i] = 14;
		for (int i = 6313; i <= 6313; ++i) start[i] = 14;
		for (int i = 6432; i <= 6443; ++i) start[i] = 14;
		for (int i = 6448; i <= 6459; ++i) start[i] = 14;
		for (int i = 6470; i <= 6479; ++i) start[i] = 14;
		for (int i = 6576; i <= 6592; ++i) start[i] = 14;
		for (int i = 6600; i <= 6601; ++i) start[i] = 14;
		for (int i = 6608; i <= 6617; ++i) start[i] = 14;
		for (int i = 6679; i <= 6683; ++i) start[i] = 14;
		for (int i = 6912; i <= 6916; ++i) start[i] = 14;
		for (int i = 6964; i <= 6980; ++i) start[i] = 14;
		for (int i = 6992; i <= 7001; ++i) start[i] = 14;
		for (int i = 7019; i <= 7027; ++i) start[i] = 14;
		for (int i = 7616; i <= 7626; ++i) start[i] = 14;
		for (int i = 7678; i <= 7679; ++i) start[i] = 14;
		// 8203–8207 includes the zero-width space and the joiners, which map to 14. The nearby
		// 8192–8202 map to 66, the same state as tab and space.
		for (int i = 8203; i <= 8207; ++i) start[i] = 14;
		for (int i = 8234; i <= 8238; ++i) start[i] = 14;
		for (int i = 8255; i <= 8256; ++i) start[i] = 14;
		for (int i = 8276; i <= 8276; ++i) start[i] = 14;
		for (int i = 8288; i <= 8291; ++i) start[i] = 14;
		for (int i = 8298; i <= 8303; ++i) start[i] = 14;
		for (int i = 8400; i <= 8412; ++i) start[i] = 14;
		for (int i = 8417; i <= 8417; ++i) start[i] = 14;
		for (int i = 8421; i <= 8431; ++i) start[i] = 14;
		for (int i = 12330; i <= 12335; ++i) start[i] = 14;
		for (int i = 12441; i <= 12442; ++i) start[i] = 14;
		for (int i = 43010; i <= 43010; ++i) start[i] = 14;
		for (int i = 43014; i <= 43014; ++i) start[i] = 14;
		for (int i = 43019; i <= 43019; ++i) start[i] = 14;
		for (int i = 43043; i <= 43047; ++i) start[i] = 14;
		for (int i = 64286; i <= 64286; ++i) start[i] = 14;
		for (int i = 65024; i <= 65039; ++i) start[i] = 14;
		for (int i = 65056; i <= 65059; ++i) start[i] = 14;
		for (int i = 65075; i <= 65076; ++i) start[i] = 14;
		for (int i = 65101; i <= 65103; ++i) start[i] = 14;
		// Fullwidth digits 65296–65305 map to 14, while fullwidth letters map to 67. In both cases
		// the ASCII counterparts get other states.
		for (int i = 65296; i <= 65305; ++i) start[i] = 14;
		for (int i = 65343; i <= 65343; ++i) start[i] = 14;
		// 65529–65531 are the highest code points that get a real character entry.
		for (int i = 65529; i <= 65531; ++i) start[i] = 14;
		// Only '1'–'9' (49–57) map to 68. '0' (48) is left out here and set to 74 below, so "7"
		// starts in state 68 and "0" in state 74.
		for (int i = 49; i <= 57; ++i) start[i] = 68;
		// Tab (9), vertical tab (11), form feed (12), space (32) and the other Unicode spaces
		// below all share state 66. Line feed (10) and carriage return (13) are not in this group
		// and get no key at all.
		for (int i = 9; i <= 9; ++i) start[i] = 66;
		for (int i = 11; i <= 12; ++i) start[i] = 66;
		for (int i = 32; i <= 32; ++i) start[i] = 66;
		// The no-break space 160 goes with the ordinary space into state 66, not into the letter
		// state.
		for (int i = 160; i <= 160; ++i) start[i] = 66;
		for (int i = 5760; i <= 5760; ++i) start[i] = 66;
		// 8192–8202 is a block of typographic spaces; all of them get 66, while the zero-width
		// characters right after them get 14.
		for (int i = 8192; i <= 8202; ++i) start[i] = 66;
		for (int i = 8239; i <= 8239; ++i) start[i] = 66;
		for (int i = 8287; i <= 8287; ++i) start[i] = 66;
		for (int i = 12288; i <= 12288; ++i) start[i] = 66;
		// 65279, the zero width no-break space also used as the byte order mark, maps to 66, so it
		// is treated like other spacing characters.
		for (int i = 65279; i <= 65279; ++i) start[i] = 66;
		// Backslash (92) gets a state of its own, 69.
		start[92] = 69; 
		// '/' (47) gets state 70, used by no other key.
		start[47] = 70; 
		// '&' (38) and '@' (64) share state 11. They are the only two punctuation characters in
		// this table that share a state value.
		for (int i = 38; i <= 38; ++i) start[i] = 11;
		for (int i = 64; i <= 64; ++i) start[i] = 11;
		// '$' (36) gets state 71.
		start[36] = 71; 
		// '{' (123) gets state 16. The closing '}' (125) has no key, and neither do '%' (37), '?'
		// (63), '^' (94), '`' (96) or '~' (126).
		start[123] = 16; 
		// '_' (95) gets state 72, separate from the letter state 67, so a token starting with an
		// underscore does not begin the way one starting with a letter does.
		start[95] = 72; 
		// '#' (35) gets state 73.
		start[35] = 73; 
		// '0' gets state 74, apart from '1'–'9'.
		start[48] = 74; 
		// '.' (46) gets state 75.
		start[46] = 75; 
		// The double quote (34) gets 76 and the single quote on the next line (39) gets 77, so the
		// two quote characters start in different states.
		start[34] = 76; 
		start[39] = 77; 
		// '=' (61) gets state 44.
		start[61] = 44; 
		// '>' (62) gets 78 and '<' (60) on the next line gets 79.
		start[62] = 78; 
		start[60] = 79; 
		// '!' (33) gets state 48.
		start[33] = 48; 
		// '*' (42) gets state 50.
		start[42] = 50; 
		// '|' (124) gets state 80.
		start[124] = 80; 
		// '-' (45) gets 81, while '+' (43) on the next line gets 52; the two signs do not share a
		// state.
		start[45] = 81; 
		start[43] = 52; 
		// ':' (58) gets 53, ',' (44) gets 54 and '[' (91) gets 55.
		start[58] = 53; 
		start[44] = 54; 
		start[91] = 55; 
		// 'l' (108) gets 82. The lowercase letter ranges at the top skip this letter, so this is
		// its only entry.
		start[108] = 82; 
		// '(' (40) gets 58. ')' (41) gets 61 and ']' (93) gets 60 below.
		start[40] = 58; 
		// 'o' (111) gets 83, another letter that the letter ranges skip.
		start[111] = 83; 
		start[93] = 60; 
		start[41] = 61; 
		// ';' (59) gets state 62.
		start[59] = 62; 
		// 's' (115) gets 84 and 't' (116) on the next line gets 85, completing the four lowercase
		// letters removed from state 67.
		start[115] = 84; 
		start[116] = 85; 
		// 65536 is one more than char.MaxValue (65535), so no single 16-bit character code can
		// equal this key. Its value, -1, is the only negative value in the table.
		start[65536] = -1;
	}
}

}
