/*
 * Base class that gives derived generators the shared JavaScript and SQL emitter instances.
 */
using Miberia.AnsiSql.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

public abstract class JsHelperGenerator
{
    protected JsHelperGenerator()
    {
    }

    protected static JSEmit Js { get; } = JSEmit.Instance;
    protected static SqlEmit Sql { get; } = SqlEmit.Instance;
}
