// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlColumnDefinition, 125; implemented by 161 OraColumnConstraintSequence).
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST;

/// <summary>A column option that holds column constraints inside it (a dialect's constraint sequence).</summary>
public interface ISqlWrappedColumnConstraintOption
{
    IEnumerable<SqlColumnConstraint> GetWrappedColumnConstraints();
}
