/*
 * Abstract base for the optional clause of a context specification, holding the With keyword
 * shared by every subclass. Copy is the public entry point and forwards to the abstract
 * CopyContextSpecificationWithClause, so callers holding the base type get a copy of the concrete
 * subclass.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    public abstract class TSqlContextSpecificationWithClause : TSqlCompound
    {
        /// <summary>
        /// Set only by the two non-error constructors; the error constructors leave it null.
        /// </summary>
        public readonly SqlKeyword With;
        public const string NodeName = "ContextSpecificationWithClause";
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecificationWithClause(SqlKeyword @with, int __filler) : base(0)
        {
            With = @with;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecificationWithClause(ref LocationInfo locationInfo, SqlKeyword @with) : base(ref locationInfo, false)
        {
            With = @with;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecificationWithClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecificationWithClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecificationWithClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecificationWithClause(PlainAtom node) : base(node)
        {
        }
        /// <summary>
        /// Implemented by each concrete subclass; TSqlCookieInto does it by calling its own Copy
        /// with no replacement values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract TSqlContextSpecificationWithClause CopyContextSpecificationWithClause(ICopyTrackerTokenSource trackerTokenSource);
        [ExcludeFromCodeCoverage]
        public TSqlContextSpecificationWithClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyContextSpecificationWithClause(trackerTokenSource);
        }
    }
}
