/*
 * Constructs, inspects and copies DrPostAggregation nodes, which hold two SqlExpr children,
 * OutputName and Expression. The internal constructors check both members for null, then chain to
 * protected ones that assign the fields. The protected filler constructor assigns without checks
 * and is what the serializer calls. GetSlot and SlotCount expose the children in order, while Copy
 * and Replace build new nodes through DrEmit.
 */
namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;
    using System;
    using Miberia.AnsiSql.AST;
	using Zenletia.Common;
	using Zenletia.Common.Tools;
	using System.Linq;

    public partial class DrPostAggregation
    {
        /// <summary>
        /// Validation runs in the constructor initializer, before any base constructor, where only
        /// a static call can check arguments. The conditional always yields outputName, since
        /// MemberValidation either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrPostAggregation(SqlExpr outputName, SqlExpr expression) 
            : this(MemberValidation(outputName, expression) ? outputName : null, expression, 0)
        {
        }
        
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr outputName, SqlExpr expression)
        {
            // OutputName is checked first, so when both members are null the exception names
            // OutputName rather than Expression.
            string memberName = outputName is null? "OutputName"
				: expression is null? "Expression"
				: null;
            if(!(memberName is null))
            {
                throw new ArgumentNullException(memberName, "DrPostAggregation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only gives this constructor a signature distinct from the internal
        /// two-argument one. It does no null checks, so a node read by the serializer keeps exactly
        /// the values read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrPostAggregation(SqlExpr outputName, SqlExpr expression, int __filler)
            : base(0) // user base constructor to preserve behavior from generated code
        {
            OutputName = outputName;
Expression = expression;
        }

		/// <summary>
		/// Same null checks as the two-argument constructor, but the location is carried through to
		/// the base node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrPostAggregation(SqlExpr outputName, SqlExpr expression, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(outputName, expression) ? outputName : null, expression)
        {
        }
        
		/// <summary>
		/// Passes false as the base isError flag, unlike the location-only constructor below, which
		/// passes true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrPostAggregation(ref LocationInfo locationInfo, SqlExpr outputName, SqlExpr expression) 
            : base(ref locationInfo, false)
        {
            OutputName = outputName;
Expression = expression;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrPostAggregation(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }
		
        #region uninitializable constructors
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrPostAggregation(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

		/// <summary>
		/// Passes true as isError and assigns no members; NodeFactory uses this for error nodes
		/// built from a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrPostAggregation(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrPostAggregation(PlainAtom node) 
            : base(node)
        {
        }
        #endregion // uninitializable constructors
        #region ILASTNode implementation
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DrConstants.PostAggregation;
		
		/// <summary>
		/// Index 0 maps to OutputName and 1 to Expression, matching SlotCount of 2; any other
		/// index, negatives included, throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(OutputName);
            }
			if (index == 1)
            {
                return slot.Fill(Expression);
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
		/// Arguments left null fall back to this node's values, so Copy cannot clear a member. For
		/// example, Copy(expression: e) gives a node with this OutputName and e.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrPostAggregation Copy(SqlExpr outputName = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = DrEmit.Instance.CreatePostAggregation(outputName ?? OutputName, expression ?? Expression);
            // Links the new node to this one, passing the token source, which may be null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each child in slot order, OutputName then Expression, and
            // builds the result from the replaced children.
            return DrEmit.Instance.CreatePostAggregation(ctx.Apply(OutputName), ctx.Apply(Expression));
        }

        #endregion // ICopyTracker implementation
    }
}
