/*
 * Rewrites BigQuery JSON_QUERY and JSON_EXTRACT calls with exactly two arguments into Snowflake
 * GET_PATH calls. The JSON argument is wrapped in PARSE_JSON unless the type solver reports it as
 * VARIANT. Its solved type is carried through NewNode so PostConversion can cast the result to
 * VARCHAR when the input was a string. A root path of '$' or '$.' skips GET_PATH and returns the
 * possibly parsed JSON itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow
{

    [Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class BQJsonFunctionsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Entries include the single quotes because they are compared against a literal's raw
        /// text.
        /// </summary>
        private HashSet<string> SelfReference = new() { "'$'", "'$.'" };

        protected override object[] GetSelectionKeys()
        {
            return new object[] { "JSON_QUERY", "JSON_EXTRACT" }; 
        }

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // Calls with any other argument count are left unchanged by this replacer.
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var argumentTransformed = TransformFirstArgument(node.ArgumentList.Arguments.First, ctx, out var FirstArgumentType);
            var secondArgument = FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 1);

            if (secondArgument is SqlArgument { Expr: SqlLiteralExpr { Literal: var atom } } &&
                SelfReference.Contains(atom.Text))
            {
                return PostConversion(argumentTransformed, FirstArgumentType);
            }

            // The "$." prefix is trimmed by LTRIM in the generated SQL rather than here, since the
            // path need not be a literal; e.g. '$.a.b' yields 'a.b' at run time.
            var leftTrimmed = EmitLTrimFunction(secondArgument);
            var argumentList = Sql.ArgumentList(
                Sql.Argument(argumentTransformed),
                Sql.Argument(leftTrimmed)
            );

            var functionName = Sql.SingleNameExpr("GET_PATH");
            var result = node.Copy(functionName, argumentList, ctx);
            return PostConversion(result, FirstArgumentType);
        }

        private SqlFunctionExpr EmitLTrimFunction(SqlExpr argument)
        {
             var ltrimArgumentList = Sql.ArgumentList(
                Sql.Argument(argument),
                Sql.Argument(Sql.LiteralExpr("$."))
            );
            var ltrimFunctionName = Sql.SingleNameExpr("LTRIM");
            return Sql.FunctionExpr(ltrimFunctionName, ltrimArgumentList);
        }

        private SqlExpr TransformFirstArgument(SqlExpr argument, BQToSnowContext ctx, out SqlSymbolType type)
        {
            // The type is read from the first argument of ctx.OriginalNode, not from the argument
            // passed in.
            var firstArg = ((SqlFunctionExpr)ctx.OriginalNode).ArgumentList.Arguments.First;
            type = ctx.TypeSolver.GetType(firstArg);
            if (type == SqlType.VARIANT)
                return argument;
            var parseJsonArgumentList = Sql.ArgumentList(
                    Sql.Argument(argument)
                    );
            var functionParseJsonName = Sql.SingleNameExpr("PARSE_JSON");
            return Sql.FunctionExpr(functionParseJsonName, parseJsonArgumentList);
        }

        private SqlExpr PostConversion(SqlExpr result, SqlSymbolType FirstArgumentType)
        {
            // Only a String input gets the VARCHAR cast; VARIANT and other types return the result
            // unchanged.
            if (FirstArgumentType == SqlType.String)
                return Sql.ExplicitCast(result, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

            return result;
        }
    }
}
