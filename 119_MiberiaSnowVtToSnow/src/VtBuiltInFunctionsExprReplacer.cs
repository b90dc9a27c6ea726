// Written for this build: Vertica built-ins that Snowflake holds under the same name and that the common
// mapping (187 SqlBuiltInFunctionsExprReplacer, also exported for Vertica) does not list, as
// Db2BuiltInFunctionsExprReplacer adds DB2's.
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtBuiltInFunctionsExprReplacer : SqlBuiltInFunctionsMapperDelegate<VtToSnowContext>
{
    protected override ImmutableDictionary<string, FunctionMapping> NewMappings
        => ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
            .Add("TO_CHAR", new FunctionMapping("TO_CHAR"));

    /// <summary>
    /// Only the names added here: the common replacer maps the others.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, VtToSnowContext context)
        => NewMappings.ContainsKey(LiteralEmitterUtils.RemoveMultipleQuotes(
            FunctionArgumentUtils.GetFunctionName(node, NameFormat.Name)));
}
