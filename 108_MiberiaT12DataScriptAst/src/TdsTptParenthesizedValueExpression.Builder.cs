/*
 * Gathers the required value expression of a parenthesized value expression node and builds the
 * node from it. The child may be a set value or a nested builder, and BuildImpl reads it through
 * GetValue. A builder that starts from an existing node reuses that node's parentheses through
 * Copy; otherwise a new node is emitted with the collected comments.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.T12Data.Script.Ast
{
    /// <exclude/>
    public partial class TdsTptParenthesizedValueExpression
    {
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsTptParenthesizedValueExpression>
        {
            Member<TdsTptValueExpression> valueExpression;

            public Builder(TdsTptParenthesizedValueExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The node requires this child, so it is copied without a check.
                    valueExpression.Value = origin.ValueExpression;
                }
            }

            public override int TypeId => TdsConstants.TptParenthesizedValueExpression;

            /// <summary>
            /// Gets/Sets the ValueExpression property.
            /// </summary>
            public TdsTptValueExpression ValueExpression
            {
                get => valueExpression.Value;
                // Setting null throws at once, rather than failing later during the build.
                set => valueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ValueExpression)} value can't be null."), this);
            }

            /// <summary>
            /// Obtains the ValueExpression builder.
            /// </summary>
            public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptValueExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref valueExpression);
            }

            /// <summary>
            /// Sets the ValueExpression builder.
            /// </summary>
            public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptValueExpression
            {
                valueExpression.SetBuilder(builder, this);
            }

            public MemberProxy<TdsTptValueExpression> GetValueExpressionSlot()
            {
                return CreateMemberProxy(this, valueExpression_accessor ?? (valueExpression_accessor = x => ref x.valueExpression));
            }
            static MemberAccessor<TdsTptValueExpression, Builder> valueExpression_accessor;
            protected override TdsTptParenthesizedValueExpression BuildImpl()
            {
                // If GetValue yields null here, Copy keeps the origin's expression instead of
                // failing.
                if (Origin != null) return Origin.Copy(valueExpression.GetValue(), CopyTrackerToken);
                // An ArgumentNullException raised while emitting is rethrown as the framework's
                // missing-member exception.
                try { return TdsEmit.Instance.TptParenthesizedValueExpression(valueExpression.GetValue(), Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
