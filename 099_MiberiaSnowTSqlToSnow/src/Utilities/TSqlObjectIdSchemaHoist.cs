namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// The schema column and schema expression of a hoisted OBJECT_ID check.
/// </summary>
public record TSqlObjectIdSchemaHoist(string SchemaColumn, string SchemaExpression);
