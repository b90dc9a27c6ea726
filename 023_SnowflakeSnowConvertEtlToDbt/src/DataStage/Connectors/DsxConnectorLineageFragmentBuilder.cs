/*
 * Turns one DataStage connector stage into the SQL fragments that name the tables it reads or
 * writes. Enumerate checks the stage type, parses the stage's XML properties and resolves a SQL
 * dialect. It then passes a per-stage FragmentBuilder to the read branch or the write branch,
 * depending on whether the stage is a source or a target. Both branches feed the builder either
 * the stage's own SQL or a synthetic statement wrapped around its table name. Job-parameter
 * defaults are substituted first, and a fragment is dropped when an unresolved parameter would
 * name a table.
 */
using Snowflake.SnowConvert.Dsx.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Builds the embedded-SQL lineage fragments a database stage carries, so that
/// referenced schemas and tables are inventoried.
/// </summary>
public static class DsxConnectorLineageFragmentBuilder
{
    private const string FalseFlag = "0";
    private const int UpsertWriteMode = 4;
    private const string TablePlaceholder = "<table>";

    /// <summary>
    /// Matches a #token# in an identifier position: after a dot, after FROM, JOIN, INTO, UPDATE or
    /// TABLE, or before a dot. In "SELECT * FROM #SCH#.ORDERS WHERE D = #DT#" it matches "FROM
    /// #SCH#" but not "#DT#", so only SCH counts as naming an object.
    /// </summary>
    private static readonly Regex IdentifierPositionToken = new Regex(
        @"(?:\.\s*|\b(?:FROM|JOIN|INTO|UPDATE|TABLE)\s+)#[^#]*#|#[^#]*#\s*\.",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Stand-in for an unresolved token in a value position. A number is never a
    /// valid identifier, so nothing it replaces is mistaken for a table.
    /// </summary>
    private const string ValuePositionStandIn = "0";

    public static IReadOnlyList<EmbeddedSqlFragment> Enumerate(
        DsxJob job,
        DsxRecord stage,
        string projectId,
        string characterSet,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets,
        OdbcDialectMappingData odbcMapping,
        ILogger logger)
    {
        // A stage without a StageType or Identifier, or whose type is not a connector type, yields
        // an empty list rather than null. The failed XML parse and the unresolved dialect below
        // behave the same way.
        var stageType = stage.Property("StageType");
        var identifier = stage.Property("Identifier");
        if (stageType is null || identifier is null || !DsxConnectorDialects.IsConnectorStageType(stageType))
        {
            return Array.Empty<EmbeddedSqlFragment>();
        }

        var xml = DsxStageXmlProperties.TryParse(stage);
        if (xml is null)
        {
            return Array.Empty<EmbeddedSqlFragment>();
        }

        var dialect = DsxConnectorDialects.Resolve(stageType, xml.GetTrimmedString("Connection.DataSource"), odbcMapping, logger);
        if (dialect is null)
        {
            return Array.Empty<EmbeddedSqlFragment>();
        }

        var lineageId = DsxFullNameResolver.Resolve(job, projectId, identifier);
        var builder = new FragmentBuilder(lineageId, dialect.Value, job, parameterSets, logger);

        // Source is checked first, so it wins if both apply; a stage classified as neither returns
        // the empty list.
        if (DsxStageContextClassifier.IsSource(stage))
        {
            AddReadFragments(builder, xml, characterSet);
        }
        else if (DsxStageContextClassifier.IsTarget(stage))
        {
            AddWriteFragments(builder, xml, characterSet);
        }

        return builder.Fragments;
    }

    private static void AddReadFragments(FragmentBuilder builder, DsxStageXmlProperties xml, string? characterSet)
    {
        var selectStatement = DecodeSql(xml.GetTrimmedString("Usage.SQL.SelectStatement"), characterSet);
        // An Unreproducible decision matches no case below and adds nothing.
        var decision = DsxConnectorReadFork.Resolve(
            xml.GetTrimmedString("Usage.GenerateSQL"),
            selectStatement,
            xml.GetTrimmedString("Usage.ReadMode"));

        switch (decision.Kind)
        {
            case DsxConnectorReadKind.TablePath:
                builder.AddTableStatement(xml.GetTrimmedString("Usage.TableName"), "SELECT * FROM <table>", "TableRead");
                break;
            case DsxConnectorReadKind.QueryPath:
                builder.AddUserSql(selectStatement, "SelectStatement");
                break;
        }
    }

    private static void AddWriteFragments(FragmentBuilder builder, DsxStageXmlProperties xml, string? characterSet)
    {
        // True when GenerateSQL is exactly "0"; in that case the stage's own insert and update
        // statements are preferred over a synthetic statement.
        var generateSql = xml.GetTrimmedString("Usage.GenerateSQL") == FalseFlag;
        var tableName = xml.GetTrimmedString("Usage.TableName");

        if (generateSql)
        {
            // Without a TableName, the table listed under the update statement, then under the
            // insert statement, feeds the fallback below.
            tableName ??= xml.GetTrimmedString("Usage.SQL.UpdateStatement.Tables.Table")
                          ?? xml.GetTrimmedString("Usage.SQL.InsertStatement.Tables.Table");

            var insertStatement = DecodeSql(xml.GetTrimmedString("Usage.SQL.InsertStatement"), characterSet);
            var updateStatement = DecodeSql(xml.GetTrimmedString("Usage.SQL.UpdateStatement"), characterSet);
            // If either statement exists, only those are reported and the synthetic INSERT is
            // skipped; AddUserSql ignores whichever one is null.
            if (insertStatement is not null || updateStatement is not null)
            {
                builder.AddUserSql(insertStatement, "InsertStatement");
                builder.AddUserSql(updateStatement, "UpdateStatement");
                return;
            }
        }

        // Reached when GenerateSQL is not "0" or neither statement exists; a blank table name adds
        // nothing.
        builder.AddTableStatement(tableName, "INSERT INTO <table> DEFAULT VALUES", "TargetWrite");
        // Write mode 4 also records an UPDATE on the same table, so such a target yields both
        // TargetWrite and TargetUpdate fragments.
        if (xml.GetInt("Usage.WriteMode") == UpsertWriteMode)
        {
            builder.AddTableStatement(tableName, "UPDATE <table> SET LINEAGE_COLUMN = NULL", "TargetUpdate");
        }
    }

    /// <summary>
    /// Null passes through so callers can still test for a missing statement after decoding.
    /// </summary>
    private static string? DecodeSql(string? sql, string? characterSet)
    {
        return sql is null ? null : DsxUnicodeEscapeUtils.Decode(sql, characterSet);
    }

    /// <summary>
    /// Collects one stage's fragments; all of them share its lineage id and dialect, and
    /// substitution uses this stage's job and the shared parameter-set registry.
    /// </summary>
    private sealed class FragmentBuilder(
        string lineageId,
        SourceLanguage dialect,
        DsxJob job,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets,
        ILogger? logger)
    {
        public List<EmbeddedSqlFragment> Fragments { get; } = new();

        public void AddUserSql(string? sql, string attribute)
        {
            if (string.IsNullOrWhiteSpace(sql))
            {
                return;
            }

            // Tokens with a usable default are replaced; the rest stay in the text as #name# and
            // come back in unresolved.
            var (resolved, unresolved) = DsxJobParameterResolver.SubstituteDefaults(sql, job, parameterSets);
            // An unresolved token in a table position drops the whole statement with a warning.
            if (NamesObjectWithUnresolvedToken(resolved, unresolved, attribute))
            {
                return;
            }

            // Any tokens still unresolved sit in value positions and become 0, so "WHERE D = #DT#"
            // with DT unresolved becomes "WHERE D = 0".
            Add(StandInUnresolvedValues(resolved, unresolved), attribute);
        }

        public void AddTableStatement(string? tableName, string statementTemplate, string attribute)
        {
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return;
            }

            // Example: "#SCH#.ORDERS" with SCH defaulting to STG resolves to "STG.ORDERS", giving
            // "INSERT INTO STG.ORDERS DEFAULT VALUES" for TargetWrite.
            var (resolved, unresolved) = DsxJobParameterResolver.SubstituteDefaults(tableName!, job, parameterSets);
            if (unresolved.Count > 0)
            {
                // Naming the table is the whole point of the statement, so a table
                // whose name cannot be resolved is skipped rather than guessed.
                WarnSkipped(attribute, unresolved);
                return;
            }

            Add(statementTemplate.Replace(TablePlaceholder, resolved, StringComparison.Ordinal), attribute);
        }

        private static string StandInUnresolvedValues(string sql, IReadOnlyList<string> unresolved)
        {
            var result = sql;
            foreach (var token in unresolved)
            {
                result = result.Replace("#" + token + "#", ValuePositionStandIn, StringComparison.Ordinal);
            }

            return result;
        }

        private bool NamesObjectWithUnresolvedToken(string sql, IReadOnlyList<string> unresolved, string attribute)
        {
            if (unresolved.Count == 0)
            {
                return false;
            }

            // Only identifier-position matches are searched; their names are kept if unresolved
            // and deduplicated so the warning lists each name once.
            var namingToken = IdentifierPositionToken.Matches(sql)
                .SelectMany(match => DsxJobParameterResolver.ExtractTokenNames(match.Value))
                .Where(token => unresolved.Contains(token))
                .Distinct(StringComparer.Ordinal)
                .ToList();

            if (namingToken.Count == 0)
            {
                return false;
            }

            WarnSkipped(attribute, namingToken);
            return true;
        }

        private void WarnSkipped(string attribute, IReadOnlyList<string> tokenNames)
        {
            logger?.LogWarning(
                "[DataStage Lineage] Skipping the {Attribute} of {LineageId}: job parameter(s) {Tokens} name a table and have no default value.",
                attribute,
                lineageId,
                string.Join(", ", tokenNames));
        }

        private void Add(string sql, string attribute)
        {
            // The path joins lineage id, attribute and ".sql" with dots, so lineage id X with
            // TargetWrite gives "X.TargetWrite.sql".
            Fragments.Add(new EmbeddedSqlFragment(
                sql,
                lineageId,
                lineageId + "." + attribute + ".sql",
                null,
                dialect));
        }
    }
}
