/*
 * Gathers the source database names that the model's M queries read from, compared without regard
 * to case. CollectSourceDatabaseNames first asks the connector reader for the database of each
 * single-database M query in table partitions, shared expressions and the unapplied-changes file.
 * When multi-database support is on for BigQuery and a lineage lookup is given, it then checks
 * each partition and expression query against the schemas its extracted SQL file references. That
 * pass adds foreign databases and stores per-file primary overrides and foreign references on the
 * context. It drops a primary name only when every query that used it was moved to another
 * database.
 */
using System;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

public class PbiDatabaseCollectorService
{
    private static readonly Lazy<PbiDatabaseCollectorService> LazyInstance = new Lazy<PbiDatabaseCollectorService>(() => new PbiDatabaseCollectorService());
    private readonly TblSafeMQueryReader mQueryReader = TblSafeMQueryReader.Instance;
    private readonly UnappliedChangesRepointingService unappliedChangesRepointingService = UnappliedChangesRepointingService.Instance;
    public static PbiDatabaseCollectorService Instance => LazyInstance.Value;

    public IReadOnlyCollection<string> CollectSourceDatabaseNames(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, QueryReaderFactory readerFactory, PbiLineageReferenceLookup lineageLookup = null)
    {
        HashSet<string> dbNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        ScanTablesForDatabaseNames(pbiRepointingContext, readerFactory, dbNames);
        ScanExpressionsForDatabaseNames(pbiRepointingContext, readerFactory, dbNames);
        // Unapplied names are kept in their own set so they can seed stillNeededPrimaryNames; the
        // foreign-database pass reads only partitions and expressions, so without that seed those
        // names could look orphaned and be removed.
        HashSet<string> unappliedDbNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        ScanUnappliedChangesForDatabaseNames(pbiRepointingContext, parsedDataModelSchema, readerFactory, unappliedDbNames);
        dbNames.UnionWith(unappliedDbNames);
        // All three conditions must hold; otherwise the set from the plain scans is returned
        // unchanged.
        if (pbiRepointingContext.PbiMultiDbEnabled && pbiRepointingContext.SourceLanguage == SourceLanguage.BigQuery && lineageLookup != null)
        {
            HashSet<string> orphanedPrimaryCandidates = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            HashSet<string> stillNeededPrimaryNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            stillNeededPrimaryNames.UnionWith(unappliedDbNames);
            ScanEmbeddedQueriesForForeignDatabaseNames(pbiRepointingContext, parsedDataModelSchema, readerFactory, lineageLookup, dbNames, orphanedPrimaryCandidates, stillNeededPrimaryNames);
            // Removal waits until every query is scanned, so the outcome does not depend on scan
            // order. For example, query A's source proj1 may be replaced by promoted proj2 while
            // query B still reads proj1 with no effect. Then proj1 is both a candidate and still
            // needed, so it stays; if A were its only user, proj1 would be dropped.
            foreach (string orphanedName in orphanedPrimaryCandidates)
            {
                if (!stillNeededPrimaryNames.Contains(orphanedName))
                {
                    dbNames.Remove(orphanedName);
                }
            }
        }
        return dbNames;
    }

    private void ScanEmbeddedQueriesForForeignDatabaseNames(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, QueryReaderFactory readerFactory, PbiLineageReferenceLookup lineageLookup, HashSet<string> dbNames, HashSet<string> orphanedPrimaryCandidates, HashSet<string> stillNeededPrimaryNames)
    {
        // The input file name is combined with each query name to locate the extracted SQL file
        // whose lineage references are looked up.
        string relativePbitPath = parsedDataModelSchema.InputFileName;
        ScanTablesForForeignDatabases(pbiRepointingContext, readerFactory, lineageLookup, relativePbitPath, dbNames, orphanedPrimaryCandidates, stillNeededPrimaryNames);
        ScanExpressionsForForeignDatabases(pbiRepointingContext, readerFactory, lineageLookup, relativePbitPath, dbNames, orphanedPrimaryCandidates, stillNeededPrimaryNames);
    }

