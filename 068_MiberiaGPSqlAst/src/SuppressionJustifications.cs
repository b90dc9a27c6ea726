// Written for this build: the Justification texts that the hand-written GP nodes name in their
// [SuppressMessage] attributes (no file of the first commit holds them).
namespace Miberia.GP.Sql.Ast
{
    internal static class SuppressionJustifications
    {
        internal const string INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE = "Intentionally using the same naming style as the generated code.";
        internal const string REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY = "Required for a non-abstract base class that is used abstractly.";
        internal const string JUSTIFICATION_ONLY_USED_INTERNALLY = "Only used internally.";
        internal const string FACTORY_PATTERN = "Factory pattern.";
    }
}
