using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for SSIS Recordset Destination to DBT format.
/// The DBT equivalent is a marts query materialized as a table
/// that selects the transformation's recordset column names.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SsisRecordsetDestinationTranslator : BaseGenericTransformationTranslator<RecordsetDestinationTransformation>
{
    /// <summary>
    /// Translate a Recordset Destination into a DBT marts query (table).
    /// </summary>
    /// <param name="destination">The Recordset Destination IR object</param>
    /// <param name="ctx">The SSIS to DBT context</param>
    /// <returns>A MartQueryForDbt materialized as a table with a SELECT of the recordset columns</returns>
    protected override ITranslationResult[] Translate(RecordsetDestinationTransformation destination, IEtlIrToDbtContext ctx)
    {
        // Step 1: CTE over the upstream mart
        var cte = CreateCteFromInput(destination, ctx);

        // Step 2: SELECT <columns> FROM "{{ ref('<upstream_model>') }}" AS "__SConv_Src"
        var columnExpressions = new List<SqlExpr>();
        // Each column is qualified with the source alias so names match the aliased FROM below.
        foreach (var columnName in destination.RecordsetColumnNames)
        {
            columnExpressions.Add(Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(SourceDataAlias),
                Sql.SingleNameExpr(columnName)));
        }

        // Fallback to SELECT * when no recordset columns are known.
        if (columnExpressions.Count == 0)
        {
            // Unqualified star keeps every upstream column when no column list is known.
            columnExpressions.Add(Sql.SingleNameExpr("*"));
        }

        // Source name and alias come from the base class and must match the CTE name produced by
        // CreateCteFromInput.
        var selectBody = Sql.SelectBody(
            null,
            columnExpressions.ToArray(),
            [
                Sql.FromClause(true,
                    [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName),
                        [Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias))])]),
            ]);

        var select = Sql.Select(selectBody);
        var query = Sql.WithCte(select, null, (SqlWithElement[])[cte]);

        // Step 3: Materialize the marts query as a table in the destination's schema,
        // using the destination's TableName as the relation name.
        var metadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Table,
            TargetSchema: destination.SchemaName);

        // The model name identifies the dbt model, while TableName passed below sets the relation
        // created in SchemaName.
        var modelName = ctx.GetModelName(destination);
        return new ITranslationResult[] {
            new MartQueryForDbt(query, modelName, destination, metadata, destination.TableName)
        };
    }
}