    private void ScanTablesForForeignDatabases(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, PbiLineageReferenceLookup lineageLookup, string relativePbitPath, HashSet<string> dbNames, HashSet<string> orphanedPrimaryCandidates, HashSet<string> stillNeededPrimaryNames)
    {
        if (pbiRepointingContext.CurrentTables == null)
        {
            return;
        }
        foreach (JsonNode item in pbiRepointingContext.CurrentTables)
        {
            // Nameless tables fall back to "_NO_NAME_" so a SQL file name can still be built for
            // them.
            string queryName = item?["name"]?.AsValue()!.ToString() ?? "_NO_NAME_";
            JsonArray partitions = item?["partitions"]?.AsArray();
            if (partitions == null)
            {
                continue;
            }
            foreach (JsonNode item2 in partitions)
            {
                JsonNode sourceQueryJsonNode = item2?["source"]?["expression"];
                // Only partitions whose source expression is a JSON array of lines are inspected;
                // other shapes are skipped.
                if (sourceQueryJsonNode is JsonArray)
                {
                    JsonArray sourceMQuery = mQueryReader.GetSafeMQuerySource(sourceQueryJsonNode);
                    TryDetectForeignDatabases(pbiRepointingContext, readerFactory, lineageLookup, relativePbitPath, queryName, sourceMQuery, dbNames, orphanedPrimaryCandidates, stillNeededPrimaryNames);
                }
            }
        }
    }

    private void ScanExpressionsForForeignDatabases(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, PbiLineageReferenceLookup lineageLookup, string relativePbitPath, HashSet<string> dbNames, HashSet<string> orphanedPrimaryCandidates, HashSet<string> stillNeededPrimaryNames)
    {
        if (pbiRepointingContext.CurrentTablesInExpressions == null)
        {
            return;
        }
        foreach (JsonNode item in pbiRepointingContext.CurrentTablesInExpressions)
        {
            string queryName = item?["name"]?.AsValue()!.ToString() ?? "_NO_NAME_";
            JsonNode expressionNode = item?["expression"];
            JsonArray safeMQuerySource = mQueryReader.GetSafeMQuerySource(expressionNode);
            TryDetectForeignDatabases(pbiRepointingContext, readerFactory, lineageLookup, relativePbitPath, queryName, safeMQuerySource, dbNames, orphanedPrimaryCandidates, stillNeededPrimaryNames);
        }
    }

    private void TryDetectForeignDatabases(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, PbiLineageReferenceLookup lineageLookup, string relativePbitPath, string queryName, JsonArray sourceMQuery, HashSet<string> dbNames, HashSet<string> orphanedPrimaryCandidates, HashSet<string> stillNeededPrimaryNames)
    {
        if (sourceMQuery == null || sourceMQuery.Count == 0)
        {
            return;
        }
        // Null lines become empty strings, so ["let", null, "in"] joins into three lines with a
        // blank middle one.
        string sourceMQueryJoined = string.Join(Environment.NewLine, sourceMQuery.Select((JsonNode x) => (x != null) ? x.ToString() : null ?? string.Empty));
        // Queries that mix several database connections are skipped here, as in the plain scan.
        if (PbiConnectorReaderHelper.Instance.HasMultipleDatabaseConnections(sourceMQueryJoined))
        {
            return;
        }
        MQueryUnit connectorReader = readerFactory.GetConnectorReader(pbiRepointingContext.SourceLanguage.ToString(), sourceMQueryJoined);
        // Unlike TryExtractDatabaseName, this pass uses only query repointing models with a
        // non-blank source database.
        if (connectorReader?.GetRepointingModel() is not PbiQueryRepointingModel pbiQueryRepointingModel || string.IsNullOrWhiteSpace(pbiQueryRepointingModel.SourceDbName))
        {
            return;
        }
        string sqlRelativeFileName = PbiFileHandler.GetExtractedSqlRelativeFileName(relativePbitPath, queryName);
        ForeignDatabaseDetectionResult result = PbiForeignDatabaseDetector.DetectForeignDatabases(lineageLookup.GetReferencesForFile(sqlRelativeFileName), pbiQueryRepointingModel.SourceDbName, pbiRepointingContext.CurrentRenamingData);
        // A result with no effect means the query keeps its own database, so that name must
        // survive the orphan pruning.
        if (!result.HasAnyEffect)
        {
            stillNeededPrimaryNames.Add(pbiQueryRepointingModel.SourceDbName);
            return;
        }
        // A promoted name replaces the query's own source for this SQL file. It is added to the
        // result and recorded as the file's primary override, and the old source becomes an orphan
        // candidate.
        if (result.PromotedPrimaryDbName != null)
        {
            dbNames.Add(result.PromotedPrimaryDbName);
            stillNeededPrimaryNames.Add(result.PromotedPrimaryDbName);
            pbiRepointingContext.PrimaryDatabaseOverrideByFile[sqlRelativeFileName] = result.PromotedPrimaryDbName;
            orphanedPrimaryCandidates.Add(pbiQueryRepointingModel.SourceDbName);
        }
        else
        {
            stillNeededPrimaryNames.Add(pbiQueryRepointingModel.SourceDbName);
        }
        if (result.ForeignReferences.Count == 0)
        {
            return;
        }
        // Each foreign database is added to the result and protected from pruning, and the whole
        // list is stored for the file, replacing any earlier entry under the same key.
        foreach (ForeignDatabaseReference foreignReference in result.ForeignReferences)
        {
            dbNames.Add(foreignReference.SourceDbName);
            stillNeededPrimaryNames.Add(foreignReference.SourceDbName);
        }
        pbiRepointingContext.ForeignDatabaseReferencesByFile[sqlRelativeFileName] = result.ForeignReferences;
    }

