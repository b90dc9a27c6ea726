/*
 * Hands the RECOMPILE execute option to the base remove-node replacer under both Snow exports; the
 * class adds no behavior of its own.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlExecuteRecompileOptionReplacer : BaseRemoveNodeReplacer<TSqlExecuteRecompileOption, TSqlToSnowContext>
{
}
