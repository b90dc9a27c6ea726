/*
 * Pairs a parsed T-SQL script with the parse errors reported for it; both properties can be set
 * only when the value is created.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    public struct TSqlSource
    {
        public TSqlScript Root { get; init; }

        public IList<ParseError> Errors { get; init; }
    }
}
