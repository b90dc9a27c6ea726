/*
 * Groups three settable table options for a PolyBase external table in a value struct: the data
 * source, the external location and the file format.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal;
public struct PolyBaseExternalTableLocalContext
{
    public TSqlTableOptionDataSource DataSource { get; set; }
    public TSqlTableOptionExternalLocation Location { get; set; }
    public TSqlTableOptionFileFormat FileFormat { get; set; }
}
