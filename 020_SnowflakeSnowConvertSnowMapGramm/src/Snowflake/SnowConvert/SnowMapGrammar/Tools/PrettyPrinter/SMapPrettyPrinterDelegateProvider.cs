/*
 * Delegate provider for pretty printing: it binds SMapDelegateProvider to PrettyPrinterContext and
 * adds only a public parameterless constructor.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SnowMapGrammar.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.SnowMapGrammar.Tools.PrettyPrinter
{
    public class SMapPrettyPrinterDelegateProvider : SMapDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public SMapPrettyPrinterDelegateProvider()
        {
        }
	}
}
