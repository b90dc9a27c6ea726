/*
 * Rewrites Oracle PL procedural bodies at override-all priority. On entry it skips the children
 * when the procedural target is Snowflake Scripting. It also gives the context fresh
 * case-insensitive sets for package and record variables. For a body with a declare section,
 * NewNode replaces that section with the output of the injected processor and keeps the original
 * body. It then copies the packages-used decoration from the original node. Any other body is
 * returned unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPlProceduralSourceBodyReplacer : OraSingleReplaceAstDelegate<OraPlProceduralSourceBody, OraPlProceduralSourceBody, OraToSnowContext>
{
    private readonly OraDeclareSectionProcessor DeclareSectionProcessor;
    public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

    [ImportingConstructor]
    public OraPlProceduralSourceBodyReplacer([Import(AllowDefault = true)] OraDeclareSectionProcessor declareSectionProcessor)
    {
        // The import allows a default, so this field can be null.
        DeclareSectionProcessor = declareSectionProcessor;
    }

    protected override void EnterNode(OraPlProceduralSourceBody node, OraToSnowContext ctx)
    {
        if (ctx.ProceduralContext.To(TargetLanguages.SnowflakeScripting))
        {
            ctx.Visitor.SkipChildren();
        }

        // The sets are recreated for each body, so names collected in an earlier body do not leak
        // in. The comparer treats "v_X" and "V_X" as the same entry.
        ctx.PackageVariablesToBeDeclared = new(StringComparer.OrdinalIgnoreCase);
        ctx.RecordVariablesToBeDeclared = new(StringComparer.OrdinalIgnoreCase);

        base.EnterNode(node, ctx);
    }

    protected override OraPlProceduralSourceBody NewNode(OraPlProceduralSourceBody node, OraToSnowContext ctx)
    {
        var result = node;

        if (node is OraPlProcedureDeclareSectionBody declareSectionBody)
        {
            SqlDeclareStatement declareStatement = DeclareSectionProcessor.Process(declareSectionBody, ctx);
            result = Ora.PlProcedureDeclareSectionBody(declareStatement, declareSectionBody.Body);
            // The decoration is read from ctx.OriginalNode because result is a newly built node
            // without it.
            var packagesUsed = OraDecorations.GetDecorationPackagesUsed(ctx.OriginalNode, ctx.ItemInstance);
            if (packagesUsed is not null)
            {
                OraDecorations.SetDecorationPackagesUsed(result, ctx.ItemInstance, packagesUsed);
            }
        }

        return result;
    }
}
