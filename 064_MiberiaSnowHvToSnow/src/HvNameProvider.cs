/*
 * Rewrites an object name according to how many parts SplitQualifiedName finds. One part gets
 * optional database and schema prefixes. Two parts are read as database.table and get a schema
 * inserted. Three parts may have their first two parts replaced by parameters, and any other count
 * is returned unchanged. Schema choice goes through CoalesceSchemasAndDatabases, with a candidate
 * order that depends on UseExistingNameQualification.
 */
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.HvToSnow
{
    public class HvNameProvider : SqlNameProvider
    {
        public HvNameProvider(string schemaParameter, string databaseParameter, string schemaFromTag, bool useExistingNameQualification)
            : base(schemaParameter, databaseParameter, schemaFromTag, useExistingNameQualification)
        { }

        protected override string GetNewName(string originalName, ToSnowContext context = null)
        {
            var parts = CommonUtils.SplitQualifiedName(originalName);
            
            return parts.Count switch
            {
                1 => GetNewNameForSinglePart(parts[0]),
                2 => GetNewNameForTwoParts(parts[0], parts[1]),
                3 => GetNewNameForThreeParts(parts[0], parts[1], parts[2]),
                _ => originalName
            };
        }

        private string GetNewNameForSinglePart(string tableName)
        {
            var schema = GetSchemaToApply();
            var database = DatabaseParameter ?? string.Empty;
            // With DatabaseParameter DB, a bare t becomes DB.schema.t. Without a database, a
            // prefix is added only when a schema parameter or tag is set, so t alone otherwise
            // stays t.
            if(!string.IsNullOrEmpty(database))
                return $"{database}.{schema}.{tableName}";
            if(!string.IsNullOrEmpty(SchemaParameter) || !string.IsNullOrEmpty(SchemaFromTag) )
                return $"{schema}.{tableName}";
            return tableName;
        }

        private string GetNewNameForTwoParts(string databaseName, string tableName)
        {
            // With the flag on, the tag is tried ahead of the parameter; with it off, the
            // parameter goes first. PublicSchema is last in both orders.
            var schema = UseExistingNameQualification 
                ? CoalesceSchemasAndDatabases(new[] { SchemaFromTag, SchemaParameter, PublicSchema })
                : CoalesceSchemasAndDatabases(new[] { SchemaParameter, SchemaFromTag, PublicSchema });
            var database = UseExistingNameQualification ? databaseName : !string.IsNullOrEmpty(DatabaseParameter) ? DatabaseParameter : databaseName;
            
            return $"{database}.{schema}.{tableName}";
        }

        private string GetNewNameForThreeParts(string firstPart, string secondPart, string thirdPart)
        {
            // Example: src.dbo.t with DatabaseParameter DB and SchemaParameter S gives DB.S.t when
            // the flag is off and src.dbo.t when it is on; an empty parameter keeps the original
            // part.
            var database = UseExistingNameQualification ? firstPart : !string.IsNullOrEmpty(DatabaseParameter) ? DatabaseParameter : firstPart;
            var schema = UseExistingNameQualification ? secondPart : !string.IsNullOrEmpty(SchemaParameter) ? SchemaParameter : secondPart;
            return $"{database}.{schema}.{thirdPart}";
        }

        private string GetSchemaToApply() => CoalesceSchemasAndDatabases(new[] { SchemaParameter, SchemaFromTag, PublicSchema });
    }
}
