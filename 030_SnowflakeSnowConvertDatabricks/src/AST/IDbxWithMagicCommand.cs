using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Marker interface for Databricks AST nodes that begin with a magic command (such as Python or SQL).
/// </summary>
public interface IDbxWithMagicCommand : IDbxCompound
{
    /// <summary>
    /// Gets the magic command contained in this node.
    /// </summary>
    DbxMagicCommandBase Command { get; }
}
