using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes
{
    /// <summary>
    /// Holds the deconstructed parts of a table type definition for easier use in the TVP handling
    /// pipeline.
    /// </summary>
    /// <param name="TableType">The original table type.</param>
    /// <param name="HasUniqueConstraint">Whether the table type has unique constraints.</param>
    public sealed record TSqlTableTypeDefinition(SqlTableType TableType, bool HasUniqueConstraint);
}