    private void ScanTablesForDatabaseNames(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, HashSet<string> dbNames)
    {
        if (pbiRepointingContext.CurrentTables == null)
        {
            return;
        }
        foreach (JsonNode item in pbiRepointingContext.CurrentTables)
        {
            JsonArray partitions = item?["partitions"]?.AsArray();
            if (partitions == null)
            {
                continue;
            }
            foreach (JsonNode item2 in partitions)
            {
                JsonNode sourceQueryJsonNode = item2?["source"]?["expression"];
                // Only array expressions are read, matching the table scan in the foreign-database
                // pass.
                if (!(sourceQueryJsonNode is JsonArray))
                {
                    continue;
                }
                var safeMQuerySource = mQueryReader.GetSafeMQuerySource(sourceQueryJsonNode);
                TryExtractDatabaseName(pbiRepointingContext, readerFactory, safeMQuerySource, dbNames);
            }
        }
    }

    private void ScanExpressionsForDatabaseNames(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, HashSet<string> dbNames)
    {
        if (pbiRepointingContext.CurrentTablesInExpressions == null)
        {
            return;
        }
        foreach (JsonNode item in pbiRepointingContext.CurrentTablesInExpressions)
        {
            JsonNode expressionNode = item?["expression"];
            JsonArray safeMQuerySource = mQueryReader.GetSafeMQuerySource(expressionNode);
            TryExtractDatabaseName(pbiRepointingContext, readerFactory, safeMQuerySource, dbNames);
        }
    }

    private void ScanUnappliedChangesForDatabaseNames(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, QueryReaderFactory readerFactory, HashSet<string> dbNames)
    {
        // The unapplied-changes data is located from the schema's temporary path; a null result
        // adds no names.
        JsonNode unappliedData = unappliedChangesRepointingService.TryLoadUnappliedChanges(parsedDataModelSchema.TemporaryPath);
        if (unappliedData == null)
        {
            return;
        }
        JsonArray queriesArray = unappliedChangesRepointingService.GetQueriesArray(unappliedData);
        if (queriesArray == null || queriesArray.Count == 0)
        {
            return;
        }
        foreach (JsonNode item in queriesArray)
        {
            if (item != null)
            {
                JsonArray safeMQuerySource = mQueryReader.GetSafeMQuerySource(item["text"]);
                TryExtractDatabaseName(pbiRepointingContext, readerFactory, safeMQuerySource, dbNames);
            }
        }
    }

    private void TryExtractDatabaseName(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, JsonArray sourceMQuery, HashSet<string> dbNames)
    {
        if (sourceMQuery == null || sourceMQuery.Count == 0)
        {
            return;
        }
        // Same join as in TryDetectForeignDatabases: null lines become blank ones.
        string originalMQueryJoined = string.Join(Environment.NewLine, sourceMQuery.Select((JsonNode x) => (x != null) ? x.ToString() : null ?? string.Empty));
        if (PbiConnectorReaderHelper.Instance.HasMultipleDatabaseConnections(originalMQueryJoined))
        {
            return;
        }
        MQueryUnit connectorReader = readerFactory.GetConnectorReader(pbiRepointingContext.SourceLanguage.ToString(), originalMQueryJoined);
        if (connectorReader != null)
        {
            // Any base repointing model is accepted here, not just query models, and a blank
            // database name is ignored.
            string name = (connectorReader.GetRepointingModel() as PbiBaseRepointingModel)?.SourceDbName;
            if (!string.IsNullOrWhiteSpace(name))
            {
                dbNames.Add(name);
            }
        }
    }
}
