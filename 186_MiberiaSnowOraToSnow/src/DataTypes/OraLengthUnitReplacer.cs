/*
 * Replaces every OraLengthUnit node this delegate handles with null. No IsApplicable override here
 * narrows which nodes those are.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraLengthUnitReplacer : SingleReplaceAstDelegate<OraLengthUnit, OraLengthUnit, OraToSnowContext>
    {
        protected override OraLengthUnit NewNode(OraLengthUnit node, OraToSnowContext ctx)
        {
            return null;
        }
    }
}
