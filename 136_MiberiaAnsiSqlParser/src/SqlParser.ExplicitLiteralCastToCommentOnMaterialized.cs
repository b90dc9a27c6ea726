/*
 * Parses several SQL grammar rules for the partial SqlParser: explicit literal casts, CREATE ROLE
 * and ALTER ROLE tails, INTERVAL expressions, COMMENT statements with their target object and
 * text, and a MATERIALIZED VIEW target. Each rule allocates a cursor over its token fragment,
 * records the root index, and advances one token at a time, reporting every hit or miss through
 * MλMatched or MλFailed. Sub-rules run on a fragment created after Save, and their outcome is
 * answered with Rollback or with Sync plus Commit. Success ends with SyncParent and a Create
 * factory call, while failure resets the cursor to the root index and returns null.
 * CommentOnStatement composes CommentObject and AsIsComment, and AsIsComment and CommentObject
 * each try alternative keywords against the same token.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;

using System.Runtime.CompilerServices;
using System.Resources;

using static Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using Miberia.AnsiSql.AST;
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses what follows an expression that is already parsed, in the form `expr ::
        /// "typename"`, with the double colon and the quoted identifier required in that order.
        /// leftExpression is passed unchanged into CreateExplicitLiteralCast. If either token is
        /// missing, the cursor returns to the root and null is returned, so the caller can keep
        /// leftExpression as it was.
        /// </summary>
        protected virtual SqlExpr ExplicitLiteralCast(
            SqlExpr leftExpression,
            in Fragment<Token> s)
        {
            // The cursor starts as a default struct and is filled by MλAlloc; cRoot holds the
            // index that every failure path resets to.
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            Token doubleColon;
            Token literalTypeName;
            // When allocation fails nothing is matched and control drops straight to the reset at
            // the end.
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                if (cR.c.MoveNext())
                {
                    // The null check runs first so MλMatch is never called on an empty position; a
                    // mismatch is reported through MλFailed in the else branch.
                    if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._DOUBLECOLON, this, default))
                    {
                        this.MλMatched(cR.c.Value);
                        doubleColon = cR.c.Value;
                        // If no token follows the double colon, no failure is reported and the
                        // method falls through to the reset.
                        if (cR.c.MoveNext())
                        {
                            if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._QUOTEDIDENTIFIER, this, default))
                            {
                                this.MλMatched(cR.c.Value);
                                literalTypeName = cR.c.Value;
                                // Every success path in this file calls SyncParent just before
                                // building its node; failure paths call Reset(cRoot) instead.
                                cR.c.SyncParent();
                                return CreateExplicitLiteralCast(
                                    leftExpression,
                                    doubleColon,
                                    literalTypeName);
                            }
                            else
                            {
                                this.MλFailed(cR.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cR.c.Value);
                    }
                }
            }
            // Shared failure exit: a missing or unmatched token at any step ends here, returning
            // the cursor to the root index recorded at entry.
            cR.c.Reset(cRoot);
            return null;
        }
        /// <summary>
        /// Parses what follows a CREATE token the caller has already consumed: ROLE, a required
        /// name, then any number of role options. For example, with `CREATE ROLE r` and no option
        /// that parses, the loop stops on its first try and roleOptions stays null, so CreateRole
        /// receives a null list.
        /// </summary>
        protected virtual SqlCreateRole CreateRole(
            Token create,
            in Fragment<Token> s)
        {
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            Token role;
            SqlName saveName;
            SqlName roleName;
            ISqlCreateRoleOption saveOption;
            // Stays null until AddBinding adds the first option; roleOptionsLen mirrors its count
            // and treats null as zero.
            IList<ISqlCreateRoleOption> roleOptions = default;
            var roleOptionsLen = 0;
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                if (cR.c.MoveNext())
                {
                    if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._ROLE, this, default))
                    {
                        this.MλMatched(cR.c.Value);
                        role = cR.c.Value;
                        // Save marks the position so a failed Name can be undone by Rollback; on
                        // success, Sync and Commit keep the tokens that Name consumed.
                        cR.c.Save();
                        var fragment = cR.c.CreateFragment();
                        saveName = Name(in fragment);
                        // A failed name sends the method to the shared failure path below, which
                        // resets to the root and returns null even though ROLE already matched.
                        if (FailOps.MλIsFail<SqlName>(saveName))
                        {
                            cR.c.Rollback();
                        }
                        else
                        {
                            cR.c.Sync();
                            cR.c.Commit();
                            roleName = saveName;
                            roleOptionsLen = roleOptions?.Count ?? 0;
                            // Each iteration tries one more option on a fresh fragment. The first
                            // failure rolls back only that attempt and ends the loop, so options
                            // parsed earlier are kept.
                            while (true)
                            {
                                cR.c.Save();
                                fragment = cR.c.CreateFragment();
                                saveOption = CreateRoleOptions(in fragment);
                                if (FailOps.MλIsFail<ISqlCreateRoleOption>(saveOption))
                                {
                                    cR.c.Rollback();
                                    break;
                                }
                                cR.c.Sync();
                                cR.c.Commit();
                                // AddBinding takes the list by ref because the list is still null
                                // when this is the first option.
                                AddBinding(ref roleOptions, saveOption);
                                roleOptionsLen = roleOptions?.Count ?? 0;
                            }
                            // SetLength receives the count recorded after the last successful
                            // option.
                            SetLength(roleOptions, roleOptionsLen);
                            cR.c.SyncParent();
                            return CreateRole(
                                create,
                                role,
                                roleName,
                                roleOptions);
                        }
                    }
                    else
                    {
                        this.MλFailed(cR.c.Value);
                    }
                }
            }
            cR.c.Reset(cRoot);
            return null;
        }
        /// <summary>
        /// Always returns null in this class; because it is virtual, a derived parser can override
        /// it to supply the options that CreateRole's loop collects.
        /// </summary>
        protected virtual ISqlCreateRoleOption CreateRoleOptions(in Fragment<Token> s)
        {
            return null;
        }
        /// <summary>
        /// Parses what follows an ALTER token the caller has already consumed: ROLE, a required
        /// name and a required body from AlterRoleBody. A failure at any step resets to the root
        /// and returns null.
        /// </summary>
        protected virtual SqlAlterRole AlterRoleStatement(
            Token alter,
            in Fragment<Token> s)
        {
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            Token role;
            SqlName name;
            SqlName roleName;
            ISqlAlterRoleBody body;
            ISqlAlterRoleBody roleBody;
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                if (cR.c.MoveNext())
                {
                    if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._ROLE, this, default))
                    {
                        this.MλMatched(cR.c.Value);
                        role = cR.c.Value;
                        cR.c.Save();
                        var fragment = cR.c.CreateFragment();
                        name = Name(in fragment);
                        if (FailOps.MλIsFail<SqlName>(name))
                        {
                            cR.c.Rollback();
                        }
                        else
                        {
                            cR.c.Sync();
                            cR.c.Commit();
                            roleName = name;
                            // The body is parsed from a new fragment taken after the name was
                            // committed, so a failed body rolls back only its own attempt before
                            // the method falls through to the reset.
                            cR.c.Save();
                            fragment = cR.c.CreateFragment();
                            body = AlterRoleBody(in fragment);
                            if (FailOps.MλIsFail<ISqlAlterRoleBody>(body))
                            {
                                cR.c.Rollback();
                            }
                            else
                            {
                                cR.c.Sync();
                                cR.c.Commit();
                                roleBody = body;
                                cR.c.SyncParent();
                                return CreateAlterRole(
                                    alter,
                                    role,
                                    roleName,
                                    roleBody);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cR.c.Value);
                    }
                }
            }
            cR.c.Reset(cRoot);
            return null;
        }
        /// <summary>
        /// Like CreateRoleOptions, this returns null here and is virtual, so a derived parser can
        /// provide the body.
        /// </summary>
        protected virtual ISqlAlterRoleBody AlterRoleBody(in Fragment<Token> s)
        {
            return null;
        }
        /// <summary>
        /// Parses `INTERVAL ( expr ) qualifier`, with all five parts required in this order. The
        /// value inside the parentheses comes from Expression and the trailing qualifier from
        /// IntervalQualifier, each parsed on its own saved fragment.
        /// </summary>
        protected virtual SqlIntervalExpr IntervalExpr(in Fragment<Token> s)
        {
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            Token interval;
            Token lpar;
            SqlExpr saveValue;
            SqlExpr value;
            Token rpar;
            SqlIntervalQualifier saveQualifier;
            SqlIntervalQualifier qualifier;
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                if (cR.c.MoveNext())
                {
                    if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._INTERVAL, this, default))
                    {
                        this.MλMatched(cR.c.Value);
                        interval = cR.c.Value;
                        if (cR.c.MoveNext())
                        {
                            if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
                            {
                                this.MλMatched(cR.c.Value);
                                lpar = cR.c.Value;
                                cR.c.Save();
                                var fragment = cR.c.CreateFragment();
                                saveValue = Expression(in fragment);
                                if (FailOps.MλIsFail<SqlExpr>(saveValue))
                                {
                                    cR.c.Rollback();
                                }
                                else
                                {
                                    cR.c.Sync();
                                    cR.c.Commit();
                                    value = saveValue;
                                    // The closing parenthesis is read from the main cursor after
                                    // the committed expression, so it must directly follow the
                                    // tokens that Expression consumed.
                                    if (cR.c.MoveNext())
                                    {
                                        if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
                                        {
                                            this.MλMatched(cR.c.Value);
                                            rpar = cR.c.Value;
                                            cR.c.Save();
                                            fragment = cR.c.CreateFragment();
                                            saveQualifier = IntervalQualifier(in fragment);
                                            if (FailOps.MλIsFail<SqlIntervalQualifier>(saveQualifier))
                                            {
                                                cR.c.Rollback();
                                            }
                                            else
                                            {
                                                cR.c.Sync();
                                                cR.c.Commit();
                                                qualifier = saveQualifier;
                                                cR.c.SyncParent();
                                                return CreateIntervalExpr(
                                                    interval,
                                                    lpar,
                                                    value,
                                                    rpar,
                                                    qualifier);
                                            }
                                        }
                                        else
                                        {
                                            this.MλFailed(cR.c.Value);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cR.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cR.c.Value);
                    }
                }
            }
            cR.c.Reset(cRoot);
            return null;
        }
        /// <summary>
        /// Parses a COMMENT statement in which only the COMMENT keyword is required; ON, the
        /// commented object and the AS/IS text are each optional, and any part that is absent
        /// reaches CreateCommentOnStatement as null. For example, `COMMENT ON TABLE t IS 'x'` fills
        /// all four arguments, while a bare `COMMENT` still returns a node with the other three
        /// null.
        /// </summary>
        protected virtual SqlCommentOn CommentOnStatement(in Fragment<Token> s)
        {
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            // These start as null rather than unassigned because each optional part may never be
            // set before the factory call.
            Token comment = null;
            Token on = null;
            ISqlCommentType saveObject;
            ISqlCommentType objectType = null;
            SqlAsIsComment saveComment;
            SqlAsIsComment asIsComment = null;
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                if (cR.c.MoveNext())
                {
                    if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._COMMENT, this, default))
                    {
                        this.MλMatched(cR.c.Value);
                        comment = cR.c.Value;
                        // Save comes before peeking, so when the next token is not ON, Restore
                        // steps back and that token stays available to CommentObject.
                        cR.c.Save();
                        // Optional ON keyword
                        if (cR.c.MoveNext())
                        {
                            if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default))
                            {
                                this.MλMatched(cR.c.Value);
                                on = cR.c.Value;
                            }
                            else
                            {
                                this.MλFailed(cR.c.Value);
                                cR.c.Restore();
                            }
                        }
                        // Optional commented object
                        cR.c.Save();
                        // Two Saves precede the attempt; failure answers them with Rollback and
                        // then Restore, success with Sync and Commit.
                        cR.c.Save();
                        var fragment = cR.c.CreateFragment();
                        saveObject = CommentObject(in fragment);
                        if (FailOps.MλIsFail<ISqlCommentType>(saveObject))
                        {
                            cR.c.Rollback();
                            cR.c.Restore();
                        }
                        else
                        {
                            cR.c.Sync();
                            cR.c.Commit();
                            objectType = saveObject;
                        }
                        // Optional AS / IS comment text
                        cR.c.Save();
                        // Same pattern as the object step above; AsIsComment runs on a fragment
                        // taken after whatever the object step left committed.
                        cR.c.Save();
                        fragment = cR.c.CreateFragment();
                        saveComment = AsIsComment(in fragment);
                        if (FailOps.MλIsFail<SqlAsIsComment>(saveComment))
                        {
                            cR.c.Rollback();
                            cR.c.Restore();
                        }
                        else
                        {
                            cR.c.Sync();
                            cR.c.Commit();
                            asIsComment = saveComment;
                        }
                        // Reached whether or not the optional parts matched, so once COMMENT
                        // matches this method does not return null.
                        cR.c.SyncParent();
                        return CreateCommentOnStatement(
                            comment,
                            on,
                            objectType,
                            asIsComment);
                    }
                    else
                    {
                        this.MλFailed(cR.c.Value);
                    }
                }
                // Reached when the first token is not COMMENT or when there is no token at all.
                cR.c.Reset(cRoot);
                return null;
            }
            cR.c.Reset(cRoot);
            return null;
        }
        /// <summary>
        /// Parses comment text in one of three forms, tried in order: `AS literal`, `IS literal`,
        /// or a bare literal with no keyword. The literal comes from LiteralExpression and must be
        /// a SqlLiteralExpr, and asOrIs is null in the bare form. If no form fits, the method rolls
        /// back, resets to the root and returns null.
        /// </summary>
        protected virtual SqlAsIsComment AsIsComment(in Fragment<Token> s)
        {
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            Token asOrIs = null;
            SqlLiteralExpr literal = null;
            // found records whether a literal has been captured; tryKeyword turns false only when
            // there is no next token, which skips both the IS check and the Restore before the
            // bare-literal try.
            var found = false;
            var tryKeyword = true;
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                // This Save is the mark that later Restores return to, so a keyword that matched
                // without a following literal can be given up.
                cR.c.Save();
                if (!cR.c.MoveNext())
                {
                    cR.c.Restore();
                    tryKeyword = false;
                }
                else if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default))
                {
                    this.MλMatched(cR.c.Value);
                    asOrIs = cR.c.Value;
                    found = TryLiteral();
                    if (!found)
                    {
                        cR.c.Restore();
                    }
                }
                else
                {
                    // A token that is not AS is left in place rather than skipped, so the IS check
                    // below looks at the same token. For example, with `IS 'x'` the AS test fails
                    // here, then the IS test matches and TryLiteral reads `'x'`.
                    this.MλFailed(cR.c.Value);
                }
            }
            else
            {
                cR.c.Restore();
            }
            // Runs when the AS branch produced no literal, including when the AS test never
            // matched.
            if (tryKeyword && !found)
            {
                if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._IS, this, default))
                {
                    this.MλMatched(cR.c.Value);
                    asOrIs = cR.c.Value;
                    found = TryLiteral();
                    if (!found)
                    {
                        cR.c.Restore();
                    }
                }
                else
                {
                    this.MλFailed(cR.c.Value);
                }
            }
            if (!found)
            {
                // Going back to the mark and clearing asOrIs lets the bare-literal form start at
                // the first token, so a keyword matched without a literal is not kept in the
                // result.
                if (tryKeyword)
                {
                    cR.c.Restore();
                    asOrIs = null;
                }
                found = TryLiteral();
            }
            // asOrIs is non-null here only when a keyword form succeeded, because the fallback
            // path clears it.
            if (found)
            {
                cR.c.SyncParent();
                return CreateAsIsComment(
                    asOrIs,
                    literal);
            }
            cR.c.Rollback();
            cR.c.Reset(cRoot);
            return null;

            // Local function that shares cR and literal with the enclosing method. It parses one
            // literal on a saved fragment and returns true only when the result is a
            // SqlLiteralExpr, which it stores in literal.
            bool TryLiteral()
            {
                cR.c.Save();
                var fragment = cR.c.CreateFragment();
                var saveValue = LiteralExpression(in fragment);
                if (FailOps.MλIsFail<SqlExpr>(saveValue))
                {
                    cR.c.Rollback();
                    return false;
                }
                cR.c.Sync();
                cR.c.Commit();
                // Narrow to SqlLiteralExpr
                if (saveValue is SqlLiteralExpr narrowed)
                {
                    literal = narrowed;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Parses the object a comment applies to, `COLUMN name` or `TABLE name`, tested in that
        /// order against the same token, and passes the keyword and name to
        /// CreateCommentOnObjectName. With no token left, it resets and returns null at once.
        /// </summary>
        protected virtual ISqlCommentType CommentObject(in Fragment<Token> s)
        {
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            Token keyword = null;
            SqlName saveName;
            SqlName objectName = null;
            var found = false;
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                if (!cR.c.MoveNext())
                {
                    cR.c.Reset(cRoot);
                    return null;
                }
                // Save is taken after MoveNext, so a Restore brings the cursor back with the
                // keyword as the current value, ready for the TABLE check.
                cR.c.Save();
                if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._COLUMN, this, default))
                {
                    this.MλMatched(cR.c.Value);
                    keyword = cR.c.Value;
                    found = TryName();
                    if (!found)
                    {
                        cR.c.Restore();
                    }
                }
                else
                {
                    // As in AsIsComment, a token that is not COLUMN stays current so TABLE is
                    // tested against it.
                    this.MλFailed(cR.c.Value);
                }
            }
            else
            {
                cR.c.Restore();
            }
            if (!found)
            {
                if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default))
                {
                    this.MλMatched(cR.c.Value);
                    keyword = cR.c.Value;
                    found = TryName();
                    if (!found)
                    {
                        cR.c.Restore();
                    }
                }
                else
                {
                    this.MλFailed(cR.c.Value);
                }
            }
            if (found)
            {
                cR.c.SyncParent();
                return CreateCommentOnObjectName(
                    keyword,
                    objectName);
            }
            // Reached only when neither keyword was followed by a name that parsed.
            cR.c.Rollback();
            cR.c.Reset(cRoot);
            return null;

            // Local function that parses one name on a saved fragment and stores it in objectName;
            // a failed Name is rolled back and reported as false.
            bool TryName()
            {
                cR.c.Save();
                var fragment = cR.c.CreateFragment();
                saveName = Name(in fragment);
                if (FailOps.MλIsFail<SqlName>(saveName))
                {
                    cR.c.Rollback();
                    return false;
                }
                cR.c.Sync();
                cR.c.Commit();
                objectName = saveName;
                return true;
            }
        }
        /// <summary>
        /// Parses `MATERIALIZED VIEW name`, with all three parts required, and builds the node
        /// through CreateCommentOnMaterialized. As in the other rules, any failure resets to the
        /// root and returns null.
        /// </summary>
        protected virtual ISqlCommentType CommentOnMaterializedView(in Fragment<Token> s)
        {
            var cR = default(CursorForFragment<Token>);
            var cRoot = 0;
            Token materialized;
            Token view;
            SqlName saveName;
            SqlName viewName;
            if (s.MλAlloc(ref cR))
            {
                cRoot = cR.c.RootIndex;
                if (cR.c.MoveNext())
                {
                    if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._MATERIALIZED, this, default))
                    {
                        this.MλMatched(cR.c.Value);
                        materialized = cR.c.Value;
                        if (cR.c.MoveNext())
                        {
                            if (cR.c.Value is { } && cR.c.Value.MλMatch<RObjectType>(Tokens._VIEW, this, default))
                            {
                                this.MλMatched(cR.c.Value);
                                view = cR.c.Value;
                                cR.c.Save();
                                var fragment = cR.c.CreateFragment();
                                saveName = Name(in fragment);
                                if (FailOps.MλIsFail<SqlName>(saveName))
                                {
                                    cR.c.Rollback();
                                }
                                else
                                {
                                    cR.c.Sync();
                                    cR.c.Commit();
                                    viewName = saveName;
                                    cR.c.SyncParent();
                                    return CreateCommentOnMaterialized(
                                        materialized,
                                        view,
                                        viewName);
                                }
                            }
                            else
                            {
                                this.MλFailed(cR.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cR.c.Value);
                    }
                }
            }
            cR.c.Reset(cRoot);
            return null;
        }
    }
}
