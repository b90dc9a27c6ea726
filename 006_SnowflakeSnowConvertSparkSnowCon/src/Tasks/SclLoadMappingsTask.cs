/*
 * Supplies the generic mapping loader with its Scala-to-Snow rules, grouped into package/import,
 * type, function and field rule sets. Each replacer is created once per task instance and stored
 * in a readonly field. Every Get*Rules call then builds a new array over those same objects, so
 * the rule sets share instances and are never recreated. The field rule set is empty.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Tasks.LoadMappings;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Types;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class SclLoadMappingsTask : LoadMappingsTask
    {
        /// <summary>
        /// Each replacer field holds the single instance that every rules array returns. Any state
        /// a replacer keeps is therefore shared across calls on this task.
        /// </summary>
        private readonly IExtensibleAstDelegate importExprIdReplacer = new SclImportExprIdReplacer();
        private readonly IExtensibleAstDelegate importExprSelectorReplacer = new SclImportExprSelectorReplacer();
        private readonly IExtensibleAstDelegate importExprUnderscoreReplacer = new SclImportExprUnderscoreReplacer();
        private readonly IExtensibleAstDelegate importSelectorReplacer = new SclImportSelectorReplacer();
        private readonly IExtensibleAstDelegate simpleTypeStableIdReplacer = new SclSimpleTypeStableIdReplacer();
        private readonly IExtensibleAstDelegate binaryExprReplacer = new SclBinaryExprReplacer();
        private readonly IExtensibleAstDelegate tailExprDotIdReplacer = new SclTailExprDotIdReplacer();
        private readonly IExtensibleAstDelegate path1IdReplacer = new SclPath1IdReplacer();
        private readonly IExtensibleAstDelegate pathReplacer = new SclPathReplacer();
        private readonly IExtensibleAstDelegate tailCallFunctionReplacer = new SclTailCallFunctionReplacer();

        /// <summary>
        /// The base class receives the label "Scala-&gt;Snow".
        /// </summary>
        public SclLoadMappingsTask() : base("Scala->Snow") { }

        protected override ImmutableArray<IExtensibleAstDelegate> GetPackageRules()
        {
            // The four import replacers form the package rules, in this listed order.
            return [importExprIdReplacer, importExprSelectorReplacer, importExprUnderscoreReplacer,
                                                importSelectorReplacer];
        }

        protected override ImmutableArray<IExtensibleAstDelegate> GetTypeRules()
        {
            // The type rules consist of the single stable-id replacer for simple types.
            return [simpleTypeStableIdReplacer];
        }

        protected override ImmutableArray<IExtensibleAstDelegate> GetFunctionRules()
        {
            // The function rules take the five call, binary, dot-id and path replacers, in this
            // listed order.
            return [tailCallFunctionReplacer, binaryExprReplacer, tailExprDotIdReplacer, path1IdReplacer, pathReplacer];
        }

        protected override ImmutableArray<IExtensibleAstDelegate> GetFieldRules()
        {
            // An empty array means no field mapping rules are supplied for Scala.
            return [];
        }
    }
}
