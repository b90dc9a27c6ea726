// Replaces the ImmutableArray view of AstSource.Errors of the maker's framework (not in the first commit):
// its callers test the errors of a parsed source with `source.Errors.IsDefaultOrEmpty` (125
// EmbeddedTransformer, 120 and 069 ConversionBeginTask), which this framework's IReadOnlyList of errors
// answers through this extension property.
using Zenletia.Common.Tools.Parser;

namespace Zenletia.Common.AST;

public static class ParseErrorsExtensions
{
    extension(IReadOnlyList<ParseError> errors)
    {
        /// <summary>True when there are no errors (none recorded, or no list at all).</summary>
        public bool IsDefaultOrEmpty => errors is null || errors.Count == 0;
    }
}
