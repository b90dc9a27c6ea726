/*
 * Extends the inherited SQL scanner with more keywords and a few extra token shapes. A static
 * start table maps the first character of a token to a state. NextTokenImpl runs its own
 * goto-based automaton only when that state is nonzero; otherwise, and whenever the automaton
 * cannot finish a token, it returns the inherited scanner's result. The automaton produces two
 * kinds: names that contain '#' (Extent+1) and tokens that contain a brace-delimited body with
 * backslash escapes (Extent+2). InitLiterals builds one shared keyword table by copying the
 * inherited table and extending it through SetupLiterals, and ExtendedScan takes over
 * single-quoted literals when a ScanState flag is set.
 */
using System;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;
using PgSqlScanner = Miberia.Pg.Sql.Parser.Scanner;
using PgSqlTokens = Miberia.Pg.Sql.Parser.Tokens;
using RedShiftTokens = Miberia.RS.Sql.Parser.Tokens;

namespace Miberia.RS.Sql.Parser
{
    /// <summary>
    /// The fields ch, pos, t, tval, tlen and buffer used below are not declared in this class and
    /// come from the base scanner. In every branch, AddCh is called once the current character ch
    /// belongs to the token, and ch is then tested again as the next character, so each label reads
    /// exactly one character per step.
    /// </summary>
    public class Scanner : PgSqlScanner
    {
        private const char DoubleQuote = '\x22';
        /// <summary>
        /// Quote is the apostrophe that ends a single-quoted literal unless it is doubled. Slash
        /// holds the backslash, which inside such a literal keeps a following apostrophe or
        /// backslash in the string.
        /// </summary>
        private const char Quote = '\x27';
        private const char Slash = '\x5C';
        private const char NewLine = '\xA';
        /// <summary>
        /// One past the largest char value, so it cannot equal a real character. The start table
        /// maps it to state -1, which yields eofSym, and ScanSingleQuotedLiteral treats it as
        /// running out of input before a closing quote.
        /// </summary>
        private const int EmptyChar = 65536;
        private const char EOL = '\xA';
        /// <summary>
        /// Token kind given when the first character is EmptyChar.
        /// </summary>
        private const int eofSym = 0; /* pdt */
        /// <summary>
        /// Both values are derived from the inherited token count Extent, so they sit above every
        /// inherited token number; the automaton's own kinds, Extent+1 and Extent+2, sit just below
        /// them.
        /// </summary>
        private static readonly int maxT = PgSqlTokens.Extent + 3;
        private static readonly int noSym = PgSqlTokens.Extent + 3; /* noSym should not need having a token number */
        /// <summary>
        /// Hides the inherited static field of the same name, so this class keeps its own keyword
        /// table while the base class keeps its own. InitLiterals reaches the base one through its
        /// qualified name. It is static, so all instances share it, and it is not readonly because
        /// CompareExchange stores it after the first build.
        /// </summary>
        protected static new System.Collections.Immutable.ImmutableDictionary<string, int> literalKinds0;
        /// <summary>
        /// Maps a first character code to an automaton state. A code missing from the map makes
        /// TryGetValue return 0, which sends the whole token to the base scanner.
        /// </summary>
        private static readonly Dictionary<int, int> start;

