/*
 * Recovers, for each batch, the pairs returned by TSqlObjectPropertyVariableName.Recover. Each
 * pair's key is decorated for the current item instance with its value as the object name. A batch
 * that yields no pairs gets no decorations.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Decorates T-SQL <see cref="TSqlObjectPropertyVariableName"/> reads.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlObjectPropertyVariableNamePreprocess : BaseSearchAstDelegate<TSqlsBatch, TSqlPreProcessContext>
{
    protected override void Visit(TSqlsBatch node, TSqlPreProcessContext ctx)
    {
        foreach (var read in TSqlObjectPropertyVariableName.Recover(node))
        {
            TSqlDecorations.SetObjectPropertyVariableObjectName(
                read.Key,
                read.Value,
                ctx.ItemInstance);
        }
    }
}
