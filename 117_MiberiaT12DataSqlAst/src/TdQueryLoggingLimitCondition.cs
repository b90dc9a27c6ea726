/*
 * Abstract base for the conditions of a query logging limit. It holds the optional leading AND
 * keyword that its subclasses pass up through its constructors. Its public Copy forwards to the
 * abstract CopyQueryLoggingLimitCondition, so a caller holding only the base type gets a copy
 * built by the concrete subclass, with the AND setting given as a nullable bool.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdQueryLoggingLimitCondition : TdCompound
    {
        public readonly Option<SqlKeyword> And;
        public new const string NodeName = "QueryLoggingLimitCondition";
        /// <summary>
        /// Each subclass implements this to return a copy of itself that uses the requested and
        /// setting and copy-tracker token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract TdQueryLoggingLimitCondition CopyQueryLoggingLimitCondition(bool? and, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public TdQueryLoggingLimitCondition Copy(bool? and = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            return CopyQueryLoggingLimitCondition(and, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingLimitCondition(Option<Miberia.AnsiSql.AST.SqlKeyword> and
            , int __filler) : base(0)
        {
            And = and;
        }


        /// <summary>
        /// Located constructor for a normal node: it passes false to the base so the node is not
        /// marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingLimitCondition(
            ref LocationInfo locationInfo,
            Option<Miberia.AnsiSql.AST.SqlKeyword> and) : base(
                ref locationInfo,
            false)
        {
            And = and;
        }

        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingLimitCondition(
            ref LocationInfo locationInfo,
            bool isError) : base(
                ref locationInfo,
                isError)
        {
        }
        [ExcludeFromCodeCoverage]

        protected TdQueryLoggingLimitCondition(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]

        protected TdQueryLoggingLimitCondition(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]

        protected TdQueryLoggingLimitCondition(PlainAtom node) : base(node)
        {
        }
    }
}
