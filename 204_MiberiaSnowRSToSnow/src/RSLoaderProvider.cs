/*
 * Exports the RedShift SQL loader to the composition container. The provider reports RedShift as
 * its source language and returns a new RSsParser for each GetLoader call, passing it the
 * optionally imported error-message customizer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.RS.Script.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.RSToSnow;

[Export(typeof(ISqlLoaderProvider))]
public class RSLoaderProvider : ISqlLoaderProvider
{
	private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

	[ImportingConstructor]
	public RSLoaderProvider(
		[Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
	{
		// Because of AllowDefault, the customizer is null when no export exists, and it is passed
		// to every parser as given.
		this.errorMessageCustomizer = errorMessageCustomizer;
	}

	public SourceLanguage Language => SourceLanguage.RedShift;
	
	public IRepoLoader GetLoader()
	{
		return new RSsParser(errorMessageCustomizer, false);
	}
}
