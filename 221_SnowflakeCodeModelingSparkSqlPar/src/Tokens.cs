namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    /// <summary>
    /// Token kinds added for Spark on top of the ANSI SQL kinds. Each keyword is its predecessor
    /// plus one, so inserting or reordering an entry shifts every later value and NEXT_TOKEN_KIND.
    /// </summary>
    public class Tokens : Miberia.AnsiSql.Parser.Tokens
    {
        /// <summary>
        /// Spark new non-reserved Keyword _BYTE token
        /// </summary>
        public static readonly int _BYTE = Miberia.AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
        /// <summary>
        /// Spark new non-reserved Keyword _CHANGE token
        /// </summary>
        public static readonly int _CHANGE  = _BYTE + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _DBPROPERTIES token
        /// </summary>
        public static readonly int _DBPROPERTIES = _CHANGE + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _DEEP token
        /// </summary>
        public static readonly int _DEEP = _DBPROPERTIES + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _EXTENDED token
        /// </summary>
        public static readonly int _EXTENDED = _DEEP + 1;
            /// <summary>
        /// Spark new non-reserved Keyword _DIV token
        /// </summary>
        public static readonly  int _DIV  = _EXTENDED + 1;
           /// <summary>
        /// Spark new non-reserved Keyword _FUNCTIONS token
        /// </summary>
        public static readonly  int _FUNCTIONS  = _DIV + 1;
          /// <summary>
        /// Spark new non-reserved Keyword _IMAGE token
        /// </summary>
        public static readonly  int _IMAGE  = _FUNCTIONS + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _MASK token
        /// </summary>
        public static readonly  int _MASK  = _IMAGE + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _NOSCAN token
        /// </summary>
        public static readonly  int _NOSCAN  = _MASK + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _OPTIMIZE token
        /// </summary>
        public static readonly  int _OPTIMIZE  = _NOSCAN + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _RECOVER token
        /// </summary>
        public static readonly  int _RECOVER  = _OPTIMIZE + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _REMOVE token
        /// </summary>
        public static readonly  int _REMOVE   = _RECOVER + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _SEMI token
        /// </summary>
        public static readonly  int _SEMI   = _REMOVE + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _SERDE token
        /// </summary>
        public static readonly  int _SERDE   = _SEMI + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _SERDEPROPERTIES token
        /// </summary>
        public static readonly  int _SERDEPROPERTIES = _SERDE + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _SHALLOW token
        /// </summary>
        public static readonly  int _SHALLOW = _SERDEPROPERTIES + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _SHORT token
        /// </summary>
        public static readonly  int _SHORT   = _SHALLOW + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _SYNC token
        /// </summary>
        public static readonly  int _SYNC   = _SHORT + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _TAGS token
        /// </summary>
        public static readonly  int _TAGS   = _SYNC + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _TIMESERIES token
        /// </summary>
        public static readonly  int _TIMESERIES   = _TAGS + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _USE token
        /// </summary>
        public static readonly  int _USE  = _TIMESERIES + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _VIEWS token
        /// </summary>
        public static readonly  int _VIEWS  = _USE + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _WIDGET token
        /// </summary>
        public static readonly  int _WIDGET  = _VIEWS + 1;
        /// <summary>
        /// Spark new non-reserved Keyword _ZORDER token
        /// </summary>
        public static readonly  int _ZORDER  = _WIDGET + 1;
        /// <summary>
        /// Next available token kind after the Spark non-reserved Keywords
        /// </summary>
        /// <summary>
        /// Added: TBLPROPERTIES and UNSET, which the scanner and the SET/UNSET TBLPROPERTIES rules use but no
        /// token list held (the Hive parser, 139, has them as its own kinds).
        /// </summary>
        public static readonly  int _TBLPROPERTIES  = _ZORDER + 1;
        public static readonly  int _UNSET  = _TBLPROPERTIES + 1;
        public static readonly  int NEXT_TOKEN_KIND = _UNSET + 1;

        /// <summary>
        /// Fixed at 50000 rather than derived from Extent, so it stays apart from the chained kinds
        /// below and from the Extent-based block.
        /// </summary>
        public static readonly int _QUERYPARAMBLOCK = 50000;
        /// <summary>
        /// Kinds from here to _OPTIONS are numbered from the base Extent, independently of the
        /// keyword chain above that starts at NEXT_TOKEN_KIND.
        /// </summary>
        public static readonly int _SPARKIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 1; //Start Token Kind for this Patch.
        public static readonly int _DELIMITEDIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 2;
        public static readonly int _CONCATIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 3;
        public static readonly int _boob = Miberia.AnsiSql.Parser.Tokens.Extent + 4;
        public static readonly int _DOUBLEEQUAL = Miberia.AnsiSql.Parser.Tokens.Extent + 5;
        public static readonly int _RLIKE = Miberia.AnsiSql.Parser.Tokens.Extent + 6;
        public static readonly int _TRIPLEEQUAL = Miberia.AnsiSql.Parser.Tokens.Extent + 7;
        public static readonly int _DOUBLELBRACES = Miberia.AnsiSql.Parser.Tokens.Extent + 8;
        public static readonly int _DOUBLERBRACES = Miberia.AnsiSql.Parser.Tokens.Extent + 9;
        public static readonly int _OPTIONS = Miberia.AnsiSql.Parser.Tokens.Extent + 10;

        /// <summary>
        /// Equals the last kind in this block (_OPTIONS), so a further extension starting at Extent
        /// + 1 gets the next free number; adding a kind here means raising this offset too.
        /// </summary>
        public static readonly int Extent = Miberia.AnsiSql.Parser.Tokens.Extent + 10;
    }
}
