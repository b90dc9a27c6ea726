/*
 * Registers common table expressions as high-priority scope boundaries for pre-processing; all
 * scope behavior comes from BaseScopeSearchAstDelegate.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Common;


[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlCommonTableExpressionPreProcess : BaseScopeSearchAstDelegate<SqlCommonTableExpression, PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
}
