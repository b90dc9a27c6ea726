/*
 * Rewrites persist calls on a Spark Dataset or DataFrame, with or without a StorageLevel, into a
 * Snowpark cacheResult call. ShouldTransform resolves the call against its nearest parent simple
 * expression and normalises the generic name before the set lookup. Transform then copies the
 * original node with the new name and a single argument list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Persist
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclTailCallFunctionPersistReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        private readonly HashSet<string> PersistFullNames = new()
        {
            "org.apache.spark.sql.Dataset[T].persist()",
            "org.apache.spark.sql.Dataset[T].persist(org.apache.spark.storage.StorageLevel)",
            "org.apache.spark.sql.DataFrame.persist()",
            "org.apache.spark.sql.DataFrame.persist(org.apache.spark.storage.StorageLevel)"
        };

        public override int Priority => 15;

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
        {
            // The first entry in context.Parents is used as the receiver expression. If it is not
            // an SclSimpleExprBase, null is passed to the resolver.
            var scn = context.Parents.FirstOrDefault() as SclSimpleExprBase;
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, scn);
            if (symbol == null)
            {
                return false;
            }

            // The lookup uses the normalised name, so the set entries are written in that form,
            // such as Dataset[T].persist().
            var fullName = SclReplacerUtils.NormalizeGenericFullName(symbol.FullName, false);
            return PersistFullNames.Contains(fullName);
        }

        protected override bool Transform(
            SclTailCallFunction node,
            IPySclReplacerContext context,
            SclTailCallFunction originalNode,
            out SclTailCallFunction result)
        {
            var cacheResultPath = Scl.Path1Id("cacheResult");
            var argumentsFunctionCall = GenerateEmptyArguments();

            // Any StorageLevel argument is discarded: both df.persist(StorageLevel.MEMORY_ONLY)
            // and df.persist() become df.cacheResult().
            result = originalNode.Copy(
                null,
                null,
                cacheResultPath,
                null,
                argumentsFunctionCall.ToList());

            return true;
        }

        private IList<SclArgumentExprs> GenerateEmptyArguments()
        {
            // A default Option<SclExprs> supplies the one parenthesised argument list that
            // replaces every argument list of the original call.
            var optionExpr = new Option<SclExprs>();
            var parameterExprs = Scl.ParArgumentExprs(optionExpr.Value);
            var argumentsFunctionCall = new List<SclArgumentExprs>
            {
                parameterExprs
            };
            return argumentsFunctionCall;
        }
    }
}
