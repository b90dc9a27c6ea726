/*
 * Attaches ingestion classifications to the objects of a relational object contract using rules
 * from a resolved ingestion configuration, or rejects the configuration as a whole. Enrich first
 * honours the resolver's load error, leaves the contract unchanged when there is no configuration,
 * then classifies each object. Classify keeps the matching rules of highest specificity, picks the
 * one with the smallest Id, and reports an error when tied rules disagree or a replication mode is
 * used without a SQL Server source. After all objects are classified, landing tables shared by
 * distinct objects are reported, and any error sends the contract through Reject, which clears
 * every object's Ingestion and marks the configuration Rejected.
 */
using System.Text;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Assigns ingestion decisions to physical relational objects.
/// </summary>
public static class RelationalObjectIngestionClassifier
{
  public static RelationalObjectContract Enrich(
    RelationalObjectContract contract,
    IDatabaseIngestionConfigurationResolver configurationResolver)
  {
    ArgumentNullException.ThrowIfNull(contract);
    ArgumentNullException.ThrowIfNull(configurationResolver);

    var validationError = configurationResolver.ValidationError;
    if (validationError is not null)
    {
      // A configuration that failed to load rejects the contract with its single message before
      // any rule is evaluated.
      return Reject(contract, validationError.FilePath, [validationError.Message]);
    }

    var configuration = configurationResolver.Configuration;
    if (configuration is null)
    {
      // With neither a configuration nor an error, objects keep whatever Ingestion they already
      // carry.
      return contract;
    }

    var classifiedObjects = new List<RelationalObject>();
    var validationErrors = new List<string>();
    foreach (var relationalObject in contract.Objects)
    {
      var classification = Classify(relationalObject, configuration, out var error);
      // Objects whose classification failed are still added, with a null Ingestion, so the
      // collision check sees the same set of objects.
      classifiedObjects.Add(relationalObject with { Ingestion = classification });
      if (error is not null)
      {
        validationErrors.Add(error);
      }
    }
    validationErrors.AddRange(ValidateLandingCollisions(classifiedObjects));
    var filePath = configurationResolver.AttemptedFilePath ?? "database-ingestion-config.json";
    if (validationErrors.Count > 0)
    {
      // Messages are deduplicated and sorted ordinally so the rejected status lists them in the
      // same order whatever the object order.
      return Reject(contract, filePath, validationErrors.Distinct(StringComparer.Ordinal).OrderBy(
        error => error, StringComparer.Ordinal).ToList());
    }

    return contract with
    {
      Objects = classifiedObjects,
      IngestionConfiguration = new DatabaseIngestionConfigurationStatus(
        filePath,
        DatabaseIngestionConfigurationState.Applied,
        [])
    };
  }

  /// <summary>
  /// Returns null with no error when no rule matches, which leaves the object unclassified but does
  /// not reject the configuration.
  /// </summary>
  private static RelationalObjectIngestionClassification? Classify(
    RelationalObject relationalObject,
    DatabaseIngestionConfiguration configuration,
    out string? validationError)
  {
    validationError = null;
    var matches = configuration.Rules.Where(rule => Matches(relationalObject, rule.Source)).ToList();
    if (matches.Count == 0)
    {
      return null;
    }

    // Only rules at the top Specificity compete, and ties are sorted by Id so the winner does not
    // depend on the order of rules in the configuration.
    var highestSpecificity = matches.Max(rule => rule.Source.Specificity);
    var strongestMatches = matches
      .Where(rule => rule.Source.Specificity == highestSpecificity)
      .OrderBy(rule => rule.Id, StringComparer.Ordinal)
      .ToList();
    var firstRule = strongestMatches[0];
    var firstClassification = CreateClassification(relationalObject, configuration.Landing, firstRule);
    // A tied rule counts as contradictory only if it yields a different state, mode or landing;
    // tied rules that differ only in Id are accepted.
    var contradictoryRule = strongestMatches.Skip(1).FirstOrDefault(rule =>
      !HasSameOutcome(
        firstClassification,
        CreateClassification(relationalObject, configuration.Landing, rule)));
    if (contradictoryRule is not null)
    {
      validationError =
        $"Object '{relationalObject.Id}' matches equally specific contradictory rules " +
        $"'{firstRule.Id}' and '{contradictoryRule.Id}'.";
      return null;
    }

    // The replication source check runs only after a consistent winner is found, so a tie conflict
    // is reported in its place.
    var replicationSourceError = ReplicationSourceError(relationalObject, firstClassification);
    if (replicationSourceError is not null)
    {
      validationError = replicationSourceError;
      return null;
    }
    return firstClassification;
  }

