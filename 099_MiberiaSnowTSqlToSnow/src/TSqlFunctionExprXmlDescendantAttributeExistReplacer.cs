/*
 * Rewrites a single-argument exist call on an XML column whose literal path is a descendant
 * attribute lookup such as '//@name'. IsApplicable runs GetDescendantAttributePath, which parses
 * the path and rejects many surrounding contexts, and stores the parsed path in the local context
 * for NewNode to reuse. NewNode has the handler build the expression and reads the receiver column
 * through the shred emitter. It then withdraws the result from missing-object tracking and adds a
 * DontAnalyzeXmlByteOrder EWI. It also marks the original call as a transformation for assessment.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites <c>x.exist('//@name')</c> (descendant attribute lookup) on XML columns, reading the
/// receiver through the XML shred emitter and adding an EWI to the result.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionExprXmlDescendantAttributeExistReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext, TSqlXmlDescendantAttributeExistLocalContext>
{
    /// <summary>
    /// The three collaborators are supplied by composition through the importing constructor and
    /// never reassigned.
    /// </summary>
    private readonly TSqlXmlFunctionHandler xmlFunctionHandler;
    private readonly TSqlXmlNodesShredEmitter shredEmitter;
    private readonly ITSqlProcedureVariableTransformationProvider variableTransformationProvider;

    [ImportingConstructor]
    public TSqlFunctionExprXmlDescendantAttributeExistReplacer(
        TSqlXmlFunctionHandler xmlFunctionHandler,
        TSqlXmlNodesShredEmitter shredEmitter,
        ITSqlProcedureVariableTransformationProvider variableTransformationProvider)
    {
        this.xmlFunctionHandler = xmlFunctionHandler;
        this.shredEmitter = shredEmitter;
        this.variableTransformationProvider = variableTransformationProvider;
    }

    /// <inheritdoc />
    public override Common.PriorityLevel SCPriority => Common.PriorityLevel.MaximumPriority;

    /// <summary>
    /// Both the upper-case and the bracket-quoted spelling of the method name are given as keys.
    /// </summary>
    protected override object[] GetSelectionKeys() =>
        new object[] { "exist".ToUpperInvariant(), "[EXIST]" };

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context, out TSqlXmlDescendantAttributeExistLocalContext localCtx)
    {
        // Reset first so a rejected node leaves the local context at its default.
        localCtx = default;
        var path = this.GetDescendantAttributePath(node, context);
        if (path is null)
        {
            return false;
        }

        localCtx.Path = path;
        return true;
    }

    protected override SqlExpr NewNode(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        ref TSqlXmlDescendantAttributeExistLocalContext localCtx)
    {
        // The qualified name's left side is the XML receiver; without it the node is kept as is
        // with an XmlMethodNotSupported EWI.
        if (node.Name is not TSqlQualifiedNameExpr q)
        {
            this.EwiProcessor.AddEwiDecoration(node, ctx, Snow.Issues.IssueName.XmlMethodNotSupported, CommentPos.Right, "exist");
            return node;
        }

        var path = localCtx.Path;
        // The receiver is passed as a lambda, so the shred emitter reads it from the original node
        // only when the handler asks. The compared value comes from the path's variable name or
        // literal value.
        SqlExpr result = this.xmlFunctionHandler.TransformDescendantAttributeExist(
            path,
            () => this.shredEmitter.GetReadReceiver(ctx.OriginalNode, q.Left, ctx.ItemInstance),
            TSqlXmlFunctionHandler.BuildAttributeComparedValue(path.VariableName, path.LiteralValue, ctx, this.variableTransformationProvider),
            ctx);

        TSqlXmlMethodReceiver.WithdrawFromMissingObjects(result, ctx);

        this.EwiProcessor.AddEwiDecoration(result, ctx, Snow.Issues.IssueName.DontAnalyzeXmlByteOrder);
        // Assessment status is recorded only when the original node is a function expression.
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        return result;
    }

    private TSqlXmlDescendantAttributePath GetDescendantAttributePath(SqlFunctionExpr source, TSqlToSnowContext ctx)
    {
        // Only accepts receiver.exist(arg) with exactly one argument; anything else returns null.
        if (source.Name is not TSqlQualifiedNameExpr q
            || q.Right is not { } methodName
            || !methodName.GetName(NameFormat.Default).Equals("exist", StringComparison.OrdinalIgnoreCase)
            || source.ArgumentList.Arguments.Count != 1)
        {
            return null;
        }

        var literal = TSqlXmlFunctionHandler.TryGetLiteralArgument(source.ArgumentList.Arguments, 0);
        // Besides a parsable descendant-attribute path, the call must sit in a SELECT body or DML
        // statement and outside any function body. It must not already be a shred reader or
        // shredded receiver, and no default XML namespace may be in scope. The callee must not be
        // a function in another database, and the receiver must be an XML column.
        if (literal is null
            || !TSqlXmlDescendantAttributePath.TryParse(literal.Literal.Text, out var path)
            || !this.IsInRowStatement(ctx)
            || this.IsInFunctionBody(ctx)
            || TSqlXmlShredDecorations.IsXmlDerivedShredReader(source, ctx.ItemInstance)
            || TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(source, ctx.ItemInstance, out _, out _)
            || !this.IsInNoNamespaceDefault(ctx)
            || TSqlXmlMethodCallee.IsFunctionInAnotherDatabase(q, source, ctx.GetParents(), ctx.SymbolResolver.KeyFactory)
            || !TSqlXmlMethodReceiver.IsXmlColumn(q, ctx, forMarker: false))
        {
            return null;
        }

        // A path that references a variable is accepted only when that variable is NCHAR or
        // NVARCHAR and its reference is converted.
        if (path.VariableName is not null && !this.IsBoundCharacterVariable(path.VariableName, ctx))
        {
            return null;
        }

        return path;
    }

    private bool IsInRowStatement(TSqlToSnowContext ctx)
    {
        var parents = ctx.GetParents();
        return parents.HasOfType<SqlSelectBody>(ctx) || parents.HasOfType<SqlDataManipulationLanguage>(ctx);
    }

    /// <summary>
    /// Any one of these function-related signals is enough to reject the rewrite.
    /// </summary>
    private bool IsInFunctionBody(TSqlToSnowContext ctx) =>
        ctx is TSqlEmbeddedInFunctionContext
        || ctx.IsInsideFunction
        || ctx.IsInsideFunctionConvertedToProcedure
        || ctx.IsInTableValuedFunction
        || ctx.ShouldEmitInlineSqlUdfBody
        || ctx.GetParents().HasOfType<SqlCreateFunction>(ctx);

    /// <summary>
    /// Walks every parent. A WITH clause without XMLNAMESPACES CTEs is skipped, and so is exactly
    /// one XMLNAMESPACES CTE whose bindings read with no default URI. Two such CTEs, unreadable
    /// bindings or a default URI make the result false.
    /// </summary>
    private bool IsInNoNamespaceDefault(TSqlToSnowContext ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            if (parent is not SqlWithCte withCte)
            {
                continue;
            }

            var xmlCtes = withCte.CTEs.OfType<TSqlXmlNameSpaceCTE>().ToList();
            if (xmlCtes.Count == 0)
            {
                continue;
            }

            if (xmlCtes.Count == 1)
            {
                var bindings = TSqlXmlNamespaceBindings.TryRead(xmlCtes[0]);
                if (bindings is { DefaultUri: null })
                {
                    continue;
                }
            }

            return false;
        }

        return true;
    }

    private bool IsBoundCharacterVariable(string variableName, TSqlToSnowContext ctx)
    {
        var symbol = ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(variableName);
        var type = symbol?.Type?.Value;
        if (type != global::Miberia.AnsiSql.AST.SqlType.NChar && type != global::Miberia.AnsiSql.AST.SqlType.NVarchar)
        {
            return false;
        }

        // Builds an @-name expression for the variable only so the reference builder can be asked
        // whether it is converted.
        var atName = Miberia.Transact.Sql.Ast.TSqlEmit.Instance.AtNameExpr((Miberia.AnsiSql.AST.SqlIdent)variableName);
        return TSqlAtNameReferenceBuilder.IsConverted(atName, ctx);
    }
}
