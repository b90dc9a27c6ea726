/*
 * Assigns integer kind numbers to the extra keyword and operator tokens this dialect adds on top
 * of the inherited ANSI SQL set. The keyword kinds form one contiguous run starting at the base
 * class's NEXT_TOKEN_KIND, each one above the previous. That run ends in a new NEXT_TOKEN_KIND, so
 * a further layer can continue after it. The symbol and operator kinds form a second run counted
 * from the base class's Extent, closed by a hiding Extent that marks the last value used. All
 * values are static readonly fields set by static initializers, so no instance is needed to read
 * them.
 */
using System.Collections.Immutable;
using Miberia.AnsiSql.Parser;

namespace Miberia.Vt.Sql.Parser
{
    /// <summary>
    /// Inheriting from the ANSI token class lets callers reach the base token kind fields through
    /// this type name as well, so one class name covers both sets.
    /// </summary>
    public class Tokens : AnsiSql.Parser.Tokens
    {
        /// <summary>
        /// The constructor does nothing of its own; every member declared here is static.
        /// </summary>
        public Tokens ()
        {
        }
		/// <summary>
		/// Static field initializers run in declaration order, so each field in this chain reads a
		/// predecessor that is already set. Moving a line above the one it references would make it
		/// read 0 and take the wrong value. Inserting a keyword means re-pointing the following
		/// field's reference, which shifts every later value by one.
		/// </summary>
		public static readonly int _ACCESSRANK = AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
		public static readonly int _ACTIVEPARTITIONCOUNT = _ACCESSRANK + 1;
		public static readonly int _AUTO = _ACTIVEPARTITIONCOUNT + 1;
		public static readonly int _AUTO_INCREMENT = _AUTO + 1;
		public static readonly int _BLOCK_DICT = _AUTO_INCREMENT + 1;
		public static readonly int _BLOCKDICT_COMP = _BLOCK_DICT + 1;
		public static readonly int _BYTEA = _BLOCKDICT_COMP + 1;
		public static readonly int _BZIP_COMP = _BYTEA + 1;
		public static readonly int _CANONICALFLOATVARCHAR = _BZIP_COMP + 1;
		public static readonly int _COMMONDELTA_COMP = _CANONICALFLOATVARCHAR + 1;
		public static readonly int _DEFINE = _COMMONDELTA_COMP + 1;
		public static readonly int _DELTARANGE_COMP = _DEFINE + 1;
		public static readonly int _DELTAVAL = _DELTARANGE_COMP + 1;
		public static readonly int _ENCODED = _DELTAVAL + 1;
		public static readonly int _ENCODING = _ENCODED + 1;
		public static readonly int _EPOCH = _ENCODING + 1;
		public static readonly int _EVENT = _EPOCH + 1;
		public static readonly int _EVENTS = _EVENT + 1;
		public static readonly int _FLEX = _EVENTS + 1;
		public static readonly int _FLEXIBLE = _FLEX + 1;
		public static readonly int _GCDDELTA = _FLEXIBLE + 1;
		public static readonly int _GROUPED = _GCDDELTA + 1;
		public static readonly int _GZIP_COMP = _GROUPED + 1;
		public static readonly int _KSAFE = _GZIP_COMP + 1;
		public static readonly int _MATERIALIZE = _KSAFE + 1;
		public static readonly int _MANAGED = _MATERIALIZE + 1;
		public static readonly int _MERGEOUT = _MANAGED + 1;
		public static readonly int _MONEY = _MERGEOUT + 1;
		public static readonly int _NODES = _MONEY + 1;
		public static readonly int _NULLSEQUAL = _NODES + 1;
		public static readonly int _PARTITIONING = _NULLSEQUAL + 1;
		public static readonly int _PATTERN = _PARTITIONING + 1;
		public static readonly int _PLPGSQL = _PATTERN + 1;
		public static readonly int _PLVSQL = _PLPGSQL + 1;
		public static readonly int _PROJECTION = _PLVSQL + 1;
		public static readonly int _PROJECTIONS = _PROJECTION + 1;
		public static readonly int _RAW = _PROJECTIONS + 1;
		public static readonly int _REFCURSOR = _RAW + 1;
		public static readonly int _REMOVE = _REFCURSOR + 1;
		public static readonly int _REORGANIZE = _REMOVE + 1;
		public static readonly int _RLE = _REORGANIZE + 1;
		public static readonly int _SEGMENTED = _RLE + 1;
		public static readonly int _SMALLDATETIME = _SEGMENTED + 1;
		public static readonly int _TIMESERIES = _SMALLDATETIME + 1;
		public static readonly int _TIMEZONE = _TIMESERIES + 1;
		public static readonly int _UNSEGMENTED = _TIMEZONE + 1;
		public static readonly int _UUID = _UNSEGMENTED + 1;
		public static readonly int _ZSTD_COMP = _UUID + 1;
		public static readonly int _ZSTD_FAST_COMP = _ZSTD_COMP + 1;
		public static readonly int _ZSTD_HIGH_COMP = _ZSTD_FAST_COMP + 1;
		/// <summary>
		/// Fifty keyword kinds come before this. With base value N, _ACCESSRANK is N and
		/// _ZSTD_HIGH_COMP is N + 49, so this is N + 50, the first value free for a class that
		/// extends this one.
		/// </summary>
		public static readonly int NEXT_TOKEN_KIND = _ZSTD_HIGH_COMP + 1;

