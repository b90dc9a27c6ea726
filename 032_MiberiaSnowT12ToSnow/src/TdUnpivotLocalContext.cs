using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Contains local context from a visited <c>TdUnpivotLocal</c> node before its enclosing query is rendered.
/// </summary>
public struct TdUnpivotLocalContext
{
    /// <summary />
    public List<string[]> ColumnListSplitValues { get; set; }

    /// <summary />
    public List<string> GeneratedColumnNames { get; set; }

    /// <summary />
    public bool LeaveUnchanged { get; set; }

    /// <summary />
    public bool SemanticInformationNotFound { get; set; }

    /// <summary />
    public string UnpivotColumnName { get; set; }

    /// <summary />
    public int UnpivotColumnsCount { get; set; }

    /// <summary />
    public List<string> UnpivotedColumnsAliases { get; set; }

    /// <summary />
    public List<string> ValueColumnsNames { get; set; }
}
