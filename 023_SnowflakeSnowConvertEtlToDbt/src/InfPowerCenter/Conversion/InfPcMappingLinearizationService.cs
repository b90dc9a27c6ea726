/*
 * Runs the linearizer on one PowerCenter mapping and turns any failure into a reported issue
 * instead of an exception. Linearize builds an InfPcMappingLinearizator from the mapping, folder,
 * shared folders and the injected DAG builder, then keeps its linearized container, DAG and carry
 * columns. When the injected flag is set and a DAG was produced, it also writes Graphviz
 * renderings. If linearization throws, a fatal pre-process issue is registered against the report
 * file for the current file, the error is logged, and the returned result carries a null mapping.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;
using Snowflake.SnowConvert.EtlToDbt.Services.Graphviz;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

[Export(typeof(IInfPcMappingLinearizationService))]
public class InfPcMappingLinearizationService : IInfPcMappingLinearizationService
{
	private readonly IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement> dagBuilder;
	private readonly IEtlEwiService ewiService;
	private readonly IInfPcArtifactPackager artifactPackager;
	private readonly ILogger logger;
	/// <summary>
	/// Injected under the MEF contract name "SaveEtlDotDag"; when true, Linearize writes Graphviz
	/// files for each linearized DAG.
	/// </summary>
	private readonly bool saveEtlDotDag;

	[ImportingConstructor]
	public InfPcMappingLinearizationService(
		IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement> dagBuilder,
		IEtlEwiService ewiService,
		IInfPcArtifactPackager artifactPackager,
		ILogger logger,
		[Import("SaveEtlDotDag")] bool saveEtlDotDag)
	{
		this.dagBuilder = dagBuilder;
		this.ewiService = ewiService;
		this.artifactPackager = artifactPackager;
		this.logger = logger;
		this.saveEtlDotDag = saveEtlDotDag;
	}

	/// <inheritdoc/>
	public InfPcMappingLinearizationResult Linearize(
		string outputDir,
		InfPcMapping mapping,
		InfPcFolder folder,
		InformaticaSharedFolderContents[] sharedFolders,
		string currentFileName)
	{
		// Declared before the try so that the finally block and the final return can read whatever
		// the try reached.
		InfPcMapping? mappingToProcess = null;
		DagPipeline<InfPcInstanceElement>? dag = null;
		IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? carryColumns = null;

		try
		{
			var linearizator = new InfPcMappingLinearizator(
				mapping,
				folder,
				dagBuilder,
				sharedFolders,
				logger);

			var result = linearizator.Linearize();
			mappingToProcess = result.LinearizedContainer;
			dag = result.Dag;
			carryColumns = result.CarryColumns;
		}
		catch (System.Exception ex)
		{
			ewiService.RegisterPipelinePreProcessError(
				mapping.Name.GetName(),
				folder.Name.GetName(),
				artifactPackager.ReportFileNameFor(currentFileName),
				IssueName.SsisMappingFatalError);

			logger.LogError(ex, "Failed to linearize mapping {MappingName} in folder {FolderName}",
				mapping.Name.GetName(),
				folder.Name.GetName());

			// A null MappingToProcess is how the caller learns that this mapping failed; no
			// exception escapes Linearize.
			mappingToProcess = null;
		}
		finally
		{
			// dag is assigned only after linearizator.Linearize returns, so a failed linearization
			// writes no visualization.
			if (saveEtlDotDag && dag != null)
			{
				// Falls back to the input mapping when the linearizer produced no container, so a
				// name is still available for the output files.
				TrySaveDagVisualizations(dag, mappingToProcess ?? mapping, outputDir);
			}
		}

		return new InfPcMappingLinearizationResult
		{
			MappingToProcess = mappingToProcess,
			CarryColumns = carryColumns
		};
	}

	/// <summary>
	/// Writes the linearized DAG on its own and next to a DAG rebuilt from the given mapping, under
	/// outputDir/graphviz by default. Any error is logged and swallowed, so visualization cannot
	/// fail the conversion.
	/// </summary>
	private void TrySaveDagVisualizations(DagPipeline<InfPcInstanceElement> dag, InfPcMapping mappingToProcess, string outputDir, string folderName = "graphviz")
	{
		try
		{
			string graphvizDirectory = Path.Combine(outputDir, folderName);
			// Rebuilding from the mapping supplies the second graph for the side-by-side
			// comparison.
			DagPipeline<InfPcInstanceElement> prettyDag = dagBuilder.BuildDag(mappingToProcess);
			GraphvizHelper.SaveDagVisualization(dag, graphvizDirectory, mappingToProcess.Name.GetName(), null);
			GraphvizHelper.SaveDagComparison(dag, prettyDag, graphvizDirectory, mappingToProcess.Name.GetName());
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "Failed to save DAG visualizations for mapping: {MappingName}", mappingToProcess.Name.GetName());
		}
	}
}
