/*
 * Turns an exception handler condition named OTHERS into the Snowflake OTHER condition built by
 * Sf.ExceptionOther.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Replaces "WHEN OTHERS THEN" with "WHEN OTHER THEN"
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlConditionOthersReplacer : SingleReplaceAstDelegate<SqlExceptionCondition, SqlExceptionCondition, ToSnowContext>
{
    protected override bool IsApplicable(SqlExceptionCondition node, ToSnowContext context)
    {
        // The comparison ignores case, so others and Others match too, while every other condition
        // type is left as it is.
        return node.GetConditionType().Equals("OTHERS", StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlExceptionCondition NewNode(SqlExceptionCondition node, ToSnowContext ctx)
    {
        // A fresh node replaces the original, and nothing is copied from it.
        return Sf.ExceptionOther();
    }
}
