/*
 * Abstract base for starting physical-property clauses. Unlike the other bases here, it derives
 * from OraClause rather than OraCompound. Its constructors only forward each form to that base.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract class OraStartingPhysicalProperty : OraClause
{
    public const string NodeName = "StartingPhysicalProperty";

    [ExcludeFromCodeCoverage]
    protected OraStartingPhysicalProperty(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraStartingPhysicalProperty(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraStartingPhysicalProperty(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// The location-only form always passes isError true, which marks the node as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraStartingPhysicalProperty(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraStartingPhysicalProperty(PlainAtom node)
        : base(node)
    {
    }
}
