/*
 * Holds one public field that carries an Oracle function name as context.
 */
using System.Collections.Immutable;

namespace Miberia.Snow.OraToSnow.Functions
{
    public struct SingleAccessContext
    {
        public string OracleFunctionName;
    }
}
