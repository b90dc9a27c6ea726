/*
 * Sends JSON_QUERY_ARRAY and JSON_EXTRACT_ARRAY calls with one or two arguments to a UDF named
 * JSON_EXTRACT_ARRAY_UDF, obtained through the context's UdfManager. The first argument is passed
 * through when the type solver says the original argument is JSON; otherwise it is wrapped in
 * PARSE_JSON. Any second argument is forwarded untouched.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQJsonArrayFunctionsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return new object[]
            {
                "JSON_QUERY_ARRAY",
                "JSON_EXTRACT_ARRAY"
            };
        }

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            var argumentCount = node.ArgumentList.Arguments.Count;
            // Calls with zero or more than two arguments stay unmatched and are left as they are.
            return argumentCount == 1 || argumentCount == 2;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var json = TransformFirstArgument(node.ArgumentList.Arguments.First, ctx, out var type);
            // This argument is null when the call has only one argument, and then the UDF gets a
            // single argument.
            var jsonArg = FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 1);
            var arguments = new List<SqlArgumentBase> { Sql.Argument(json) };
            if (jsonArg != null)
            {
                arguments.Add(jsonArg);
            }

            var snowAstFunctionArguments = Sql.ArgumentList(arguments);

            // The UDF call comes from the manager by name rather than being built directly as a
            // function expression.
            return ctx.UdfManager.GetUdfInvocation("JSON_EXTRACT_ARRAY_UDF", snowAstFunctionArguments, ctx);
        }

        /// <summary>
        /// The type is looked up on the first argument of the original node, not the rebuilt one.
        /// The cast requires OriginalNode to be a SqlFunctionExpr.
        /// </summary>
        private SqlExpr TransformFirstArgument(SqlExpr argument, BQToSnowContext ctx, out SqlSymbolType type)
        {
            var original = (SqlFunctionExpr)ctx.OriginalNode;
            var originalArgument = original.ArgumentList.Arguments.First;
            type = ctx.TypeSolver.GetType(originalArgument);
            // An unknown (null) type counts as non-JSON, so the value gets wrapped. For example, a
            // string column c becomes PARSE_JSON(c), while a JSON-typed column passes through as
            // it is.
            if (type != null && type.Value == SqlType.Json)
            {
                return argument;
            }

            var atJsonArgs = Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(argument) });
            return Sql.FunctionExpr(Sql.SingleNameExpr("PARSE_JSON"), atJsonArgs);
        }
    }
}
