// Written for this build: the PostgreSQL replacers of unnamed parameters and positional references
// (PgParameterWihoutNameReplacer, PgPositionalArgumentUsageReplacer, PgAliasParameterUsageReplacer,
// PgOutParameterHelper) use this helper, which the first commit does not hold.
using System.Linq;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Names for routine parameters declared without a name. Snowflake needs every parameter named, so the n-th
    /// unnamed parameter is called ARGUMENT_PREFIX + n, and a positional reference $n is written with the name
    /// of the n-th parameter.
    /// </summary>
    public static class NamelessParamaterHelper
    {
        public const string ARGUMENT_PREFIX = "ARG";

        /// <summary>The name given to the unnamed parameter that the positional reference (e.g. "$2") points at.</summary>
        public static string GetGeneratedName(string positionalReference)
            => ARGUMENT_PREFIX + positionalReference.TrimStart('$');

        /// <summary>
        /// The name a reference stands for: a positional reference $n gives the name of the n-th parameter of the
        /// routine being converted, or the generated name when that parameter has none; other names are returned
        /// as they are.
        /// </summary>
        public static string GetReference(string name, PgToSnowContext ctx)
        {
            if (string.IsNullOrEmpty(name) || !name.StartsWith('$') || !int.TryParse(name.Substring(1), out var position))
            {
                return name;
            }

            var parameterName = ctx?.ArgumentSymbols?.ElementAtOrDefault(position - 1)?.Key?.Key;
            return string.IsNullOrEmpty(parameterName) || parameterName.StartsWith('$')
                ? GetGeneratedName(name)
                : parameterName;
        }
    }
}
