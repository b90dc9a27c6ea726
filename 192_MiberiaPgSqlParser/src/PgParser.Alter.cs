/*
 * Parses PostgreSQL ALTER TABLE actions from a token fragment, one grammar alternative per method:
 * CLUSTER ON, SET WITHOUT CLUSTER/OIDS, SET LOGGED/UNLOGGED, storage parameters, [NO] INHERIT, OF
 * type, NOT OF and OWNER TO. Every method allocates a cursor over its fragment, records the root
 * index, steps through tokens with MoveNext and tests each one against a keyword, reporting every
 * test through MλMatched or MλFailed. Nested rules such as Name, SetResetExpression, OwnerTo and
 * NameOwnerToKeyword get a child fragment created after Save. Their result is then either rolled
 * back or synced and committed. A successful method calls SyncParent before returning its node. A
 * failing one resets the cursor to the recorded start and returns null (or a default Choice), so
 * the caller can try another alternative from the same token.
 */
#pragma warning disable 219
#pragma warning disable 162
#pragma warning disable 168
#pragma warning disable 642

using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;


namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
    {

        /// <summary>
        /// Matches CLUSTER ON followed by an index name, and hands both keyword tokens and the
        /// parsed name to CreateAlterTableClusterOnIndex. For example, "CLUSTER idx" fails at the
        /// ON test and returns null with the cursor reset.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableClusterOnIndex AlterTableClusterOnIndex(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token clusterToken = null;
            Zenletia.Parsers.Coco.Token onToken = null;
            Miberia.AnsiSql.AST.SqlName indexName = null;
            // When MλAlloc returns false nothing is read, and control drops straight to the reset
            // at the end of the method.
            if (s.MλAlloc(ref cursor))
            {
                // Remembered so that every failure path can put the cursor back where this rule
                // started.
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A null token, such as at the end of input, counts as no match, so MλMatch is
                    // never called on null.
                    bool isCluster = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CLUSTER, this, default(RObjectType));
                    if (!isCluster)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        clusterToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isOn = !object.ReferenceEquals(cursor.c.Value, null)
                                && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType));
                            if (!isOn)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                onToken = cursor.c.Value;
                                // The save point marks the position after ON, and the child
                                // fragment for Name starts there, so a failed name parse can roll
                                // back to it.
                                cursor.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                indexName = this.Name(ref fragment);
                                // Name signals failure through a value that MλIsFail recognises,
                                // not through an exception.
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(indexName))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    // This is the closing sequence used after every successful
                                    // sub-rule call in this file. Sync and Commit close the save
                                    // point taken before Name. SyncParent comes before the return,
                                    // so the caller's cursor reflects this rule's progress.
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateAlterTableClusterOnIndex(clusterToken, onToken, indexName);
                                }
                            }
                        }
                    }
                }
            }
            // Reached on every failure path. Resetting to the recorded root index lets the caller
            // try its next alternative at the same token.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches SET WITHOUT followed by either CLUSTER or OIDS; whichever keyword matched
        /// becomes the option token for CreateAlterTableSetWithout. For "SET WITHOUT OIDS", the
        /// CLUSTER test fails, tryOids is set, and OIDS is tested against that same third token.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableSetWithout AlterTableSetWithout(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token setToken = null;
            Zenletia.Parsers.Coco.Token withoutToken = null;
            // tryOids sends control to the OIDS test, and optionMatched records that one of the
            // two option keywords succeeded.
            bool tryOids = false;
            bool optionMatched = false;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                tryOids = true;
            }
            else
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isSet = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType));
                    if (!isSet)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        setToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isWithout = !object.ReferenceEquals(cursor.c.Value, null)
                                && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITHOUT, this, default(RObjectType));
                            if (!isWithout)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                withoutToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    // The save point before the CLUSTER test gives the OIDS
                                    // fallback a position to roll back to if neither keyword
                                    // matches.
                                    cursor.c.Save();
                                    bool isCluster = !object.ReferenceEquals(cursor.c.Value, null)
                                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CLUSTER, this, default(RObjectType));
                                    if (!isCluster)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                        tryOids = true;
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        optionMatched = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The OIDS test uses the current token without calling MoveNext, so CLUSTER and OIDS
            // compete for the same position.
            if (tryOids)
            {
                // OIDS is written through the unqualified Tokens name, while SET, WITHOUT and
                // CLUSTER above are written with the full AnsiSql path.
                bool isOids = !object.ReferenceEquals(cursor.c.Value, null)
                    && cursor.c.Value.MλMatch(Tokens._OIDS, this, default(RObjectType));
                if (isOids)
                {
                    this.MλMatched(cursor.c.Value);
                    optionMatched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    // Neither option keyword matched, so the code rolls back to the save point and
                    // falls through to the reset below.
                    cursor.c.Rollback();
                }
            }
            if (optionMatched)
            {
                // The cursor still sits on the matched CLUSTER or OIDS token, which is why its
                // current value is taken as the option token.
                Zenletia.Parsers.Coco.Token optionToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateAlterTableSetWithout(setToken, withoutToken, optionToken);
            }
            // Reached when SET or WITHOUT did not match, when input ran out, or when neither
            // option keyword followed.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches SET LOGGED or SET UNLOGGED with the same test-then-fallback layout as
        /// AlterTableSetWithout: LOGGED is tested first, then UNLOGGED against the same token. For
        /// example, "SET UNLOGGED" yields setToken SET and modeToken UNLOGGED for
        /// CreateAlterTableSetLogged.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableSetLogged AlterTableSetLogged(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token setToken = null;
            bool tryUnlogged = false;
            bool modeMatched = false;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                tryUnlogged = true;
            }
            else
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isSet = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType));
                    if (!isSet)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        setToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            // The save point before the LOGGED test gives the UNLOGGED fallback
                            // its rollback position.
                            cursor.c.Save();
                            bool isLogged = !object.ReferenceEquals(cursor.c.Value, null)
                                && cursor.c.Value.MλMatch(Tokens._LOGGED, this, default(RObjectType));
                            if (!isLogged)
                            {
                                this.MλFailed(cursor.c.Value);
                                tryUnlogged = true;
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                modeMatched = true;
                            }
                        }
                    }
                }
            }
            if (tryUnlogged)
            {
                // There is no MoveNext here: UNLOGGED is checked against the token that just
                // failed the LOGGED test.
                bool isUnlogged = !object.ReferenceEquals(cursor.c.Value, null)
                    && cursor.c.Value.MλMatch(Tokens._UNLOGGED, this, default(RObjectType));
                if (isUnlogged)
                {
                    this.MλMatched(cursor.c.Value);
                    modeMatched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    // Both mode keywords failed, so the code rolls back and falls through to the
                    // reset.
                    cursor.c.Rollback();
                }
            }
            if (modeMatched)
            {
                // Read before SyncParent while the cursor is still on the LOGGED or UNLOGGED
                // token.
                Zenletia.Parsers.Coco.Token modeToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateAlterTableSetLogged(setToken, modeToken);
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Delegates the whole clause to SetResetExpression and wraps its result with
        /// CreateAlterTableSetResetStorageParameter. No keyword is read here, so the sub-rule sees
        /// the fragment from its first token.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableSetResetStorageParameter AlterTableSetResetStorageParameter(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Miberia.Pg.Sql.Ast.PgSetResetExpression expression = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // The save point is taken before the fragment is created, so a failed
                // SetResetExpression leaves nothing consumed.
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                expression = this.SetResetExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Pg.Sql.Ast.PgSetResetExpression>(expression))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateAlterTableSetResetStorageParameter(expression);
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches "NO INHERIT name" or "INHERIT name". The first pass expects NO. If that pass
        /// fails, the loop restores the save point and tries once more with INHERIT as the first
        /// token, so the loop body runs at most twice. When NO is absent, the node receives a null
        /// noToken.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableInheritTable AlterTableInheritTable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token noToken = null;
            Zenletia.Parsers.Coco.Token inheritToken = null;
            // savedNoToken stays null throughout, so restoring from it clears any NO token
            // captured in the first pass.
            Zenletia.Parsers.Coco.Token savedNoToken = noToken;
            // withoutNo becomes true once the pass without NO is under way. proceed says whether
            // the next token should be tested as INHERIT.
            bool withoutNo;
            bool proceed;
            if (!s.MλAlloc(ref cursor))
            {
                withoutNo = false;
                proceed = false;
            }
            else
            {
                start = cursor.c.RootIndex;
                // This save point sits before the optional NO, and the second pass restores to it.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // An empty fragment goes straight to the pass without NO. That pass then fails
                    // at its own MoveNext and leaves the loop.
                    withoutNo = true;
                    proceed = true;
                }
                else
                {
                    withoutNo = false;
                    savedNoToken = noToken;
                    bool isNo = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType));
                    if (!isNo)
                    {
                        this.MλFailed(cursor.c.Value);
                        // The first token is not NO, so the first pass skips the INHERIT test and
                        // the loop goes directly to the retry.
                        proceed = false;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        noToken = cursor.c.Value;
                        proceed = true;
                    }
                }
            }
            // Trace for "INHERIT parent": the NO test fails on INHERIT and proceed is false. The
            // cursor is restored, and the second pass reads INHERIT again and parses "parent" with
            // Name. For "NO INHERIT parent", the first pass succeeds.
            while (true)
            {
                // Because of the && short-circuit, MoveNext is not called when proceed is false,
                // so no token is consumed.
                if (proceed && cursor.c.MoveNext())
                {
                    bool isInherit = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Tokens._INHERIT, this, default(RObjectType));
                    if (!isInherit)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        inheritToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlName parentName = this.Name(ref fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(parentName))
                        {
                            // Name failed after INHERIT. Control continues to the retry check
                            // below instead of returning.
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateAlterTableInheritTable(noToken, inheritToken, parentName);
                        }
                    }
                }
                // The pass without NO has already run, so stop. If NO matched but the rest failed,
                // the retry reads NO as the INHERIT candidate and fails as well.
                if (withoutNo)
                {
                    break;
                }
                // Return to the position before the first token, drop the NO match, and loop once
                // more without it.
                cursor.c.Restore();
                withoutNo = true;
                noToken = savedNoToken;
                proceed = true;
            }
            // Both passes failed, so the code closes the save point and returns the cursor to the
            // recorded start.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches OF followed by a type name, which is parsed by Name after a save point; the node
        /// is built by CreateAlterTableOfTypeName.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableOfTypeName AlterTableOfTypeName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token ofToken = null;
            Miberia.AnsiSql.AST.SqlName typeName = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isOf = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType));
                    if (!isOf)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        ofToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        typeName = this.Name(ref fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(typeName))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateAlterTableOfTypeName(ofToken, typeName);
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches the two keywords NOT OF. With no nested rule, no save point is taken, and
        /// success needs only SyncParent.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableNotOf AlterTableNotOf(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token notToken = null;
            Zenletia.Parsers.Coco.Token ofToken = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isNot = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType));
                    if (!isNot)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        notToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isOf = !object.ReferenceEquals(cursor.c.Value, null)
                                && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType));
                            if (!isOf)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                ofToken = cursor.c.Value;
                                // Only keyword tokens were consumed and no child fragment exists,
                                // so the caller's cursor is the only one to sync.
                                cursor.c.SyncParent();
                                return CreateAlterTableNotOf(notToken, ofToken);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Delegates to OwnerTo and wraps the resulting PgOwnerTo in a table-level node via
        /// CreateTableOwnerTo, which keeps the OWNER TO grammar itself in OwnerTo.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableOwnerTo AlterTableOwnerTo(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Miberia.Pg.Sql.Ast.PgOwnerTo ownerTo = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                ownerTo = this.OwnerTo(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Pg.Sql.Ast.PgOwnerTo>(ownerTo))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTableOwnerTo(ownerTo);
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches OWNER TO followed by either a role name or a role keyword, as decided by
        /// NameOwnerToKeyword. It builds a PgOwnerTo from both keyword tokens and the chosen
        /// alternative.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgOwnerTo OwnerTo(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token ownerToken = null;
            Zenletia.Parsers.Coco.Token toToken = null;
            Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgOwnerToKeyword> owner = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgOwnerToKeyword>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isOwner = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OWNER, this, default(RObjectType));
                    if (!isOwner)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        ownerToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isTo = !object.ReferenceEquals(cursor.c.Value, null)
                                && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType));
                            if (!isTo)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                toToken = cursor.c.Value;
                                cursor.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                owner = this.NameOwnerToKeyword(in fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgOwnerToKeyword>>(owner))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // Besides the MλIsFail test, a Choice carrying neither
                                    // alternative is also rejected. In that case the code falls
                                    // through to the reset and returns null, even though the save
                                    // point was already committed.
                                    if (owner.Value1 is not null || owner.Value2 is not null)
                                    {
                                        cursor.c.SyncParent();
                                        return CreateOwnerTo(ownerToken, toToken, owner);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Chooses between the role keywords and a plain name. CURRENT_ROLE, CURRENT_USER and
        /// SESSION_USER are tested in that order against the first token. Only if none of them
        /// matches is the fragment allocated again and parsed with Name. Because the keywords are
        /// tried first, a first token accepted as one of them never reaches Name.
        /// </summary>
        protected virtual Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgOwnerToKeyword> NameOwnerToKeyword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            bool tryOtherKeywords = false;
            bool keywordMatched = false;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                tryOtherKeywords = true;
            }
            else
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // One save point serves all three keyword tests, which all look at this same
                    // token.
                    cursor.c.Save();
                    bool isCurrentRole = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURRENT_ROLE, this, default(RObjectType));
                    if (!isCurrentRole)
                    {
                        this.MλFailed(cursor.c.Value);
                        tryOtherKeywords = true;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                    }
                }
            }
            if (tryOtherKeywords)
            {
                // CURRENT_USER and then SESSION_USER are tested without MoveNext, on the token
                // that failed CURRENT_ROLE.
                bool isCurrentUser = !object.ReferenceEquals(cursor.c.Value, null)
                    && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURRENT_USER, this, default(RObjectType));
                if (isCurrentUser)
                {
                    this.MλMatched(cursor.c.Value);
                    keywordMatched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    bool isSessionUser = !object.ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SESSION_USER, this, default(RObjectType));
                    if (isSessionUser)
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Rollback();
                    }
                }
            }
            if (keywordMatched)
            {
                // The cursor is still on whichever keyword matched. That token is turned into a
                // PgOwnerToKeyword node and cast into the Choice.
                Zenletia.Parsers.Coco.Token keywordToken = cursor.c.Value;
                cursor.c.SyncParent();
                return (Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgOwnerToKeyword>)CreateOwnerToKeyword(keywordToken);
            }
            // The keyword branch failed, so the cursor returns to the start before the name
            // alternative is tried.
            cursor.c.Reset(start);

            // The second alternative starts over with a fresh allocation of the same fragment, so
            // Name sees the first token again. For example, "OWNER TO app_role" fails all three
            // keyword tests and is then read here as a SqlName.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlName ownerName = this.Name(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(ownerName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgOwnerToKeyword>)ownerName;
                }
            }
            cursor.c.Reset(start);
            // Both alternatives failed. OwnerTo rejects this default Choice through its MλIsFail
            // test or its Value1/Value2 check.
            return default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgOwnerToKeyword>);
        }
    }
}
