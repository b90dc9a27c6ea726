using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.IO;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Collector searching for Script files.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class ScriptFileCollector : BaseSearchAstDelegate<IScriptUnit, PreConversionAssessmentContext>
    {
        private readonly ILocationService locationService;
        private readonly IMigrationDataService migrationDataService;
        private readonly IScriptCalculator scriptsCalculator;
        private readonly IAssessmentConfigurationProvider assessmentConfigurationProvider;
        private readonly IScriptFileClassifier scriptFileClassifier;
        private readonly TargetLanguages scriptsTargetLanguage;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptFileCollector" /> class.
        /// </summary>
        /// <param name="locationService">The location service.</param>
        /// <param name="migrationDataService">The migration data service.</param>
        /// <param name="scriptsCalculator">The script calculator.</param>
        /// <param name="assessmentConfigurationProvider">The assessment configuration provider.</param>
        /// <param name="scriptFileClassifier">The script file classifier.</param>
        /// <param name="scriptsTargetLanguage">The BTEQ script target language (imported as contract name "BteqTargetLanguage").</param>
        [ImportingConstructor]
        public ScriptFileCollector(
            ILocationService locationService,
            IMigrationDataService migrationDataService,
            IScriptCalculator scriptsCalculator,
            IAssessmentConfigurationProvider assessmentConfigurationProvider,
            IScriptFileClassifier scriptFileClassifier,
            [Import("BteqTargetLanguage", AllowDefault = true)] TargetLanguages scriptsTargetLanguage = TargetLanguages.None)
        {
            this.locationService = locationService;
            this.migrationDataService = migrationDataService;
            this.scriptsCalculator = scriptsCalculator;
            this.assessmentConfigurationProvider = assessmentConfigurationProvider;
            this.scriptFileClassifier = scriptFileClassifier;
            this.scriptsTargetLanguage = scriptsTargetLanguage;
        }

        /// <summary>
        /// Policy hook before children: pre-conversion script inventory registration.
        /// </summary>
        protected sealed override void EnterNodeLogic(IScriptUnit node, PreConversionAssessmentContext ctx)
        {
            // The classifier is asked before the error check, but its answer only matters if the
            // node is not an erroneous code unit.
            var isScriptFile = scriptFileClassifier.IsScriptFile(ctx.CurrentFileName);

            // An erroneous code unit is never registered, even when the file name classifies it as
            // a script.
            if (node is ISqlCodeUnit sqlCodeUnit && sqlCodeUnit.IsError)
            {
                // Code units with errors are not considered a script.
                return;
            }

            // A file that is not classed as a script by name still counts when its unit category
            // is "SCRIPT".
            if (!isScriptFile)
            {
                // If it is not a script file, we want to check if it has a script code unit inside of it.
                if (node is not ISqlCodeUnit ddl || ddl.CodeUnitCategory != "SCRIPT")
                {
                    return;
                }
            }

            var sqlObjectId = AssessmentExtensions.GetRelativePath(migrationDataService.InputPath, ctx.CurrentFileName);
            var linesOfCode = locationService.GetLinesOfCodeNumber(node, ctx.CurrentFileLocator, true);
            var fileExtension = assessmentConfigurationProvider.GetFileExtension(ctx.CurrentItem.Source);

            // The item uses the file name with its extension, unlike the object collectors, which
            // drop the extension.
            var scriptItem = new ScriptItem
            {
                ObjectId = sqlObjectId,
                SourceName = Path.GetFileName(ctx.CurrentFileName),
                FilePath = sqlObjectId,
                FullPath = ctx.CurrentFileName,
                ObjectType = "SCRIPT",
                FileExtension = fileExtension,
                TargetFormat = scriptsTargetLanguage.ToTargetFormat(),
                Presence = "BOTH",
                LineNumber = "1",
                LinesOfCode = linesOfCode.ToString(),
            };

            // With no calculator, nothing is registered or committed, but the item is still stored
            // on the context below.
            if (scriptsCalculator != null)
            {
                // Register the item immediately so the file is counted even if the
                // post-children callback never executes.
                scriptsCalculator.AddScriptItem(scriptItem);

                // Capture the item in a local variable so the OnFileAssessmentFinished lambda
                // does not depend on ctx.CurrentScriptItem.
                var capturedItem = scriptItem;
                // This overwrites any earlier callback on the context, so only the last registered
                // script gets committed for this file.
                ctx.OnFileAssessmentFinished = () => scriptsCalculator.CommitScriptItem(capturedItem);
            }

            // This is set even when no calculator exists, so later visitors always see the current
            // script item.
            ctx.CurrentScriptItem = scriptItem;
        }
    }
}
