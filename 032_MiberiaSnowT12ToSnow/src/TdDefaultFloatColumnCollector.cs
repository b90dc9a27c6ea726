/*
 * Counts FLOAT columns whose DEFAULT is a date, a date-time value function or a time option that
 * carries a value. It finds the enclosing column definition, then checks both the column's type
 * name and the default option's node type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDefaultFloatColumnCollector : TdBaseTableElementCollector<SqlDefaultOption>
    {
        protected override string Key => "FloatTypeColumnsWithDefaultValue";

        protected override bool IsApplicable(SqlDefaultOption node, TdPreConversionAssessmentContext ctx)
        {
            // A default outside any column definition gets null here and returns false below.
            var parentColumnDefinition = ctx.GetParents().FirstOrDefault(ctx, (context, x) => x is SqlColumnDefinition) as SqlColumnDefinition;
            if (base.IsApplicable(node, ctx) && parentColumnDefinition != null)
            {
                // A TdDefaultOptionTime counts only when its Time has a value; on a FLOAT column,
                // any default option type not listed here yields false.
                bool isTimeOfDayWithDefaultValue = node is TdDefaultOptionTime tdTimeValNode && tdTimeValNode.Time.HasValue2;
                bool isSupportedClause = node is TdDefaultOptionDate || node is SqlDefaultOptionDateTimeValueFunction || isTimeOfDayWithDefaultValue;
                return parentColumnDefinition.ColumnType.Value.GetName(NameFormat.NoDelimiters | NameFormat.Mixed | NameFormat.Upper | NameFormat.Lower) == "FLOAT" && isSupportedClause;
            }
            return false;
        }        
    }
}
