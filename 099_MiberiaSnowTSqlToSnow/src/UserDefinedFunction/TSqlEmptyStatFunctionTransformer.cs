/*
 * Handles an empty statement inside a function by writing nothing into the target slot, so the
 * statement contributes no output.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlEmptyStatFunctionTransformer : TSqlBaseTransformer<TSqlEmptyStat, TSqlFunctionToSqlContext>
{
    protected override void Transform(TSqlEmptyStat node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
    }
}
