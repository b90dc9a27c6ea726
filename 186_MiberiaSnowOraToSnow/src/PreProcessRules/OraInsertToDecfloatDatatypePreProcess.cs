/*SECTION 0: USING STATEMENTS*/
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Common.SymbolUtils;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Preprocessing rule for converting Oracle NUMBER columns to DECFLOAT based on customization rules during INSERT operations.
    /// This ensures that when a NUMBER column should be converted to DECFLOAT, the INSERT statement knows about this
    /// transformation.
    /// Only applies NUMBER columns that would be converted to DECFLOAT by the customization rules.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraInsertToDecfloatDatatypePreProcess : BaseSearchAstDelegate<SqlInsertStatement, OraPreprocessContext>
    {
        /// <summary>
        /// Runs at a priority offset of 10 from KeywordTransformation, so its ordering depends on
        /// that base level.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium + 10;

        private readonly DataTypeCustomizationObject DataTypeCustomization;

        private const string NumberTypeName = "NUMBER";
        private const string DecfloatTypeName = "DECFLOAT";

        [ImportingConstructor]
        public OraInsertToDecfloatDatatypePreProcess([Import("DataTypeCustomization", AllowDefault = true)] DataTypeCustomizationObject dataTypeCustomization)
        {
            DataTypeCustomization = dataTypeCustomization;
        }

        protected override void Visit(SqlInsertStatement node, OraPreprocessContext ctx)
        {
            // Skip if no customization rules are available
            if (DataTypeCustomization?.ShouldApply != true)
                return;

            // Get the insert into body
            if (node.Body is not SqlInsertIntoBody insertIntoBody)
                return;

            // Get the table being inserted into
            if (insertIntoBody.InsertionTarget is not OraInsertionTargetTableExpression tableExpression ||
                tableExpression.TableExpression is not OraNameObjectReference tableRef)
                return;

            var tableName = tableRef.Name.GetName(NameFormat.SnowFlake);
            
            // Look up table symbol in current database/schema context
            var tableSymbol = ctx.GetSymbol<ITableSymbol>(tableName);

            
            // Columns of a table with no symbol are left unmarked, because neither the implicit
            // column list nor the column types can be known.
            if (tableSymbol is null) return;
                
            // Get the values constructor
            if (insertIntoBody.InsertBody.Value is not SqlInsertValuesConstructor valuesConstructor)
                return;

            // Check each column being inserted into
            foreach (var columnName in GetTargetColumnNames(valuesConstructor, tableSymbol))
            {
                // Column symbols are looked up by "table.column", built from the same
                // Snowflake-format table name used for the table lookup.
                var fullColumnName = $"{tableName}.{columnName}";

                // Look up column symbol in current database/schema context
                var columnSymbol = ctx.GetSymbol<ColumnSymbol>(fullColumnName);

                // Only columns whose type is Numeric are checked, so a rule naming DECFLOAT for a
                // column of another type never marks it.
                if (columnSymbol?.Type?.Value == SqlType.Numeric)
                {
                    var originalTypeInfo = GetColumnDataTypeInfo(columnSymbol);
                    var transformedType = GetTransformedType(tableName, columnName, originalTypeInfo);
                    
                    // Only the first element, the type name, is compared; precision and scale play
                    // no part in the decision.
                    if (transformedType != null && transformedType.Length > 0 && 
                        transformedType[0].Equals(DecfloatTypeName, StringComparison.OrdinalIgnoreCase))
                    {
                        OraDecorations.MarkInsertColumnAsDecfloat(node, ctx.ItemInstance, columnName);
                    }
                }
            }
        }

        private IEnumerable<string> GetTargetColumnNames(SqlInsertValuesConstructor valuesConstructor, ITableSymbol tableSymbol)
        {
            // An explicit column list is used only when it has entries; otherwise every column of
            // the table symbol is treated as a target in symbol order.
            return valuesConstructor.ColumnList is { HasValue: true, Value:{ ColumnList: { Count: > 0 } } } ? 
                valuesConstructor.ColumnList.Value.ColumnList.Select(col => NameManipulationUtils.GetExpressionName(col, NameFormat.SnowFlake)).ToArray()
                : tableSymbol.Symbols.Where(s => s is IColumnSymbol).Select(s => ((IColumnSymbol)s).Name);
        }

        private string[] GetColumnDataTypeInfo(ColumnSymbol columnSymbol)
        {
            // A missing type falls back to a bare NUMBER with no precision or scale.
            if (columnSymbol?.Type == null)
                return [NumberTypeName];

            var typeName = columnSymbol.Type.Name ?? NumberTypeName;
            var precision = columnSymbol.Type.Size.HasPrecision ? columnSymbol.Type.Size.Precision.ToString() : null;
            var scale = columnSymbol.Type.Size.HasScale ? columnSymbol.Type.Size.Scale.ToString() : null;

            // Precision and scale stay null when absent, so NUMBER(10) gives ["NUMBER", "10",
            // null].
            return [typeName, precision, scale];
        }

        /// <summary>
        /// The first matching rule wins: table-specific, then column name, then type. A table rule
        /// that returns anything other than DECFLOAT therefore hides a column or type rule that
        /// would return DECFLOAT.
        /// </summary>
        private string[] GetTransformedType(string tableName, string columnName, string[] originalType)
        {
            // Try table-specific customization first
            var tableSpecificTransformation = DataTypeCustomization?.ProcessTableSpecificColumn(tableName, columnName);
            if (!string.IsNullOrEmpty(tableSpecificTransformation))
            {
                return DataTypeCustomization?.ExtractDataTypeInfo(tableSpecificTransformation);
            }
            
            // Try global column name customization second
            var columnNameTransformation = DataTypeCustomization?.ProcessColumns(columnName);
            if (!string.IsNullOrEmpty(columnNameTransformation))
            {
                return DataTypeCustomization?.ExtractDataTypeInfo(columnNameTransformation);
            }
            
            // Try general type customization last
            var typeTransformation = DataTypeCustomization?.ProcessTypes(originalType);
            if (typeTransformation?.Length > 0)
            {
                return typeTransformation;
            }
            
            return null;
        }
    }
}
