// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlColumnDefinition; implemented by 117 TdCompressColumnConstraint).
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST;

/// <summary>A column option that lists the values the column may take (an enum domain).</summary>
public interface ISqlEnumDomainColumnOption
{
    IReadOnlyList<string> GetEnumDomainValues();
}
