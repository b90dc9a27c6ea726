/*
 * Handles terminated scripting statements through the shared termination base class, adding a
 * separate path for out-of-scope top-level code units. IsApplicable admits those units whatever
 * the base test says. NewNode then either rewraps such a unit itself or hands the node to the
 * base, which reads the inner statement through GetStatement. The terminated-statement replacer
 * rejects out-of-scope units, so this class is the one that converts them.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Converts Scripting-SQL BEGIN-END blocks.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class SqlScriptWithTerminationReplacer
    : SqlWithTerminationReplacer<IScriptStatWithTermination>
{
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    [ImportingConstructor]
    public SqlScriptWithTerminationReplacer(
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler? codeUnitStateHandler,
        [Import(AllowDefault = false)] IEwiInformationService ewiInformationService
    ) : base(codeUnitStateHandler, ewiInformationService)
    {

    }

    /// <inheritdoc/>
    protected override ICompound GetStatement(IScriptStatWithTermination node)
    {
        // Supplies the wrapped statement. The base class checks its removal flag and comment issue
        // before visiting children and again when it builds the new node.
        return node.GetStat();
    }

    /// <inheritdoc/>
    protected override bool IsApplicable(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        // Out-of-scope units are claimed here even when the base test would reject them.
        return node.GetStat() is ISqlOutOfScopeTopLevelCodeUnit
            || base.IsApplicable(node, ctx);
    }

    /// <inheritdoc/>
    protected override IScriptStatWithTermination NewNode(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        if (node.GetStat() is ISqlOutOfScopeTopLevelCodeUnit)
        {
            // Only first case schould enter here, second case is mornaly processed in the Code Structures rules
            var item = Sfs.StatWithTermination(node.GetStat());
            // Records the conversion on the original node with the enum's default value, not the
            // Migrated or Stubbed status that the base class chooses.
            ctx.OriginalNode.MarkTransformation(ctx, default(AssessmentStatus));
            return item;
        }
        else
            return base.NewNode(node, ctx);
    }
}