		/// <summary>
		/// Operator kinds are fixed offsets from the base Extent rather than a chain. They start at
		/// + 1, so the base's own last value is not reused, and offsets 1 through 25 each appear
		/// exactly once.
		/// </summary>
		public static readonly int _CUBEROOT = AnsiSql.Parser.Tokens.Extent + 1;
		public static readonly int _DOUBLEPLUS = AnsiSql.Parser.Tokens.Extent + 2;
		public static readonly int _DOUBLEQUESTION = AnsiSql.Parser.Tokens.Extent + 3;
		public static readonly int _DOUBLEEXCLAMATION = AnsiSql.Parser.Tokens.Extent + 4;
		public static readonly int _DOUBLESLASH = AnsiSql.Parser.Tokens.Extent + 5;
		public static readonly int _EQUALVARIANT = AnsiSql.Parser.Tokens.Extent + 6;
		public static readonly int _EXCLUSIVEOR = AnsiSql.Parser.Tokens.Extent + 7;
		public static readonly int _LIKEB = AnsiSql.Parser.Tokens.Extent + 8;
		public static readonly int _ILIKEB = AnsiSql.Parser.Tokens.Extent + 9;
		public static readonly int _LIKEOP = AnsiSql.Parser.Tokens.Extent + 10;
		public static readonly int _LIKEBOP = AnsiSql.Parser.Tokens.Extent + 11;
		public static readonly int _ILIKEOP = AnsiSql.Parser.Tokens.Extent + 12;
		public static readonly int _ILIKEBOP = AnsiSql.Parser.Tokens.Extent + 13;
		public static readonly int _NOTLIKEOP = AnsiSql.Parser.Tokens.Extent + 14;
		public static readonly int _NOTLIKEBOP = AnsiSql.Parser.Tokens.Extent + 15;
		public static readonly int _NOTILIKEOP = AnsiSql.Parser.Tokens.Extent + 16;
		public static readonly int _NOTILIKEBOP = AnsiSql.Parser.Tokens.Extent + 17;
		public static readonly int _PIPE = AnsiSql.Parser.Tokens.Extent + 18;
		public static readonly int _PLUSQUESTION = AnsiSql.Parser.Tokens.Extent + 19;
		public static readonly int _QUESTION = AnsiSql.Parser.Tokens.Extent + 20;
		public static readonly int _QUESTIONPLUS = AnsiSql.Parser.Tokens.Extent + 21;
		public static readonly int _SQUAREROOT = AnsiSql.Parser.Tokens.Extent + 22;
		public static readonly int _SAFECAST = AnsiSql.Parser.Tokens.Extent + 23;
		public static readonly int _TIMESPLUS = AnsiSql.Parser.Tokens.Extent + 24;
		public static readonly int _TIMESQUESTION = AnsiSql.Parser.Tokens.Extent + 25;
		/// <summary>
		/// `new` hides the base Extent only for code that names this class; code reading
		/// AnsiSql.Parser.Tokens.Extent still sees the base value. It is set to + 25, equal to
		/// _TIMESQUESTION, so it names the last kind used rather than the next free one. Adding an
		/// operator means raising both offsets together.
		/// </summary>
		public new static readonly int Extent = AnsiSql.Parser.Tokens.Extent + 25;
    }
}
