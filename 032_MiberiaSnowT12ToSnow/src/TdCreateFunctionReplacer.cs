using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Top level replace to handle all functions creations.
    /// On this case, we only replace the SQL Functions from Td to Snowflake SQL, due the complexity to process a script language function.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCreateFunctionReplacer : TdBaseTopLevelReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction>
    {
        public override bool PreserveInnerComments => false;

        /// <summary>
        /// A function with no language clause, or whose language clause is not a
        /// TdSpecificLanguage, is treated as SQL and converted. Only the first such language clause
        /// decides the result.
        /// </summary>
        protected override bool IsApplicable(SqlCreateFunction node, T12ToSnowReplacerContext context)
        {
            foreach (var spec in node.Specs)
            {
                if (spec is SqlLanguageClause languageClause &&
                    languageClause.LanguageName is TdSpecificLanguage tdLanguage)
                {
                    // Only the SQL language kind is converted. Script-language functions are left
                    // to other replacers.
                    return tdLanguage.Languague.Kind.ToText().Equals("SQL", StringComparison.OrdinalIgnoreCase);
                }
            }
            return true;
        }

        protected override void BeforeChildren(SqlCreateFunction node, T12ToSnowReplacerContext ctx)
        {
            // Marks the procedural scope as a function with a JavaScript target before the
            // children are visited, so nested replacers see that scope. ReplaceTopLevel clears it
            // again afterwards.
            ctx.ProceduralContext.Update(
                ProceduralObjectKind.Function,
                ProceduralObjectKind.Function,
                TargetLanguages.JavaScript);
        }

        protected override bool ReplaceTopLevel(SqlCreateFunction node, T12ToSnowReplacerContext ctx, out SqlCreateFunction result)
        {
            result = EmitFunction(node, ctx); 
            // Cleared after emitting so the function scope does not carry over to the next
            // top-level statement.
            ctx.ProceduralContext.Clean();

            return true;
        }

        private SqlCreateFunction EmitFunction(SqlCreateFunction node, T12ToSnowReplacerContext context)
        {
            // Snowflake doesn't support null-call clauses. Drop them and, for
            // functions whose body is a plain RETURN, wrap the expression in a
            // null guard when RETURNS NULL ON NULL INPUT was specified, so the
            // function still returns NULL when an input is NULL.
            var specs = RemoveNullCallClause(node.Specs, out var droppedReturnsNullOnNullInput);

            // Tag comments are added to the filtered list, so they never sit next to a dropped
            // null-call clause.
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(specs, context);

            var body = EmitRoutineBody(node, context, droppedReturnsNullOnNullInput);
            // Always emitted as CREATE OR REPLACE, whatever start options the source statement
            // had. Name, parameters and RETURNS clause are reused as they are.
            var result = Sql.CreateFunction(
                    functionStart: Sql.CreateFunctionStart(
                        options: Sequence.Create<SqlStartOption>(Sql.OrReplace())),
                    schemaQualifiedRoutineName: node.SchemaQualifiedRoutineName,
                    parameterList: node.ParameterList.GetValueOrDefault(),
                    returnsClause: node.ReturnsClause.GetValueOrDefault(),
                    specs: specs,
                    dispathClause: null,
                    body: body);

            // The warning goes on the RETURNS clause, so it appears next to the output type.
            if (droppedReturnsNullOnNullInput &&
                node.Body.Value is not TdReturnExpr)
            {
                // The null guard can only wrap a plain RETURN expression. Any
                // other body is emitted unchanged, so its behavior on NULL
                // input is flagged for manual review.
                EwiProcessor.AddEwiDecoration(
                    result.ReturnsClause.Value,
                    context,
                    IssueName.CalledOnNullInputDoesNotExist,
                    CommentPos.After);
            }

            return result;
        }

        /// <summary>
        /// Removes null-call clauses (Snowflake does not support them).
        /// Returns the remaining specification sequence together with a
        /// flag indicating whether any RETURNS NULL ON NULL INPUT was dropped.
        /// </summary>
        private static List<ISqlRoutineCharacteristic> RemoveNullCallClause(
            Sequence<ISqlRoutineCharacteristic> specs,
            out bool droppedReturnsNullOnNullInput)
        {
            // The flag stays false when there are no null-call clauses. If several are present,
            // one clause with HasValue1 is enough to set it.
            droppedReturnsNullOnNullInput = false;
            var filteredSpecs = new List<ISqlRoutineCharacteristic>();

            foreach (var spec in specs)
            {
                if (spec is SqlNullCallClause nullCallClause)
                {
                    // Null-call clauses are never copied to the result, whichever variant they
                    // are. Only HasValue1 raises the flag.
                    droppedReturnsNullOnNullInput |= nullCallClause.ReturnsNullOrCalled.HasValue1;
                }
                else
                {
                    filteredSpecs.Add(spec);
                }
            }

            return filteredSpecs;
        }

        private static SqlRoutineBody EmitRoutineBody(
            SqlCreateFunction originalFunction,
            T12ToSnowReplacerContext context,
            bool guardNullInput)
        {
            // Functions whose SQL body is a bare "RETURN <expression>" are
            // emitted as SQL functions; the expression is wrapped in a CASE
            // null guard when the NULL-guard conversion is required.
            if (originalFunction.Body.Value is TdReturnExpr returnExpression)
            {
                var returnedExpression = returnExpression.Expr;
                // With no statement parameters, or an empty list, no guard is built, because there
                // is nothing to test. The bare expression is returned.
                var storedParameters = originalFunction.StatementParameters?.ToList();

                if (guardNullInput && storedParameters is { Count: > 0 })
                {
                    returnedExpression = BuildNullInputGuard(returnedExpression, storedParameters);
                }

                // The expression is emitted as the only statement of a $$-delimited body.
                return Sf.RoutineBody(Sf.DoubleDollarSignBody([returnedExpression]));
            }

            // Other function bodies cannot be expressed as a SQL expression,
            // so they are emitted as string bodies.
            return Sf.AsStringBody(EmitStringRoutineBody(originalFunction.Body.Value, context));
        }

        /// <summary>
        /// Builds a CASE expression that returns NULL when the null predicate holds
        /// for any parameter and the parenthesized body otherwise.
        /// </summary>
        private static SqlExpr BuildNullInputGuard(SqlExpr bodyExpr, IEnumerable<ITypedParameter> parameters)
        {
            // Builds one predicate per parameter, in declaration order.
            var notNullConditions = parameters
                .Select(parameter => (SqlExpr)Sql.NullPredicate(
                    Sql.SingleNameExpr(parameter.GetParameterName()),
                    Sql.NullPredicateIsNotNull()));

            // Aggregate without a seed throws on an empty sequence. The caller only passes a
            // non-empty list. With parameters a, b, c this gives ((a ⋯) OR (b ⋯)) OR (c ⋯).
            var condition = notNullConditions.Aggregate(
                (left, right) => Sql.Or(left, right));

            return Sql.CaseExpr(
                caseOption:
                [
                    Sql.CaseWhen(
                        condition,
                        Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null))),

                    Sql.CaseElse(
                        Sql.ParenthesizedExpr([bodyExpr]))
                ]);
        }

        private static string EmitStringRoutineBody(SqlRoutineBody body, T12ToSnowReplacerContext context)
        {
            var emitResult = CommonUtils.PrettyPrint(body, context.CurrentFileLocator, true, decorated: context.ItemInstance);
            // Indents each line after the first by one tab, so the printed body lines up inside
            // the string body. Only Environment.NewLine is matched. Other line endings are left as
            // they are.
            return emitResult.Replace(Environment.NewLine, $"{Environment.NewLine}\t");
        }
    }
}
