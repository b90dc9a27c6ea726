// Added: the first commit uses these interfaces (the Oracle symbol classes of this part implement them and the
// converter, 186, tests symbols against them) but does not hold them; written from their implementers and callers.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>A PL/SQL constant (CONSTANT declaration): its name and type.</summary>
    public interface IOraConstantSymbol : ISqlTypeSymbol
    {
    }

    /// <summary>A field of a record type or of an external table's field list: its name and type.</summary>
    public interface IOraFieldDefinitionSymbol : ISqlTypeSymbol
    {
    }

    /// <summary>The kind of a REF CURSOR type (TYPE ... IS REF CURSOR).</summary>
    public interface IOraRefCursorTypeSymbol : ISqlSymbolType
    {
    }

    /// <summary>An object reached through a database link (name@dblink).</summary>
    public interface IRemoteSymbol : IDdlSymbol
    {
        /// <summary>The database link the object is reached through.</summary>
        IOraDbLinkSymbol DatabaseLink { get; }
    }

    /// <summary>A unit whose source is wrapped (CREATE ... WRAPPED): only its name and kind are known.</summary>
    public interface IWrappedSymbol : IDdlSymbol
    {
    }
}
