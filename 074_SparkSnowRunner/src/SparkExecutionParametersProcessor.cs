// Written from its caller (Program.Main): the first commit holds no SparkExecutionParametersProcessor.
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace SparkSnowRunner
{
    /// <summary>
    /// Gives the Spark tasks the "Root" parameter they read (the run's own output folder, above the worker's
    /// Output/Reports/Logs folders) and the embedded SQL's "SqlFlavor" (Spark SQL when none is given: the flavor the
    /// engine's .sql and notebook loaders are registered under) before validation, so they travel back to the controller with the others;
    /// before execution the default processor adds the working repository.
    /// </summary>
    public class SparkExecutionParametersProcessor : IExecutionParametersProcessor
    {
        private readonly DefaultExecutionParametersProcessor defaultProcessor = new();

        public ProductExecutionParameters ProcessBeforeValidation(ProductExecutionParameters productExecutionParameters)
        {
            productExecutionParameters.AdditionalParameters.TryAdd("Root", productExecutionParameters.OutputPath);
            productExecutionParameters.AdditionalParameters.TryAdd("SqlFlavor", nameof(Snowflake.SnowConvert.SparkCommon.Contracts.Enums.SqlFlavor.SparkSql));
            return productExecutionParameters;
        }

        public WorkerExecutionParameters ProcessBeforeExecution(WorkerExecutionParameters workerExecutionParameters) =>
            defaultProcessor.ProcessBeforeExecution(workerExecutionParameters);
    }
}
