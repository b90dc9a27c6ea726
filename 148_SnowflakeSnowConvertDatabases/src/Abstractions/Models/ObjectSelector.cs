/*
 * Identifies one database object by its type, name, parameter list and optional parent schema and
 * database, and maps to and from JSON through Newtonsoft.Json, writing the object type as its enum
 * name. Every static factory goes through the single constructor, which also serves
 * deserialization. Database and Schema leave the schema parent unset, and Database leaves both
 * parents unset. Function, Procedure and Macro turn a null parameter list into an empty array.
 * FromMetadata builds a selector from an ObjectMetadataDto. GetSignatureString renders the
 * parameter list only for types whose IsCallable() returns true.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models
{
    public class ObjectSelector
    {
        /// <summary>
        /// JsonConstructor makes Json.NET build instances through this constructor.
        /// SetsRequiredMembers tells the compiler the required properties are assigned here, so
        /// callers can use it without an object initializer.
        /// </summary>
        [JsonConstructor]
        [SetsRequiredMembers]
        public ObjectSelector(
            TopLevelObjectType objectType, 
            string objectName,          
            string[] parameters,
            string? parentSchema = null,        
            string? parentDatabase = null) 
        { 
            ObjectName = objectName;
            Parameters = parameters;
            ObjectType = objectType;                    
            ParentDatabase = parentDatabase;
            ParentSchema = parentSchema;            
        }

        /// <summary>
        /// Required.Always makes Json.NET reject JSON in which this property is missing or null.
        /// </summary>
        [JsonProperty(PropertyName = "objectName", Required = Required.Always)]
        public required string ObjectName { get; set; }

        [JsonProperty(PropertyName = "parameters", Required = Required.Always)]
        public required string[] Parameters { get; set; }
        
        [JsonProperty(PropertyName = "objectType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public required TopLevelObjectType ObjectType { get; set; }

        /// <summary>
        /// Required.Default allows the parent names to be absent or null in the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "parentDatabaseName", Required = Required.Default)]
        public string? ParentDatabase { get; set; }

        [JsonProperty(PropertyName = "parentSchemaName", Required = Required.Default)]
        public string? ParentSchema { get; set; }
        
        /// <summary>
        /// Returns null for non-callable types and "()" for a callable type with no parameters.
        /// Otherwise it joins the parameters with commas and no spaces, so ["INT","VARCHAR"] gives
        /// "(INT,VARCHAR)".
        /// </summary>
        public string? GetSignatureString()
        {
            if(!ObjectType.IsCallable())
            {
                return null;
            }

            if(Parameters.Length == 0)
            {
                return "()";
            }


            return $"({string.Join(",",Parameters)})";
        }

        public static ObjectSelector Database(string databaseName)
        {
            return new ObjectSelector(
                TopLevelObjectType.Database,
                objectName: databaseName,
                parameters: Array.Empty<string>()                
            );
        }

        /// <summary>
        /// Only the database parent is passed, so ParentSchema stays null for a schema selector.
        /// </summary>
        public static ObjectSelector Schema(string schemaName, string? parentDatabase = null)
        {
            return new ObjectSelector(
                TopLevelObjectType.Schema,
                objectName: schemaName,
                parameters: Array.Empty<string>(),                
                parentDatabase: parentDatabase
            );
        }

        public static ObjectSelector Table(string tableName, string? parentSchema = null, string? parentDatabase = null)
        {
            return new ObjectSelector(
                TopLevelObjectType.Table,
                objectName: tableName,
                parameters: Array.Empty<string>(),               
                parentSchema: parentSchema,
                parentDatabase: parentDatabase
            );
        }

        public static ObjectSelector View(string viewName, string? parentSchema = null, string? parentDatabase = null)
        {
            return new ObjectSelector(
                TopLevelObjectType.View,
                objectName: viewName,
                parameters: Array.Empty<string>(),         
                parentSchema: parentSchema,
                parentDatabase: parentDatabase
            );
        }

        public static ObjectSelector MaterializedView(string viewName, string? parentSchema = null, string? parentDatabase = null)
        {
            return new ObjectSelector(
                TopLevelObjectType.MaterializedView,
                objectName: viewName,
                parameters: Array.Empty<string>(),         
                parentSchema: parentSchema,
                parentDatabase: parentDatabase
            );
        }

        /// <summary>
        /// A null parameter list becomes an empty array, so GetSignatureString later returns "()"
        /// instead of reading Length on null.
        /// </summary>
        public static ObjectSelector Function(string functionName, string[]? parameters = null, string? parentSchema = null, string? parentDatabase = null)
        {
            return new ObjectSelector(
                TopLevelObjectType.Function,
                objectName: functionName,
                parameters: parameters ?? Array.Empty<string>(),               
                parentSchema: parentSchema,
                parentDatabase: parentDatabase
            );
        }

        public static ObjectSelector Procedure(string procedureName, string[]? parameters = null, string? parentSchema = null, string? parentDatabase = null)
        {
            return new ObjectSelector(
                TopLevelObjectType.Procedure,
                objectName: procedureName,
                parameters: parameters ?? Array.Empty<string>(),               
                parentSchema: parentSchema,
                parentDatabase: parentDatabase
            );
        }

        public static ObjectSelector Macro(string macroName, string[]? parameters = null, string? parentSchema = null, string? parentDatabase = null)
        {
            return new ObjectSelector(
                TopLevelObjectType.Macro,
                objectName: macroName,
                parameters: parameters ?? Array.Empty<string>(),               
                parentSchema: parentSchema,
                parentDatabase: parentDatabase
            );
        }

        /// <summary>
        /// Name maps to ObjectName and Type to ObjectType. The Parameters array reference is passed
        /// through, so the selector and the metadata share the same array instance.
        /// </summary>
        public static ObjectSelector FromMetadata(ObjectMetadataDto metadata)
        {
            return new ObjectSelector(
                metadata.Type,
                metadata.Name,
                metadata.Parameters,
                parentSchema: metadata.ParentSchema,
                parentDatabase: metadata.ParentDatabase
            );
        }
    }
}
