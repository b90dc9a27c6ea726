/*
 * Named elements that allow partial names by default and must supply GetPartialName.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public interface ISqlPartiallyReferencedElement : ISqlNamedElement 
    {
        public bool AllowUsePartialName => true;

        ISqlName GetPartialName();
    }
}
