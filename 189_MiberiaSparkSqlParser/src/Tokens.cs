/*
 * Adds keyword token kinds and a few other token kinds on top of the base token set, continuing
 * the base numbering so the new kinds follow on from the base ones.
 */
namespace Miberia.Spark.Sql.Parser
{
	public class Tokens : Miberia.Hv.Sql.Parser.Tokens
	{
		public Tokens() : base() {}

		/// <summary>
		/// Numbered consecutively from the base NEXT_TOKEN_KIND N, so _ZORDER is N+21 and
		/// NEXT_TOKEN_KIND here is N+22.
		/// </summary>
		public static readonly int
			_BINARYFILE = Miberia.Hv.Sql.Parser.Tokens.NEXT_TOKEN_KIND,
			_BYTE = _BINARYFILE + 1,
			_CHANGE = _BYTE + 1,
			_DBPROPERTIES = _CHANGE + 1,
			_DEEP = _DBPROPERTIES + 1,
			_FUNCTIONS = _DEEP + 1,
			_IMAGE = _FUNCTIONS + 1,
			_MASK = _IMAGE + 1,
			_NOSCAN = _MASK + 1,
			_OPTIMIZE = _NOSCAN + 1,
			_OPTIONS = _OPTIMIZE + 1,
			_RECOVER = _OPTIONS + 1,
			_REMOVE = _RECOVER + 1,
			_SHALLOW = _REMOVE + 1,
			_SHORT = _SHALLOW + 1,
			_SYNC = _SHORT + 1,
			_TAGS = _SYNC + 1,
			_TIMESERIES = _TAGS + 1,
			_USE = _TIMESERIES + 1,
			_VIEWS = _USE + 1,
			_WIDGET = _VIEWS + 1,
			_ZORDER = _WIDGET + 1,
			NEXT_TOKEN_KIND = _ZORDER + 1
		;

		/// <summary>
		/// `new` hides the base field, so reading it through this class gives 50000, while reading
		/// it through the base type gives the base value.
		/// </summary>
		public static new readonly int _QUERYPARAMBLOCK = 50000;


		/// <summary>
		/// Five kinds at base Extent +1 to +5; Extent here equals the last of them, not one past
		/// it.
		/// </summary>
		public static readonly int
			_SPARKIDENT = Miberia.Hv.Sql.Parser.Tokens.Extent + 1,
			_CONCATIDENT = Miberia.Hv.Sql.Parser.Tokens.Extent + 2,
			_boob = Miberia.Hv.Sql.Parser.Tokens.Extent + 3,
			_DOUBLELBRACES = Miberia.Hv.Sql.Parser.Tokens.Extent + 4,
			_DOUBLERBRACES = Miberia.Hv.Sql.Parser.Tokens.Extent + 5,
			Extent = Miberia.Hv.Sql.Parser.Tokens.Extent + 5
		;	
	}
}
