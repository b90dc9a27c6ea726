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
/// Exported under "Ora-&gt;Js" so composition picks it up as a delegate for LIKE expressions; a
/// LIKE becomes a call of the LIKE helper, whose definition the injected LIKE helper generator
/// emits, negated for NOT LIKE.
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

    protected override bool Transform(SqlLikeExpression node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        // Registers the LIKE helper (Oracle's _ and % wildcards) so it is emitted with the procedure.
        context.HelpersManager.AddHelperGenerator("LIKE", oraLikeHelperGenerator.CreateLikeFunction);

        // The children arrive in order: the tested value, the pattern and, with an ESCAPE clause,
        // the escape character; they are the helper's expr, pattern and esc.
        var arguments = new List<JSExpr>();
        for (int i = 0; i < postfixResult.Count; i++)
        {
            if (postfixResult[i] is JSExpr jSExpr)
                arguments.Add(jSExpr);
        }

        var likeCall = Js.Call(Js.SingleAccess((JSIdent)"LIKE"), Js.ArgList(arguments.ToArray()));

        result = node.Not.HasValue ? Js.Not(likeCall) : likeCall;
        context.SaveInterpolatedExpressionDecoration(node, result);
        return true;
    }
}