  private static string? ReplicationSourceError(
    RelationalObject relationalObject,
    RelationalObjectIngestionClassification classification)
  {
    // Only change tracking and CDC need a SQL Server source; snapshot and excluded classifications
    // return no name and pass.
    var mode = ReplicationModeName(classification.Mode);
    if (mode is null || relationalObject.SqlServerIngestionSource)
    {
      return null;
    }

    return $"Object '{relationalObject.Id}' uses ingestion mode '{mode}' " +
           "but the source is not a static SQL Server OLE DB or ADO.NET connection.";
  }

  private static string? ReplicationModeName(RelationalObjectIngestionMode? mode) => mode switch
  {
    RelationalObjectIngestionMode.SqlServerChangeTracking => "sqlServerChangeTracking",
    RelationalObjectIngestionMode.SqlServerCdc => "sqlServerCdc",
    _ => null,
  };

  private static bool HasSameOutcome(
    RelationalObjectIngestionClassification left,
    RelationalObjectIngestionClassification right)
  {
    // The static Equals treats two null landings as equal, which is the case for two exclude
    // rules.
    return left.State == right.State
      && left.Mode == right.Mode
      && Equals(left.Landing, right.Landing);
  }

  private static RelationalObjectIngestionClassification CreateClassification(
    RelationalObject relationalObject,
    DatabaseIngestionLandingDefaults defaults,
    DatabaseIngestionRule rule)
  {
    // Excluded results carry Snapshot as mode and no landing, so an exclude rule tied with an
    // ingest rule always differs in state and is reported as contradictory.
    if (rule.Action == DatabaseIngestionRuleAction.Exclude)
    {
      return new RelationalObjectIngestionClassification(
        RelationalObjectIngestionState.Excluded,
        rule.Id,
        null,
        RelationalObjectIngestionMode.Snapshot);
    }

    // The rule's own mode overrides the default; a value outside the three known modes throws, and
    // Enrich does not catch it.
    var mode = ToContractMode(rule.Mode ?? defaults.Mode);
    RelationalLandingIdentity? landing = null;
    // Objects that are not resolved tables with an identity still get the Ingestion state, but
    // with no landing table.
    if (AssignsLandingIdentity(mode)
        && relationalObject is
        {
          Kind: RelationalObjectKind.Table,
          ResolutionState: RelationalObjectResolutionState.Resolved,
          Identity: not null,
        })
    {
      // Database replication lands at source-table granularity. A SQL or prebuilt source that
      // produces a non-authoritative relation must not become a COPY INTO table endpoint.
      var tablePrefix = mode == RelationalObjectIngestionMode.Snapshot ? defaults.TablePrefix : string.Empty;
      // Schema and table come from the rule when it sets them, otherwise from the defaults, while
      // the database is always the default one; change tracking and CDC use no table prefix.
      landing = new RelationalLandingIdentity(
        defaults.Database,
        rule.Landing?.Schema ?? defaults.Schema,
        rule.Landing?.Table ?? CreateDefaultTableName(tablePrefix, relationalObject.Identity.Table),
        RelationalLandingSchemaOrigin.EtlColumns);
    }

    return new RelationalObjectIngestionClassification(
      RelationalObjectIngestionState.Ingestion,
      rule.Id,
      landing,
      mode);
  }

  private static bool AssignsLandingIdentity(RelationalObjectIngestionMode mode)
  {
    return mode is RelationalObjectIngestionMode.Snapshot
      or RelationalObjectIngestionMode.SqlServerChangeTracking
      or RelationalObjectIngestionMode.SqlServerCdc;
  }

