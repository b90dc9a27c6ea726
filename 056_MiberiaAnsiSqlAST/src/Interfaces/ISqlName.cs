// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (the base ISqlExceptionValue from 136 SqlParser, which uses it as one).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlName : ISqlCompound, ISqlExceptionValue
{
    string GetName(NameFormat format);
    /// <summary>The whole name as written (the Oracle converter, 186, asks for it without a format).</summary>
    string GetName() => GetName(NameFormat.SimpleQualified);
    IEnumerable<string> Names { get; }
}
