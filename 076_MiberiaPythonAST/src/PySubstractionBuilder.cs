/*
 * Adds a mutable builder for the subtraction node with editable left and right operands, each
 * settable as a value or through a nested builder. The builder never holds the operator. A builder
 * started from an existing node copies that node's operands into its members. BuildImpl then
 * copies the origin, keeping its operator; with no origin, it asks PyEmit for a new subtraction
 * with the collected comments.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST
{
    public partial class PySubstraction
    {
        /// <summary>
        /// Builder to create instances of the <see cref="PySubstraction"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySubstraction>
        {
            public Builder (PySubstraction origin = null) : base(origin)
            {
                if (origin != null) {
                    // Seeds both members so the getters show the origin's operands before any
                    // edit.
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.Substraction; }
            }

            #region Children

            private Member<PyExpr> left;
            public PyExpr Left
            {
                get { return left.Value; }
                // Null is refused at once with the parameter name value, so an operand can't be
                // cleared through this setter.
                set { left.SetValue(value ?? throw new ArgumentNullException ("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Goes through the IBaseBuilder interface and passes the left member by reference,
                // so the member itself can be updated.
                return ((IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
            {
                left.SetBuilder(builder, this);
            }

            public MemberProxy<PyExpr> GetLeftSlot()
            {
                // The ref-returning lambda hands the proxy the builder's left field itself rather
                // than its value.
                return CreateMemberProxy<PySubstraction.Builder, PyExpr>(this, x => ref x.left);
            }

            /// <summary>
            /// Mirrors the left member for the right operand.
            /// </summary>
            private Member<PyExpr> right;
            public PyExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException ("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
            {
                right.SetBuilder(builder, this);
            }

            public MemberProxy<PyExpr> GetRightSlot()
            {
                return CreateMemberProxy<PySubstraction.Builder, PyExpr>(this, x => ref x.right);
            }

            #endregion // Children

            protected override PySubstraction BuildImpl()
            {
                // With an origin, Copy keeps the origin's operator, and keeps the origin's own
                // operand wherever GetValue yields null.
                if (Origin != null)
                    return Origin.Copy(
                        left:
                        left.GetValue()
                        ,
                        right:
                        right.GetValue()
                        ,
                        trackerTokenSource:
                        CopyTrackerToken
                    );
                else
                    try
                    {
                        // Without an origin there is no operator to carry over, so only the
                        // operands and comments go to PyEmit.
                        return PyEmit.Instance.Substraction(
                            left:
                            left.GetValue()
                            ,
                            right:
                            right.GetValue()
                            ,
                            comments:
                            Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        // A null-argument failure during creation is rethrown as the base class's
                        // missing-member exception.
                        throw GetMissingMemberException (e);
                    }
            }
        }
    }
}
