/*
 * Abstract base for a refresh-clause node of the Oracle SQL tree: it holds the leading Refresh
 * keyword and passes location, error, text or node data to OraCompound through its constructors.
 * Copy is the public entry point and hands the work to CopyCreateMvRefresh, which each concrete
 * subclass supplies.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    public abstract class OraCreateMvRefresh : OraCompound, ISqlViewSpecification, ISqlDdlOption
    {
        /// <summary>
        /// Set only by the two constructors that take a keyword; the error, text and node
        /// constructors leave it null.
        /// </summary>
        public readonly SqlKeyword Refresh;

        public const string NodeName = "CreateMvRefresh";
        [ExcludeFromCodeCoverage]
        protected abstract OraCreateMvRefresh CopyCreateMvRefresh(ICopyTrackerTokenSource? trackerTokenSource);

        /// <summary>
        /// The int parameter only sets this overload apart; the base receives 0 in place of
        /// location data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateMvRefresh(SqlKeyword refresh, int __filler) : base(0)
        {
            this.Refresh = refresh;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMvRefresh(ref LocationInfo locationInfo, SqlKeyword refresh) : base(ref locationInfo, false)
        {
            this.Refresh = refresh;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMvRefresh(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected OraCreateMvRefresh(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Same as the (location, isError) overload with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateMvRefresh(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {}

        [ExcludeFromCodeCoverage]
        protected OraCreateMvRefresh(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        public OraCreateMvRefresh Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            return CopyCreateMvRefresh(trackerTokenSource);
        }
    }
}
