/*
 * Registers the Netezza pipeline stages, each exported as a "Netezza" ISnowConvertTask. The stages
 * are full and partial semantic analysis, lineage, pre-conversion assessment, preprocessing and
 * transformation. Every stage is built on the same imported "Netezza" symbol table together with
 * the shared visitors, execution handler and assessment configuration provider. Most stages only
 * forward these to their generic base classes. The assessment and transformation stages also
 * decide how the context for each source is created. The preprocess stage additionally receives
 * the shared concurrent dependency graph map.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Netezza.Loader;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.NzToSnow
{
	[Export("Netezza", typeof(ISnowConvertTask))]
	public class NzFullSemanticAnalysisTask : FullSemanticAnalyzer<NzSymbolLoaderContext>
	{
		[ImportingConstructor]
		public NzFullSemanticAnalysisTask(
			TransformationVisitors transformationVisitors,
			[Import("Netezza")] ISqlSymbolTable symbolTable,
			ITaskExecutionHandler taskExecutionHandler,
			IAssessmentConfigurationProvider configurationProvider)
			: base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
		{
		}
	}

	[Export("Netezza", typeof(ISnowConvertTask))]
	public class NzLineageTask : LineageTask
	{
		[ImportingConstructor]
		public NzLineageTask(
			TransformationVisitors transformationVisitors,
			[Import("Netezza")] ISqlSymbolTable symbolTable,
			ITaskExecutionHandler taskExecutionHandler,
			IAssessmentConfigurationProvider configurationProvider)
			: base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
		{
		}
	}

	[Export("Netezza", typeof(ISnowConvertTask))]
    public class NzPartialSemanticAnalysisTask : PartialSemanticAnalyzer<NzSymbolLoaderContext>
    {
        [ImportingConstructor]
        public NzPartialSemanticAnalysisTask(TransformationVisitors transformationVisitors,
			[Import("Netezza")] ISqlSymbolTable symbolTable,
			ITaskExecutionHandler taskExecutionHandler,
			IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
	[Export("Netezza", typeof(ISnowConvertTask))]
	public class NzPreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
	{
		[ImportingConstructor]
		public NzPreConversionAssessmentTask(
			TransformationVisitors transformationVisitors,
			[Import("Netezza")] ISqlSymbolTable symbolTable,
			ITaskExecutionHandler taskExecutionHandler,
			IAssessmentConfigurationProvider configurationProvider)
			: base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
		{
		}

		/// <summary>
		/// Builds a fresh context for each source from the builder and a new resolver taken from
		/// the symbol table. It also stamps the source's locator token, so the findings can be
		/// traced to their file.
		/// </summary>
		protected override PreConversionAssessmentContext CreateContext(AstSource source,
			ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
		{
			return new PreConversionAssessmentContext(
				builder,
				(IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(),
				null)
			{
				CurrentFileLocator = source.GetLocatorToken(),
			};
		}
	}
	[Export("Netezza", typeof(ISnowConvertTask))]
	public class NzPreprocessTask : SourcePreprocessor<NzToSnowPreProcessContext>
	{
		[ImportingConstructor]
		public NzPreprocessTask(
			TransformationVisitors transformationVisitors,	
			[Import("Netezza")] ISqlSymbolTable symbolTable,
			ITaskExecutionHandler taskExecutionHandler,
			ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
			IAssessmentConfigurationProvider configurationProvider)
			: base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
		{
		}
	}

	[Export("Netezza", typeof(ISnowConvertTask))]
	public class NzTransformationTask : SourceTransformer<NzToSnowContext>
	{
		[ImportingConstructor]
		public NzTransformationTask(
			TransformationVisitors transformationVisitors,
			[Import("Netezza")] ISqlSymbolTable symbolTable,
			ITaskExecutionHandler taskExecutionHandler,
			IAssessmentConfigurationProvider configurationProvider)
			: base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
		{
		}

		/// <summary>
		/// This name matches the export contract that the replacers and the data type mapper in
		/// this project use.
		/// </summary>
		protected override string Contract => "Nz->Snow";

		protected override NzToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
		{
			// The source and builder are not consulted. Each call returns a new context, and that
			// context's constructor starts a fresh AssessmentState, so state is not carried from
			// one source to the next.
			return new NzToSnowContext(EwiCalculator, LocationService, null);
		}
	}
}