        /// <summary>
        /// Runs once before the class is first used and fills start. An assignment made later
        /// replaces an earlier one for the same code, so the single entries at the end win over any
        /// range that includes the same code.
        /// </summary>
        static Scanner()
        {
            // A capacity of 128 is only the initial size; the dictionary grows to hold the tens of
            // thousands of codes added below.
            Dictionary<int, int> dictionary = new Dictionary<int, int>(128);
            // Codes 65–90 and 97–122 are ASCII 'A'–'Z' and 'a'–'z'. These and every range down to
            // the end of this group get state 50, the entry point of the name loop at L50.
            for (int i = 65; i <= 90; ++i) dictionary[i] = 50;
            for (int i = 97; i <= 122; ++i) dictionary[i] = 50;
            for (int i = 170; i <= 170; ++i) dictionary[i] = 50;
            for (int i = 181; i <= 181; ++i) dictionary[i] = 50;
            for (int i = 186; i <= 186; ++i) dictionary[i] = 50;
            for (int i = 192; i <= 214; ++i) dictionary[i] = 50;
            for (int i = 216; i <= 246; ++i) dictionary[i] = 50;
            for (int i = 248; i <= 705; ++i) dictionary[i] = 50;
            for (int i = 710; i <= 721; ++i) dictionary[i] = 50;
            for (int i = 736; i <= 740; ++i) dictionary[i] = 50;
            for (int i = 750; i <= 750; ++i) dictionary[i] = 50;
            for (int i = 890; i <= 893; ++i) dictionary[i] = 50;
            for (int i = 902; i <= 902; ++i) dictionary[i] = 50;
            for (int i = 904; i <= 906; ++i) dictionary[i] = 50;
            for (int i = 908; i <= 908; ++i) dictionary[i] = 50;
            for (int i = 910; i <= 929; ++i) dictionary[i] = 50;
            for (int i = 931; i <= 974; ++i) dictionary[i] = 50;
            for (int i = 976; i <= 1013; ++i) dictionary[i] = 50;
            for (int i = 1015; i <= 1153; ++i) dictionary[i] = 50;
            for (int i = 1162; i <= 1299; ++i) dictionary[i] = 50;
            for (int i = 1329; i <= 1366; ++i) dictionary[i] = 50;
            for (int i = 1369; i <= 1369; ++i) dictionary[i] = 50;
            for (int i = 1377; i <= 1415; ++i) dictionary[i] = 50;
            for (int i = 1488; i <= 1514; ++i) dictionary[i] = 50;
            for (int i = 1520; i <= 1522; ++i) dictionary[i] = 50;
            for (int i = 1569; i <= 1594; ++i) dictionary[i] = 50;
            for (int i = 1600; i <= 1610; ++i) dictionary[i] = 50;
            for (int i = 1646; i <= 1647; ++i) dictionary[i] = 50;
            for (int i = 1649; i <= 1747; ++i) dictionary[i] = 50;
            for (int i = 1749; i <= 1749; ++i) dictionary[i] = 50;
            for (int i = 1765; i <= 1766; ++i) dictionary[i] = 50;
            for (int i = 1774; i <= 1775; ++i) dictionary[i] = 50;
            for (int i = 1786; i <= 1788; ++i) dictionary[i] = 50;
            for (int i = 1791; i <= 1791; ++i) dictionary[i] = 50;
            for (int i = 1808; i <= 1808; ++i) dictionary[i] = 50;
            for (int i = 1810; i <= 1839; ++i) dictionary[i] = 50;
            for (int i = 1869; i <= 1901; ++i) dictionary[i] = 50;
            for (int i = 1920; i <= 1957; ++i) dictionary[i] = 50;
            for (int i = 1969; i <= 1969; ++i) dictionary[i] = 50;
            for (int i = 1994; i <= 2026; ++i) dictionary[i] = 50;
            for (int i = 2036; i <= 2037; ++i) dictionary[i] = 50;
            for (int i = 2042; i <= 2042; ++i) dictionary[i] = 50;
            for (int i = 2308; i <= 2361; ++i) dictionary[i] = 50;
            for (int i = 2365; i <= 2365; ++i) dictionary[i] = 50;
            for (int i = 2384; i <= 2384; ++i) dictionary[i] = 50;
            for (int i = 2392; i <= 2401; ++i) dictionary[i] = 50;
            for (int i = 2427; i <= 2431; ++i) dictionary[i] = 50;
            for (int i = 2437; i <= 2444; ++i) dictionary[i] = 50;
            for (int i = 2447; i <= 2448; ++i) dictionary[i] = 50;
            for (int i = 2451; i <= 2472; ++i) dictionary[i] = 50;
            for (int i = 2474; i <= 2480; ++i) dictionary[i] = 50;
            for (int i = 2482; i <= 2482; ++i) dictionary[i] = 50;
            for (int i = 2486; i <= 2489; ++i) dictionary[i] = 50;
            for (int i = 2493; i <= 2493; ++i) dictionary[i] = 50;
            for (int i = 2510; i <= 2510; ++i) dictionary[i] = 50;
            for (int i = 2524; i <= 2525; ++i) dictionary[i] = 50;
            for (int i = 2527; i <= 2529; ++i) dictionary[i] = 50;
            for (int i = 2544; i <= 2545; ++i) dictionary[i] = 50;
            for (int i = 2565; i <= 2570; ++i) dictionary[i] = 50;
            for (int i = 2575; i <= 2576; ++i) dictionary[i] = 50;
            for (int i = 2579; i <= 2600; ++i) dictionary[i] = 50;
            for (int i = 2602; i <= 2608; ++i) dictionary[i] = 50;
            for (int i = 2610; i <= 2611; ++i) dictionary[i] = 50;
            for (int i = 2613; i <= 2614; ++i) dictionary[i] = 50;
            for (int i = 2616; i <= 2617; ++i) dictionary[i] = 50;
            for (int i = 2649; i <= 2652; ++i) dictionary[i] = 50;
            for (int i = 2654; i <= 2654; ++i) dictionary[i] = 50;
            for (int i = 2674; i <= 2676; ++i) dictionary[i] = 50;
            for (int i = 2693; i <= 2701; ++i) dictionary[i] = 50;
            for (int i = 2703; i <= 2705; ++i) dictionary[i] = 50;
            for (int i = 2707; i <= 2728; ++i) dictionary[i] = 50;
            for (int i = 2730; i <= 2736; ++i) dictionary[i] = 50;
            for (int i = 2738; i <= 2739; ++i) dictionary[i] = 50;
            for (int i = 2741; i <= 2745; ++i) dictionary[i] = 50;
            for (int i = 2749; i <= 2749; ++i) dictionary[i] = 50;
            for (int i = 2768; i <= 2768; ++i) dictionary[i] = 50;
            for (int i = 2784; i <= 2785; ++i) dictionary[i] = 50;
            for (int i = 2821; i <= 2828; ++i) dictionary[i] = 50;
            for (int i = 2831; i <= 2832; ++i) dictionary[i] = 50;
            for (int i = 2835; i <= 2856; ++i) dictionary[i] = 50;
            for (int i = 2858; i <= 2864; ++i) dictionary[i] = 50;
            for (int i = 2866; i <= 2867; ++i) dictionary[i] = 50;
            for (int i = 2869; i <= 2873; ++i) dictionary[i] = 50;
            for (int i = 2877; i <= 2877; ++i) dictionary[i] = 50;
            for (int i = 2908; i <= 2909; ++i) dictionary[i] = 50;
            for (int i = 2911; i <= 2913; ++i) dictionary[i] = 50;
            for (int i = 2929; i <= 2929; ++i) dictionary[i] = 50;
            for (int i = 2947; i <= 2947; ++i) dictionary[i] = 50;
            for (int i = 2949; i <= 2954; ++i) dictionary[i] = 50;
            for (int i = 2958; i <= 2960; ++i) dictionary[i] = 50;
            for (int i = 2962; i <= 2965; ++i) dictionary[i] = 50;
            for (int i = 2969; i <= 2970; ++i) dictionary[i] = 50;
            for (int i = 2972; i <= 2972; ++i) dictionary[i] = 50;
            for (int i = 2974; i <= 2975; ++i) dictionary[i] = 50;
            for (int i = 2979; i <= 2980; ++i) dictionary[i] = 50;
            for (int i = 2984; i <= 2986; ++i) dictionary[i] = 50;
            for (int i = 2990; i <= 3001; ++i) dictionary[i] = 50;
            for (int i = 3077; i <= 3084; ++i) dictionary[i] = 50;
            for (int i = 3086; i <= 3088; ++i) dictionary[i] = 50;
            for (int i = 3090; i <= 3112; ++i) dictionary[i] = 50;
            for (int i = 3114; i <= 3123; ++i) dictionary[i] = 50;
            for (int i = 3125; i <= 3129; ++i) dictionary[i] = 50;
            for (int i = 3168; i <= 3169; ++i) dictionary[i] = 50;
            for (int i = 3205; i <= 3212; ++i) dictionary[i] = 50;
            for (int i = 3214; i <= 3216; ++i) dictionary[i] = 50;
            for (int i = 3218; i <= 3240; ++i) dictionary[i] = 50;
            for (int i = 3242; i <= 3251; ++i) dictionary[i] = 50;
            for (int i = 3253; i <= 3257; ++i) dictionary[i] = 50;
            for (int i = 3261; i <= 3261; ++i) dictionary[i] = 50;
            for (int i = 3294; i <= 3294; ++i) dictionary[i] = 50;
            for (int i = 3296; i <= 3297; ++i) dictionary[i] = 50;
            for (int i = 3333; i <= 3340; ++i) dictionary[i] = 50;
            for (int i = 3342; i <= 3344; ++i) dictionary[i] = 50;
            for (int i = 3346; i <= 3368; ++i) dictionary[i] = 50;
            for (int i = 3370; i <= 3385; ++i) dictionary[i] = 50;
            for (int i = 3424; i <= 3425; ++i) dictionary[i] = 50;
            for (int i = 3461; i <= 3478; ++i) dictionary[i] = 50;
            for (int i = 3482; i <= 3505; ++i) dictionary[i] = 50;
            for (int i = 3507; i <= 3515; ++i) dictionary[i] = 50;
            for (int i = 3517; i <= 3517; ++i) dictionary[i] = 50;
            for (int i = 3520; i <= 3526; ++i) dictionary[i] = 50;
            for (int i = 3585; i <= 3632; ++i) dictionary[i] = 50;
            for (int i = 3634; i <= 3635; ++i) dictionary[i] = 50;
            for (int i = 3648; i <= 3654; ++i) dictionary[i] = 50;
            for (int i = 3713; i <= 3714; ++i) dictionary[i] = 50;
            for (int i = 3716; i <= 3716; ++i) dictionary[i] = 50;
            for (int i = 3719; i <= 3720; ++i) dictionary[i] = 50;
            for (int i = 3722; i <= 3722; ++i) dictionary[i] = 50;
            for (int i = 3725; i <= 3725; ++i) dictionary[i] = 50;
            for (int i = 3732; i <= 3735; ++i) dictionary[i] = 50;
            for (int i = 3737; i <= 3743; ++i) dictionary[i] = 50;
            for (int i = 3745; i <= 3747; ++i) dictionary[i] = 50;
            for (int i = 3749; i <= 3749; ++i) dictionary[i] = 50;
            for (int i = 3751; i <= 3751; ++i) dictionary[i] = 50;
            for (int i = 3754; i <= 3755; ++i) dictionary[i] = 50;
            for (int i = 3757; i <= 3760; ++i) dictionary[i] = 50;
            for (int i = 3762; i <= 3763; ++i) dictionary[i] = 50;
            for (int i = 3773; i <= 3773; ++i) dictionary[i] = 50;
            for (int i = 3776; i <= 3780; ++i) dictionary[i] = 50;
            for (int i = 3782; i <= 3782; ++i) dictionary[i] = 50;
            for (int i = 3804; i <= 3805; ++i) dictionary[i] = 50;
            for (int i = 3840; i <= 3840; ++i) dictionary[i] = 50;
            for (int i = 3904; i <= 3911; ++i) dictionary[i] = 50;
            for (int i = 3913; i <= 3946; ++i) dictionary[i] = 50;
            for (int i = 3976; i <= 3979; ++i) dictionary[i] = 50;
            for (int i = 4096; i <= 4129; ++i) dictionary[i] = 50;
            for (int i = 4131; i <= 4135; ++i) dictionary[i] = 50;
            for (int i = 4137; i <= 4138; ++i) dictionary[i] = 50;
            for (int i = 4176; i <= 4181; ++i) dictionary[i] = 50;
            for (int i = 4256; i <= 4293; ++i) dictionary[i] = 50;
            for (int i = 4304; i <= 4346; ++i) dictionary[i] = 50;
            for (int i = 4348; i <= 4348; ++i) dictionary[i] = 50;
            for (int i = 4352; i <= 4441; ++i) dictionary[i] = 50;
            for (int i = 4447; i <= 4514; ++i) dictionary[i] = 50;
            for (int i = 4520; i <= 4601; ++i) dictionary[i] = 50;
            for (int i = 4608; i <= 4680; ++i) dictionary[i] = 50;
            for (int i = 4682; i <= 4685; ++i) dictionary[i] = 50;
            for (int i = 4688; i <= 4694; ++i) dictionary[i] = 50;
            for (int i = 4696; i <= 4696; ++i) dictionary[i] = 50;
            for (int i = 4698; i <= 4701; ++i) dictionary[i] = 50;
            for (int i = 4704; i <= 4744; ++i) dictionary[i] = 50;
            for (int i = 4746; i <= 4749; ++i) dictionary[i] = 50;
            for (int i = 4752; i <= 4784; ++i) dictionary[i] = 50;
            for (int i = 4786; i <= 4789; ++i) dictionary[i] = 50;
            for (int i = 4792; i <= 4798; ++i) dictionary[i] = 50;
            for (int i = 4800; i <= 4800; ++i) dictionary[i] = 50;
            for (int i = 4802; i <= 4805; ++i) dictionary[i] = 50;
            for (int i = 4808; i <= 4822; ++i) dictionary[i] = 50;
            for (int i = 4824; i <= 4880; ++i) dictionary[i] = 50;
            for (int i = 4882; i <= 4885; ++i) dictionary[i] = 50;
            for (int i = 4888; i <= 4954; ++i) dictionary[i] = 50;
            for (int i = 4992; i <= 5007; ++i) dictionary[i] = 50;
            for (int i = 5024; i <= 5108; ++i) dictionary[i] = 50;
            for (int i = 5121; i <= 5740; ++i) dictionary[i] = 50;
            for (int i = 5743; i <= 5750; ++i) dictionary[i] = 50;
            for (int i = 5761; i <= 5786; ++i) dictionary[i] = 50;
            for (int i = 5792; i <= 5866; ++i) dictionary[i] = 50;
            for (int i = 5870; i <= 5872; ++i) dictionary[i] = 50;
            for (int i = 5888; i <= 5900; ++i) dictionary[i] = 50;
            for (int i = 5902; i <= 5905; ++i) dictionary[i] = 50;
            for (int i = 5920; i <= 5937; ++i) dictionary[i] = 50;
            for (int i = 5952; i <= 5969; ++i) dictionary[i] = 50;
            for (int i = 5984; i <= 5996; ++i) dictionary[i] = 50;
            for (int i = 5998; i <= 6000; ++i) dictionary[i] = 50;
            for (int i = 6016; i <= 6067; ++i) dictionary[i] = 50;
            for (int i = 6103; i <= 6103; ++i) dictionary[i] = 50;
            for (int i = 6108; i <= 6108; ++i) dictionary[i] = 50;
            for (int i = 6176; i <= 6263; ++i) dictionary[i] = 50;
            for (int i = 6272; i <= 6312; ++i) dictionary[i] = 50;
            for (int i = 6400; i <= 6428; ++i) dictionary[i] = 50;
            for (int i = 6480; i <= 6509; ++i) dictionary[i] = 50;
            for (int i = 6512; i <= 6516; ++i) dictionary[i] = 50;
            for (int i = 6528; i <= 6569; ++i) dictionary[i] = 50;
            for (int i = 6593; i <= 6599; ++i) dictionary[i] = 50;
            for (int i = 6656; i <= 6678; ++i) dictionary[i] = 50;
            for (int i = 6917; i <= 6963; ++i) dictionary[i] = 50;
            for (int i = 6981; i <= 6987; ++i) dictionary[i] = 50;
            for (int i = 7424; i <= 7615; ++i) dictionary[i] = 50;
            for (int i = 7680; i <= 7835; ++i) dictionary[i] = 50;
            for (int i = 7840; i <= 7929; ++i) dictionary[i] = 50;
            for (int i = 7936; i <= 7957; ++i) dictionary[i] = 50;
            for (int i = 7960; i <= 7965; ++i) dictionary[i] = 50;
            for (int i = 7968; i <= 8005; ++i) dictionary[i] = 50;
            for (int i = 8008; i <= 8013; ++i) dictionary[i] = 50;
            for (int i = 8016; i <= 8023; ++i) dictionary[i] = 50;
            for (int i = 8025; i <= 8025; ++i) dictionary[i] = 50;
            for (int i = 8027; i <= 8027; ++i) dictionary[i] = 50;
            for (int i = 8029; i <= 8029; ++i) dictionary[i] = 50;
            for (int i = 8031; i <= 8061; ++i) dictionary[i] = 50;
            for (int i = 8064; i <= 8116; ++i) dictionary[i] = 50;
            for (int i = 8118; i <= 8124; ++i) dictionary[i] = 50;
            for (int i = 8126; i <= 8126; ++i) dictionary[i] = 50;
            for (int i = 8130; i <= 8132; ++i) dictionary[i] = 50;
            for (int i = 8134; i <= 8140; ++i) dictionary[i] = 50;
            for (int i = 8144; i <= 8147; ++i) dictionary[i] = 50;
            for (int i = 8150; i <= 8155; ++i) dictionary[i] = 50;
            for (int i = 8160; i <= 8172; ++i) dictionary[i] = 50;
            for (int i = 8178; i <= 8180; ++i) dictionary[i] = 50;
            for (int i = 8182; i <= 8188; ++i) dictionary[i] = 50;
            for (int i = 8305; i <= 8305; ++i) dictionary[i] = 50;
            for (int i = 8319; i <= 8319; ++i) dictionary[i] = 50;
            for (int i = 8336; i <= 8340; ++i) dictionary[i] = 50;
            for (int i = 8450; i <= 8450; ++i) dictionary[i] = 50;
            for (int i = 8455; i <= 8455; ++i) dictionary[i] = 50;
            for (int i = 8458; i <= 8467; ++i) dictionary[i] = 50;
            for (int i = 8469; i <= 8469; ++i) dictionary[i] = 50;
            for (int i = 8473; i <= 8477; ++i) dictionary[i] = 50;
            for (int i = 8484; i <= 8484; ++i) dictionary[i] = 50;
            for (int i = 8486; i <= 8486; ++i) dictionary[i] = 50;
            for (int i = 8488; i <= 8488; ++i) dictionary[i] = 50;
            for (int i = 8490; i <= 8493; ++i) dictionary[i] = 50;
            for (int i = 8495; i <= 8505; ++i) dictionary[i] = 50;
            for (int i = 8508; i <= 8511; ++i) dictionary[i] = 50;
            for (int i = 8517; i <= 8521; ++i) dictionary[i] = 50;
            for (int i = 8526; i <= 8526; ++i) dictionary[i] = 50;
            for (int i = 8544; i <= 8580; ++i) dictionary[i] = 50;
            for (int i = 11264; i <= 11310; ++i) dictionary[i] = 50;
            for (int i = 11312; i <= 11358; ++i) dictionary[i] = 50;
            for (int i = 11360; i <= 11372; ++i) dictionary[i] = 50;
            for (int i = 11380; i <= 11383; ++i) dictionary[i] = 50;
            for (int i = 11392; i <= 11492; ++i) dictionary[i] = 50;
            for (int i = 11520; i <= 11557; ++i) dictionary[i] = 50;
            for (int i = 11568; i <= 11621; ++i) dictionary[i] = 50;
            for (int i = 11631; i <= 11631; ++i) dictionary[i] = 50;
            for (int i = 11648; i <= 11670; ++i) dictionary[i] = 50;
            for (int i = 11680; i <= 11686; ++i) dictionary[i] = 50;
            for (int i = 11688; i <= 11694; ++i) dictionary[i] = 50;
            for (int i = 11696; i <= 11702; ++i) dictionary[i] = 50;
            for (int i = 11704; i <= 11710; ++i) dictionary[i] = 50;
            for (int i = 11712; i <= 11718; ++i) dictionary[i] = 50;
            for (int i = 11720; i <= 11726; ++i) dictionary[i] = 50;
            for (int i = 11728; i <= 11734; ++i) dictionary[i] = 50;
            for (int i = 11736; i <= 11742; ++i) dictionary[i] = 50;
            for (int i = 12293; i <= 12295; ++i) dictionary[i] = 50;
            for (int i = 12321; i <= 12329; ++i) dictionary[i] = 50;
            for (int i = 12337; i <= 12341; ++i) dictionary[i] = 50;
            for (int i = 12344; i <= 12348; ++i) dictionary[i] = 50;
            for (int i = 12353; i <= 12438; ++i) dictionary[i] = 50;
            for (int i = 12445; i <= 12447; ++i) dictionary[i] = 50;
            for (int i = 12449; i <= 12538; ++i) dictionary[i] = 50;
            for (int i = 12540; i <= 12543; ++i) dictionary[i] = 50;
            for (int i = 12549; i <= 12588; ++i) dictionary[i] = 50;
            for (int i = 12593; i <= 12686; ++i) dictionary[i] = 50;
            for (int i = 12704; i <= 12727; ++i) dictionary[i] = 50;
            for (int i = 12784; i <= 12799; ++i) dictionary[i] = 50;
            // Each iteration writes one entry, so this block alone adds 6,582 keys; the lookup in
            // NextTokenImpl is still one hash probe per token.
            for (int i = 13312; i <= 19893; ++i) dictionary[i] = 50;
            for (int i = 19968; i <= 40891; ++i) dictionary[i] = 50;
            for (int i = 40960; i <= 42124; ++i) dictionary[i] = 50;
            for (int i = 42775; i <= 42778; ++i) dictionary[i] = 50;
            for (int i = 43008; i <= 43009; ++i) dictionary[i] = 50;
            for (int i = 43011; i <= 43013; ++i) dictionary[i] = 50;
            for (int i = 43015; i <= 43018; ++i) dictionary[i] = 50;
            for (int i = 43020; i <= 43042; ++i) dictionary[i] = 50;
            for (int i = 43072; i <= 43123; ++i) dictionary[i] = 50;
            // Another large block of 11,172 codes mapped to state 50; blocks like this make up
            // most of the table's size and of the cost of building it once.
            for (int i = 44032; i <= 55203; ++i) dictionary[i] = 50;
            for (int i = 63744; i <= 64045; ++i) dictionary[i] = 50;
            for (int i = 64048; i <= 64106; ++i) dictionary[i] = 50;
            for (int i = 64112; i <= 64217; ++i) dictionary[i] = 50;
            for (int i = 64256; i <= 64262; ++i) dictionary[i] = 50;
            for (int i = 64275; i <= 64279; ++i) dictionary[i] = 50;
            for (int i = 64285; i <= 64285; ++i) dictionary[i] = 50;
            for (int i = 64287; i <= 64296; ++i) dictionary[i] = 50;
            for (int i = 64298; i <= 64310; ++i) dictionary[i] = 50;
            for (int i = 64312; i <= 64316; ++i) dictionary[i] = 50;
            for (int i = 64318; i <= 64318; ++i) dictionary[i] = 50;
            for (int i = 64320; i <= 64321; ++i) dictionary[i] = 50;
            for (int i = 64323; i <= 64324; ++i) dictionary[i] = 50;
            for (int i = 64326; i <= 64433; ++i) dictionary[i] = 50;
            for (int i = 64467; i <= 64829; ++i) dictionary[i] = 50;
            for (int i = 64848; i <= 64911; ++i) dictionary[i] = 50;
            for (int i = 64914; i <= 64967; ++i) dictionary[i] = 50;
            for (int i = 65008; i <= 65019; ++i) dictionary[i] = 50;
            for (int i = 65136; i <= 65140; ++i) dictionary[i] = 50;
            for (int i = 65142; i <= 65276; ++i) dictionary[i] = 50;
            for (int i = 65313; i <= 65338; ++i) dictionary[i] = 50;
            for (int i = 65345; i <= 65370; ++i) dictionary[i] = 50;
            for (int i = 65382; i <= 65470; ++i) dictionary[i] = 50;
            for (int i = 65474; i <= 65479; ++i) dictionary[i] = 50;
            for (int i = 65482; i <= 65487; ++i) dictionary[i] = 50;
            for (int i = 65490; i <= 65495; ++i) dictionary[i] = 50;
            for (int i = 65498; i <= 65500; ++i) dictionary[i] = 50;
            // Codes 48–57 are ASCII digits. They and the ranges that follow get state 4, which
            // enters L4. Unlike L50, L4 has no '#' transition, so a token that starts with one of
            // these codes cannot become an Extent+1 token.
            for (int i = 48; i <= 57; ++i) dictionary[i] = 4;
            for (int i = 768; i <= 879; ++i) dictionary[i] = 4;
            for (int i = 1155; i <= 1158; ++i) dictionary[i] = 4;
            for (int i = 1425; i <= 1469; ++i) dictionary[i] = 4;
            for (int i = 1471; i <= 1471; ++i) dictionary[i] = 4;
            for (int i = 1473; i <= 1474; ++i) dictionary[i] = 4;
            for (int i = 1476; i <= 1477; ++i) dictionary[i] = 4;
            for (int i = 1479; i <= 1479; ++i) dictionary[i] = 4;
            for (int i = 1536; i <= 1539; ++i) dictionary[i] = 4;
            for (int i = 1552; i <= 1557; ++i) dictionary[i] = 4;
            for (int i = 1611; i <= 1630; ++i) dictionary[i] = 4;
            for (int i = 1632; i <= 1641; ++i) dictionary[i] = 4;
            for (int i = 1648; i <= 1648; ++i) dictionary[i] = 4;
            for (int i = 1750; i <= 1757; ++i) dictionary[i] = 4;
            for (int i = 1759; i <= 1764; ++i) dictionary[i] = 4;
            for (int i = 1767; i <= 1768; ++i) dictionary[i] = 4;
            for (int i = 1770; i <= 1773; ++i) dictionary[i] = 4;
            for (int i = 1776; i <= 1785; ++i) dictionary[i] = 4;
            for (int i = 1807; i <= 1807; ++i) dictionary[i] = 4;
            for (int i = 1809; i <= 1809; ++i) dictionary[i] = 4;
            for (int i = 1840; i <= 1866; ++i) dictionary[i] = 4;
            for (int i = 1958; i <= 1968; ++i) dictionary[i] = 4;
            for (int i = 1984; i <= 1993; ++i) dictionary[i] = 4;
            for (int i = 2027; i <= 2035; ++i) dictionary[i] = 4;
            for (int i = 2305; i <= 2307; ++i) dictionary[i] = 4;
            for (int i = 2364; i <= 2364; ++i) dictionary[i] = 4;
            for (int i = 2366; i <= 2381; ++i) dictionary[i] = 4;
            for (int i = 2385; i <= 2388; ++i) dictionary[i] = 4;
            for (int i = 2402; i <= 2403; ++i) dictionary[i] = 4;
            for (int i = 2406; i <= 2415; ++i) dictionary[i] = 4;
            for (int i = 2433; i <= 2435; ++i) dictionary[i] = 4;
            for (int i = 2492; i <= 2492; ++i) dictionary[i] = 4;
            for (int i = 2494; i <= 2500; ++i) dictionary[i] = 4;
            for (int i = 2503; i <= 2504; ++i) dictionary[i] = 4;
            for (int i = 2507; i <= 2509; ++i) dictionary[i] = 4;
            for (int i = 2519; i <= 2519; ++i) dictionary[i] = 4;
            for (int i = 2530; i <= 2531; ++i) dictionary[i] = 4;
            for (int i = 2534; i <= 2543; ++i) dictionary[i] = 4;
            for (int i = 2561; i <= 2563; ++i) dictionary[i] = 4;
            for (int i = 2620; i <= 2620; ++i) dictionary[i] = 4;
            for (int i = 2622; i <= 2626; ++i) dictionary[i] = 4;
            for (int i = 2631; i <= 2632; ++i) dictionary[i] = 4;
            for (int i = 2635; i <= 2637; ++i) dictionary[i] = 4;
            for (int i = 2662; i <= 2673; ++i) dictionary[i] = 4;
            for (int i = 2689; i <= 2691; ++i) dictionary[i] = 4;
            for (int i = 2748; i <= 2748; ++i) dictionary[i] = 4;
            for (int i = 2750; i <= 2757; ++i) dictionary[i] = 4;
            for (int i = 2759; i <= 2761; ++i) dictionary[i] = 4;
            for (int i = 2763; i <= 2765; ++i) dictionary[i] = 4;
            for (int i = 2786; i <= 2787; ++i) dictionary[i] = 4;
            for (int i = 2790; i <= 2799; ++i) dictionary[i] = 4;
            for (int i = 2817; i <= 2819; ++i) dictionary[i] = 4;
            for (int i = 2876; i <= 2876; ++i) dictionary[i] = 4;
            for (int i = 2878; i <= 2883; ++i) dictionary[i] = 4;
            for (int i = 2887; i <= 2888; ++i) dictionary[i] = 4;
            for (int i = 2891; i <= 2893; ++i) dictionary[i] = 4;
            for (int i = 2902; i <= 2903; ++i) dictionary[i] = 4;
            for (int i = 2918; i <= 2927; ++i) dictionary[i] = 4;
            for (int i = 2946; i <= 2946; ++i) dictionary[i] = 4;
            for (int i = 3006; i <= 3010; ++i) dictionary[i] = 4;
            for (int i = 3014; i <= 3016; ++i) dictionary[i] = 4;
            for (int i = 3018; i <= 3021; ++i) dictionary[i] = 4;
            for (int i = 3031; i <= 3031; ++i) dictionary[i] = 4;
            for (int i = 3046; i <= 3055; ++i) dictionary[i] = 4;
            for (int i = 3073; i <= 3075; ++i) dictionary[i] = 4;
            for (int i = 3134; i <= 3140; ++i) dictionary[i] = 4;
            for (int i = 3142; i <= 3144; ++i) dictionary[i] = 4;
            for (int i = 3146; i <= 3149; ++i) dictionary[i] = 4;
            for (int i = 3157; i <= 3158; ++i) dictionary[i] = 4;
            for (int i = 3174; i <= 3183; ++i) dictionary[i] = 4;
            for (int i = 3202; i <= 3203; ++i) dictionary[i] = 4;
            for (int i = 3260; i <= 3260; ++i) dictionary[i] = 4;
            for (int i = 3262; i <= 3268; ++i) dictionary[i] = 4;
            for (int i = 3270; i <= 3272; ++i) dictionary[i] = 4;
            for (int i = 3274; i <= 3277; ++i) dictionary[i] = 4;
            for (int i = 3285; i <= 3286; ++i) dictionary[i] = 4;
            for (int i = 3298; i <= 3299; ++i) dictionary[i] = 4;
            for (int i = 3302; i <= 3311; ++i) dictionary[i] = 4;
            for (int i = 3330; i <= 3331; ++i) dictionary[i] = 4;
            for (int i = 3390; i <= 3395; ++i) dictionary[i] = 4;
            for (int i = 3398; i <= 3400; ++i) dictionary[i] = 4;
            for (int i = 3402; i <= 3405; ++i) dictionary[i] = 4;
            for (int i = 3415; i <= 3415; ++i) dictionary[i] = 4;
            for (int i = 3430; i <= 3439; ++i) dictionary[i] = 4;
            for (int i = 3458; i <= 3459; ++i) dictionary[i] = 4;
            for (int i = 3530; i <= 3530; ++i) dictionary[i] = 4;
            for (int i = 3535; i <= 3540; ++i) dictionary[i] = 4;
            for (int i = 3542; i <= 3542; ++i) dictionary[i] = 4;
            for (int i = 3544; i <= 3551; ++i) dictionary[i] = 4;
            for (int i = 3570; i <= 3571; ++i) dictionary[i] = 4;
            for (int i = 3633; i <= 3633; ++i) dictionary[i] = 4;
            for (int i = 3636; i <= 3642; ++i) dictionary[i] = 4;
            for (int i = 3655; i <= 3662; ++i) dictionary[i] = 4;
            for (int i = 3664; i <= 3673; ++i) dictionary[i] = 4;
            for (int i = 3761; i <= 3761; ++i) dictionary[i] = 4;
            for (int i = 3764; i <= 3769; ++i) dictionary[i] = 4;
            for (int i = 3771; i <= 3772; ++i) dictionary[i] = 4;
            for (int i = 3784; i <= 3789; ++i) dictionary[i] = 4;
            for (int i = 3792; i <= 3801; ++i) dictionary[i] = 4;
            for (int i = 3864; i <= 3865; ++i) dictionary[i] = 4;
            for (int i = 3872; i <= 3881; ++i) dictionary[i] = 4;
            for (int i = 3893; i <= 3893; ++i) dictionary[i] = 4;
            for (int i = 3895; i <= 3895; ++i) dictionary[i] = 4;
            for (int i = 3897; i <= 3897; ++i) dictionary[i] = 4;
            for (int i = 3902; i <= 3903; ++i) dictionary[i] = 4;
            for (int i = 3953; i <= 3972; ++i) dictionary[i] = 4;
            for (int i = 3974; i <= 3975; ++i) dictionary[i] = 4;
            for (int i = 3984; i <= 3991; ++i) dictionary[i] = 4;
            for (int i = 3993; i <= 4028; ++i) dictionary[i] = 4;
            for (int i = 4038; i <= 4038; ++i) dictionary[i] = 4;
            for (int i = 4140; i <= 4146; ++i) dictionary[i] = 4;
            for (int i = 4150; i <= 4153; ++i) dictionary[i] = 4;
            for (int i = 4160; i <= 4169; ++i) dictionary[i] = 4;
            for (int i = 4182; i <= 4185; ++i) dictionary[i] = 4;
            for (int i = 4959; i <= 4959; ++i) dictionary[i] = 4;
            for (int i = 5906; i <= 5908; ++i) dictionary[i] = 4;
            for (int i = 5938; i <= 5940; ++i) dictionary[i] = 4;
            for (int i = 5970; i <= 5971; ++i) dictionary[i] = 4;
            for (int i = 6002; i <= 6003; ++i) dictionary[i] = 4;
            for (int i = 6068; i <= 6099; ++i) dictionary[i] = 4;
            for (int i = 6109; i <= 6109; ++i) dictionary[i] = 4;
            for (int i = 6112; i <= 6121; ++i) dictionary[i] = 4;
            for (int i = 6155; i <= 6157; ++i) dictionary[i] = 4;
            for (int i = 6160; i <= 6169; ++i) dictionary[i] = 4;
            for (int i = 6313; i <= 6313; ++i) dictionary[i] = 4;
            for (int i = 6432; i <= 6443; ++i) dictionary[i] = 4;
            for (int i = 6448; i <= 6459; ++i) dictionary[i] = 4;
            for (int i = 6470; i <= 6479; ++i) dictionary[i] = 4;
            for (int i = 6576; i <= 6592; ++i) dictionary[i] = 4;
            for (int i = 6600; i <= 6601; ++i) dictionary[i] = 4;
            for (int i = 6608; i <= 6617; ++i) dictionary[i] = 4;
            for (int i = 6679; i <= 6683; ++i) dictionary[i] = 4;
            for (int i = 6912; i <= 6916; ++i) dictionary[i] = 4;
            for (int i = 6964; i <= 6980; ++i) dictionary[i] = 4;
            for (int i = 6992; i <= 7001; ++i) dictionary[i] = 4;
            for (int i = 7019; i <= 7027; ++i) dictionary[i] = 4;
            for (int i = 7616; i <= 7626; ++i) dictionary[i] = 4;
            for (int i = 7678; i <= 7679; ++i) dictionary[i] = 4;
            for (int i = 8203; i <= 8207; ++i) dictionary[i] = 4;
            for (int i = 8234; i <= 8238; ++i) dictionary[i] = 4;
            for (int i = 8255; i <= 8256; ++i) dictionary[i] = 4;
            for (int i = 8276; i <= 8276; ++i) dictionary[i] = 4;
            for (int i = 8288; i <= 8291; ++i) dictionary[i] = 4;
            for (int i = 8298; i <= 8303; ++i) dictionary[i] = 4;
            for (int i = 8400; i <= 8412; ++i) dictionary[i] = 4;
            for (int i = 8417; i <= 8417; ++i) dictionary[i] = 4;
            for (int i = 8421; i <= 8431; ++i) dictionary[i] = 4;
            for (int i = 12330; i <= 12335; ++i) dictionary[i] = 4;
            for (int i = 12441; i <= 12442; ++i) dictionary[i] = 4;
            for (int i = 43010; i <= 43010; ++i) dictionary[i] = 4;
            for (int i = 43014; i <= 43014; ++i) dictionary[i] = 4;
            for (int i = 43019; i <= 43019; ++i) dictionary[i] = 4;
            for (int i = 43043; i <= 43047; ++i) dictionary[i] = 4;
            for (int i = 64286; i <= 64286; ++i) dictionary[i] = 4;
            for (int i = 65024; i <= 65039; ++i) dictionary[i] = 4;
            for (int i = 65056; i <= 65059; ++i) dictionary[i] = 4;
            for (int i = 65075; i <= 65076; ++i) dictionary[i] = 4;
            for (int i = 65101; i <= 65103; ++i) dictionary[i] = 4;
            for (int i = 65296; i <= 65305; ++i) dictionary[i] = 4;
            for (int i = 65343; i <= 65343; ++i) dictionary[i] = 4;
            for (int i = 65529; i <= 65531; ++i) dictionary[i] = 4;
            // '#' (35) enters L2. L2 needs at least one name character after any run of '#' before
            // it accepts.
            dictionary[35] = 2;
            // '{' (123) enters L6 directly, so a bare brace body such as {abc} becomes an Extent+2
            // token: L6 takes a, b and c, '}' falls into L7, and the next character ends it.
            dictionary[123] = 6;
            // '$' (36) enters L5, which accepts only '{' next. A '$' followed by anything else
            // falls back to the base scanner.
            dictionary[36] = 5;
            // '_' (95) enters L51, which takes any further underscores and then continues the way
            // L50 does.
            dictionary[95] = 51;
            // A backslash (92) is handled inline in the switch. It must be followed by u or U and
            // hex digits.
            dictionary[92] = 52;
            // Maps the end-of-input value to -1, so the end of input becomes eofSym here and never
            // reaches the base scanner.
            dictionary[65536] = -1;
            // Assigned only after the table is complete. The static constructor finishes before
            // any instance can read start.
            start = dictionary;
        }

