using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Exported under the dynamic-SQL collector contract so MEF picks it up alongside the other
/// collectors.
/// </summary>
[Export ("DynamicSqlCollectorContract", typeof (IExtensibleAstDelegate))]
public class OraExprCollector : SqlExprCollector<CollectDynamicOraInfoContext>
{
    /// <summary>
    /// Add sql nodes to be ignored how SqlExpr or SqlStatement to continue searching on their nodes.
    /// </summary>
    protected override HashSet<Type> IgnoredCollectors { get; } = new ()
    {
        typeof (SqlLiteralExpr),
        typeof (SqlConcatenation),
        typeof (OraQStringLiteralExpr),
    };
}
