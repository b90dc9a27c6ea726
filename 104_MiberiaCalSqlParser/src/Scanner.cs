// Added: the scanner of the Cal SQL parser, which CalParser creates (GetScanner/CreateScanner: `new
// Miberia.Cal.Sql.Parser.Scanner(buffer)`) and the Druid scanner (122) derives from (it reads this class's
// literalKinds0 and calls its InitLiterals and SetupLiterals), but which the first commit does not hold;
// written from those callers on the ANSI scanner it extends: the keyword table of ANSI SQL with the Cal
// keywords of Tokens (EXPLAIN, PLAN, JSON_VALUE), kept in a table of its own.
using System;
using System.Collections.Immutable;
using System.Threading;

namespace Miberia.Cal.Sql.Parser
{
	public class Scanner : Miberia.AnsiSql.Parser.Scanner
	{
		/// <summary>The keyword table of Cal SQL: ANSI SQL's and the Cal keywords, shared by all Cal scanners.</summary>
		protected static new ImmutableDictionary<string, int> literalKinds0;

		public Scanner(Zenletia.Parsers.Coco.Buffer buffer)
			: base(buffer)
		{
		}

		/// <summary>Fills the instance table from the shared Cal table, building that table once.</summary>
		protected override void InitLiterals()
		{
			if (literalKinds != null)
				return;
			if (literalKinds0 == null)
			{
				// The ANSI keywords (the base's own list, called directly: the base's InitLiterals would
				// call this class's SetupLiterals), then the Cal keywords.
				var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.OrdinalIgnoreCase);
				base.SetupLiterals(builder);
				AddCalLiterals(builder);
				Interlocked.CompareExchange(ref Scanner.literalKinds0, builder.ToImmutable(), null);
			}
			literalKinds = literalKinds0;
		}

		/// <summary>Adds the Cal keywords (a derived scanner's table starts from the Cal table, so this adds nothing twice).</summary>
		protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
			=> AddCalLiterals(literalKinds);

		private static void AddCalLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
		{
			void Add(string text, int kind)
			{
				if (!literalKinds.ContainsKey(text))
					literalKinds.Add(text, kind);
			}
			Add("EXPLAIN", Tokens._EXPLAIN);
			Add("PLAN", Tokens._PLAN);
			Add("JSON_VALUE", Tokens._JSON_VALUE);
		}
	}
}
