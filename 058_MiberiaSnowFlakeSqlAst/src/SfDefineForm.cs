/*
 * Holds three read-only values that are all set in the constructor: a statement node, a refusal
 * reason, and the names of clauses that were left out.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDefineForm
    {
        public SfDefineForm(SqlCompound define, string refusalReason, IReadOnlyList<string> omittedClauses)
        {
            this.Define = define;
            this.RefusalReason = refusalReason;
            this.OmittedClauses = omittedClauses;
        }

        public SqlCompound Define { get; }

        public string RefusalReason { get; }

        public IReadOnlyList<string> OmittedClauses { get; }
    }
}
