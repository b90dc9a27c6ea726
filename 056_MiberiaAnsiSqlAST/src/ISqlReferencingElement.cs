/*
 * Named elements that refer to others, report an ElementKind and stay in lineage by default.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public interface ISqlReferencingElement : ISqlNamedElement
    {
        bool ExcludeFromLineage => false;

        ElementKind GetElementKind();
    }
}
