/*
 * Abstract base for Ora->Snow replacers of semicolon-terminated declaration items. It lets
 * subclasses copy missing-object information from the original item to the original wrapper node.
 * The missing-dependencies helper is imported with AllowDefault, so it may be null.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    public abstract class OraToSSDeclarationItemReplacer : OraToSSSingleReplaceAstDelegate<SqlDeclarationItemWithSemiColon, SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        private readonly MissingDependenciesHelper MissingDependenciesHelper;

        [ImportingConstructor]
        protected OraToSSDeclarationItemReplacer([Import(AllowDefault = true)]
            MissingDependenciesHelper missingDependenciesHelper)
        {
            MissingDependenciesHelper = missingDependenciesHelper;
        }

        protected void AddMissingDependencies<T>(SqlDeclarationItemWithSemiColon result, Miberia.Snow.Common.ToSnowContext ctx) where T : ICompound
        {
            // Precondition: the context's original node must be a SqlDeclarationItemWithSemiColon,
            // or this cast throws.
            var originalNode = (SqlDeclarationItemWithSemiColon)ctx.OriginalNode;
            var target = originalNode.Item is T item ? item : default;
            // When the original item is not of type T, nothing is recorded and the helper is not
            // called.
            if (target is null) return;
            var missingObjects = Decorations.GetMissingObjects(target, ctx.ItemInstance);
            // A null lookup is stored as an empty collection, so the original node always carries
            // a value after this line.
            Decorations.SetMissingObjects(originalNode, ctx.ItemInstance, missingObjects ?? []);
            // The dependency check on the replacement is skipped entirely when no helper was
            // injected.
            MissingDependenciesHelper?.CheckForMissingDependencies(result, ctx, null);
        }
    }
}
