/*
 * Two replacers rebuild a function's dollar-quoted body for Snowflake. Which one applies depends
 * on the context's FunctionTargetTransformation, and it can hold only one value, so at most one of
 * them matches a given body. For an inline SQL function whose body is a single return statement,
 * the body becomes that one query. For a procedure target, all statements are wrapped in one
 * compound block unless a compound statement is already there.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Pg $TAG$ has no direct Snow equivalent.
    /// Replaces Pg $TAG$ with snowflake $$
    /// Object that store replacement logic $TAG$
    /// for transforming general $TAG$((Atom)$TAG$) snowflake counterpart)
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgRoutineBodyDollarQuoteInsideFunctionReplacer : SingleReplaceAstDelegate<ISqlRoutineBodyBoundary, SqlRoutineBodyDollarQuote, PgToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.IsApplicable"/>
        /// </summary>
        protected override bool IsApplicable(ISqlRoutineBodyBoundary node, PgToSnowContext ctx)
        {
            var statements = node.GetStatements();
            // The null check comes first, so a missing context makes the replacer inapplicable
            // instead of throwing. The out value is not needed here.
            return ctx != null && ctx.IsInsideFunction && ctx.FunctionTargetTransformation == FunctionTargetTransformation.ToSqlInlineFunction && statements.HasOnlyReturnStatement(out var returnStatement);
        }

        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.NewNode"/>
        /// </summary>
        protected override SqlRoutineBodyDollarQuote NewNode(ISqlRoutineBodyBoundary node, PgToSnowContext ctx)
        {
            var statements = node.GetStatements();
            // The boolean result is ignored because IsApplicable already required a body that
            // holds only a return statement. This call is made only to get returnStatement again.
            statements.HasOnlyReturnStatement(out var returnStatement);

            ISqlStatement returnExpression;
            // The returned value is expected to be a SqlExpr, and the cast throws for any other
            // ISqlReturnValue.
            var sqlExpr = (SqlExpr)returnStatement.ReturnValue.Value;
            if (sqlExpr is SqlSubQuery subQuery)
            {
                // RETURN (SELECT ...) becomes the inner query itself, without the subquery
                // wrapper.
                returnExpression = subQuery.QueryExpression;
            }
            else
            {
                // Any other expression, for example RETURN a + 1, becomes a SELECT with that
                // expression as its only select item.
                returnExpression = Sql.Select(
                    Sql.SelectBody(
                        null,
                        Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(sqlExpr)
                    )
                );
            }

            // The new body holds exactly one statement, the query built above.
            return Sql.RoutineBodyDollarQuote(Zenletia.Common.AST.Sequence.Create(returnExpression));
        }
    }

    /// <summary>
    /// Wraps the statements of a function body that is being turned into a procedure in a single
    /// compound statement.
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgRoutineBodyDollarQuoteMigrateToProcedureReplacer : SingleReplaceAstDelegate<ISqlRoutineBodyBoundary, SqlRoutineBodyDollarQuote, PgToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
        protected override bool IsApplicable(ISqlRoutineBodyBoundary node, PgToSnowContext ctx)
        {
            // A body containing any compound statement is skipped, so it is left as written.
            return ctx != null
                && ctx.IsInsideFunction
                && ctx.FunctionTargetTransformation == FunctionTargetTransformation.ToSsProcedure
                // Only migrate to procedure if the stat is not a compound stat node, this avoids nested compound stats like:
                // MY_FUNCTION()
                // returns record language plpgsql as $$
                // =>   begin
                //              raise notice 'Hello world printed in a procedure';
                //      end
                // $$;
                && !node.GetStatements().Any(stat => stat is PgStat { Stat: SqlCompoundStat });
        }

        protected override SqlRoutineBodyDollarQuote NewNode(ISqlRoutineBodyBoundary node, PgToSnowContext ctx)
        {
            var statements = node.GetStatements();
            // All statements keep their order inside one compound block. For example, three
            // statements become one block that holds those three.
            var compoundStat = Sql.CompoundStat(statements);
            return Sql.RoutineBodyDollarQuote(Zenletia.Common.AST.Sequence.Create<ISqlStatement>(compoundStat));
        }
    }
}
