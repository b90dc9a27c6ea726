using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Scope rule for common table expressions, registered with its own priority.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraCommonTableExpressionPreProcess
    : BaseScopeSearchAstDelegate<SqlCommonTableExpression, OraPreprocessContext>
{
    /// <summary>
    /// Ten below the default priority sets where this scope rule is ordered relative to others with
    /// the default.
    /// </summary>
    public override PriorityLevel SCPriority => default(PriorityLevel) - 10;
}
