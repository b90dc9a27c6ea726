/*
 * Builder counterpart of JupyterSource: it wraps an existing source, reports the "Jupyter"
 * language, and CreateSource builds a new JupyterSource from it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterSourceInstance : JsonSourceInstance
{
    public JupyterSourceInstance(JupyterSource source) : base(source)
    {
    }

    public override string Language => "Jupyter";

    protected override AstSource CreateSource()
    {
        return new JupyterSource(this);
    }
}
