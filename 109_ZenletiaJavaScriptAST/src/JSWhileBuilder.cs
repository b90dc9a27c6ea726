/*
 * Supplies the factory and builder for JSWhile. The builder edits only the condition and the body,
 * each as a value or as a nested builder; the keyword and parentheses are not builder members.
 * When editing an existing node, BuildImpl copies the origin with the new pair. Otherwise it emits
 * a fresh node through JSEmit from the pair and the comments, and it converts a missing member
 * into the base class's missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST
{
	public partial class JSWhile
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSWhile, Builder>
		{
			/// <summary>
			/// Error node with only a location, made through the deserialization constructor that
			/// passes isError true.
			/// </summary>
			protected override JSWhile CreateErrorNode(ref LocationInfo location) => new JSWhile(ref location);

			/// <summary>
			/// Error node built from raw text atoms.
			/// </summary>
			protected override JSWhile CreateErrorNode(Sequence<PlainAtom> text) => new JSWhile(text);

			public override Builder CreateBuilder(JSWhile node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSWhile>
        {
            /// <summary>
            /// Preloads the condition and body from the origin, so a build without edits reproduces
            /// them.
            /// </summary>
            public Builder(JSWhile origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId
            {
                get { return JSConstants.While; }
            }

            //Expr
			Member<JSExpr> expr;

			public JSExpr Expr { 
				get { return expr.Value; }
				// Null is rejected at assignment, so the condition can be missing only when it was
				// never set.
				set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref expr);
            
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr =>
				expr.SetBuilder(builder, this);
            
			public MemberProxy<JSExpr> GetExprSlot() =>
				CreateMemberProxy(this, b => ref b.expr);
            
			//Body
			Member<JSStat> body;

			public JSStat Body { 
				get { return body.Value; }
				// Same null rule as Expr, applied to the body.
				set { body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSStat where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref body);
            
			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSStat =>
				body.SetBuilder(builder, this);
            
			public MemberProxy<JSStat> GetBodySlot() =>
				CreateMemberProxy(this, b => ref b.body);
            
            protected override JSWhile BuildImpl()
            {
                // Copy keeps the origin's keyword and parentheses, and the builder's token links
                // the result to the origin.
                if (Origin != null)
                    return Origin.Copy(this.expr.GetValue(), this.body.GetValue(), CopyTrackerToken);

                try
                {
                    // A fresh node is created from the condition, body and comments; if either
                    // member is unset, the ArgumentNullException is rethrown as the missing-member
                    // exception.
                    return JSEmit.Instance.While(this.expr.GetValue(), this.body.GetValue(), this.Comments);
                }
                catch (ArgumentNullException nt)
                {
                    throw GetMissingMemberException(nt);
                }
            }       
        }
	}
}
