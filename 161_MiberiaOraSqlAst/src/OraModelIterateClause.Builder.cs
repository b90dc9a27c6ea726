/*
 * Builds or edits an OraModelIterateClause node. The builder holds the Number expression and the
 * optional until condition, each either as a plain value or as a child builder, and BuildImpl
 * turns them into a node. When an origin node is given, building copies that origin, so its
 * Iterate keyword and parentheses are reused. When there is none, a new node is emitted, and an
 * ArgumentNullException raised while emitting is rethrown as the exception from
 * GetMissingMemberException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraModelIterateClause
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraModelIterateClause>
        {
            public Builder(OraModelIterateClause origin = null) : base(origin)
            {
                // Number is copied unconditionally. The until condition is copied only when the
                // origin has one, so an origin without it leaves that member empty.
                if (origin != null)
                {
                    number.Value = origin.Number;
                    if (origin.UntilCondition.HasValue)
                        untilCondition.Value = origin.UntilCondition.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.ModelIterateClause;
                }
            }

            public SqlExpr Number
            {
                get
                {
                    return number.Value;
                }
                set
                {
                    // Null is refused here because Number is a required part of the clause,
                    // whereas the UntilCondition setter below accepts null.
                    number.SetValue(value ?? throw new ArgumentNullException("value", "Number value can't be null."), this);
                }
            }

            public TBuilder GetNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref number);
            }

            public void SetNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                number.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetNumberSlot()
            {
                // The static accessor returns a reference to the field, so the proxy reads and
                // writes this builder's own member instead of a copy.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(static builder => ref builder.number));
            }

            public OraUntilCondition UntilCondition
            {
                get
                {
                    return untilCondition.Value;
                }
                set
                {
                    untilCondition.SetValue(value, this);
                }
            }

            public TBuilder GetUntilConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraUntilCondition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref untilCondition);
            }

            public void SetUntilConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraUntilCondition
            {
                untilCondition.SetBuilder(builder, this);
            }

            public MemberProxy<OraUntilCondition> GetUntilConditionSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<OraUntilCondition, Builder>(static builder => ref builder.untilCondition));
            }

            /// <summary>
            /// In both branches, a child builder that is set and builds a non-null node wins over
            /// the stored value; otherwise the stored value is used.
            /// </summary>
            protected override OraModelIterateClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps the origin's child only when its argument is null. So a null from
                    // number.GetValue() keeps the origin's Number. The until condition is passed
                    // wrapped in an Option, which is never null, so it replaces the origin's.
                    return Origin.Copy(
                        number.GetValue(),
                        Option.New<OraUntilCondition>(untilCondition.Builder?.Build() ?? untilCondition.Value),
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.ModelIterateClause(
                            number.GetValue(),
                            untilCondition.Builder?.Build() ?? untilCondition.Value,
                            Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // The ArgumentNullException raised while emitting is replaced by the
                        // exception that GetMissingMemberException derives from it.
                        throw GetMissingMemberException(e);
                    }
                }
            }

            private Member<SqlExpr> number;
            private Member<OraUntilCondition> untilCondition;

        }
    }
}
