// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (085 SqlParameterDeclarationLoader reads the default of a parameter).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlParameterDefaultValue : ISqlCompound
{
    /// <summary>The default value expression.</summary>
    SqlExpr GetExpressionValue();
}
