/*
 * Turns a relational object inventory into an importable Openflow (Apache NiFi) versioned flow
 * snapshot that reloads Snowflake landing tables from their relational sources. It also produces
 * one JSON table-mapping file per source database. Build keeps only resolved, snapshot-ingested
 * tables, groups them by server kind, server and database, and passes each group to
 * BuildSourceGroup. BuildSourceGroup returns a disabled process group, a parameter context and a
 * mapping asset. Every identifier comes from Id, a name-based UUID over a pipe-joined path, so
 * rebuilding the same inventory yields the same identifiers. Ordinal sorting of groups, tables,
 * properties and dictionaries keeps the emitted JSON stable.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

public static class DatabaseOpenflowVersionedFlowSnapshotEmitter
{
  /// <summary>
  /// Fixed name of the flow snapshot file. Mapping files instead use MappingFileNameFormat with the
  /// source group's 1-based index padded to three digits, e.g. index 2 gives 'SnowConvert Database
  /// Tables 002.json'.
  /// </summary>
  public const string FlowFileName = "SnowConvert Database Landing.json";
  public const string MappingFileNameFormat = "SnowConvert Database Tables {0:D3}.json";
  /// <summary>
  /// Version stamped on every bundle reference made through Bundle, for NiFi and Snowflake runtime
  /// artifacts alike.
  /// </summary>
  private const string BundleVersion = "2026.8.11.10";
  /// <summary>
  /// Seed for the root group and snapshot identifiers, and the prefix of every per-source identity
  /// string passed to Id.
  /// </summary>
  private const string RootIdentity = "snowconvert-database-land-flow";
  private const string RootGroupName = "SnowConvert Database Landing";
  private const string SharedParameterContextName = "SnowConvert database landing shared";
  /// <summary>
  /// Referenced from processor and service properties through ParameterReference; these names must
  /// match the ones declared in BuildSourceParameters.
  /// </summary>
  private const string MappingParameterName = "SOURCE_TABLE_MAPPING";
  private const string PasswordParameterName = "SOURCE_PASSWORD";
  /// <summary>
  /// Timer period of the GenerateFlowFile processor, so once started each source group reruns its
  /// full reload at this interval.
  /// </summary>
  private const string SnapshotInterval = "6 hours";
  /// <summary>
  /// Fixed namespace for CreateVersion5; changing it changes every generated identifier.
  /// </summary>
  private static readonly Guid IdentifierNamespace =
    new ("03be2051-aa70-5148-af29-c0941720ec31");
  /// <summary>
  /// The camelCase policy produces keys such as sourceTable, which the EvaluateJsonPath expressions
  /// read back as $.sourceTable and so on. Never keeps null members in the output instead of
  /// dropping them.
  /// </summary>
  private static readonly JsonSerializerOptions MappingSerializerOptions =
    new()
    {
      PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
      WriteIndented = true,
      DefaultIgnoreCondition = JsonIgnoreCondition.Never,
    };

  /// <summary>
  /// Returns null when no object qualifies, so callers must handle the case of nothing to emit.
  /// </summary>
  public static DatabaseOpenflowArtifactSet? Build(RelationalObjectContract contract)
  {
    ArgumentNullException.ThrowIfNull(contract);
    // Grouping relies on record value equality over kind, server and database. Groups are then
    // ordered by server kind and by ordinal server and database names, so each group's 1-based
    // index, and with it the file and context numbering, is deterministic. Tables inside a group
    // are ordered by schema, table and Id, which fixes the mapping file contents.
    var sourceGroups = contract.Objects
      .Where(IsSnapshotTable)
      .GroupBy(relationalObject => new DatabaseSourceIdentity(
        relationalObject.Identity.Server.Kind,
        relationalObject.Identity.Server.Value,
        relationalObject.Identity.Database))
      .OrderBy(group => group.Key.ServerKind)
      .ThenBy(group => group.Key.Server, StringComparer.Ordinal)
      .ThenBy(group => group.Key.Database, StringComparer.Ordinal)
      .Select((group, index) => BuildSourceGroup(
        group.Key,
        group
          .OrderBy(relationalObject => relationalObject.Identity.Schema, StringComparer.Ordinal)
          .ThenBy(relationalObject => relationalObject.Identity.Table, StringComparer.Ordinal)
          .ThenBy(relationalObject => relationalObject.Id, StringComparer.Ordinal),
        index + 1))
      .ToList();
    if (sourceGroups.Count == 0)
    {
      return null;
    }

    // The root group's only children are the per-source groups; it holds no processors of its own.
    var rootGroup = EmptyGroup(Id(RootIdentity, "group"), RootGroupName, 0, 0) with
    {
      ProcessGroups = sourceGroups.Select(group => group.ProcessGroup).ToList(),
    };
    // Keyed by context name in ordinal order. Add throws on a repeated name, but per-source names
    // carry distinct three-digit indexes and differ from the shared name.
    var parameterContexts =
      new SortedDictionary<string, OpenflowParameterContext>(StringComparer.Ordinal)
      {
        [SharedParameterContextName] = BuildSharedParameterContext(),
      };
    foreach (var sourceGroup in sourceGroups)
    {
      parameterContexts.Add(sourceGroup.ParameterContext.Name, sourceGroup.ParameterContext);
    }

    // Only the description, the root snapshot identifier and the group name are specific here; the
    // dictionaries are empty and the numeric metadata fields are zero.
    var rootSnapshot = new OpenflowVersionedFlowSnapshot(
      new SortedDictionary<string, object?>(StringComparer.Ordinal),
      new OpenflowFlowMetadata(
        0,
        "Replace Snowflake RAW landing tables with on-demand snapshots from relational sources.",
        Id(RootIdentity, "snapshot"),
        0,
        RootGroupName,
        0),
      rootGroup,
      "1.0",
      false,
      new SortedDictionary<string, object?>(StringComparer.Ordinal),
      parameterContexts);
    // The flow JSON and the mapping assets are returned together because each source parameter
    // context names a mapping file that must be uploaded alongside the imported flow.
    return new DatabaseOpenflowArtifactSet(
      FlowFileName,
      OpenflowVersionedFlowSnapshotEmitter.Serialize(rootSnapshot),
      sourceGroups.Select(group => group.MappingAsset).ToList());
  }

  /// <summary>
  /// Qualifies only resolved tables whose ingestion is active in snapshot mode and that have both
  /// an identity and a landing target. The null-forgiving accesses to Identity and
  /// Ingestion.Landing in BuildSourceGroup depend on these checks.
  /// </summary>
  private static bool IsSnapshotTable(RelationalObject? relationalObject)
    => relationalObject?.Kind == RelationalObjectKind.Table
      && relationalObject.ResolutionState == RelationalObjectResolutionState.Resolved
      && relationalObject.Identity is not null
      && relationalObject.Ingestion is { State: RelationalObjectIngestionState.Ingestion, Mode: RelationalObjectIngestionMode.Snapshot } ingestion
      && ingestion.Landing is not null;

  private static DatabaseSourceGroup BuildSourceGroup(
    DatabaseSourceIdentity source,
    IEnumerable<RelationalObject> relationalObjects,
    int index)
  {
    // Three-digit index shared by the parameter context name and the mapping file name, e.g. index
    // 7 gives '007'.
    var numericIndex = index.ToString("D3");
    // Identity prefix unique to this source. Each Id call appends a role, so identifiers differ
    // per source and per component yet repeat across runs.
    var sourceBase = $"{RootIdentity}|{source.ServerKind}|{source.Server}|{source.Database}";
    var groupId = Id(sourceBase, "group");
    var sourceDatabaseServiceId = Id(sourceBase, "source-database-service");
    var snowflakeServiceId = Id(sourceBase, "snowflake-service");
    var avroReaderId = Id(sourceBase, "avro-reader");
    var parameterContextName = $"SnowConvert database landing {numericIndex}";
    var mappingFileName =
      string.Format(System.Globalization.CultureInfo.InvariantCulture, MappingFileNameFormat, index);
    // One mapping row per table: the source name as schema.table (or the table alone) plus the
    // three-part landing target.
    var tableMappings = relationalObjects.Select(relationalObject => new DatabaseOpenflowTableMapping(
      BuildSourceTableName(relationalObject.Identity!),
      relationalObject.Ingestion!.Landing!.Database,
      relationalObject.Ingestion.Landing.Schema,
      relationalObject.Ingestion.Landing.Table)).ToList();
    // Group index 1 maps to Grid(0), so the first source sits at the origin.
    var position = Grid(index - 1);

    var generate = Id(sourceBase, "generate");
    var fetchMapping = Id(sourceBase, "fetch-mapping");
    var splitMapping = Id(sourceBase, "split-mapping");
    var extractMapping = Id(sourceBase, "extract-mapping");
    var truncate = Id(sourceBase, "truncate");
    var select = Id(sourceBase, "select");
    var insert = Id(sourceBase, "insert");

    // Starts the chain: on the primary node only, it emits one empty flow file per
    // SnapshotInterval, which triggers a reload of every table listed in this group's mapping.
    var generateProcessor = Processor(
      generate,
      groupId,
      "Run snapshot once",
      "org.apache.nifi.processors.standard.GenerateFlowFile",
      "nifi-standard-nar",
      0,
      0,
      Properties(("Batch Size", "1"), ("File Size", "0 B"), ("Unique FlowFiles", "false")),
      [],
      "PRIMARY",
      SnapshotInterval);
    // Reads the uploaded mapping asset whose path comes from the SOURCE_TABLE_MAPPING parameter.
    // Its error relationships are auto-terminated, so a missing or unreadable file ends that
    // trigger's run.
    var fetchMappingProcessor = Processor(
      fetchMapping,
      groupId,
      "Read table mapping asset",
      "org.apache.nifi.processors.standard.FetchFile",
      "nifi-standard-nar",
      320,
      0,
      Properties(
        ("File to Fetch", ParameterReference(MappingParameterName)),
        ("Completion Strategy", "None"),
        ("Move Destination Directory", null)
      ),
      ["failure", "not.found", "permission.denied"],
      "ALL",
      "0 sec");
    // Splits the JSON array so each table row travels as its own flow file through the rest of the
    // chain.
    var splitMappingProcessor = Processor(
      splitMapping,
      groupId,
      "One flow file per table",
      "org.apache.nifi.processors.standard.SplitJson",
      "nifi-standard-nar",
      640,
      0,
      Properties(("JsonPath Expression", "$[*]"), ("Null Value Representation", "empty string")),
      ["failure", "original"],
      "ALL",
      "0 sec");
    // Copies the four mapping fields into flow file attributes that later processors read through
    // ${...} expressions. Only the 'matched' output is connected onward.
    var extractMappingProcessor = Processor(
      extractMapping,
      groupId,
      "Read source and landing names",
      "org.apache.nifi.processors.standard.EvaluateJsonPath",
      "nifi-standard-nar",
      960,
      0,
      Properties(
        ("Destination", "flowfile-attribute"),
        ("Return Type", "auto-detect"),
        ("Path Not Found Behavior", "warn"),
        ("Null Value Representation", "empty string"),
        ("source.table", "$.sourceTable"),
        ("landing.database", "$.landingDatabase"),
        ("landing.schema", "$.landingSchema"),
        ("landing.table", "$.landingTable")
      ),
      ["failure", "unmatched"],
      "ALL",
      "0 sec");
    // Empties the landing table named by the attributes before the source is read, so each run
    // replaces the landing contents instead of appending to them.
    var truncateProcessor = Processor(
      truncate,
      groupId,
      "Empty landing table",
      "org.apache.nifi.processors.standard.PutSQL",
      "nifi-standard-nar",
      1280,
      0,
      Properties(
        ("JDBC Connection Pool", snowflakeServiceId),
        ("SQL Statement", "TRUNCATE TABLE ${landing.database}.${landing.schema}.${landing.table}"),
        ("Support Fragmented Transactions", "false"),
        ("Database Session AutoCommit", "false"),
        ("Rollback On Failure", "true")
      ),
      ["failure", "retry"],
      "ALL",
      "0 sec");
    // With zero row and batch limits, the whole source table comes out as one Avro flow file with
    // an embedded schema, which the Avro reader then consumes.
    var selectProcessor = Processor(
      select,
      groupId,
      "Read source table",
      "org.apache.nifi.processors.standard.ExecuteSQL",
      "nifi-standard-nar",
      1600,
      0,
      Properties(
        ("Database Connection Pooling Service", sourceDatabaseServiceId),
        ("SQL Query", "SELECT * FROM ${source.table}"),
        ("Max Rows Per FlowFile", "0"),
        ("Output Batch Size", "0"),
        ("Use Avro Logical Types", "true"),
        ("Compression Format", "NONE"),
        ("Normalize Table and Column Names", "false")
      ),
      ["failure"],
      "ALL",
      "0 sec");
    // Inserts the Avro records into the landing table with field names used unchanged. Extra
    // source fields are ignored, but landing columns with no matching field fail the insert.
    var insertProcessor = Processor(
      insert,
      groupId,
      "Write landing table",
      "org.apache.nifi.processors.standard.PutDatabaseRecord",
      "nifi-standard-nar",
      1920,
      0,
      Properties(
        ("Database Connection Pooling Service", snowflakeServiceId),
        ("Record Reader", avroReaderId),
        ("Statement Type", "INSERT"),
        ("Database Name", "${landing.database}"),
        ("Schema Name", "${landing.schema}"),
        ("Table Name", "${landing.table}"),
        ("Database Session AutoCommit", "false"),
        ("Rollback On Failure", "true"),
        ("Unmatched Field Behavior", "Ignore Unmatched Fields"),
        ("Unmatched Column Behavior", "Fail on Unmatched Columns"),
        ("Translate Field Names", "false"),
        ("Maximum Batch Size", "1000")
      ),
      ["failure", "retry", "success"],
      "ALL",
      "0 sec");

    // Falls back to '(default database)' when the identity has no database name, e.g. server 'db1'
    // with a blank database gives 'db1/(default database)'.
    var processGroupName =
      source.Server + "/(default database)";
    if (!string.IsNullOrWhiteSpace(source.Database))
    {
      processGroupName = source.Server + "/" + source.Database;
    }

    // The Processors list order does not define execution. The Connections list builds the chain
    // generate, fetch, split, extract, truncate, select, insert, and each connection passes only
    // the named relationship.
    var processGroup = EmptyGroup(groupId, processGroupName, position.X, position.Y) with
    {
      Comments = $"Run once to replace {tableMappings.Count} configured landing table snapshot(s).",
      ParameterContextName = parameterContextName,
      ControllerServices =
      [
        BuildSourceDatabaseService(groupId, sourceDatabaseServiceId),
        BuildSnowflakeService(groupId, snowflakeServiceId),
        BuildAvroReader(groupId, avroReaderId),
      ],
      Processors =
      [
        generateProcessor,
        fetchMappingProcessor,
        splitMappingProcessor,
        extractMappingProcessor,
        truncateProcessor,
        selectProcessor,
        insertProcessor,
      ],
      Connections =
      [
        Connection(sourceBase, "generate-fetch", groupId, generateProcessor, fetchMappingProcessor, ["success"]),
        Connection(sourceBase, "fetch-split", groupId, fetchMappingProcessor, splitMappingProcessor, ["success"]),
        Connection(sourceBase, "split-attributes", groupId, splitMappingProcessor, extractMappingProcessor, ["split"]),
        Connection(sourceBase, "attributes-truncate", groupId, extractMappingProcessor, truncateProcessor, ["matched"]),
        Connection(sourceBase, "truncate-select", groupId, truncateProcessor, selectProcessor, ["success"]),
        Connection(sourceBase, "select-insert", groupId, selectProcessor, insertProcessor, ["success"]),
      ],
    };
    // Lists the shared context as inherited, so the Snowflake parameters resolve inside this group
    // alongside its own source parameters.
    var parameterContext = new OpenflowParameterContext(
      "PARAMETER_CONTEXT",
      $"Runtime settings for {processGroupName}. Upload '{mappingFileName}' as the {MappingParameterName} asset.",
      [SharedParameterContextName],
      parameterContextName,
      BuildSourceParameters(mappingFileName));
    // Serialized once here; the resulting text must be uploaded under mappingFileName for
    // FetchFile to find it.
    var mappingJson =
      JsonSerializer.Serialize(tableMappings, MappingSerializerOptions);
    return new DatabaseSourceGroup(
      processGroup,
      parameterContext,
      new DatabaseOpenflowMappingAsset(mappingFileName, mappingJson));
  }

  /// <summary>
  /// Holds only the Snowflake parameters that BuildSnowflakeService references; every value is left
  /// empty for configuration after import.
  /// </summary>
  private static OpenflowParameterContext BuildSharedParameterContext()
    => new(
      "PARAMETER_CONTEXT",
      "Shared Snowflake landing connection settings inherited by every database source group.",
      [],
      SharedParameterContextName,
      new List<OpenflowParameter>
      {
        Parameter("SNOWFLAKE_ACCOUNT"),
        Parameter("SNOWFLAKE_AUTHENTICATION_STRATEGY"),
        Parameter("SNOWFLAKE_ROLE"),
        Parameter("SNOWFLAKE_USER"),
        Parameter("SNOWFLAKE_WAREHOUSE"),
      });

  /// <summary>
  /// Per-source connection parameters plus the mapping asset. The password entry is built directly
  /// rather than through Parameter because its fourth argument is true.
  /// </summary>
  private static IReadOnlyList<OpenflowParameter> BuildSourceParameters(string mappingFileName)
    => new List<OpenflowParameter>
    {
      Parameter("SOURCE_JDBC_DRIVER"),
      Parameter("SOURCE_JDBC_DRIVER_CLASS"),
      Parameter("SOURCE_JDBC_URL"),
      Parameter("SOURCE_USER"),
      new("Configure this value after importing the disabled flow.", PasswordParameterName, false, true, null),
      new("Upload '" + mappingFileName + "' as an Openflow parameter asset.", MappingParameterName, false, false, null),
    };

  /// <summary>
  /// Unquoted name inserted verbatim into the ExecuteSQL query, e.g. schema 'sales' and table
  /// 'Orders' give 'sales.Orders'; a blank schema yields just 'Orders'.
  /// </summary>
  private static string BuildSourceTableName(RelationalObjectIdentity identity)
    => string.IsNullOrWhiteSpace(identity.Schema)
      ? identity.Table
      : identity.Schema + "." + identity.Table;

  private static OpenflowParameter Parameter(string name)
    => new("Configure this value after importing the disabled flow.", name, false, false, null);

  /// <summary>
  /// Connection pool for the source database whose URL, driver class, driver location, user and
  /// password all come from parameter references. Only the Password descriptor is marked sensitive.
  /// </summary>
  private static OpenflowControllerService BuildSourceDatabaseService(
    string groupId,
    string identifier)
    => new("WARN", Bundle("org.apache.nifi", "nifi-dbcp-service-nar"),
      "Source authentication comes from the group parameter context. No credential material is generated.",
      "CONTROLLER_SERVICE",
      [new(Bundle("org.apache.nifi", "nifi-standard-services-api-nar"), "org.apache.nifi.dbcp.DBCPService")],
      groupId,
      identifier,
      "SourceDatabaseConnectionPool",
      Properties(
        ("Database Connection URL", ParameterReference("SOURCE_JDBC_URL")),
        ("Database Driver Class Name", ParameterReference("SOURCE_JDBC_DRIVER_CLASS")),
        ("Database Driver Locations", ParameterReference("SOURCE_JDBC_DRIVER")),
        ("Database User", ParameterReference("SOURCE_USER")),
        ("Password", ParameterReference(PasswordParameterName)),
        ("Password Source", "PASSWORD"),
        ("Max Total Connections", "8"),
        ("Maximum Idle Connections", "8"),
        ("Minimum Idle Connections", "0"),
        ("Max Wait Time", "500 millis"),
        ("Validation Query", null)
      ),
      Descriptors(
        ("Database Connection URL", false, false), ("Database Driver Class Name", false, false),
        ("Database Driver Locations", false, false), ("Database User", false, false),
        ("Password", false, true), ("Password Source", false, false), ("Max Total Connections", false, false),
        ("Maximum Idle Connections", false, false), ("Minimum Idle Connections", false, false),
        ("Max Wait Time", false, false), ("Validation Query", false, false)),
      "DISABLED", "org.apache.nifi.dbcp.DBCPConnectionPool");

  /// <summary>
  /// Snowflake connection shared by the truncate and insert processors. Account, warehouse, user,
  /// role and authentication strategy resolve from the shared context, and Private Key Service is
  /// the one descriptor flagged as identifying a controller service.
  /// </summary>
  private static OpenflowControllerService BuildSnowflakeService(
    string groupId,
    string identifier)
    => new("WARN", Bundle("com.snowflake.openflow.runtime", "runtime-snowflake-connection-service-nar"),
      "Configure Snowflake authentication after import.",
      "CONTROLLER_SERVICE",
      [new(Bundle("org.apache.nifi", "nifi-standard-services-api-nar"), "org.apache.nifi.dbcp.DBCPService")],
      groupId,
      identifier,
      "SnowflakeConnectionService",
      Properties(
        ("Account", ParameterReference("SNOWFLAKE_ACCOUNT")),
        ("Warehouse", ParameterReference("SNOWFLAKE_WAREHOUSE")),
        ("User", ParameterReference("SNOWFLAKE_USER")),
        ("Maximum Connections", "10"),
        ("Maximum Lifetime", "30 minutes"),
        ("Schema", null),
        ("Private Key Service", null),
        ("Connection Strategy", "STANDARD"),
        ("Connection Timeout", "30 seconds"),
        ("Role", ParameterReference("SNOWFLAKE_ROLE")),
        ("Idle Timeout", "10 minutes"),
        ("Authentication Strategy", ParameterReference("SNOWFLAKE_AUTHENTICATION_STRATEGY")),
        ("Database Name", null),
        ("Password", null)
      ),
      Descriptors(
        ("Account", false, false), ("Warehouse", false, false), ("User", false, false),
        ("Maximum Connections", false, false), ("Maximum Lifetime", false, false), ("Schema", false, false),
        ("Private Key Service", true, false), ("Connection Strategy", false, false),
        ("Connection Timeout", false, false), ("Role", false, false), ("Idle Timeout", false, false),
        ("Authentication Strategy", false, false), ("Database Name", false, false), ("Password", false, true)),
      "DISABLED", "com.snowflake.openflow.runtime.services.snowflake.SnowflakeConnectionService");

  /// <summary>
  /// Record reader for PutDatabaseRecord that takes each flow file's schema from the Avro content
  /// itself, so no per-table schema needs configuring.
  /// </summary>
  private static OpenflowControllerService BuildAvroReader(string groupId, string identifier)
    => new("WARN", Bundle("org.apache.nifi", "nifi-record-serialization-services-nar"),
      "Reads the embedded Avro schema produced by ExecuteSQL.",
      "CONTROLLER_SERVICE",
      [new(Bundle("org.apache.nifi", "nifi-standard-services-api-nar"), "org.apache.nifi.serialization.RecordReaderFactory")],
      groupId,
      identifier,
      "AvroReader",
      Properties(
        ("Schema Access Strategy", "embedded-avro-schema"),
        ("Schema Text", "${avro.schema}"),
        ("Schema Name", "${schema.name}"),
        ("Fast Reader Enabled", "true"),
        ("Cache Size", "1000")
      ),
      Descriptors(("Schema Access Strategy", false, false), ("Schema Text", false, false),
        ("Schema Name", false, false), ("Fast Reader Enabled", false, false), ("Cache Size", false, false)),
      "DISABLED", "org.apache.nifi.avro.AvroReader");

  /// <summary>
  /// Every processor is emitted disabled and timer driven. Descriptors are derived from the
  /// property keys. A key is flagged as a controller-service reference if it contains 'Service' in
  /// any case or equals 'Record Reader' or 'JDBC Connection Pool', which covers the service
  /// identifiers given to PutSQL, ExecuteSQL and PutDatabaseRecord.
  /// </summary>
  private static OpenflowProcessor Processor(
    string identifier,
    string groupId,
    string name,
    string type,
    string artifact,
    double x,
    double y,
    SortedDictionary<string, string?> properties,
    IReadOnlyList<string> autoTerminatedRelationships,
    string executionNode = "ALL",
    string schedulingPeriod = "0 sec")
    => new(autoTerminatedRelationships, "PENALIZE_FLOWFILE", "WARN", Bundle("org.apache.nifi", artifact), "",
      "PROCESSOR", 1, executionNode, groupId, identifier, "10 mins", name,
      "30 sec", new OpenflowPosition(x, y), properties,
      Descriptors(properties.Keys.Select(key =>
        (key, key.Contains("Service", StringComparison.OrdinalIgnoreCase) || key is "Record Reader" or "JDBC Connection Pool", false)).ToArray()),
      [], 10, 0, "DISABLED", schedulingPeriod, "TIMER_DRIVEN",
      new SortedDictionary<string, string>(StringComparer.Ordinal), type, "1 sec");

  /// <summary>
  /// The connection identifier comes from the source identity plus the role string, so each role
  /// must be unique within a group. The destination connectable precedes the source in the argument
  /// list.
  /// </summary>
  private static OpenflowConnection Connection(
    string identity,
    string role,
    string groupId,
    OpenflowProcessor source,
    OpenflowProcessor destination,
    IReadOnlyList<string> relationships)
    => new("1 GB", 10000, [], "CONNECTION",
      new OpenflowConnectable("", groupId, destination.Identifier, destination.Name, "PROCESSOR"),
      "0 sec", groupId, Id(identity, role), 0, "DO_NOT_COMPRESS", "DO_NOT_LOAD_BALANCE", "", "", [],
      relationships, new OpenflowConnectable("", groupId, source.Identifier, source.Name, "PROCESSOR"), 0);

  /// <summary>
  /// Baseline disabled process group with empty child collections; Build and BuildSourceGroup fill
  /// it in through a with expression.
  /// </summary>
  private static OpenflowProcessGroup EmptyGroup(
    string identifier,
    string name,
    double x,
    double y)
    => new("", "PROCESS_GROUP", [], [],
      "1 GB", 10000,
      "0 sec", "INHERITED",
      new SortedDictionary<string, object?>(StringComparer.Ordinal),
      "UNBOUNDED",
      "STREAM_WHEN_AVAILABLE", [], identifier, [], [], 1, name, [], null,
      new OpenflowPosition(x, y), [], [], [], "DISABLED",
      "1 min");

  /// <summary>
  /// Lays groups out four per row, 450 apart horizontally and 250 apart vertically: index 5 gives
  /// (450, 250) and index 3 gives (1350, 0).
  /// </summary>
  private static OpenflowPosition Grid(int index)
    => new(index % 4 * 450, index / 4 * 250);

  private static OpenflowBundle Bundle(string group, string artifact)
    => new(artifact, group, BundleVersion);

  /// <summary>
  /// ToDictionary throws on a repeated key, and the ordinal sorted wrapper fixes property order in
  /// the output. Null values are kept as null entries.
  /// </summary>
  private static SortedDictionary<string, string?> Properties(
    params (string key, string? value)[] properties)
    => new(properties.ToDictionary(item => item.key, item => item.value), StringComparer.Ordinal);

  /// <summary>
  /// The final descriptor flag is set only for keys containing a dot, which here are the attribute
  /// names added to EvaluateJsonPath, such as 'source.table'.
  /// </summary>
  private static SortedDictionary<string, OpenflowPropertyDescriptor> Descriptors(
    params (string key, bool identifiesControllerService, bool sensitive)[] descriptors)
    => new(descriptors.ToDictionary(
      item => item.key,
      item => new OpenflowPropertyDescriptor(item.key, item.key, item.identifiesControllerService, item.sensitive, item.key.Contains('.'))),
      StringComparer.Ordinal);

  /// <summary>
  /// Produces the '#{NAME}' parameter syntax, which is separate from the '${...}' attribute
  /// expressions used in SQL and table names.
  /// </summary>
  private static string ParameterReference(string name) => "#{" + name + "}";

  /// <summary>
  /// Deterministic: e.g. Id(RootIdentity, "group") hashes 'snowconvert-database-land-flow|group',
  /// and the same input yields the same GUID on every run.
  /// </summary>
  private static string Id(string identity, string role)
    => CreateVersion5(IdentifierNamespace, identity + "|" + role).ToString();

  /// <summary>
  /// Builds a name-based version-5 UUID: SHA-1 over the namespace bytes followed by the UTF-8 name,
  /// with the version and variant bits then forced.
  /// </summary>
  private static Guid CreateVersion5(Guid namespaceId, string name)
  {
    // Guid.ToByteArray stores the first three fields little-endian. Swapping puts the namespace
    // into the big-endian order that the UUID hash is defined over.
    var namespaceBytes = namespaceId.ToByteArray();
    SwapGuidByteOrder(namespaceBytes);
    var nameBytes = System.Text.Encoding.UTF8.GetBytes(name);
    var hash = System.Security.Cryptography.SHA1.HashData(namespaceBytes.Concat(nameBytes).ToArray());
    // The high nibble of byte 6 becomes 5 for the version, and the top two bits of byte 8 become
    // binary 10 for the variant.
    hash[6] = (byte)((hash[6] & 0x0F) | 0x50);
    hash[8] = (byte)((hash[8] & 0x3F) | 0x80);
    // SHA-1 yields 20 bytes; only the first 16 form the UUID.
    var guidBytes = hash[..16];
    // Swaps back so the Guid constructor, which reads the first three fields little-endian,
    // renders the big-endian UUID text.
    SwapGuidByteOrder(guidBytes);
    return new Guid(guidBytes);
  }

  /// <summary>
  /// Reverses the leading 4-byte, 2-byte and 2-byte fields in place; applying it twice restores the
  /// input.
  /// </summary>
  private static void SwapGuidByteOrder(byte[] bytes)
  {
    (bytes[0], bytes[1], bytes[2], bytes[3]) = (bytes[3], bytes[2], bytes[1], bytes[0]);
    (bytes[4], bytes[5]) = (bytes[5], bytes[4]);
    (bytes[6], bytes[7]) = (bytes[7], bytes[6]);
  }

  /// <summary>
  /// Grouping key; record equality puts objects with the same kind, server and database into one
  /// group.
  /// </summary>
  private sealed record DatabaseSourceIdentity(
    RelationalServerKind ServerKind,
    string Server,
    string Database);

  /// <summary>
  /// Carries what one source contributes: its process group goes into the root group, its context
  /// into the snapshot's context map, and its mapping file into the artifact set.
  /// </summary>
  private sealed record DatabaseSourceGroup(
    OpenflowProcessGroup ProcessGroup,
    OpenflowParameterContext ParameterContext,
    DatabaseOpenflowMappingAsset MappingAsset);
}
