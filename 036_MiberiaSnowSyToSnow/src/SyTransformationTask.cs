/*
 * Runs the Sybase-to-Snowflake translation. It applies the rules exported under the "Sy->Snow"
 * contract and gives each source a new SyToSnowContext.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(ISnowConvertTask))]
    public class SyTransformationTask : SourceTransformer<SyToSnowContext>
    {
        [ImportingConstructor]
        public SyTransformationTask(
            TransformationVisitors transformationVisitors,
            [Import("Sybase")]
            ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider
        )
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        { }

        protected override string Contract => "Sy->Snow";

        /// <summary>
        /// The source and builder are not read. Each call builds a fresh context from the inherited
        /// warning calculator and location service, and passes null as the exception handler.
        /// </summary>
        protected override SyToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
        {
            return new SyToSnowContext(
                base.EwiCalculator,
                base.LocationService,
                null
            );
        }
    }
}
