/*
 * Exports under "Ora->Snow" a replacer for OraSupplementalLoggingProps nodes, inheriting all
 * behavior from BaseRemoveNodeReplacer.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSupplementalLoggingReplacer : BaseRemoveNodeReplacer<OraSupplementalLoggingProps, OraToSnowContext>
    {
    }
}
