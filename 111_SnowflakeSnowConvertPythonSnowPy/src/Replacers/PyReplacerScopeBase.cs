/*
 * Base for replacers that open a scope on the context when entering a node and close it when
 * leaving. A PyProgram opens one scope for each name derived from the current package name, rather
 * than one scope for the node. Every other node opens a scope for itself. Closing passes the node
 * itself to ctx.CloseScope in every case.
 */
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;

public abstract class PyReplacerScopeBase<TInput, TOutput> : ReplacerScopeBase<TInput, TOutput, IPySclReplacerContext>
    where TInput : class, IPyCompound
    where TOutput : class, IPyCompound

{
    /// <summary>
    /// One emitter singleton is shared by every replacer deriving from this class.
    /// </summary>
    protected readonly PyEmit Py = PyEmit.Instance;

    protected override void OpenScope(TInput node, IPySclReplacerContext ctx)
    {
        if (node is PyProgram)
        {
            // Here the package symbol is declared and it's necessary to skip
            // its inner scopes, so we open the multiple scopes directly
            var scopeNames = NamesHelper.GetScopedPackageNames(ctx.PythonCurrentPackageName);

            // Scopes are opened in the order GetScopedPackageNames returns the names.
            foreach (var name in scopeNames)
            {
                ctx.OpenScope(name);
            }
        }
        else
        {
            ctx.OpenScope(node);
        }
    }

    protected override void CloseScope(TInput node, IPySclReplacerContext ctx)
    {
        ctx.CloseScope(node);

    }
}
