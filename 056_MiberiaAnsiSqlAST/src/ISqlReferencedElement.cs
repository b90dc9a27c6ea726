/*
 * Named elements that other code refers to, with defaults for how lineage treats them and their
 * children.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public interface ISqlReferencedElement : ISqlNamedElement
    {
        /// <summary>
        /// Only a name that is a parameter or variable excludes the element; the default null name
        /// does not.
        /// </summary>
        bool ExcludeFromLineage => this.GetName() is ISqlParameterOrVariable;

        bool SkipChildrenOnLineage => false;

        IEnumerable<ICompound> GetSkippedChildrenOnLineage() { yield break; }
    }
}
