/*
 * Produces new object names, as strings from one to three name parts or as SqlName nodes from an
 * expression or name, with inScript false unless passed.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public interface ISqlNameProvider
{
    string GetNewNameGivenObjectNameOnly(string objectName);
    string GetNewNameGivenNoSchema(string objectName);
    string GetNewNameGivenSchemaNameAndObjectName(string schemaName, string objectName);
    string GetNewNameGivenDatabaseNameSchemaNameAndObjectName(string databaseName, string schemaName, string objectName);
    SqlName GetNewName(SqlExprName expr, bool inScript = false);
    SqlName GetNewName(ISqlName name, bool inScript = false);
}
