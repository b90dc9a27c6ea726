/*
 * Models a BigQuery RANGE type: an SQL symbol type of kind Range that carries the type of its
 * bounds.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.Sql.Ast;
using System;

namespace Miberia.BQ.SymbolTable
{
    public class BQRangeSymbolType : SqlSymbolType
    {
        private const string RangeFormat = "Range<{0}>";

        public BQRangeSymbolType(SqlSymbolType dateTime)
            : base((SqlType)BQType.Range, BQType.Range.ToString())
        {
            DateTime = dateTime;
        }

        public SqlSymbolType DateTime
        {
            get; private set;
        }

        /// <summary>
        /// With a date bound, this prints as Range&lt;...&gt; with the bound type's own text
        /// inside.
        /// </summary>
        public override string ToString() => string.Format(RangeFormat, DateTime);

        /// <summary>
        /// Equality compares only the bound types, so any two ranges over equal types match.
        /// </summary>
        public override bool Equals(object obj) => obj is BQRangeSymbolType type && type.DateTime.Equals(this.DateTime);
    }
}
