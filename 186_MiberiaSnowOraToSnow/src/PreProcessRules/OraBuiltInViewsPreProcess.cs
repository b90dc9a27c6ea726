/*
 * Decorates the innermost SELECT being visited when a name in its FROM clause resolves to a
 * built-in catalog table or view. For each name node it takes the name without a SYS schema, reads
 * an optional schema from the configuration, and checks the symbol table for a built-in table or
 * view that is not an AS-clause alias. Only the first match per select is recorded as used, along
 * with the current implicit schema when one is set. A USER_OBJECTS match inside a package body
 * also marks that package for owner lookup. A match with no entry in the catalog equivalence
 * mapping is recorded as unsupported.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using static Miberia.Snow.OraToSnow.OraToSnowTableUtils;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// PreProcess rule that decorates Oracle catalog/USER objects referenced in FROM
/// clauses (for example, ALL_OBJECTS and USER_OBJECTS). References without an
/// equivalent are also recorded as unsupported.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraBuiltInViewsPreProcess
    : BaseSearchAstDelegate<SqlName, OraPreprocessContext>
{
    /// <summary>
    /// Optional because of AllowDefault; when nothing supplies it, schemaName stays null and
    /// built-in tables qualify only through RunableBuiltInTablesWithoutSchema.
    /// </summary>
    private readonly IObjectNameConfiguration? NameConfiguration;

    [ImportingConstructor]
    public OraBuiltInViewsPreProcess(
        [Import(AllowDefault = true)] IObjectNameConfiguration? nameConfiguration)
    {
        NameConfiguration = nameConfiguration;
    }

    protected override void EnterNodeLogic(SqlName node, OraPreprocessContext ctx)
    {
        // This one name drives symbol lookup, the mapping lookup and every decoration below.
        string objName = OraNameProvider.GetNameWithoutSysSchema(node);
        string? schemaName = NameConfiguration?.GetSchemaName(node);

        if (IsBuiltInFromSource(ctx, schemaName, objName))
        {
            // Peek cannot fail here because IsBuiltInFromSource requires at least one select on
            // the stack.
            var select = ctx.CurrentSelect.Peek();

            // DictionaryName normalizes the name before an ordinal, case-sensitive comparison, so
            // only names it maps to USER_OBJECTS reach this branch.
            if ("USER_OBJECTS".Equals(OraToSSPackageOwnerLookupReplacer.DictionaryName(objName), StringComparison.Ordinal))
            {
                // Takes the nearest enclosing package body; outside any package no owner-lookup
                // mark is set.
                var package = ctx.GetParents().FirstOfType<OraCreatePackageBody>(ctx);
                if (package != null)
                {
                    OraDecorations.MarkPackageOwnerLookupReference(package, ctx.ItemInstance);
                }
            }

            // After the first built-in source on a select is recorded, later ones on the same
            // select are skipped, and so is their enclosing schema.
            if (!IsDecorated(ctx))
            {
                OraDecorations.SetDecorationUsedBuiltInViewOrTable(select, ctx.ItemInstance, objName);

                if (!string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
                {
                    OraDecorations.SetBuiltInViewEnclosingSchema(select, ctx.ItemInstance, ctx.CurrentImplicitSchema);
                }
            }

            // Runs whether or not the select was already decorated, but only the first unsupported
            // name per select is kept.
            if (!OraSystemCatalogMapper.Instance.EquivalenceMapping.ContainsKey(objName) &&
                string.IsNullOrEmpty(OraDecorations.GetDecorationUnsupportedBuiltInViewOrTable(select, ctx.ItemInstance)))
            {
                OraDecorations.SetDecorationUnsupportedBuiltInViewOrTable(select, ctx.ItemInstance, objName);
            }
        }

        // The base call still runs for names that do not match.
        base.EnterNodeLogic(node, ctx);
    }

    private bool IsBuiltInFromSource(OraPreprocessContext ctx, string? schemaName, string objName)
    {
        // It is OK even if ctx.CurrentSelect comes empty
        return IsFromClause(ctx) && ctx.CurrentSelect.Count > 0 &&
            (IsBuiltInTableElement(objName, ctx, schemaName) || IsBuiltInViewElement(objName, ctx));
    }

    private bool IsDecorated(OraPreprocessContext ctx)
    {
        return !string.IsNullOrEmpty(
            OraDecorations.GetDecorationUsedBuiltInViewOrTable(
            ctx.CurrentSelect.Peek(), ctx.ItemInstance));
    }

    private bool IsFromClause(OraPreprocessContext ctx)
    {
        var parents = ctx.GetParents();
        // Each test looks at all ancestors independently, so a name anywhere below both a FROM
        // clause and a SELECT passes.
        return parents.Any(ctx, (c, parent) => parent is SqlFromClause) &&
            parents.Any(ctx, (c, parent) => parent is SqlSelect);
    }

    private bool IsBuiltInTableElement(string name, OraPreprocessContext ctx, string? schemaName)
    {
        var symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name)) as IDdlSymbol;

        bool isFound = symbol != null && symbol.IsBuiltInElement && symbol is ITableSymbol;
        // A name directly under an AS clause is an alias, not a source, so it is rejected.
        bool isNamedAsName = ctx.Parent is SqlAsClause;
        // Without a schema, the name must be in the allow-list; for example, with no configuration
        // and a name outside that set, this is false.
        bool isRunnableWithouSchema =
            schemaName != null || RunableBuiltInTablesWithoutSchema.Contains(name);
        // DUAL never counts as a built-in table, in any letter case.
        bool isDualInstance = name.Equals("Dual", StringComparison.OrdinalIgnoreCase);

        return isFound && !isNamedAsName && isRunnableWithouSchema && !isDualInstance;
    }

    private bool IsBuiltInViewElement(string name, OraPreprocessContext ctx)
    {
        var symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name)) as IDdlSymbol;
        // Unlike tables, views need no schema or allow-list check.
        return symbol != null && symbol.IsBuiltInElement && symbol is IViewSymbol && !(ctx.Parent is SqlAsClause);
    }
}
