/*
 * Builds BQPercent nodes through a mutable builder that exposes only the numeric literal as a
 * settable member. The keyword never passes through the builder. With an origin, BuildImpl copies
 * that node, which keeps the origin's keyword. Without an origin, it calls BQEmit.Instance.Percent
 * with the number and the builder's Comments.
 */
namespace Miberia.BQ.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    public partial class BQPercent
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<BQPercent>
        {
            /// <summary>
            /// This is the only member slot, and it holds either a literal node or a nested builder
            /// for one.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlSignedNumericLiteral> number;

            public Builder(BQPercent origin = default)
                : base(origin)
            {
                // Only Number is taken from the origin, and the origin's keyword is reached later
                // through Origin.Copy.
                if (origin != null)
                {
                    this.number.Value = origin.Number;
                }
            }
            public override int TypeId => BQConstants.Percent;

            public SqlSignedNumericLiteral Number
            {
                get => this.number.Value;
                // Null is rejected at assignment, so an empty Number can only come from never
                // setting it.
                set => this.number.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Number value can't be null."), this);
            }
            /// <summary>
            /// The call returns a builder for the literal through the given factory and ties that
            /// builder to this member.
            /// </summary>
            public TBuilder GetNumberBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSignedNumericLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref this.number);
            }
            public void SetNumberBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlSignedNumericLiteral
            {
                this.number.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlSignedNumericLiteral> GetNumberSlot()
            {
                // The proxy gives access to the member by reference, so writes through it change
                // this builder's slot directly.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<global::Miberia.BQ.Sql.Ast.BQPercent.Builder, SqlSignedNumericLiteral>(this, static (builder) => ref builder.number);
            }

            protected override global::Miberia.BQ.Sql.Ast.BQPercent BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy keeps the origin's Number when the member resolves to null, and it
                    // always keeps the origin's keyword.
                    return this.Origin.Copy(
                        number: number.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a null Number makes this call throw
                    // ArgumentNullException, which is rethrown in the builder's missing-member
                    // form.
                    return BQEmit.Instance.Percent(
                        number: number.GetValue(),
                        comments: this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
