/*
 * Treats WITH queries as pre-processing scopes at high priority, matching the handling of
 * individual common table expressions.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlWithQueryPreProcess : BaseScopeSearchAstDelegate<SqlWithCte, PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
}
