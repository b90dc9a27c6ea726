/*
 * Registers with MEF as a LoaderProvider for the Oracle flavor and the .sql extension. Each
 * CreateLoader call returns a fresh ScriptParser, and all of them share one optionally imported
 * error-message customizer.
 */
namespace Miberia.Ora.Script.Parser
{
	using System.Collections.Generic;
	using Zenletia.Common.Store;
	using Miberia.AnsiSql.Parser;

	[System.ComponentModel.Composition.Export(typeof(LoaderProvider))]
	public class ScriptLoaderProvider : LoaderProvider
	{
		private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

		/// <summary>
		/// Because of AllowDefault, composition succeeds even with no customizer export, leaving
		/// the field null. That null is then passed unchanged to every ScriptParser this provider
		/// creates.
		/// </summary>
		[System.ComponentModel.Composition.ImportingConstructor]
		public ScriptLoaderProvider([System.ComponentModel.Composition.Import(AllowDefault = true)]
			ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
		{
			this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
		}

		protected override string Flavor
		{
			get { return "Oracle"; }
		}

		protected override IEnumerable<string> SupportedExtensions
		{
			get { yield return ".sql"; }
		}

		protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
		{
			return new ScriptParser(this.parsingErrorMessageCustomizer, false);
		}
	}
}
