/*
 * Builds the CREATE TRANSIENT TABLE IF NOT EXISTS statement for public.control_variables from a
 * fixed column list, one column per line.
 */
using System.Collections.Generic;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

public class EtlVariableTableGenerator
{
  /// <summary>
  /// The order here is the column order in the SQL. A null Constraints emits only the column's name
  /// and type.
  /// </summary>
  private static readonly List<(string Name, string Type, string? Constraints)> TableSchema =
  [
    ("variable_name", "VARCHAR", "NOT NULL"),
    ("variable_value", "VARIANT", null),
    ("variable_type", "VARCHAR", "NOT NULL"),
    ("variable_scope", "VARCHAR", "NOT NULL"),
    ("is_parameter", "BOOLEAN", "DEFAULT FALSE"),
    ("is_persistent", "BOOLEAN", "DEFAULT FALSE"),
    ("last_updated_at", "TIMESTAMP", "DEFAULT CURRENT_TIMESTAMP()")
  ];

  public string GenerateVariablesTableSql()
  {
    var sb = new StringBuilder();
    sb.AppendLine("CREATE TRANSIENT TABLE IF NOT EXISTS public.control_variables (");

    for (int i = 0; i < TableSchema.Count; i++)
    {
      var (name, type, constraints) = TableSchema[i];
      // Every column but the last gets a comma, so the final line reads "last_updated_at TIMESTAMP
      // DEFAULT CURRENT_TIMESTAMP()" with no trailing comma before the closing ");".
      var comma = i < TableSchema.Count - 1 ? "," : string.Empty;
      var line = $"  {name} {type}";
      if (!string.IsNullOrEmpty(constraints))
      {
        line += $" {constraints}";
      }
      sb.AppendLine($"{line}{comma}");
    }

    sb.AppendLine(");");
    sb.AppendLine();

    return sb.ToString();
  }
}
