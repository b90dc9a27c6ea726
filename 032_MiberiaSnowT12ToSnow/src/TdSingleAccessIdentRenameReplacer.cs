/*
 * Rewrites single-name identifiers in converted SQL. It is exported under "T12->SqlSnow" as an AST
 * replace delegate. IsApplicable first rules out function names, "*" and catalog-qualified fields,
 * then accepts a node when any of four rename conditions holds. NewNode runs an ordered chain of
 * mappings, such as volatile tables, column targets, built-in variables, catalog fields, reserved
 * words, local variables, quoting and layout fields, and the first match decides the result. Some
 * branches keep the node and attach an issue decoration instead of renaming it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlSingleNameExpr, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext>;
using SqlSymbolKeyFactory = Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSingleAccessIdentRenameReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr,T12ToSnowReplacerContext>
{
    /// <summary>
    /// Injected through MEF; it detects local-variable placeholders and builds normalized variable
    /// names for both methods.
    /// </summary>
    readonly ITdsLocalVariableHelper LocalVariableHelper;

    [ImportingConstructor]
    public TdSingleAccessIdentRenameReplacer([Import(AllowDefault = true)] ITdsLocalVariableHelper localVariableHelper)
    {
        LocalVariableHelper = localVariableHelper;
    }

    protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
    {
        // True only inside a query context that references the catalog, when the node is part of a
        // qualified name but not the enclosing catalog part.
        bool isTextDatabasesCatalogQualifier = context.IsWithinQueryWithContext()
            && context.GetQueryContext().HasDbcReference             
            && context.Parent is SqlQualifiedNameExpr
            && !TdDatabasesCatalogFieldMapping.IsEnclosingDatabasesCatalogPart(node, context);

        var name = node.GetName();

        if (context.Parent is SqlFunctionExpr || isTextDatabasesCatalogQualifier
            || name.Equals("*")
            || TdDatabasesCatalogFieldMapping.IsDatabasesCatalogQualifiedField(node, context))
        {
            return false;
        }

        bool containsBashVariable = TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(name, context);
        bool isSnowDbTableColumn = context.ScriptLayoutFieldNames != null && context.ScriptLayoutFieldNames.Contains(name);
        // Any one of the three checks forces a rename. TryMapCorrelatedObjectQualifier is used
        // here only for its yes/no answer.
        bool identMustChange = TdToSnowTransformationUtilities.CheckIdentMustChange(name, context)
            || T12DbcInventory.IsDbcReference(node, context)
            || TdDatabasesCatalogFieldMapping.TryMapCorrelatedObjectQualifier(node, context, out _);
        bool isLocalVariableWithPlaceholder = LocalVariableHelper.ContainsLocalVariablePlaceholder(name, context.IsMload);

        return containsBashVariable ||
               isSnowDbTableColumn ||
               identMustChange ||
               isLocalVariableWithPlaceholder;
    }

    /// <summary>
    /// Order matters: the first matching check returns. Moving the generic fallbacks (quoting, bash
    /// variables, TGT) ahead of them would hide the specific catalog and reserved-word mappings.
    /// </summary>
    protected override SqlExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
    {
        string name = node.Name.Text;

        // True for the left part of a qualified name, for example a in a.b. Only that part is
        // looked up as a volatile table.
        bool queryLeftMostIdent = ctx.Parent is SqlQualifiedNameExpr qn
            && qn.Left == node;

        if (queryLeftMostIdent)
        {
            string? identFromInventoryVolatile = TdVolatileTableNameHelper.GetSnowflakeName(name, ctx);

            if (identFromInventoryVolatile != null)
            {
                return Sql.SingleNameExpr(Sql.Ident(identFromInventoryVolatile));
            }
        }

        if (TdToSnowTransformationUtilities.CheckIfHasColumnTarget(name, ctx))
        {
            return ReplaceNameWithColumnTarget(name, ctx);
        }

        if (TdToSnowTransformationUtilities.CheckIfIsBuildInVariable(name, ctx))
        {
            return ReplaceSSBuildInVariableName(name);
        }

        // A mapped catalog field becomes qualifier.mapped when a qualifier is found, and the bare
        // mapped name otherwise; either may then get an alias.
        if (TdDatabasesCatalogFieldMapping.TryMapUnqualified(name, ctx, out var mapped))
        {
            if (TdDatabasesCatalogFieldMapping.TryQualifyUnqualified(ctx, out var databasesEntryQualifier))
            {
                var qualified = Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(Sql.Ident(databasesEntryQualifier)),
                    Sql.SingleNameExpr(Sql.Ident(mapped)));
                return AddAliasIfNotExpression(qualified, name, ctx);
            }
            return AddAliasIfNotExpression(mapped, name, ctx);
        }

        if (TdDatabasesCatalogFieldMapping.TryMapCorrelatedObjectQualifier(node, ctx, out var coObjectAlias))
        {
            SqlSingleNameExpr mappedCoQ = Sql.SingleNameExpr(Sql.Ident(coObjectAlias));
            return mappedCoQ;
        }

        if (TdDatabasesCatalogFieldMapping.TryMapCorrelatedField(node, ctx, out var coObject))
        {
            SqlSingleNameExpr mappedCo = Sql.SingleNameExpr(Sql.Ident(coObject));
            return mappedCo;
        }

        // An unresolved nested catalog field is kept as written and only marked as an approximate
        // mapping.
        if (TdDatabasesCatalogFieldMapping.IsUnresolvedNestedField(node, ctx))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TdApproximateDbcMapping, 0, name);
            return node;
        }

        if (T12ReservedWordsMapping.DictionariesContainsKey(name))
        {
            return ReplaceReservedWord(name, ctx);
        }

        if (TdColumnsCatalogFieldMapping.TryMapUnqualified(name, ctx, out var columnsMapped))
        {
            SqlSingleNameExpr unqualified = Sql.SingleNameExpr(Sql.Ident(columnsMapped));
            EwiProcessor.AddEwiDecoration(unqualified, ctx, IssueName.TdApproximateColumnsCatalogMapping, 0);
            return TdColumnsCatalogSelectItemName.KeepSourceSpelling(unqualified, name, node, ctx);
        }

        if (TdTablesCatalogViewDefinition.IsViewDefinitionReference(name, ctx))
        {
            return node;
        }

        if (T12DbcInventory.IsDbcReference(node, ctx))
        {
            string reservedWords = node.Name.Text;
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TdApproximateDbcMapping, 0, reservedWords);
            return node;
        }

        // When a local-variable binding is required in a script, the normalized name is emitted as
        // a host parameter rather than a plain name.
        if (TdDecorations.IsSetLocalVariableBindingRequired(node, ctx.ItemInstance) && ctx.IsScript)
        {
            return Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(LocalVariableHelper.BuildNormalizedLocalVariableName(name))));
        }

        if (LocalVariableHelper.ContainsLocalVariablePlaceholder(name, ctx.IsMload))
        {
            return Sql.SingleNameExpr(Sql.Ident(LocalVariableHelper.BuildNormalizedLocalVariableName(name)));
        }

        if (CommonUtils.ShouldAddDoubleQuote(name, ctx.IsScript))
        {
            return Sql.SingleNameExpr(Sql.Ident($"\"{name}\""));
        }

        if (TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(name, ctx))
        {
            return Sql.SingleNameExpr(Sql.Ident(TdsToSnowBashVariableReplacingUtils.TransformIdentifier(name, ctx)));
        }

        // When layout field names exist, a name not handled above is qualified with TGT, giving
        // TGT.name.
        if (ctx.ScriptLayoutFieldNames != null)
        {
            return Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident("TGT")), node);
        }

        return node;
    }

    private SqlExpr AddAliasIfNotExpression(string newName, string oldName, T12ToSnowReplacerContext ctx)
    {
        return AddAliasIfNotExpression(Sql.SingleNameExpr(Sql.Ident(newName)), oldName, ctx);
    }

    /// <summary>
    /// Inside a select body the mapped expression gets an alias with the upper-cased old name. For
    /// example, old x mapped to Y gives Y AS X, so the output column keeps its source name.
    /// </summary>
    private SqlExpr AddAliasIfNotExpression(SqlExpr mapped, string oldName, T12ToSnowReplacerContext ctx)
    {
        if (ctx.Parent is SqlSelectBody)
        {
            return Sql.ExprAlias(mapped, Sql.AsClause(Sql.SimpleName(oldName.ToUpper()), true));
        }
        return mapped;
    }

    private SqlSingleNameExpr ReplaceNameWithColumnTarget(string name, T12ToSnowReplacerContext ctx)
    {
        // Called only after CheckIfHasColumnTarget returned true for the same name.
        IColumnSymbol colSymbol = (ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name)) as IColumnSymbol)!;
        return Sql.SingleNameExpr(Sql.Ident(colSymbol.ColumnTargetName));
    }

    private SqlExpr ReplaceReservedWord(string name, T12ToSnowReplacerContext ctx)
    {
        // A special mapping builds a whole expression and skips aliasing; otherwise the plain word
        // lookup goes through AddAliasIfNotExpression.
        if (T12ReservedWordsMapping.DbcSpecialMappingsDictionary.TryGetValue(name, out Func<SqlExpr>? specialMappings))
        {
            return specialMappings();
        }

        string targetName = T12ReservedWordsMapping.DbcWordsDictionary[name];
        return AddAliasIfNotExpression(targetName, name, ctx);
    }

    private SqlSingleNameExpr ReplaceSSBuildInVariableName(string name)
    {
        // The helper builds the new variable name from the original name and the suffix "VAR".
        string newName = SSBuildInVariableNameUtils.GetVariableNameWithSuffix(name, "VAR");
        return Sql.SingleNameExpr(Sql.Ident(newName));
    }
}
