using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;


namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Identifies Oracle external tables whose organization body uses the
/// <c>ORACLE_LOADER</c> access driver, either explicitly or by omitting the
/// driver type.  Other drivers (<c>ORACLE_DATAPUMP</c>, custom drivers) are
/// not recognized.
/// </summary>
public static class OraOracleLoaderExternalTableRecognizer
{
    /// <summary>
    /// True when <paramref name="table"/> is a relational table with an
    /// <c>ORGANIZATION EXTERNAL (TYPE ORACLE_LOADER …)</c> physical property.
    /// </summary>
    public static bool IsOracleLoaderExternalTable(SqlCreateTable table)
    {
        // Only relational tables with an ORGANIZATION EXTERNAL physical property are considered;
        // every other shape returns false.
        if (table.TableContentsSource.HasValue
            && table.TableContentsSource.Value is OraRelationalTable relationalTable
            && relationalTable.Properties.HasValue
            && relationalTable.Properties.Value.PhysicalPropertiesStart.HasValue
            && relationalTable.Properties.Value.PhysicalPropertiesStart.Value
                is OraOrganizationPhysicalPropertyStart { OrganizationBody: OraPhysicalPropertiesOrgExternal organizationProperties })
        {
            Option<OraAccessDriverTypesKeyword> accessDriver =
                organizationProperties.OrgExternalTableClause.AccessDriverKeyword;
            // A missing access driver counts as ORACLE_LOADER, the driver Oracle uses by default.
            return !accessDriver.HasValue
                || accessDriver.Value.Kind == Miberia.Ora.Sql.Ast.Keyword.Oracle_loader;
        }

        return false;
    }
}
