/*
 * Exports a MEF loader provider for the "Hive" flavor over .sql and .hql files, creating a fresh
 * HvsParser for each loader.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using System.ComponentModel.Composition;

namespace Miberia.Hv.Script.Parser;

[Export(typeof(Zenletia.Common.Store.LoaderProvider))]
public class HvsLoaderProvider : Zenletia.Common.Store.LoaderProvider
{
	/// <summary>
	/// AllowDefault leaves the field null when no customizer is exported.
	/// </summary>
	[Import(AllowDefault = true)]
	protected ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
	protected override string Flavor => "Hive";
	protected override IEnumerable<string> SupportedExtensions
	{
		get
		{
			yield return ".sql";
			yield return ".hql";
		}
	}
	protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
	{
		return new HvsParser(parsingErrorMessageCustomizer);
	}
}
