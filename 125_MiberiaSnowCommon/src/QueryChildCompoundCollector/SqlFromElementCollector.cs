/*
 * Applies the base collector's delegate-and-skip logic to SqlFromElement nodes and is exported
 * through MEF under the shared collector contract name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.QueryChildCompoundCollector;

[Export("QueryChildCompoundCollectorContract", typeof(IExtensibleAstDelegate))]
public class SqlFromElementCollector
    : BaseQueryChildCompoundCollector<Miberia.AnsiSql.AST.SqlFromElement>
{
}
