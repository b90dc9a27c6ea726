/*
 * For BigQuery sources only, builds a map from each expression name to the base connection model
 * its M query resolves to, and stores it in the context's BaseConnectionsByExpressionName.
 * CollectBaseConnections clears that map. It then scans the model's shared expressions, followed
 * by the queries saved in the unapplied-changes file. Both scans pass each name and its M lines to
 * TryRecordBaseConnection. The unapplied scan skips names already in the map, so a model
 * expression wins over an unapplied query with the same name. The class is a lazily created
 * singleton that reuses the shared M query reader and unapplied-changes service.
 */
using System;
using Miberia.Snow.Common;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

public class PbiBaseConnectionCollectorService
{
    private static readonly Lazy<PbiBaseConnectionCollectorService> LazyInstance = new Lazy<PbiBaseConnectionCollectorService>(() => new PbiBaseConnectionCollectorService());
    private readonly TblSafeMQueryReader mQueryReader = TblSafeMQueryReader.Instance;
    private readonly UnappliedChangesRepointingService unappliedChangesRepointingService = UnappliedChangesRepointingService.Instance;

    public static PbiBaseConnectionCollectorService Instance => LazyInstance.Value;

    public void CollectBaseConnections(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, string unappliedChangesTemporaryPath = null)
    {
        // Clearing comes before the language check, so a non-BigQuery run leaves the map empty
        // instead of keeping entries from an earlier call with the same context.
        pbiRepointingContext.BaseConnectionsByExpressionName.Clear();
        if (pbiRepointingContext.SourceLanguage != SourceLanguage.BigQuery)
        {
            return;
        }
        ScanExpressionNodes(pbiRepointingContext, readerFactory, pbiRepointingContext.CurrentTablesInExpressions);
        ScanUnappliedChanges(pbiRepointingContext, readerFactory, unappliedChangesTemporaryPath);
    }

    private void ScanExpressionNodes(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, JsonArray expressions)
    {
        if (expressions == null)
        {
            return;
        }
        foreach (JsonNode item in expressions)
        {
            // Entries with a missing or empty name are skipped because the map is keyed by name; a
            // later entry with the same name overwrites an earlier one.
            string text = item?["name"]?.AsValue()!.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                JsonNode node = item?["expression"];
                JsonArray sourceMQuery = mQueryReader.GetSafeMQuerySource(node);
                TryRecordBaseConnection(pbiRepointingContext, readerFactory, text, sourceMQuery);
            }
        }
    }

    private void ScanUnappliedChanges(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, string unappliedChangesTemporaryPath)
    {
        // Without a path there are no unapplied changes to read, so only the model's expressions
        // contribute.
        if (string.IsNullOrEmpty(unappliedChangesTemporaryPath))
        {
            return;
        }
        JsonNode unappliedData = unappliedChangesRepointingService.TryLoadUnappliedChanges(unappliedChangesTemporaryPath);
        JsonArray jsonArray = null;
        if (unappliedData != null)
        {
            jsonArray = unappliedChangesRepointingService.GetQueriesArray(unappliedData);
        }
        if (jsonArray == null)
        {
            return;
        }
        foreach (JsonNode item in jsonArray)
        {
            if (item != null)
            {
                string text = item["name"]?.ToString();
                if (!string.IsNullOrEmpty(text) && !pbiRepointingContext.BaseConnectionsByExpressionName.ContainsKey(text))
                {
                    // Unapplied queries keep their M text under "text", whereas model expressions
                    // use "expression".
                    var safeMQuerySource = mQueryReader.GetSafeMQuerySource(item["text"]);
                    TryRecordBaseConnection(pbiRepointingContext, readerFactory, text, safeMQuerySource);
                }
            }
        }
    }

    private void TryRecordBaseConnection(PbiRepointingContext pbiRepointingContext, QueryReaderFactory readerFactory, string expressionName, JsonArray sourceMQuery)
    {
        // An empty or missing source gives the connector reader nothing to parse.
        if (sourceMQuery == null || sourceMQuery.Count == 0)
        {
            return;
        }
        string mQueryText = TblSafeMQueryReader.GetMQueryText(sourceMQuery, Environment.NewLine);
        // A query that connects to more than one database has no single base connection, so it is
        // left out of the map.
        if (PbiConnectorReaderHelper.Instance.HasMultipleDatabaseConnections(mQueryText))
        {
            return;
        }
        MQueryUnit connectorReader = readerFactory.GetConnectorReader(pbiRepointingContext.SourceLanguage.ToString(), mQueryText);
        // Only readers whose repointing model is a base connection model are recorded; a null
        // reader or any other model leaves the name unmapped.
        if (connectorReader?.GetRepointingModel() is PbiBaseConnectionRepointingModel pbiBaseConnectionRepointingModel)
        {
            pbiRepointingContext.BaseConnectionsByExpressionName[expressionName] = pbiBaseConnectionRepointingModel;
        }
    }
}
