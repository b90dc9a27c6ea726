using Zenletia.Common.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

using System;
using System.Linq;

public static class NotebookSourceUtils
{
    /// <summary>
    /// Determines the notebook type based on the contents of the AST source.
    /// </summary>
    public static NotebookType GetNotebookType(AstSource source)
    {
        if (source is not JsonSource jsonSource || jsonSource.Root == null)
        {
            return NotebookType.Unknown;
        }

        // Check for DbxFile node or DbxCell
        bool hasDbxFile = jsonSource.Root.Descendants()
            .Any(node => node.GetType().Name.StartsWith("Dbx", StringComparison.Ordinal));

        if (hasDbxFile)
        {
            return NotebookType.DbcArchive;
        }

        // Check for JupyterCell
        bool hasJupyterCell = jsonSource.Root.Descendants()
            .Any(node => node.GetType().Name.StartsWith("Jupyter", StringComparison.Ordinal));

        if (hasJupyterCell)
        {
            return NotebookType.Ipynb;
        }

        // If we have a valid JsonSource but neither Dbx nor Jupyter nodes,
        // It is safe to assume is Ipynb type.
        return NotebookType.Ipynb;
    }
}
