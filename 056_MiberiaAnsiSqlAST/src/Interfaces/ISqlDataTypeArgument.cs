// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A routine argument that is a data type (CAST(x AS type), CONVERT(type, x)).</summary>
public interface ISqlDataTypeArgument : ISqlCompound
{
    /// <summary>The data type the argument names.</summary>
    SqlDataType GetDataType();
}
