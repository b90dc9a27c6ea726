// Added: the first commit uses this type (in this part and its callers) but does not hold it; written
// from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A declared routine parameter: name, type and whether it has a default value.</summary>
public interface ITypedParameter
{
    string GetParameterName();
    ISqlDataType GetParameterType();
    bool IsDefaultValue();
}
