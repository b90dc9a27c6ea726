/*
 * Rewrites a comparison that the predicate admits into the catalog row match built by
 * TSqlObjectIdExistenceSynthesizer. IsApplicable runs TryRead and stores the catalog key and
 * source object name in the per-node context. NewNode reads them back, extracts the operands again
 * from the node it is rebuilding, and takes either the hoisted-EXISTS path or the ordinary path.
 * Every failure in NewNode returns the comparison unchanged with warnings attached, through
 * Decline or, when no operands can be found, through a single warning on the whole comparison.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.AnsiSql.AST.SqlEql,
    Miberia.AnsiSql.AST.SqlExpr,
    Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// The OBJECT_ID half of the split kind-reroute claim. Rewrites an
/// <c>OBJECT_ID = OBJECT_ID(name)</c> row filter over a rerouted system catalog into
/// a match on the catalog's schema and object name columns, with the name
/// argument emitted pretty-printed from the source AST.
///
/// <para><see cref="IsApplicable"/> gates on
/// <see cref="TSqlSystemObjectKindObjectIdPredicate.TryRead"/>. Inside an EXISTS
/// hoisted by an embedding function only a bare parameter name is matched, against
/// any schema, with its schema recorded on the hoist. Elsewhere the name must be a
/// variable bind or a concatenation of variable binds and quoted name literals;
/// anything else declines with an EWI.</para>
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemObjectKindObjectIdReplacer
    : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext, TSqlSystemObjectKindObjectIdContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlSystemObjectKindObjectIdReplacer(
        ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(
        SqlEql node,
        TSqlToSnowContext ctx,
        out TSqlSystemObjectKindObjectIdContext localCtx)
    {
        // localCtx is cleared first so that a false return leaves it at its default value.
        localCtx = default;
        if (!TSqlSystemObjectKindObjectIdPredicate.TryRead(
                node, ctx, systemCatalogMapper, out var catalogKey,
                out var sourceObjectName)) {
            return false;
        }

        localCtx.CatalogKey = catalogKey;
        localCtx.SourceObjectName = sourceObjectName;
        return true;
    }

    protected override SqlExpr NewNode(
        SqlEql node,
        TSqlToSnowContext ctx,
        ref TSqlSystemObjectKindObjectIdContext localCtx)
    {
        // The shapes are checked again on the node being rebuilt. If none is found, there is no
        // column or call to decorate, so only the whole comparison gets the warning.
        if (!TryGetConvertedOperands(node, out var column, out var objectIdCall)
            || column is null
            || objectIdCall is null) {
            return SystemColumnTranslationWarning.Decline(
                node, ctx, EwiProcessor, "OBJECT_ID", localCtx.SourceObjectName);
        }

        // Arguments[0] exists here because TryGetConvertedOperands required exactly one argument.
        var name = FunctionArgumentUtils.GetExpression(
            objectIdCall.ArgumentList!.Arguments[0])!;
        if (!TSqlSystemObjectKindColumns.TryGetObjectIdNameColumns(
                localCtx.CatalogKey, out var schemaColumn, out var objectNameColumn)) {
            return Decline(node, column, objectIdCall, localCtx, ctx);
        }

        // The hoist lookup uses the original comparison and falls back to the current node when
        // OriginalNode is not a SqlEql.
        var originalComparison = ctx.OriginalNode as SqlEql ?? node;
        // The hoisted path is taken only when the converted name is not a host parameter bind and
        // an enclosing hoisting EXISTS is found.
        if (name is not SqlHostParameterName
            && TSqlInlineUdfObjectIdExistence.TryFindHoistingExists(
                originalComparison, ctx, out var embeddedContext, out var hoistingExists)
            && embeddedContext is not null
            && hoistingExists is not null) {
            var hoistedNameText = CommonUtils.PrettyPrint(
                    name, ctx.CurrentFileLocator, true)
                .Trim();
            // Only a bare parameter name is matched, against any schema. Its schema expression is
            // built with the schema part of the first CURRENT_SCHEMAS() entry, upper-cased, as the
            // second argument.
            if (TSqlInlineUdfObjectIdExistence.IsBareParameterName(name, hoistedNameText)
                && TSqlObjectIdExistenceSynthesizer.BuildCatalogRowMatchOfAnySchema(
                        schemaColumn, objectNameColumn,
                        TSqlObjectIdRuntimeName.ObjectNameExpression(hoistedNameText),
                        TSqlObjectIdRuntimeName.AnswerableGuard(hoistedNameText))
                    is { } presence) {
                // The hoist is keyed by the EXISTS node; the indexer overwrites any earlier entry
                // for that same EXISTS.
                embeddedContext.ObjectIdSchemaHoists[hoistingExists] = new TSqlObjectIdSchemaHoist(
                    schemaColumn,
                    TSqlObjectIdRuntimeName.SchemaExpression(
                        hoistedNameText,
                        "UPPER(SPLIT_PART(TO_VARCHAR(GET_PATH(PARSE_JSON(CURRENT_SCHEMAS()), '[0]')), '.', 2))"));
                return presence;
            }

            // Inside a hoisting EXISTS, any name that is not a bare parameter is declined instead
            // of falling through to the general path.
            return Decline(node, column, objectIdCall, localCtx, ctx);
        }

        if (name is null
            || !IsRepeatableName(
                name, TSqlSystemObjectKindColumns.HasStaticObjectIdLowering(localCtx.CatalogKey))) {
            return Decline(node, column, objectIdCall, localCtx, ctx);
        }

        // The same printed text is passed to the schema, object-name and guard builders.
        var nameText = CommonUtils.PrettyPrint(
                name, ctx.CurrentFileLocator, true)
            .Trim();
        // A null from the builder is turned into a decline.
        return TSqlObjectIdExistenceSynthesizer.BuildCatalogRowMatch(
                schemaColumn,
                objectNameColumn,
                TSqlObjectIdRuntimeName.SchemaExpression(nameText),
                TSqlObjectIdRuntimeName.ObjectNameExpression(nameText),
                TSqlObjectIdRuntimeName.AnswerableGuard(nameText))
            ?? Decline(node, column, objectIdCall, localCtx, ctx);
    }

    /// <summary>
    /// Applies the predicate's name rule to converted nodes: SqlConcatenation takes the place of
    /// SqlPlus, and host parameter binds take the place of @ names.
    /// </summary>
    private static bool IsRepeatableName(SqlExpr name, bool variableOnly)
    {
        if (variableOnly) {
            return IsVariableBind(name);
        }

        return TSqlSystemObjectKindObjectIdPredicate.AreAllConcatenationOperandsAdmitted<SqlConcatenation>(
            name,
            operand => IsVariableBind(operand)
                || TSqlSystemObjectKindObjectIdPredicate.IsBracketQuotedNameLiteral(operand));
    }

    private static bool IsVariableBind(SqlExpr expression)
    {
        // The bind's identifier may be either an @ name or a plain single name.
        return expression is SqlHostParameterName
        {
            Identifier: TSqlAtNameExpr or SqlSingleNameExpr
        };
    }

    // OBJECT_ID's arguments. The rewrite targets the canonical 'column = OBJECT_ID(name)' shape
    // in either operand order.
    private static bool TryGetConvertedOperands(
        SqlEql node,
        out TSqlSingleNameExpr? column,
        out SqlFunctionExpr? objectIdCall)
    {
        (column, objectIdCall) = node.Left switch {
            TSqlSingleNameExpr left when node.Right is SqlFunctionExpr call => (left, call),
            SqlFunctionExpr call when node.Right is TSqlSingleNameExpr right => (right, call),
            _ => (null, null)
        };
        // The callee's name is not checked again here; only the arity is.
        return column is not null
            && objectIdCall?.ArgumentList?.Arguments?.Count == 1;
    }

    /// <summary>
    /// Puts a column warning naming the source object on the column and an
    /// UnrecognizedSystemFunction issue on the call, then returns the original node so the
    /// comparison stays in the output.
    /// </summary>
    private SqlExpr Decline(
        SqlEql node,
        TSqlSingleNameExpr column,
        SqlFunctionExpr objectIdCall,
        TSqlSystemObjectKindObjectIdContext localCtx,
        TSqlToSnowContext ctx)
    {
        SystemColumnTranslationWarning.Decline(
            column, ctx, EwiProcessor,
            column.GetName(NameFormat.Ansi), localCtx.SourceObjectName);
        EwiProcessor
            .AddEwiDecoration(objectIdCall, ctx, IssueName.UnrecognizedSystemFunction, args: ["OBJECT_ID"]);
        return node;
    }
}
