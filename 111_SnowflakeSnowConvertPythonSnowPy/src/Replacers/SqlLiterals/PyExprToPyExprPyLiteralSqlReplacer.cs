/*
 * Turns Python expressions that hold embedded SQL into PyLiteralSql nodes. ShouldTransform picks
 * expressions flagged as SQL arguments or SQL variables. Transform resolves the literal, and if
 * SqlEmbeddedHelper accepts the scenario, TransformIfIsSqlCode strips the prefix and quotes,
 * rewrites format or f-string placeholders and parses the text through ctx.SnowConvert. Only when
 * parsing yields an HvsSource is a new DString literal built, given line, column and source, and
 * swapped in. Otherwise the expression stays, and unless it is an SQL variable, the first
 * PyFuncCall among its parents is marked as holding unsupported embedded SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Zenletia.Common.AST;
using System.Data.SqlTypes;
using Snowflake.SnowConvert.SparkSnowCommon;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.SymbolTable;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Hv.Script.Ast;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals
{
    [Export("LiteralSql", typeof(IExtensibleAstDelegate))]
    public class PyExprToPyExprPyLiteralSqlReplacer : PyReplacerBase<PyExpr, PyExpr>
    {
        /// <summary>
        /// Optional MEF import: it stays null when nothing is exported, and SetLocationAndSource
        /// then falls back to column 0.
        /// </summary>
        [Import(AllowDefault = true)]
        private ILocationService LocationService { get; set; }

        public override bool ShouldTransform(PyExpr node, SmaContext.IPySclReplacerContext ctx)
        {
            // An expression qualifies through either flag on ctx.ItemInstance; neither flag is set
            // here.
            return node.IsSqlArgToProcess(ctx.ItemInstance) || node.IsSqlVarToProcess(ctx.ItemInstance);
        }

        public override bool Transform(PyExpr node, SmaContext.IPySclReplacerContext ctx, PyExpr originalNode, out PyExpr result)
        {
            // The prefixed value keeps the string prefix and quotes, which GetColumnOffset needs
            // later.
            var literalInfo = SqlEmbeddedHelper.LitResolver.Resolve(node);
            var literalValue = literalInfo.PrefixedLiteralValue;
            if (SqlEmbeddedHelper.IsValidAndSupportedScenario(literalInfo))
            {
                // A false result covers an invalid literal, a failed parse or a non-HvsSource
                // parse, and all three fall through to the marking below.
                var (transformed, newLitSql) = TransformIfIsSqlCode(node, literalValue, ctx);
                if (transformed)
                {
                    result = PyLiteralReplacer.Replace(node, newLitSql);
                    return true;
                }
            }

            // Null when no parent is a PyFuncCall, in which case nothing is marked.
            var funcCall = ctx.Parents.OfType<PyFuncCall>().FirstOrDefault();
            var isSqlVarToProcess = node.IsSqlVarToProcess(ctx.ItemInstance);
            // SQL variables are left unmarked; only expressions that qualified as SQL arguments
            // flag their call.
            if(funcCall != null && !isSqlVarToProcess){
                funcCall.MarkUnsupportedSqlEmbeddedExpr(ctx.ItemInstance);
            }

            result = node;
            // Returns true even though the node is unchanged.
            return true;
        }

        /// <summary>
        /// Counts the quote characters that follow the first character of the literal. Example: for
        /// f"""select 1""", dropping 'f' leaves """select 1""", so the offset is 3.
        /// </summary>
        private static int GetColumnOffset(string literalValue)
        {
            var offset = 0;

            // Always drops one character, so a literal starting directly with a quote loses that
            // quote from the count: 'x' gives 0.
            literalValue = literalValue.Substring(1, literalValue.Length - 1);

            while (literalValue[offset] == '"' || literalValue[offset] == '\'')
            {
                offset++;
            }

            return offset;
        }

        private (bool, PyLiteralSql) TransformIfIsSqlCode(PyExpr node, string literalValue, SmaContext.IPySclReplacerContext ctx)
        {
            var hasChanged = false;
            PyLiteralSql newLitSql = null;

            // Rejected literals return before any parsing happens.
            if (!IsSupportedLiteral(literalValue))
            {
                return (false, null);
            }

            // Escaped \r sequences in the literal text are removed and escaped \n sequences become
            // real line breaks before parsing.
            var sqlCode = SqlEmbeddedHelper.RemovePrefixAndEnclosingQuotes(literalValue)
                .Replace("\\r", string.Empty)
                .Replace("\\n", Environment.NewLine);

            // Only the kind and the placeholder values are used; the middle element is discarded.
            var (interpolationKind, _, placeholderValues) = SqlEmbeddedHelper.GetSqlInterpolation(node, ctx.ItemInstance);
            var isSqlInterpolation = interpolationKind is SqlEmbeddedHelper.InterpolationKind.Format or SqlEmbeddedHelper.InterpolationKind.FString;
            // Format and FString placeholders are rewritten by their own helpers before parsing;
            // an unknown kind throws instead of passing through.
            sqlCode = interpolationKind switch
            {
                SqlEmbeddedHelper.InterpolationKind.Format => SqlEmbeddedHelper.ReplaceFormatPlaceholdersToSnowConvert(sqlCode),
                SqlEmbeddedHelper.InterpolationKind.FString => SqlEmbeddedHelper.ReplaceFStringPlaceholdersToSnowConvert(sqlCode),
                SqlEmbeddedHelper.InterpolationKind.None => sqlCode,
                _ => throw new Exception($"Unknown SQL Embedded Interpolation kind: {interpolationKind}"),
            };

            if (ctx.SnowConvert.ParseAndLoad(sqlCode, out var source, ctx.CurrentFileName))
            {
                // Only an HvsSource counts as a change; a successful parse into any other source
                // type leaves the expression as it was.
                hasChanged = source is HvsSource;

                if (hasChanged)
                {
                    // The offset comes from the original prefixed literal, not from sqlCode.
                    var columnOffset = GetColumnOffset(literalValue);

                    newLitSql = CreateNewLiteralSql(node, ctx, sqlCode, source, columnOffset, isSqlInterpolation, placeholderValues);
                }
            }

            return (hasChanged, newLitSql);
        }

        private bool IsSupportedLiteral(string literalValue)
        {
            if (!SqlEmbeddedHelper.CheckIsValidLiteral(literalValue)) return false;

            return true;
        }

        private PyLiteralSql CreateNewLiteralSql(PyExpr node, SmaContext.IPySclReplacerContext ctx, string sqlCode, AstSource source, int columnOffset, bool isSqlInterpolation, Dictionary<string, string> placeholderValues)
        {
            // The cleaned SQL text, not the original literal, becomes the value of the new DString
            // literal, which is then wrapped as a literal string and a literal SQL node.
            var literalValue = Snowflake.SnowConvert.Python.AST.LiteralValue.String(sqlCode, string.Empty, "", Snowflake.SnowConvert.Python.AST.AllLiteralKind.DString);
            var literalStr = co.LiteralString(literalValue);
            var newLitSql = co.LiteralSql(literalStr);
            SetLocationAndSource(node, newLitSql, columnOffset, source, ctx);
            if (isSqlInterpolation)
            {
                // Placeholder values are recorded only when the kind was Format or FString.
                newLitSql.MarkSqlInterpolation(ctx.ItemInstance, placeholderValues);
            }
            return newLitSql;
        }

        private void SetLocationAndSource(PyExpr node, PyLiteralSql newLitSql, int columnOffset, AstSource source, SmaContext.IPySclReplacerContext ctx)
        {
            // The null-conditional calls let a missing service or location yield column 0.
            var originalLocation = LocationService?.GetLocation(node, ctx);
            // Although it is named originalLine, this value holds the original column. Example:
            // column 10 with offset 3 gives column 13.
            var originalLine = originalLocation?.Column ?? 0;
            var nodeLine = ctx.GetLineFromLocation(node);
            
            // The line comes from ctx, not from LocationService, so it is recorded even when the
            // service is absent.
            newLitSql.AddLineToSqlNode(ctx.ItemInstance, nodeLine);
            newLitSql.AddColumnToSqlNode(ctx.ItemInstance, originalLine + columnOffset);
            newLitSql.SetSqlSource(source, ctx.ItemInstance);
        }
    }
}
