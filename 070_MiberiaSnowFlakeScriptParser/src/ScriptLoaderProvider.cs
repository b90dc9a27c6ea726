/*
 * Registers, as a MEF-exported loader provider for the Snowflake flavor, handling only .sql files.
 * Each loader request gets a new ScriptParser built with the optionally imported error-message
 * customizer.
 */
namespace Miberia.SnowFlake.Script.Parser
{
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Store;

	[Export(typeof(LoaderProvider))]
	public class ScriptLoaderProvider : LoaderProvider
	{
		/// <summary>
		/// With AllowDefault the field stays null when nothing is exported, and ScriptParser then
		/// falls back to its base error messages.
		/// </summary>
		[Import(AllowDefault = true)]
		private Miberia.AnsiSql.Parser.ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
		
		protected override string Flavor => "Snowflake";

		protected override IEnumerable<string> SupportedExtensions
		{
			get { yield return ".sql"; }
		}

		protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, global::Miberia.Common.IO.FileSystem fileSystem)
		{
			return new ScriptParser(parsingErrorMessageCustomizer);
		}
	}
}
