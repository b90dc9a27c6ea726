/*
 * Attaches a missing-dependency issue to a converted result when its source node has missing
 * objects recorded in decorations, skipping files registered as dbt models. The generic overload
 * works from a ToSnowContext, falls back to ctx.OriginalNode and skips results already marked. The
 * other overload takes the node explicitly and also comments the result out. When
 * CommentIfMissingDependencies, read once at construction from the migration data service, is set,
 * both overloads flag the result as having missing dependencies.
 */
using System.ComponentModel.Composition;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common.Dbt;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

[Export()]
public class MissingDependenciesHelper
{
    private readonly IEwiProcessor ewiProcessor;
    private readonly IDbtModelRegistry dbtModelRegistry;

    public bool CommentIfMissingDependencies { get; }

    [ImportingConstructor]
    public MissingDependenciesHelper(
        IEwiProcessor ewiProcessor,
        IDbtModelRegistry dbtModelRegistry,
        IMigrationDataService migrationDataService)
    {
        this.ewiProcessor = ewiProcessor;
        this.dbtModelRegistry = dbtModelRegistry;
        CommentIfMissingDependencies = migrationDataService.CommentIfMissingDependencies;
    }
    
    /// <summary>
    /// The originalNode argument replaces ctx.OriginalNode only as the place where missing objects
    /// are looked up; the issue is always added to result.
    /// </summary>
    public void CheckForMissingDependencies<T>(T result, ToSnowContext ctx, IAst? originalNode = null) where T : class, ICompound 
    {
        if (dbtModelRegistry.IsRegistered(ctx.CurrentFileName))
        {
            return;
        }

        // The cast requires the chosen node to be an ICompound; any other node throws
        // InvalidCastException.
        var missingObjects = Decorations.GetMissingObjects((ICompound)(originalNode ?? ctx.OriginalNode), ctx.ItemInstance);
        // A null set and an empty set both end the check, so nothing is decorated.
        if (missingObjects is not {Count: > 0})
        {
            return;
        }

        // Each applicable top-level replacer checks its result (CodeUnitStateHandler), and a lower-priority one is
        // handed the result of a higher one: a result already marked is not marked again.
        if (HasMissingDependencyMarker(result, ctx))
        {
            return;
        }

        var missingObjectsString = GetMissingDependenciesString(missingObjects);

        ewiProcessor.AddEwiDecoration(result, ctx, IssueName.MissingDependency, CommentPos.Above, missingObjectsString.ToString());

        // Without the setting, the issue decoration is the only effect.
        if (!CommentIfMissingDependencies)
        {
            return;
        }

        Decorations.SetDecorationHasMissingDependencies(result, ctx.ItemInstance);
    }

    /// <summary>
    /// A context that is not a ToSnowContext, or has no file name, skips the dbt check, and no
    /// existing marker is looked for.
    /// </summary>
    public void CheckForMissingDependencies(ICompound node, ICompound result, IEwiProcessorContext ctx)
    {
        if (ctx is ToSnowContext { CurrentFileName: {} currentFileName}
            && dbtModelRegistry.IsRegistered(currentFileName))
        {
            return;
        }

        var missingObjects = Decorations.GetMissingObjects(node, ctx.ItemInstance);
        if (missingObjects is not {Count: > 0})
        {
            return;
        }

        var missingObjectsString = GetMissingDependenciesString(missingObjects);

        ewiProcessor.AddEwiDecoration(result, node, ctx, IssueName.MissingDependency, CommentPos.Above, missingObjectsString.ToString());

        if (!CommentIfMissingDependencies)
        {
            return;
        }

        Decorations.SetDecorationHasMissingDependencies(result, ctx.ItemInstance);

        // Only this overload comments the result out after flagging it.
        PrettyPrinter.CommentOut(ctx.ItemInstance, result);
    }

    /// <summary>
    /// Any EWI already on the result for this item instance with the MissingDependency issue name
    /// counts as a marker.
    /// </summary>
    private static bool HasMissingDependencyMarker(ICompound result, IEwiProcessorContext ctx) =>
        AssessmentDecorations.GetDecorationEwis(result, ctx.ItemInstance).Exists(ewi => ewi.IssueName == IssueName.MissingDependency);

    private static StringBuilder GetMissingDependenciesString(HashSet<string> missingObjects)
    {
        // With objects A and B the text is "S A, B" in set order; with only A it is " A".
        var builder = new StringBuilder((missingObjects.Count > 1 ? "S" : string.Empty) + " ");
        builder.Append(string.Join(", ", missingObjects));
        return builder;
    }
}
