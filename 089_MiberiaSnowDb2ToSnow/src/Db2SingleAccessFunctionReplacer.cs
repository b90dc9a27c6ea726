/*
 * Reuses the shared single-access function replacer with DB2 rules by installing a
 * Db2SingleAccessFunctionMapper in the constructor, after the base constructor has run.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Db2ToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2SingleAccessFunctionReplacer : SqlSingleAccessFunctionReplacer
    {
        public Db2SingleAccessFunctionReplacer() : base()
        {
            SingleAccessFunctionMapper = new Db2SingleAccessFunctionMapper();
        }
    }
}
