/*
 * Pretty-printer form of the JSON delegate provider, fixing its context type to
 * PrettyPrinterContext and adding no members of its own.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Json.Tools.PrettyPrinter
{

    public class JsonPrettyPrinterDelegateProvider : JsonDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public JsonPrettyPrinterDelegateProvider()
        {
        }
    }
}
