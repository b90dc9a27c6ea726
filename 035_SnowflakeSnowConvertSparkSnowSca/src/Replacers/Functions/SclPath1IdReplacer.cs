/*
 * Renames a single identifier segment inside a qualified Scala path to the mapped target's simple
 * name. The segment is looked up only when its direct parent is a path with more than one segment
 * and no enclosing node is an import statement, which leaves imports to the import replacers.
 * Transform carries the original identifier's comments onto the new identifier, so comments
 * attached to the old name stay with the new one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions
{
    [PartNotDiscoverable]
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclPath1IdReplacer : SclMappingReplacer<SclPath1Id, SclPath1Id>
    {
        /// <summary>
        /// This is one less than the 2 used by SclPathReplacer when several replacers compete for
        /// the same node.
        /// </summary>
        public override int Priority => 1;

        protected override bool ShouldTransform(SclPath1Id node, PySclReplacerContext context)
        {
            // Identifiers whose direct parent is a tail-call function are refused before the base
            // check runs.
            if (context.Parent is SclTailCallFunction) return false;
            return base.ShouldTransform(node, context);
        }

        protected override bool Transform(IMapping[] matchingMappings, SclPath1Id node, PySclReplacerContext ctx, out SclPath1Id result)
        {
            var matchingMapping = matchingMappings.FirstOrDefault();
            // The id is copied into a local because GetNodeComments takes its argument by ref.
            var id = node.Id;
            var comments = CommentUtils.ToCommentsStruct(CommentUtils.GetNodeComments(ref id));
            var identifier = Scl.Ident(matchingMapping.TargetSimpleName, comments);
            result = node.Copy(identifier);
            return true;
        }

        protected override IMapping GetMatchingMapping(SclPath1Id node, PySclReplacerContext ctx)
        {
            // Only segments of multi-segment paths qualify: in a.b, both a and b are candidates,
            // while a bare b is not.
            if (ctx.Parent is SclPath path && path.Paths.Count > 1)
            {
                if (!ctx.Parents.Any(x => x is SclTopStatImport))
                {
                    // The symbol is resolved in the context of the whole path, so the same segment
                    // can map differently under different qualifiers.
                    var symbolName = ctx.SclSymbolResolver.GetSymbolWithParent(node, path)?.FullName;
                    var fullName = SparkFullNameUtils.CleanFullName(symbolName);
                    return RuleMappings.GetMappingValue(fullName);
                }
            }

            return null;
        }
    }
}
