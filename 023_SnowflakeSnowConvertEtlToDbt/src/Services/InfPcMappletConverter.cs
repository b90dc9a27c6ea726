using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using static Miberia.AnsiSql.AST.SqlEmitExt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Service responsible for converting Informatica Power Center Mapplets to DBT macros.
/// Implements the interface defined in Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IInfPcMappletConverter.
/// </summary>
[Export(typeof(IInfPcMappletConverter))]
public class InfPcMappletConverter : IInfPcMappletConverter
{
    /// <summary>
    /// The DAG builder service used to construct dependency graphs from IInfPcPipelineContainer.
    /// </summary>
    private readonly IDagBuilder<Snowflake.SnowConvert.InfPc.AST.IInfPcPipelineContainer, Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement> dagBuilder;

    /// <summary>
    /// The DAG projection service used to project nodes to Transformation objects.
    /// </summary>
    private readonly IDagProjectorService<Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement, Transformation, InformaticaProjectionContext> dagProjectorService;

    /// <summary>
    /// The translator service for converting intermediate representations to DBT.
    /// </summary>
    private readonly IEtlIrToDbtTranslator translator;

    /// <summary>
    /// The EWI service used to generate EWI comments.
    /// </summary>
    private readonly IEtlEwiService ewiService;

    /// <summary>
    /// Registry for dedicated mapplet issues.
    /// </summary>
    private readonly IMappletIssueRegistry mappletIssueRegistry;

    /// <summary>
    /// The logger used for logging information during mapplet conversion.
    /// </summary>
    private readonly ILogger logger;

    /// <summary>
    /// The service for migration paths.
    /// </summary>
    private readonly IMigrationDataService migrationDataService;

    /// <summary>
    /// The file system service passed to the DBT generation context.
    /// </summary>
    private readonly IFileSystemService fileSystemService;

    /// <summary>
    /// Manages UDF definitions (module, function, return type and parameter types) used for injection into converted SQL.
    /// </summary>
    private readonly UdfManager udfManager;

    /// <summary>
    /// The Jinja parameter for inbound sources.
    /// </summary>
    private const string InboundSourcesParam = "inbound_sources = {}";

    /// <summary>
    /// Gets the SQL emitter for generating SQL text.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Initializes a new instance of the <see cref="InfPcMappletConverter"/> class.
    /// </summary>
    /// <param name="dagBuilder">The DAG builder service.</param>
    /// <param name="dagProjectorService">The DAG projection service.</param>
    /// <param name="translator">The IR to DBT translator service.</param>
    /// <param name="migrationDataService">The migration path service.</param>
    /// <param name="ewiService">The EWI service.</param>
    /// <param name="fileSystemService">The file system service passed to the DBT generation context.</param>
    /// <param name="mappletIssueRegistry">The dedicated mapplet issue registry.</param>
    /// <param name="logger">The logger used for logging information during mapplet conversion.</param>
    /// <param name="udfManager">The UDF manager providing UDF definitions for SQL injection.</param>
    [ImportingConstructor]
    public InfPcMappletConverter(
        IDagBuilder<Snowflake.SnowConvert.InfPc.AST.IInfPcPipelineContainer, Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement> dagBuilder,
        IDagProjectorService<Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement, Transformation, InformaticaProjectionContext> dagProjectorService,
        IEtlIrToDbtTranslator translator,
        IMigrationDataService migrationDataService,
        IEtlEwiService ewiService,
        IFileSystemService fileSystemService,
        IMappletIssueRegistry mappletIssueRegistry,
        ILogger logger,
        UdfManager udfManager)
    {
        this.dagBuilder = dagBuilder;
        this.dagProjectorService = dagProjectorService;
        this.translator = translator;
        this.ewiService = ewiService;
        this.mappletIssueRegistry = mappletIssueRegistry;
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.fileSystemService = fileSystemService;
        // Only udfManager is null-checked here. The other dependencies are stored as given.
        this.udfManager = udfManager ?? throw new ArgumentNullException(nameof(udfManager));
    }

