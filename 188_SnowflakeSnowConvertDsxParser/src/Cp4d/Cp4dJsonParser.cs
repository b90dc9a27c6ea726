using System.Text.Json;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.Dsx.Parser.Cp4d
{
    /// <summary>
    /// Loads a CP4D flow <c>.json</c> document and translates it into a DSX source. A document
    /// that cannot be parsed is logged and yields a source with an empty unit.
    /// </summary>
    public class Cp4dJsonParser : IRepoLoader
    {
        private readonly ILogger? logger;

        public Cp4dJsonParser(ILogger? logger = null)
        {
            this.logger = logger;
        }

        public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

        public bool Load(string itemName, in LoadContext context, out LoaderResult result)
        {
            try
            {
                // Any read, parse or translation failure goes to the catch block below.
                byte[] bytes = System.IO.File.ReadAllBytes(itemName);
                DsxUnit unit = ParseContents(bytes, JobNameOf(itemName));
                result = new LoaderResult(BuildSource(itemName, unit));
                return true;
            }
            catch (Exception exception)
            {
                logger?.LogError(exception, "Could not parse DataStage CP4D flow file '{FileName}'.", itemName);
                // A failed file still gives a successful result that holds an empty unit, so the
                // caller's processing continues after the error has been logged.
                result = new LoaderResult(BuildSource(itemName, DsxEmit.Instance.Unit(null)));
                return true;
            }
        }

        public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
        {
            // Loading is synchronous; the returned task is always already completed.
            Load(itemName, in context, out LoaderResult result);
            return Task.FromResult(result);
        }

        /// <summary>Parses a CP4D flow document from an in-memory string.</summary>
        public DsxSource ParseFromString(string contents, string jobName)
        {
            DsxUnit unit = ParseContents(System.Text.Encoding.UTF8.GetBytes(contents), jobName);
            // The source is named "inline" because no file path exists.
            return BuildSource("inline", unit);
        }

        private static string JobNameOf(string itemName) =>
            System.IO.Path.GetFileNameWithoutExtension(itemName);

        /// <summary>
        /// Parses the UTF-8 document into its JSON tree and hands it to the translator.
        /// </summary>
        private static DsxUnit ParseContents(byte[] utf8Json, string jobName)
        {
            var preamble = System.Text.Encoding.UTF8.Preamble;
            ReadOnlyMemory<byte> json = utf8Json;
            // JsonDocument.Parse rejects a leading BOM, so it is removed from the front of the
            // buffer first.
            if (json.Span.StartsWith(preamble))
            {
                json = json[preamble.Length..];
            }

            // The document is disposed after Translate returns, so the translator must not keep
            // JsonElements that outlive this call.
            using var document = JsonDocument.Parse(json);
            return Cp4dToDsxTranslator.Translate(document, jobName);
        }

        private static DsxSource BuildSource(string itemName, DsxUnit unit) =>
            new DsxSourceInstance(itemName, System.Text.Encoding.UTF8) { Root = unit }.Create();
    }
}
