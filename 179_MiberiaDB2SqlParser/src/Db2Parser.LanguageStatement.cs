/*
 * Adds DB2 grammar rules to the base SQL parser, each written as an ordered choice. Each brace
 * block allocates a cursor on the input fragment, records its root index, saves, and runs one
 * sub-rule on a child fragment. It then either commits and returns the result, or rolls back and
 * resets to the recorded index so the next block starts from the same tokens. The first
 * alternative that succeeds wins, so block order sets priority. LanguageStatement tries a labeled
 * statement, a declaration, or a Statement that Semicolon then wraps with its terminator, while
 * Statement lists the procedural forms and falls back to error recovery driven by the caller's
 * follow set.
 */
using System.Collections.Generic;
using System.Linq;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.DB2.Sql.Ast;

using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser:SqlParser
    {
        /// <summary>
        /// A Select result is accepted only when it is an SqlSetQuery. If Select parses to any
        /// other ISqlQuery, r stays at its default, so the block resets to l and the same tokens
        /// are retried as a DB2 VALUES clause.
        /// </summary>
        protected override ISqlSetQuery QueryExpressionPrimary(in Fragment<Token> s)
        {
            { var c = default(CursorForFragment<Token>); var l = 0; SqlSetQuery r = default(SqlSetQuery); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.Select(default(Token), ref w); if(FailOps.MλIsFail<ISqlQuery>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); if ((p) is SqlSetQuery t) { r = t; break; }; } while (false); if(r != default(SqlSetQuery)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; Db2ValuesClause q = default(Db2ValuesClause); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.ValuesClause(in w); if(FailOps.MλIsFail<Db2ValuesClause>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); q = p; break; } while (false); if(q != default(Db2ValuesClause)) { c.c.SyncParent(); return q; }; c.c.Reset(l); }
            // Reached only when both DB2 alternatives fail. Each failed block has already reset
            // its cursor to its recorded index, so the base rule parses from the original
            // position.
            return base.QueryExpressionPrimary(in s);
        }

        /// <summary>
        /// Three alternatives are tried in order. A declaration matched here is wrapped by
        /// CreateLanguageStatement with a null terminator token, while the third alternative needs
        /// a semicolon after Statement. If Statement succeeds but Semicolon fails, Rollback undoes
        /// only the second Save and the break leaves q at its default. Reset(l) then rewinds to
        /// before the statement, so that alternative consumes nothing.
        /// </summary>
        protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
        {
            { var c = default(CursorForFragment<Token>); var l = 0; SqlBaseLabeledStat r = default(SqlBaseLabeledStat); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.LabeledStat(ref w); if(FailOps.MλIsFail<SqlBaseLabeledStat>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlBaseLabeledStat)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlDeclareStatement r = default(SqlDeclareStatement); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.DeclareStatement(ref w); if(FailOps.MλIsFail<SqlDeclareStatement>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlDeclareStatement)) { c.c.SyncParent(); return CreateLanguageStatement(r, null); }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; ISqlStatement r = default(ISqlStatement); Db2Stat q = default(Db2Stat); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.Statement(in w, follow); if(FailOps.MλIsFail<ISqlStatement>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; c.c.Save(); w = c.c.CreateFragment(); var p0 = Semicolon(in w, r); if(FailOps.MλIsFail<Db2Stat>(p0)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); q = p0; break; } while (false); if(q != default(Db2Stat)) { c.c.SyncParent(); return q; }; c.c.Reset(l); }
            // Null signals that no alternative matched. This method runs no recovery of its own;
            // the follow set reaches the recovery step only through the Statement call in the
            // third alternative.
            return null;
        }

        /// <summary>
        /// Matches one token against SemicolonExpect directly on the allocated cursor, without the
        /// Save/Commit pair the other rules use. On success it pairs the already parsed statement
        /// with that token through CreateLanguageStatement, giving a Db2Stat that keeps its
        /// terminator.
        /// </summary>
        private Db2Stat Semicolon(in Fragment<Token> s, ISqlStatement stat)
        {
            { var c = default(CursorForFragment<Token>); var l = 0; Token r = default(Token); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; var p = base.EXPECT(ref c.c, SemicolonExpect); if(FailOps.MλIsFail<Token>(p)) { break; }; r = p; break; } while (false); if(r != default(Token)) { c.c.SyncParent(); return CreateLanguageStatement(stat, r); }; c.c.Reset(l); }
            // Null tells LanguageStatement that the terminator was missing, after the cursor has
            // been reset to l.
            return null;
        }

        /// <summary>
        /// Tries seventeen alternatives in a fixed order and returns the first that succeeds. When
        /// two rules could match the same leading tokens, the earlier block wins, so moving a block
        /// changes which node type is produced. The follow set is used only by the recovery step at
        /// the end. The top-level alternative calls another Statement overload with true and casts
        /// its ISqlTopLevelStatement result to ISqlStatement.
        /// </summary>
        protected ISqlStatement Statement(in Fragment<Token> s, FollowSet follow)
        {
            { var c = default(CursorForFragment<Token>); var l = 0; SqlFlowInterruptionStatement r = default(SqlFlowInterruptionStatement); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.FlowInterruptionStatement(ref w); if(FailOps.MλIsFail<SqlFlowInterruptionStatement>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlFlowInterruptionStatement)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlSignal r = default(SqlSignal); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.SignalStatement(ref w); if(FailOps.MλIsFail<SqlSignal>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlSignal)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlResignal r = default(SqlResignal); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.ResignalStatement(ref w); if(FailOps.MλIsFail<SqlResignal>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlResignal)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; Db2TypeDeclaration q = default(Db2TypeDeclaration); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.TypeDeclaration(in w); if(FailOps.MλIsFail<Db2TypeDeclaration>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); q = p; break; } while (false); if(q != default(Db2TypeDeclaration)) { c.c.SyncParent(); return q; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlWhile r = default(SqlWhile); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.While(ref w); if(FailOps.MλIsFail<SqlWhile>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlWhile)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlBaseIf r = default(SqlBaseIf); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.IfStat(ref w); if(FailOps.MλIsFail<SqlBaseIf>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlBaseIf)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; Db2ConditionDeclaration q0 = default(Db2ConditionDeclaration); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.ConditionDeclaration(in w); if(FailOps.MλIsFail<Db2ConditionDeclaration>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); q0 = p; break; } while (false); if(q0 != default(Db2ConditionDeclaration)) { c.c.SyncParent(); return q0; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; Db2ProcedureDeclaration q1 = default(Db2ProcedureDeclaration); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.ProcedureDeclaration(in w); if(FailOps.MλIsFail<Db2ProcedureDeclaration>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); q1 = p; break; } while (false); if(q1 != default(Db2ProcedureDeclaration)) { c.c.SyncParent(); return q1; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; Db2SetVariable q2 = default(Db2SetVariable); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.SetVariable(in w); if(FailOps.MλIsFail<Db2SetVariable>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); q2 = p; break; } while (false); if(q2 != default(Db2SetVariable)) { c.c.SyncParent(); return q2; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlCompoundStat r = default(SqlCompoundStat); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.CompoundStat(ref w); if(FailOps.MλIsFail<SqlCompoundStat>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlCompoundStat)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlExceptionHandlerSection r = default(SqlExceptionHandlerSection); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.DeclareExceptionHandler(ref w); if(FailOps.MλIsFail<SqlExceptionHandlerSection>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlExceptionHandlerSection)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlForStatement r = default(SqlForStatement); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.ForStat(ref w); if(FailOps.MλIsFail<SqlForStatement>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlForStatement)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlRepeat r = default(SqlRepeat); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.Repeat(ref w); if(FailOps.MλIsFail<SqlRepeat>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlRepeat)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlLoop r = default(SqlLoop); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.Loop(ref w); if(FailOps.MλIsFail<SqlLoop>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlLoop)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; ISqlTopLevelStatement r = default(ISqlTopLevelStatement); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.Statement(ref w, true); if(FailOps.MλIsFail<ISqlTopLevelStatement>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(ISqlTopLevelStatement)) { c.c.SyncParent(); return (ISqlStatement)r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlDeclareStatement r = default(SqlDeclareStatement); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.DeclareStatement(ref w); if(FailOps.MλIsFail<SqlDeclareStatement>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlDeclareStatement)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            { var c = default(CursorForFragment<Token>); var l = 0; SqlCaseStatement r = default(SqlCaseStatement); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.CaseStatement(ref w); if(FailOps.MλIsFail<SqlCaseStatement>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); r = p; break; } while (false); if(r != default(SqlCaseStatement)) { c.c.SyncParent(); return r; }; c.c.Reset(l); }
            // Reached only after every alternative has failed and reset its cursor. TryRecover
            // gets the original fragment together with StatementStart, the caller's follow set and
            // StandardNesting, and builds an SqlStatementWithTermination through its Factory. Any
            // result that is not a failure is returned as the statement, so this rule can yield a
            // node even for input that no listed alternative accepts.
            SqlStatementWithTermination q3 = default(SqlStatementWithTermination); do { q3 = TryRecover<SqlStatementWithTermination>(in s, new RecoverySetup(64, "STATEMENT", StatementStart, follow, StandardNesting, false), SqlStatementWithTermination.Factory); break; } while (false); if(!FailOps.MλIsFail<SqlStatementWithTermination>(q3)) { return q3; }
            // Null only when the recovery step also reports failure.
            return null;
        }

        /// <summary>
        /// Overrides the base rule with a single attempt at DeclarationItemWithSemiColon.
        /// AddBinding receives r by reference, and r being non-default afterwards is what lets
        /// CreateDeclarationItemList build the body. If the item fails, r stays at its default and
        /// the cursor is reset to l.
        /// </summary>
        protected override SqlDeclareStatementBody DeclarationItemList(in Fragment<Token> s)
        {
            { var c = default(CursorForFragment<Token>); var l = 0; IList<SqlDeclarationItemWithSemiColon> r = default(IList<SqlDeclarationItemWithSemiColon>); do { if(!s.MλAlloc(ref c)) break; l = c.c.RootIndex; c.c.Save(); var w = c.c.CreateFragment(); var p = this.DeclarationItemWithSemiColon(ref w); if(FailOps.MλIsFail<SqlDeclarationItemWithSemiColon>(p)) { c.c.Rollback(); break; }; c.c.Sync(); c.c.Commit(); MatcherOps.AddBinding(ref r, p); break; } while (false); if(r != default(IList<SqlDeclarationItemWithSemiColon>)) { c.c.SyncParent(); return CreateDeclarationItemList(r); }; c.c.Reset(l); }
            // Null when no declaration item matched at the current position, leaving the caller's
            // cursor where it started.
            return null;
        }
    }
}