  private static RelationalObjectIngestionMode ToContractMode(DatabaseIngestionMode mode)
  {
    return mode switch
    {
      DatabaseIngestionMode.Snapshot => RelationalObjectIngestionMode.Snapshot,
      DatabaseIngestionMode.SqlServerChangeTracking =>
        RelationalObjectIngestionMode.SqlServerChangeTracking,
      DatabaseIngestionMode.SqlServerCdc => RelationalObjectIngestionMode.SqlServerCdc,
      _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, "Unknown ingestion mode."),
    };
  }

  private static bool Matches(RelationalObject relationalObject, DatabaseIngestionSourceScope scope)
  {
    // Identity is preferred over Query for server and database; an object with no server matches
    // no rule, even one whose scope sets nothing.
    var server = relationalObject.Identity?.Server ?? relationalObject.Query?.Server;
    var database = relationalObject.Identity?.Database ?? relationalObject.Query?.Database;
    if (server is null)
    {
      return false;
    }

    // A Server scope accepts only resolved hosts and a Connection scope only connection names, so
    // a rule that sets both can never match.
    if (scope.Server is not null && (
          server.Kind != RelationalServerKind.ResolvedHost
          || !IdentifierEquals(scope.Server, server.Value)))
    {
      return false;
    }

    if (scope.Connection is not null && (
          server.Kind != RelationalServerKind.ConnectionName
          || !IdentifierEquals(scope.Connection, server.Value)))
    {
      return false;
    }

    // Null scope fields match anything; Schema and Table are compared against Identity only, so an
    // object without an identity fails any rule that names them.
    if (scope.Database is not null && !IdentifierEquals(scope.Database, database))
    {
      return false;
    }

    if (scope.Schema is not null && !IdentifierEquals(
          scope.Schema,
          relationalObject.Identity?.Schema))
    {
      return false;
    }

    return scope.Table is null || IdentifierEquals(scope.Table, relationalObject.Identity?.Table);
  }

  private static bool IdentifierEquals(string expected, string? actual)
  {
    // Both sides are trimmed and compared ignoring case, so " dbo " equals "DBO", while a null
    // actual never matches.
    return string.Equals(expected.Trim(), actual?.Trim(), StringComparison.OrdinalIgnoreCase);
  }

  private static string CreateDefaultTableName(string tablePrefix, string sourceTable)
  {
    var normalizedTable = NormalizeIdentifierPart(sourceTable);
    // Prefix and table together are capped at 255 characters; for example, a 10-character prefix
    // leaves 245 for the normalized table name.
    var maximumTableLength = 255 - tablePrefix.Length;
    if (normalizedTable.Length > maximumTableLength)
    {
      normalizedTable = normalizedTable.Substring(0, maximumTableLength);
    }

    return tablePrefix + normalizedTable;
  }

  private static IEnumerable<string> ValidateLandingCollisions(
    IEnumerable<RelationalObject> relationalObjects)
  {
    // Landings are grouped by database, schema and table, ignoring case; a group is an error only
    // when it holds two or more distinct object Ids, so a repeated Id alone is not a collision.
    return relationalObjects
      .Where(relationalObject => relationalObject.Ingestion?.Landing is not null)
      .GroupBy(
        relationalObject => LandingKey(relationalObject.Ingestion!.Landing!),
        StringComparer.OrdinalIgnoreCase)
      .Where(group => group.Select(relationalObject => relationalObject.Id).Distinct(StringComparer.Ordinal).Skip(1).Any())
      .Select(group =>
        $"Landing table '{FormatLanding(group.First().Ingestion!.Landing!)}' " +
        $"is assigned to several physical objects: {string.Join(", ", group.Select(relationalObject => relationalObject.Id).Distinct(StringComparer.Ordinal).OrderBy(id => id, StringComparer.Ordinal))}.")
      .OrderBy(error => error, StringComparer.Ordinal);
  }

  /// <summary>
  /// The NUL separator keeps the parts apart so that a dot inside a name cannot make two different
  /// landings share a key, unlike the dot used for display.
  /// </summary>
  private static string LandingKey(RelationalLandingIdentity landing) =>
    string.Join('\0', landing.Database, landing.Schema, landing.Table);

  private static string FormatLanding(RelationalLandingIdentity landing) =>
    string.Join('.', landing.Database, landing.Schema, landing.Table);

  /// <summary>
  /// Uppercases ASCII letters and digits, keeps underscores and turns every other character,
  /// including inner spaces and non-ASCII letters, into an underscore; " Order Details-2 " becomes
  /// "ORDER_DETAILS_2".
  /// </summary>
  private static string NormalizeIdentifierPart(string value)
  {
    var builder = new StringBuilder(value.Length);
    var trimmed = value.Trim();
    foreach (var character in trimmed)
    {
      if (char.IsAsciiLetterOrDigit(character) || character == '_')
      {
        builder.Append(char.ToUpperInvariant(character));
      }
      else
      {
        builder.Append('_');
      }
    }

    return builder.ToString();
  }

  private static RelationalObjectContract Reject(
    RelationalObjectContract contract,
    string filePath,
    IReadOnlyList<string> validationErrors)
  {
    // A blank path falls back to the default file name so the status always names a file.
    var safeFilePath = string.IsNullOrWhiteSpace(filePath)
      ? "database-ingestion-config.json"
      : filePath;
    return contract with
    {
      Objects = contract.Objects
        .Select(relationalObject => relationalObject with { Ingestion = null })
        .ToList(),
      IngestionConfiguration = new DatabaseIngestionConfigurationStatus(
        safeFilePath,
        DatabaseIngestionConfigurationState.Rejected,
        validationErrors)
    };
  }
}
