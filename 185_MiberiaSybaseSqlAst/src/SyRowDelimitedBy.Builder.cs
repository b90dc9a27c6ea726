/*
 * Builds SyRowDelimitedBy nodes in steps, and the only part it can change is the Literal
 * expression. It can start empty or from an existing node passed in as origin. The literal can be
 * set directly, through a child builder, or through a member-proxy slot, and all three work on the
 * one literal field. BuildImpl either copies the origin with the current literal or asks SyEmit
 * for a new node, and it turns a null-argument failure into the base class's missing-member
 * exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public partial class SyRowDelimitedBy
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyRowDelimitedBy>
        {
            /// <summary>
            /// This is the only stored member: Row, Delimited and By are not held here, so with an
            /// origin they come from the origin, and without one SyEmit supplies them.
            /// </summary>
            private Member<SqlExpr> literal;
            /// <summary>
            /// Seeds the literal from origin so that building without any edits reproduces the
            /// origin's literal.
            /// </summary>
            public Builder(SyRowDelimitedBy origin = null)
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
                    return SyConstants.RowDelimitedBy;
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
                    // A null value is refused before the member is touched, so this property can
                    // never clear the literal.
                    this.literal.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(Literal)} value can't be null."), this);
                }
            }

            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The literal field is used without being constructed, so Member<SqlExpr> is a
                // value type; passing it by ref lets the helper change this builder's field rather
                // than a copy.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.literal);
            }

            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.literal.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLiteralSlot()
            {
                // The ref-returning lambda gives the proxy access to this builder's own literal
                // field, not to a copy of the struct.
                return CreateMemberProxy(this, b => ref b.literal);
            }

            protected override SyRowDelimitedBy BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin the result is a tracked Copy that keeps the origin's keywords
                    // and takes the current literal; if that value is null, Copy falls back to the
                    // origin's literal.
                    return this.Origin.Copy(this.literal.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from the literal alone, and the
                    // builder's Comments are attached to it.
                    return SyEmit.Instance.RowDelimitedBy(this.literal.GetValue(), Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // A literal that was never set makes the emit call throw
                    // ArgumentNullException, which is reported as a missing member of this
                    // builder.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
