/*
 * Constructs, inspects and copies DrRegexFilter nodes, each holding a Dimension and a Pattern
 * SqlExpr. Internal constructors reject null members via MemberValidation before handing off to
 * protected constructors that assign fields. The serializer instead uses the protected filler
 * constructor, which skips the checks. GetSlot reports the two children by index, and Copy and
 * Replace produce fresh nodes via DrEmit.
 */
namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;
    using System;
    using Miberia.AnsiSql.AST;
	using Zenletia.Common;
	using Zenletia.Common.Tools;
	using System.Linq;

    public partial class DrRegexFilter
    {
        /// <summary>
        /// MemberValidation runs before the base constructor because it sits in the initializer;
        /// the ternary's null branch is never reached, as the method returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrRegexFilter(SqlExpr dimension, SqlExpr pattern) 
            : this(MemberValidation(dimension, pattern) ? dimension : null, pattern, 0)
        {
        }
        
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr dimension, SqlExpr pattern)
        {
            // Dimension is tested before Pattern, so with both null the ArgumentNullException
            // reports Dimension.
            string memberName = dimension is null? "Dimension"
				: pattern is null? "Pattern"
				: null;
            if(!(memberName is null))
            {
                throw new ArgumentNullException(memberName, "DrRegexFilter must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The extra int exists only to separate this signature from the internal (dimension,
        /// pattern) one. Members are assigned unchecked, which lets the serializer rebuild a node
        /// as read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrRegexFilter(SqlExpr dimension, SqlExpr pattern, int __filler)
            : base(0) // user base constructor to preserve behavior from generated code
        {
            Dimension = dimension;
Pattern = pattern;
        }

		/// <summary>
		/// Validates like the two-argument constructor, then keeps the location on the base node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrRegexFilter(SqlExpr dimension, SqlExpr pattern, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(dimension, pattern) ? dimension : null, pattern)
        {
        }
        
		/// <summary>
		/// Hands false to the base as isError, so located nodes built here are not error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrRegexFilter(ref LocationInfo locationInfo, SqlExpr dimension, SqlExpr pattern) 
            : base(ref locationInfo, false)
        {
            Dimension = dimension;
Pattern = pattern;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrRegexFilter(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }
		
        #region uninitializable constructors
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrRegexFilter(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

		/// <summary>
		/// Hands true to the base as isError with no members set; NodeFactory creates error nodes
		/// this way.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrRegexFilter(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrRegexFilter(PlainAtom node) 
            : base(node)
        {
        }
        #endregion // uninitializable constructors
        #region ILASTNode implementation
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DrConstants.RegexFilter;
		
		/// <summary>
		/// Slot 0 is Dimension and slot 1 is Pattern, in line with SlotCount of 2. Every other
		/// index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Dimension);
            }
			if (index == 1)
            {
                return slot.Fill(Pattern);
            }
            else
            {
                throw new ArgumentException("Index out of bounds");
            }

        }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion // ILASTNode implementation

        #region ICopyTracker implementation
		
		/// <summary>
		/// A null argument means keep the current member, so a member cannot be set to null here.
		/// Copy(pattern: p) keeps this Dimension and uses p.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrRegexFilter Copy(SqlExpr dimension = null, SqlExpr pattern = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = DrEmit.Instance.CreateRegexFilter(dimension ?? Dimension, pattern ?? Pattern);
            // Records the copy against the source node with the given token source, which may be
            // null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the context, Dimension first and then Pattern, and the
            // replaced pair is passed to DrEmit to form the result.
            return DrEmit.Instance.CreateRegexFilter(ctx.Apply(Dimension), ctx.Apply(Pattern));
        }

        #endregion // ICopyTracker implementation
    }
}
