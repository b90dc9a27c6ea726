/*
 * Turns data type customization settings, held as raw JSON, into replacement target types.
 * Project-wide settings map column names matched by regex, or source type spellings, to a target
 * type; table-specific settings map exact table and column names. A type lookup yields a
 * three-element array of name, size and scale, which GenerateSimpleDataType turns into a NUMBER or
 * DECFLOAT simple data type node. An empty string or empty array means no customization applies.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common
{
    public class DataTypeCustomizationObject
    {
        /// <summary>
        /// Canonical name that NUMERIC, DECIMAL and DEC normalize to, and the only name that
        /// selects the Number alias in GenerateSimpleDataType.
        /// </summary>
        private const string NumberTypeName = "NUMBER";
        private const string DecfloatTypeName = "DECFLOAT";

        public bool ShouldApply { get; set; } = false;
        
        /// <summary>
        /// Expected as a JSON object that may hold a "types" object, whose keys are source types
        /// and whose values are target types, and a "columns" array of nameExpression and
        /// targetType entries.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("projectTypeChanges")]
        public JsonElement? ProjectTypeChanges { get; set; } = null;

        /// <summary>
        /// Expected as a JSON object holding a "tables" array, each entry with a tableName and a
        /// "columns" array of columnName and targetType entries.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("specificTableTypeChanges")]
        public JsonElement? SpecificTableTypeChanges { get; set; } = null;

        private bool HasValidProjectTypeChanges()
        {
            if (ProjectTypeChanges.HasValue)
            {
                return ProjectTypeChanges.HasValue;
            }

            return false;
        }

        private bool HasValidSpecificTableTypeChanges()
        {
            if (SpecificTableTypeChanges.HasValue)
            {
                return SpecificTableTypeChanges.HasValue;
            }

            return false;
        }

        /// <summary>
        /// True only when the element is an object whose named property has the expected kind and
        /// is non-empty; any kind other than Object is enumerated as an array.
        /// </summary>
        private static bool HasJsonProperty(JsonElement element, string propertyName, JsonValueKind expectedKind)
        {
            if (element.ValueKind != JsonValueKind.Object ||
                !element.TryGetProperty(propertyName, out var propertyValue) ||
                propertyValue.ValueKind != expectedKind)
            {
                return false;
            }

            return expectedKind switch
            {
                JsonValueKind.Object => propertyValue.EnumerateObject().Any(),
                _ => propertyValue.EnumerateArray().Any()
            };
        }
        
        public bool HasTypes()
        {
            if (HasValidProjectTypeChanges())
            {
                return HasJsonProperty(ProjectTypeChanges.Value, "types", JsonValueKind.Object);
            }
            
            return false;
        }
    
        public bool HasColumns()
        {
            if (HasValidProjectTypeChanges())
            {
                return HasJsonProperty(ProjectTypeChanges.Value, "columns", JsonValueKind.Array);
            }
            
            return false;
        }

        /// <summary>
        /// Entries are tried in array order and the first one whose pattern matches the column name
        /// wins. Entries missing either property are skipped. A pattern that fails to compile is
        /// logged when the context carries a logger and is skipped.
        /// </summary>
        public string ProcessColumns(string columnName, ToSnowContext context = null)
        {
            if (!HasValidProjectTypeChanges())
            {
                return string.Empty;
            }

            JsonElement element = ProjectTypeChanges.Value;
            if (element.ValueKind != JsonValueKind.Object ||
                !element.TryGetProperty("columns", out var columnsProperty))
            {
                return string.Empty;
            }
            
            foreach (var column in columnsProperty.EnumerateArray())
            {
                if (!column.TryGetProperty("nameExpression", out var nameExpressionProperty) ||
                    !column.TryGetProperty("targetType", out var targetTypeProperty))
                {
                    continue;
                }

                var regex = nameExpressionProperty.GetString() ?? string.Empty;
                var targetType = targetTypeProperty.GetString();

                try
                {
                    // The expression is used as a regular expression pattern. Any
                    // case-insensitive substring match counts, so "ID" also matches "CUSTOMER_ID".
                    var customRegex = new Regex(regex, RegexOptions.IgnoreCase);
                    if (customRegex.IsMatch(columnName))
                    {
                        return targetType;    
                    }
                }
                catch (Exception ex)
                {
                    if (context?.Logger is { } log)
                    {
                        log.LogErrorAndDebug(ex, $"Error when processing the data type customization in checking the regex pattern {regex}", []);
                    }
                    continue;
                } 
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Table and column names are compared ordinal and case-insensitive. The first table entry
        /// with a matching name that also lists the column decides the result. If a same-named
        /// table lacks the column, later table entries are still searched.
        /// </summary>
        public string ProcessTableSpecificColumn(string tableName, string columnName)
        {
            if (!HasValidSpecificTableTypeChanges())
            {
                return string.Empty;
            }

            JsonElement element = SpecificTableTypeChanges.Value;
            if (element.ValueKind != JsonValueKind.Object ||
                !element.TryGetProperty("tables", out var tablesProperty))
            {
                return string.Empty;
            }
            
            foreach (var table in tablesProperty.EnumerateArray())
            {
                if (table.TryGetProperty("tableName", out var tableNameProperty) &&
                    string.Equals(tableNameProperty.GetString(), tableName, StringComparison.OrdinalIgnoreCase) &&
                    table.TryGetProperty("columns", out var columnsProperty))
                {
                    foreach (var column in columnsProperty.EnumerateArray())
                    {
                        if (column.TryGetProperty("columnName", out var colNameProperty) &&
                            column.TryGetProperty("targetType", out var targetTypeProperty) &&
                            string.Equals(colNameProperty.GetString(), columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            return targetTypeProperty.GetString();
                        }
                    }
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Both the input and each "types" key are normalized before comparison, so the name, size
        /// and scale must all match, nulls included. Example: input ["DECIMAL","10","2"] becomes
        /// ["NUMBER","10","2"]; key "NUMERIC(10,2)" parses and normalizes to the same array, and a
        /// value "DECFLOAT" returns ["DECFLOAT",null,null]. The first matching key in object order
        /// wins.
        /// </summary>
        public string[] ProcessTypes(string[] dataTypeInfo)
        {
            if (!HasValidProjectTypeChanges())
            {
                return [];
            }
            
            JsonElement element = ProjectTypeChanges.Value;
            if (element.ValueKind != JsonValueKind.Object ||
                !element.TryGetProperty("types", out var typesProperty))
            {
                return [];
            }

            var normalizedTargetType = NormalizeDataTypeInfo(dataTypeInfo);

            foreach (var type in typesProperty.EnumerateObject())
            {
                var firstType = ExtractDataTypeInfo(type.Name);
                
                if (NormalizeDataTypeInfo(firstType).SequenceEqual(normalizedTargetType))
                {
                    var value = type.Value;
                    return ExtractDataTypeInfo(value.GetString() ?? string.Empty);
                }
            }

            return [];
        }

        /// <summary>
        /// Only the type name is normalized; size and scale are copied unchanged. An empty array or
        /// a null name is returned as is.
        /// </summary>
        private static string[] NormalizeDataTypeInfo(string[] dataTypeInfo)
        {
            if (dataTypeInfo.Length == 0 || dataTypeInfo[0] is null)
            {
                return dataTypeInfo;
            }

            var normalizedTypeName = NormalizeNumericTypeName(dataTypeInfo[0]);
            return new List<string>(dataTypeInfo.Length) { normalizedTypeName }
                .Concat(dataTypeInfo.Skip(1))
                .ToArray();
        }

        private static string NormalizeNumericTypeName(string typeName)
        {
            return typeName.ToUpperInvariant() switch
            {
                "NUMERIC" or "DECIMAL" or "DEC" => NumberTypeName,
                _ => typeName.ToUpperInvariant()
            };
        }

        /// <summary>
        /// The pattern has no IgnoreCase option, so only an uppercase letter name matches,
        /// optionally followed by "(size)" or "(size, scale)" with spaces allowed after the name
        /// and the comma. Example: " NUMBER(12, 4) " trims and yields ["NUMBER","12","4"]; "NUMBER"
        /// yields ["NUMBER",null,null]. Input that does not match yields an empty array.
        /// </summary>
        public string[] ExtractDataTypeInfo(string input)
        {
            string pattern = @"^([A-Z]+)\s*(?:\((\d+)(?:,\s*(\d+))?\))?$";
            Match match = Regex.Match(input.Trim(), pattern);
    
            if (match.Success)
            {
                return
                [
                    match.Groups[1].Value,
                    match.Groups[2].Success ? match.Groups[2].Value : null,
                    match.Groups[3].Success ? match.Groups[3].Value : null
                ];
            }
            
            return Array.Empty<string>();
        }

        /// <summary>
        /// Indexes 0 to 2 are read, so the array needs three elements, as ExtractDataTypeInfo
        /// returns on success. Any name other than NUMBER, compared case-insensitively, maps to the
        /// Decfloat alias.
        /// </summary>
        public SqlSimpleDataType GenerateSimpleDataType(string[] dataTypeInfo)
        {
            var targetType = dataTypeInfo[0].Equals(NumberTypeName, StringComparison.OrdinalIgnoreCase) 
                ? OraTypeAlias.Number
                : OraTypeAlias.Decfloat;
            var typeAlias = OraEmit.Instance.TypeAliasKeyword(targetType);
            
            int? size = TryParseNullableInt(dataTypeInfo?[1]);
            int? precision = TryParseNullableInt(dataTypeInfo?[2]);
            
            SqlDataTypeSize dataTypeSize = null;
            // A size node is built when either part parses. For example, ["NUMBER","10",null]
            // gives a size of 10 with the scale flag false, and no size node is built when both
            // parts are null.
            if (size != null || precision != null)
            {
                dataTypeSize = SqlEmit.Instance.DataTypeSize(
                    size.HasValue ? SqlEmit.Instance.LiteralPrecision(size.Value) : null,
                    precision.HasValue,
                    precision.HasValue ? SqlEmit.Instance.LiteralPrecision(precision.Value) : null);
            }
            return SqlEmit.Instance.SimpleDataType(typeAlias, dataTypeSize);
        }

        /// <summary>
        /// Null or non-numeric text gives null instead of throwing.
        /// </summary>
        private int? TryParseNullableInt(string value) => 
            int.TryParse(value, out var parsed) ? parsed : null;
    }
}
