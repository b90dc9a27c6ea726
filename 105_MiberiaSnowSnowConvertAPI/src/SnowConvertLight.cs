/*
 * Wraps a MEF CompositionContainer and one language name, and runs that language's processing
 * stages over SQL code. The static ComposeParts fills a container with file-system access, shared
 * result objects and named settings, which parts resolved from that container can then import. An
 * instance builds a SnowConvertTaskProvider from the container and the parsed language. It also
 * resolves the symbol table lazily under the language name. The parse and load methods differ only
 * in which TaskKind stages they pass to that provider, and whether they start from raw code or an
 * existing source.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.Constants;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.SnowConvert.API
{
    public partial class SnowConvertLight : ISnowConvertLight
    {
        /// <summary>
        /// Used as the MEF contract name when looking up the symbol table, and, parsed into
        /// SourceLanguage, to select the task provider's language.
        /// </summary>
        private readonly string language;
        private readonly CompositionContainer container;
        private readonly SnowConvertTaskProvider taskManager;
        private ISqlSymbolTable symbolTable;

        public SnowConvertLight(string language, CompositionContainer container)
        {
            this.language = language;
            this.container = container;
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // SourceLanguage member, so construction fails for an unknown language.
            this.taskManager = new SnowConvertTaskProvider(container, Enum.Parse<SourceLanguage>(language), null);
        }

        public ISqlSymbolTable SymbolTable
        {
            get
            {
                // If no ISqlSymbolTable is exported under this contract name, the field stays null
                // and the lookup is repeated on the next access. More than one matching export
                // makes MEF throw instead.
                symbolTable ??= container.GetExportedValueOrDefault<ISqlSymbolTable>(language);
                return symbolTable;
            }
        }

        /// <summary>
        /// Every call adds new exports, so calling it twice on the same container registers each
        /// value twice. Any single-value import of those contracts would then fail with a
        /// cardinality mismatch.
        /// </summary>
        public static void ComposeParts(
             CompositionContainer container,
             string language,
             string sessionId,
             string input,
             string output,
             string reportsPath,
             string sessionTimestamp,
             string projectName,
             string license,
             string appVersion,
             string ownerEmail,
             ILogger logger,
             ICodeModelWriter codeModelWriter,
             ICodeModelReader codeModelReader)
        {
            // System.IO.Abstractions FileSystem, which forwards to the real disk; exported below
            // as IFileSystem for parts that import file access.
            var fileSystem = new FileSystem();
            // Both providers receive the same container, language and logger, so their exports are
            // registered under this language alongside the values below.
            DynamicTablesGeneratorProvider.Export(language, container, logger);
            AssessmentConfigurationProvider.Export(language, container, logger);
            
            AttributedModelServices.ComposeExportedValue<IFileSystem>(container, fileSystem);
            AttributedModelServices.ComposeExportedValue(container, codeModelReader);
            AttributedModelServices.ComposeExportedValue(container, codeModelWriter);
            AttributedModelServices.ComposeExportedValue(container, new TransformationVisitors(container));
            AttributedModelServices.ComposeExportedValue(container, new ConcurrentDictionary<string, IDirectedGraph<string>>());
            // String-keyed exports are matched only by exact contract name, so an importer must
            // use the same spelling, including case. These options are all fixed to false here.
            AttributedModelServices.ComposeExportedValue(container, "SerializeTransformedCode", false);
            AttributedModelServices.ComposeExportedValue(container, "DisableEWIsGeneration", false);
            AttributedModelServices.ComposeExportedValue(container, "DisableUseDatabaseGeneration", false);
            AttributedModelServices.ComposeExportedValue(container, "GenerateSnowflakeBindableFormat", false);
            AttributedModelServices.ComposeExportedValue(container, "GenerateSourceBindableFormat", false);
            AttributedModelServices.ComposeExportedValue(container, "SourceBindablePath", string.Empty);
            AttributedModelServices.ComposeExportedValue(container, "Issues", "IssueResources.json");
            AttributedModelServices.ComposeExportedValue(container, "ConversionRateMode", "Char");
            AttributedModelServices.ComposeExportedValue(container, "InputPath", input);
            AttributedModelServices.ComposeExportedValue(container, "OutputPath", output);
            AttributedModelServices.ComposeExportedValue(container, "PartitionKey", sessionId);
            AttributedModelServices.ComposeExportedValue(container, "BteqTargetLanguage", TargetLanguages.SnowScript);
            AttributedModelServices.ComposeExportedValue(container, "PLTargetLanguage", TargetLanguages.SnowScript);
            AttributedModelServices.ComposeExportedValue(container, "ReportsPath", reportsPath);
            AttributedModelServices.ComposeExportedValue(container, "SessionTimestamp", sessionTimestamp);
            AttributedModelServices.ComposeExportedValue(container, "ElementsCategorizer", ElementsCategorizerTypes.Delegates);
            AttributedModelServices.ComposeExportedValue(container, ExecutionMode.Conversion);
            // Same parse as in the constructor, so an invalid language name throws here too,
            // partway through registration.
            AttributedModelServices.ComposeExportedValue(container, Enum.Parse<SourceLanguage>(language));
            AttributedModelServices.ComposeExportedValue(container, "CreateEstimationReports", false);
            // Calling ToString on a string returns the same string, so this exports the language
            // name unchanged.
            AttributedModelServices.ComposeExportedValue(container, "SourceLanguage", language.ToString());
            AttributedModelServices.ComposeExportedValue(container, "ProjectName", projectName);
            AttributedModelServices.ComposeExportedValue(container, "TargetLag", "1 day");
            AttributedModelServices.ComposeExportedValue(container, "Warehouse", string.Empty);
            AttributedModelServices.ComposeExportedValue(container, "Arrange", false);
            AttributedModelServices.ComposeExportedValue(container, "License", license);
            AttributedModelServices.ComposeExportedValue(container, "AppVersion", appVersion);
            // Evaluated once at compose time from local time, formatted as year/month/day, an
            // unpadded 24-hour hour, minutes, seconds and the UTC offset.
            AttributedModelServices.ComposeExportedValue(container, "CreateSession", $"{DateTime.Now:yyyy/MM/dd H:mm:ss zzz}");
            // These three are single instances shared by every part that imports them for the
            // container's lifetime, so results accumulate across conversions that use this
            // container.
            AttributedModelServices.ComposeExportedValue<IScopeValidationSummary>(container, new ScopeValidationSummary());
            AttributedModelServices.ComposeExportedValue<IDependencyGraph>(container, new DependencyGraph());
            AttributedModelServices.ComposeExportedValue<ISnowExecutionResult>(container, new SnowExecutionResult());
            // The explicit bool type argument registers the value under the bool export type with
            // this contract name; the other bool settings infer the same type.
            AttributedModelServices.ComposeExportedValue<bool>(container, "GenerateFunctionsInventory", true);
            AttributedModelServices.ComposeExportedValue(container, "shouldLoadBuiltInSymbols", true);
            AttributedModelServices.ComposeExportedValue(container, "OwnerEmail", ownerEmail);
            AttributedModelServices.ComposeExportedValue(container, "IsLightWeightVersion", true);
        }

        /// <summary>
        /// Runs parsing plus partial and full semantic analysis on an existing source. Results flow
        /// back through the builder passed by ref, and the provider's bool is returned as is.
        /// </summary>
        public bool LoadSemanticInformation(AstSource source, ref AstSourceBuilder builder)
        {
            return taskManager.ExecuteTasks(source, ref builder,
                TaskKind.Parsing,
                TaskKind.PartialSemanticAnaylsis,
                TaskKind.FullSemanticAnalysis);
        }

        /// <summary>
        /// Same three stages as LoadSemanticInformation, but the provider starts from raw code and
        /// produces the source through the out parameter.
        /// </summary>
        public bool ParseAndLoad(string code, out AstSource source, string fileName)
        {
            return taskManager.ExecuteTasks(code, out source, fileName,
                TaskKind.Parsing,
                TaskKind.PartialSemanticAnaylsis,
                TaskKind.FullSemanticAnalysis);
        }

        /// <summary>
        /// Parsing only: no semantic stage runs, so the source comes back without the information
        /// ParseAndLoad adds.
        /// </summary>
        public bool Parse(string code, out AstSource source, string fileName)
        {
            return taskManager.ExecuteTasks(code, out source, fileName, TaskKind.Parsing);
        }
    }
}
