/*
 * Registers a replacer for Oracle SHARE_OF expressions on the transformation-pending base class.
 * Its only logic is passing the expression's friendly name and the injected helper to that base.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Custom replacer for Oracle SHARE_OF function
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraNotSupportedShareOfExpressionReplacer
    : BaseTransformationPendingReplacer<OraShareOfExpression, OraToSnowContext>
{
    /// <summary>
    /// MEF calls this constructor when composing the export and supplies the helper, which is
    /// forwarded unchanged to the base.
    /// </summary>
    [ImportingConstructor]
    public OraNotSupportedShareOfExpressionReplacer(MissingDependenciesHelper missingDependenciesHelper)
        : base(missingDependenciesHelper)
    {
    }

    /// <summary>
    /// The nullable return type allows a null name.
    /// </summary>
    protected override string? GetNodeName(OraShareOfExpression node)
    {
        return node.GetFriendlyName();
    }
}
