using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Tracks role lookup names declared by one cursor definition.
/// </summary>
public sealed class TdRoleCatalogNameScope
{
    /// <summary />
    public TdRoleCatalogNameScope(SqlCursorDeclare cursor)
    {
        // Declines is left false until a caller sets it.
        Cursor = cursor;
    }

    /// <summary />
    public SqlCursorDeclare Cursor { get; }

    /// <summary />
    public bool Declines { get; set; }
}