    /// <summary>
    /// Converts a collection of Informatica Power Center Mapplets to DBT macros.
    /// </summary>
    /// <param name="mapplets">The Mapplets to convert.</param>
    /// <param name="context">The conversion context containing migration parameters and state.</param>
    /// <returns>A collection of DBT macros representing the converted Mapplets.</returns>
    public IEnumerable<IDbtArtifact> ConvertMapplets(
        IEnumerable<InfPcMapplet> mapplets,
        InfPcMappletConversionContext context)
    {
        var dbtMacros = new List<IDbtArtifact>();

        foreach (var mapplet in mapplets)
        {
            var mappletConversion = ProcessMapplet(mapplet, context);
            dbtMacros.AddRange(mappletConversion);
        }

        return dbtMacros;
    }


    /// <summary>
    /// Processes a single Mapplet to generate its DBT macro.
    /// </summary>
    /// <param name="mapplet">The Mapplet to process.</param>
    /// <param name="context">The conversion context.</param>
    /// <returns>A collection of DBT macros generated from the Mapplet.</returns>
    private IEnumerable<IDbtArtifact> ProcessMapplet(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context)
    {
        // If the name has no string value, the fallback name is used both in log messages and in
        // the macro name.
        var mappletName = mapplet.Name.Value.AsString() ?? "UnknownMapplet";

        try
        {
            logger.LogInformation("Starting conversion of mapplet: {MappletName}", mappletName);

            // Unsupported patterns skip DAG building entirely and yield a macro that holds the
            // serialized source as comments.
            if (mapplet.IsUnsupportedPattern())
            {
                return ProcessUnsupportedMapplet(mapplet, mappletName);
            }
            // If linearization fails, the original, unlinearized mapplet is used and conversion
            // continues. Only a later failure produces a stub.
            var mappletToProcess = LinearizeMapplet(mapplet, mappletName, context);

            var dag = BuildAndValidateDag(mappletToProcess, mappletName);
            var assessmentBuilder = context.EtlAssessmentBuilderForFile.CreateBuilderForPipelineElement(
                "Mapplet",
                mappletName);
            var projectionContext = CreateProjectionContext(
                mappletToProcess,
                mappletName,
                dag,
                assessmentBuilder,
                context);

            var (transformationDag, allTranslationResults) = ProjectAndTranslate(
                mappletToProcess,
                mappletName,
                dag,
                projectionContext,
                assessmentBuilder,
                context);

            var macros = BuildMacroArtifacts(
                mappletToProcess,
                mappletName,
                allTranslationResults,
                transformationDag,
                assessmentBuilder,
                context);

            logger.LogInformation(
                "Completed conversion of mapplet: {MappletName} - generated {MacroCount} macro(s) and {SourceCount} source(s)",
                mappletName,
                macros.OfType<DbtMacro>().Count(),
                macros.OfType<DbtSourceEntry>().Count());

            return macros;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to convert mapplet {MappletName}: {ErrorMessage}", mappletName, ex.Message);

            var formattedFolderName = InfPcNameUtilities.GetFormattedFullNameForDdl(InfPcExtensionUtils.GetName(context.Folder.Name));
            ewiService.RegisterPipelineContainerNotConverted(mappletName, formattedFolderName, context.SourceFileName);
            mappletIssueRegistry.RegisterMappletIssues(
                InfPcExtensionUtils.GetName(context.Folder.Name),
                mappletName,
                IssueName.MappletNeedsManualCheck,
                new object[] { mappletName, 0, context.SourceFileName },
                null);

            var stubBody = GenerateStubMacroBody(mappletName, context.SourceFileName);

            return new[] { CreateMappletMacro(mapplet, mappletName, stubBody) };
        }
    }