        /// <summary>
        /// Passes the buffer to the inherited scanner; this class sets no state of its own here.
        /// </summary>
        public Scanner(Zenletia.Parsers.Coco.Buffer buffer)
            : base(buffer)
        {
        }

        /// <summary>
        /// Gives the instance a keyword table and builds the shared table on first use. The first
        /// build runs base.InitLiterals so that the inherited static table exists, copies it into a
        /// builder, lets SetupLiterals add to it, and publishes the result.
        /// </summary>
        protected override void InitLiterals()
        {
            // An instance that already has a table skips everything below.
            if (literalKinds == null)
            {
                if (literalKinds0 == null)
                {
                    base.InitLiterals();

                    // The qualified name reaches the base class's literalKinds0, which the field
                    // in this class would otherwise shadow. ToBuilder leaves that immutable table
                    // unchanged, so the base scanner keeps its own keyword set.
                    var builder = Miberia.Pg.Sql.Parser.Scanner.literalKinds0.ToBuilder();
                    // A virtual call, so it runs this class's SetupLiterals, which first runs the
                    // inherited SetupLiterals on the same builder.
                    SetupLiterals(builder);
                    // Stores the new table only if the static field is still null. If two threads
                    // build at the same time, both produce a table but only the first to store it
                    // is kept; the other build is discarded.
                    System.Threading.Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
                }

                // Reads the static field after the exchange, so every instance, including one
                // whose own build lost the race, uses the single stored table.
                literalKinds = literalKinds0;
            }
        }

