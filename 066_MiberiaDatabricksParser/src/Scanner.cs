/*
 * Extends the Spark SQL scanner by adding Databricks literals to a literal table that is built
 * once and shared by all instances. Its own start table handles only end of input; every other
 * character goes to the base scanner.
 */
namespace Miberia.Databricks.Parser;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;

public class Scanner : Miberia.Spark.Sql.Parser.Scanner
{
	const char EOL = '\n';
	const int eofSym = 0;
	static readonly int maxT = Tokens.Extent + 1;
	static readonly int noSym = Tokens.Extent + 1;
	protected static ImmutableDictionary<string, int> literalKinds0;

	static readonly Dictionary<int, int> start = new(128)
	{
		[65536] = -1,
	}; // maps first token character to start state

	public Scanner (Buffer buffer) : base(buffer)
	{
	}

	/// <summary>
	/// The Spark field is qualified because this class's own literalKinds0 hides it.
	/// CompareExchange keeps the first table if two threads build one at once.
	/// </summary>
	protected override void InitLiterals ()
	{
		if (literalKinds is null)
		{
			if (literalKinds0 is null)
			{
				base.InitLiterals();
				var builder = Miberia.Spark.Sql.Parser.Scanner.literalKinds0.ToBuilder();
				SetupLiterals(builder);
				Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
			}

			literalKinds = literalKinds0;
		}
	}

	protected override void ExtendedScan (ref int tstart)
	{
		base.ExtendedScan(ref tstart);
	}

	protected override Token NextTokenImpl (int recEnd)
	{
		int state;

		// A character not in the table leaves state at 0. Only 65536 maps to -1, which yields
		// eofSym.
		start.TryGetValue(ch, out state);
		if (state == 0)
		{
			return base.NextTokenImpl(recEnd);
		}

		AddCh();

		switch (state)
		{
			case -1:
				t.kind = eofSym; break; // NextCh already done
		} // end switch
		t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
		OnNextTokenCore();
		return t;
	}
}
