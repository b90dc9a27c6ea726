/*
 * A compound node with an optional name: HasName tells, GetName returns it.
 */
namespace Miberia.AnsiSql.AST.Interfaces
{
    public interface ISqlNamedCompound : ISqlCompound
    {
        bool HasName { get; }
        ISqlName GetName();
    }
}
