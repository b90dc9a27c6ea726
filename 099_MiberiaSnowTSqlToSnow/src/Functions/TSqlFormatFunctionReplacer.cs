/*
 * Handles FORMAT calls at the lowest priority, using the base default format replacer with the
 * format taken from the second argument. GetNewArguments copies the arguments and drops the third
 * (culture) one when exactly three are present.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces format function with TO_VARCHAR equivalent function
/// </summary>
[Export($"{SourceLanguages.TSql}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
[Export($"{SourceLanguages.Sy}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
public class TSqlFormatFunctionReplacer : BaseDefaultFormatTypeReplacer<TSqlToSnowContext>
{
    private const int FormatLengthWithCultureParameter = 3;
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;
    protected override object SelectionKey => "FORMAT";

    protected override SqlArgumentBase GetFormatArgument(SqlFunctionExpr node)
    {
        return node.ArgumentList.Arguments[1];
    }

    protected override SqlArgumentList GetNewArguments(SqlFunctionExpr node)
    {
        // ToList builds a new list, so RemoveAt does not change the node's own argument sequence.
        var argumentsList = node.ArgumentList.Arguments.ToList();
        //Equivalent function in Snowflake takes just 2 parameters to format a value
        if (node.ArgumentList.Arguments.Count == FormatLengthWithCultureParameter)
            argumentsList.RemoveAt(2);
        return Sql.ArgumentList(argumentsList);
    }
}
