/*
 * Renames one identifier segment of a multi-part path to a mapping's target simple name, carrying
 * the old identifier's comments onto the new one. A segment is skipped when its direct parent is a
 * tail-call function. A lookup is attempted only when the parent path has more than one segment
 * and no enclosing parent is an import statement. The lookup resolves the segment's symbol against
 * its path, cleans the full name and reads the rule mappings. A null result means the segment has
 * no mapping.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Zenletia.Common.Tools;
using System.Linq;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [PartNotDiscoverable]
    public class SclPath1IdReplacer : SclMappingReplacer<SclPath1Id, SclPath1Id>
    {
        public override int Priority => 1;

        protected override bool ShouldTransform(SclPath1Id node, IPySclReplacerContext context)
        {
            if (context.ReplaceContext.Parent is SclTailCallFunction)
            {
                return false;
            }

            return base.ShouldTransform(node, context);
        }

        protected override bool Transform(IMapping[] matchingMappings, SclPath1Id node, IPySclReplacerContext ctx, out SclPath1Id result)
        {
            // Only the first matching mapping is used, even when several match.
            var matchingMapping = matchingMappings.FirstOrDefault();
            var currentIdent = node.Id;
            // The comments are pulled off the old identifier so they can be attached to the
            // replacement rather than lost.
            var commentsStruct = CommentUtils.ToCommentsStruct(CommentUtils.GetNodeComments(ref currentIdent));
            var newIdent = Scl.Ident(matchingMapping.TargetSimpleName, commentsStruct);
            result = node.Copy(newIdent);
            return true;
        }

        protected override IMapping GetMatchingMapping(SclPath1Id node, IPySclReplacerContext ctx)
        {
            // A single-segment path never gets a mapping here, because the check needs at least
            // two segments.
            if (ctx.ReplaceContext.Parent is SclPath path && path.Paths.Count > 1)
            {
                if (!ctx.Parents.Any(x => x is SclTopStatImport))
                {
                    // The symbol may be null when resolution fails, and it is passed on to the
                    // cleaning call as null.
                    var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, path);
                    var symbolFullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);

                    return RuleMappings.GetMappingValue(symbolFullName);
                }
            }

            return null;
        }
    }
}
