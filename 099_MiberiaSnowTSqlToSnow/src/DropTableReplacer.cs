/*
 * Splits a T-SQL DROP TABLE that names several tables into one single-table drop statement per
 * name, each ending in a semicolon. IsApplicable accepts only drop-table nodes, and Replace casts
 * its input without checking, so callers must test IsApplicable first. A name recorded as a
 * missing object for the current item gets a removed-object issue on its split statement, tied to
 * originalNode when given and otherwise to the input node. Replace always returns true, and a
 * statement with no table names yields an empty array.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export]
    public class DropTableReplacer
    {
        private readonly IEwiProcessor ewiProcessor;

        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly TSqlsEmit TSql = TSqlsEmit.Instance;

        [ImportingConstructor]
        private DropTableReplacer(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        public bool IsApplicable(IScriptTopLevelElement node)
        {
            return node is SqlDropTableStatement;
        }

        public bool Replace(IScriptTopLevelElement node,
                                       IEwiProcessorContext ctx,
                                       out TSqlsStat[] result,
                                       ICompound originalNode = null)
        {
            var dropTable = (SqlDropTableStatement)node;

            // A null from GetMissingObjects becomes an empty set, so the check below never sees
            // null and flags no name.
            var missingObjects = node.GetMissingObjects(ctx.ItemInstance)
                ?? new HashSet<string>();

            // T-SQL DROP TABLE accepts multiple tables in one statement;
            // Snowflake only supports one per statement. Split each target
            // into its own statement.
            var splitStatements = new List<TSqlsStat>();

            foreach (var targetName in dropTable.TableNames)
            {
                // Quoted name shown in the issue text, e.g. table Foo appears as "Foo" after the
                // message; a name holding a double-quoted part is shown as written.
                var writtenName = targetName.GetName(NameFormat.NameWithQuotes);
                var guify = writtenName.Contains('"') ? writtenName : "\"" + writtenName + "\"";

                // The clause is built with false, so the emitted drops request no existence guard.
                var ifNotExists = Sql.IfNotExists(false);

                var split = Sql.DropTableStatement(
                    ifNotExists,
                    Sequence.Create<SqlName, SqlComma>(new List<SqlName> { targetName }),
                    null);

                if (TSqlMissingObjectNameRemover.ContainsRecordedObject(missingObjects, targetName))
                {
                    // The issue text is the quoted name after a leading space, placed to the right
                    // of the split statement.
                    ewiProcessor.AddEwiDecoration(
                        split,
                        originalNode ?? node,
                        ctx,
                        IssueName.RemovedObjectWontBeCreated,
                        CommentPos.Right,
                        $" {guify}"
                    );
                }

                // Each split statement gets its own semicolon, so the emitted statements stay
                // separate.
                var terminator = TSql.StatementTermination(StatementTerminationEnum.Semicolon);
                var statement = TSql.Stat(split, terminator);
                splitStatements.Add(statement);
            }

            result = splitStatements.ToArray();
            return true;
        }
    }
}
