/*
 * Registers, through MEF, a loader provider for the "Druid" flavor that claims .sql and .json
 * items and picks a loader for each item by its extension. Both loaders get the customizer, which
 * may be null because the import allows a default.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Cal.Script.Parser;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;

namespace Miberia.Druid.Script.Parser
{
	[Export(typeof(LoaderProvider))]
	public class DrsLoaderProvider : LoaderProvider
	{
		private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

		[ImportingConstructor]
		public DrsLoaderProvider(
				[Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
		{
			this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
		}

		protected override string Flavor => "Druid";

		protected override IEnumerable<string> SupportedExtensions
		{
			get
			{
				yield return ".sql";
				yield return ".json";
			}
		}

		protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
		{
			// The comparison ignores case, so "q.JSON" also goes to the JSON loader; every other
			// extension, ".sql" included, falls through to DrsParser.
			if (string.Equals(Path.GetExtension(itemName), ".json", System.StringComparison.OrdinalIgnoreCase))
				return new DruidJsonLoader(parsingErrorMessageCustomizer);

			return new DrsParser(parsingErrorMessageCustomizer);
		}
	}
}
