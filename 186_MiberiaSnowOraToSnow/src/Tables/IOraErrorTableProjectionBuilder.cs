/*
 * Declares how SELECT projections are built from error table columns and base table names, given a
 * context and a location node, and how one column name is rendered as an identifier.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Tables
{
    public interface IOraErrorTableProjectionBuilder
    {
        List<SqlSelect> BuildProjections(IReadOnlyList<OraErrorTableColumn> columns,
                                         IReadOnlyList<string> baseTableNames,
                                         ToSnowContext ctx,
                                         IAst locationNode);
        SqlIdent RenderColumnName(OraErrorTableColumn column);
    }
}
