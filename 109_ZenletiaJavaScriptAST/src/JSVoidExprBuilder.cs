/*
 * Supplies the factory and mutable builder for JSVoidExpr. The factory makes error nodes and wraps
 * existing nodes in builders. The builder holds only the operand, either as a value or as a nested
 * builder. BuildImpl either copies the origin node with the new operand or emits a fresh node
 * through JSEmit; a missing operand is turned into the base class's missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST
{
	public partial class JSVoidExpr
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSVoidExpr, Builder>
		{
			/// <summary>
			/// Error node that carries only a location, made through the deserialization
			/// constructor that passes isError true.
			/// </summary>
			protected override JSVoidExpr CreateErrorNode(ref LocationInfo location) => new JSVoidExpr(ref location);

			protected override JSVoidExpr CreateErrorNode(Sequence<PlainAtom> text) => new JSVoidExpr(text);

			public override Builder CreateBuilder(JSVoidExpr node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSVoidExpr>
        {
            /// <summary>
            /// With an origin, the operand is preloaded from it, so a build without edits
            /// reproduces that operand.
            /// </summary>
            public Builder(JSVoidExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return JSConstants.VoidExpr; }
            }

            //Expr
			Member<JSExpr> expr;

			public JSExpr Expr { 
				get { return expr.Value; }
				// Null is rejected at assignment, so an operand can be missing only when it was
				// never set.
				set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref expr);
            
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr =>
				expr.SetBuilder(builder, this);
            
			public MemberProxy<JSExpr> GetExprSlot() =>
				CreateMemberProxy(this, b => ref b.expr);
            
            protected override JSVoidExpr BuildImpl()
            {
                // When editing an existing node, the origin's keyword is kept and only the operand
                // is replaced via Copy, passing the builder's tracker token.
                if (Origin != null)
                    return Origin.Copy(this.expr.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin, the node is created from the operand and the collected
                    // comments; a null operand raises ArgumentNullException, which is rethrown as
                    // the missing-member exception.
                    return JSEmit.Instance.VoidExpr(this.expr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException nt)
                {
                    throw GetMissingMemberException(nt);
                }
            }       
        }
	}
}
