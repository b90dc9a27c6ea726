using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Identifiers that contain special characters (e.g., <, >) or spaces
    /// must be surrounded by double quotes so that the spaces and special characters are recognized.
    /// See : https://docs.teradata.com/r/Teradata-VantageTM-SQL-Fundamentals/SQL-Request-and-Transaction-Processing/Identifiers/General-Naming-Rules/Double-Quotation-Mark
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDoubleQuotesColumnNamesCollector : TdBaseTableElementCollector<SqlColumnDefinition>
    {
        protected override string Key => "ColumnNamesThatRequireDoubleQuotes";

        protected override bool IsApplicable(SqlColumnDefinition node, TdPreConversionAssessmentContext ctx)
        {
            // GetName is skipped when the column name is missing; the null check below handles that case.
            var columnNameText = node.ColumnName?.GetName(NameFormat.NoDelimiters | NameFormat.Mixed | NameFormat.Upper | NameFormat.Lower);

            // With checkReservedWords false only the special characters condition is validated;
            // the reservedKeyword condition is validated elsewhere and this way the logic is not duplicated
            return base.IsApplicable(node, ctx) && node.ColumnName != null
                && (CommonUtils.ShouldAddDoubleQuote(columnNameText, checkReservedWords: false) || ColumnDefinitionUtils.HasTripleDoubleQuotes(columnNameText));
        }
    }
}
