// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast;

/// <summary>The file format of an external table (STORED AS a type, or INPUTFORMAT/OUTPUTFORMAT classes).</summary>
public interface IRSDataFileFormat : IRSCompound
{
}
