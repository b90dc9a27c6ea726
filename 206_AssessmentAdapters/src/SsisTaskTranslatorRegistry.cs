/*
 * Specializes the task translator registry so that each translation gets a fresh control-flow
 * context. That context is built from values captured at construction: the pipeline assessment
 * builder, the DAG pipeline, the default scope name and the project variable set. An unsupported
 * task is rendered as a not-converted statement, wrapped in container boundary comments, and then
 * turned into a create-task statement. TranslateUnsupportedTask runs that same path without
 * needing an outer conversion context.
 */
using App.Resources;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace AssessmentAdapters;

internal sealed class SsisTaskTranslatorRegistry : OrchestratorTaskTranslatorRegistry
{
	private readonly IEtlAssessmentBuilderForPipelineContainer _assessmentEntries;
	private readonly DagPipeline<IOrchestratorTask> _pipeline;
	private readonly string _defaultScopeName;
	private readonly HashSet<string> _projectVariablesSet;
	private readonly string? _platformId;

	internal SsisTaskTranslatorRegistry(
		IEnumerable<IOrchestratorTaskTranslator> taskMigrators,
		Microsoft.Extensions.Logging.ILogger logger,
		IEwiFormatter formatter,
		ISfCreateTaskEmitter taskEmitter,
		ISfCreateProcedureEmitter taskProcedureEmitter,
		IEtlAssessmentBuilderForPipelineContainer assessmentEntries,
		DagPipeline<IOrchestratorTask> pipeline,
		string defaultScopeName,
		HashSet<string> projectVariablesSet,
		string? platformId = null)
		: base(taskMigrators, logger, formatter, taskEmitter, taskProcedureEmitter)
	{
		_assessmentEntries = assessmentEntries;
		_pipeline = pipeline;
		_defaultScopeName = defaultScopeName;
		_projectVariablesSet = projectVariablesSet;
		_platformId = platformId;
	}

	/// <summary>
	/// Returns TaskTypeNotSupported when PlatformResolver rejects the stored platform id. Returns
	/// NotYetSupportedTask when the platform is recognized.
	/// </summary>
	protected override IssueName NotSupportedIssueName => !PlatformResolver.IsSupportedPlatform(_platformId)
		? IssueName.TaskTypeNotSupported
		: IssueName.NotYetSupportedTask;

	/// <summary>
	/// Both arguments are ignored, so the context depends only on the registry's own fields.
	/// </summary>
	protected override IOrchestratorTaskTranslationContext CreateContext(IOrchestrationConversionContext context,
		OrchestratorTraversalDetailsProvider orchestratorTraversalDetailsProvider)
	{
		return GetSsisControlFlowContext();
	}

	protected override ISqlStatement GetTranslatedUnsupportedTask(IOrchestratorTask task,
		IOrchestratorTaskTranslationContext context)
	{
		// The helper receives a one-element list. Single throws unless exactly one statement comes
		// back.
		var unsupportedTaskStatements = TaskBoundaryCommentHelper.AddContainerBoundaryComments(
			[GetNotConvertedTaskStatement(task, context)],
			task.FullName);
		return GetUnsupportedCreateTask(task, context, unsupportedTaskStatements.Single());
	}

	internal ISqlStatement TranslateUnsupportedTask(IOrchestratorTask task)
	{
		return GetTranslatedUnsupportedTask(task, GetSsisControlFlowContext());
	}

	private IOrchestratorTaskTranslationContext GetSsisControlFlowContext()
	{
		// The context name is the scope with a "cf_" prefix, so scope "Load" gives "cf_Load". The
		// compound and variable lists start empty on every call, so nothing carries over between
		// translations. The project variable set is passed as the same instance each time.
		return new SsisControlFlowTaskTranslationContext(
			"cf_" + _defaultScopeName,
			_assessmentEntries,
			new List<ICompound>(),
			_pipeline,
			_defaultScopeName,
			new List<EtlVariableDefinition>(),
			_projectVariablesSet);
	}
}
