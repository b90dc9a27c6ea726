/*
 * Plugs the T-SQL function-name table into the shared built-in functions replacer at the lowest
 * priority, forwarding both mapping lists to the injected TSqlBuiltInFunctionMappings.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlBuiltInFunctionsReplacer : SqlBuiltInFunctionsExprReplacer
{
    private readonly TSqlBuiltInFunctionMappings Mappings;

    [ImportingConstructor]
    public TSqlBuiltInFunctionsReplacer([Import] TSqlBuiltInFunctionMappings mappings)
    {
        Mappings = mappings;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    /// <summary>
    /// Each read forwards to the mappings property, which rebuilds its dictionary every time.
    /// </summary>
    protected override ImmutableDictionary<string, FunctionMapping> NewMappings => Mappings.NewMappings;

    protected override IEnumerable<string> InvalidMappings => Mappings.InvalidMappings;
}
