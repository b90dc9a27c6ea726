/*
 * Runs dynamic SQL analysis on one parsed source. It builds a DynamicSqlAnalysisContext from the
 * source's language and the imported '+' concatenation dialects, then passes the builder and that
 * context to a post-order replacer looked up by contract name. Any exception is logged and
 * returned as false rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Snow.Assessment;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Tasks.DynamicSqlAnalysis;

/// <summary>
/// SnowConvert task that runs analysis-only replacement scenarios (currently
/// Dynamic SQL variable resolution) over the converted output. The visiting
/// step is intentionally not paired with a writer.
/// </summary>
[Export(typeof(ISnowConvertTask))]
public class DynamicSqlAnalyzer : SnowConvertTask
{
	private readonly TransformationVisitors transformationVisitors;
	private readonly IEnumerable<IPlusConcatenationDialect> plusConcatenationDialects;

	[ImportingConstructor]
	public DynamicSqlAnalyzer(
		ITaskExecutionHandler taskExecutionHandler,
		IAssessmentConfigurationProvider configurationProvider,
		TransformationVisitors transformationVisitors,
		[ImportMany] IEnumerable<IPlusConcatenationDialect> plusConcatenationDialects)
		: base(taskExecutionHandler, configurationProvider)
	{
		this.transformationVisitors = transformationVisitors;
		// ImportMany gathers every exported dialect; an empty set makes
		// PlusWithStringLiteralBuildsString false for every language.
		this.plusConcatenationDialects = plusConcatenationDialects;
	}

	public override TaskKind Kind => TaskKind.DynamicSqlAnalysis;

	protected override string ErrorMessage =>
		"Error while performing dynamic SQL analysis on file {0}, Error message: {1}";

	protected override string FriendlyName => "Dynamic SQL Analysis";

	protected override string Number => "2";

	protected override bool SkipIfRootIsNull => true;

	protected override bool Execute(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
	{
		try
		{
			// Enum.Parse throws on a language string that names no SourceLanguage member, and the
			// catch below logs that as a failed file.
			var language = Enum.Parse<SourceLanguage>(source.Language);
			// Setting SourceLanguage also sets the scope handler's UnaryPlusIsIdentity, true only
			// for AzureSynapse and Transact.
			var transformationContext = new DynamicSqlAnalysisContext
			{
				SourceLanguage = language,
				PlusWithStringLiteralBuildsString = PlusConcatenationDialectCatalog.BuildsString(plusConcatenationDialects, language),
				ItemInstance = builder,
			};
			// Post-order visits a node's children before the node itself.
			var replacer = transformationVisitors.GetReplacer<DynamicSqlAnalysisContext>(
				"DynamicSqlAnalysisContract",
				Traversal.PostOrder);
			return replacer.Execute(builder, transformationContext, true);
		}
		catch (Exception exception)
		{
			Logger?.LogErrorAndDebug(exception,
				"Dynamic SQL analysis failed for file {0}: {1}",
				source.GetItemName(),
				exception.Message);
			// Failure is reported to the base task as false, not rethrown.
			return false;
		}
	}
}
