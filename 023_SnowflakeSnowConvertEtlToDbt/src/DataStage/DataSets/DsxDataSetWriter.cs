using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// One <c>.ds</c> writer: the job and stage that write a registry identity, their
/// canonical model name, and the column names their input pin declares.
/// </summary>
/// <param name="JobIdentifier">The writer job's <c>Identifier</c>.</param>
/// <param name="StageIdentifier">The DataSet write stage's <c>Identifier</c>.</param>
/// <param name="ModelName">The sanitised <c>Name</c> reference lineage wires to.</param>
/// <param name="ColumnNames">
/// The input pin's authored column names, for static source-schema resolution.
/// </param>
public record DsxDataSetWriter(
    string JobIdentifier,
    string StageIdentifier,
    string ModelName,
    IReadOnlyList<string> ColumnNames);
