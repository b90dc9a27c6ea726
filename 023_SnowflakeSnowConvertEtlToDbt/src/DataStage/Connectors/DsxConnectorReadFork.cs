using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Resolves which statement a database stage executes on its <b>read</b> path.
/// </summary>
/// <remarks>
/// A PL/SQL read (<c>ReadMode=1</c>) cannot be reproduced. <c>GenerateSQL=1</c>
/// reads the table; <c>GenerateSQL=0</c>, or no <c>GenerateSQL</c> with a
/// <c>SelectStatement</c>, runs the query.
/// </remarks>
public static class DsxConnectorReadFork
{
    private const string TrueFlag = "1";
    private const string FalseFlag = "0";

    /// <summary>
    /// Rules are tried in order and the number passed records which one fired. ReadMode=1 is
    /// checked before GenerateSQL, so a PL/SQL read overrides a table flag.
    /// </summary>
    public static DsxConnectorReadDecision Resolve(
        string? generateSql,
        string? selectStatement,
        string? readMode)
    {
        var hasSelect = !string.IsNullOrWhiteSpace(selectStatement);

        if (readMode == TrueFlag)
        {
            return new DsxConnectorReadDecision(DsxConnectorReadKind.Unreproducible, 1, "ReadMode=1 (PL/SQL read)", null);
        }

        if (generateSql == TrueFlag && hasSelect)
        {
            // The select statement is carried along even though the table is read.
            return new DsxConnectorReadDecision(DsxConnectorReadKind.TablePath, 2, null, selectStatement);
        }

        if (generateSql == TrueFlag)
        {
            return new DsxConnectorReadDecision(DsxConnectorReadKind.TablePath, 3, null, null);
        }

        if (generateSql == FalseFlag)
        {
            return new DsxConnectorReadDecision(DsxConnectorReadKind.QueryPath, 4, null, null);
        }

        // A GenerateSQL value other than "0" or "1", or absent with no select statement, falls
        // through to rule 6.
        if (generateSql is null && hasSelect)
        {
            return new DsxConnectorReadDecision(DsxConnectorReadKind.QueryPath, 5, null, null);
        }

        return new DsxConnectorReadDecision(
            DsxConnectorReadKind.Unreproducible, 6, "no GenerateSQL, TableName, or SelectStatement", null);
    }
}
