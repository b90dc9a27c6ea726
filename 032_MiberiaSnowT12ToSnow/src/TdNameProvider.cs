/*
 * Rewrites Teradata object names into qualified Snowflake names by splitting on dots. One-part and
 * two-part names go to separate builders, and names with more parts are left unchanged. Without a
 * schema parameter, one-part names take the base class's no-schema path. In a two-part name the
 * first part is the Teradata database, which is treated as a schema unless it is a DBC word. With
 * database displacement on, that database name becomes a database candidate and the schema comes
 * from the configured candidates.
 */
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.T12ToSnow;

public class TdNameProvider : SqlNameProvider
{
    private bool DisplaceDatabaseAsSchema {get;set;}
    public TdNameProvider(string schemaParameter, string databaseParameter, string schemaFromTag, bool useExistingNameQualification, bool displaceDatabaseAsSchema) : base(schemaParameter, databaseParameter, schemaFromTag, useExistingNameQualification)
    {
        this.DisplaceDatabaseAsSchema = displaceDatabaseAsSchema;
    }

    protected override string GetNewName(string originalName, ToSnowContext context = null)
    {
        if (string.IsNullOrEmpty(this.SchemaParameter))
        {
            return ApplyOriginalSchema(originalName);
        }

        var nameComponents = originalName.Split('.');

        return nameComponents.Length switch
        {
            1 => GetNewNameGivenObjectNameOnly(nameComponents[0]), // object name only
            2 => GetNewNameGivenDBNameAndObjectName(nameComponents[0], nameComponents[1]), // database name and object name
            _ => originalName, // Fallback do not modify
        };
    }

    protected string ApplyOriginalSchema(string originalName)
    {
        var nameComponents = originalName.Split('.');
        return nameComponents.Length switch
        {
            1 => GetNewNameGivenNoSchema(nameComponents[0]), // object name only
            2 => GetNewNameGivenDBNameAndObjectName(nameComponents[0], nameComponents[1]), // database name and object name
            _ => originalName, // Fallback do not modify
        };
    }
    protected string GetNewNameGivenDBNameAndObjectName(string databaseName, string objectName)
    {
        if (T12ReservedWordsMapping.DbcWordsDictionary.ContainsValue(databaseName))
        {
            // A database named by a DBC word yields an empty string instead of a qualified name.
            return string.Empty;
        }
        return GetNewNameGivenSchemaNameAndObjectName(databaseName, objectName); // Treat as a 2-part name
    }

    public override string GetNewNameGivenSchemaNameAndObjectName(string schemaName, string objectName)
    {
        if (this.DisplaceDatabaseAsSchema)
        {
            // With UseExistingNameQualification, the schema tag is listed before the schema
            // parameter and the configured database before the source name; otherwise both orders
            // are reversed, and PublicSchema comes last in both schema lists.
            var correctSchema = this.UseExistingNameQualification ? CoalesceSchemasAndDatabases(new[] { this.SchemaFromTag, this.SchemaParameter, PublicSchema }) :
                                                               CoalesceSchemasAndDatabases(new[] { this.SchemaParameter, this.SchemaFromTag, PublicSchema });
            var correctDb = this.UseExistingNameQualification? CoalesceSchemasAndDatabases(new[] { this.DatabaseParameter, schemaName }) : CoalesceSchemasAndDatabases(new[] { schemaName, this.DatabaseParameter });
            // Always three parts; for Sales.Orders, Sales is among the database candidates and
            // Orders stays as the object name.
            return $"{correctDb}.{correctSchema}.{objectName}";
        }

        return base.GetNewNameGivenSchemaNameAndObjectName(schemaName, objectName);
    }
}
