using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.AnsiToSnow;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlSimpleName, Miberia.AnsiSql.AST.SqlSimpleName, Miberia.Snow.OraToSnow.OraToSnowContext>;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraColumnNameReplacer : OraSingleReplaceAstDelegate<SqlSimpleName, SqlSimpleName, OraToSnowContext>
    {
        /// <summary>
        /// Only names that define a column are touched; column references elsewhere keep their
        /// original spelling.
        /// </summary>
        private const string DoubleQuote = "\"";

        protected override bool IsApplicable(SqlSimpleName node, OraToSnowContext context) => context.Parent is SqlColumnDefinition;

        protected override SqlSimpleName NewNode(SqlSimpleName node, OraToSnowContext ctx)
        {
            var newName = node;
            // Quotes are stripped before the keyword lookup so that a quoted source name is
            // checked by its bare text and is not double quoted twice.
            var columnName = node.Name.Text.Replace(DoubleQuote, string.Empty);
            if (SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(columnName))
            {
                // Counts one invalid identifier per flagged column definition for the assessment
                // report.
                SourceCalculator.Add("ColumnsWithInvalidIdentifiers", 1, false);
                // Oracle allows objects to have identifiers that are keywords in Snowflake.
                // According to https://docs.snowflake.com/en/sql-reference/reserved-keywords
                // And https://docs.snowflake.com/en/sql-reference/identifiers-syntax.html#keywords-as-reserved-and-non-reserved-identifiers,
                // The following keywords are reserved in Snowflake for column names, so the
                // name is double quoted and flagged with an EWI
                newName = Sql.SimpleName(Sql.Ident(DoubleQuote + columnName + DoubleQuote));
                // Decorations are copied before the EWI is added, so existing comments and
                // positions survive on the new node.
                ctx.CurrentItem.SourceBuilder.CopyDecorations(newName, node);
                // The EWI text carries the name in upper case, while the emitted identifier keeps
                // the original case inside the quotes.
                EwiProcessor.AddEwiDecoration(newName, ctx, IssueName.ReservedKeywordAsSqlObjectName, CommentPos.Leading, columnName.ToUpper());
            }
            else if (SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(columnName))
            {
                // The name is an ANSI or Snowflake reserved keyword not used for columns
                // this is why we double quote it to keep the original behavior.
                newName = Sql.SimpleName(Sql.Ident(DoubleQuote + columnName + DoubleQuote));
            }
            // When neither keyword check matches, the same node is returned unchanged.
            return newName;
        }
    }
}
