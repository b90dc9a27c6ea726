// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlCodeUnit : ISqlCompound
{
    /// <summary>The category the code unit is reported under (TABLE, SCHEMA, ...; its implementers hold it; 008, 125, 186 read it).</summary>
    string CodeUnitCategory { get; }

    /// <summary>The kind of the code unit (its implementers hold it; 008 reads it).</summary>
    ElementKind GetElementKind();
}
