using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Provides information for COLLATE column constraints shared by all source dialects.
/// </summary>
[Export(typeof(ICollateColumnConstraint))]
public class AnsiCollateColumnConstraint : ICollateColumnConstraint
{
    /// <inheritdoc />
    public string ConstraintTypeName => typeof(SqlCollate).FullName ?? nameof(SqlCollate);
}
