using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Script.Parser;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities.Scripts
{
    [Export(typeof(ITSqlDynamicSqlRowlessScript))]
    public class TSqlDynamicSqlRowlessScript : ITSqlDynamicSqlRowlessScript
    {
        private const string FileName = "dynamic-sql.sql";

        /// <summary>
        /// One parser instance is shared across calls to IsRowless.
        /// </summary>
        private readonly TSqlScriptParser parser = new TSqlScriptParser(null, false);

        public bool IsRowless(string text)
        {
            // Blank or unparsable text is reported as not rowless, so callers fall back to
            // treating it as possibly returning rows.
            if (string.IsNullOrWhiteSpace(text) || !TryParse(text, out var root) || root == null)
                return false;

            var statementCount = 0;
            // Every statement of every batch must be rowless.
            foreach (var batch in CollectBatches(root))
            {
                // One bad batch makes the whole script unprovable, even if other batches are
                // rowless.
                if (batch.IsError || batch.Statements == null)
                    return false;
                foreach (var scriptStat in batch.Statements)
                {
                    // A script element that is not a statement carrier is refused, since its row
                    // behavior is unknown.
                    if (scriptStat is not TSqlsStat { Statement: var statement }
                        || !IsRowlessStatement(statement))
                    {
                        return false;
                    }
                    statementCount++;
                }
            }
            // A script whose batches hold no statements is not called rowless; at least one proven
            // statement is required.
            return statementCount > 0;
        }

        private bool TryParse(string text, out ICompound root)
        {
            root = null;
            try
            {
                var source = parser.Parse(FileName, new Zenletia.Parsers.Coco.Buffers.StringBuffer(text));
                var parsedRoot = source?.Root;
                // Any parse error rejects the text, even when a root was still produced.
                if (parsedRoot == null || !source.Errors.IsDefaultOrEmpty || parsedRoot.IsError)
                    return false;
                root = parsedRoot;
                return true;
            }
            catch (System.Exception)
            {
                // Parser exceptions are absorbed so that malformed dynamic text just yields not
                // rowless.
                return false;
            }
        }

        private static System.Collections.Generic.IEnumerable<TSqlsBatch> CollectBatches(ICompound root)
        {
            // A root that is itself a batch is returned alone; its descendants are not searched
            // for further batches.
            if (root is TSqlsBatch rootBatch)
            {
                yield return rootBatch;
                yield break;
            }
            // Passes false to DescendentCompounds, matching the OUTPUT clause search in this file.
            foreach (var dynamicCompound in root.DescendentCompounds(false))
            {
                if (dynamicCompound is TSqlsBatch batch)
                    yield return batch;
            }
        }

        /// <summary>
        /// True for statement shapes that never return rows: DML without an OUTPUT clause, DDL,
        /// PRINT, DBCC CHECKIDENT, and blocks, IF arms and TRY/CATCH parts made only of these.
        /// Everything else — a SELECT, a DML with OUTPUT, an EXECUTE — may return rows.
        /// </summary>
        private static bool IsRowlessStatement(ICompound statement)
        {
            if (statement == null || statement.IsError)
                return false;

            switch (statement)
            {
                case TSqlStat { Stat: var inner }:
                    return IsRowlessStatement(inner);

                case SqlCompoundStat compound:
                    return AreAllRowless(compound.Statements);

                case SqlBaseIf ifStatement:
                    return AreAllArmsRowless(ifStatement);

                case TSqlTryCatchStatement tryCatch:
                    return AreAllRowless(tryCatch.TryStatement) && AreAllRowless(tryCatch.CatchStatement);

                case SqlInsertStatement:
                case TSqlUpdateStatement:
                case TSqlDelete:
                case TSqlMergeStatement:
                    return !HasOutputClause(statement);

                // DDL returns no rows.
                case SqlCreateTable or SqlDropTableStatement or SqlTruncateTableStatement or SqlAlterTableStatement:
                    return true;

                // PRINT is output, not rows.
                case TSqlPrint:
                    return true;

                // Only DBCC CHECKIDENT is treated as rowless.
                case TSqlDbccStatement dbcc:
                    return IsCheckIdent(dbcc);

                default:
                    return false;
            }
        }

        /// <summary>True when the statements of every arm of the IF are all rowless.</summary>
        private static bool AreAllArmsRowless(SqlBaseIf ifStat)
        {
            if (!AreAllRowless(ifStat.Statements))
                return false;
            if (ifStat.ElseIf != null)
            {
                foreach (var branch in ifStat.ElseIf)
                {
                    if (!AreAllRowless(branch.Statements))
                        return false;
                }
            }
            // A missing ELSE adds no statements, so the IF stays rowless when its other arms are.
            return !ifStat.Else.HasValue || AreAllRowless(ifStat.Else.Value.Statements);
        }

        /// <summary>
        /// True when every statement is rowless. A missing sequence is not rowless.
        /// </summary>
        private static bool AreAllRowless(Sequence<ISqlStatement> statements)
        {
            // Differs from the result-set helpers, which treat a missing sequence as harmless;
            // here it makes the enclosing block or TRY/CATCH not rowless.
            if (statements == null)
                return false;
            foreach (var statement in statements)
            {
                if (!IsRowlessStatement(statement))
                    return false;
            }
            return true;
        }

        /// <summary>True when an OUTPUT clause appears anywhere below the statement.</summary>
        private static bool HasOutputClause(ICompound statement)
            => statement.DescendentCompounds(false).OfType<SqlOutputClause>().Any();

        /// <summary>
        /// True for <c>DBCC CHECKIDENT</c>, recognized by its command name.
        /// </summary>
        private static bool IsCheckIdent(TSqlDbccStatement dbcc)
            => dbcc.CommandName is { } commandName
               && string.Equals(commandName.GetName(), "CHECKIDENT", System.StringComparison.OrdinalIgnoreCase);
    }
}
