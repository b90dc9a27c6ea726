/*
 * Assembles the ordered task pipeline for one conversion run into a single EFTask sequence. The
 * constructor captures run-wide settings, and Build combines them with per-call flags to decide
 * which tasks go in. The sequence always opens with ConversionBeginTask and closes with
 * ConversionEndTask. Resuming a repository skips dynamic SQL analysis and symbol table filling,
 * ETL tasks need a non-empty ETL path, and transformation tasks run only when neither
 * parse-and-assess nor resync mode is on. GetLineageSourceLanguage supplies the language name
 * passed to every lineage task.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Common;
using Miberia.Snow.ConversionTool.Tasks;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
namespace Miberia.Snow.ConversionTool.Tasks.Builders;

internal sealed class TaskSequenceBuilder
{
    private readonly SourceLanguage sourceLanguage;
    private readonly IExceptionsInventory exceptionsInventory;
    private readonly LoggerAdapter customLogger;
    private readonly bool isDynamicSqlAnalysisEnabled;
    private readonly string etlReplatformPath;
    private readonly string seldavexPath;
    private readonly bool isDbt;

    public TaskSequenceBuilder(
        SourceLanguage sourceLanguage,
        IExceptionsInventory exceptionsInventory,
        LoggerAdapter customLogger,
        bool isDynamicSqlAnalysisEnabled,
        string etlReplatformPath,
        string seldavexPath,
        bool isDbt = false)
    {
        this.sourceLanguage = sourceLanguage;
        this.exceptionsInventory = exceptionsInventory;
        this.customLogger = customLogger;
        this.isDynamicSqlAnalysisEnabled = isDynamicSqlAnalysisEnabled;
        this.etlReplatformPath = etlReplatformPath;
        this.seldavexPath = seldavexPath;
        this.isDbt = isDbt;
    }

    /// <summary>
    /// With the defaults, isParseAndAssessMode is true, so calling Build with only the visitors
    /// yields an assessment-only pipeline. Example: Build(v, false, false, false) with an empty ETL
    /// path and dynamic analysis off gives Begin, both symbol passes, PreProcess, SqlLineage,
    /// PreConversionAssessment, checkpoint, Transformations, both target-symbol passes, Repointing
    /// if a Seldavex path or dbt is set, then End.
    /// </summary>
    public EFTask Build(
        TransformationVisitors transformationVisitors,
        bool isParseAndAssessMode = true,
        bool isResync = false,
        bool resumeRepository = false)
    {
        // Created first but appended only at the very end, so it is always the last task.
        var conversionEndTask = new ConversionEndTask();

        var orderedTasks = new List<EFTask>
        {
            new ConversionBeginTask()
        };

        // Requires both the constructor flag and a fresh, non-resumed run.
        if (isDynamicSqlAnalysisEnabled && !resumeRepository)
        {
            orderedTasks.Add(new DynamicSqlAnalysisTask());
        }


        // When a repository is resumed, neither symbol table pass is added; otherwise the first
        // pass always precedes the second.
        if (!resumeRepository)
        {
            orderedTasks.Add(new SymbolTableFillingTask());
            orderedTasks.Add(new SymbolTableFillingSecondTask());
        }

        orderedTasks.Add(new PreProcessTask());

        // The start and completion messages fix this as step 5 of 8, whatever number of tasks is
        // actually added.
        orderedTasks.Add(new SqlLineage(
            transformationVisitors,
            GetLineageSourceLanguage(),
            exceptionsInventory.GetDataLineageExceptions(),
            $"Step {"5"}/8 - {"Data lineage analysis"}: {"STARTED"}",
            $"Step {"5"}/8 - {"Data lineage analysis"}: {"COMPLETED"}"));

        orderedTasks.Add(new PreConversionAssessmentTask());
        // ETL tasks go after PreConversionAssessmentTask and before the checkpoint, and are
        // skipped on resync even when an ETL path is set.
        if (!isResync && !string.IsNullOrEmpty(etlReplatformPath))
        {
            orderedTasks.Add(new EtlPreprocessTask());
            orderedTasks.Add(new EtlPreConversionAssessmentTask());

            // Unlike SqlLineage, EtlLineage receives empty start and completion messages.
            orderedTasks.Add(new EtlLineage(
                transformationVisitors,
                GetLineageSourceLanguage(),
                exceptionsInventory.GetDataLineageExceptions(),
                "", ""));

            // ETL embedded SQL lineage stamping runs after EtlLineage.
            orderedTasks.Add(new EtlEmbeddedSqlLineageStampingTask(
                transformationVisitors,
                GetLineageSourceLanguage(),
                isParseAndAssessMode));

            // Runs only in parse-and-assess mode.
            if (isParseAndAssessMode)
            {
                orderedTasks.Add(new SsisNonAstLineageEmissionTask());
                orderedTasks.Add(new InfPcNonAstLineageEmissionTask());
            }
        }

        // Runs after SqlLineage and every ETL-based emission pass.
        orderedTasks.Add(new LineageRepositoryCheckpointTask(GetLineageSourceLanguage()));

        // Transformation tasks follow the lineage checkpoint, so they see its results in sequence
        // order.
        if (!isParseAndAssessMode && !isResync)
        {
            orderedTasks.Add(new TransformationsTask());
            orderedTasks.Add(new TargetSymbolPartialFillingTask());
            orderedTasks.Add(new TargetSymbolFullFillingTask());

            // Repointing is added when a Seldavex path is given or the run targets dbt.
            if (!string.IsNullOrEmpty(seldavexPath) || isDbt)
            {
                orderedTasks.Add(new RepointingTask());
            }

            // EtlTransformationTask comes after RepointingTask when both are present.
            if (!string.IsNullOrEmpty(etlReplatformPath))
            {
                orderedTasks.Add(new EtlTransformationTask());
            }
        }
        else
        {
            // When both flags are set, the resync message wins; a null logger skips logging.
            customLogger?.LogInformation(isResync
                ? "Resync mode enabled - Transformation tasks will be skipped"
                : "Parse-and-assess mode enabled - Transformation tasks will be skipped");
        }

        orderedTasks.Add(conversionEndTask);

        // The sequence is given an empty name.
        return EFTask.Sequence(string.Empty, orderedTasks.ToArray()
        );
    }

    /// <summary>
    /// Maps the SourceLanguage enum to the language name expected by SqlLineage.
    /// </summary>
    private string GetLineageSourceLanguage()
    {
        // Transact maps to the literal "Transact", and any other value passes through as its enum
        // member name. A change here affects all four lineage-related tasks built above.
        return sourceLanguage switch
        {
            SourceLanguage.Transact => "Transact",
            _ => sourceLanguage.ToString(),
        };
    }
}
