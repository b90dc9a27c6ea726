using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Services
{
    /// <summary>
    /// Service for generating SQL for data flow components
    /// </summary>
    public class DataFlowComponentSqlGenerator
    {
        /// <summary>
        /// Limits only the column listings inside the header comments. With 25 columns, the first
        /// 10 are listed, followed by "... (15 more)". The column lists in the INSERT and SELECT
        /// statements themselves are not limited.
        /// </summary>
        private const int MaxDisplayedColumns = 10;

        /// <summary>
        /// Group 1 is an optional schema that must be followed by a dot, and group 2 is the table.
        /// The square brackets are optional and sit outside the groups, so "INSERT INTO
        /// [dbo].[Sales]" captures "dbo" and "Sales", and "INSERT INTO Sales" captures only
        /// "Sales".
        /// </summary>
        private static readonly Regex InsertTableRegex = new(
            @"INSERT\s+INTO\s+(?:\[?(\w+)\]?\.)?(?:\[?(\w+)\]?)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The leading \b requires a word boundary before UPDATE, so the keyword is not matched
        /// when it is the tail of a longer word.
        /// </summary>
        private static readonly Regex UpdateTableRegex = new(
            @"\bUPDATE\s+(?:\[?(\w+)\]?\.)?(?:\[?(\w+)\]?)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Regex.Match returns the leftmost occurrence, so the first FROM anywhere in the text
        /// decides the table, whatever statement it belongs to.
        /// </summary>
        private static readonly Regex FromTableRegex = new(
            @"\bFROM\s+(?:\[?(\w+)\]?\.)?(?:\[?(\w+)\]?)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// This pattern has no keyword, so it matches the first run of word characters in the open
        /// rowset text. For example, "[dbo].[Customers]" gives "dbo" and "Customers". The match
        /// fails only when the text contains no word character at all.
        /// </summary>
        private static readonly Regex OpenRowsetTableRegex = new(
            @"(?:\[?(\w+)\]?\.)?(?:\[?(\w+)\]?)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Generate SQL for a data flow component based on its properties
        /// </summary>
        public string GenerateSql(DataFlowComponent component, string sequenceNumber = "")
        {
            // Every helper below dereferences the component without its own null check.
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            StringBuilder sqlBuilder = new();

            // Add the SQL comment header with proper alignment
            AppendComponentHeader(sqlBuilder, component, sequenceNumber);

            // SQL statement section
            AppendComponentSqlStatements(sqlBuilder, component);

            // Additional notes section with SQL command parameters
            AppendAdditionalProperties(sqlBuilder, component);

            return sqlBuilder.ToString();
        }
        
        /// <summary>
        /// Appends the component header with proper formatting and column alignment
        /// </summary>
        private void AppendComponentHeader(StringBuilder sb, DataFlowComponent component, string sequenceNumber)
        {
            // The header tests IsSource before IsDestination, while AppendComponentSqlStatements
            // tests IsDestination first. A component reporting both roles is therefore labelled
            // Source here but still gets the INSERT section.
            bool isSourceColumn = component.IsSource();
            
            bool isDestinationColumn = component.IsDestination();

            if (!string.IsNullOrEmpty(sequenceNumber))
            {
                sb.AppendLine($"/* {sequenceNumber}: {component.Name}");
            }
            else
            {
                sb.AppendLine($"/* Component: {component.Name}");
            }

            sb.AppendLine($" * Type: {component.ComponentType}");
            sb.AppendLine($" * Execution Order: {component.ExecutionOrder}");

            if (!string.IsNullOrEmpty(component.ConnectionId))
            {
                sb.AppendLine($" * Connection: {component.ConnectionId}");
            }

            // Component role clarity
            if (isSourceColumn)
            {
                sb.AppendLine(" * Role: Source Component");
            }
            else if (isDestinationColumn)
            {
                sb.AppendLine(" * Role: Destination Component");
            }
            else
            {
                sb.AppendLine(" * Role: Transformation Component");
            }

            // Column counts for better metadata visibility
            AppendColumnCounts(sb, component);

            sb.AppendLine(" */");
        }
        
        /// <summary>
        /// Appends input and output column counts to the SQL header
        /// </summary>
        private void AppendColumnCounts(StringBuilder sb, DataFlowComponent component)
        {
            // Each count line is written only when its list has at least one entry, so a component
            // with no columns gets neither line.
            if (component.InputColumns.Any())
            {
                sb.AppendLine($" * Input Columns: {component.InputColumns.Count}");
            }

            if (component.OutputColumns.Any())
            {
                sb.AppendLine($" * Output Columns: {component.OutputColumns.Count}");
            }
        }

        /// <summary>
        /// Appends the SQL statement section depending on the component role
        /// </summary>
        private void AppendComponentSqlStatements(StringBuilder sb, DataFlowComponent component)
        {
            bool isSourceColumn = component.IsSource();

            // Destinations return early, so their SqlCommand is never echoed here. Only the
            // generated INSERT block is written for them.
            if (component.IsDestination())
            {
                // Destination component - generate INSERT statement
                AppendDestinationSql(sb, component);
                return;
            }

            // A transformation gets a SQL section only when ContainsSQLCode is set; otherwise the
            // section is left out entirely.
            if (isSourceColumn || component.ContainsSQLCode)
            {
                // Source or transformation component with SQL
                AppendSourceOrTransformSql(sb, component);
            }
        }

        private void AppendDestinationSql(StringBuilder sb, DataFlowComponent component)
        {
            // ExtractTableName as shown ends with the component name or "UnknownTable", so a name
            // is returned for every component.
            string tableName = ExtractTableName(component);
            if (!string.IsNullOrEmpty(tableName))
            {
                sb.AppendLine("-- Destination INSERT statement:");
                sb.AppendLine(GenerateInsertStatement(component, tableName));
                sb.AppendLine();
            }
        }

        private void AppendSourceOrTransformSql(StringBuilder sb, DataFlowComponent component)
        {
            sb.AppendLine("-- Source/Transform SQL:");

            // A command containing only whitespace counts as absent, and a SELECT is generated
            // from the component's columns instead.
            if (!string.IsNullOrWhiteSpace(component.SqlCommand))
            {
                // Use the existing SQL command
                sb.AppendLine(component.SqlCommand);
            }
            else
            {
                // Generate a basic SELECT statement
                sb.AppendLine(GenerateSelectStatement(component));
            }

            sb.AppendLine();
        }

        /// <summary>
        /// Appends notes about SQL command parameters, variables and open rowsets
        /// </summary>
        private void AppendAdditionalProperties(StringBuilder sb, DataFlowComponent component)
        {
            // Each note is written only when its property is non-blank. The parameter text goes
            // out raw on its own line after a marker comment, while the variable and open rowset
            // values are wrapped inside a comment.
            if (!string.IsNullOrWhiteSpace(component.SqlCommandParam))
            {
                sb.AppendLine("/* SQL Command Parameter: */");
                sb.AppendLine(component.SqlCommandParam);
                sb.AppendLine();
            }

            if (!string.IsNullOrWhiteSpace(component.SqlCommandVariable))
            {
                sb.AppendLine($"/* SQL Command Variable: {component.SqlCommandVariable} */");
                sb.AppendLine();
            }

            if (!string.IsNullOrWhiteSpace(component.OpenRowset))
            {
                sb.AppendLine($"/* Open Rowset: {component.OpenRowset} */");
                sb.AppendLine();
            }

            if (!string.IsNullOrWhiteSpace(component.OpenRowsetVariable))
            {
                sb.AppendLine($"/* Open Rowset Variable: {component.OpenRowsetVariable} */");
                sb.AppendLine();
            }
        }

        /// <summary>
        /// Extract table name from component properties or SQL command
        /// </summary>
        public string ExtractTableName(DataFlowComponent component)
        {
            // Check SQL command first
            if (!string.IsNullOrWhiteSpace(component.SqlCommand))
            {
                // The sources are tried in priority order: SQL command, open rowset, then name.
                // For example, "SELECT * FROM dbo.Orders" yields "[dbo].[Orders]" before
                // OpenRowset is ever read.
                string tableName = ExtractTableNameFromSqlCommand(component.SqlCommand);
                if (!string.IsNullOrEmpty(tableName))
                {
                    return tableName;
                }
            }

            // Check OpenRowset
            if (!string.IsNullOrWhiteSpace(component.OpenRowset))
            {
                string tableName = ExtractTableNameFromOpenRowset(component.OpenRowset);
                if (!string.IsNullOrEmpty(tableName))
                {
                    return tableName;
                }
            }

            // Fallback to component name if it looks like a table name
            if (!string.IsNullOrWhiteSpace(component.Name) && !component.Name.Contains(" "))
            {
                // A space-free name such as "Customers" is taken as the table name. A name like
                // "Load Customers" falls through to "UnknownTable".
                return component.Name;
            }

            return "UnknownTable";
        }

        private string ExtractTableNameFromSqlCommand(string sqlCommand)
        {
            // INSERT is tried first, then UPDATE, then FROM. So "INSERT INTO A SELECT * FROM B"
            // yields "A", not "B".
            var insertMatch = InsertTableRegex.Match(sqlCommand);
            if (insertMatch.Success)
            {
                return FormatSchemaAndTable(insertMatch.Groups[1].Value, insertMatch.Groups[2].Value);
            }

            var updateMatch = UpdateTableRegex.Match(sqlCommand);
            if (updateMatch.Success)
            {
                return FormatSchemaAndTable(updateMatch.Groups[1].Value, updateMatch.Groups[2].Value);
            }

            var fromMatch = FromTableRegex.Match(sqlCommand);
            if (fromMatch.Success)
            {
                return FormatSchemaAndTable(fromMatch.Groups[1].Value, fromMatch.Groups[2].Value);
            }

            // An empty result lets ExtractTableName move on to the open rowset check.
            return string.Empty;
        }

        private string ExtractTableNameFromOpenRowset(string openRowset)
        {
            var rowsetMatch = OpenRowsetTableRegex.Match(openRowset);
            if (rowsetMatch.Success)
            {
                return FormatSchemaAndTable(rowsetMatch.Groups[1].Value, rowsetMatch.Groups[2].Value);
            }
            
            return string.Empty;
        }
        
        /// <summary>
        /// A regex group that did not take part in the match has an empty Value, which means "no
        /// schema" here.
        /// </summary>
        private string FormatSchemaAndTable(string schema, string table)
        {
            if (!string.IsNullOrEmpty(schema))
            {
                // Only schema-qualified names are bracketed: ("dbo", "Orders") gives
                // "[dbo].[Orders]", while ("", "Orders") gives "Orders" unchanged.
                return $"[{schema}].[{table}]";
            }
            
            return table;
        }

        /// <summary>
        /// Generate INSERT statement based on component metadata
        /// </summary>
        public string GenerateInsertStatement(DataFlowComponent component, string tableName)
        {
            StringBuilder sb = new();

            AppendInsertHeader(sb, component, tableName);
            AppendInsertStatement(sb, component, tableName);

            return sb.ToString();
        }
        
        private void AppendInsertHeader(StringBuilder sb, DataFlowComponent component, string tableName)
        {
            sb.AppendLine($"/* Basic INSERT operation for {tableName}");
            sb.AppendLine($" * Component: {component.Name}");
            sb.AppendLine($" * Component Type: {component.ComponentType}");

            // List the target columns the INSERT will use
            AppendTargetColumnInfo(sb, component);

            sb.AppendLine(" */");
        }
        
        private void AppendTargetColumnInfo(StringBuilder sb, DataFlowComponent component)
        {
            // Display information about which columns will be inserted
            if (component.ExternalInputColumns?.Any() == true)
            {
                // The external column collection is read through Values and Count, and it takes
                // precedence over InputColumns whenever it has entries.
                AppendColumnList(sb, component.ExternalInputColumns.Count, component.ExternalInputColumns.Values, "Target columns");
            }
            else if (component.InputColumns?.Any() == true)
            {
                AppendColumnList(sb, component.InputColumns.Count, component.InputColumns, "Target columns");
            }
        }
        
        private void AppendColumnList(StringBuilder sb, int totalCount, IEnumerable<string> columns, string headerText)
        {
            sb.AppendLine($" * {headerText} ({totalCount}):");
            // Take stops after MaxDisplayedColumns items, so only the first ten are enumerated.
            // totalCount is passed in separately so the "more" line can still report the full
            // size.
            foreach (var column in columns.Take(MaxDisplayedColumns))
            {
                sb.AppendLine($" *   - {column}");
            }
            
            // No overflow line is written when the count equals the limit exactly, because 10 > 10
            // is false.
            if (totalCount > MaxDisplayedColumns)
            {
                sb.AppendLine($" *   - ... ({totalCount - MaxDisplayedColumns} more)");
            }
        }
        
        /// <summary>
        /// The output is the target and column list only, for example "INSERT INTO [dbo].[Orders]
        /// (Id, Amount)". No VALUES or SELECT clause follows it.
        /// </summary>
        private void AppendInsertStatement(StringBuilder sb, DataFlowComponent component, string tableName)
        {
            // Simple INSERT INTO statement header
            sb.Append($"INSERT INTO {tableName} (");
            
            if (component.ExternalInputColumns?.Any() == true)
            {
                sb.Append(string.Join(", ", component.ExternalInputColumns.Values));
            }
            else if (component.InputColumns?.Any() == true)
            {
                sb.Append(string.Join(", ", component.InputColumns));
            }
            else
            {
                sb.Append("/* No columns specified */");
            }
            
            sb.AppendLine(")");
        }

        /// <summary>
        /// Generate basic SELECT statement for source components
        /// </summary>
        public string GenerateSelectStatement(DataFlowComponent component)
        {
            StringBuilder sb = new();
            
            // The SELECT text follows the same order as the INSERT text: a header comment, then
            // the statement. Here the columns come from the output collections instead of the
            // input collections.
            AppendSelectHeader(sb, component);
            AppendSelectStatement(sb, component);

            return sb.ToString();
        }
        
        private void AppendSelectHeader(StringBuilder sb, DataFlowComponent component)
        {
            sb.AppendLine($"/* SELECT operation from {component.Name}");
            sb.AppendLine($" * Component Type: {component.ComponentType}");
            
            AppendSourceColumnInfo(sb, component);
            
            sb.AppendLine(" */");
        }
        
        private void AppendSourceColumnInfo(StringBuilder sb, DataFlowComponent component)
        {
            // Display information about which columns will be selected
            if (component.ExternalOutputColumns?.Any() == true)
            {
                // The external output collection takes precedence over OutputColumns whenever it
                // has entries, mirroring the input-side choice in AppendTargetColumnInfo.
                AppendColumnList(sb, component.ExternalOutputColumns.Count, component.ExternalOutputColumns.Values, "Source columns");
            }
            else if (component.OutputColumns?.Any() == true)
            {
                AppendColumnList(sb, component.OutputColumns.Count, component.OutputColumns, "Source columns");
            }
        }
        
        private void AppendSelectStatement(StringBuilder sb, DataFlowComponent component)
        {
            sb.Append("SELECT ");
            
            if (component.ExternalOutputColumns?.Any() == true)
            {
                sb.Append(string.Join(", ", component.ExternalOutputColumns.Values));
            }
            else if (component.OutputColumns?.Any() == true)
            {
                sb.Append(string.Join(", ", component.OutputColumns));
            }
            else
            {
                // The select list falls back to "*" when neither output collection has entries.
                sb.Append("*");
            }
            
            sb.AppendLine();
            
            // Add FROM clause to complete the SELECT statement
            AppendFromClause(sb, component);
        }
        
        /// <summary>
        /// Transformations reach this method through ContainsSQLCode with a blank SqlCommand. For
        /// them the generated SELECT ends after its column list, with no FROM line.
        /// </summary>
        private void AppendFromClause(StringBuilder sb, DataFlowComponent component)
        {
            // Add FROM clause using extracted table name or placeholder
            if (!component.IsSource())
            {
                return;
            }

            // This is the same lookup the destination path uses, so a source without a command or
            // open rowset reads FROM its own name or FROM UnknownTable.
            string tableName = ExtractTableName(component);
            if (!string.IsNullOrEmpty(tableName))
            {
                sb.AppendLine($"FROM {tableName}");
            }
            else
            {
                sb.AppendLine($"FROM /* source table */");
            }
        }
    }
}
