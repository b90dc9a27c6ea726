/*
 * Two assessment visitors gather BULK COLLECT INTO targets: one for anonymous PL/SQL blocks and
 * one for procedure declare-section bodies. Each passes four things to
 * OraBulkCollectTargetRegistryBuilder.Collect: the statements of its node's body, the assessment
 * context, an optional collection-reference service and any targets already decorated on the node.
 * A non-null result is written back as the node's decoration for the current item instance. Both
 * types are exported under the same contract as extensible AST delegates.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Represents an anonymous PL/SQL block.
/// This collector is currently configured to analyse only BULK COLLECT INTO statements
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraAnonymousBulkCollectIntoTargetsCollector
    : BaseAssessmentVisitor<OraPlSqlBlock, OraPreConversionAssessmentContext>
{
    /// <summary>
    /// Imported with AllowDefault, so this can be null when nothing exports the service; it is
    /// passed on to the builder unchecked.
    /// </summary>
    private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;

    [ImportingConstructor]
    public OraAnonymousBulkCollectIntoTargetsCollector([Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences)
    {
        PackageForAllCollectionReferences = packageForAllCollectionReferences;
    }

    protected override void VisitLogic(OraPlSqlBlock node, OraPreConversionAssessmentContext ctx) {
        // Existing decorated targets are fed in, so the builder can extend what earlier passes
        // stored instead of starting empty.
        var BulkCollectIntoTargets = OraBulkCollectTargetRegistryBuilder.Collect(
            node.Body.Stats,
            ctx,
            PackageForAllCollectionReferences,
            OraDecorations.GetBulkCollectIntoTargets(node, ctx.ItemInstance));

        // A null result leaves any earlier decoration on the node unchanged.
        if (BulkCollectIntoTargets != null)
        {
            OraDecorations.SetBulkCollectIntoTargets(node, ctx.ItemInstance, BulkCollectIntoTargets);
        }
    }
}

/// <summary>
/// Represents a procedure declaration section body. The procedure owns its own variables and constants. 
/// This collector is currently configured to analyse only BULK COLLECT INTO statements
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraBulkCollectIntoTargetsCollector
    : BaseAssessmentVisitor<OraPlProcedureDeclareSectionBody, OraPreConversionAssessmentContext>
{
    /// <summary>
    /// Same optional service as in the anonymous-block collector, and it may likewise be null.
    /// </summary>
    private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;

    [ImportingConstructor]
    public OraBulkCollectIntoTargetsCollector([Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences)
    {
        PackageForAllCollectionReferences = packageForAllCollectionReferences;
    }
    protected override void VisitLogic(OraPlProcedureDeclareSectionBody node, OraPreConversionAssessmentContext ctx)
    {
        // A declaration without a body has no statements to scan, so nothing is collected or
        // decorated.
        if (node.Body == null)
        {
            return;
        }
        var BulkCollectIntoTargets = OraBulkCollectTargetRegistryBuilder.Collect(
            node.Body.Stats,
            ctx,
            PackageForAllCollectionReferences,
            OraDecorations.GetBulkCollectIntoTargets(node, ctx.ItemInstance));

        if (BulkCollectIntoTargets != null)
        {
            OraDecorations.SetBulkCollectIntoTargets(node, ctx.ItemInstance, BulkCollectIntoTargets);
        }
    }
}
