/*
 * Starts a pipe-hosted code processor for Spark or Python conversion. Command-line arguments give
 * the source directory, an async-actions flag and an execution id. Missing paths fall back to
 * StringTable values, and a missing flag means false. The configuration section is loaded from the
 * source directory and wrapped into a processor that handles Spark or Python code. That processor
 * goes, with an execution-parameters processor, to a host whose RunAsync drives the session.
 */
using System.Runtime.InteropServices;
using System.Text;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkSnow.Configuration;
using Snowflake.SnowConvertDesktop.Common.Utils;
using System.Threading.Tasks;
using Resources;
using App.Conversion;
using CodeProcessing;
using CodeProcessorHost;
using Miberia.Snow.Configuration;

namespace SparkSnowRunner
{
    class Program
    {
        static async Task Main(string[] args)
        {
            // The source directory is also where the configuration section is loaded from.
            var sourceDirectory = args.Length != 0 ? args[0] : StringTable.DefaultInputPath();
            // The second argument, when given, must parse as a boolean, or
            // bool.Parse throws before any work starts.
            var asyncActions = args.Length > 1 && bool.Parse(args[1]);
            // A third argument sets the execution id; otherwise DefaultOutputPath supplies it.
            string executionId = args.Length > 2 ? args[2] : StringTable.DefaultOutputPath();
            SparkSnowConfiguration config = ConfigurationLoader.LoadSection<SparkSnowConfiguration>(sourceDirectory, StringTable.DefaultDialect(), StringTable.DefaultProfileName());
            var codeProcessor = new SparkSnowCodeProcessor(config, StringTable.DefaultDialect());
            ICodeProcessor processorContract = new SparkOrPythonCodeProcessor(codeProcessor, new PythonCodeProcessor());
            SparkExecutionParametersProcessor processor = new SparkExecutionParametersProcessor();
            // Await using disposes the host asynchronously once RunAsync completes or throws.
            await using (var console = new CodeProcessorPipeHost(processorContract, asyncActions, processor, executionId))
            {
                await console.RunAsync();
            }
        }
    }
}

namespace Resources
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// Stores the decoded slice in its cache slot and returns it, so later calls to the same
        /// accessor skip decoding.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            return Cache[index] = Encoding.UTF8.GetString(EncodedBytes, offset, length);
        }

        /// <summary>
        /// The four accessors read adjacent slices (offsets 0, 3, 6, 17; lengths 3, 3, 11, 16),
        /// which together cover all 33 bytes.
        /// </summary>
        public static string DefaultInputPath() => Cache[0] ?? Decode(0, 0, 3);

        public static string DefaultOutputPath() => Cache[1] ?? Decode(1, 3, 3);

        public static string DefaultProfileName() => Cache[2] ?? Decode(2, 6, 11);

        public static string DefaultDialect() => Cache[3] ?? Decode(3, 17, 16);

        internal static byte[] EncodedBytes;

        internal static string[] Cache;
        static StringTable()
        {
            Cache = new string[4];
            byte[] array = new byte[33]
            {
                206, 206, 222, 218, 205, 203, 205, 221, 210, 208,
                197, 213, 210, 206, 202, 194, 201, 232, 200, 216,
                204, 212, 239, 211, 221, 196, 243, 222, 216, 193,
                209, 199, 254
            };
            for (int i = 0; i < array.Length; i++)
            {
                // Each byte is XORed in place with its index and 0xAA. The runtime runs this
                // static constructor before any accessor reads EncodedBytes.
                array[i] = (byte)(array[i] ^ i ^ 0xAA);
            }
            EncodedBytes = array;
        }

    }

}
