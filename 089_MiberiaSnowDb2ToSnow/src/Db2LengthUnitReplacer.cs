/*
 * Drops DB2 length-unit nodes through the shared remove-node base, using the general ToSnowContext
 * rather than the DB2 one.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2LengthUnitReplacer : BaseRemoveNodeReplacer<Db2LengthUnit, ToSnowContext>
    {
    }
}
