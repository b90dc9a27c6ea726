using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Carries the rename option of an ALTER TABLE while transforming it.
/// </summary>
public struct AlterTableRenameColumnContext
{
    /// <summary>
    /// Rename from TdAlterOptionsRename data type.
    /// </summary>
    public TdAlterOptionsRename Rename { get; set; }
}
