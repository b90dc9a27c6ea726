/*
 * Extends the base token set with 23 extra keyword kinds and gives the scanner their spellings as
 * literals. The literal table is built once: the base scanner's table is copied, SetupLiterals
 * adds these entries, and the result goes into a static field that every instance then points at.
 * For each token, NextTokenImpl first looks up the current character in a small start table. The
 * EOF value is the only entry, so every other character is handed to the base scanner unchanged.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using CommonTools = Zenletia.Common.Tools.Parser;
using Miberia.Pg.Sql.Parser;
using System.Threading;

namespace Miberia.GP.Sql.Parser
{
    public class Tokens : Miberia.Pg.Sql.Parser.Tokens {
	/// <summary>
	/// Kinds are numbered one apart from the base's NEXT_TOKEN_KIND; if that value is N,
	/// _COORDINATOR is N and _WRITABLE is N+22.
	/// </summary>
	public static new readonly int _COORDINATOR = Miberia.Pg.Sql.Parser.Tokens.NEXT_TOKEN_KIND;
	public static new readonly int _DISTRIBUTED = Tokens._COORDINATOR + 1;
	public static new readonly int _ERRORS = Tokens._DISTRIBUTED + 1;
	public static new readonly int _FILL = Tokens._ERRORS + 1;
	public static new readonly int _HOST = Tokens._FILL + 1;
	public static new readonly int _INCLUSIVE = Tokens._HOST + 1;
	public static new readonly int _INITPLAN = Tokens._INCLUSIVE + 1;
	public static new readonly int _MISSING = Tokens._INITPLAN + 1;
	public static new readonly int _NEWLINE = Tokens._MISSING + 1;
	public static new readonly int _PERSISTENTLY = Tokens._NEWLINE + 1;
	public static new readonly int _PROTOCOL = Tokens._PERSISTENTLY + 1;
	public static new readonly int _RANDOMLY = Tokens._PROTOCOL + 1;
	public static new readonly int _READABLE = Tokens._RANDOMLY + 1;
	public static new readonly int _REJECT = Tokens._READABLE + 1;
	public static new readonly int _REPLICATED = Tokens._REJECT + 1;
	public static new readonly int _ROOTPARTITION = Tokens._REPLICATED + 1;
	public static new readonly int _SEGMENT = Tokens._ROOTPARTITION + 1;
	public static new readonly int _SEGMENTS = Tokens._SEGMENT + 1;
	public static new readonly int _SPLIT = Tokens._SEGMENTS + 1;
	public static new readonly int _SUBPARTITION = Tokens._SPLIT + 1;
	public static new readonly int _VALIDATION = Tokens._SUBPARTITION + 1;
	public static new readonly int _WEB = Tokens._VALIDATION + 1;
	public static new readonly int _WRITABLE = Tokens._WEB + 1;
	/// <summary>
	/// First kind after this set, N+23 in the example above, so a further derived token set can
	/// keep numbering from here without overlap.
	/// </summary>
	public static new readonly int NEXT_TOKEN_KIND = Tokens._WRITABLE + 1;
	public static new readonly int Extent = Miberia.Pg.Sql.Parser.Tokens.Extent;
}

    public class Scanner : Miberia.Pg.Sql.Parser.Scanner
    {
        private const char EOL = '\n';
	private const int eofSym = 0; /* pdt */
	private static readonly int maxT = Miberia.Pg.Sql.Parser.Tokens.Extent + 1;
	private static readonly int noSym = Miberia.Pg.Sql.Parser.Tokens.Extent + 1;
	
	/// <summary>
	/// Each Add on the builder throws if the spelling is already a key, so none of these spellings
	/// may already be in the table passed in.
	/// </summary>
	protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds) {
		base.SetupLiterals(literalKinds);
		literalKinds.Add("Coordinator", Tokens._COORDINATOR);
		literalKinds.Add("Distributed", Tokens._DISTRIBUTED);
		literalKinds.Add("Errors", Tokens._ERRORS);
		literalKinds.Add("Exchange", Tokens._EXCHANGE);
		literalKinds.Add("Fill", Tokens._FILL);
		literalKinds.Add("Host", Tokens._HOST);
		literalKinds.Add("Inclusive", Tokens._INCLUSIVE);
		literalKinds.Add("Initplan", Tokens._INITPLAN);
		literalKinds.Add("Missing", Tokens._MISSING);
		literalKinds.Add("Newline", Tokens._NEWLINE);
		literalKinds.Add("Protocol", Tokens._PROTOCOL);
		literalKinds.Add("Persistently", Tokens._PERSISTENTLY);
		literalKinds.Add("Randomly", Tokens._RANDOMLY);
		literalKinds.Add("Readable", Tokens._READABLE);
		literalKinds.Add("Reject", Tokens._REJECT);
		literalKinds.Add("Replicated", Tokens._REPLICATED);
		literalKinds.Add("Rootpartition", Tokens._ROOTPARTITION);
		literalKinds.Add("Segment", Tokens._SEGMENT);
		literalKinds.Add("Segments", Tokens._SEGMENTS);
		literalKinds.Add("Split", Tokens._SPLIT);
		literalKinds.Add("Subpartition", Tokens._SUBPARTITION);
		literalKinds.Add("Validation", Tokens._VALIDATION);
		literalKinds.Add("Web", Tokens._WEB);
		literalKinds.Add("Writable", Tokens._WRITABLE);
	}
	
	/// <summary>
	/// The start table maps a character value to a scanner state, and only the value marked as EOF
	/// is entered. A lookup for any other character finds no entry and yields state 0.
	/// </summary>
	static Scanner(){
		start = new Dictionary<int, int>(128);

		start[65536/*EOF*/ ] = -1;

	}

	private static Dictionary<int, int> start;
	
	
	public Scanner (Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) {
	}
	/// <summary>
	/// Separate from the base scanner's static field of the same name, which InitLiterals reads
	/// through its qualified name. This one holds the combined table shared by all instances of
	/// this scanner.
	/// </summary>
	protected static ImmutableDictionary<string, int> literalKinds0;

	/// <summary>
	/// On first use the base literals are initialised, copied into a builder and extended by this
	/// class's SetupLiterals. The instance then points at the shared result, and later calls on the
	/// same instance return at once because literalKinds is no longer null.
	/// </summary>
	protected override void InitLiterals() {
		if (literalKinds == null){
			if (literalKinds0 == null)
			{
				base.InitLiterals();
				var builder = Miberia.Pg.Sql.Parser.Scanner.literalKinds0.ToBuilder();
				this.SetupLiterals(builder);
				// The table is stored only if the field is still null. If two threads race, both
				// build a table but only the first is kept, and both then read that stored table.
				Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
			}
			literalKinds = literalKinds0;
		}
	}

	protected override Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd) {
		int state;
		
		// TryGetValue leaves state at 0 when the character has no entry, and that is what sends
		// the token to the base scanner.
		start.TryGetValue(ch, out state);
		if (state == 0){
			return base.NextTokenImpl(recEnd);
		}
		// Only the EOF entry reaches this point: the character is added to the token text and the
		// token gets kind eofSym, which is 0.
		base.AddCh();
		switch (state)
		{
			
			case -1: {t.kind = eofSym; break;} // NextCh already done
			case 0:
			{
				// Token recognized, but rest of token is unexpected, send it back and return base.scanner
				tlen = recEnd - t.pos;
				base.SetScannerBehindT();
				return base.NextTokenImpl(recEnd);
			}
		}
		// With no buffered characters the empty literal is used instead of building a new string.
		t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
		// The hook runs after the token's value is set, so it sees the finished token before the
		// token is returned.
		OnNextTokenCore();
		return t;
	}

    }
}
