/*
 * Produces a placeholder dbt model for a transformation that could not be converted. Each output
 * column becomes either a pass-through of its origin column or a NULL literal, selected from the
 * incoming sources and models. The query is tagged with the not-converted issue and carries the
 * original transformation text. It is returned as one intermediate query under the context's model
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class UnsupportedTransformationTranslator : BaseEtlElementTranslator
{
    public override string TypeNameToApplyTo =>
        typeof(UnsupportedTransformation).FullName;

    /// <summary>
    /// Only UnsupportedTransformation instances are accepted, matching TypeNameToApplyTo. Any other
    /// transformation type throws InvalidOperationException.
    /// </summary>
    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
        => transformation is UnsupportedTransformation utransformation
            ? Translate(utransformation, ctx)
            : throw new InvalidOperationException();

    private ITranslationResult[] Translate(UnsupportedTransformation unsupportedTransformation, IEtlIrToDbtContext ctx)
    {
        var selectElements = new List<SqlExpr>();

        foreach (var outputColumn in unsupportedTransformation.OutputColumns)
        {
            var columnName = outputColumn.Name;

            // Names already wrapped in double quotes are left alone. Otherwise quotes are added
            // only when ShouldAddDoubleQuote asks for them, so a name is never quoted twice.
            if (!CommonUtils.StartsAndEndsWithDoubleQuotes(columnName)
                && CommonUtils.ShouldAddDoubleQuote(columnName))
            {
                columnName = $"\"{columnName}\"";
            }

            var columnExpr = Sql.ExprAlias(
                BuildColumnValueExpr(outputColumn),
                Sql.AsClause(
                    Sql.SimpleName(
                        Sql.IdentMultipleLines(columnName)),
                    aas: true));

            selectElements.Add(columnExpr);
        }

        var fromClause = CreateFromClause(unsupportedTransformation, ctx);

        var selectBody = Sql.SelectBody(
            null,
            selectElements.ToArray(),
            fromClause != null ? new[] { fromClause } : null);

        var select = Sql.Select(selectBody);

        // The issue is attached after the select is fully built, so it marks the whole query. Its
        // code and arguments come from the transformation itself.
        select = ctx.AddIssueToElement(
            select,
            unsupportedTransformation.IssueCodeForNotConverted,
            unsupportedTransformation.IssueArgs.ToArray());

        select = select.WithSourceText(unsupportedTransformation.OriginalTransformationText);

        var modelName = ctx.GetModelName(unsupportedTransformation);
        var metadata = new DbtArtifactMetadata();
        var intermediateQueryForDbt = new IntermediateQueryForDbt(select, modelName, unsupportedTransformation, metadata);

        return new ITranslationResult[] { intermediateQueryForDbt };
    }

    private static SqlExpr BuildColumnValueExpr(EtlToDbt.Models.Columns.Column outputColumn)
    {
        if (outputColumn is ColumnExpression columnExpression)
        {
            var passthroughOrigin = columnExpression.PassthroughOrigin;
            // A pass-through column copies its origin by name; for example, origin CustomerId
            // yields the bare column CustomerId. A null or empty origin, or any column that is not
            // a ColumnExpression, falls through to the NULL literal.
            if (passthroughOrigin is { Length: > 0 })
            {
                return Sql.SingleNameExpr(passthroughOrigin);
            }
        }

        return Sql.LiteralExpr(Sql.Literal(Miberia.AnsiSql.AST.LiteralValue.Null));
    }

    private static SqlFromClause CreateFromClause(UnsupportedTransformation unsupportedTransformation, IEtlIrToDbtContext ctx)
    {
        var incomingEntities = ctx.GetIncomingEntities(unsupportedTransformation);
        var fromElements = new List<SqlFromElement>();

        foreach (var entity in incomingEntities)
        {
            // Source entities are read through a source() call on their name. Every other entity
            // is referenced as a table named after its upstream model, with the kind the context
            // reports for it.
            if (entity is Source)
            {
                var sourceTableFunction = CreateSourceCall(entity.Name);
                fromElements.Add(sourceTableFunction);
            }
            else
            {
                var sourceModelName = ctx.GetSourceModelNameForRelation(entity, unsupportedTransformation);
                var tableRef = CreateTableRef(sourceModelName, ctx.GetReferencedModelKind(entity), ctx);
                fromElements.Add(tableRef);
            }
        }

        // All entities share one FROM clause. Returning null when there are none makes the select
        // above omit FROM entirely.
        return fromElements.Count == 0
            ? null
            : Sql.FromClause(true, fromElements.ToArray());
    }
}
