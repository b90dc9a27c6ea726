/*
 * Counts column definitions whose name, once surrounding double quotes are removed, is a Snowflake
 * reserved column name.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdInvalidColumnNamesCollector : TdBaseTableElementCollector<SqlColumnDefinition>
    {
        protected override string Key => "InvalidColumnNames";

        protected override bool IsApplicable(SqlColumnDefinition node, TdPreConversionAssessmentContext ctx)
        {
            // The null-conditional covers the whole chain, so a missing ColumnName yields null
            // without calling Trim. Trim strips every leading and trailing double quote, so a name
            // written as "abc" is checked as abc.
            var columnName = node.ColumnName?.GetName(NameFormat.NoDelimiters | NameFormat.Mixed | NameFormat.Upper | NameFormat.Lower)
                           .Trim('\"');
            return base.IsApplicable(node, ctx) && columnName != null && SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(columnName);
        }
    }
}
