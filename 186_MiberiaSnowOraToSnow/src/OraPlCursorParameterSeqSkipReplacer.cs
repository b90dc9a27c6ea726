/*
 * Registers for Ora->Snow a skip replacer for OraPlCursorParameterSeq nodes, with all behavior
 * inherited.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[System.ComponentModel.Composition.Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraPlCursorParameterSeqSkipReplacer : BaseSkipReplacer<OraPlCursorParameterSeq, OraToSnowContext>
{
}
