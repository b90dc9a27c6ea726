namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Reason an implicit-default projection is stamped volatile.
/// </summary>
public enum VolatileDefaultKind
{
    /// <summary>GETDATE/SYSDATETIME/CURRENT_TIMESTAMP/SYSDATETIMEOFFSET/etc.</summary>
    Clock,
    /// <summary>@@IDENTITY/NEWID/SCOPE_IDENTITY/etc.</summary>
    GeneratedId,
    /// <summary>USER_NAME()/SUSER_SNAME()/SYSTEM_USER/current_user.</summary>
    Session,
}
