using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

internal static class DsxIncomingFromClause
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Creates a DBT FROM clause from the incoming entities of <paramref name="transformation"/>.
    /// </summary>
    public static SqlFromClause? TryCreate(
        Transformation transformation,
        IEtlIrToDbtContext ctx,
        string? aliasName = null)
    {
        // Every incoming entity becomes its own FROM element; several entities give a comma list
        // in which only the first element carries the alias.
        var fromElements = new List<SqlFromElement>();
        var incomingEntities = ctx.GetIncomingEntities(transformation);
        foreach (var entity in incomingEntities)
        {
            var elementAlias = fromElements.Count == 0 ? aliasName : null;
            // Source entities are read through a source call rather than a model reference.
            if (entity is Source)
            {
                fromElements.Add(BaseEtlElementTranslator.CreateSourceCall(entity.Name, elementAlias));
                continue;
            }

            var sourceModel = ctx.GetSourceModelNameForRelation(entity, transformation);
            // The model kind comes from the transformation, not the entity, so all non-source
            // entities share one kind.
            fromElements.Add(BaseEtlElementTranslator.CreateTableRef(sourceModel, ctx.GetIncomingModelKind(transformation), ctx, elementAlias));
        }

        // Returns null rather than an empty FROM clause when nothing flows in.
        return fromElements.Count > 0 ? Sql.FromClause(true, [.. fromElements]) : null;
    }
}
