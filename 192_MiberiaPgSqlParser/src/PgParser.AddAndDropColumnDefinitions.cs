/*
 * Parses token fragments into syntax nodes for column-level clauses: OWNED BY, ADD [COLUMN]
 * [IfNotExists] element, [COLUMN] [IfNotExists] name [behavior] for dropping, [SET DATA] TYPE with
 * optional collation and using clause, and DROP EXPRESSION. Each method matches keywords in order
 * with MλMatch, hands each sub-rule a new fragment, and records each optional part in one bit of
 * the local fails mask. When a later step fails, goto labels jump back and retry the path with the
 * latest untried optional part dropped, putting back the value saved before that part. Once every
 * bit is spent, the method resets to its start index and returns null. A successful parse ends
 * with SyncParent and a Create* factory call, and the Name override filters OWNER TO for
 * DropColumnDefinition, which calls Name.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
    /// <summary>
    /// Accepts OWNED BY followed by exactly one of NONE or a NameList, never both and never
    /// neither. Bit 2 marks NONE as dropped and bit 1 marks the list as dropped. If no combination
    /// passes, parsing restarts at the start index and TryRecoverOwnedBy gets a chance.
    /// </summary>
    protected virtual Miberia.Pg.Sql.Ast.PgOwnedByName OwnedByName(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint fails = 0;
        var stop = 0;
        var start = 0;
        Token ownedToken = null;
        Token byToken = null;
        Token noneToken = null;
        Slice<Token> preCacheSlice = default;
        Fragment<Token> fragment;
        // The *Over locals keep each value from before its optional part so that a retry can write
        // it back; here they all start as null.
        SqlNameList nameList = null, list = null; SqlNameList listOver = list; Token noneTokenOver = noneToken;
        if (!s.MλAlloc(ref c))
        {
            goto LFail1;
        }
        start = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
            goto LFail4;
        }
        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._OWNED, this, default) ?? false))
        {
            this.MλFailed(c.c.Value);
            goto LFail4;
        }
        this.MλMatched(c.c.Value);
        ownedToken = c.c.Value;
        if (!c.c.MoveNext())
        {
            goto LFail4;
        }
        if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default) ?? false))
        {
            this.MλFailed(c.c.Value);
            goto LFail4;
        }
        this.MλMatched(c.c.Value);
        byToken = c.c.Value;
        // NONE is optional: a missing token sets bit 2 at once and continues, while a token that
        // does not match jumps to LFail3, which takes the same path without NONE.
        c.c.Save();
        if (!c.c.MoveNext())
        {
            fails |= 2u;
        }
        else
        {
            fails &= ~2u;
            noneTokenOver = noneToken;
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NONE, this, default) ?? false))
            {
                this.MλFailed(c.c.Value);
                goto LFail3;
            }
            this.MλMatched(c.c.Value);
            noneToken = c.c.Value;
        }
    // stop is one past the current root index and later fills preCacheSlice; it is also where
    // Reset returns when recovery fails, unless the second allocation at LFail4 replaces it.
    LSucceed2:
        stop = c.c.RootIndex + 1;
        c.c.Save();
        fails &= ~1u;
        listOver = list;
        c.c.Save();
        fragment = c.c.CreateFragment();
        // A failed NameList goes to LFail1, which resumes at LSucceed1 with list put back to null.
        if ((nameList = NameList(in fragment)).MλIsFail())
        {
            c.c.Rollback();
            goto LFail1;
        }
        c.c.Sync(); c.c.Commit();
        list = nameList;
    LSucceed1:
        c.c.CreateSlice(stop, ref preCacheSlice);
        // This exclusive check drives the retries. Example: for OWNED BY NONE followed by tokens
        // that NameList accepts, both are set, so the check fails; LFail1 drops the list and the
        // second pass returns with NONE alone. For OWNED BY a, NONE does not match, LFail3 clears
        // noneToken, and a is parsed as the list.
        if (list is null && noneToken is not null || list is not null && noneToken is null)
        {
            c.c.SyncParent();
            return CreateOwnedByName(ownedToken, byToken, list, noneToken);
        }
    // The first visit sets bit 1 and retries without the list; a second visit means the path
    // without the list also failed, so control falls through to drop NONE.
    LFail1:
        if ((fails & 1u) == 0)
        {
            fails |= 1u;
            c.c.Restore(); list = listOver;
            goto LSucceed1;
        }
        c.c.Rollback();
    // Returning to LSucceed2 clears bit 1 there, so the list is tried again, now without NONE.
    LFail3:
        if ((fails & 2u) == 0)
        {
            c.c.Restore();
            fails |= 2u;
            noneToken = noneTokenOver;
            goto LSucceed2;
        }
        c.c.Rollback();
    // Reached when OWNED or BY is missing or every NONE/list combination failed; a new fragment
    // from start goes to TryRecoverOwnedBy, and a result that is not a fail is returned as it is.
    LFail4:
        c.c.Reset(start);
        if (s.MλAlloc(ref c))
        {
            stop = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var recovered = TryRecoverOwnedBy(in fragment);
            if (recovered.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return recovered;
            }
        }

        // With neither a match nor a recovery, the position goes back to stop and null is
        // returned.
        c.c.Reset(stop);
        return null;
    }

    /// <summary>
    /// Matches ADD, an optional COLUMN (bit 2), an optional IfNotExists (bit 1) and a required
    /// AddColumnElement. A failing element leads to up to four attempts in this order: both
    /// options, COLUMN only, IfNotExists only, then neither. After that, the position resets to
    /// start and null is returned.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlAddTableElement AddTableElementDefinition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint fails = 0;
        var start = 0;
        Token addToken = null;
        Token columnToken = null;
        Fragment<Token> fragment;
        // listOver and columnTokenOver keep the values from before each option (null here), and
        // the retries write these back.
        SqlIfNotExists ifNotExists = null, list = null; SqlIfNotExists listOver = list; Token columnTokenOver = columnToken;
        SqlAddColumnElement element = null, tree = null;
        if (!s.MλAlloc(ref c))
        {
            goto LFail1;
        }
        start = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
            goto LFail4;
        }
        if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ADD, this, default) ?? false))
        {
            this.MλFailed(c.c.Value);
            goto LFail4;
        }
        this.MλMatched(c.c.Value);
        addToken = c.c.Value;
        // If no token follows ADD, bit 2 is set at once and COLUMN counts as absent.
        c.c.Save();
        if (!c.c.MoveNext())
        {
            fails |= 2u;
        }
        else
        {
            fails &= ~2u;
            columnTokenOver = columnToken;
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default) ?? false))
            {
                this.MλFailed(c.c.Value);
                goto LFail3;
            }
            this.MλMatched(c.c.Value);
            columnToken = c.c.Value;
        }
    LSucceed2:
        c.c.Save();
        fails &= ~1u;
        listOver = list;
        c.c.Save();
        fragment = c.c.CreateFragment();
        if ((ifNotExists = IfNotExists(in fragment)).MλIsFail())
        {
            c.c.Rollback();
            goto LFail1;
        }
        c.c.Sync(); c.c.Commit();
        list = ifNotExists;
    // IfNotExists failing jumps to LFail1 rather than ending the rule; on that first visit list
    // goes back to listOver and parsing resumes here, so the clause is optional.
    LSucceed1:
        c.c.Save();
        fragment = c.c.CreateFragment();
        if ((element = AddColumnElement(in fragment)).MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync(); c.c.Commit();
            tree = element;
            c.c.SyncParent();
            return CreateAddTableElementDefinition(addToken, columnToken, list, tree);
        }
    LFail1:
        if ((fails & 1u) == 0)
        {
            fails |= 1u;
            c.c.Restore(); list = listOver;
            goto LSucceed1;
        }
        c.c.Rollback();
    // Dropping COLUMN resumes at LSucceed2, which clears bit 1 so IfNotExists gets another try on
    // the shifted input.
    LFail3:
        if ((fails & 2u) == 0)
        {
            c.c.Restore();
            fails |= 2u;
            columnToken = columnTokenOver;
            goto LSucceed2;
        }
        c.c.Rollback();
    LFail4:
        c.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Yields true only when the next token matches OWNER and the item at relative offset 1 matches
    /// TO_. Any other case, including a failed allocation or a missing token, resets to start and
    /// returns default, a null bool?.
    /// </summary>
    protected virtual bool? IsInvalidName(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var start = 0;
        Token next = null;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OWNER, this, default) ?? false))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref next))
                    {
                        if (!(next?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default) ?? false))
                        {
                            this.MλFailed(next);
                        }
                        else
                        {
                            this.MλMatched(next);
                            goto LSucceed1;
                        }
                    }
                }
            }
        }

        c.c.Reset(start);
        return default;
    LSucceed1:
        c.c.SyncParent();
        return true;
    }

    /// <summary>
    /// Keeps OWNER TO from being read as a name: if IsInvalidName gives a value that is not a fail,
    /// this override returns null instead of calling base.Name. Example: OWNER TO x gets null here,
    /// while a name whose first token does not match OWNER reaches base.Name with the same
    /// forbidden set.
    /// </summary>
    protected override SqlName Name(in Fragment<Token> s, HashSet<int> forbidden)
    {
        CursorForFragment<Token> c = default;
        var start = 0;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var invalidName = IsInvalidName(in fragment);
            if (invalidName.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return null;
            }
        }
        // base.Name receives the original fragment s, not a fragment made by the lookahead above.
        c.c.Reset(start);
        return base.Name(in s, forbidden);
    }

    /// <summary>
    /// Parses [COLUMN] [IfNotExists] Name [DropBehavior] with bits 4, 2 and 1. Only Name is
    /// required: a failed Name retries without IfNotExists and then without COLUMN, while a failed
    /// DropBehavior just leaves behavior null. Name here is this class's override, so input
    /// starting with OWNER TO gets null from it instead of a base name.
    /// </summary>
    protected override SqlDropColumnDefinition DropColumnDefinition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint fails = 0;
        var start = 0;
        Token columnToken = null;
        SqlIfNotExists ifNotExists = null, list = null;
        SqlName name = null, columnName = null;
        SqlDropBehavior dropBehavior = null, behavior = null;
        // Each *Over local holds the value from before its optional part (null here), which the
        // matching LFail block writes back.
        SqlDropBehavior behaviorOver = behavior; SqlIfNotExists listOver = list; Token columnTokenOver = columnToken;
        Fragment<Token> fragment;
        if (!s.MλAlloc(ref c))
        {
            goto LFail1;
        }
        start = c.c.RootIndex;
        c.c.Save();
        if (!c.c.MoveNext())
        {
            fails |= 4u;
        }
        else
        {
            fails &= ~4u;
            columnTokenOver = columnToken;
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default) ?? false))
            {
                this.MλFailed(c.c.Value);
                goto LFail3;
            }
            this.MλMatched(c.c.Value);
            columnToken = c.c.Value;
        }
    LSucceed3:
        c.c.Save();
        fails &= ~2u;
        listOver = list;
        c.c.Save();
        fragment = c.c.CreateFragment();
        if ((ifNotExists = IfNotExists(in fragment)).MλIsFail())
        {
            c.c.Rollback();
            goto LFail2;
        }
        c.c.Sync(); c.c.Commit();
        list = ifNotExists;
    LSucceed2:
        c.c.Save();
        fragment = c.c.CreateFragment();
        // NamesValidation is passed as the forbidden set. A failure goes to LFail2, skipping
        // LFail1, because no DropBehavior has been tried yet on this path.
        if ((name = Name(in fragment, NamesValidation)).MλIsFail())
        {
            c.c.Rollback();
            goto LFail2;
        }
        c.c.Sync(); c.c.Commit();
        columnName = name;
        c.c.Save();
        fails &= ~1u;
        behaviorOver = behavior;
        c.c.Save();
        fragment = c.c.CreateFragment();
        if ((dropBehavior = DropBehavior(in fragment)).MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync(); c.c.Commit();
            behavior = dropBehavior;
            goto LSucceed1;
        }
    // After a failed DropBehavior, the first visit sets bit 1 and succeeds with behavior put back
    // to null, so once Name parses this rule returns a node.
    LFail1:
        if ((fails & 1u) == 0)
        {
            fails |= 1u;
            c.c.Restore();
            behavior = behaviorOver;
            goto LSucceed1;
        }
        c.c.Rollback();
    LFail2:
        if ((fails & 2u) == 0)
        {
            fails |= 2u;
            c.c.Restore(); list = listOver;
            goto LSucceed2;
        }
        c.c.Rollback();
    // Last fallback: resume at LSucceed3 with columnToken put back to null; clearing bit 2 there
    // lets IfNotExists be tried again.
    LFail3:
        if ((fails & 4u) == 0)
        {
            c.c.Restore();
            fails |= 4u;
            columnToken = columnTokenOver;
            goto LSucceed3;
        }
        c.c.Rollback();
        c.c.Reset(start);
        return null;
    LSucceed1:
        c.c.SyncParent();
        return CreateDropColumnDefinition(columnToken, list, columnName, behavior);
    }

    /// <summary>
    /// Parses [SET DATA] TYPE Type [Collate] [Using]. SET and DATA form one optional unit under bit
    /// 4: if SET matches but DATA does not, both tokens are put back from saved and matching
    /// restarts at TYPE. Example: SET DATA TYPE int and TYPE int both parse, but for SET TYPE int
    /// the restart finds SET where TYPE is needed, so null is returned.
    /// </summary>
    protected override SqlAlterColumnDataTypeClause AlterColumnDataTypeClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint fails = 0;
        var start = 0;
        Token setToken = null;
        Token dataToken = null;
        Token typeToken = null;
        SqlDataType dataType = null, type = null;
        SqlCollate collate = null, collation = null;
        SqlUsing usingClause = null, usingExpression = null;
        SqlUsing usingOver = usingExpression; SqlCollate collationOver = collation;
        (Token tkd, Token tks) saved = default;
        Fragment<Token> fragment;
        if (!s.MλAlloc(ref c))
        {
            goto LFail1;
        }
        start = c.c.RootIndex;
        c.c.Save();
        if (!c.c.MoveNext())
        {
            fails |= 4u;
        }
        else
        {
            fails &= ~4u;
            // saved holds the DATA and SET tokens (null here) from before the pair is tried, so
            // that LFail3 can undo a half-matched SET.
            saved = (dataToken, setToken);
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SET, this, default) ?? false))
            {
                this.MλFailed(c.c.Value);
                goto LFail3;
            }
            this.MλMatched(c.c.Value);
            setToken = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto LFail3;
            }
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATA, this, default) ?? false))
            {
                this.MλFailed(c.c.Value);
                goto LFail3;
            }
            this.MλMatched(c.c.Value);
            dataToken = c.c.Value;
        }
    // TYPE and the Type rule are required: their failures go to LFail3, which either retries
    // without SET DATA or, with bit 4 already set, ends the rule with null.
    LSucceed3:
        if (!c.c.MoveNext())
        {
            goto LFail3;
        }
        if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default) ?? false))
        {
            this.MλFailed(c.c.Value);
            goto LFail3;
        }
        this.MλMatched(c.c.Value);
        typeToken = c.c.Value;
        c.c.Save();
        fragment = c.c.CreateFragment();
        if ((dataType = Type(in fragment)).MλIsFail())
        {
            c.c.Rollback();
            goto LFail3;
        }
        c.c.Sync(); c.c.Commit();
        type = dataType;
        c.c.Save();
        fails &= ~2u;
        collationOver = collation;
        c.c.Save();
        fragment = c.c.CreateFragment();
        // Collate is optional: a failure jumps to LFail2, which sets bit 2, puts collation back
        // and resumes at LSucceed2 to try Using.
        if ((collate = Collate(in fragment)).MλIsFail())
        {
            c.c.Rollback();
            goto LFail2;
        }
        c.c.Sync(); c.c.Commit();
        collation = collate;
    LSucceed2:
        c.c.Save();
        fails &= ~1u;
        usingOver = usingExpression;
        c.c.Save();
        fragment = c.c.CreateFragment();
        if ((usingClause = Using(in fragment)).MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync(); c.c.Commit();
            usingExpression = usingClause;
            goto LSucceed1;
        }
    // A failed Using falls through here; the first visit sets bit 1 and returns with
    // usingExpression back to null, so once Type parses the clause succeeds.
    LFail1:
        if ((fails & 1u) == 0)
        {
            fails |= 1u;
            c.c.Restore();
            usingExpression = usingOver;
            goto LSucceed1;
        }
        c.c.Rollback();
    LFail2:
        if ((fails & 2u) == 0)
        {
            fails |= 2u;
            c.c.Restore();
            collation = collationOver;
            goto LSucceed2;
        }
        c.c.Rollback();
    LFail3:
        if ((fails & 4u) == 0)
        {
            c.c.Restore();
            fails |= 4u;
            dataToken = saved.tkd;
            setToken = saved.tks;
            goto LSucceed3;
        }
        c.c.Rollback();
        c.c.Reset(start);
        return null;
    LSucceed1:
        c.c.SyncParent();
        return CreateAlterColumnDataTypeClause(setToken, dataToken, typeToken, type, collation, usingExpression);
    }

    /// <summary>
    /// Requires DROP then EXPRESSION, followed by an optional IfNotExists under bit 1. A missing or
    /// mismatched keyword goes to LFail2, which resets to start and returns null.
    /// </summary>
    protected override SqlDropGenerationExpressionClause DropGenerationExpressionClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint fails = 0;
        var start = 0;
        Token dropToken = null, expressionToken = null;
        SqlIfNotExists ifNotExists = null, list = null; SqlIfNotExists listOver = list;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto LFail2;
            }
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DROP, this, default) ?? false))
            {
                this.MλFailed(c.c.Value);
                goto LFail2;
            }
            this.MλMatched(c.c.Value);
            dropToken = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto LFail2;
            }
            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXPRESSION, this, default) ?? false))
            {
                this.MλFailed(c.c.Value);
                goto LFail2;
            }
            this.MλMatched(c.c.Value);
            expressionToken = c.c.Value;
            c.c.Save();
            fails &= ~1u;
            listOver = list;
            c.c.Save();
            fragment = c.c.CreateFragment();
            if ((ifNotExists = IfNotExists(in fragment)).MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync(); c.c.Commit();
                list = ifNotExists;
                goto LSucceed1;
            }
        }
        // Reached when IfNotExists fails: the first visit sets bit 1, puts list back to null and
        // still builds the node from the two keyword tokens.
        if ((fails & 1u) == 0)
        {
            fails |= 1u;
            c.c.Restore();
            list = listOver;
            goto LSucceed1;
        }
        c.c.Rollback();
    LFail2:
        c.c.Reset(start);
        return null;
    LSucceed1:
        c.c.SyncParent();
        return CreateDropGenerationExpressionClause(dropToken, expressionToken, list);
    }
}
