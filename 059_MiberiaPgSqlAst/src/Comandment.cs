// Added: PgColumnStorage.cs justifies its code-analysis suppressions with these strings, which the first
// commit does not hold; written from its callers.
namespace Miberia.Pg.Sql.Ast;

/// <summary>Justifications of the code-analysis suppressions of this part.</summary>
internal static class Comandment
{
    /// <summary>CA2214: the generated constructors call the node's virtual members on purpose.</summary>
    public const string VirtualMemberCallFromConstructor = "Generated node constructors call virtual members of the node on purpose.";
}
