/*
 * Holds the converted SELECT pieces of one lookup, reused both as a scalar subquery and as a
 * joined derived table.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup
{
    /// <summary>
    /// Lookup row source for one evaluated dependency.
    /// </summary>
    public class TSqlScalarUdfFlatLookupRowSource
    {
        public required string Alias { get; init; }

        /// <summary>
        /// Values and ColumnNames run in parallel, indexed by assignment position.
        /// </summary>
        public required List<SqlExpr> Values { get; init; }

        public required List<string> ColumnNames { get; init; }

        public required Sequence<ISqlSelectBodyStartOption> StartOptions { get; init; }

        public required Sequence<SqlSelectBodyClause> Clauses { get; init; }

        public required bool IsAggregate { get; init; }
    }
}
