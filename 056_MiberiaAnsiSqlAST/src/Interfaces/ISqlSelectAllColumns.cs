// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (058 SfSelectAsterisk and 085 SqlSelectLoader read ReferencedTable and IgnoredColumns).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlSelectAllColumns : ISqlCompound
{
    /// <summary>True when the element selects all columns with an asterisk.</summary>
    bool HasAsterisk { get; }

    /// <summary>The table the asterisk is qualified with (t.*), or empty.</summary>
    string ReferencedTable { get; }

    /// <summary>The columns the element excludes from the asterisk (* EXCLUDE (...)).</summary>
    ISet<string> IgnoredColumns { get; }
}
