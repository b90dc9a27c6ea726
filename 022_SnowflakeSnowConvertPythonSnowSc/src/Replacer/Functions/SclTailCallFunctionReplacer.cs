/*
 * Renames a tail-position method call using the mapping table. GetMatchingMapping resolves the
 * call against the first SclSimpleExprBase parent, skips symbols whose name contains "apply(", and
 * looks up the cleaned full name. Transform swaps the identifier of an SclPath1Id or
 * SclPath1SuperId for the mapping's TargetSimpleName and keeps any comments. For calls originally
 * named getOrCreate, it also empties the argument list.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionReplacer : SclMappingReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private const string GetOrCreate = "getOrCreate";
    /// <summary>
    /// Substring tested against the resolved symbol name so that apply calls get no mapping.
    /// </summary>
    private const string Apply = "apply(";

    /// <summary>
    /// Original identifiers whose calls lose their arguments after renaming; the set holds only
    /// getOrCreate.
    /// </summary>
    private static readonly System.Collections.Immutable.ImmutableHashSet<string> EmptyArgumentsFunctions = 
        System.Collections.Immutable.ImmutableHashSet.Create(GetOrCreate);

    public override int Priority => 1;

    protected override bool Transform(IMapping[] matchingMappings, SclTailCallFunction node,
        IPySclReplacerContext ctx, out SclTailCallFunction result)
    {
        var comboDescription = matchingMappings.FirstOrDefault();
        // If node.Id is neither path kind, originalId stays empty and newPath stays node.Id. The
        // argument check below then never matches, and the result is an unchanged copy.
        var originalId = string.Empty;
        var newPath = node.Id;
        switch (node.Id)
        {
            case SclPath1Id path1Id:
                // When the old identifier has comments, all four comment groups are copied onto
                // the new identifier so they survive the rename.
                if (path1Id.Id.GetComments(out var nodeLeading, out var dataLeading, out var dataTrailing, out var nodeTrailing))
                {
                    var replacementIdent = CommentsManagerExt.SetComments(Scl.Ident(comboDescription.TargetSimpleName), 
                        nodeLeading, dataLeading, dataTrailing, nodeTrailing);
                    // The source name is recorded, not the target, so a getOrCreate call mapped to
                    // any other name still has its arguments cleared.
                    originalId = path1Id.Id.Text;
                    newPath = path1Id.Copy(replacementIdent);
                }
                else
                {
                    var replacementIdent=  Scl.Ident(comboDescription.TargetSimpleName);
                    originalId = path1Id.Id.Text;
                    newPath = path1Id.Copy(replacementIdent);
                }
                

                break;
            case SclPath1SuperId path1SuperId:

                // Same handling as the SclPath1Id case, applied to an SclPath1SuperId element.
                if (path1SuperId.Id.GetComments(out var nodeLeadingSuper, out var dataLeadingSuper,
                        out var dataTrailingSuper, out var nodeTrailingSuper))
                {
                    var replacementIdentSuper = CommentsManagerExt.SetComments(Scl.Ident(comboDescription.TargetSimpleName), 
                        nodeLeadingSuper, dataLeadingSuper, dataTrailingSuper, nodeTrailingSuper);
                    originalId = path1SuperId.Id.Text;
                    newPath = path1SuperId.Copy(id: replacementIdentSuper);
                }
                else
                {
                    var replacementIdentSuper = Scl.Ident(comboDescription.TargetSimpleName);
                    originalId = path1SuperId.Id.Text;
                    newPath = path1SuperId.Copy(id: replacementIdentSuper);
                }
                break;
        }

        // Exact, case-sensitive string match under the default ImmutableHashSet comparer. For
        // example, getOrCreate(x) becomes the target name with an empty argument sequence.
        if (EmptyArgumentsFunctions.Contains(originalId))
        {
            result = node.Copy(arguments: Zenletia.Common.AST.Sequence<SclArgumentExprs>.Empty, 
                id: newPath);
        }
        else
        {
            result = node.Copy(id:newPath);
        }

        return true;
    }

    protected override IMapping GetMatchingMapping(SclTailCallFunction node, IPySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);
        // Any symbol whose Name contains "apply(" returns null, so ShouldTransform returns false
        // and the call stays as it is.
        if (symbol is not null && symbol.Name.Contains(Apply))
        {
            return null;
        }
        // An unresolved symbol passes a null full name to CleanFullName before the lookup.
        var fullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
        return RuleMappings.GetMappingValue(fullName);
    }
}
