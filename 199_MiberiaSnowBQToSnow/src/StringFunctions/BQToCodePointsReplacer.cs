/*
 * Rewrites BigQuery TO_CODE_POINTS calls into schema-qualified Snow UDF calls. NewNode resolves
 * the first argument's type with BQTypeSolver through the context's symbol resolver, then picks
 * the bytes or string builder. Both builders register their UDF with the optional UdfManager and
 * pass the call to BuildNullAndEmptyCaseExpr. That method wraps the call in a CASE whose
 * conditions use fresh copies of the original argument. A null result means no first argument
 * could be read.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.StringFunctions
{
    /// <summary>
    /// Replaces BigQuery TO_CODE_POINTS(expr) with Snow UDF calls:
    ///   BYTES input (resolved type or explicit cast) -> BQ_TO_CODE_POINTS_BYTES with hex bridge
    ///   any other input -> BQ_TO_CODE_POINTS_STRING
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQToCodePointsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// May be null because the import allows a default; every use goes through ?., so
        /// registration is skipped but the UDF call is still emitted.
        /// </summary>
        private readonly UdfManager udfManager;

        [ImportingConstructor]
        public BQToCodePointsReplacer(
            [Import(AllowDefault = true)] UdfManager udfManager)
        {
            this.udfManager = udfManager;
        }

        /// <summary>
        /// Only function calls named TO_CODE_POINTS reach this replacer.
        /// </summary>
        protected override object SelectionKey => "TO_CODE_POINTS";

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var innerArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            var argExpr = innerArg == null ? null : FunctionArgumentUtils.GetExpression(innerArg);
            // With no first argument, or one that is not a plain expression, null is returned
            // instead of a rewritten node.
            if (argExpr == null) return null;

            // The lambda lets the type solver look up symbols such as columns through this
            // context's resolver.
            var argType = BQTypeSolver.Instance.GetType(
                argExpr,
                key => ctx.SymbolResolver.GetSymbol(key));

            // Either the BigQuery BYTES type or ANSI Binary counts as bytes.
            bool isBytesType = argType != null &&
                (argType.Value == (SqlType)Miberia.BQ.Sql.Ast.BQType.Bytes || argType.Value == SqlType.Binary);

            bool useBytes = isBytesType;

            // If the resolved type is not a bytes type, fall back to checking for an explicit bytes cast
            if (!isBytesType)
            {
                // Example: for TO_CODE_POINTS(CAST(x AS BYTES)) where the solver returns no bytes
                // type for x, the cast target still selects the bytes variant.
                useBytes = argExpr is SqlCastSpecification castSpec &&
                    castSpec.Target is SqlCastTargetType targetType &&
                    targetType.TypeTarget != null &&
                    (targetType.TypeTarget.Value == SqlType.Binary ||
                     targetType.TypeTarget.Value == (SqlType)Miberia.BQ.Sql.Ast.BQType.Bytes);
            }

            if (useBytes)
                return BuildBytesVariant(node, argExpr, ctx);

            return BuildStringVariant(node, argExpr, ctx);
        }

        private SqlExpr BuildStringVariant(SqlFunctionExpr node, SqlExpr argExpr, BQToSnowContext ctx)
        {
            udfManager?.AddUDF("BQ_TO_CODE_POINTS_STRING", ctx);

            // The name is PUBLIC-qualified to match the UDF registered on the line above.
            string fqName = "PUBLIC.BQ_TO_CODE_POINTS_STRING";

            var call = Sql
                .CompositeFunction(
                    Sql.SingleNameExpr(fqName),
                    Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        Sql.Argument(argExpr)
                    }));

            return BuildNullAndEmptyCaseExpr(node, call, ctx);
        }

        private SqlExpr BuildBytesVariant(SqlFunctionExpr node, SqlExpr argExpr, BQToSnowContext ctx)
        {
            udfManager?.AddUDF("BQ_TO_CODE_POINTS_BYTES", ctx);

            string fqName = "PUBLIC.BQ_TO_CODE_POINTS_BYTES";

            // BYTES UDF takes a hex string as input; Snow UDFs don't accept native BINARY args
            // directly, so bridge via LOWER(HEX_ENCODE(arg))
            var hexBridgeExpr = BuildHexBridge(argExpr);

            var call = Sql
                .CompositeFunction(
                    Sql.SingleNameExpr(fqName),
                    Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        Sql.Argument(hexBridgeExpr)
                    }));

            return BuildNullAndEmptyCaseExpr(node, call, ctx);
        }

        /// <summary>
        /// Produces a searched CASE with two WHEN branches and an ELSE holding the UDF call.
        /// </summary>
        private SqlExpr BuildNullAndEmptyCaseExpr(SqlFunctionExpr node, SqlExpr udfCall, BQToSnowContext ctx)
        {
            // Build:
            // CASE WHEN arg IS NULL THEN NULL
            //      WHEN LENGTH(arg) = 0 THEN PARSE_JSON('[]')
            //      ELSE <udf call> END
            var argExpr1 = FunctionArgumentUtils.GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[0]);
            // The argument list is copied separately for each condition, so LENGTH and the null
            // predicate each get their own node, apart from argExpr already placed inside the UDF
            // call.
            if (argExpr1 == null) return null;
            var argExpr2 = FunctionArgumentUtils.GetExpression(node.ArgumentList.Copy(null, ctx).Arguments[0]);
            if (argExpr2 == null) return null;

            var lengthCall = Sql.CompositeFunction(
                Sql.SingleNameExpr("LENGTH"),
                Sql.ArgumentList(new List<SqlArgumentBase>{ Sql.Argument(argExpr1) })
            );

            // Compares the argument's LENGTH with the numeric literal 0, so empty input yields the
            // empty JSON array instead of calling the UDF.
            var lengthZero = Sql.Eql(lengthCall, Sql.LiteralExpr(Sql.Literal("0", LiteralKind.Number)));
            var nullCheck = Sql.NullPredicate(argExpr2, Sql.NullPredicateIsNotNull());

            var nullWhen = Sql.CaseWhen(nullCheck, Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null)));
            var zeroWhen = Sql.CaseWhen(lengthZero, BuildParseJsonEmptyArray());
            var elseClause = Sql.CaseElse(udfCall);

            // A null operand makes this a searched CASE; the options are evaluated in array order,
            // with the UDF call last.
            var caseExpr = Sql.CaseExpr(null, new SqlCaseOption[] { nullWhen, zeroWhen, elseClause });
            return caseExpr;
        }

        /// <summary>
        /// Example: bytes 0xAB become 'AB' from HEX_ENCODE and then 'ab' from LOWER, the lowercase
        /// hex string passed to the BYTES UDF.
        /// </summary>
        private static SqlExpr BuildHexBridge(SqlExpr innerExpr)
        {
            var hexUpperCall = Sql.CompositeFunction(
                Sql.SingleNameExpr("HEX_ENCODE"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(innerExpr)
                })
            );

            var lowerCall = Sql.CompositeFunction(
                Sql.SingleNameExpr("LOWER"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(hexUpperCall)
                })
            );

            return lowerCall;
        }

        /// <summary>
        /// The literal text carries its own quotes, so the SQL emitted is PARSE_JSON('[]').
        /// </summary>
        private static SqlExpr BuildParseJsonEmptyArray()
        {
            var parseJsonCall = Sql.CompositeFunction(
                Sql.SingleNameExpr("PARSE_JSON"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal("'[]'", LiteralKind.String)))
                })
            );

            return parseJsonCall;
        }
    }
}
