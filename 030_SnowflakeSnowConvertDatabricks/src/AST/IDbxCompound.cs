using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Interface for compound Databricks AST nodes.
/// </summary>
public interface IDbxCompound : ICompound, IAst, IDbx
{
    /// <summary>
    /// Returns the names of this compound's parts.
    /// </summary>
    string[] GetNames();
}
