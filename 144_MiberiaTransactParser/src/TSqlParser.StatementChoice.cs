// Added: the T-SQL statement choice is not in the first commit. The statement rules of the dialect are
// (TRY...CATCH, BEGIN...END, IF, WHILE, DECLARE, PRINT, RAISERROR, THROW, USE, GOTO, BREAK/CONTINUE, WAITFOR,
// DBCC, BACKUP/RESTORE, ...), but nothing calls them: every statement, at the top of a batch
// (Parse -> Statement(tokens)) and in a body (BodyStatement -> LanguageStatement -> StatementWithTermination
// -> Statement(s, follow)), is read by the inherited Statement(s, isNested), which only knows the ANSI
// forms. Written from those rules and their callers: the dialect's control-flow statements, whose first
// keywords the ANSI forms share (BEGIN, IF, WHILE), are tried before the inherited choice; the other
// dialect statements after it, so that a form both grammars read keeps its ANSI node.
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser
    {
        /// <summary>A statement rule of the dialect, as the statement choice tries it.</summary>
        private delegate ISqlTopLevelStatement StatementAlternative(TSqlParser parser, in Fragment<Token> fragment);

        /// <summary>Tried before the inherited statement choice, in this order (TRY...CATCH and BEGIN TRANSACTION before BEGIN...END;
        /// DEALLOCATE, which the inherited choice reads as DEALLOCATE PREPARE, a form the dialect does not have, is a cursor's).</summary>
        private static readonly StatementAlternative[] LeadingStatements =
        {
            (TSqlParser p, in Fragment<Token> f) => p.TryCatchStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.Transaction(in f),
            (TSqlParser p, in Fragment<Token> f) => p.CompoundStat(in f),
            (TSqlParser p, in Fragment<Token> f) => p.IfStat(in f),
            (TSqlParser p, in Fragment<Token> f) => p.While(in f),
            (TSqlParser p, in Fragment<Token> f) => p.DeallocateCursor(in f),
        };

        /// <summary>Tried after the inherited statement choice, in this order.</summary>
        private static readonly StatementAlternative[] TrailingStatements =
        {
            (TSqlParser p, in Fragment<Token> f) => p.DeclareStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.PrintMessage(in f),
            (TSqlParser p, in Fragment<Token> f) => p.RaiserrorStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.ThrowStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.UseStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.GotoStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.FlowInterruptionStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.WaitFor(in f),
            (TSqlParser p, in Fragment<Token> f) => p.DbccStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.Checkpoint(in f),
            (TSqlParser p, in Fragment<Token> f) => p.ReceiveStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.SendStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.ReconfigureStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.RevertStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.LinenoStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.RenameObjectStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.EnableDisableTriggerStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.CreateStatisticsStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.UpdateStatisticsStatement(in f),
            (TSqlParser p, in Fragment<Token> f) => p.Updatetext(in f),
            (TSqlParser p, in Fragment<Token> f) => p.BackupDatabase(in f),
            (TSqlParser p, in Fragment<Token> f) => p.RestoreDatabase(in f),
            (TSqlParser p, in Fragment<Token> f) => p.RestoreVerifyOnly(in f),
            (TSqlParser p, in Fragment<Token> f) => p.AlterDatabase(in f),
            (TSqlParser p, in Fragment<Token> f) => p.AlterDatabaseScoped(in f),
            (TSqlParser p, in Fragment<Token> f) => p.AlterIndex(in f),
            (TSqlParser p, in Fragment<Token> f) => p.CreateSynonym(in f),
            (TSqlParser p, in Fragment<Token> f) => p.CreateUser(in f),
            (TSqlParser p, in Fragment<Token> f) => p.CreateExternalDataSource(in f),
            (TSqlParser p, in Fragment<Token> f) => p.CreateExternalFileFormat(in f),
            (TSqlParser p, in Fragment<Token> f) => p.CloseSymmetricKey(in f),
            (TSqlParser p, in Fragment<Token> f) => p.ExpressionStatement(in f),
        };

        /// <summary>
        /// One statement: the first alternative that matches wins (the dialect's control-flow statements,
        /// the inherited choice, then the other dialect statements); null when none does, with the cursor
        /// back at the start.
        /// </summary>
        protected override ISqlTopLevelStatement Statement(in Fragment<Token> s, bool isNested)
        {
            var statement = FirstStatement(LeadingStatements, in s);
            if (statement != null)
                return statement;
            statement = TryStatement(in s, isNested);
            if (statement != null)
                return statement;
            return FirstStatement(TrailingStatements, in s);
        }

        /// <summary>The inherited statement choice, tried like the alternatives around it.</summary>
        private ISqlTopLevelStatement TryStatement(in Fragment<Token> s, bool isNested)
        {
            CursorForFragment<Token> cursor = default;
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var statement = base.Statement(cursor.c.CreateFragment(), isNested);
                if (statement == null)
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return statement;
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        private ISqlTopLevelStatement FirstStatement(StatementAlternative[] alternatives, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int root = 0;
            foreach (var alternative in alternatives)
            {
                if (s.MλAlloc(ref cursor))
                {
                    root = cursor.c.RootIndex;
                    cursor.c.Save();
                    var statement = alternative(this, cursor.c.CreateFragment());
                    if (statement == null)
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return statement;
                    }
                }
                cursor.c.Reset(root);
            }
            return null;
        }
    }
}
