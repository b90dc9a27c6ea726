/*
 * Contract that maps a lineage context and a caller element to an input path string.
 */
using Miberia.AnsiSql.AST;
using SelveDor.Lineage;

namespace Miberia.Snow.Common;

public interface ILineageInputPathCalculator
{
    string GetInputPath(ILineageContext ctx, CallerElement caller);
}
