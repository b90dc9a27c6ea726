/*
 * Lets callers assemble a $ELSIF node step by step or rebuild an existing one with only the
 * condition and statements changed. A builder made from an existing node starts with that node's
 * condition and statements. The condition can be set directly or through a nested builder.
 * Statements can be replaced whole or edited through a sequence builder. BuildImpl then copies the
 * original node, or creates a new node through OraEmit when there is none.
 */
#pragma warning disable 109, 114, 219, 414, 649, 1573, 1591, 1723

namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System;
    using System.Collections.Immutable;

    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using BBuilder = Zenletia.Common.AST.BaseBuilder;

    using AnsiStatement = Miberia.AnsiSql.AST.ISqlStatement;
    using AnsiExpr = Miberia.AnsiSql.AST.SqlExpr;

    public partial class OraDollarElsif 
    {
[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder <OraDollarElsif>
		{
            /// <summary>
            /// Holds either a plain value or a nested builder for the condition; the keywords are
            /// not kept here and come from Origin when rebuilding.
            /// </summary>
            private BBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> conditionalExpression;
            private Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements;
            private static BBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Builder> conditionalExpressionAccessor;

			public Builder(OraDollarElsif origin = null)
				: base(origin)
			{
				if (origin != null)
				{
                    this.conditionalExpression.Value = origin.ConditionalExpression;
					statements = origin.Statements;
				}
			}

		    public override int TypeId { get { return OraConstants.DollarElsif; } }

            public Miberia.AnsiSql.AST.SqlExpr ConditionalExpression
            {
                get { return this.conditionalExpression.Value; }
                // Null is rejected here because Copy would read a null condition as "keep the
                // original".
                set { this.conditionalExpression.SetValue(value ?? throw new global::System.ArgumentNullException(@"value", @"ConditionalExpression value can't be null."), this); }
            }

            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BBuilder, IAstBuilder<TNode>
                => ((BBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.conditionalExpression);

            public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                => this.conditionalExpression.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlExpr>)builder, this);

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetConditionalExpressionSlot() =>
                CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, conditionalExpressionAccessor ?? (conditionalExpressionAccessor = (b) => ref b.conditionalExpression));

            SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> statementsBuilder;
            /// <summary>
            /// Created lazily from the current statements; once it exists, its built result wins
            /// over the statements field in BuildImpl.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> StatementsBuilder =>
                statementsBuilder ?? 
                (statementsBuilder = CreateSequenceBuilder(statements));

			public Sequence<Miberia.AnsiSql.AST.ISqlStatement> Statements
			{
				get { return statements; }
				set
				{
					statements = value;
                    SetModified();
                    // Dropping the sequence builder stops edits made against the old sequence from
                    // overriding the new value.
                    statementsBuilder = null;
                }
			}

			protected override OraDollarElsif BuildImpl()
			{
                if (Origin != null)
                {
                    // Copy reuses the origin's keywords; the copy tracker token links the result
                    // to its origin.
                    return Origin.Copy(conditionalExpression.GetValue(), statementsBuilder?.Build() ?? statements, CopyTrackerToken);
                } 
                else
                {
				    try
				    {
                        return OraEmit.Instance.DollarElsif(conditionalExpression.GetValue(), statementsBuilder?.Build() ?? statements, Comments);
                    }
				    catch(ArgumentNullException ex)
				    {
					    // A missing member is reported as a builder error instead of a bare
					    // ArgumentNullException.
					    throw GetMissingMemberException(ex);
				    }
                }
            }
        }
    }
}
