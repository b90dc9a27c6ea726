using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.SnowFlake.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Snowflake.SnowConvert.SeldavexRepointing.SqlProcessing;

/// <summary>
///     AST post-processor for embedded SQL. Walks the assembled AST and rebuilds
///     every statement that carries a termination token from its inner statement.
/// </summary>
internal static class TblEmbeddedSqlAstPostProcessor
{
    private static readonly SfsEmit Sfs = SfsEmit.Instance;

    /// <summary>
    ///     Mutate <paramref name="builder"/> in place, rebuilding terminated
    ///     statements.
    /// </summary>
    public static void Apply(AstSourceBuilder builder)
    {
        // An empty tree needs no rebuild.
        var root = builder.Root;
        if (root is null)
        {
            return;
        }

        var replacer = new ReplaceSearcher();

        // Handles every statement that carries a termination, but only those that actually have a
        // termination token are rebuilt.
        replacer.Spec = RSpec<ReplaceState>.New<IScriptStatWithTermination, IScriptStatWithTermination>(
            terminated =>
            {
                if (!terminated.HasTerminationToken())
                {
                    return terminated;
                }
                // Rebuilding from the inner statement emits a fresh termination.
                var rebuilt = Sfs.StatWithTermination(terminated.GetStat());
                return rebuilt;
            });

        // Post-order visits inner statements before their parents, so a parent is rebuilt around
        // children that have already been rebuilt.
        replacer.Execute(ref root, Traversal.PostOrder);
        builder.Root = root;
    }
}
