/*
 * Restricts DDL option replacement to nodes whose context parent is a BQOptions node. Subclasses
 * supply the actual replacement.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    public abstract class BQDdlOptionReplacer : SqlDdlOptionReplacer
    {
        protected override bool ValidateParent(ToSnowContext context)
        {
            return context.Parent is BQ.Sql.Ast.BQOptions;
        }
    }
}
