#nullable enable
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// This replacer deletes nodes of type SqlUsingExpression inside arguments when the culture is to be removed.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlParamCultureReplacer : BaseRemoveNodeReplacer<SqlUsingExpression, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlUsingExpression node, TSqlToSnowContext context)
    {
        // Culture is removed only when requested and when the USING expression sits directly
        // inside an argument; elsewhere it stays.
        return context is not null && context.ShouldRemoveCulture && context.Parent is SqlArgumentBase;
    }
}
