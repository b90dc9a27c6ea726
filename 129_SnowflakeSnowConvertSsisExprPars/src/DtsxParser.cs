/*
 * Loads an SSIS package file into a DtsxSource and attaches a connection string to each data-flow
 * component that references a connection manager. Load parses the XML with the optional
 * embedded-SQL parser, then ParseAndProcessFromXDocument fills a DTSID map from sibling ".conmgr"
 * files and searches the tree once. That search collects connection strings by DTSID and RefId,
 * and groups components by the manager ID they reference. The groups are then resolved against
 * those maps and saved as decorations on a rebuilt source. ParseFromString skips this linking.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.Ora.Script.Parser;
using Miberia.Transact.Script.Parser;
using Snowflake.SnowConvert.Dtsx.AST;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SsisExpr.Parser;

public class DtsxParser : IRepoLoader
{
    /// <summary>
    /// Manager IDs ending with this suffix are trimmed before lookup, e.g. "{A1}:external" is
    /// looked up as "{A1}".
    /// </summary>
    private const string ExternalConnectionStringIndicator = ":external";
    /// <summary>
    /// Decoration key under which each component's resolved connection string is saved.
    /// </summary>
    private const long ConnectionStringDecorationKey = 639040974284104370L;
    
    /// <summary>
    /// "Oracle" selects the Oracle parser, any other non-empty value selects T-SQL, and null or
    /// empty leaves ScriptParser untouched.
    /// </summary>
    public string SqlSourceLanguage { get; set; }
    public IScriptParser ScriptParser { get; set; }
    public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;
    internal ILogger Logger;

    /// <summary>
    /// Always returns true. XmlException or ArgumentException yields an empty package that carries
    /// the exception message, while any other exception propagates.
    /// </summary>
    public bool Load(string itemName, in LoadContext context, out LoaderResult result)
    {
        CreateEmbeddedSqlParser();
        DtsxSource dtsxSource;
        try
        {
            dtsxSource = ParseAndProcessFromXDocument(itemName, XDocument.Load(itemName));
        }
        catch (System.Exception ex) when (ex is System.Xml.XmlException or System.ArgumentException)
        {
            // An unreadable package (not XML, or an element the loader refuses) stands as an empty one carrying its
            // reason, so the runner reports it by name.
            var empty = new DtsxSource(itemName, DtsxExecutable.ReadFrom(XElement.Parse("<DTS:Executable xmlns:DTS=\"www.microsoft.com/SqlServer/Dts\" DTS:refId=\"Package\" DTS:ExecutableType=\"Microsoft.Package\" />"), ScriptParser));
            var builder = empty.ToBuilder();
            // The reason is saved on the empty package's root through a builder, and the rebuilt
            // source becomes the result.
            builder.GetDecoration<string>(Snowflake.SnowConvert.Dtsx.Tools.SsisEtlDecorations.LoadFailureReasonKey).Save(empty.Root, ex.Message);
            result = new LoaderResult((DtsxSource)builder.ToSource());
            return true;
        }
        result = new LoaderResult(dtsxSource);
        return true;
    }

    /// <summary>
    /// Runs synchronously and returns an already completed task.
    /// </summary>
    public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
    {
        Load(itemName, context, out var result);
        return Task.FromResult(result);
    }

    public DtsxSource ParseAndProcessFromXDocument(string fileNameToUse, XDocument xmlDocumentInstance)
    {
        var dtsxCompound = DtsxExecutable.ReadFrom(xmlDocumentInstance.Root, ScriptParser);
        var result = new DtsxSource(fileNameToUse, dtsxCompound);
        var pendingAssignments = new Dictionary<string, List<DtsxComponent>>();
        var connectionManagerInfo = new Dictionary<string, string>();
        var connectionManagerInfoRefId = new Dictionary<string, string>();

        // The ".conmgr" entries go in first, so managers declared inside the package overwrite any
        // with the same DTSID during the search.
        LoadConnectionStringInfo(fileNameToUse, connectionManagerInfo);

        CollectPendingDatabaseAssignments(connectionManagerInfo, connectionManagerInfoRefId, pendingAssignments, result);

        // A new source comes back only if some component referenced a manager; otherwise the same
        // instance is returned.
        result = ApplyPendingDatabaseAssignments(pendingAssignments, result, connectionManagerInfo, connectionManagerInfoRefId);

        return result;
    }

    private static DtsxSource ApplyPendingDatabaseAssignments(Dictionary<string, List<DtsxComponent>> pendingAssignments, DtsxSource source, Dictionary<string, string> connectionManagerInfo, Dictionary<string, string> connectionManagerInfoRefId)
    {
        if (pendingAssignments.Count > 0)
        {
            var builder = source.ToBuilder();

            foreach (var assignment in pendingAssignments)
            {
                var key = assignment.Key;
                if (key.EndsWith(ExternalConnectionStringIndicator))
                {
                    key = key.Substring(0, key.Length - ExternalConnectionStringIndicator.Length);
                }

                // A DTSID match wins over a RefId match. Keys found in neither map leave their
                // components without a decoration and raise no error.
                if (connectionManagerInfo.TryGetValue(key, out var connectionString))
                {
                    var connectionStringDecoration = builder.GetDecoration<string>(ConnectionStringDecorationKey);
                    foreach (var component in assignment.Value)
                    {
                        connectionStringDecoration.Save(component, connectionString);
                    }
                }
                else if (connectionManagerInfoRefId.TryGetValue(key, out var connectionStringByRefId))
                {
                    var connectionStringDecoration = builder.GetDecoration<string>(ConnectionStringDecorationKey);
                    foreach (var component in assignment.Value)
                    {
                        connectionStringDecoration.Save(component, connectionStringByRefId);
                    }
                }
            }

            // Saved decorations appear only in the source built here, so the caller must use the
            // returned value.
            source = (DtsxSource)builder.ToSource();
        }

        return source;
    }

    private static void CollectPendingDatabaseAssignments(Dictionary<string, string> connectionManagerInfo, Dictionary<string, string> connectionManagerInfoRefId, Dictionary<string, List<DtsxComponent>> pendingAssignments, DtsxSource source)
    {
        var searcher = new Searcher();
        // The two specs are combined so a single Execute pass handles both connection managers and
        // components.
        searcher.Spec = Spec.New<DtsxExecutableConnectionManager>(cm =>
        {
            // Managers with no connection manager data or no connection string are skipped.
            if (cm.ObjectData.ConnectionManager.Value?.ConnectionString.Value?.AsString() is { } connStr)
            {
                connectionManagerInfo[cm.DTSID.Value.AsString()] = connStr;

                if (cm.RefId.HasValue)
                {
                    connectionManagerInfoRefId[cm.RefId.Value.AsString()] = connStr;
                }
            }
        })
        | Spec.New<DtsxComponent>(c =>
        {
            // A component is added once per connection naming a manager, so two connections to one
            // manager add it twice to that list.
            foreach (var connection in c.Connections)
            {
                if (connection.ConnectionManagerID.HasValue)
                {
                    // The ID may still carry the ":external" suffix, which
                    // ApplyPendingDatabaseAssignments strips.
                    var connectionManagerId = connection.ConnectionManagerID.Value.Value.AsString();

                    if (!pendingAssignments.TryGetValue(connectionManagerId, out var components))
                    {
                        pendingAssignments[connectionManagerId] = components = new List<DtsxComponent>();
                    }
                    components.Add(c);
                }
            }
        });
        searcher.Execute(source.Root);
    }

    /// <summary>
    /// Scans every ".conmgr" file in the package's directory. Any exception logs a warning and ends
    /// the scan, keeping entries already added.
    /// </summary>
    private void LoadConnectionStringInfo(string itemName, Dictionary<string, string> connectionManagerInfo)
    {
        try
        {
            var connectionManagerDir = Path.GetDirectoryName(itemName);
            if (Directory.Exists(connectionManagerDir))
            {
                foreach (var file in Directory.GetFiles(connectionManagerDir, "*.conmgr"))
                {
                    using var reader = System.Xml.XmlReader.Create(file);
                    // The DTSID is reset per file, so a connection string is stored only after a
                    // ConnectionManager element in that file supplied a DTSID.
                    string dtsid = null;

                    while (reader.Read())
                    {
                        if (reader.IsStartElement() && reader.LocalName == "ConnectionManager"
                            && reader.MoveToAttribute("DTS:DTSID")
                            && reader.ReadAttributeValue()
                            && reader.HasValue)
                        {
                            dtsid = reader.Value;
                        }

                        if (reader.IsStartElement() && reader.LocalName == "ConnectionManager"
                            && reader.MoveToAttribute("DTS:ConnectionString")
                            && dtsid != null
                            && reader.ReadAttributeValue()
                            && reader.HasValue)
                        {
                            connectionManagerInfo[dtsid] = reader.Value;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Logger may be null, and the package still loads without external connection strings.
            Logger?.LogWarning(ex, "Failed to get connection string from connection managers for {filename}.", itemName);
        }
    }
    
    private void CreateEmbeddedSqlParser()
    {
        // A parser that is already set, preset or created on an earlier call, is kept.
        if (!string.IsNullOrEmpty(SqlSourceLanguage) && ScriptParser == null)
        {
            // The comparison is exact and case-sensitive, so "oracle" selects T-SQL.
            ScriptParser = SqlSourceLanguage == "Oracle" 
                ? new ScriptParser(null, false) 
                : new TSqlScriptParser(null, false);
        }
    }

    /// <summary>
    /// No connection linking or error handling happens here; XML errors reach the caller, and
    /// fileName only names the source.
    /// </summary>
    public DtsxSource ParseFromString(string xmlContents, string fileName = "dummy.dtsx")
    {
        CreateEmbeddedSqlParser();
        var xmlDocument = XDocument.Load(new StringReader(xmlContents));
        var dtsxCompound = DtsxExecutable.ReadFrom(xmlDocument.Root, ScriptParser);
        return new DtsxSource(fileName, dtsxCompound);
    }
}
