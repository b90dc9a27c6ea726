using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;
using JSEmit = Zenletia.JavaScript.AST.JSEmit;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Exported under "Ora-&gt;Js" so composition picks it up as a delegate for LIKE expressions; it
/// only supplies the priority and default, and the LIKE helper generator is injected for use
/// elsewhere.
/// </summary>
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraLikeExpressionTransformer : OraBaseTransformAstDelegate<SqlLikeExpression, OraToJsContext>
{
    readonly OraLikeHelperGenerator oraLikeHelperGenerator;

    [ImportingConstructor]
    public OraLikeExpressionTransformer(OraLikeHelperGenerator oraLikeHelperGenerator)
    {
        this.oraLikeHelperGenerator = oraLikeHelperGenerator;
    }

    public override PriorityLevel SCPriority { get => PriorityLevel.Medium; }

    /// <summary>
    /// Expression default, used when no transform result is produced for a LIKE node.
    /// </summary>
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
}
