/*
 * Lets the node stand in wherever a select-all-columns item is expected: HasAsterisk and
 * ReferencedTable are forwarded to the wrapped Asterisk, and the ignored column names come from
 * the exclude clause.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast {

    public partial class SfSelectAsterisk : SqlExpr, ISqlCompound, ISfAst, ISqlSelectAllColumns {

        public bool HasAsterisk => Asterisk.HasAsterisk;
        public string ReferencedTable => Asterisk.ReferencedTable;

        /// <summary>
        /// Returns the list of columns to be ignored from the asterisk slot.
        /// </summary>
        public ISet<string> IgnoredColumns {
            get {
                if (!ExcludeClause.HasValue) {
                    return ImmutableHashSet<string>.Empty;
                }

                // Only arguments implementing ISqlExpressionWithValue contribute their GetValue
                // result, and other arguments are skipped. The set ignores case, so the values
                // "Id" and "ID" become one entry.
                var list = ExcludeClause.Value.ArgumentList.Arguments
                    .OfType<ISqlExpressionWithValue>()
                    .Select(x => x.GetValue());

                return list.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
            }
        }

        protected override Precedence Precedence => Precedence.Primary;
    }
}
