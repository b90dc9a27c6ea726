/*
 * Extends the base SQL token table with dialect-specific token kind numbers. They are kept as
 * static readonly ints rather than an enum, so a further subclass can continue the numbering.
 * Keyword-like kinds follow on from the base NEXT_TOKEN_KIND, while four literal and identifier
 * kinds are placed after the base Extent.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Matchine.Runtime;

namespace Miberia.BQ.Sql.Parser
{
    public class Tokens: Miberia.AnsiSql.Parser.Tokens
    {
        public Tokens()
        {
        }

        /// <summary>
        /// Each field is one more than the field above it. Static initializers run in textual
        /// order, so moving a line above the one it reads would make it read 0.
        /// </summary>
        public static readonly int _AGGREGATE = Miberia.AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
        public static readonly int _BIGDECIMAL = _AGGREGATE + 1;
        public static readonly int _BIGNUMERIC = _BIGDECIMAL + 1;
        public static readonly int _BYTES = _BIGNUMERIC + 1;
        public static readonly int _BYTESLITERAL = _BYTES + 1;
        public static readonly int _DATETIMETRUNC = _BYTESLITERAL + 1;
        public static readonly int _DATETRUNC = _DATETIMETRUNC + 1;
        public static readonly int _DIFFERENTIAL_PRIVACY = _DATETRUNC + 1;
        public static readonly int _FLOAT64 = _DIFFERENTIAL_PRIVACY + 1;
        public static readonly int _INT64 = _FLOAT64 + 1;
        public static readonly int _JS = _INT64 + 1;
        public static readonly int _OPTIONS = _JS + 1;
        public static readonly int _PARTITIONDATE = _OPTIONS + 1;
        public static readonly int _PARTITIONTIME = _PARTITIONDATE + 1;
        public static readonly int _RAWBYTESLITERAL = _PARTITIONTIME + 1;
        public static readonly int _RAWSTRINGLITERAL = _RAWBYTESLITERAL + 1;
        public static readonly int _RANGEBUCKET = _RAWSTRINGLITERAL + 1;
        public static readonly int _REMOTE = _RANGEBUCKET + 1;
        public static readonly int _REPLICA = _REMOTE + 1;
        public static readonly int _SAFE_CAST = _REPLICA + 1;
        public static readonly int _SNAPSHOT = _SAFE_CAST + 1;
        public static readonly int _TIMESTAMPTRUNC = _SNAPSHOT + 1;
        public static readonly int _PYTHON = _TIMESTAMPTRUNC + 1;
        /// <summary>
        /// The first free number after this block, for a subclass to start its own keyword kinds
        /// from.
        /// </summary>
        public static readonly int NEXT_TOKEN_KIND = _PYTHON + 1;

        public static readonly int _MULTIPLEQUOTESLITERAL = Miberia.AnsiSql.Parser.Tokens.Extent + 1;
        public static readonly int _BQIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 2;   
        public static readonly int _BITSTRING = Miberia.AnsiSql.Parser.Tokens.Extent + 3;
        public static readonly int _ATIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 4;

        /// <summary>
        /// Holds the highest number used here, equal to _ATIDENT, so kinds added beyond it start at
        /// Extent + 1 as above.
        /// </summary>
        public static readonly int Extent = Miberia.AnsiSql.Parser.Tokens.Extent + 4;
    }
}
