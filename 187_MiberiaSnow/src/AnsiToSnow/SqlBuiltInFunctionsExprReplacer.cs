/*
 * Exports the built-in function mapper for the Ansi->Snow and Vt->Snow pipelines, selecting nodes
 * by every name in its mapping table.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class SqlBuiltInFunctionsExprReplacer : SqlBuiltInFunctionsMapperDelegate<ToSnowContext>
{
    protected override object[] GetSelectionKeys()
    {
        return FunctionsMappings.Keys.ToArray<object>();
    }
}
