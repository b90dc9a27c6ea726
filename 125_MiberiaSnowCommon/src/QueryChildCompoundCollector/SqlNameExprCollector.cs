/*
 * Applies the base collector's delegate-and-skip logic to SqlExprName nodes and is exported
 * through MEF alongside the other collectors.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.QueryChildCompoundCollector;

[Export("QueryChildCompoundCollectorContract", typeof(IExtensibleAstDelegate))]
public class SqlNameExprCollector
    : BaseQueryChildCompoundCollector<SqlExprName>
{
}
