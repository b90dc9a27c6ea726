namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Lineage classification values used by the Informatica PowerCenter converters
/// and the lineage report post-processor. Centralising the literals keeps
/// producer (converter) and consumer (report) in lockstep.
/// </summary>
public static class InfPcLineageConstants
{
    // PC legacy Stored Procedure transformation SERVERNAME resolves to a database object-style
    // referenced type on both level pairs:
    //   - Detailed: SourceComponentType or TargetComponentType = STORED PROCEDURE
    //   - Overview: SourceNodeType or TargetNodeType = STORED PROCEDURE
    // Reference: https://docs.informatica.com/data-integration/powercenter/10-5/transformation-guide/stored-procedure-transformation/overview-of-the-stored-procedure-transformation.html
    public const string StoredProcedureReferenceType = "STORED PROCEDURE";

    // PC legacy Stored Procedure as Pre/Post SQL UX: SQL is free text on the mapping, typically
    // EXEC <db>.dbo.<sp> @p = ? — reporter emits synthetic CALL from Mapping → stored procedure.
    public const string CallRelationType = "CALL";
}
