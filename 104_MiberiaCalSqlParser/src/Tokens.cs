// Added: the token kinds of the Cal SQL parser, which CalParser names (Tokens._EXPLAIN, _PLAN, _JSON_VALUE)
// and its scanner returns, but which the first commit does not hold; written from those callers. The Druid
// tokens (122), which extend these, number their keywords from ANSI SQL's NEXT_TOKEN_KIND and take their
// Extent from this class, so the Cal keywords are grammar codes following ANSI SQL's last one (Extent).
namespace Miberia.Cal.Sql.Parser
{
	public class Tokens : Miberia.AnsiSql.Parser.Tokens
	{
		public static readonly int _EXPLAIN = Miberia.AnsiSql.Parser.Tokens.Extent + 1;

		public static readonly int _PLAN = _EXPLAIN + 1;

		public static readonly int _JSON_VALUE = _PLAN + 1;

		/// <summary>The highest grammar code of Cal SQL.</summary>
		public static new readonly int Extent = _JSON_VALUE;
	}
}
