/*
 * Provides shared checks and builders for the JSON_ARRAY_LENGTH replacers, all selected by that
 * function name. Subclasses combine IsVarcharJsonInput and TryGetFlag in IsApplicable, then use
 * TryGetInput with CreateParseCall and CreateArraySize in NewNode.
 */
using System;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    public abstract class RSJsonArrayLengthReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
    {
        private const string JsonArrayLength = "JSON_ARRAY_LENGTH";
        private const string JsonSerialize = "JSON_SERIALIZE";

        protected override object SelectionKey => JsonArrayLength;

        protected static bool IsVarcharJsonInput(SqlFunctionExpr node, RSToSnowContext context)
        {
            if (!TryGetInput(node, out var input))
            {
                return false;
            }

            // The type comes from the context's TypeSolver, which looks up symbols through the
            // SymbolResolver. A null result falls through to the JSON_SERIALIZE test.
            var type = context.TypeSolver.GetType(input, key => context.SymbolResolver.GetSymbol(key));
            return type?.Value == SqlType.Varchar
                || IsJsonSerializeCall(input);
        }

        protected static bool TryGetFlag(SqlFunctionExpr node, out SqlExpr flag)
        {
            flag = null;
            var args = node.ArgumentList.Arguments;
            // The flag is only read when there are exactly two arguments, so one-argument calls
            // yield false here.
            if (args.Count != 2 || args[1] is not SqlArgument flagArgument || flagArgument.Expr is null)
            {
                return false;
            }

            flag = flagArgument.Expr;
            return true;
        }

        protected static bool TryGetInput(SqlFunctionExpr node, out SqlExpr input)
        {
            input = null;
            var args = node.ArgumentList.Arguments;
            // One or two arguments are accepted; a three-argument call fails, as does a first
            // argument with no expression.
            if (args.Count is < 1 or > 2 || args[0] is not SqlArgument inputArgument || inputArgument.Expr is null)
            {
                return false;
            }

            // With two arguments the second must also be an SqlArgument, although its flag is not
            // read here.
            if (args.Count == 2 && args[1] is not SqlArgument)
            {
                return false;
            }

            input = inputArgument.Expr;
            return true;
        }

        protected static bool IsTrueLiteral(SqlExpr flag)
        {
            // The comparison ignores case, so TRUE matches, but t or 1 do not, unlike the wider
            // true set of the array-element replacer.
            return flag is SqlLiteralExpr literal
                && literal.GetLiteral().Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        protected static SqlFunctionExpr CreateArraySize(SqlExpr parsedInput)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("ARRAY_SIZE"),
                Sql.ArgumentList(Sql.Argument(parsedInput)));
        }

        protected static SqlFunctionExpr CreateParseCall(SqlExpr input, string functionName)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(Sql.Argument(input)));
        }

        private static bool IsJsonSerializeCall(SqlExpr input)
        {
            // Quotes are stripped and case is ignored, so "json_serialize" also matches.
            return input is SqlFunctionExpr function
                && FunctionArgumentUtils.GetFunctionName(function).RemoveQuotes().Equals(JsonSerialize, StringComparison.OrdinalIgnoreCase);
        }
    }
}
