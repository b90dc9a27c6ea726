/*
 * Renames a Scala tail call to the target name from a matching mapping. GetMatchingMapping
 * resolves the call's symbol using its nearest SclSimpleExprBase ancestor, skips symbols whose
 * name contains "apply(", and looks the cleaned full name up in the rule mappings. Transform then
 * rebuilds the call's identifier, whether a plain path id or a super path id, with the first
 * mapping's target name while keeping any comments the old identifier had. Calls whose original
 * name is in EmptyArgumentsFunctions, currently only getOrCreate, also lose their argument lists.
 */
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Zenletia.Common.Tools.Composition;
namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions;

[PartNotDiscoverable, Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionReplacer : SclMappingReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private const string GetOrCreate = "getOrCreate";
    private const string Apply = "apply(";

    /// <summary>
    /// Matched against the original source name, not the mapped target name.
    /// </summary>
    private static readonly ImmutableHashSet<string> EmptyArgumentsFunctions = ImmutableHashSet.Create(GetOrCreate);
    public override int Priority => 1;

    protected override bool Transform(IMapping[] matchingMappings, SclTailCallFunction node, PySclReplacerContext ctx,
        out SclTailCallFunction result)
    {
        var mapping = matchingMappings.FirstOrDefault();
        // Stays empty when the id is neither path form; then id keeps node.Id and the arguments
        // are not cleared.
        string text = string.Empty;
        var id = node.Id;
        switch (node.Id)
        {
            case SclPath1Id idNode:
            {
                // Comments are read from the old identifier before it is replaced so they can be
                // copied onto the new one.
                var hasComments = idNode.Id.GetComments(out var leading, out var trailing,
                    out var innerLeading, out var innerTrailing);
                var tailCallId = Scl.Ident(mapping.TargetSimpleName);
                text = idNode.Id.Text;
                if (hasComments)
                    tailCallId = CommentsManagerExt.SetComments(tailCallId, leading, trailing, innerLeading, innerTrailing);
                // The new identifier goes in the first slot of the path-id copy.
                id = idNode.Copy(tailCallId, null);
                break;
            }
            case SclPath1SuperId idSuperNode:
            {
                var hasComments = idSuperNode.Id.GetComments(out var leading, out var trailing,
                    out var innerLeading, out var innerTrailing);
                var tailSuperCallId = Scl.Ident(mapping.TargetSimpleName);
                text = idSuperNode.Id.Text;
                if (hasComments)
                    tailSuperCallId = CommentsManagerExt.SetComments(tailSuperCallId, leading, trailing, innerLeading, innerTrailing);
                // For a super path the identifier is the second slot of the copy, unlike the plain
                // path case.
                id = idSuperNode.Copy(default, tailSuperCallId);
                break;
            }
        }
        
        if (EmptyArgumentsFunctions.Contains(text))
        {
            // An explicit empty sequence drops every argument list, so for example getOrCreate()
            // is emitted as the target name with no parentheses.
            result = node.Copy(default, default, id, default, Sequence<SclArgumentExprs>.Empty, default);
        }
        else
        {
            // Only the id is supplied here, and the other slots are passed as default.
            result = node.Copy(default, default, id , default, default, default);
        }
        
        return true;
    }
    
    protected override IMapping? GetMatchingMapping(SclTailCallFunction node, PySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);
        if (symbol is not null && symbol.Name.Contains(Apply))
        {
            // Returning null means no mapping applies, so calls resolved to an apply method are
            // not renamed.
            return null;
        }
        // symbol may be null at this point, and it is passed to CleanFullName as symbol?.FullName.
        var symbolFullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
        return RuleMappings.GetMappingValue(symbolFullName);
    }
}
