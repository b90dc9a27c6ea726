/*
 * Parses the closing part of a package block, function and procedure declarations and definitions,
 * and the property clauses that may follow a routine heading, turning token fragments into AST
 * nodes. Each method allocates a cursor on its fragment and calls sub-rules on child fragments.
 * Each sub-rule call is bracketed by Save, then either Sync and Commit on success or Rollback on
 * failure, so a failed sub-rule leaves the position where it was. When a whole method fails, it
 * resets the cursor to the root index it recorded and returns null. The four routine methods share
 * one shape: a heading, then a loop of PropertyClause calls, and the two definitions also require
 * PlRoutineBody.
 */
namespace Miberia.Ora.Parser;

using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using BaseFailTests = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatchOps = Zenletia.Matchine.Runtime.Matcher.MatchOps;
using RStructType = Zenletia.Matchine.Runtime.Matcher.RStructType;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Parses the end of a package block. isPackageBody is tested through MatchOps.MλMatch against
    /// true and then false, and MλMatched or MλFailed is reported for each test. Both branches read
    /// an optional initialize section, an END token and an optional name, and pass whatever was
    /// found to CreateCreatePackageBlockEnd.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraCreatePackageBlockEnd PackageBlockEnd(
        in Fragment<Token> s, bool isPackageBody)
    {
        CursorForFragment<Token> c = default;

        // Body branch: END is found with base.EXPECT. If that fails while an initialize section
        // was kept, the section is given up and END is tried again from the position before it.
        if (MatchOps.MλMatch(isPackageBody, true, this, default(RStructType)))
        {
            MatchOps.MλMatched(this, isPackageBody);
            OraPlInitializeSection section = null;
            Token end = null;
            SqlName name = null;

            // With no cursor, the node is still built, with section, end and name all null.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateCreatePackageBlockEnd(section, end, name);
            }

            int root = c.c.RootIndex;
            // Two marks are saved. One is used up by Sync and Commit or by Rollback, and the other
            // remains for the Restore calls that return to the position before the section.
            c.c.Save();
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            section = this.PlInitializeSection(in fragment);
            bool sectionDropped = false;
            // A failed section is dropped at once, and sectionDropped keeps the END retry below
            // from repeating the same attempt.
            if (BaseFailTests.MλIsFail(section))
            {
                c.c.Rollback();
                c.c.Restore();
                section = null;
                sectionDropped = true;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
            }

            end = base.EXPECT(ref c.c, EndExpect);
            // Example: if the section's parse consumed the END token, EXPECT fails here. Restore
            // then goes back to the mark before the section, and the second EXPECT can see END as
            // the next token.
            if (BaseFailTests.MλIsFail(end) && !sectionDropped)
            {
                c.c.Restore();
                section = null;
                end = base.EXPECT(ref c.c, EndExpect);
            }

            if (!BaseFailTests.MλIsFail(end))
            {
                // The name after END is optional. On failure it is rolled back and left null, and
                // the node is built either way.
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                name = this.Name(ref fragment);
                if (BaseFailTests.MλIsFail(name))
                {
                    c.c.Rollback();
                    c.c.Restore();
                    name = null;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }

                c.c.SyncParent();
                return CreateCreatePackageBlockEnd(section, end, name);
            }

            // END was missing on every attempt, so the work is undone back to the root. Control
            // then falls through to the false test, which fails for a true value and leads to the
            // null return.
            c.c.Rollback();
            c.c.Reset(root);
        }
        else
        {
            MatchOps.MλFailed(this, isPackageBody);
        }

        // Non-body branch: the optional section is read the same way, but END is found by reading
        // one token with MoveNext and checking it against Tokens._END_.
        if (MatchOps.MλMatch(isPackageBody, false, this, default(RStructType)))
        {
            MatchOps.MλMatched(this, isPackageBody);
            OraPlInitializeSection section = null;
            Token end = null;
            SqlName name = null;

            // As in the body branch, a failed allocation still yields a node with all three parts
            // null.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateCreatePackageBlockEnd(section, end, name);
            }

            int root = c.c.RootIndex;
            c.c.Save();
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            section = this.PlInitializeSection(in fragment);
            bool sectionDropped = false;
            if (BaseFailTests.MλIsFail(section))
            {
                c.c.Rollback();
                c.c.Restore();
                section = null;
                sectionDropped = true;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
            }

            // The loop runs at most twice. The first pass reads the token after the section. If
            // that is not END, the second pass restores to before the section with section set to
            // null and reads again, and a second miss returns null.
            while (true)
            {
                if (c.c.MoveNext())
                {
                    Token current = c.c.Value;
                    bool isEnd = current != null
                        && current.MλMatch(Tokens._END_, this, default(RObjectType));
                    if (isEnd)
                    {
                        this.MλMatched(c.c.Value);
                        end = c.c.Value;
                        break;
                    }

                    // A token that is not END is reported as failed and then falls into the same
                    // retry path as a MoveNext that found no token.
                    this.MλFailed(c.c.Value);
                }

                // On the second miss the cursor is rolled back and reset to root, so no tokens
                // stay consumed.
                if (sectionDropped)
                {
                    c.c.Rollback();
                    c.c.Reset(root);
                    return null;
                }

                sectionDropped = true;
                c.c.Restore();
                section = null;
            }

            // Optional trailing name, handled like the one in the body branch.
            c.c.Save();
            c.c.Save();
            fragment = c.c.CreateFragment();
            name = this.Name(ref fragment);
            if (BaseFailTests.MλIsFail(name))
            {
                c.c.Rollback();
                c.c.Restore();
                name = null;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
            }

            c.c.SyncParent();
            return CreateCreatePackageBlockEnd(section, end, name);
        }
        else
        {
            MatchOps.MλFailed(this, isPackageBody);
        }

        // Reached when neither branch matched isPackageBody, or when the body branch found no END.
        return null;
    }

    /// <summary>
    /// Parses a function declaration: a function heading followed by zero or more property clauses,
    /// with no body. A failed heading rolls back, resets the cursor to root and returns null.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraPlFunctionDeclaration PlFunctionDeclaration(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            OraPlFunctionHeading heading = this.PlFunctionHeading(in fragment);
            if (!BaseFailTests.MλIsFail(heading))
            {
                c.c.Sync();
                c.c.Commit();

                // clauses starts null, so count starts at 0. AddBinding takes clauses by ref, and
                // count is refreshed from the list after each add.
                IList<IOraPropertyClause> clauses = null;
                int count = clauses?.Count ?? 0;
                // Reads property clauses until PropertyClause fails. That failed attempt is rolled
                // back, so the tokens after the last clause stay unread for the caller.
                while (true)
                {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    IOraPropertyClause clause = this.PropertyClause(in fragment);
                    if (BaseFailTests.MλIsFail(clause))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding<IOraPropertyClause, IOraPropertyClause>(ref clauses, clause);
                    count = clauses?.Count ?? 0;
                }

                // SetLength gets the count taken after the last successful add: 2 after two
                // clauses, or 0 with clauses still null when none matched.
                MatcherOps.SetLength<IOraPropertyClause>(clauses, count);
                c.c.SyncParent();
                return CreatePlFunctionDeclaration(heading, clauses);
            }

            c.c.Rollback();
        }

        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Parses a function definition: heading and property clauses as in PlFunctionDeclaration, then
    /// a required routine body.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraPlFunctionDefinition PlFunctionDefinition(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            OraPlFunctionHeading heading = this.PlFunctionHeading(in fragment);
            if (!BaseFailTests.MλIsFail(heading))
            {
                c.c.Sync();
                c.c.Commit();

                IList<IOraPropertyClause> clauses = null;
                int count = clauses?.Count ?? 0;
                while (true)
                {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    IOraPropertyClause clause = this.PropertyClause(in fragment);
                    if (BaseFailTests.MλIsFail(clause))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding<IOraPropertyClause, IOraPropertyClause>(ref clauses, clause);
                    count = clauses?.Count ?? 0;
                }

                MatcherOps.SetLength<IOraPropertyClause>(clauses, count);

                // The body is required. If PlRoutineBody fails, its attempt is rolled back, and
                // the reset to root below discards the already committed heading and clauses
                // before null is returned.
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraPlRoutineBody body = this.PlRoutineBody(in fragment);
                if (!BaseFailTests.MλIsFail(body))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreatePlFunctionDefinition(heading, clauses, body);
                }

                c.c.Rollback();
            }
            else
            {
                // A failed heading ends the parse before any clause is tried.
                c.c.Rollback();
            }
        }

        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Procedure counterpart of PlFunctionDeclaration. It uses PlProcedureHeading, whose result is
    /// typed as OraPlRoutineHeading, followed by zero or more property clauses.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraPlProcedureDeclaration PlProcedureDeclaration(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            OraPlRoutineHeading heading = this.PlProcedureHeading(in fragment);
            if (!BaseFailTests.MλIsFail(heading))
            {
                c.c.Sync();
                c.c.Commit();

                // Same clause-collecting loop as in the function methods, stopping at the first
                // failed PropertyClause.
                IList<IOraPropertyClause> clauses = null;
                int count = clauses?.Count ?? 0;
                while (true)
                {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    IOraPropertyClause clause = this.PropertyClause(in fragment);
                    if (BaseFailTests.MλIsFail(clause))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding<IOraPropertyClause, IOraPropertyClause>(ref clauses, clause);
                    count = clauses?.Count ?? 0;
                }

                MatcherOps.SetLength<IOraPropertyClause>(clauses, count);
                c.c.SyncParent();
                return CreatePlProcedureDeclaration(heading, clauses);
            }

            c.c.Rollback();
        }

        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Procedure counterpart of PlFunctionDefinition: a procedure heading, property clauses, then a
    /// required routine body. A missing body makes the whole parse fail.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraPlProcedureDefinition PlProcedureDefinition(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            OraPlRoutineHeading heading = this.PlProcedureHeading(in fragment);
            if (!BaseFailTests.MλIsFail(heading))
            {
                c.c.Sync();
                c.c.Commit();

                IList<IOraPropertyClause> clauses = null;
                int count = clauses?.Count ?? 0;
                while (true)
                {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    IOraPropertyClause clause = this.PropertyClause(in fragment);
                    if (BaseFailTests.MλIsFail(clause))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding<IOraPropertyClause, IOraPropertyClause>(ref clauses, clause);
                    count = clauses?.Count ?? 0;
                }

                MatcherOps.SetLength<IOraPropertyClause>(clauses, count);

                // As in PlFunctionDefinition, a failed body rolls back here, and the reset to root
                // below discards the heading and clauses as well.
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraPlRoutineBody body = this.PlRoutineBody(in fragment);
                if (!BaseFailTests.MλIsFail(body))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreatePlProcedureDefinition(heading, clauses, body);
                }

                c.c.Rollback();
            }
            else
            {
                c.c.Rollback();
            }
        }

        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Parses one property clause by trying eight alternatives in a fixed order, each on a freshly
    /// allocated cursor. The first that succeeds is returned as IOraPropertyClause, so an earlier
    /// alternative wins over a later one that would also match.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.IOraPropertyClause PropertyClause(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPlInvokerRightsClause invokerRights = this.PlInvokerRightsClause(in fragment);
            if (!BaseFailTests.MλIsFail(invokerRights))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return invokerRights;
            }

            c.c.Rollback();
        }

        // Resetting to root before the next MλAlloc makes every alternative start from the same
        // position as the first.
        c.c.Reset(root);

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPlAccessibleByClause accessibleBy = this.PlAccessibleByClause(in fragment);
            if (!BaseFailTests.MλIsFail(accessibleBy))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return accessibleBy;
            }

            c.c.Rollback();
        }

        c.c.Reset(root);

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPlDefaultCollationClause defaultCollation = this.PlDefaultCollationClause(in fragment);
            if (!BaseFailTests.MλIsFail(defaultCollation))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return defaultCollation;
            }

            c.c.Rollback();
        }

        c.c.Reset(root);

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPlDeterministicClause deterministic = this.PlDeterministicClause(in fragment);
            if (!BaseFailTests.MλIsFail(deterministic))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return deterministic;
            }

            c.c.Rollback();
        }

        c.c.Reset(root);

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPlParallelEnableClause parallelEnable = this.PlParallelEnableClause(in fragment);
            if (!BaseFailTests.MλIsFail(parallelEnable))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return parallelEnable;
            }

            c.c.Rollback();
        }

        c.c.Reset(root);

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPlPipelinedClause pipelined = this.PlPipelinedClause(in fragment);
            if (!BaseFailTests.MλIsFail(pipelined))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return pipelined;
            }

            c.c.Rollback();
        }

        c.c.Reset(root);

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraPlResultCacheClause resultCache = this.PlResultCache(in fragment);
            if (!BaseFailTests.MλIsFail(resultCache))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return resultCache;
            }

            c.c.Rollback();
        }

        c.c.Reset(root);

        // Last alternative; DollarIfPropertyClause is tried only after all the others have failed.
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraDollarIfPropertyClause dollarIf = this.DollarIfPropertyClause(in fragment);
            if (!BaseFailTests.MλIsFail(dollarIf))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return dollarIf;
            }

            c.c.Rollback();
        }

        // No alternative matched. The cursor is back at root and null is returned, as the other
        // methods here do on failure.
        c.c.Reset(root);
        return null;
    }
}
