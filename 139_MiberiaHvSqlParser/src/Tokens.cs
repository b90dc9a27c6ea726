/*
 * Extends the base SQL token table with dialect-specific token kinds in two numbered ranges.
 * Keyword kinds are numbered consecutively from the base class's NEXT_TOKEN_KIND, and six further
 * kinds follow on from the base class's Extent. Both counters are redeclared with new, so code
 * that reads Tokens.NEXT_TOKEN_KIND or Tokens.Extent through this class sees the extended values,
 * while the base class keeps its own.
 */
namespace Miberia.Hv.Sql.Parser
{
    public class Tokens: Miberia.AnsiSql.Parser.Tokens
    {
        /// <summary>
        /// The constructor is empty and every value here is static, so creating an instance sets no
        /// state of its own beyond the base class.
        /// </summary>
        public Tokens()
        {
            
        }

        /// <summary>
        /// Static field initializers run in textual order, so each field below reads the one above
        /// it only after that one is set. Moving a line above the field it adds to would make it
        /// see 0 instead.
        /// </summary>
        public static readonly int _ANTI = Miberia.AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;

        public static readonly int _BUCKETS = _ANTI + 1;

        public static readonly int _CLUSTERED = _BUCKETS + 1;

        public static readonly int _COLLECTION = _CLUSTERED + 1;

        public static readonly int _CONNECTOR = _COLLECTION + 1;

        public static readonly int _CONSTANT = _CONNECTOR + 1;

        public static readonly int _DEFINED = _CONSTANT + 1;

        public static readonly int _DELIMITED = _DEFINED + 1;

        public static readonly int _DIRECTORIES = _DELIMITED + 1;

        public static readonly int _DISTRIBUTE = _DIRECTORIES + 1;

        public static readonly int _DIV = _DISTRIBUTE + 1;

        public static readonly int _ESCAPED = _DIV + 1;

        public static readonly int _EXTENDED = _ESCAPED + 1;

        public static readonly int _FIELDS = _EXTENDED + 1;

        public static readonly int _FORMATTED = _FIELDS + 1;

        public static readonly int _INPATH = _FORMATTED + 1;

        public static readonly int _INPUTFORMAT = _INPATH + 1;

        public static readonly int _INVALIDATE = _INPUTFORMAT + 1;

        public static readonly int _ISOPEN = _INVALIDATE + 1;

        public static readonly int _ITEMS = _ISOPEN + 1;

        public static readonly int _JSONFILE = _ITEMS + 1;

        public static readonly int _LINES = _JSONFILE + 1;

        public static readonly int _LITERAL = _LINES + 1;

        public static readonly int _LOAD = _LITERAL + 1;

        public static readonly int _METADATA = _LOAD + 1;

        public static readonly int _NOTFOUND = _METADATA + 1;

        public static readonly int _NOVALIDATE = _NOTFOUND + 1;

        public static readonly int _OUTPUTFORMAT = _NOVALIDATE + 1;

        public static readonly int _PARTITIONED = _OUTPUTFORMAT + 1;

        public static readonly int _PROC = _PARTITIONED + 1;

        public static readonly int _PROTECTION = _PROC + 1;

        public static readonly int _RCFILE = _PROTECTION + 1;

        public static readonly int _RECORDREADER = _RCFILE + 1;

        public static readonly int _RECORDWRITER = _RECORDREADER + 1;

        public static readonly int _REGEXP = _RECORDWRITER + 1;

        public static readonly int _ROWTYPE = _REGEXP + 1;

        public static readonly int _SEMI = _ROWTYPE + 1;

        public static readonly int _SEQUENCEFILE = _SEMI + 1;

        public static readonly int _SERDE = _SEQUENCEFILE + 1;

        public static readonly int _SERDEPROPERTIES = _SERDE + 1;

        public static readonly int _SKEWED = _SERDEPROPERTIES + 1;

        public static readonly int _SORT = _SKEWED + 1;

        public static readonly int _SORTED = _SORT + 1;

        public static readonly int _STATS = _SORTED + 1;

        public static readonly int _STORED = _STATS + 1;

        public static readonly int _STRUCT = _STORED + 1;

        public static readonly int _TBLPROPERTIES = _STRUCT + 1;

        public static readonly int _TERMINATED = _TBLPROPERTIES + 1;

        public static readonly int _TEXTFILE = _TERMINATED + 1;

        public static readonly int _UNIONTYPE = _TEXTFILE + 1;

        public static readonly int _UNSET = _UNIONTYPE + 1;

        public static readonly int _VARCHAR2 = _UNSET + 1;

        /// <summary>
        /// This is one past _VARCHAR2, so a subclass can start its own kinds here without overlap.
        /// The 52 keyword kinds above take base through base + 51, so with a base value of 200 this
        /// is 252.
        /// </summary>
        public static readonly new int NEXT_TOKEN_KIND = _VARCHAR2 + 1;

        /// <summary>
        /// These kinds are numbered from the base Extent rather than from NEXT_TOKEN_KIND, so they
        /// form a separate range. With a base Extent of 500 they run from 501 to 506.
        /// </summary>
        public static readonly int _ATIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 1;

        public static readonly int _NUMBERIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 2;

        public static readonly int _HVNAMEREPLACEMENT = Miberia.AnsiSql.Parser.Tokens.Extent + 3;

        public static readonly int _DOUBLEX = Miberia.AnsiSql.Parser.Tokens.Extent + 4;

        public static readonly int _DOUBLEEQUAL = Miberia.AnsiSql.Parser.Tokens.Extent + 5;

        public static readonly int _HVEQUAL = Miberia.AnsiSql.Parser.Tokens.Extent + 6;

        /// <summary>
        /// Unlike NEXT_TOKEN_KIND, this equals the last kind in its range (_HVEQUAL), not one past
        /// it. A subclass adding kinds continues from Extent + 1, as the fields above do.
        /// </summary>
        public static new readonly int Extent = Miberia.AnsiSql.Parser.Tokens.Extent + 6;
    }
}
