/*
 * Registers through MEF a loader provider for the Sybase flavor that accepts .sql files and
 * creates a SysParser for each item, passing an optional error-message customizer.
 */
using Zenletia.Common.Store;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Script.Parser;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Sybase.Script.Parser
{
	/// <inheritdoc />
	[Export(typeof(LoaderProvider))]
	public class SysLoaderProvider : LoaderProvider
	{
		private readonly Miberia.AnsiSql.Parser.ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

		[ImportingConstructor]
		public SysLoaderProvider(
			[Import(AllowDefault = true)]
			Miberia.AnsiSql.Parser.ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer
		)
		{
			this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
		}

		/// <inheritdoc />
		protected override string Flavor => "Sybase";

		/// <inheritdoc />
		protected override IEnumerable<string> SupportedExtensions
		{
			get
			{
				yield return ".sql";
			}
		}

		/// <inheritdoc />
		protected override IRepoLoader CreateLoader(string itemName, Zenletia.Common.Store.Repository repo, LoaderHost host)
		{
			// Every call builds a new parser that shares only the customizer.
			return new Miberia.Sybase.Script.Parser.SysParser(parsingErrorMessageCustomizer);
		}
	}
}
