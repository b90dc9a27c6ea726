/*
 * Converts a PostgreSQL EXECUTE that has no argument list into Snowflake's EXECUTE IMMEDIATE form.
 * IsApplicable rejects statements with arguments and those in a context already analyzed for
 * dynamic SQL. NewNode then copies the existing node with an immediate marker instead of building
 * a new statement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using ProcedureWithDynamicSqlList = System.Collections.Generic.HashSet<string>;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary> Replaces the SqlExecute node to an Execute immediate 
    /// if the ArgumentList is not present.
    /// 
    /// EXECULTE 'statement'
    /// to 
    /// EXECUTE IMMIDiATE 'statement'
    /// 
    /// <see cref="SqlExecute"/>
    /// </summary>
    public class PgExecuteReplacer : SingleReplaceAstDelegate<SqlExecute, SqlExecute, PgToSnowContext>
    {
        /// <summary>
        /// Both conditions must hold: an EXECUTE with an argument list, or one where
        /// WasAnalyzedForDynamicSql reports true, is left unchanged by this replacer.
        /// </summary>
        protected override bool IsApplicable(SqlExecute node, PgToSnowContext context)
            => node.ExecuteBody.ArgumentList is null && !context.WasAnalyzedForDynamicSql();
        protected override SqlExecute NewNode(SqlExecute node, PgToSnowContext ctx)
        {
            // The Sql.ExecuteImmediate() value is passed as the first part of the copy, and the
            // rest comes from the original node.
            var immediate = Sql.ExecuteImmediate();
            return node.Copy(immediate, null, ctx);
        }
    }
}