        /// <summary>
        /// Adds this dialect's keywords, each spelled in upper case, and maps them to token numbers
        /// from RedShiftTokens after the inherited entries from base.SetupLiterals.
        /// ImmutableDictionary's builder Add throws ArgumentException when the key is already
        /// present with a different value. A word the inherited setup already maps to another token
        /// therefore cannot be added here, while adding the same pair again leaves the table
        /// unchanged.
        /// </summary>
        protected override void SetupLiterals(System.Collections.Immutable.ImmutableDictionary<string, int>.Builder literalKinds)
        {
            base.SetupLiterals(literalKinds);

            // Insertion order has no effect on lookups, so a new word can go anywhere in this
            // list; what matters is that each key appears once with one token number.
            literalKinds.Add("ACCOUNT", RedShiftTokens._ACCOUNT);
            literalKinds.Add("ADDQUOTES", RedShiftTokens._ADDQUOTES);
            literalKinds.Add("ADX", RedShiftTokens._ADX);
            literalKinds.Add("ALLOWOVERWRITE", RedShiftTokens._ALLOWOVERWRITE);
            literalKinds.Add("APPROXIMATE", RedShiftTokens._APPROXIMATE);
            literalKinds.Add("ARN", RedShiftTokens._ARN);
            literalKinds.Add("ASSUMEROLE", RedShiftTokens._ASSUMEROLE);
            literalKinds.Add("AUTO", RedShiftTokens._AUTO);
            literalKinds.Add("AZ64", RedShiftTokens._AZ64);
            literalKinds.Add("BINDING", RedShiftTokens._BINDING);
            literalKinds.Add("BYTEDICT", RedShiftTokens._BYTEDICT);
            literalKinds.Add("BZIP2", RedShiftTokens._BZIP2);
            literalKinds.Add("CANCEL", RedShiftTokens._CANCEL);
            literalKinds.Add("CASE_INSENSITIVE", RedShiftTokens._CASE_INSENSITIVE);
            literalKinds.Add("CASE_SENSITIVE", RedShiftTokens._CASE_SENSITIVE);
            literalKinds.Add("CLEANPATH", RedShiftTokens._CLEANPATH);
            literalKinds.Add("COMPOUND", RedShiftTokens._COMPOUND);
            literalKinds.Add("CONJUNCTION", RedShiftTokens._CONJUNCTION);
            literalKinds.Add("CONTINUE_HANDLER", RedShiftTokens._CONTINUE_HANDLER);
            literalKinds.Add("DATASHARE", RedShiftTokens._DATASHARE);
            literalKinds.Add("DATASHARES", RedShiftTokens._DATASHARES);
            literalKinds.Add("DEFLATE", RedShiftTokens._DEFLATE);
            literalKinds.Add("DELIMITED", RedShiftTokens._DELIMITED);
            literalKinds.Add("DELTA32K", RedShiftTokens._DELTA32K);
            literalKinds.Add("DISTKEY", RedShiftTokens._DISTKEY);
            literalKinds.Add("DISTSTYLE", RedShiftTokens._DISTSTYLE);
            literalKinds.Add("ENCODE", RedShiftTokens._ENCODE);
            literalKinds.Add("EVEN", RedShiftTokens._EVEN);
            literalKinds.Add("EXIT_HANDLER", RedShiftTokens._EXIT_HANDLER);
            literalKinds.Add("EXPLAIN", RedShiftTokens._EXPLAIN);
            literalKinds.Add("EXPLICIT", RedShiftTokens._EXPLICIT);
            literalKinds.Add("EXTERNALID", RedShiftTokens._EXTERNALID);
            literalKinds.Add("FIXEDWIDTH", RedShiftTokens._FIXEDWIDTH);
            literalKinds.Add("GB", RedShiftTokens._GB);
            literalKinds.Add("HLLSKETCH", RedShiftTokens._HLLSKETCH);
            literalKinds.Add("IAM_ROLE", RedShiftTokens._IAM_ROLE);
            literalKinds.Add("INCLUDENEW", RedShiftTokens._INCLUDENEW);
            literalKinds.Add("INPUTFORMAT", RedShiftTokens._INPUTFORMAT);
            literalKinds.Add("INTERLEAVED", RedShiftTokens._INTERLEAVED);
            literalKinds.Add("KB", RedShiftTokens._KB);
            literalKinds.Add("LAMBDA", RedShiftTokens._LAMBDA);
            literalKinds.Add("LINES", RedShiftTokens._LINES);
            literalKinds.Add("LZO", RedShiftTokens._LZO);
            literalKinds.Add("LZOP", RedShiftTokens._LZOP);
            literalKinds.Add("MANAGEDBY", RedShiftTokens._MANAGEDBY);
            literalKinds.Add("MASKING", RedShiftTokens._MASKING);
            literalKinds.Add("MAX_BATCH_ROWS", RedShiftTokens._MAX_BATCH_ROWS);
            literalKinds.Add("MAX_BATCH_SIZE", RedShiftTokens._MAX_BATCH_SIZE);
            literalKinds.Add("MAXFILESIZE", RedShiftTokens._MAXFILESIZE);
            literalKinds.Add("MB", RedShiftTokens._MB);
            literalKinds.Add("MODEL", RedShiftTokens._MODEL);
            literalKinds.Add("MOSTLY8", RedShiftTokens._MOSTLY8);
            literalKinds.Add("MOSTLY16", RedShiftTokens._MOSTLY16);
            literalKinds.Add("MOSTLY32", RedShiftTokens._MOSTLY32);
            literalKinds.Add("NAMESPACE", RedShiftTokens._NAMESPACE);
            literalKinds.Add("NONATOMIC", RedShiftTokens._NONATOMIC);
            literalKinds.Add("OFFLINE", RedShiftTokens._OFFLINE);
            literalKinds.Add("OBJECT_TRANSFORM", RedShiftTokens._OBJECT_TRANSFORM);
            literalKinds.Add("OUTPUTFORMAT", RedShiftTokens._OUTPUTFORMAT);
            literalKinds.Add("PARTITIONED", RedShiftTokens._PARTITIONED);
            literalKinds.Add("PERMISSIONS", RedShiftTokens._PERMISSIONS);
            literalKinds.Add("PREDICATE", RedShiftTokens._PREDICATE);
            literalKinds.Add("PROPERTIES", RedShiftTokens._PROPERTIES);
            literalKinds.Add("PROVIDER", RedShiftTokens._PROVIDER);
            literalKinds.Add("PUBLICACCESSIBLE", RedShiftTokens._PUBLICACCESSIBLE);
            literalKinds.Add("QUOTA", RedShiftTokens._QUOTA);
            literalKinds.Add("RAW", RedShiftTokens._RAW);
            literalKinds.Add("RCFILE", RedShiftTokens._RCFILE);
            literalKinds.Add("REGION", RedShiftTokens._REGION);
            literalKinds.Add("RETRY_TIMEOUT", RedShiftTokens._RETRY_TIMEOUT);
            literalKinds.Add("RLS", RedShiftTokens._RLS);
            literalKinds.Add("ROWGROUPSIZE", RedShiftTokens._ROWGROUPSIZE);
            literalKinds.Add("RUNLENGTH", RedShiftTokens._RUNLENGTH);
            literalKinds.Add("SAGEMAKER", RedShiftTokens._SAGEMAKER);
            literalKinds.Add("SEQUENCEFILE", RedShiftTokens._SEQUENCEFILE);
            literalKinds.Add("SERDE", RedShiftTokens._SERDE);
            literalKinds.Add("SERDEPROPERTIES", RedShiftTokens._SERDEPROPERTIES);
            literalKinds.Add("SNAPSHOT", RedShiftTokens._SNAPSHOT);
            literalKinds.Add("SORTKEY", RedShiftTokens._SORTKEY);
            literalKinds.Add("SUPER", RedShiftTokens._SUPER);
            literalKinds.Add("SYSDATE", RedShiftTokens._SYSDATE);
            literalKinds.Add("SYSLOG", RedShiftTokens._SYSLOG);
            literalKinds.Add("TB", RedShiftTokens._TB);
            literalKinds.Add("TERMINATED", RedShiftTokens._TERMINATED);
            literalKinds.Add("TEXT255", RedShiftTokens._TEXT255);
            literalKinds.Add("TEXT32K", RedShiftTokens._TEXT32K);
            literalKinds.Add("TEXTFILE", RedShiftTokens._TEXTFILE);
            literalKinds.Add("TIMEOUT", RedShiftTokens._TIMEOUT);
            literalKinds.Add("TOP", RedShiftTokens._TOP);
            literalKinds.Add("UNLOAD", RedShiftTokens._UNLOAD);
            literalKinds.Add("UNRESTRICTED", RedShiftTokens._UNRESTRICTED);
            literalKinds.Add("VIA", RedShiftTokens._VIA);
            literalKinds.Add("WALLET", RedShiftTokens._WALLET);
            literalKinds.Add("YES", RedShiftTokens._YES);
            literalKinds.Add("ZSTD", RedShiftTokens._ZSTD);
        }

