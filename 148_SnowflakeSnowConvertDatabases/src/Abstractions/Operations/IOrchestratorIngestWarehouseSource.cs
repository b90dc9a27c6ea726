namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Single source for the SCW service's internal-ingest warehouse, sent as
/// <c>warehouseName</c> on <c>POST /v1/reserve</c> and <c>DELETE /v1/release/{id}</c>.
/// Keeping the warehouse on the app side (provider env) rather than in the service config is
/// deliberate, for now: the SCW service resolves the warehouse per request, so the customer's
/// pinned snapshot plus a changed value here takes effect at the next reserve — with no
/// service, compute-pool, or trust-center change. Only consulted on the legacy express-bootstrap
/// route; multi-tenant deployments size and name their own warehouses.
/// </summary>
public interface IOrchestratorIngestWarehouseSource
{
    /// <summary>Name of the env var an override can be supplied through.</summary>
    public const string EnvironmentVariableName = "SNOWFLAKE_INGEST_WAREHOUSE";

    /// <returns>
    /// The internal-ingest warehouse to send as <c>warehouseName</c>:
    /// the environment override when set and non-blank, otherwise a service-kind-specific
    /// default (e.g. <c>LIGHTNING_DATA_WAREHOUSE</c> for the validation service).
    /// </returns>
    string Resolve();
}
