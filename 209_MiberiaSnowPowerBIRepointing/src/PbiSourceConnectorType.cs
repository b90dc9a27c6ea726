/*
 * Known source database connectors; UndefinedConnector marks a connector name that does not map.
 */
namespace Miberia.Snow.PowerBIRepointing;

public enum PbiSourceConnectorType
{
    RedShiftConnector,
    TransactConnector,
    OracleConnector,
    OdbcQueryConnector,
    TeradataConnector,
    PostgresConnector,
    UndefinedConnector,
}
