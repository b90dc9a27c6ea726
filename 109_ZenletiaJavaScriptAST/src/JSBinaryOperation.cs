/*
 * Provides the common shape of binary expression nodes: a generic base that stores Left, Operator
 * and Right in readonly fields, and a non-generic subclass that fixes the operator type to
 * JSOperator. The constructors either store the three members without checking for null or create
 * error nodes from a location or text. Null checks are left to the subclasses. On each level, Copy
 * forwards to an abstract hook that concrete nodes implement with their own typed Copy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST
{
     public abstract class JSBinaryOperation<TOperator> : JSExpr where TOperator : JSOperator
     {
		#region Public Properties
		public readonly JSExpr Left ;
		public readonly TOperator Operator ;
		public readonly JSExpr Right ;
		#endregion

		#region Constructors

		/// <summary>
		/// The int argument is not read; it keeps this signature apart from the subclasses'
		/// three-argument internal constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation(JSExpr left, TOperator @operator, JSExpr right, int __filler ) : base ( 0 )
		{
			Left = left;
			Operator = @operator;
			Right = right;
		}
		/// <summary>
		/// Passes isError false for a normal node, while the location-only overload below passes
		/// true to make an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation(ref LocationInfo locationInfo, JSExpr left, TOperator @operator, JSExpr right) : base(ref locationInfo, false)
		{
			Left = left;
			Operator = @operator;
			Right = right;
		}
		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (Sequence<PlainAtom> text) : base (text) { }
		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (ref LocationInfo locationInfo) : base (ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (PlainAtom node) : base (node) { }

		#endregion

		#region Copying

    	[ExcludeFromCodeCoverage]
    	protected abstract JSBinaryOperation<TOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>
		/// Null arguments go to the hook unchanged. The concrete Copy in the nodes shown treats
		/// them as keeping the existing children.
		/// </summary>
		[ExcludeFromCodeCoverage] public JSBinaryOperation<TOperator> Copy (JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyBinaryOperationʾ1(left, right, trackerTokenSource);
		#endregion
	}

	public abstract class JSBinaryOperation : JSBinaryOperation<JSOperator>
	{
		public const string NodeName = "BinaryOperation";

		#region Constructors

		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base (left, @operator, right, 0) {}

		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base (ref locationInfo, left, @operator, right) { }

		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (Sequence<PlainAtom> text) : base (text) { }

		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (ref LocationInfo locationInfo) : base (ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected JSBinaryOperation (PlainAtom node) : base (node) { }

		[ExcludeFromCodeCoverage]
		protected abstract JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>
		/// Hides the generic Copy with one typed to JSBinaryOperation. Subclasses must implement
		/// both hooks, and JSCommaExpr routes both to its own Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new JSBinaryOperation Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyBinaryOperation(left, right, trackerTokenSource);
		#endregion
	}
}