    /// <summary>
    /// Linearizes a mapplet that contains nested instances.
    /// </summary>
    /// <param name="mapplet">The original mapplet.</param>
    /// <param name="mappletName">The name of the mapplet for logging.</param>
    /// <param name="context">The conversion context.</param>
    /// <returns>The linearized mapplet.</returns>
    private InfPcMapplet LinearizeMapplet(
        InfPcMapplet mapplet,
        string mappletName,
        InfPcMappletConversionContext context)
    {
        try
        {
            var linearizator = new InfPcMappletLinearizator(
                mapplet,
                context.Folder,
                dagBuilder,
                [.. context.SharedFolders],
                logger);

            var linearizationResult = linearizator.Linearize();
            return linearizationResult.LinearizedContainer;
        }
        catch (Exception linearizeEx)
        {
            logger.LogError(linearizeEx, "Failed to linearize mapplet {MappletName}. Continuing with original mapplet.", mappletName);
            return mapplet;
        }
    }

    /// <summary>
    /// Builds the DAG for the mapplet and validates that it contains no cycles.
    /// </summary>
    /// <param name="mapplet">The mapplet to convert.</param>
    /// <param name="mappletName">The name of the mapplet for error messages.</param>
    /// <returns>The built and validated DAG.</returns>
    private DagPipeline<Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement> BuildAndValidateDag(
        InfPcMapplet mapplet,
        string mappletName)
    {
        var dag = dagBuilder.BuildDag(mapplet);

        // Cycles are checked before projection because a cyclic graph has no topological order.
        // The exception is caught in ProcessMapplet, which turns it into a stub macro.
        if (!dagBuilder.GetExecutionOrderResult(mapplet).IsAcyclic)
        {
            throw new Exception($"Mapplet {mappletName} contains cycles and cannot be processed");
        }

        return dag;
    }

    /// <summary>
    /// Creates the projection context for DAG node transformation.
    /// </summary>
    /// <param name="mapplet">The (possibly linearized) mapplet.</param>
    /// <param name="mappletName">The name of the mapplet.</param>
    /// <param name="dag">The built DAG.</param>
    /// <param name="assessmentBuilder">The assessment builder.</param>
    /// <param name="context">The conversion context.</param>
    /// <returns>The projection context.</returns>
    private InformaticaProjectionContext CreateProjectionContext(
        InfPcMapplet mapplet,
        string mappletName,
        DagPipeline<Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement> dag,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        InfPcMappletConversionContext context)
    {
        return new InformaticaProjectionContext(
            context.SourceFileName,
            ewiService,
            context.SharedFolders,
            assessmentBuilder,
            context.Folder,
            mapplet,
            dag)
        {
            AllDefinitions = context.AllDefinitions,
        };
    }

    /// <summary>
    /// Projects the DAG to Transformations and translates each Transformation to DBT SQL.
    /// </summary>
    /// <param name="mapplet">The (possibly linearized) mapplet.</param>
    /// <param name="mappletName">The name of the mapplet.</param>
    /// <param name="dag">The built DAG.</param>
    /// <param name="projectionContext">The projection context.</param>
    /// <param name="assessmentBuilder">The assessment builder.</param>
    /// <param name="context">The conversion context.</param>
    /// <returns>The projected DAG and the list of all translation results.</returns>
    private (DagPipeline<Transformation> transformationDag, List<ITranslationResult> allTranslationResults) ProjectAndTranslate(
        InfPcMapplet mapplet,
        string mappletName,
        DagPipeline<Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement> dag,
        InformaticaProjectionContext projectionContext,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        InfPcMappletConversionContext context)
    {
        var transformationDag = dagProjectorService.ProjectDag(dag, projectionContext);
        // Transformations are translated in topological order, so each one is handled after the
        // transformations it depends on. The order comes from the projected DAG, not from the
        // instance DAG.
        var transformationExecutionOrder = DagUtils.ApplyKahnAlgorithm(transformationDag);

        var projectContext = new DbtProjectGenerationContext(ewiService, logger, udfManager, new EtlUdfProcessorContext(udfManager));

        var allTranslationResults = new List<ITranslationResult>();

        // The lookup prefixes are computed once from all DAG nodes and shared by every
        // per-transformation generation context.
        var lookupPackagePrefixes = InfPcAstUtilities.BuildLookupPackagePrefixes(transformationDag.Nodes);

        foreach (var transformation in transformationExecutionOrder.TopologicalOrder)
        {
            var generationContext = new InformaticaSpecificDbtGenerationContext(
                mappletName,
                transformation.Id,
                transformationDag,
                projectContext,
                assessmentBuilder,
                new MigrationPathInfo(
                    migrationDataService.EtlInputPath,
                    migrationDataService.OutputPath,
                    context.SourceFileName),
                fileSystemService,
                null)
            {
                IsGeneratingMacro = true,
                AllDefinitions = context.AllDefinitions,
                PackagePrefix = InfPcNameUtilities.GetFormattedFullNameForDdl(InfPcExtensionUtils.GetName(context.Folder.Name)),
                LookupPackagePrefixes = lookupPackagePrefixes,
            };

            logger.LogDebug("Translating transformation: {TransformationName}", transformation.Name);
            var transformationResult = translator.Translate(transformation, generationContext);
            allTranslationResults.AddRange(transformationResult);
        }

        return (transformationDag, allTranslationResults);
    }

