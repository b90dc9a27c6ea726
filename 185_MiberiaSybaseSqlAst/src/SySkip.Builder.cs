/*
 * Builds SySkip nodes in steps, and the only part it can change is the Literal expression. It can
 * start empty or from an origin node. The direct setter, the child-builder methods and the
 * member-proxy slot all work on the same literal field. BuildImpl either copies the origin with
 * the current literal or has SyEmit create a new node, and it maps a null-argument failure to the
 * missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public partial class SySkip
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SySkip>
        {
            /// <summary>
            /// Holds only the literal: the Skip keyword comes from the origin when copying, and
            /// from SyEmit otherwise.
            /// </summary>
            private Member<SqlExpr> literal;
            /// <summary>
            /// Copies origin.Literal in, so that building an unedited builder reproduces the
            /// origin's literal.
            /// </summary>
            public Builder(SySkip origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.literal.Value = origin.Literal;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SyConstants.Skip;
                }
            }

            public SqlExpr Literal
            {
                get
                {
                    return this.literal.Value;
                }
                set
                {
                    // Null is refused up front, so this setter cannot unset the literal.
                    this.literal.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(Literal)} value can't be null."), this);
                }
            }

            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is a struct that is never constructed, so it is passed by ref to let
                // the helper update this builder's own storage.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.literal);
            }

            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.literal.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLiteralSlot()
            {
                // The ref-returning lambda points the proxy at this builder's literal field
                // itself.
                return CreateMemberProxy(this, b => ref b.literal);
            }

            protected override SySkip BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin the result is a tracked Copy that keeps the origin's Skip
                    // keyword; a null literal here makes Copy reuse the origin's.
                    return this.Origin.Copy(this.literal.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the literal and the builder's Comments are passed to
                    // SyEmit.
                    return SyEmit.Instance.Skip(this.literal.GetValue(), Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // A literal that was never set shows up as ArgumentNullException and is
                    // rethrown as a missing-member error.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
