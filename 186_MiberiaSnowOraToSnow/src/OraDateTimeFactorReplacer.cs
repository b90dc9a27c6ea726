/*
 * Replaces a datetime factor that carries a time-zone specifier with a function call on its
 * primary expression. A local specifier, or a zone named SESSIONTIMEZONE or DBTIMEZONE, becomes
 * TO_TIMESTAMP_LTZ(primary). Any other zone becomes CONVERT_TIMEZONE(zone, primary). Literal zone
 * names are checked against two mapping tables, which decide whether the zone text is replaced,
 * kept or flagged. The class is exported under the "Ora->Snow" contract so the composition
 * framework can find it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

[Export ("Ora->Snow", typeof (IExtensibleAstDelegate))]
public class OraDateTimeFactorReplacer : OraSingleReplaceAstDelegate<SqlDateTimeFactor, SqlExpr, OraToSnowContext>
{
    protected override SqlExpr NewNode(SqlDateTimeFactor node, OraToSnowContext ctx)
    {
        // Any other specifier kind returns the node unchanged, so the factor is left as written.
        return node.TimeZone.Specifier switch
        {
            SqlLocalTimeZoneSpecifier => TransformAtLocal (node, ctx),
            SqlIntervalTimeZoneSpecifier zs => TransformAtTimeZone (node, ctx, zs),
            _ => node,
        };
    }

    private SqlExpr TransformAtTimeZone (SqlDateTimeFactor node, OraToSnowContext ctx, SqlIntervalTimeZoneSpecifier zs)
    {
        var timeZoneNameExpr = zs.Interval;
        // The checks run in order: a quoted literal first, then the two keyword names, then
        // everything else. The keyword names are parsed as single-name expressions, not literals,
        // so they can never reach the literal branch.
        if (timeZoneNameExpr is SqlLiteralExpr literalExpr)
        {
            return TransformAtTimeZoneLiteralExpr (node, ctx, timeZoneNameExpr, literalExpr);
        }
        else if(IsSessionTimeZone(timeZoneNameExpr))
        {
            // SESSIONTIMEZONE and DBTIMEZONE produce the same TO_TIMESTAMP_LTZ call, but each is
            // decorated with a different issue.
            return EmitToTimestampLTZ (ctx, IssueName.NoEquivalentForSessionTimeZone, node.Primary);
        }
        else if (IsDbtimezone (timeZoneNameExpr))
        {
            return EmitToTimestampLTZ (ctx, IssueName.TimezoneFunctionReplacement, node.Primary);
        }
        else
        {
            // A zone given by any other expression, such as a column or bind name, is passed
            // through unchanged as the first argument and flagged.
            bool hasEwi = true;
            return EmitConvertTimeZone(ctx, timeZoneNameExpr, node.Primary, hasEwi);
        }
    }

    private bool IsSessionTimeZone (SqlExpr expr)
    {
        return expr is SqlSingleNameExpr sne && sne.GetName (NameFormat.UnqualifiedNonQuoted).Equals ("SESSIONTIMEZONE", StringComparison.OrdinalIgnoreCase);
    }

    private bool IsDbtimezone (SqlExpr expr)
    {
        return expr is SqlSingleNameExpr sne && sne.GetName (NameFormat.UnqualifiedNonQuoted).Equals ("DBTIMEZONE", StringComparison.OrdinalIgnoreCase);
    }

    private SqlExpr TransformAtTimeZoneLiteralExpr (SqlDateTimeFactor node, OraToSnowContext ctx, SqlExpr expr, SqlLiteralExpr literalExpr)
    {
        // Only single quotes at the two ends are removed, so 'Europe/Paris' becomes Europe/Paris.
        // That trimmed text is the key for both lookups.
        var timeZoneName = literalExpr.Literal.Text.Trim('\'');
        // A hit here substitutes the mapped value for the name, with no EWI.
        if (OraToSnowTransformationUtils.UtcMapping.ContainsKey (timeZoneName))
        {
            string timezoneValue = OraToSnowTransformationUtils.UtcMapping[timeZoneName];
            return EmitConvertTimeZone(ctx, Sql.LiteralExpr(timezoneValue), node.Primary, false);
        }
        // A hit here keeps the trimmed name itself as a new literal, with no EWI.
        if (OraToSnowTransformationUtils.TimezoneNameMapping.ContainsKey (timeZoneName))
        {
            return EmitConvertTimeZone (ctx, Sql.LiteralExpr (timeZoneName), node.Primary);
        }
        else
        {
            // An unknown name keeps the original literal expression, quotes included, and is
            // flagged.
            bool hasEwi = true;
            return EmitConvertTimeZone (ctx, expr, node.Primary, hasEwi);
        }
    }

    private SqlExpr TransformAtLocal (SqlDateTimeFactor node, OraToSnowContext ctx)
    {
        return EmitToTimestampLTZ (ctx, IssueName.NoEquivalentForSessionTimeZone, node.Primary);
    }

    /// <summary>
    /// Emits 'TO_TIMESTAMP_LTZ(arg)' from an Oracle Datetime Factor.
    /// </summary>
    private SqlExpr EmitToTimestampLTZ (OraToSnowContext context, IssueName issueName, SqlExpr arg)
    {
        var functionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("TO_TIMESTAMP_LTZ"), Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(arg) }));
        
        // Every TO_TIMESTAMP_LTZ output is decorated, because neither input that reaches here has
        // an exact equivalent.
        EwiProcessor.AddEwiDecoration(functionExpr, context, issueName);

        return functionExpr;
    }

    /// <summary>
    /// Emits 'CONVERT_TIMEZONE(string1, arg)' from an Oracle Datetime Factor.
    /// </summary>
    private SqlExpr EmitConvertTimeZone (OraToSnowContext ctx, SqlExpr arg1, SqlExpr arg2, bool hasEwi = false)
    {
        var functionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("CONVERT_TIMEZONE"), Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(arg1), Sql.Argument(arg2) }));
        
        // hasEwi defaults to false. When it is true, the decoration is always
        // NoEquivalentForSessionTimeZone, whichever branch made the call.
        if (hasEwi)
        {
            EwiProcessor.AddEwiDecoration(functionExpr, ctx, IssueName.NoEquivalentForSessionTimeZone);
        }

        return functionExpr;
    }
}
