/*
 * Both IsApplicable and NewNode call XmlTableCommaSplitIdiom.TryGetParts, so a node is replaced
 * only when the idiom's source and delimiter can be pulled out. NewNode passes both into a split
 * function and wraps that call as the single argument of TABLE(...). It then adds an alias and a
 * fixed three-name column list as table factor options. Last, it attaches an EWI on the left that
 * names the chosen function.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CoreCommentPos = Zenletia.Common.AST.CommentPos;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Replaces the XMLTABLE string-split idiom with a TABLE(STRTOK_SPLIT_TO_TABLE(...)) call
    /// when the delimiter is exactly a comma, or TABLE(SPLIT_TO_TABLE(...)) otherwise,
    /// exposing the columns SEQ, INDEX and COLUMN_VALUE.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlXmlTableStringSplitReplacer :
        SingleReplaceAstDelegate<SqlXmlTableFactor, SqlTableFactor, ToSnowContext>
    {
        /// <summary>
        /// Output column name shared with the column list below.
        /// </summary>
        private const string ColumnValueColumn = "COLUMN_VALUE";
        /// <summary>
        /// Alias used when the XMLTABLE factor had none of its own.
        /// </summary>
        private const string GeneratedTableAlias = "COLUMN_VALUE_TABLE";

        protected override bool IsApplicable(SqlXmlTableFactor node, ToSnowContext ctx)
            => XmlTableCommaSplitIdiom.TryGetParts(node, out _, out _);

        protected override SqlTableFactor NewNode(SqlXmlTableFactor node, ToSnowContext ctx)
        {
            // The bool result is discarded because IsApplicable has already shown the parts can be
            // extracted; the call is repeated only to obtain source and delimiter.
            XmlTableCommaSplitIdiom.TryGetParts(node, out var source, out var delimiter);
            var exactComma = XmlTableCommaSplitIdiom.IsExactCommaDelimiter(delimiter);
            var functionName = exactComma ? "STRTOK_SPLIT_TO_TABLE" : "SPLIT_TO_TABLE";

            // Argument order is source first, then delimiter.
            var arguments = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(source), Sql.Argument(delimiter) });
            var function = Sql.FunctionExpr(Sql.SingleNameExpr(functionName), arguments);
            // The split call is the only argument of the outer TABLE(...) wrapper.
            var orderedArgs = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(function) });

            var observableColumns = Sql.ColumnNameList(
                    new List<SqlName>
                    {
                        Sql.SimpleName("SEQ"),
                        Sql.SimpleName("INDEX"),
                        Sql.SimpleName(ColumnValueColumn)
                    });

            // The alias comes first, then the column list; together they form TABLE(f(src, delim))
            // AS alias (SEQ, INDEX, COLUMN_VALUE).
            var factorOptions = new List<ISqlTableFactorOption>
            {
                Sql.AsCorrelationName(
                    true,
                    Sql.SimpleName(GetTableAlias(node))),
                observableColumns
            };

            var tvf = Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE"), orderedArgs, factorOptions);

            // The EWI chosen always matches the function picked above, so the message names the
            // function actually emitted.
            var ewiName = exactComma ? IssueName.XmlTableStringSplitDowngradedToStrtokSplitToTable : IssueName.XmlTableStringSplitDowngradedToSplitToTable;
            EwiProcessor.AddEwiDecoration(tvf, ctx, ewiName, CoreCommentPos.Left);

            return tvf;
        }

        /// <summary>
        /// Keeping the original alias lets outer references still resolve: a factor aliased t keeps
        /// the name t. A factor with no alias, or whose correlation name is empty, gets
        /// COLUMN_VALUE_TABLE.
        /// </summary>
        private static string GetTableAlias(SqlXmlTableFactor node)
        {
            var alias = node.GetOption<SqlAsCorrelationName>();
            if (alias != null && alias.CorrelationName.HasValue)
            {
                return alias.CorrelationName.Value.GetName(NameFormat.SimpleQualified);
            }

            return GeneratedTableAlias;
        }
    }
}
