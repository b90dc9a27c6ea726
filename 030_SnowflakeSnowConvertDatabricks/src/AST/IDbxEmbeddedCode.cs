using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Interface for Databricks AST nodes that embed code from another language (e.g., SQL inside Python).
/// </summary>
public interface IDbxEmbeddedCode : ICompound, IAst, IVisitable<IAst>, ILocatable
{
    /// <summary>
    /// Gets the source of the embedded SQL code.
    /// </summary>
    AstSource SqlSource { get; }
}
