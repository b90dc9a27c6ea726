/*
 * Lets a JSDec node be assembled or edited one operand at a time and then turned into an immutable
 * node. The only editable child is the operand, held in a Member<JSExpr> that can carry either a
 * finished JSExpr or a nested builder. The operator is not held here: the Copy path reuses the
 * origin's operator, and the JSEmit path takes only the operand and comments. A missing operand
 * becomes the base class's missing-member exception.
 */
using System;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Zenletia.JavaScript.AST
{
    partial class JSDec
    {
        /// <summary>
        /// Provides the builder for JSDec.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSDec>
        {
            [ExcludeFromCodeCoverage]
            public Builder(JSDec origin = null) : base(origin)
            {
                // Seeding from an origin makes the builder start with that node's operand, so
                // building with no edits yields a node with the same operand.
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return JSConstants.Dec; } }

            /// <summary>
            /// Expr property.
            /// </summary>
            /// <exception cref="ArgumentNullException">if value is null.</exception>
            public JSExpr Expr { get => expr.Value; set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }

            private Member<JSExpr> expr;

            /// <summary>
            /// Get the JSExpr's builder of the specified type and ensures their presence.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : JSExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref expr);

            /// <summary>
           /// Set the JSExpr's builder of the specified type.
           /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => expr.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own operand member.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<JSExpr> GetExprSlot() => CreateMemberProxy(this, static builder => ref builder.expr);

            [ExcludeFromCodeCoverage]
            protected override JSDec BuildImpl()
            {
                // With an origin, Copy keeps the origin's operator and passes CopyTrackerToken;
                // Comments are only used on the JSEmit path below.
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.Dec(expr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised inside the try, such as one for an unset
                    // operand, is rethrown as the base class's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
