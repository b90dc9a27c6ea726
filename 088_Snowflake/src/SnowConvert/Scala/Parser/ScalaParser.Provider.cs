using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;

namespace Snowflake.SnowConvert.Scala.Parser
{
	// Written from its callers (the repository's loader lookup for ".scala", as 006's ConversionBeginTask loads
	// Scala files), in the form of the Python parser's provider.
	public partial class ScalaParser
	{
		[Export(typeof(LoaderProvider))]
		private class Provider : LoaderProvider
		{
			[Import(AllowDefault = true)]
			private IScalaParserParams scalaParserParams = null;

			protected override IEnumerable<string> SupportedExtensions
			{
				get { yield return ".scala"; }
			}

			protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, Miberia.Common.IO.FileSystem fileSystem) => new ScalaParser(scalaParserParams);
		}
	}
}
