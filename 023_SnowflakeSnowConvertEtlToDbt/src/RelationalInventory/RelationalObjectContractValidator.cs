/*
 * Checks a database-object contract and throws ArgumentException at the first rule it breaks.
 * Contract-level checks come first: the schema version must be exactly '1.0', the
 * ingestion-configuration status must agree with the object classifications, and the landing DDL
 * error list must be well formed. Each object is then checked for a unique id, complete usage
 * provenance and named columns. It is also checked for the shape its kind requires and for an
 * ingestion classification that fits its kind and resolution state. Nothing is changed on success.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public static class RelationalObjectContractValidator {
    public static void Validate(RelationalObjectContract contract) {
        ArgumentNullException.ThrowIfNull(contract);
        if (!string.Equals(
                contract.SchemaVersion,
                "1.0",
                StringComparison.Ordinal))
            throw new ArgumentException(
                $"Unsupported database-object contract schema '{contract.SchemaVersion}'.");
        ValidateIngestionConfiguration(contract);
        // The error list must be either null or a non-empty list of non-blank messages; an empty
        // list is rejected.
        if (contract.LandingDdlValidationErrors is { } ddlErrors &&
            (ddlErrors.Count == 0 || ddlErrors.Any(string.IsNullOrWhiteSpace)))
            throw new ArgumentException(
                "Landing DDL validation errors must be null or contain complete messages.");

        // One ordinal id set is shared across all objects, so ids that differ only in case are
        // distinct while exact repeats throw.
        var ids = new HashSet<string>(StringComparer.Ordinal);
        foreach (var relationalObject in contract.Objects)
            ValidateObject(relationalObject, ids);
    }

    private static void ValidateObject(
        RelationalObject relationalObject,
        ISet<string> ids) {
        // Blank ids fail before they reach the set, and Add returning false marks a repeat.
        if (string.IsNullOrWhiteSpace(relationalObject.Id) || !ids.Add(relationalObject.Id))
            throw new ArgumentException(
                $"Relational object id '{relationalObject.Id}' is empty or duplicated.");
        // Each object needs at least one usage, and every usage needs an id, an owner, a
        // connection and a call-site component or instance name.
        if (relationalObject.Usages.Count == 0 ||
            relationalObject.Usages.Any(usage => string.IsNullOrWhiteSpace(usage.Id) ||
                string.IsNullOrWhiteSpace(usage.OwnerName) ||
                string.IsNullOrWhiteSpace(usage.ConnectionName) ||
                string.IsNullOrWhiteSpace(usage.CallSite.ComponentOrInstanceName)))
            throw new ArgumentException(
                $"Relational object '{relationalObject.Id}' needs complete usage provenance.");
        if (relationalObject.ProjectedColumns.Any(column => string.IsNullOrWhiteSpace(column.Name)))
            throw new ArgumentException(
                $"Relational object '{relationalObject.Id}' has a projected column with no name.");

        // Kinds other than Table and Query get no kind-specific check and go straight to the
        // classification check.
        switch (relationalObject.Kind) {
            case RelationalObjectKind.Table:
                ValidateTable(relationalObject);
                break;
            case RelationalObjectKind.Query:
                ValidateQuery(relationalObject);
                break;
        }
        ValidateIngestionClassification(relationalObject);
    }

    private static void ValidateIngestionConfiguration(RelationalObjectContract contract) {
        var configuration = contract.IngestionConfiguration;
        // Without a configuration status, no object may carry a classification.
        if (configuration is null) {
            if (contract.Objects.Any(relationalObject => relationalObject.Ingestion is not null))
                throw new ArgumentException(
                    "Relational objects cannot be classified without ingestion-configuration status.");
            return;
        }

        if (string.IsNullOrWhiteSpace(configuration.FilePath) ||
            configuration.ValidationErrors.Any(string.IsNullOrWhiteSpace))
            throw new ArgumentException(
                "Ingestion-configuration status needs a file path and complete validation errors.");
        // Applied must have no errors, and Rejected must have at least one error and classify
        // nothing. Any other state only needs the path and the non-blank errors checked above.
        if (configuration.State == DatabaseIngestionConfigurationState.Applied &&
            configuration.ValidationErrors.Count > 0)
            throw new ArgumentException(
                "Applied ingestion configuration cannot contain validation errors.");
        if (configuration.State == DatabaseIngestionConfigurationState.Rejected &&
            (configuration.ValidationErrors.Count == 0 ||
             contract.Objects.Any(relationalObject => relationalObject.Ingestion is not null)))
            throw new ArgumentException(
                "Rejected ingestion configuration needs errors and cannot classify objects.");
    }

    private static void ValidateTable(RelationalObject relationalObject) {
        // The 'Length: > 0' pattern rejects null and empty strings but accepts whitespace, and a
        // table must also carry no query.
        if (relationalObject.Identity is not { Server.Value: { Length: > 0 }, Table: { Length: > 0 } } ||
            relationalObject.Query is not null)
            throw new ArgumentException(
                $"Table object '{relationalObject.Id}' needs only a physical table identity.");

        // A resolved table must have no reason and the id that CreateTableId builds from its
        // identity. Every other resolution state needs a non-blank reason and an id starting with
        // the unresolved prefix.
        if (relationalObject.ResolutionState == RelationalObjectResolutionState.Resolved) {
            var expectedId = RelationalObjectIdentityFactory.CreateTableId(
                relationalObject.Identity);
            if (!string.Equals(relationalObject.Id, expectedId, StringComparison.Ordinal) ||
                relationalObject.UnresolvedReason is not null)
                throw new ArgumentException(
                    $"Table object '{relationalObject.Id}' does not match its physical identity.");
        } else if (string.IsNullOrWhiteSpace(relationalObject.UnresolvedReason) ||
                   !relationalObject.Id.StartsWith(
                       "relational:unresolved:",
                       StringComparison.Ordinal)) {
            throw new ArgumentException(
                $"Unresolved table object '{relationalObject.Id}' needs a reason and call-site id.");
        }
    }

    private static void ValidateQuery(RelationalObject relationalObject) {
        // A query object carries no table identity and needs a server, a dialect and source text.
        // It can never mark its projected schema as authoritative.
        if (relationalObject.Identity is not null ||
            relationalObject.Query is not {
                Server.Value: { Length: > 0 },
                Dialect: { Length: > 0 },
                SourceExpression: { Length: > 0 },
            } ||
            relationalObject.ProjectedSchemaIsAuthoritative)
            throw new ArgumentException(
                $"Query object '{relationalObject.Id}' must describe only a non-authoritative query result.");

        // The id rule is the same as for tables, with the expected id built by CreateQueryId from
        // the query descriptor.
        if (relationalObject.ResolutionState == RelationalObjectResolutionState.Resolved) {
            var expectedId = RelationalObjectIdentityFactory.CreateQueryId(relationalObject.Query);
            if (!string.Equals(relationalObject.Id, expectedId, StringComparison.Ordinal) ||
                relationalObject.UnresolvedReason is not null)
                throw new ArgumentException(
                    $"Query object '{relationalObject.Id}' does not match its query identity.");
        } else if (string.IsNullOrWhiteSpace(relationalObject.UnresolvedReason) ||
                   !relationalObject.Id.StartsWith(
                       "relational:unresolved:",
                       StringComparison.Ordinal)) {
            throw new ArgumentException(
                $"Unresolved query object '{relationalObject.Id}' needs a reason and call-site id.");
        }
    }

    private static void ValidateIngestionClassification(
        RelationalObject relationalObject) {
        var classification = relationalObject.Ingestion;
        if (classification is null)
            return;
        if (string.IsNullOrWhiteSpace(classification.RuleId))
            throw new ArgumentException(
                $"Relational object '{relationalObject.Id}' has an ingestion classification with no rule id.");
        // Excluded objects skip the mode checks and only need to have no landing placement.
        if (classification.State == RelationalObjectIngestionState.Excluded) {
            if (classification.Landing is not null)
                throw new ArgumentException(
                    $"Excluded relational object '{relationalObject.Id}' cannot have landing placement.");
            return;
        }

        // Landing placement belongs only to resolved table objects in snapshot, change-tracking or
        // CDC mode. For example, a resolved table in Snapshot mode needs a database, schema and
        // table, while the same mode on a query or an unresolved table must have no landing.
        var tableIngestion = (classification.Mode is RelationalObjectIngestionMode.Snapshot
                or RelationalObjectIngestionMode.SqlServerChangeTracking
                or RelationalObjectIngestionMode.SqlServerCdc) &&
            relationalObject.Kind == RelationalObjectKind.Table &&
            relationalObject.ResolutionState == RelationalObjectResolutionState.Resolved;
        if (tableIngestion &&
            classification.Landing is not { Database.Length: > 0, Schema.Length: > 0, Table.Length: > 0 })
            throw new ArgumentException(
                $"Resolved ingestion table '{relationalObject.Id}' needs complete landing placement.");
        if (!tableIngestion && classification.Landing is not null)
            throw new ArgumentException(
                $"Query or unresolved ingestion object '{relationalObject.Id}' cannot have landing placement.");
    }
}