    /// <summary>
    /// Builds the macro body from the translated transformations, registers mapplet-level issues,
    /// and creates the final set of macro and source artifacts.
    /// </summary>
    /// <param name="mapplet">The (possibly linearized) mapplet.</param>
    /// <param name="mappletName">The name of the mapplet.</param>
    /// <param name="allTranslationResults">All translation results from translating each transformation.</param>
    /// <param name="transformationDag">The projected transformation DAG.</param>
    /// <param name="assessmentBuilder">The assessment builder.</param>
    /// <param name="context">The conversion context.</param>
    /// <returns>The generated macro artifacts (macros and source entries).</returns>
    private List<IDbtArtifact> BuildMacroArtifacts(
        InfPcMapplet mapplet,
        string mappletName,
        List<ITranslationResult> allTranslationResults,
        DagPipeline<Transformation> transformationDag,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        InfPcMappletConversionContext context)
    {
        var sqlQueries = allTranslationResults.OfType<ISqlQueryForDbt>().ToList();
        var sources = allTranslationResults.OfType<DbtSourceEntry>().ToList();

        // Placeholder names are only unique within one transformation's query, so they are
        // renumbered across the whole mapplet before the CTEs are combined. Without this, two
        // queries that both use the same placeholder would collide in the single macro body and
        // resolve to the wrong Jinja value.
        UniquifyPlaceholdersAcrossQueries(sqlQueries);

        var macros = allTranslationResults.OfType<DbtMacro>().ToList();

        var dbtArtifacts = new List<IDbtArtifact>();
        dbtArtifacts.AddRange(sources);
        dbtArtifacts.AddRange(macros);

        // The translated queries are combined into one CTE-based body using the projected DAG.
        // Source and macro artifacts from the translation are emitted separately, ahead of the
        // mapplet macro.
        var macroBodyAst = MappletCteBuilder.BuildPassiveMappletMacroBodyAst(
            sqlQueries,
            transformationDag,
            mapplet);

        // The variables warning is attached to the AST before formatting, so it is rendered into
        // the body. FormatMacroBody passes no formatter of its own for that reason.
        macroBodyAst = AddMappletVariablesEwiToAst(macroBodyAst, assessmentBuilder, mappletName, mapplet);

        RegisterMappletIssues(assessmentBuilder, mappletName, context);

        var macroBody = FormatMacroBody(macroBodyAst);
        // The Jinja substitution runs on the formatted text, after the AST is rendered. It uses
        // the renamed placeholder maps, because UniquifyPlaceholdersAcrossQueries replaced the
        // entries in sqlQueries. Running it before renumbering would map only the old, colliding
        // names.
        foreach (var placeholderQuery in sqlQueries.OfType<IVariablePlaceholderQuery>())
        {
            macroBody = SqlPlaceholderUtils.ApplyPlaceholderJinjaMap(macroBody, placeholderQuery.VariablePlaceholderReplacements);
        }

        dbtArtifacts.Add(CreateMappletMacro(mapplet, mappletName, macroBody));

        return dbtArtifacts;
    }

