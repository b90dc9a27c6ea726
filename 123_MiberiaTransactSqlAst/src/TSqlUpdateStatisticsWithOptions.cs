/*
 * Serves as the abstract base for option nodes that carry an optional SqlPunctuator comma. Its
 * public Copy only forwards to the abstract CopyUpdateStatisticsWithOptions, so each subclass
 * decides how the nullable comma flag and the tracker token source shape its copy. Constructors
 * either set Comma or, for error and raw-text nodes, leave it at its default.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlUpdateStatisticsWithOptions : TSqlCompound
    {
        public const string NodeName = "UpdateStatisticsWithOptions";
        /// <summary>
        /// Wrapped in Option, so a node may or may not carry a comma; only the two non-error
        /// constructors assign it.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;

        [ExcludeFromCodeCoverage]
        protected abstract TSqlUpdateStatisticsWithOptions CopyUpdateStatisticsWithOptions(
            bool? comma,
            ICopyTrackerTokenSource trackerTokenSource
        );

        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatisticsWithOptions Copy(bool? comma = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both arguments pass through unchanged; the meaning of a null comma flag is left to
            // the overriding class.
            return CopyUpdateStatisticsWithOptions(comma, trackerTokenSource);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlUpdateStatisticsWithOptions"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithOptions(Option<SqlPunctuator> comma, int __filler)
            : base(0)
        {
            this.Comma = comma;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlUpdateStatisticsWithOptions"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithOptions(ref LocationInfo locationInfo, Option<SqlPunctuator> comma)
            : base(ref locationInfo, false)
        {
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithOptions(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithOptions(PlainAtom node) : base(node)
        {
        }
    }
}
