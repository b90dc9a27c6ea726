/*
 * Detects unsupported computed columns on a CREATE TABLE and handles them, returning either a
 * table and view pair or a stripped table.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

public interface IUnsupportedComputedColumnHelper
{
    bool HasUnsupportedComputedColumns(SqlCreateTable createTable, IDecorable decorable);
    (SqlCreateTable, SqlCreateView) ProcessUnsupportedComputedColumns(SqlCreateTable originalCreateTable, SqlCreateTable transformedCreateTable, ToSnowContext ctx, IEwiProcessor ewiProcessor, IObjectTaggingProvider objectTaggingProvider);
    /// <summary>
    /// Returns only the table and takes a create-view manager where the other method returns the
    /// view.
    /// </summary>
    SqlCreateTable StripUnsupportedColumnsAndRegisterView(SqlCreateTable originalCreateTable, SqlCreateTable transformedCreateTable, ToSnowContext ctx, IEwiProcessor ewiProcessor, IObjectTaggingProvider objectTaggingProvider, ICreateViewManager createViewManager);
}
