/*
 * Registers, through MEF, a loader provider for the "Snowflake" flavor that handles ".sql" files.
 * Each loader it creates is a new SfsParser that gets the imported error-message customizer and
 * has dynamic-SQL context turned off.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;

namespace Miberia.SnowFlake.Script.Parser;

[Export(typeof(LoaderProvider))]
public class SfsLoaderProvider : LoaderProvider
{
  private readonly ISqlParsingErrorMessageCustomizer? parsingErrorMessageCustomizer;

  [ImportingConstructor]
  public SfsLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer? parsingErrorMessageCustomizer)
  {
    this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
  }

  protected override string Flavor => "Snowflake";

  protected override IEnumerable<string> SupportedExtensions
  {
    get
    {
      yield return ".sql";
    }
  }

  protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
  {
    // A new parser is built on every call, so parsers do not share nested-parser state.
    return new SfsParser(parsingErrorMessageCustomizer, false);
  }
}
