using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>Per-call-site source: a variable pulls its value from a table column.</summary>
public sealed record VariableValueSourceRef(string Variable, string Table, string Column);

/// <summary>One union arm select-item feeding an output column. <see cref="Literal"/> is the constant text when the item is a string
/// literal (e.g. `'C1'`), else null. <see cref="Table"/>/<see cref="Column"/> are the qualified column source, else null.</summary>
public sealed record ViewUnionArmItem(string Literal, string Table, string Column);

/// <summary>One arm of a UNION ALL VIEW query: its own source span, every table it touches, its select items, the WHERE-clause line
/// (when it filters itself), and whether it reads base tables only.</summary>
public sealed record ViewUnionArmRecord(int FirstLine, int LastLine, IReadOnlyList<string> Tables,
    IReadOnlyList<ViewUnionArmItem> Items, int? WhereLine, bool ReadsBaseTablesOnly);
