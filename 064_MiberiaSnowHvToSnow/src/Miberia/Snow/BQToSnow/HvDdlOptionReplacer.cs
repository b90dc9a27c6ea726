/*
 * Abstract base for DDL option replacers that act only under a Hive table-properties node.
 * ValidateParent accepts a context only when its Parent is an HvTableProperties, and a null Parent
 * fails that test.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Constants;
using Miberia.Hv.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.BQToSnow
{
    public abstract class HvDdlOptionReplacer :SqlDdlOptionReplacer
    {
        protected override bool ValidateParent(ToSnowContext context)
        {
            return context.Parent is HvTableProperties;
        }
    }
}
