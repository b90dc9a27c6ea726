using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The Oracle TABLE(collection) replacer's issue names, each the shared issue of the same meaning.
    /// </summary>
    internal static class OraIssueNames
    {
        /// <summary>A collection in table position lowered to a derived table over FLATTEN.</summary>
        public const IssueName CollectionExpressionFlattened = IssueName.CollectionExpressionFlattened;

        /// <summary>A TABLE(collection) expression (a package function's return, an UPDATE target) left as it is.</summary>
        public const IssueName CollectionPackageFunctionReturnNotTranslated = IssueName.TableCollectionExprNotSupported;
    }
}
