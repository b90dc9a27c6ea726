/*
 * Serves as the abstract base for T-SQL unique-column-constraint nodes that carry a With keyword,
 * storing that keyword once for every subclass. Public Copy delegates to the abstract
 * CopyUniqueColumnConstraintWith, so each subclass decides how it copies itself.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

#nullable enable

namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlUniqueColumnConstraintWith
        : TSqlCompound
    {
        public readonly SqlKeyword With;

        public const string NodeName = "UniqueColumnConstraintWith";

        [ExcludeFromCodeCoverage]
        protected abstract TSqlUniqueColumnConstraintWith CopyUniqueColumnConstraintWith(ICopyTrackerTokenSource? trackerTokenSource);
        
        /// <summary>
        /// The __filler parameter only separates this signature from the others; the base also gets
        /// 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueColumnConstraintWith(
            SqlKeyword @with,
            int __filler)
            : base(0)
        {
            this.With = @with;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueColumnConstraintWith(
            ref LocationInfo locationInfo,
            SqlKeyword @with)
            : base(ref locationInfo, false)
        {
            this.With = @with;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueColumnConstraintWith( ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueColumnConstraintWith(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Always passes true as isError, so nodes made here are error nodes without a With
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueColumnConstraintWith(ref LocationInfo locationInfo )
            : base( ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueColumnConstraintWith( PlainAtom node)
            : base( node)
        {
        }
        
        #region Visitable
        [ExcludeFromCodeCoverage]
        public TSqlUniqueColumnConstraintWith Copy(ICopyTrackerTokenSource? trackerTokenSource = null) => this.CopyUniqueColumnConstraintWith(trackerTokenSource);
        #endregion
    }
}
