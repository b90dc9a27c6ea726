/*
 * Strips a trailing separator after the last element of a table element list by rebuilding the
 * element sequence with no closing separator and copying the list node around it.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public static class TableContentsReplacer
{
    /// <summary>
    /// Removes closing separator inside table elements lists, preserving table elements and its associated comments.
    /// </summary>
    public static ISqlTableContentsSource RemoveColumnsClosingSeparator(ISqlTableContentsSource nodeTableContentsSource)
    {
        // Any other contents source, or a list without a closing separator, is returned as the
        // same instance.
        if (nodeTableContentsSource is not SqlTableElementList tableElementList
            || tableElementList.TableElements?.HasClosingSeparator != true)
        {
            return nodeTableContentsSource;
        }

        Sequence<ISqlTableElement, SqlComma> newList = Sequence.Create<ISqlTableElement, SqlComma>(
            tableElementList.TableElements.ToList(),
            null);

        return tableElementList.Copy(
            newList,
            null);
    }
}
