/*
 * Removes without-overlap specification nodes during the DB2 to Snowflake conversion, through the
 * shared remove-node base.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2WithoutOverlapSpecificationReplacer : BaseRemoveNodeReplacer<SqlWithoutOverlapSpecification, Db2ToSnowContext>
    {
    }
}
