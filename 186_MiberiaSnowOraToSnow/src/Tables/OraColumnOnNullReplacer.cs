/*
 * Exports, for Ora->Snow, a BaseRemoveNodeReplacer for OraOnNull nodes that adds no logic of its
 * own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Tables
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraColumnOnNullReplacer : BaseRemoveNodeReplacer<OraOnNull, OraToSnowContext>
    {
    }
}
