using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Parser;
using System.Collections.Immutable;
using System.Threading;

namespace Miberia.Netezza.Parser
{
	public class Scanner : Miberia.Pg.Sql.Parser.Scanner
	{
		const char EOL = '\n';
		const int eofSym = 0;
		static readonly int maxT = Miberia.Pg.Sql.Parser.Tokens.Extent+1;
		static readonly int noSym = Miberia.Pg.Sql.Parser.Tokens.Extent+1;

		protected static ImmutableDictionary<string, int> literalKinds0 = null;
		
		static readonly Dictionary<int, int> start = new Dictionary<int, int>(128) {
			[65536] = -1,
		};
		
		public Scanner (Zenletia.Parsers.Coco.Buffer buffer) : base(buffer)
		{
		}
		
		// overide setupliterals to add new ones on top
		protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
		{
			base.SetupLiterals(literalKinds);
			
			// Add throws on a key the base table already holds, so each new keyword must be absent
			// from it.
			literalKinds.Add("Data_version_retention_time", Tokens._DATA_VERSION_RETENTION_TIME);
			literalKinds.Add("Distribute", Tokens._DISTRIBUTE);
			literalKinds.Add("Int1", Tokens._INT1);
			literalKinds.Add("Organize", Tokens._ORGANIZE);
			literalKinds.Add("Random", Tokens._RANDOM);
			literalKinds.Add("Sameas", Tokens._SAMEAS);
			literalKinds.Add("Timespan", Tokens._TIMESPAN);
			
		}

		protected override void InitLiterals()
		{
			if (this.literalKinds == null)
			{
				// only scan once per static lifetime
				if (literalKinds0 == null)
				{
					base.InitLiterals();
					// Copies the base class's shared table, so the base scanner's own keywords
					// stay unchanged.
					var l = Miberia.Pg.Sql.Parser.Scanner.literalKinds0.ToBuilder();
					SetupLiterals(l);
					// Publishes the table only if none is stored yet; a concurrent loser's table
					// is dropped, so every instance ends up sharing the first one stored.
					Interlocked.CompareExchange(ref literalKinds0, l.ToImmutable(), null);
				}
				this.literalKinds = literalKinds0;
			}
		}
		
		// additions or changes to the scanner code
		protected override void ExtendedScan(ref int tstart)
		{
		}
		
		// must overide the whole token machine despite the fact
		// only a few kinds are different to make the switch in the
		// inheritance chain actually derived
		protected override Token NextTokenImpl(int recEnd)
		{
			int recKind = noSym;
			// Only code point 65536, which no 16-bit char can hold, is in the table, so every real
			// character falls through to the base scanner.
			recKind = start.TryGetValue(ch, out int kind) ? kind : 0;
			if (recKind == 0) { 
				// not it, pass it down the chain.
				return base.NextTokenImpl(recEnd);
			}

			AddCh();
			switch (recKind)
			{
			// Kind 0 is the end-of-file symbol.
			case -1: { t.kind = 0; break; } // NextCh already done
			default: break;
			}
			t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
			// keyword recognition
			OnNextTokenCore();
			return t;
		}
	}
}
