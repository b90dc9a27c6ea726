/*
 * Wraps a table properties node for a view; it creates no tokens and takes no comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvViewTableProperties ViewTableProperties(HvTableProperties tableProperties = null)
        {
            HvTableProperties tableProperties2 = tableProperties;

            // A null tableProperties is replaced with TableProperties(), so ViewTableProperties()
            // holds TBLPROPERTIES with an empty pair of parentheses.
            if (tableProperties == null)
            {
                tableProperties2 = Instance.TableProperties();
            }

            return CreateViewTableProperties(tableProperties2);
        }
        [ExcludeFromCodeCoverage]
        internal HvViewTableProperties CreateViewTableProperties(HvTableProperties tableProperties)
        {
            return new HvViewTableProperties(tableProperties);
        }
    }
}
