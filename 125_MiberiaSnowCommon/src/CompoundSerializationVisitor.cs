/*
 * Exported under the "AstSerialization" contract, this delegate feeds every compound node to the
 * context's serializer as the tree is walked. Entering a node adds it to the output and makes it
 * current. Leaving it moves back to the parent, so the output nesting mirrors the AST.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common;

[Export("AstSerialization", typeof(IExtensibleAstDelegate))]
public class CompoundSerializationVisitor
    : SearchAstDelegate<ICompound, AstSerializationContext>
{
    /// <summary>
    /// Optional. When it is null, the XML serializer adds no LinesOfCode attribute.
    /// </summary>
    private readonly ILocationService? locationService;

    [ImportingConstructor]
    public CompoundSerializationVisitor(ILocationService? locationService)
    {
        this.locationService = locationService;
    }

    public override int Priority => 0;

    protected override void EnterNode(ICompound node, AstSerializationContext ctx)
    {
        // Must pair with ExitNode. AddCompound makes the new element current, so a missed exit
        // would nest all later siblings inside it.
        ctx.AstSerializer.AddCompound(node, ctx, locationService);
    }

    protected override void ExitNode(ICompound node, AstSerializationContext ctx)
    {
        // At the root, the XML serializer has no parent and stays on the root.
        ctx.AstSerializer.SetParentAsCurrent();
    }
}
