using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Interface for the leaf Databricks AST nodes (DbxAtom implements it), beside IDbxCompound for the compound ones.
/// </summary>
public interface IDbxAtom : IAtom, IDbx
{
}
