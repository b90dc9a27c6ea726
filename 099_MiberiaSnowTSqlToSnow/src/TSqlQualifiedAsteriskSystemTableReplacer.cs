/*
 * Adds a SystemColumnsRemap warning to an alias.* expression whose alias resolves to a built-in
 * system source that the system catalog mapper maps. The warning goes above the node and carries
 * the mapped owner object key. The node itself is returned unchanged. If no mapper is exported,
 * the replacer never applies.
 */
using System.ComponentModel.Composition;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Flags qualified asterisks (<c>alias.*</c>) over already mapped system tables.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlQualifiedAsteriskSystemTableReplacer : TSqlSingleReplaceAstDelegate<SqlQualifiedAsterisk, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Null when no ISystemCatalogMapper is exported, because the import allows a default.
    /// </summary>
    internal readonly ISystemCatalogMapper? SystemCatalogMapper;

    public override PriorityLevel SCPriority => PriorityLevel.FinalActions;

    [ImportingConstructor]
    public TSqlQualifiedAsteriskSystemTableReplacer(
        [Import(AllowDefault = true)] ISystemCatalogMapper? systemCatalogMapper)
    {
        SystemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlQualifiedAsterisk node, TSqlToSnowContext ctx)
    {
        if (!node.HasAsterisk || SystemCatalogMapper == null)
        {
            return false;
        }

        return SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(
            ctx,
            SystemCatalogMapper,
            node.ReferencedTable,
            out _);
    }

    protected override SqlExpr NewNode(SqlQualifiedAsterisk node, TSqlToSnowContext ctx)
    {
        // The lookup is repeated here because only this call exposes the owner object key. If it
        // now fails, the node is returned without a warning.
        if (SystemCatalogMapper == null
            || !SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(
                ctx,
                SystemCatalogMapper,
                node.ReferencedTable,
                out var ownerObjectKey))
        {
            return node;
        }

        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.SystemColumnsRemap,
            CommentPos.Above,
            ownerObjectKey!);

        return node;
    }
}
