/*
 * Reads a Druid native-query JSON file from disk and builds a script source model from it.
 * Malformed JSON or a conversion failure does not propagate; it yields a placeholder source that
 * carries the reason. Load therefore returns true whenever it returns normally. The async path
 * runs the synchronous load and wraps its result in a completed task.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Cal.Script.Ast;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Miberia.Druid.Script.Parser
{
	public class DruidJsonLoader : IRepoLoader
	{
		private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

		public DruidJsonLoader(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null)
		{
			this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
		}

		public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

		public bool Load(string itemName, in LoadContext context, out LoaderResult result)
		{
			CalsSource source;
			// Only these two exception types are caught, so I/O errors such as a missing or locked
			// file still propagate to the caller.
			try
			{
				using var stream = File.OpenRead(itemName);
				using var document = JsonDocument.Parse(stream);
				source = DruidJsonModelBuilder.BuildSource(itemName, document.RootElement);
			}
			catch (JsonException)
			{
				source = DruidJsonModelBuilder.PlaceholderSource(itemName, "invalid native-query JSON");
			}
			catch (DruidConversionException ex)
			{
				source = DruidJsonModelBuilder.PlaceholderSource(itemName, ex.Message);
			}

			result = new LoaderResult(source);
			return true;
		}

		public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
		{
			// The work runs synchronously on the caller's thread before the task is returned.
			Load(itemName, in context, out var result);
			return Task.FromResult(result);
		}

		bool IRepoLoader.Load(string itemName, in LoadContext context, out LoaderResult result) =>
				Load(itemName, in context, out result);

		Task<LoaderResult> IRepoLoader.LoadAsync(string itemName, in LoadContext context) =>
				LoadAsync(itemName, in context);
	}
}
