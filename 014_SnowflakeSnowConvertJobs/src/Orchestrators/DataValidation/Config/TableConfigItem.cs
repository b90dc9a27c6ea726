/*
 * Describes one entry in the YAML tables list, pairing its fully qualified name with a target
 * name, plus an optional column list and flag.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Config;

public class TableConfigItem
{
    [YamlMember(Alias = "fully_qualified_name")]
    public required string FullyQualifiedName { get; set; }

    [YamlMember(Alias = "target_name")]
    public required string TargetName { get; set; }

    [YamlMember(Alias = "use_column_selection_as_exclude_list")]
    public bool UseColumnSelectionAsExcludeList { get; set; } = false;

    /// <summary>
    /// Starts empty, so an entry without column_selection_list gives an empty list instead of null.
    /// </summary>
    [YamlMember(Alias = "column_selection_list")]
    public List<string> ColumnSelectionList { get; set; } = new();
}
