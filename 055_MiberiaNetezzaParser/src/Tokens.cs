/*
 * Adds seven keyword token kinds, numbered one after another from the base NEXT_TOKEN_KIND, which
 * the scanner maps from keyword literals.
 */
namespace Miberia.Netezza.Parser {
	
	public class Tokens : Miberia.Pg.Sql.Parser.Tokens {
		public static readonly int _DATA_VERSION_RETENTION_TIME = Miberia.Pg.Sql.Parser.Tokens.NEXT_TOKEN_KIND;
		public static readonly int _DISTRIBUTE = _DATA_VERSION_RETENTION_TIME + 1;
		public static readonly int _INT1 = _DISTRIBUTE + 1;
		public static readonly int _ORGANIZE = _INT1 + 1;
		public static readonly int _RANDOM = _ORGANIZE + 1;
		public static readonly int _SAMEAS = _RANDOM + 1;
		public static readonly int _TIMESPAN = _SAMEAS + 1;
		/// <summary>
		/// Shadows the base value, so further kinds declared from this class start after _TIMESPAN.
		/// </summary>
		public static readonly new int NEXT_TOKEN_KIND = _TIMESPAN + 1;
		public static readonly new int Extent = Miberia.Pg.Sql.Parser.Tokens.Extent;
	}
}
