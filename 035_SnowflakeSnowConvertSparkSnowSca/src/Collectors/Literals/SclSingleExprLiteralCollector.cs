/*
 * Inspects string literals and interpolated strings in Scala code. For an interpolated string, the
 * interpolator is resolved as a member of scala.StringContext and recorded as a symbol reference.
 * Either kind then has its double quotes stripped and is checked for an embedded SQL statement.
 * When one is found, the text is written to a named snippet file under the assessment output and a
 * SQL extraction item is added to the report.
 */
using System.IO;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.Scala.SymbolTable;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Literals
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclSingleExprLiteralCollector : SclCollectorBase<SclSingleExpr>
    {
        protected override void Collect(SclSingleExpr node, PySclCollectorContext ctx)
        {
            // Other single-expression kinds are ignored.
            if (node is SclInterpolation || node is SclSingleExprLiteral)
            {
                if (node is SclInterpolation interpolationNode) IsInterpolation(interpolationNode, ctx);
                IsSql(node, ctx);
            }
        }

        /// <summary>
        /// Builds the member signature to look up. A null argument type becomes "_", so ("s",
        /// "_Seq*[scala.Any]") yields s(_Seq*[scala.Any]) and ("f", "a", null) yields f(a,_).
        /// </summary>
        private string GetFunctionSignature(string functionName, params string[] argTypes)
        {
            var parms = string.Join(",", argTypes.Select(a => a ?? "_").ToArray());
            return functionName + "(" + parms + ")";
        }

        private void IsInterpolation(SclInterpolation node, IPySclCollectorContext ctx)
        {
            // The interpolator name is the text before the first double quote: s"Hello $x" gives
            // s. Text with no quote is taken whole.
            var name  = node.IPString.Text.Split('"')[0];
            var signature = GetFunctionSignature(name, "_Seq*[scala.Any]");
            // If StringContext is not found, is not a scope, or has no matching member, symbol is
            // null and is still passed on.
            var symbol = (ctx.SclSymbolResolver.GetSymbol("scala.StringContext", true) as ISclScopeSymbol)?.GetSymbol(signature) as ISclSymbolWithType;
            AddSymbolToInventory(ctx, symbol, node, "Interpolation String Reference");
        }

        private void IsSql(SclSingleExpr node, IPySclCollectorContext ctx)
        {
            // Every double quote is removed, including any inside the literal. Both the SQL check
            // and the snippet file see the stripped text.
            var valueExpr = GetLiteralExpr(node).Replace("\"", string.Empty);
            var sqlStatement = SclReplacerUtils.ExtractSqlStatement(valueExpr);
            if (!string.IsNullOrEmpty(sqlStatement))
            {
                string snippetName = GetSnippetNames(node, ctx);
                WriteSnippet(ctx.AssessmentModelPath, snippetName, valueExpr);
                AddSqlExtractionReportAssessmentItem(ctx, node, valueExpr, sqlStatement, snippetName);
            }
        }

        /// <summary>
        /// Static, so one lock serializes snippet naming across every instance of this collector.
        /// </summary>
        protected static readonly object LockObj = new object();
        private string GetSnippetNames(SclSingleExpr node, IPySclCollectorContext ctx)
        {
            // The key combines the node, the current file name and the locator token of the
            // current source item.
            var key = SclReplacerUtils.GetKey(node, ctx.CurrentFileName, ctx.CurrentItem.Source.GetLocatorToken());
            lock (LockObj)
            {
                SclReplacerUtils.SnippetNames.Add(key);
                // The returned name depends on the key's position in the shared list, so keys must be
                // added before the lookup, and the lookup holds the same lock as the additions.
                return SclReplacerUtils.GetIndexSnippetNames(key);
            }
        }

        private void WriteSnippet(string pathReports, string snippetName, string expr)
        {
            // Snippets go into a Snippets subfolder of the assessment model path, and that folder
            // is created on every write.
            string pathSnippets = Path.Combine(pathReports, "Snippets");

            DirectoriesHelper.CreateDirectory(pathSnippets);

            var path = Path.Combine(pathSnippets, snippetName);
            if (path != null)
            {
                WriteFile(expr, path);
            }
        }

        private void WriteFile(string expr, string path)
        {
            // This StreamWriter constructor overwrites any existing file with the same name.
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(expr);
                writer.Flush();
            }
        }

        private string GetLiteralExpr(SclSingleExpr node)
        {
            // Collect only passes literals and interpolations, so the empty-string branch covers
            // any other node type.
            return node switch
            {
                SclSingleExprLiteral literal => literal.Value.Text,
                SclInterpolation interpolation => interpolation.GetExpression(),
                _ => string.Empty
            };
        }
    }
}
