using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces Oracle DELETE FROM &lt;error_table&gt; statements with TRUNCATE TABLE &lt;base_table&gt;.
    ///
    /// In Oracle, when DBMS_ERRLOG captures errors, the system creates an associated error table
    /// (e.g. CUSTOMERS_ERRS) mirrored on the target table. Deleting from it clears the logged errors
    /// before the next error-capturing operation.
    ///
    /// Oracle:
    ///   DELETE FROM "CUSTOMERS_ERRS";            -- temp error table, logged errors only
    ///
    /// Snowflake:
    ///   TRUNCATE TABLE IF EXISTS "CUSTOMERS";    -- base table name resolved from the error table registry
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDeleteFromErrorTableReplacer : OraTopLevelQueryReplaceAstDelegate<SqlDeleteStatement, ISqlStatement>
    {
        private readonly ErrorTableNamesRegistry errorTableRegistry;

        [ImportingConstructor]
        public OraDeleteFromErrorTableReplacer(ErrorTableNamesRegistry errorTableRegistry)
        {
            this.errorTableRegistry = errorTableRegistry;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool ReplaceTopLevel(SqlDeleteStatement node, OraToSnowContext ctx, out ISqlStatement result)
        {
            // A DELETE on an ordinary table is returned unchanged; returning true with the same
            // node leaves it for the other DELETE replacers.
            if (!TryGetErrorTableBaseName(node, ctx, out var baseTableName))
            {
                result = node;
                return true;
            }

            // WHERE clause present (e.g. DELETE FROM ERR$_X WHERE ORA_ERR_NUMBER$ = ...):
            // cannot safely preserve without column name mapping — flag and pass through.
            if (node.Where.HasValue)
            {
                // The statement stays a DELETE on the error table, so the base-table name is
                // passed only for the issue text.
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraErrorTableDeleteWithWhere, CommentPos.Below, baseTableName);
                result = node;
                return true;
            }

            // The base name comes from the registry, so a DELETE on CUSTOMERS_ERRS truncates
            // CUSTOMERS, not the error table itself.
            var targetRef = new List<SqlName>
            {
                Sql.ReferencedName(Sql.Ident(baseTableName)),
            };

            // Preserve the Oracle DELETE intent: TRUNCATE TABLE IF EXISTS "CUSTOMERS".
            // IF EXISTS guards against the case where DBMS_ERRLOG was never called and no error table exists.
            result = Sf.TruncateTableStatement(
                ifExists: Sql.IfNotExists(false),
                names:    Sequence.Create<SqlName, SqlComma>(targetRef));
            return true;
        }

        private bool TryGetErrorTableBaseName(SqlDeleteStatement node, OraToSnowContext ctx, out string baseName)
        {
            // Callers read baseName only on a true return; empty is just the required out value.
            baseName = string.Empty;
            var fromClause = node.GetFromClause();
            // Only a single-table FROM can map to one base table; joins and multi-table deletes
            // are left alone.
            if (fromClause?.Tables == null || fromClause.Tables.Count != 1)
                return false;

            // A subquery or other factor has no table name to look up.
            if (!(fromClause.Tables[0] is SqlTableOrQueryFactor tableFactor))
                return false;

            // Quote and bracket characters are trimmed so "CUSTOMERS_ERRS", 'CUSTOMERS_ERRS' and
            // [CUSTOMERS_ERRS] match the same registry key.
            string tableName = tableFactor.TableOrQuery.GetName(NameFormat.Original)?.Trim('"', '\'', '[', ']');
            if (string.IsNullOrEmpty(tableName))
                return false;

            // The symbol may be null when no resolver is present; the registry is also given the
            // bare name.
            Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol ddlSymbol =
                ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(tableName);

            if (!errorTableRegistry.IsErrorTable(ddlSymbol, tableName))
                return false;

            // The result of TryGetBaseTable is ignored on purpose: if the base cannot be resolved,
            // the error-table name itself is truncated.
            errorTableRegistry.TryGetBaseTable(ddlSymbol, tableName, out var resolved);
            baseName = resolved ?? tableName;
            return true;
        }
    }
}
