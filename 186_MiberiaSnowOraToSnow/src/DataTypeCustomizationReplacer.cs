/*
 * Rewrites Oracle simple data types into user-customized target types and records each rewrite for
 * a type-mapping report. For a type node it looks up target type parts by trying three rules in
 * order: one keyed on table and column, one on the column name, and one on the original type with
 * its precision and scale. The first non-empty answer that is allowed in the current context wins.
 * IsApplicable and NewNode each redo this lookup from the context and share no cached result. When
 * NewNode gets back a different node, it reports where the type sat with the old and new type
 * text, except inside INSERT statements.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export]
    public class DataTypeCustomizationReplacer
    {
        /// <summary>
        /// Target type name that IsValidTransformationInContext accepts only for table columns or
        /// inside INSERT statements; it is compared ignoring case.
        /// </summary>
        private const string DecfloatTypeName = "DECFLOAT";
        
        /// <summary>
        /// May be null because the import allows a default; every use goes through ?., so a null
        /// value makes all lookups empty and leaves nodes unchanged.
        /// </summary>
        private readonly DataTypeCustomizationObject DataTypeCustomization;
        /// <summary>
        /// Also optional; when it is null, rewrites still happen but no report items are stored.
        /// </summary>
        private readonly ITypeMappingCollector TypeMappingCollector;

        [ImportingConstructor]
        public DataTypeCustomizationReplacer(
            [Import("DataTypeCustomization", AllowDefault = true)] DataTypeCustomizationObject dataTypeCustomization,
            [Import(AllowDefault = true)] ITypeMappingCollector typeMappingCollector)
        {
            DataTypeCustomization = dataTypeCustomization;
            TypeMappingCollector = typeMappingCollector;
        }

        /// <summary>
        /// The lookup runs before the ShouldApply check, so it runs even when customization is
        /// switched off. The result is true only when customization is on, the type is written with
        /// a keyword alias, and the lookup gives a non-empty array.
        /// </summary>
        public bool IsApplicable(SqlSimpleDataType node, OraToSnowContext ctx)
        {
            var types = ExtractDataTypeInfo(node, ctx);
            return DataTypeCustomization?.ShouldApply is true
                   && node.TypeAlias is SqlTypeAliasKeywordBase // every type keyword here (ANSI or Oracle) is an alias keyword
                   && types.Length != 0;
        }

        public SqlSimpleDataType NewNode(SqlSimpleDataType node, OraToSnowContext ctx)
        {
            // Repeats the lookup that IsApplicable already did; nothing is cached between the two
            // calls.
            var types = ExtractDataTypeInfo(node, ctx);
            // A null from GenerateSimpleDataType, or a missing customization object, keeps the
            // original node.
            var resultNode = DataTypeCustomization?.GenerateSimpleDataType(types) ?? node;
            
            // Compares references, so only a new node object counts as a rewrite; a generator that
            // returns the same instance produces no report item.
            if (!ReferenceEquals(resultNode, node))
            {
                CollectTypeMappingInfo(node, resultNode, ctx);
            }
            
            return resultNode;
        }

        private void CollectTypeMappingInfo(SqlSimpleDataType originalNode, SqlSimpleDataType newNode, OraToSnowContext ctx)
        {
            // Types inside an INSERT statement are still rewritten but are never reported.
            if (IsInsertValuesContext(ctx)) return;
            var (objectType, objectId) = GetObjectTypeAndId(ctx);
            var originalType = FormatDataType(originalNode);
            var targetType = FormatDataType(newNode);
            // The line number falls back to 0 when there is no location service.
            var lineNumber = ctx.LocationService?.GetNodeStartLine(originalNode, ctx.CurrentFileLocator) ?? 0;

            var mappingItem = new TypeMappingReportItem
            {
                ObjectType = objectType,
                ObjectId = objectId,
                FileName = ctx.CurrentFileName ?? string.Empty,
                LineNumber = lineNumber,
                OriginalType = originalType,
                TargetType = targetType
            };

            TypeMappingCollector?.Add(mappingItem);
        }

        /// <summary>
        /// Joins the code-unit kind with the element kind, and the container name with the element
        /// name. For example, column SALARY in a "CREATE TABLE" unit EMP in schema HR gives
        /// ("TABLE_COLUMN", "HR.EMP.SALARY"); with no matching element it gives ("TABLE",
        /// "HR.EMP").
        /// </summary>
        private (string ObjectType, string ObjectId) GetObjectTypeAndId(OraToSnowContext ctx)
        {
            var currentCodeUnit = ctx.CodeUnitInformationHierarchy?.GetCurrentCodeUnit();
            var codeUnitType = NormalizeCodeUnitType(currentCodeUnit?.CodeUnitType);
            var containerName = GetContainerName(currentCodeUnit);

            var (elementType, elementName) = GetElementInfo(ctx);

            var objectType = string.IsNullOrEmpty(elementType) ? codeUnitType : $"{codeUnitType}_{elementType}";
            var objectId = string.IsNullOrEmpty(elementName) ? containerName : $"{containerName}.{elementName}";

            return (objectType, objectId);

        }

        /// <summary>
        /// "CREATE PACKAGE BODY" becomes "PACKAGE_BODY". The prefixes are matched case-sensitively,
        /// so "create table" ends up as "CREATE_TABLE". Null or empty input gives "UNKNOWN".
        /// </summary>
        private static string NormalizeCodeUnitType(string codeUnitType)
        {
            if (string.IsNullOrEmpty(codeUnitType)) return "UNKNOWN";
            
            return codeUnitType
                .Replace("CREATE ", string.Empty)
                .Replace("ALTER ", string.Empty)
                .Replace(" ", "_")
                .ToUpperInvariant();
        }

        /// <summary>
        /// The name is schema-qualified when a schema is known, and empty when there is no current
        /// code unit.
        /// </summary>
        private static string GetContainerName(CodeUnitInformation codeUnit)
        {
            if (codeUnit == null) return string.Empty;
            
            return !string.IsNullOrEmpty(codeUnit.Schema) 
                ? $"{codeUnit.Schema}.{codeUnit.Name}" 
                : codeUnit.Name;
        }

        /// <summary>
        /// Takes the first parent from GetParents that is a column, parameter, variable or constant
        /// declaration. A variable declaration with several names reports only the first, and no
        /// match gives two empty strings.
        /// </summary>
        private (string ElementType, string ElementName) GetElementInfo(OraToSnowContext ctx)
        {
            var parent = ctx.GetParents()
                .FirstOrDefault(ctx, ((_, x) => x is SqlColumnDefinition
                                                or OraPlParameterDeclaration
                                                or OraPlVariableDeclaration
                                                or OraPlConstantDeclaration));

            return parent switch
            {
                SqlColumnDefinition col =>
                    ("COLUMN", col.ColumnName.GetName(NameFormat.AsIs)),

                OraPlParameterDeclaration param =>
                    ("PARAMETER", param.GetParameterName()),

                OraPlVariableDeclaration var =>
                    ("VARIABLE", var.VariablesNames.Names.FirstOrDefault()?.GetName(NameFormat.AsIs) ?? string.Empty),

                OraPlConstantDeclaration constant =>
                    ("CONSTANT", constant.ConstantName.GetName(NameFormat.AsIs)),

                _ => (string.Empty, string.Empty)
            };
        }

        /// <summary>
        /// Renders "NUMBER(10, 2)", "NUMBER(10)" or a bare "NUMBER"; a scale is shown only together
        /// with a precision.
        /// </summary>
        private string FormatDataType(SqlSimpleDataType node)
        {
            var typeName = node.GetName(NameFormat.AsIs);
            var precision = GetPrecisionOrScale(node, isPrecision: true);
            var scale = GetPrecisionOrScale(node, isPrecision: false);

            if (string.IsNullOrEmpty(precision))
                return typeName;

            if (string.IsNullOrEmpty(scale))
                return typeName + "(" + precision + ")";

            return typeName + "(" + precision + ", " + scale + ")";
        }

        private static string GetPrecisionOrScale(SqlSimpleDataType node, bool isPrecision)
        {
            // A node with no size has neither a precision nor a scale.
            if (!node.DataTypeSize.HasValue) return null;
            
            if (isPrecision && node.DataTypeSize.Value.HasPrecision)
                return node.DataTypeSize.Value.Precision.Value.GetPrecisionValue();
            
            // This branch answers only a scale request. A size with only a scale then gives no
            // precision.
            if (!isPrecision && node.DataTypeSize.Value.HasScale)
                return node.DataTypeSize.Value.Scale.Value.GetPrecisionValue();
            
            return null;
        }

        /// <summary>
        /// Each rule returns an empty array when it misses or when its target is not allowed here,
        /// which lets the next rule try. An empty final result means no customization applies.
        /// </summary>
        private string[] ExtractDataTypeInfo(SqlSimpleDataType node, OraToSnowContext ctx)
        {
            // Holds the name, precision and scale of the original type; only the last, type-based
            // rule uses it.
            var originalTypes = GetOriginalDataTypeInfo(node);
            var (tableName, columnName) = GetTableAndColumnName(ctx);
            var isTableColumn = IsTableColumnContext(ctx);

            var transformationResult = TryGetTableSpecificTransformation(tableName, columnName, isTableColumn, ctx);
            if (transformationResult.Length > 0)
                return transformationResult;

            transformationResult = TryGetColumnPatternTransformation(columnName, isTableColumn, ctx);
            if (transformationResult.Length > 0)
                return transformationResult;

            return TryGetTypeBasedTransformation(originalTypes, isTableColumn, ctx);
        }

        /// <summary>
        /// Needs both names. GetTableAndColumnName sets a table name only for column definitions,
        /// so this rule never matches parameters, variables or constants.
        /// </summary>
        private string[] TryGetTableSpecificTransformation(string tableName, string columnName, bool isTableColumn, OraToSnowContext ctx)
        {
            if (string.IsNullOrEmpty(columnName) || string.IsNullOrEmpty(tableName))
                return Array.Empty<string>();

            var transformedType = DataTypeCustomization?.ProcessTableSpecificColumn(tableName, columnName);
            return TryExtractValidTransformation(transformedType, isTableColumn, ctx);
        }

        /// <summary>
        /// Works for any named element, not only for table columns.
        /// </summary>
        private string[] TryGetColumnPatternTransformation(string columnName, bool isTableColumn, OraToSnowContext ctx)
        {
            if (string.IsNullOrEmpty(columnName))
                return Array.Empty<string>();

            var transformedType = DataTypeCustomization?.ProcessColumns(columnName, ctx);
            return TryExtractValidTransformation(transformedType, isTableColumn, ctx);
        }

        /// <summary>
        /// ProcessTypes already returns type parts, so they are only validated here and not parsed.
        /// </summary>
        private string[] TryGetTypeBasedTransformation(string[] dataTypeInfo, bool isTableColumn, OraToSnowContext ctx)
        {
            var transformedType = DataTypeCustomization?.ProcessTypes(dataTypeInfo);
            
            if (transformedType?.Length > 0 && IsValidTransformationInContext(transformedType, isTableColumn, ctx))
                return transformedType;
            
            return Array.Empty<string>();
        }

        /// <summary>
        /// Parses the rule's target type string into parts through the customization object, then
        /// validates those parts.
        /// </summary>
        private string[] TryExtractValidTransformation(string targetType, bool isTableColumn, OraToSnowContext ctx)
        {
            if (string.IsNullOrEmpty(targetType))
                return Array.Empty<string>();

            var extractedTypes = DataTypeCustomization?.ExtractDataTypeInfo(targetType);
            
            if (extractedTypes?.Length > 0 && IsValidTransformationInContext(extractedTypes, isTableColumn, ctx))
                return extractedTypes;
            
            return Array.Empty<string>();
        }

        private bool IsTableColumnContext(OraToSnowContext ctx)
        {
            // Checks case-sensitively for "TABLE" in the code-unit type and also needs a
            // column-definition parent, so column definitions in other code units do not count.
            return ctx.CodeUnitInformationHierarchy?.GetCurrentCodeUnit()?.CodeUnitType?.Contains("TABLE") == true && 
                   ctx.GetParents().HasOfType<SqlColumnDefinition>(ctx);
        }

        private bool IsInsertValuesContext(OraToSnowContext ctx)
        {
            return ctx.GetParents().HasOfType<SqlInsertStatement>(ctx);
        }

        private bool IsValidTransformationInContext(string[] transformedType, bool isTableColumn, OraToSnowContext ctx)
        {
            if (transformedType == null || transformedType.Length == 0)
                return false;

            // Only the first part, the type name, is checked.
            var targetType = transformedType[0];
            if (string.IsNullOrEmpty(targetType))
                return false;

            // DECFLOAT is refused for parameters, variables and constants outside INSERT
            // statements. For example, a variable mapped to DECFLOAT falls through to the next
            // rule, while any other non-empty name passes.
            return !targetType.Equals(DecfloatTypeName, StringComparison.OrdinalIgnoreCase) 
                || isTableColumn || IsInsertValuesContext(ctx);
        }

        private (string tableName, string columnName) GetTableAndColumnName(OraToSnowContext ctx)
        {
            // An OraPlTypeAttributeAccess directly above the original node takes precedence over
            // the declaration search.
            var parentNode = ctx.OriginalNodeParent as OraPlTypeAttributeAccess
                          ?? ctx.GetParents().FirstOrDefault(ctx,
                              (_, x) => x is SqlColumnDefinition or OraPlParameterDeclaration or OraPlVariableDeclaration or OraPlConstantDeclaration);

            // A null table and an empty column make both name-based rules skip.
            if (parentNode == null)
                return (null, string.Empty);

            // When the original node is itself an attribute access, only its name is returned,
            // with no table.
            if (ctx.OriginalNode is OraPlTypeAttributeAccess originalAttributeAccess)
            {
                var columnName = originalAttributeAccess.GetName().GetName(NameFormat.AsIs);
                return (null, columnName);
            }

            var columnName1 = parentNode switch
            {
                OraPlTypeAttributeAccess attributeAccess => attributeAccess.GetName().GetName(NameFormat.AsIs),
                SqlColumnDefinition columnDef => columnDef.ColumnName.GetName(NameFormat.AsIs),
                OraPlParameterDeclaration paramDef => paramDef.GetParameterName(),
                OraPlVariableDeclaration varDef => varDef.VariablesNames.Names.First.GetName(NameFormat.AsIs),
                OraPlConstantDeclaration constDef => constDef.ConstantName.GetName(NameFormat.AsIs),
                _ => string.Empty
            };
            
            // The table name is the current code unit's name, without its schema.
            var tableName = parentNode is SqlColumnDefinition ? GetTableName(ctx) : null;
            return (tableName, columnName1);
        }

        private string[] GetOriginalDataTypeInfo(SqlSimpleDataType node)
        {
            var precision = GetPrecisionOrScale(node, isPrecision: true);
            var scale = GetPrecisionOrScale(node, isPrecision: false);
            // Precision and scale are null when they are absent.
            return [node.GetName(NameFormat.AsIs), precision, scale];
        }

        private static string GetTableName(OraToSnowContext ctx) 
            => ctx.CodeUnitInformationHierarchy?.GetCurrentCodeUnit()?.Name ?? string.Empty;
    }
}