        /// <summary>
        /// Scans one token that starts at ch. recEnd holds the end of the longest prefix accepted
        /// so far: states that may end a token set recEnd = pos before testing the next character,
        /// and L0 derives tlen from it. Each label either loops on itself, jumps to another label,
        /// falls through to the next label after AddCh, reaches done with t.kind set, or goes to L0
        /// and defers to the inherited scanner.
        /// </summary>
        protected override Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
        {
            // TryGetValue leaves state at 0 for a character that has no entry.
            start.TryGetValue(ch, out int state);
            // Characters without an entry never enter the automaton, so the inherited token rules
            // for them stay as they are.
            if (state == 0)
                return base.NextTokenImpl(recEnd);

            // Once a state is chosen, the first character always becomes part of the token,
            // including EmptyChar at state -1.
            AddCh();
            // Only the values stored in start reach this switch: -1, 2, 4, 5, 6, 50, 51 and 52.
            // The table produces none of the other cases.
            switch (state)
            {
                case -1: t.kind = eofSym; goto done;
                case  0: break;
                case  1: goto L1;
                case  2: goto L2;
                case  3: goto L3;
                case  4: goto L4;
                case  5: goto L5;
                case  6: goto L6;
                case  7: goto L7;
                case  8: goto L8;
                case  9: goto L9;
                case 10: goto L10;
                case 11: goto L11;
                case 12: goto L12;
                case 13: goto L13;
                case 14: goto L14;
                case 15: goto L15;
                case 16: goto L16;
                case 17: goto L17;
                case 18: goto L18;
                case 19: goto L19;
                case 20: goto L20;
                case 21: goto L21;
                case 22: goto L22;
                case 23: goto L23;
                case 24: goto L24;
                case 25: goto L25;
                case 26: goto L26;
                case 27: goto L27;
                case 28: goto L28;
                case 29: goto L29;
                case 30: goto L30;
                case 31: goto L31;
                case 32: goto L32;
                case 33: goto L33;
                case 34: goto L34;
                case 35: goto L35;
                case 36: goto L36;
                case 37: goto L37;
                case 38: goto L38;
                case 39: goto L39;
                case 40: goto L40;
                case 41: goto L41;
                case 42: goto L42;
                case 43: goto L43;
                case 44: goto L44;
                case 45: goto L45;
                case 46: goto L46;
                case 47: goto L47;
                case 48: goto L48;
                case 49: goto L49;
                case 50: goto L50;
                case 51: goto L51;
                case 52:
                    if (ch == 'u') { AddCh(); goto L59; }
                    else if (ch == 'U') { AddCh(); goto L60; }
                    else { break; }
                case 53: goto L52;
                case 54: goto L53;
                case 55: goto L54;
                case 56: goto L55;
                case 57: goto L56;
                case 58: goto L57;
                case 59: goto L58;
                case 60: goto L59;
                case 61: goto L60;
                case 62: goto L61;
                case 63: goto L62;
                case 64: goto L63;
                case 65: goto L64;
                case 66: goto L65;
                case 67: goto L66;
                case 68: goto L67;
                case 69: goto L68;
                case 70: goto L69;
                case 71: goto L70;
                // Goes straight to done without setting t.kind in this method.
                default: goto done;
            }

            // Fallback for any prefix that did not complete one of this automaton's tokens. tlen
            // is set from recEnd and t.pos, SetScannerBehindT is called, and the inherited
            // NextTokenImpl supplies the token. A plain name such as abc ends up here, because L50
            // sends every character other than '#', '{', '$', '\\' and name characters to L0.
            L0:
                tlen = recEnd - t.pos;
                SetScannerBehindT();
                return base.NextTokenImpl(recEnd);
            // Reached from L50 or L51 after a '#' inside a name, and it accepts at once: recEnd is
            // set, so abc# is already an Extent+1 token, and abc#_9 continues here. Characters at
            // or above 'a' are accepted only when their bit in Bits.anonym5 is set. (ch - 96) >> 4
            // picks a word and ch & 0xf picks a bit, which line up because 96 is a multiple of 16;
            // for example, 'b' (98) reads bit 2 of word 0.
            L1:
                recEnd = pos;
                if (ch == '#' || ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= '\uffff' && (Bits.anonym5[(ch - 96) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L1; }
                else { t.kind = PgSqlTokens.Extent + 1; goto done; }
            // Entered after a leading '#'. Further '#' characters loop here and the first name
            // character moves to L3, so ## alone falls back to L0 while #x or ##x become Extent+1.
            // Codes from U+00AA up are checked against Bits.partLetter with base 160, also a
            // multiple of 16.
            L2:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z' || ch >= '\u00aa' && ch <= '\uffff' && (Bits.partLetter[(ch - 160) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L3; }
                else if (ch == '#') { AddCh(); goto L2; }
                else { goto L0; }
            // Same acceptance test as L1, reached from L2. Each accepted character extends the
            // Extent+1 token, and recEnd follows its end.
            L3:
                recEnd = pos;
                if (ch == '#' || ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= '\uffff' && (Bits.anonym5[(ch - 96) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L3; }
                else { t.kind = PgSqlTokens.Extent + 1; goto done; }
            L4:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch >= '\u00b5' && ch <= '\uffff' && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L4; }
                else if (ch == '{') { AddCh(); goto L6; }
                else if (ch == '$') AddCh();
                else if (ch == '_') { AddCh(); goto L52; }
                else if (ch == '\\') { AddCh(); goto L37; }
                else { goto L0; }
            // Entered after '$', either as the first character or after a name. Only '{'
            // continues, falling through into L6, so a '$' not followed by '{' goes to L0.
            L5:
                if (ch == '{') AddCh();
                else { goto L0; }
            // Inside a brace body. Every character except line feed, carriage return, '"', '\\',
            // '{' and '}' stays here. '}' closes the body and falls into L7, and '\\' starts an
            // escape at L53. The other excluded characters go to L0, so a body can neither span
            // lines nor nest braces.
            L6:
                if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= '\uffff')
                { AddCh(); goto L6; }
                else if (ch == '}') AddCh();
                else if (ch == '\\') { AddCh(); goto L53; }
                else { goto L0; }
            // Just after '}': the token is already complete, so recEnd is set. A following name
            // character is added and falls through into L8 as a suffix, and a backslash opens a
            // suffix escape at L54. With nothing more, the token ends as Extent+2; for example,
            // a${b} goes through L50, L5, L6 and L7.
            L7:
                recEnd = pos;
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z' || ch >= '\u00aa' && ch <= '\uffff' && (Bits.partLetter[(ch - 160) >> 4] & (1 << (ch & 0xf))) != 0)
                {
                    AddCh();
                }
                else if (ch == '\\') { AddCh(); goto L54; }
                else { t.kind = PgSqlTokens.Extent + 2; goto done; }
            // Suffix after a closed body. Name characters loop, a backslash opens an escape at
            // L54, and any other character ends the Extent+2 token at the last recEnd.
            L8:
                recEnd = pos;
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z' || ch >= '\u00aa' && ch <= '\uffff' && (Bits.partLetter[(ch - 160) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L8; }
                else if (ch == '\\') { AddCh(); goto L54; }
                else { t.kind = PgSqlTokens.Extent + 2; goto done; }
            // After \x in a suffix, at least one hex digit is required; without one the token
            // falls back to L0.
            L9:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L10; }
                else { goto L0; }
            // One hex digit has been read after \x, and the token is acceptable here. A further
            // hex digit goes to L55, and a non-hex name character returns to the plain suffix at
            // L8; codes from U+00BA up are checked against Bits.anonym3 with base 176. Another
            // backslash starts a new escape.
            L10:
                recEnd = pos;
                if (ch >= 'G' && ch <= 'Z' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch >= '\u00ba' && ch <= '\uffff' && (Bits.anonym3[(ch - 176) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L8; }
                else if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto L55; }
                else if (ch == '\\') { AddCh(); goto L54; }
                else { t.kind = PgSqlTokens.Extent + 2; goto done; }
            L11:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L12; }
                else { goto L0; }
            L12:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L13; }
                else { goto L0; }
            L13:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L14; }
                else { goto L0; }
            L14:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L8; }
                else { goto L0; }
            // After \U in a suffix, L15 through L22 take exactly eight hex digits, as in
            // \U0000abcd, before returning to L8. Any non-hex character before the eighth digit
            // sends the token to L0.
            L15:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L16; }
                else { goto L0; }
            L16:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L17; }
                else { goto L0; }
            L17:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L18; }
                else { goto L0; }
            L18:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L19; }
                else { goto L0; }
            L19:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L20; }
                else { goto L0; }
            L20:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L21; }
                else { goto L0; }
            L21:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L22; }
                else { goto L0; }
            L22:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L8; }
                else { goto L0; }
            // After \x inside a brace body, at least one hex digit is required before L24.
            L23:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L24; }
                else { goto L0; }
            // One hex digit has been read after \x in a body. A character whose bit is set in
            // Bits.anonym4 (base 32) returns to the body, a hex digit goes to L57, '}' closes the
            // body and '\\' starts another escape. The bitmap test runs first, so a hex digit
            // reaches L57 only when that first test fails for it.
            L24:
                if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '\uffff' && (Bits.anonym4[(ch - 32) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L6; }
                else if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto L57; }
                else if (ch == '}') { AddCh(); goto L7; }
                else if (ch == '\\') { AddCh(); goto L53; }
                else { goto L0; }
            L25:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L26; }
                else { goto L0; }
            L26:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L27; }
                else { goto L0; }
            L27:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L28; }
                else { goto L0; }
            L28:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L6; }
                else { goto L0; }
            // After \U in a body, exactly eight hex digits (L29 to L36), then back to L6.
            L29:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L30; }
                else { goto L0; }
            L30:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L31; }
                else { goto L0; }
            L31:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L32; }
                else { goto L0; }
            L32:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L33; }
                else { goto L0; }
            L33:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L34; }
                else { goto L0; }
            L34:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L35; }
                else { goto L0; }
            L35:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L36; }
                else { goto L0; }
            L36:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L6; }
                else { goto L0; }
            L37:
                if (ch == 'u') AddCh();
                else if (ch == 'U') { AddCh(); goto L42; }
                else { goto L0; }
            L38:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L39; }
                else { goto L0; }
            L39:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L40; }
                else { goto L0; }
            L40:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L41; }
                else { goto L0; }
            L41:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L4; }
                else { goto L0; }
            // Eight-digit chain for \U in a name, L42 through L49, ending in L4.
            L42:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L43; }
                else { goto L0; }
            L43:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L44; }
                else { goto L0; }
            L44:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L45; }
                else { goto L0; }
            L45:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L46; }
                else { goto L0; }
            L46:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L47; }
                else { goto L0; }
            L47:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L48; }
                else { goto L0; }
            L48:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L49; }
                else { goto L0; }
            L49:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L4; }
                else { goto L0; }
            // Main loop for tokens that start at a state-50 character. '_' falls through into L51
            // and a name character loops. '#' moves to the accepting L1, '{' or '$' opens a brace
            // body, and '\\' starts an escape. Anything else, including the end of a plain name,
            // goes to L0. Codes from U+00B5 up are checked against Bits.anonym2 with base 176.
            L50:
                if (ch == '_') AddCh();
                else if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch >= '\u00b5' && ch <= '\uffff' && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L50; }
                else if (ch == '#') { AddCh(); goto L1; }
                else if (ch == '{') { AddCh(); goto L6; }
                else if (ch == '$') { AddCh(); goto L5; }
                else if (ch == '\\') { AddCh(); goto L37; }
                else { goto L0; }
            // Like L50, but reached after one or more '_' characters, which it keeps taking; its
            // other branches match those of L50.
            L51:
                if (ch == '_') { AddCh(); goto L51; }
                else if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch >= '\u00b5' && ch <= '\uffff' && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L50; }
                else if (ch == '#') { AddCh(); goto L1; }
                else if (ch == '{') { AddCh(); goto L6; }
                else if (ch == '$') { AddCh(); goto L5; }
                else if (ch == '\\') { AddCh(); goto L37; }
                else { goto L0; }
            // Underscore run inside a digit- or escape-started token. It returns to L4 on a name
            // character and, like L4, has no '#' branch, so 9_x# goes L4, L52, L4 and then falls
            // back to L0 on '#'.
            L52:
                if (ch == '_') { AddCh(); goto L52; }
                else if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z' || ch == '\u00aa' || ch >= '\u00b5' && ch <= '\uffff' && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L4; }
                else if (ch == '{') { AddCh(); goto L6; }
                else if (ch == '$') { AddCh(); goto L5; }
                else if (ch == '\\') { AddCh(); goto L37; }
                else { goto L0; }
            // Escapes inside a brace body: '0', '\\', a, b, f, n, r, t and v take one character
            // and return to L6, and x, u and U lead to the hex chains at L23, L25 and L29. Unlike
            // the suffix escapes in L54, these do not accept '"' or an apostrophe, so \" in a body
            // falls back to L0, while a bare apostrophe is an ordinary body character.
            L53:
                if (ch == '0' || ch == '\\' || ch >= 'a' && ch <= 'b' || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't' || ch == 'v')
                { AddCh(); goto L6; }
                else if (ch == 'x') { AddCh(); goto L23; }
                else if (ch == 'u') { AddCh(); goto L25; }
                else if (ch == 'U') { AddCh(); goto L29; }
                else { goto L0; }
            // Escapes in the suffix after a body. Besides the set in L53, they accept '"' and an
            // apostrophe, and x, u and U go to L9, L11 and L15.
            L54:
                if (ch == '"' || ch == '\'' || ch == '0' || ch == '\\' || ch >= 'a' && ch <= 'b' || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't' || ch == 'v')
                { AddCh(); goto L8; }
                else if (ch == 'x') { AddCh(); goto L9; }
                else if (ch == 'u') { AddCh(); goto L11; }
                else if (ch == 'U') { AddCh(); goto L15; }
                else { goto L0; }
            // Second hex digit after \x in a suffix, with the token still acceptable. A third hex
            // digit moves to L56, and a non-hex name character returns to L8.
            L55:
                recEnd = pos;
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto L56; }
                else if (ch >= 'G' && ch <= 'Z' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == '\u00aa' || ch == '\u00b5' || ch >= '\u00ba' && ch <= '\uffff' && (Bits.anonym3[(ch - 176) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L8; }
                else if (ch == '\\') { AddCh(); goto L54; }
                else { t.kind = PgSqlTokens.Extent + 2; goto done; }
            // Three hex digits have been read after \x. Any further name character, hex or not,
            // continues the plain suffix at L8, so the escape itself takes at most three digits.
            L56:
                recEnd = pos;
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z' || ch >= '\u00aa' && ch <= '\uffff' && (Bits.partLetter[(ch - 160) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L8; }
                else if (ch == '\\') { AddCh(); goto L54; }
                else { t.kind = PgSqlTokens.Extent + 2; goto done; }
            // Second hex digit after \x in a body. Here the hex test runs before the anonym4 test,
            // the reverse of L24, so a hex digit always moves on to L58.
            L57:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto L58; }
                else if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '\uffff' && (Bits.anonym4[(ch - 32) >> 4] & (1 << (ch & 0xf))) != 0)
                { AddCh(); goto L6; }
                else if (ch == '}') { AddCh(); goto L7; }
                else if (ch == '\\') { AddCh(); goto L53; }
                else { goto L0; }
            // Three hex digits have been read after \x in a body, and normal body characters
            // resume in L6.
            L58:
                if (ch <= '\t' || ch >= '\u000b' && ch <= '\f' || ch >= '\u000e' && ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= 'z' || ch == '|' || ch >= '~' && ch <= '\uffff')
                { AddCh(); goto L6; }
                else if (ch == '}') { AddCh(); goto L7; }
                else if (ch == '\\') { AddCh(); goto L53; }
                else { goto L0; }
            L59:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L61; }
                else { goto L0; }
            L60:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L62; }
                else { goto L0; }
            L61:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L63; }
                else { goto L0; }
            L62:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L64; }
                else { goto L0; }
            L63:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L65; }
                else { goto L0; }
            L64:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L66; }
                else { goto L0; }
            L65:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L4; }
                else { goto L0; }
            L66:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L67; }
                else { goto L0; }
            L67:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L68; }
                else { goto L0; }
            L68:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L69; }
                else { goto L0; }
            L69:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L70; }
                else { goto L0; }
            L70:
                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f')
                { AddCh(); goto L4; }
                else { goto L0; }
            // Common exit once t.kind is set. The token text is the first tlen characters of tval,
            // and a zero length gives the empty string without building one.
            done:
                t.val = tlen == 0 ? "" : new String(tval, 0, tlen);
                // Runs for tokens finished in this method; tokens from L0 and from the state-0
                // path are returned by the base method instead.
                OnNextTokenCore();
                return t;
        }

        /// <summary>
        /// Takes over a single-quoted literal when bit 0x20000000 of ScanState is set and ch is an
        /// apostrophe. ScanSingleQuotedLiteral always sets t.kind, so the inherited ExtendedScan
        /// runs only when that branch was not taken and t.kind is still -1. tstart is used only by
        /// the base call.
        /// </summary>
        protected override void ExtendedScan(ref int tstart)
        {
            int c = ScanState;
            var chars = GetPeekCharacters(3);

            if ((c & 0x20000000) != 0 && ch == '\'') //QuotedStringGoing
            {
                ScanSingleQuotedLiteral();
            }

            // A literal scanned above has already set t.kind, which keeps the base method from
            // scanning the same characters again.
            if (t.kind == -1)
                base.ExtendedScan(ref tstart);
        }

        /// <summary>
        /// Reads a literal that starts at the current apostrophe and ends at the first apostrophe
        /// that is not doubled. A doubled apostrophe, and a backslash followed by an apostrophe or
        /// a backslash, are each taken as a pair, so neither ends the literal. For 'it''s', the
        /// opening quote, i and t are added, the next quote sees a quote after it and both are
        /// added, then s, and the last quote stops the loop. t.kind becomes
        /// AnsiSqlTokens._STRINGCON.
        /// </summary>
        private void ScanSingleQuotedLiteral()
        {
            // Consumes the opening apostrophe so that the loop test starts on the first content
            // character. For an empty literal '' the loop stops at once and the second quote
            // becomes the closing one.
            AddCh();
            while (ShouldContinueScanning())
            {
                // Input ran out before a closing quote. The literal is left open, marked with
                // noSym, and no closing character is added.
                if (ch == EmptyChar)
                {
                    t.kind = noSym;
                    return;
                }
                // Looks one character past ch to tell a doubled or escaped quote from a closing
                // one.
                var chars = GetPeekCharacters(1);
                switch (ch)
                {
                    case Quote when chars[0] == Quote:
                    // The pair is added together, so in 'a\'b' the escaped apostrophe never
                    // reaches the loop test as a closing quote. For the same reason, a backslash
                    // just before the intended closing quote keeps the literal open. A backslash
                    // before any other character is added alone.
                    case Slash when chars[0] == Quote || chars[0] == Slash:
                        AddCh(); AddCh();
                        break;
                    default:
                        AddCh();
                        break;
                }
            }
            // The loop stops with ch on the closing apostrophe, which is added here so that the
            // token text holds both quotes.
            AddCh();
            t.kind = AnsiSqlTokens._STRINGCON;
        }

        /// <summary>
        /// True while ch is not an apostrophe, or is one followed by another apostrophe, which the
        /// loop then adds as a pair. The lookahead here comes from buffer.Peek(), while the loop
        /// uses GetPeekCharacters(1).
        /// </summary>
        private bool ShouldContinueScanning() =>
            ch != Quote || ch == Quote && buffer.Peek() == Quote;
    }
}
