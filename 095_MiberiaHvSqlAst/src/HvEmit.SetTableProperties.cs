/*
 * Builds a set-or-unset table properties node from a keyword made by SetUnsetKeyword and a table
 * properties node; it creates no tokens and takes no comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSetTableProperties SetTableProperties(HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties = null)
        {
            HvSetUnsetKeyword setTableUnsetKeyword = setUnsetKeyword;
            HvTableProperties setTableTableProperties = tableProperties;
            // A null tableProperties is replaced with TableProperties(), whose parentheses hold an
            // empty argument list, so the node never gets a null properties part.
            if (tableProperties == null)
            {
                setTableTableProperties = Instance.TableProperties();
            }
            return CreateSetTableProperties(setTableUnsetKeyword, setTableTableProperties);
        }
        [ExcludeFromCodeCoverage]
        internal HvSetTableProperties CreateSetTableProperties(HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties)
        {
            return new HvSetTableProperties(setUnsetKeyword, tableProperties);
        }
    }
}
