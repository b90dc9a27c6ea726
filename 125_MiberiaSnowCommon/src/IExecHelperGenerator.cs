using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.Common;

/// <summary>
/// Handles generation of source code exec and 'injection inside exec'.
/// In SQL, code can be embedded within other code and is preceded by keywords
/// such as if, while, go, exec'ute. In JS executable code can only be embedded
/// by using the 'exec' function.
/// </summary>
public interface IExecHelperGenerator
{
    /// <summary>
    /// Creates a JS expression which can be used to replace an original node.
    /// Thereafter the context is updated in order for any embedded transformation
    /// to be aware of the new expression's bindings.
    /// </summary>
    JSExpr ObtainCodeToExecuteInsideExec(SqlCompound node, IEmbeddedStatementContext ctx, out List<IComment> comments);
    /// <summary>
    /// Builds the exec function expression around the given try and catch block.
    /// </summary>
    JSExpr GetExecFunctionExpr(JSTry tryCatchBlock);
    /// <summary>
    /// Passes the node by ref so the transform can replace it, and returns through embeddedContext
    /// the context nested transforms must use.
    /// </summary>
    void TransformNodeToSnow(ref IAst node, IToJsContext context, out IEmbeddedStatementContext embeddedContext);
    /// <summary>
    /// Turns a single SQL expression into an exec based JS expression.
    /// </summary>
    JSExpr TransformExpressionToExec(SqlExpr sqlExpr, IToJsContext ctx);
}
