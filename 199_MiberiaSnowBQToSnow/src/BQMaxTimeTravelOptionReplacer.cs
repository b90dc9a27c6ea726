using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Common;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQMaxTimeTravelOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "max_time_travel_hours";

    protected override bool CustomIsApplicable(SqlNameExprValue node, ToSnowContext ctx)
    {
        // Check if the option value is a valid number
        if (double.TryParse(node.Value.Value?.GetValue(), out var value))
            return true;
        return false;
    }

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        // Value is expressed in hours; MAX_DATA_EXTENSION_TIME_IN_DAYS takes whole days, rounded to the closest day.
        int days = (int)Math.Round(TimeSpan.FromHours(Math.Round(double.Parse(node.Value.Value.GetValue()))).TotalDays);
        return Sql.NameExprValue(Sql.SimpleName("MAX_DATA_EXTENSION_TIME_IN_DAYS"),
        true,
        Sql.LiteralExpr(days));
    }
}
