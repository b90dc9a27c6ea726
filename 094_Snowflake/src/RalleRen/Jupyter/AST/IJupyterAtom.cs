using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Jupyter.AST;

/// <summary>
/// Interface for the leaf Jupyter AST nodes (JupyterAtom implements it), beside IJupyterCompound for the compound ones.
/// </summary>
public interface IJupyterAtom : IAtom, IJupyter
{
}
