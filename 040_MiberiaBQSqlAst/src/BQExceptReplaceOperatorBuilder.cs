/*
 * Builds BQExceptReplaceOperator nodes through a mutable builder. Each child is held in a Member
 * slot that carries either a finished node or a nested builder. When an origin node is given, the
 * builder is seeded with that node's two children, and BuildImpl then produces a tracked Copy of
 * the origin. Without an origin it creates a fresh node through BQEmit, and a null-child failure
 * surfaces as the framework's missing-member exception.
 */
namespace Miberia.BQ.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    public partial class BQExceptReplaceOperator
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<BQExceptReplaceOperator>
        {
            /// <summary>
            /// The Member slot holds either a finished child node or a nested builder. GetValue
            /// resolves it when BuildImpl runs.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> qualifiedExpr;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlFunctionExpr> exceptReplaceFunction;

            /// <summary>
            /// With no origin, both members start empty, and building then fails unless both
            /// members are filled.
            /// </summary>
            public Builder(BQExceptReplaceOperator origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    this.qualifiedExpr.Value = origin.QualifiedExpr;
                    this.exceptReplaceFunction.Value = origin.ExceptReplaceFunction;
                }
            }
            public override int TypeId => BQConstants.ExceptReplaceOperator;

            public SqlExpr QualifiedExpr
            {
                get => this.qualifiedExpr.Value;
                // Null is rejected at assignment, so a member can only be left empty by never
                // setting it.
                set => this.qualifiedExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "QualifiedExpr value can't be null."), this);
            }
            /// <summary>
            /// The call returns a builder for the child through the given factory and ties that
            /// builder to this member.
            /// </summary>
            public TBuilder GetQualifiedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.qualifiedExpr);
            }
            /// <summary>
            /// Storing a nested builder in the member defers building that child until BuildImpl
            /// calls GetValue.
            /// </summary>
            public void SetQualifiedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.qualifiedExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy gives access to the member by reference, so writes through it change this
            /// builder's slot directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetQualifiedExprSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<global::Miberia.BQ.Sql.Ast.BQExceptReplaceOperator.Builder, SqlExpr>(this, static (builder) => ref builder.qualifiedExpr);
            }

            public SqlFunctionExpr ExceptReplaceFunction
            {
                get => this.exceptReplaceFunction.Value;
                set => this.exceptReplaceFunction.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ExceptReplaceFunction value can't be null."), this);
            }
            public TBuilder GetExceptReplaceFunctionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFunctionExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlFunctionExpr, TNode, TBuilder>(factory, ref this.exceptReplaceFunction);
            }
            /// <summary>
            /// This convenience overload uses the plain SqlFunctionExpr factory.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlFunctionExpr.Builder GetExceptReplaceFunctionBuilder()
            {
                return this.GetExceptReplaceFunctionBuilder<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlFunctionExpr.Builder>(Miberia.AnsiSql.AST.SqlFunctionExpr.Factory);
            }
            public void SetExceptReplaceFunctionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlFunctionExpr
            {
                this.exceptReplaceFunction.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy works the same way as GetQualifiedExprSlot, but for the function member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlFunctionExpr> GetExceptReplaceFunctionSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<global::Miberia.BQ.Sql.Ast.BQExceptReplaceOperator.Builder, SqlFunctionExpr>(this, static (builder) => ref builder.exceptReplaceFunction);
            }

            protected override global::Miberia.BQ.Sql.Ast.BQExceptReplaceOperator BuildImpl()
            {
                // With an origin, Copy keeps the origin's child for any member that resolves to
                // null, and the token passes to TrackCopy.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        qualifiedExpr: qualifiedExpr.GetValue(),
                        exceptReplaceFunction: exceptReplaceFunction.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, both members must resolve to non-null values, otherwise
                    // the creation call throws ArgumentNullException.
                    return BQEmit.Instance.ExceptReplaceOperator(
                        qualifiedExpr: qualifiedExpr.GetValue(),
                        exceptReplaceFunction: exceptReplaceFunction.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    // The null-argument failure is rethrown in the builder's missing-member form.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
