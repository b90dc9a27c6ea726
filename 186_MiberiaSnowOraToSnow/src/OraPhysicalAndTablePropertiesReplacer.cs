/*
 * Exports under "Ora->Snow" a replacer for OraPhysicalAndTableProperties nodes whose behavior
 * comes entirely from BaseRemoveNodeReplacer.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPhysicalAndTablePropertiesReplacer : BaseRemoveNodeReplacer<OraPhysicalAndTableProperties, OraToSnowContext>
    {
    }
}
