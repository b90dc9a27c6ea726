/*
 * Three replacers rewrite synonym references for the Ora->Snow conversion. Each asks the imported
 * SynonymTransformerManager whether a node's full name is a synonym it handles and, if so,
 * replaces the node with an emitted name for the referenced object. The SqlName replacer acts only
 * on outermost names and adds an unresolved-synonym issue when the manager reports a cross-schema
 * fallback. The member-access replacer swaps a whole qualified expression and stops the visit from
 * entering its children; it uses the plain transform, so it adds no issue. The single-name
 * replacer decorates like the SqlName one, except under a member access.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using System.Collections.Immutable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSynonymNamesReplacer :
    OraSingleReplaceAstDelegate<SqlName, SqlName, OraToSnowContext>
{
    /// <summary>
    /// The same manager instance decides applicability and produces the replacement, so both steps
    /// agree on what counts as a synonym.
    /// </summary>
    private readonly SynonymTransformerManager SynonymTransformer;

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    [ImportingConstructor]
    public OraSynonymNamesReplacer(
        [Import(AllowDefault = true)] SynonymTransformerManager synonymTransformer)
    {
        SynonymTransformer = synonymTransformer;
    }

    protected override bool IsApplicable(SqlName node, OraToSnowContext context)
    {
        // Requiring a non-SqlName parent limits the replacer to the outermost name, so a nested
        // name is not transformed a second time.
        return context.Parent is not SqlName
            && SynonymTransformer.IsApplicable(node.GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets), context);
    }

    protected override SqlName NewNode(SqlName node, OraToSnowContext ctx)
    {
        // The same name format as in IsApplicable is used, so the lookup key matches the one
        // already accepted.
        var fullName = node.GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets);
        var result = SynonymTransformer.TransformSynonymWithDiagnostics(fullName, ctx);
        // When emission yields null, no issue is added and null is returned as the new node.
        var emitted = CommonUtils.EmitSqlName(result.ReferencedObject);

        // Only cross-schema fallbacks are decorated.
        if (result.IsCrossSchemaFallback && emitted is not null)
        {
            // The issue carries both the name as written and the object it was resolved to.
            EwiProcessor.AddEwiDecoration(emitted, ctx, IssueName.SynonymLeftUnresolved, 0, fullName, result.ReferencedObject);
        }

        return emitted;
    }
}


[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSynonymQualifiedNameExprReplacer :
    OraSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExprName, OraToSnowContext>
{
    private readonly SynonymTransformerManager SynonymTransformer;

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    [ImportingConstructor]
    public OraSynonymQualifiedNameExprReplacer(
        [Import(AllowDefault = true)] SynonymTransformerManager synonymTransformer)
    {
        SynonymTransformer = synonymTransformer;
    }

    protected override void BeforeChildren(SqlMemberAccessExpr node, OraToSnowContext ctx)
    {
        // The check is the same as IsApplicable; skipping children stops the single-name replacer
        // from rewriting the parts of a qualified name that is replaced as a whole.
        if (SynonymTransformer.IsApplicable(node.GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets), ctx))
        {
            ctx.Visitor.SkipChildren();
        }
        base.BeforeChildren(node, ctx);
    }

    protected override bool IsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
    {
        return SynonymTransformer.IsApplicable(node.GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets), context);
    }

    protected override SqlExprName NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
    {
        var fullName = node.GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets);
        // Unlike the other two replacers, this uses the transform without diagnostics, so a
        // cross-schema fallback adds no issue here.
        var result = SynonymTransformer.TransformSynonym(fullName, ctx);

        return CommonUtils.EmitSqlExprName(result);
    }
}


[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSynonymSingleNameExprReplacer :
    OraSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExprName, OraToSnowContext>
{
    private readonly SynonymTransformerManager SynonymTransformer;

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    [ImportingConstructor]
    public OraSynonymSingleNameExprReplacer(
        [Import(AllowDefault = true)] SynonymTransformerManager synonymTransformer)
    {
        SynonymTransformer = synonymTransformer;
    }

    protected override bool IsApplicable(SqlSingleNameExpr node, OraToSnowContext context)
    {
        return SynonymTransformer.IsApplicable(node.GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets), context);
    }

    protected override SqlExprName NewNode(SqlSingleNameExpr node, OraToSnowContext ctx)
    {
        var fullName = node.GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets);
        // Same flow as the SqlName replacer: transform with diagnostics, emit, then decorate only
        // cross-schema fallbacks.
        var result = SynonymTransformer.TransformSynonymWithDiagnostics(fullName, ctx);
        var emitted = CommonUtils.EmitSqlExprName(result.ReferencedObject);

        // Names that are part of a member access are not decorated here.
        if (result.IsCrossSchemaFallback && emitted is not null && ctx.Parent is not SqlMemberAccessExpr)
        {
            EwiProcessor.AddEwiDecoration(emitted, ctx, IssueName.SynonymLeftUnresolved, 0, fullName, result.ReferencedObject);
        }

        return emitted;
    }
}
