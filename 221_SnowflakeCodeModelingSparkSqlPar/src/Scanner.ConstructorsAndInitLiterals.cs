/*
 * Sets up a scanner that extends Miberia.AnsiSql.Parser.Scanner and changes two things: the static
 * start table, which maps a token's first character to the state the scanner enters, and the
 * literal table that each instance reads. The static constructor fills maxT, noSym and start once,
 * before the type is first used, so all instances share the same tables. InitLiterals builds one
 * shared, immutable literal table on first need: it copies the base class's table, lets
 * SetupLiterals change the copy, publishes it, and then points the instance's literalKinds at it.
 * The constructor passes its buffer unchanged to the base constructor.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Snowflake.CodeModeling.Spark.Sql.Parser {
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using Snowflake.CodeModeling.Spark.Sql;


	public partial class Scanner : Miberia.AnsiSql.Parser.Scanner {
		/// <summary>
		/// Keeps no state of its own; the tables it reads come from the static constructor and from
		/// InitLiterals.
		/// </summary>
		public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) { }

		/// <summary>
		/// Runs once, before the first instance is created or a static member is used, so the
		/// shared tables are complete before any token is read. The ranges below never overlap, and
		/// each single-key assignment at the end hits a code that no range covers, so no entry is
		/// written twice.
		/// </summary>
		static Scanner() {
			// maxT is placed 11 above the base's Tokens.Extent, so it moves with the base's token
			// count; with an Extent of 100 it would become 111.
			maxT = Miberia.AnsiSql.Parser.Tokens.Extent + 11;
			// noSym gets the very same expression as maxT, so the two stay equal however the
			// base's Tokens.Extent changes.
			noSym = Miberia.AnsiSql.Parser.Tokens.Extent + 11;
			// Keys are character codes and values are start states. 128 is only the initial
			// capacity; the dictionary grows as the loops below add tens of thousands of keys.
			start = new Dictionary<int, int>(128);
			// Bounds are inclusive, so this range adds ten keys, 48 through 57, each mapped to
			// state 19; it is the only range that uses a state other than 4.
			for (int i = 48; i <= 57; ++i) start[i] = 19;
			// From here every range maps to state 4, so adding or removing a range only widens or
			// narrows the set of codes that enter that state. Codes between ranges, such as 96 or
			// 111, get no entry from the loops. A range like 95 to 95 adds just one key.
			for (int i = 65; i <= 90; ++i) start[i] = 4;
			for (int i = 95; i <= 95; ++i) start[i] = 4;
			for (int i = 97; i <= 110; ++i) start[i] = 4;
			for (int i = 112; i <= 113; ++i) start[i] = 4;
			for (int i = 115; i <= 122; ++i) start[i] = 4;
			for (int i = 170; i <= 170; ++i) start[i] = 4;
			for (int i = 181; i <= 181; ++i) start[i] = 4;
			for (int i = 186; i <= 186; ++i) start[i] = 4;
			for (int i = 192; i <= 214; ++i) start[i] = 4;
			for (int i = 216; i <= 246; ++i) start[i] = 4;
			// The ranges are sorted and do not overlap, so each code gets at most one value from
			// the loops. For example, 300 falls in 248 to 705 and maps to 4, while 706 falls in
			// the gap before 710 and gets no entry here.
			for (int i = 248; i <= 705; ++i) start[i] = 4;
			for (int i = 710; i <= 721; ++i) start[i] = 4;
			for (int i = 736; i <= 740; ++i) start[i] = 4;
			for (int i = 750; i <= 750; ++i) start[i] = 4;
			for (int i = 890; i <= 893; ++i) start[i] = 4;
			for (int i = 902; i <= 902; ++i) start[i] = 4;
			for (int i = 904; i <= 906; ++i) start[i] = 4;
			for (int i = 908; i <= 908; ++i) start[i] = 4;
			for (int i = 910; i <= 929; ++i) start[i] = 4;
			for (int i = 931; i <= 945; ++i) start[i] = 4;
			for (int i = 947; i <= 974; ++i) start[i] = 4;
			for (int i = 976; i <= 1013; ++i) start[i] = 4;
			for (int i = 1015; i <= 1153; ++i) start[i] = 4;
			for (int i = 1162; i <= 1299; ++i) start[i] = 4;
			for (int i = 1329; i <= 1366; ++i) start[i] = 4;
			for (int i = 1369; i <= 1369; ++i) start[i] = 4;
			for (int i = 1377; i <= 1415; ++i) start[i] = 4;
			for (int i = 1488; i <= 1514; ++i) start[i] = 4;
			for (int i = 1520; i <= 1522; ++i) start[i] = 4;
			for (int i = 1569; i <= 1594; ++i) start[i] = 4;
			for (int i = 1600; i <= 1610; ++i) start[i] = 4;
			for (int i = 1646; i <= 1647; ++i) start[i] = 4;
			for (int i = 1649; i <= 1747; ++i) start[i] = 4;
			for (int i = 1749; i <= 1749; ++i) start[i] = 4;
			for (int i = 1765; i <= 1766; ++i) start[i] = 4;
			for (int i = 1774; i <= 1775; ++i) start[i] = 4;
			for (int i = 1786; i <= 1788; ++i) start[i] = 4;
			for (int i = 1791; i <= 1791; ++i) start[i] = 4;
			for (int i = 1808; i <= 1808; ++i) start[i] = 4;
			for (int i = 1810; i <= 1839; ++i) start[i] = 4;
			for (int i = 1869; i <= 1901; ++i) start[i] = 4;
			for (int i = 1920; i <= 1957; ++i) start[i] = 4;
			for (int i = 1969; i <= 1969; ++i) start[i] = 4;
			for (int i = 1994; i <= 2026; ++i) start[i] = 4;
			for (int i = 2036; i <= 2037; ++i) start[i] = 4;
			for (int i = 2042; i <= 2042; ++i) start[i] = 4;
			for (int i = 2308; i <= 2361; ++i) start[i] = 4;
			for (int i = 2365; i <= 2365; ++i) start[i] = 4;
			for (int i = 2384; i <= 2384; ++i) start[i] = 4;
			for (int i = 2392; i <= 2401; ++i) start[i] = 4;
			for (int i = 2427; i <= 2431; ++i) start[i] = 4;
			for (int i = 2437; i <= 2444; ++i) start[i] = 4;
			for (int i = 2447; i <= 2448; ++i) start[i] = 4;
			for (int i = 2451; i <= 2472; ++i) start[i] = 4;
			for (int i = 2474; i <= 2480; ++i) start[i] = 4;
			for (int i = 2482; i <= 2482; ++i) start[i] = 4;
			for (int i = 2486; i <= 2489; ++i) start[i] = 4;
			for (int i = 2493; i <= 2493; ++i) start[i] = 4;
			for (int i = 2510; i <= 2510; ++i) start[i] = 4;
			for (int i = 2524; i <= 2525; ++i) start[i] = 4;
			for (int i = 2527; i <= 2529; ++i) start[i] = 4;
			for (int i = 2544; i <= 2545; ++i) start[i] = 4;
			for (int i = 2565; i <= 2570; ++i) start[i] = 4;
			for (int i = 2575; i <= 2576; ++i) start[i] = 4;
			for (int i = 2579; i <= 2600; ++i) start[i] = 4;
			for (int i = 2602; i <= 2608; ++i) start[i] = 4;
			for (int i = 2610; i <= 2611; ++i) start[i] = 4;
			for (int i = 2613; i <= 2614; ++i) start[i] = 4;
			for (int i = 2616; i <= 2617; ++i) start[i] = 4;
			for (int i = 2649; i <= 2652; ++i) start[i] = 4;
			for (int i = 2654; i <= 2654; ++i) start[i] = 4;
			for (int i = 2674; i <= 2676; ++i) start[i] = 4;
			for (int i = 2693; i <= 2701; ++i) start[i] = 4;
			for (int i = 2703; i <= 2705; ++i) start[i] = 4;
			for (int i = 2707; i <= 2728; ++i) start[i] = 4;
			for (int i = 2730; i <= 2736; ++i) start[i] = 4;
			for (int i = 2738; i <= 2739; ++i) start[i] = 4;
			for (int i = 2741; i <= 2745; ++i) start[i] = 4;
			for (int i = 2749; i <= 2749; ++i) start[i] = 4;
			for (int i = 2768; i <= 2768; ++i) start[i] = 4;
			for (int i = 2784; i <= 2785; ++i) start[i] = 4;
			for (int i = 2821; i <= 2828; ++i) start[i] = 4;
			for (int i = 2831; i <= 2832; ++i) start[i] = 4;
			for (int i = 2835; i <= 2856; ++i) start[i] = 4;
			for (int i = 2858; i <= 2864; ++i) start[i] = 4;
			for (int i = 2866; i <= 2867; ++i) start[i] = 4;
			for (int i = 2869; i <= 2873; ++i) start[i] = 4;
			for (int i = 2877; i <= 2877; ++i) start[i] = 4;
			for (int i = 2908; i <= 2909; ++i) start[i] = 4;
			for (int i = 2911; i <= 2913; ++i) start[i] = 4;
			for (int i = 2929; i <= 2929; ++i) start[i] = 4;
			for (int i = 2947; i <= 2947; ++i) start[i] = 4;
			for (int i = 2949; i <= 2954; ++i) start[i] = 4;
			for (int i = 2958; i <= 2960; ++i) start[i] = 4;
			for (int i = 2962; i <= 2965; ++i) start[i] = 4;
			for (int i = 2969; i <= 2970; ++i) start[i] = 4;
			for (int i = 2972; i <= 2972; ++i) start[i] = 4;
			for (int i = 2974; i <= 2975; ++i) start[i] = 4;
			for (int i = 2979; i <= 2980; ++i) start[i] = 4;
			for (int i = 2984; i <= 2986; ++i) start[i] = 4;
			for (int i = 2990; i <= 3001; ++i) start[i] = 4;
			for (int i = 3077; i <= 3084; ++i) start[i] = 4;
			for (int i = 3086; i <= 3088; ++i) start[i] = 4;
			for (int i = 3090; i <= 3112; ++i) start[i] = 4;
			for (int i = 3114; i <= 3123; ++i) start[i] = 4;
			for (int i = 3125; i <= 3129; ++i) start[i] = 4;
			for (int i = 3168; i <= 3169; ++i) start[i] = 4;
			for (int i = 3205; i <= 3212; ++i) start[i] = 4;
			for (int i = 3214; i <= 3216; ++i) start[i] = 4;
			for (int i = 3218; i <= 3240; ++i) start[i] = 4;
			for (int i = 3242; i <= 3251; ++i) start[i] = 4;
			for (int i = 3253; i <= 3257; ++i) start[i] = 4;
			for (int i = 3261; i <= 3261; ++i) start[i] = 4;
			for (int i = 3294; i <= 3294; ++i) start[i] = 4;
			for (int i = 3296; i <= 3297; ++i) start[i] = 4;
			for (int i = 3333; i <= 3340; ++i) start[i] = 4;
			for (int i = 3342; i <= 3344; ++i) start[i] = 4;
			for (int i = 3346; i <= 3368; ++i) start[i] = 4;
			for (int i = 3370; i <= 3385; ++i) start[i] = 4;
			for (int i = 3424; i <= 3425; ++i) start[i] = 4;
			for (int i = 3461; i <= 3478; ++i) start[i] = 4;
			for (int i = 3482; i <= 3505; ++i) start[i] = 4;
			for (int i = 3507; i <= 3515; ++i) start[i] = 4;
			for (int i = 3517; i <= 3517; ++i) start[i] = 4;
			for (int i = 3520; i <= 3526; ++i) start[i] = 4;
			for (int i = 3585; i <= 3632; ++i) start[i] = 4;
			for (int i = 3634; i <= 3635; ++i) start[i] = 4;
			for (int i = 3648; i <= 3654; ++i) start[i] = 4;
			for (int i = 3713; i <= 3714; ++i) start[i] = 4;
			for (int i = 3716; i <= 3716; ++i) start[i] = 4;
			for (int i = 3719; i <= 3720; ++i) start[i] = 4;
			for (int i = 3722; i <= 3722; ++i) start[i] = 4;
			for (int i = 3725; i <= 3725; ++i) start[i] = 4;
			for (int i = 3732; i <= 3735; ++i) start[i] = 4;
			for (int i = 3737; i <= 3743; ++i) start[i] = 4;
			for (int i = 3745; i <= 3747; ++i) start[i] = 4;
			for (int i = 3749; i <= 3749; ++i) start[i] = 4;
			for (int i = 3751; i <= 3751; ++i) start[i] = 4;
			for (int i = 3754; i <= 3755; ++i) start[i] = 4;
			for (int i = 3757; i <= 3760; ++i) start[i] = 4;
			for (int i = 3762; i <= 3763; ++i) start[i] = 4;
			for (int i = 3773; i <= 3773; ++i) start[i] = 4;
			for (int i = 3776; i <= 3780; ++i) start[i] = 4;
			for (int i = 3782; i <= 3782; ++i) start[i] = 4;
			for (int i = 3804; i <= 3805; ++i) start[i] = 4;
			for (int i = 3840; i <= 3840; ++i) start[i] = 4;
			for (int i = 3904; i <= 3911; ++i) start[i] = 4;
			for (int i = 3913; i <= 3946; ++i) start[i] = 4;
			for (int i = 3976; i <= 3979; ++i) start[i] = 4;
			for (int i = 4096; i <= 4129; ++i) start[i] = 4;
			for (int i = 4131; i <= 4135; ++i) start[i] = 4;
			for (int i = 4137; i <= 4138; ++i) start[i] = 4;
			for (int i = 4176; i <= 4181; ++i) start[i] = 4;
			for (int i = 4256; i <= 4293; ++i) start[i] = 4;
			for (int i = 4304; i <= 4346; ++i) start[i] = 4;
			for (int i = 4348; i <= 4348; ++i) start[i] = 4;
			for (int i = 4352; i <= 4441; ++i) start[i] = 4;
			for (int i = 4447; i <= 4514; ++i) start[i] = 4;
			for (int i = 4520; i <= 4601; ++i) start[i] = 4;
			for (int i = 4608; i <= 4680; ++i) start[i] = 4;
			for (int i = 4682; i <= 4685; ++i) start[i] = 4;
			for (int i = 4688; i <= 4694; ++i) start[i] = 4;
			for (int i = 4696; i <= 4696; ++i) start[i] = 4;
			for (int i = 4698; i <= 4701; ++i) start[i] = 4;
			for (int i = 4704; i <= 4744; ++i) start[i] = 4;
			for (int i = 4746; i <= 4749; ++i) start[i] = 4;
			for (int i = 4752; i <= 4784; ++i) start[i] = 4;
			for (int i = 4786; i <= 4789; ++i) start[i] = 4;
			for (int i = 4792; i <= 4798; ++i) start[i] = 4;
			for (int i = 4800; i <= 4800; ++i) start[i] = 4;
			for (int i = 4802; i <= 4805; ++i) start[i] = 4;
			for (int i = 4808; i <= 4822; ++i) start[i] = 4;
			for (int i = 4824; i <= 4880; ++i) start[i] = 4;
			for (int i = 4882; i <= 4885; ++i) start[i] = 4;
			for (int i = 4888; i <= 4954; ++i) start[i] = 4;
			for (int i = 4992; i <= 5007; ++i) start[i] = 4;
			for (int i = 5024; i <= 5108; ++i) start[i] = 4;
			for (int i = 5121; i <= 5740; ++i) start[i] = 4;
			for (int i = 5743; i <= 5750; ++i) start[i] = 4;
			for (int i = 5761; i <= 5786; ++i) start[i] = 4;
			for (int i = 5792; i <= 5866; ++i) start[i] = 4;
			for (int i = 5870; i <= 5872; ++i) start[i] = 4;
			for (int i = 5888; i <= 5900; ++i) start[i] = 4;
			for (int i = 5902; i <= 5905; ++i) start[i] = 4;
			for (int i = 5920; i <= 5937; ++i) start[i] = 4;
			for (int i = 5952; i <= 5969; ++i) start[i] = 4;
			for (int i = 5984; i <= 5996; ++i) start[i] = 4;
			for (int i = 5998; i <= 6000; ++i) start[i] = 4;
			for (int i = 6016; i <= 6067; ++i) start[i] = 4;
			for (int i = 6103; i <= 6103; ++i) start[i] = 4;
			for (int i = 6108; i <= 6108; ++i) start[i] = 4;
			for (int i = 6176; i <= 6263; ++i) start[i] = 4;
			for (int i = 6272; i <= 6312; ++i) start[i] = 4;
			for (int i = 6400; i <= 6428; ++i) start[i] = 4;
			for (int i = 6480; i <= 6509; ++i) start[i] = 4;
			for (int i = 6512; i <= 6516; ++i) start[i] = 4;
			for (int i = 6528; i <= 6569; ++i) start[i] = 4;
			for (int i = 6593; i <= 6599; ++i) start[i] = 4;
			for (int i = 6656; i <= 6678; ++i) start[i] = 4;
			for (int i = 6917; i <= 6963; ++i) start[i] = 4;
			for (int i = 6981; i <= 6987; ++i) start[i] = 4;
			for (int i = 7424; i <= 7615; ++i) start[i] = 4;
			for (int i = 7680; i <= 7835; ++i) start[i] = 4;
			for (int i = 7840; i <= 7929; ++i) start[i] = 4;
			for (int i = 7936; i <= 7957; ++i) start[i] = 4;
			for (int i = 7960; i <= 7965; ++i) start[i] = 4;
			for (int i = 7968; i <= 8005; ++i) start[i] = 4;
			for (int i = 8008; i <= 8013; ++i) start[i] = 4;
			for (int i = 8016; i <= 8023; ++i) start[i] = 4;
			for (int i = 8025; i <= 8025; ++i) start[i] = 4;
			for (int i = 8027; i <= 8027; ++i) start[i] = 4;
			for (int i = 8029; i <= 8029; ++i) start[i] = 4;
			for (int i = 8031; i <= 8061; ++i) start[i] = 4;
			for (int i = 8064; i <= 8116; ++i) start[i] = 4;
			for (int i = 8118; i <= 8124; ++i) start[i] = 4;
			for (int i = 8126; i <= 8126; ++i) start[i] = 4;
			for (int i = 8130; i <= 8132; ++i) start[i] = 4;
			for (int i = 8134; i <= 8140; ++i) start[i] = 4;
			for (int i = 8144; i <= 8147; ++i) start[i] = 4;
			for (int i = 8150; i <= 8155; ++i) start[i] = 4;
			for (int i = 8160; i <= 8172; ++i) start[i] = 4;
			for (int i = 8178; i <= 8180; ++i) start[i] = 4;
			for (int i = 8182; i <= 8188; ++i) start[i] = 4;
			for (int i = 8305; i <= 8305; ++i) start[i] = 4;
			for (int i = 8319; i <= 8319; ++i) start[i] = 4;
			for (int i = 8336; i <= 8340; ++i) start[i] = 4;
			for (int i = 8450; i <= 8450; ++i) start[i] = 4;
			for (int i = 8455; i <= 8455; ++i) start[i] = 4;
			for (int i = 8458; i <= 8467; ++i) start[i] = 4;
			for (int i = 8469; i <= 8469; ++i) start[i] = 4;
			for (int i = 8473; i <= 8477; ++i) start[i] = 4;
			for (int i = 8484; i <= 8484; ++i) start[i] = 4;
			for (int i = 8486; i <= 8486; ++i) start[i] = 4;
			for (int i = 8488; i <= 8488; ++i) start[i] = 4;
			for (int i = 8490; i <= 8493; ++i) start[i] = 4;
			for (int i = 8495; i <= 8505; ++i) start[i] = 4;
			for (int i = 8508; i <= 8511; ++i) start[i] = 4;
			for (int i = 8517; i <= 8521; ++i) start[i] = 4;
			for (int i = 8526; i <= 8526; ++i) start[i] = 4;
			for (int i = 8544; i <= 8580; ++i) start[i] = 4;
			for (int i = 11264; i <= 11310; ++i) start[i] = 4;
			for (int i = 11312; i <= 11358; ++i) start[i] = 4;
			for (int i = 11360; i <= 11372; ++i) start[i] = 4;
			for (int i = 11380; i <= 11383; ++i) start[i] = 4;
			for (int i = 11392; i <= 11492; ++i) start[i] = 4;
			for (int i = 11520; i <= 11557; ++i) start[i] = 4;
			for (int i = 11568; i <= 11621; ++i) start[i] = 4;
			for (int i = 11631; i <= 11631; ++i) start[i] = 4;
			for (int i = 11648; i <= 11670; ++i) start[i] = 4;
			for (int i = 11680; i <= 11686; ++i) start[i] = 4;
			for (int i = 11688; i <= 11694; ++i) start[i] = 4;
			for (int i = 11696; i <= 11702; ++i) start[i] = 4;
			for (int i = 11704; i <= 11710; ++i) start[i] = 4;
			for (int i = 11712; i <= 11718; ++i) start[i] = 4;
			for (int i = 11720; i <= 11726; ++i) start[i] = 4;
			for (int i = 11728; i <= 11734; ++i) start[i] = 4;
			for (int i = 11736; i <= 11742; ++i) start[i] = 4;
			for (int i = 12293; i <= 12295; ++i) start[i] = 4;
			for (int i = 12321; i <= 12329; ++i) start[i] = 4;
			for (int i = 12337; i <= 12341; ++i) start[i] = 4;
			for (int i = 12344; i <= 12348; ++i) start[i] = 4;
			for (int i = 12353; i <= 12438; ++i) start[i] = 4;
			for (int i = 12445; i <= 12447; ++i) start[i] = 4;
			for (int i = 12449; i <= 12538; ++i) start[i] = 4;
			for (int i = 12540; i <= 12543; ++i) start[i] = 4;
			for (int i = 12549; i <= 12588; ++i) start[i] = 4;
			for (int i = 12593; i <= 12686; ++i) start[i] = 4;
			for (int i = 12704; i <= 12727; ++i) start[i] = 4;
			for (int i = 12784; i <= 12799; ++i) start[i] = 4;
			// This range and the ones from 19968 to 40891 and from 44032 to 55203 are the largest.
			// They alone add 6,582, 20,924 and 11,172 keys, which is why the dictionary ends up
			// far past its initial capacity.
			for (int i = 13312; i <= 19893; ++i) start[i] = 4;
			for (int i = 19968; i <= 40891; ++i) start[i] = 4;
			for (int i = 40960; i <= 42124; ++i) start[i] = 4;
			for (int i = 42775; i <= 42778; ++i) start[i] = 4;
			for (int i = 43008; i <= 43009; ++i) start[i] = 4;
			for (int i = 43011; i <= 43013; ++i) start[i] = 4;
			for (int i = 43015; i <= 43018; ++i) start[i] = 4;
			for (int i = 43020; i <= 43042; ++i) start[i] = 4;
			for (int i = 43072; i <= 43123; ++i) start[i] = 4;
			for (int i = 44032; i <= 55203; ++i) start[i] = 4;
			for (int i = 63744; i <= 64045; ++i) start[i] = 4;
			for (int i = 64048; i <= 64106; ++i) start[i] = 4;
			for (int i = 64112; i <= 64217; ++i) start[i] = 4;
			for (int i = 64256; i <= 64262; ++i) start[i] = 4;
			for (int i = 64275; i <= 64279; ++i) start[i] = 4;
			for (int i = 64285; i <= 64285; ++i) start[i] = 4;
			for (int i = 64287; i <= 64296; ++i) start[i] = 4;
			for (int i = 64298; i <= 64310; ++i) start[i] = 4;
			for (int i = 64312; i <= 64316; ++i) start[i] = 4;
			for (int i = 64318; i <= 64318; ++i) start[i] = 4;
			for (int i = 64320; i <= 64321; ++i) start[i] = 4;
			for (int i = 64323; i <= 64324; ++i) start[i] = 4;
			for (int i = 64326; i <= 64433; ++i) start[i] = 4;
			for (int i = 64467; i <= 64829; ++i) start[i] = 4;
			for (int i = 64848; i <= 64911; ++i) start[i] = 4;
			for (int i = 64914; i <= 64967; ++i) start[i] = 4;
			for (int i = 65008; i <= 65019; ++i) start[i] = 4;
			for (int i = 65136; i <= 65140; ++i) start[i] = 4;
			for (int i = 65142; i <= 65276; ++i) start[i] = 4;
			for (int i = 65313; i <= 65338; ++i) start[i] = 4;
			for (int i = 65345; i <= 65370; ++i) start[i] = 4;
			for (int i = 65382; i <= 65470; ++i) start[i] = 4;
			for (int i = 65474; i <= 65479; ++i) start[i] = 4;
			for (int i = 65482; i <= 65487; ++i) start[i] = 4;
			for (int i = 65490; i <= 65495; ++i) start[i] = 4;
			for (int i = 65498; i <= 65500; ++i) start[i] = 4;
			// Each single assignment fills a code that every range above leaves out and gives it
			// its own state, so that first character starts on a path other than state 4. 96 lies
			// just between the 95 and 97 ranges.
			start[96] = 2;
			start[36] = 5;
			// 946 lies in the gap between the ranges 931 to 945 and 947 to 974, so it maps only to
			// state 20.
			start[946] = 20;
			start[61] = 10;
			// 114 and 111, set below, sit in the gaps left inside the 97 to 122 span, so they map
			// to 21 and 22 instead of 4.
			start[114] = 21;
			start[60] = 12;
			start[123] = 15;
			start[125] = 17;
			start[111] = 22;
			// 65536 is one above the largest value a 16-bit char can hold, so this key cannot
			// clash with a character entry; it maps to -1, which no other entry uses.
			start[65536] = -1;
		}

		/// <summary>
		/// Builds the literal table only when an instance first needs it, and shares it between
		/// instances. Each instance assigns its literalKinds only once, and the shared table is
		/// built only while literalKinds0 is still null.
		/// </summary>
		protected override void InitLiterals() {
			// A non-null literalKinds means this instance is already set up, so later calls return
			// at once without touching the shared table.
			if(base.literalKinds == null) {
				// Two threads can both see null here and both build a copy; the compare-exchange
				// below settles which one is kept.
				if(literalKinds0 == null) {
					// The base call comes first because the next line copies the base class's
					// literalKinds0, so the base's entries must be in place before the copy.
					base.InitLiterals();
					// The builder starts from the base's immutable table, and changes made through
					// the builder do not alter that immutable value.
					var builder = Miberia.AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
					// SetupLiterals gets the builder while it can still be changed. ToImmutable
					// then freezes the result, so the table cannot change after it is published.
					SetupLiterals(builder);
					// Stores the frozen table into literalKinds0 only if that field is still null
					// at this moment. If another thread stored a value first, that value stays and
					// this copy is dropped.
					System.Threading.Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(),null);
				}
				// Reads the shared field instead of the local copy, so an instance whose thread
				// lost the exchange still uses the same table as the others. This assignment also
				// makes the null check above fail on later calls to this instance.
				base.literalKinds = literalKinds0;
			}
		}
	}
}
