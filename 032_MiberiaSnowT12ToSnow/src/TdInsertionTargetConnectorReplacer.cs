/*
 * Registers a replacer for insertion-target connectors. All behaviour comes from
 * TdConnectorReplacerBase specialised to TdInsertionTargetConnector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdInsertionTargetConnectorReplacer :  TdConnectorReplacerBase<TdInsertionTargetConnector>
    {
    }
}
