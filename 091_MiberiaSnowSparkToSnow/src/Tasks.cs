/*
 * Registers the Spark versions of the pipeline tasks: two semantic analyzers, lineage,
 * pre-conversion assessment, preprocessing and transformation. Each is exported as
 * ISnowConvertTask under the Spark contract. Each receives the Spark-named symbol table, the
 * transformation visitors, the execution handler and the assessment configuration through its
 * importing constructor. Most only forward these to their base class. The assessment and
 * transformation tasks also build the context each source is processed with. The transformation
 * task names the Spark->Snow contract.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.HvToSnow;
using Miberia.Spark.Sql.Ast;
using Miberia.Spark.Loader;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.SparkToSnow
{
    [Export("Spark", typeof(ISnowConvertTask))]
    public class SparkFullSemanticAnalysisTask : FullSemanticAnalyzer<SparkSymbolLoaderContext>
    {
        /// <summary>
        /// The "Spark" import name selects the Spark symbol table export. Every task in this file
        /// imports that same table.
        /// </summary>
        [ImportingConstructor]
        public SparkFullSemanticAnalysisTask(TransformationVisitors transformationVisitors, [Import("Spark")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }

    [Export("Spark", typeof(ISnowConvertTask))]
    public class SparkLineageTask : LineageTask
    {
        [ImportingConstructor]
        public SparkLineageTask(TransformationVisitors transformationVisitors, [Import("Spark")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        { }
    }

    [Export("Spark", typeof(ISnowConvertTask))]
    public class SparkPartialSemanticAnalysisTask : PartialSemanticAnalyzer<SparkSymbolLoaderContext>
    {
        [ImportingConstructor]
        public SparkPartialSemanticAnalysisTask(TransformationVisitors transformationVisitors,
            [Import("Spark")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        { }
    }

    [Export("Spark", typeof(ISnowConvertTask))]
    public class SparkPreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public SparkPreConversionAssessmentTask(TransformationVisitors transformationVisitors, [Import("Spark")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        /// <summary>
        /// Builds one context per source. The resolver comes from the task's symbol table and is
        /// cast to IAnsiSymbolResolver, so that resolver must implement this interface.
        /// </summary>
        protected override PreConversionAssessmentContext CreateContext(Zenletia.Common.AST.AstSource source, ref Zenletia.Common.AST.AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
            => new PreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(), null)
            {
                CurrentFileLocator = source.GetLocatorToken()
            };
    }

    [Export("Spark", typeof(ISnowConvertTask))]
    public class SparkPreprocessTask : SourcePreprocessor<SparkToSnowPreProcessContext>
    {
        [ImportingConstructor]
        public SparkPreprocessTask(TransformationVisitors transformationVisitors, 
            [Import("Spark")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
        { }
    }
    
    [Export("Spark", typeof(ISnowConvertTask))]
    public class SparkTransformationTask : SourceTransformer<SparkToSnowContext>
    {
        [ImportingConstructor]
        public SparkTransformationTask(TransformationVisitors transformationVisitors,
            [Import("Spark")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider, null)
        {
        }

        /// <summary>
        /// Matches the "Spark-&gt;Snow" export name used by the replacers in this project.
        /// </summary>
        protected override string Contract => "Spark->Snow";

        /// <summary>
        /// Creates a fresh context per source from the base task's EWI calculator and location
        /// service. Neither the source nor the builder is passed into the context.
        /// </summary>
        protected override SparkToSnowContext CreateContext(Zenletia.Common.AST.IAstSource source, ref Zenletia.Common.AST.AstSourceBuilder builder)
            => new SparkToSnowContext(EwiCalculator, LocationService, null);
    }
}