    /// <summary>
    /// Rewrites the internal per-transformation placeholder identifiers to unique, file-scoped
    /// identifiers across all query transformations within a single mapplet/xform pipeline.
    /// </summary>
    private static void UniquifyPlaceholdersAcrossQueries(List<ISqlQueryForDbt> sqlQueries)
    {
        var placeholderCounter = 0;
        for (var i = 0; i < sqlQueries.Count; i++)
        {
            if (sqlQueries[i] is not IVariablePlaceholderQuery placeholderQuery)
            {
                continue;
            }

            var replacements = placeholderQuery.VariablePlaceholderReplacements;
            if (replacements == null || replacements.Count == 0)
            {
                continue;
            }

            // Both maps ignore case, so an identifier that differs from its mapping key only by
            // case is still renamed. The same holds for literal matches found by the
            // case-insensitive regex.
            var rename = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var unifiedReplacements = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (oldName, value) in replacements)
            {
                // The counter is shared across all queries, so names never repeat within one
                // mapplet. For example, a first query with two placeholders gets SCPLACEHOLDER0VAR
                // and SCPLACEHOLDER1VAR, and the next query starts at SCPLACEHOLDER2VAR.
                var newName = $"SCPLACEHOLDER{placeholderCounter++}VAR";
                rename[oldName] = newName;
                unifiedReplacements[newName] = value;
            }

            sqlQueries[i] = placeholderQuery.WithPlaceholders(
                RenamePlaceholderIdentifiers(placeholderQuery.SqlQueryAst, rename),
                unifiedReplacements);
        }
    }

    /// <summary>
    /// Returns a copy of the given AST with placeholder identifier references renamed according to the provided mapping.
    /// </summary>
    private static ICompound RenamePlaceholderIdentifiers(ICompound ast, IReadOnlyDictionary<string, string> rename)
    {
        var replaceSearcher = new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlIdent, SqlIdent>(ident =>
                {
                    var renamed = rename.GetValueOrDefault(ident.Text, ident.Text);
                    // The original node is returned when nothing changed, so untouched parts of
                    // the tree are not rebuilt.
                    return renamed != ident.Text ? Sql.Ident(renamed) : ident;
                }) |
                RSpec<ReplaceState>.New<SqlLiteral, SqlLiteral>(literal =>
                {
                    // Placeholders can also sit inside string literals, not only as bare
                    // identifiers. The literal text is rewritten in place with the same mapping,
                    // and its literal kind is kept.
                    var renamed = SqlPlaceholderUtils.PlaceholderIgnoreCaseRegex.Replace(
                        literal.Text,
                        match => rename.GetValueOrDefault(match.Value, match.Value));
                    return renamed != literal.Text ? Sql.Literal(renamed, literal.Kind) : literal;
                }),
        };

        IAst result = ast;
        // Postorder visits children before their parents, so nested identifiers and literals are
        // rewritten before the enclosing nodes are handled.
        replaceSearcher.Execute(ref result, Traversal.Postorder);
        return (ICompound)result;
    }

    /// <summary>
    /// Creates a DBT macro artifact for the mapplet with the appropriate parameters.
    /// </summary>
    /// <param name="mapplet">The mapplet used to decide whether the macro takes inbound sources.</param>
    /// <param name="mappletName">The logical name of the mapplet.</param>
    /// <param name="body">The rendered SQL body.</param>
    private DbtMacro CreateMappletMacro(InfPcMapplet mapplet, string mappletName, string body)
    {
        var macroName = $"shared_models__{mappletName}";
        // The inbound_sources parameter is declared only when the mapplet has input
        // transformations. Otherwise the macro takes no parameters.
        var parameters = mapplet.HasInputTransformations()
            ? new[] { InboundSourcesParam }
            : Array.Empty<string>();
        return new DbtMacro(
            macroName,
            parameters,
            body)
        {
            Subfolder = "shared_models",
        };
    }

    private void RegisterMappletIssues(
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        string mappletName,
        InfPcMappletConversionContext context)
    {
        mappletIssueRegistry.RegisterMappletIssues(
            InfPcExtensionUtils.GetName(context.Folder.Name),
            mappletName,
            assessmentBuilder);
    }

    private SqlWithCte AddMappletVariablesEwiToAst(
        SqlWithCte macroBodyAst,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        string mappletName,
        InfPcMapplet mappletToProcess)
    {
        // A single unsupported variable is enough to attach the warning once, for the whole macro
        // body.
        if (mappletToProcess.MappingVariables.Any(variable => !InfPcMappletVariableEligibility.IsSupported(variable)))
        {
            return SqlUtils.AddIssueToElement(macroBodyAst,
                IssueName.NoMappletReusableVariableSupport,
                this.ewiService,
                assessmentBuilder,
                mappletName);
        }
        return macroBodyAst;
    }

    /// <summary>
    /// Formats the SQL body for DBT macro rendering.
    /// </summary>
    /// <param name="macroBodyAst">The CTE-based SQL AST for the macro body.</param>
    /// <returns>The formatted SQL string.</returns>
    private string FormatMacroBody(SqlWithCte macroBodyAst)
    {
        // Pass null as the formatter since the SQL AST already contains EWI comments from AddIssueToElement
        return Snowflake.SnowConvert.EtlToDbt.Dbt.DbtSqlFormatter.FormatSqlQuery(macroBodyAst, null);
    }


    /// <summary>
    /// Processes a mapplet that contains unsupported patterns by creating a comment with the serialized content.
    /// </summary>
    /// <param name="mapplet">The mapplet to process.</param>
    /// <param name="mappletName">The name of the mapplet.</param>
    /// <returns>A collection of DBT macros with commented content.</returns>
    private IEnumerable<IDbtArtifact> ProcessUnsupportedMapplet(InfPcMapplet mapplet, string mappletName)
    {
        logger.LogError("Mapplet {MappletName} contains unsupported patterns and cannot be converted", mappletName);

        // Serialize the mapplet to XML for inclusion in the comment
        var serializedContent = EtlCompoundXmlSerializer.Serialize(mapplet);

        // Create a macro with commented content
        var commentedBody = GenerateCommentedMacroBody(serializedContent);
        return new[] { CreateMappletMacro(mapplet, mappletName, commentedBody) };
    }

    /// <summary>
    /// Generates a stub macro body for a mapplet that could not be converted.
    /// Includes an EWI warning comment in a breaking macro body.
    /// </summary>
    /// <param name="mappletName">The logical name of the mapplet.</param>
    /// <param name="sourceFileName">The source file name for the EWI comment.</param>
    private string GenerateStubMacroBody(string mappletName, string sourceFileName)
    {
        var ewiComment = ewiService.EwiFormatter.CreateEwiComment(IssueName.MappletNeedsManualCheck, mappletName, 0, sourceFileName);
        var formattedComment = FormatBreakingEwiBody(ewiComment);
        return formattedComment;
    }

    /// <summary>
    /// Formats an EWI comment into a breaking macro body that survives SQL formatting.
    /// </summary>
    private string FormatBreakingEwiBody(string ewiComment)
    {
        // The surrounding !!! markers make the body invalid SQL on purpose, so the placeholder
        // cannot run silently. The warning stays inside a block comment so that it survives SQL
        // formatting.
        return $"!!!RESOLVE EWI!!! /*{ewiComment}*/!!!";
    }

    /// <summary>
    /// Generates a macro body that contains the serialized XML content as comments.
    /// </summary>
    /// <param name="xmlContent">The XML content to include as comments.</param>
    /// <returns>A macro body with the serialized content as comments.</returns>
    private string GenerateCommentedMacroBody(string xmlContent)
    {
        var ewiComment = ewiService.EwiFormatter.CreateEwiComment(IssueName.PipelineNotConvertedIntoDbt);
        var commentedLines = new List<string>
        {
                FormatBreakingEwiBody(ewiComment),
        };

        // Add the XML content as SQL comments
        var xmlLines = xmlContent.Split(["\r\n", "\r", "\n"], StringSplitOptions.None);
        var commentedXmlLines = xmlLines.Select(line => $"-- {line}");
        commentedLines.AddRange(commentedXmlLines);

        return string.Join(Environment.NewLine, commentedLines);
    }

}
