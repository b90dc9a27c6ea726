using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// N AST Replacer for <see cref="OraCreatePackageBody"/> nodes.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCreatePackageBodyReplacer : OraTopLevelObjectReplaceAstDelegate<OraCreatePackageBody, OraCreatePackageBody>
    {
        #region Properties

        /// <summary>
        /// Priority level Second places package bodies after first-level objects, which may include
        /// specs whose constants are gathered here.
        /// </summary>
        public override PriorityLevel SCPriority
         => PriorityLevel.High;

        #endregion

        #region Methods
        /// <summary>
        /// Do node-specific work idempotently.
        /// </summary>
        /// <remarks>
        /// The actual node argument could be different from the node obtained from the context traversal
        /// because of replacements done in previous steps. The argument is passed explicitly to cover this scenario.
        /// </remarks>
        /// <param name="node">The node to process.</param>
        /// <param name="ctx">The context.</param>
        protected override void BeforeChildren(OraCreatePackageBody node, OraToSnowContext ctx)
        {
            // Initialize Rowtype attributes
            ctx.PackageOwnerLookupStateHelperName = string.Empty;
            // Lookup state left over from a previous package body would leak into this one, so it
            // is cleared before any child is visited.
            ctx.PackageOwnerLookupStateVariablesToInitialize.Clear();

            ctx.SetCurrentImplicitSchemaName(node.PackageStart.GetPackageName());

            // A new case-insensitive set for each body keeps nested procedure names scoped to this
            // package.
            ctx.NestedProceduresNames = new(StringComparer.OrdinalIgnoreCase);

            // Constants are gathered from the body first and then from the spec, so both are known
            // before children are transformed.
            OraConstantsAndVariablesUtils.CollectPackageConstants(node, ctx);

            // Resolve the symbol to get access to the spec node
            // in order to gather the constants there declared
            var packageName = node.PackageStart.GetPackageName().GetName();

            // The result is null if the symbol is missing or is not a package symbol; specNode
            // then becomes null and is passed on as null.
            var packageSymbol =
            ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(packageName))
            as OraPackageSymbol;

            // Get the package specification node
            var specNode = packageSymbol?.GetSpecNode();
            // For a spec with no resolvable symbol, this call receives null.
            OraConstantsAndVariablesUtils.CollectPackageConstants(specNode, ctx);

            // Definer rights are true only when the resolver is an Oracle resolver and reports the
            // rights; all other cases give false.
            ctx.EnclosingPackageHasDefinerRights =
                (ctx.SymbolResolver is IOraSymbolResolver oraSymbolResolver
                    && oraSymbolResolver.TryGetPackageExecutionRights(packageName, out var isDefinerRights))
                && isDefinerRights;

            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// The package name keeps its original text, and the body flag is set so that spec-only
        /// declaration rules stop applying.
        /// </summary>
        protected override void InitTopLevelDependencies(OraCreatePackageBody node, OraToSnowContext ctx)
        {
            ctx.CurrentPackageName =
                node.PackageStart.GetPackageName().GetName(Miberia.AnsiSql.AST.NameFormat.OriginalText);
            ctx.IsPackageBody = true;
        }

        protected override void AfterChildren(OraCreatePackageBody node, OraToSnowContext ctx)
        {
            // The package name is cleared after children so that later nodes are not treated as
            // package members; the body flag lasts until ExitNode.
            ctx.CurrentPackageName = string.Empty;
            base.AfterChildren(node, ctx);
        }


        protected override void ExitNode(OraCreatePackageBody node, OraToSnowContext ctx)
        {
            // These resets match the setup in BeforeChildren and InitTopLevelDependencies, so the
            // next top-level object starts from a clean state.
            ctx.CurrentImplicitSchema = string.Empty;
            ctx.IsPackageBody = false;
            ctx.EnclosingPackageHasDefinerRights = false;
            base.ExitNode(node, ctx);
        }



        #endregion
    }
}
