/*
 * Recursive-descent rules for SQL type elements and type options, CREATE SCHEMA and CREATE
 * DATABASE bodies, and COMMENT clauses, each returning an AST node or null. Each rule allocates a
 * cursor over the fragment it is given, records its root index, marks a position with Save and
 * hands a child fragment to a sub-rule. On success it calls Sync, Commit and SyncParent so the
 * caller's position moves past the consumed tokens; on failure it calls Rollback and then Reset to
 * the recorded index. Alternatives are tried in order, and the first that succeeds wins.
 * FirstTypeElement and CreateSchema fall back to TryRecover with a recovery rule and node factory
 * when normal parsing fails.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses one type element, with error recovery as a fallback. A successful TypeElement
        /// result is returned as is. Otherwise the cursor is reset and TryRecover runs over the
        /// original fragment with ColumnDefinitionRecovery. Its node is returned unless MλIsFail
        /// reports it as a failure, in which case the result is null.
        /// </summary>
        protected virtual SqlCreateTypeElement FirstTypeElement(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            int _index = 0;
            if (s.MλAlloc(ref _cursor))
            {
                // The root index is kept so every failing path can Reset the cursor to where this
                // rule began.
                _index = _cursor.c.RootIndex;
                _cursor.c.Save();
                var element = TypeElement(_cursor.c.CreateFragment());
                if (FailOps.MλIsFail(element))
                {
                    _cursor.c.Rollback();
                }
                else
                {
                    _cursor.c.Sync();
                    _cursor.c.Commit();
                    _cursor.c.SyncParent();
                    return element;
                }
            }
            // Reached when allocation or TypeElement fails; the Reset undoes any partial movement
            // before recovery is run on the same fragment.
            _cursor.c.Reset(_index);
            var recovered = TryRecover<SqlCreateTypeElement>(in s, ColumnDefinitionRecovery, SqlCreateTypeElement.Factory);
            if (!FailOps.MλIsFail(recovered))
            {
                return recovered;
            }
            return null;
        }
        /// <summary>
        /// Parses a type element as a column definition, passing true through as ColumnDefinition's
        /// second argument, and wraps the result with CreateTypeElement. Unlike FirstTypeElement it
        /// has no recovery path, so a failure gives null.
        /// </summary>
        protected virtual SqlCreateTypeElement TypeElement(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            int _index = 0;
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                _cursor.c.Save();
                var definition = ColumnDefinition(_cursor.c.CreateFragment(), true);
                if (FailOps.MλIsFail(definition))
                {
                    _cursor.c.Rollback();
                }
                else
                {
                    _cursor.c.Sync();
                    _cursor.c.Commit();
                    _cursor.c.SyncParent();
                    return CreateTypeElement(definition);
                }
            }
            _cursor.c.Reset(_index);
            return null;
        }
        /// <summary>
        /// Parses one or more type options in a row. Each TypeOption is tried from its own saved
        /// position, and the first failure is rolled back and ends the loop, so tokens after the
        /// last good option stay unconsumed. If no option matched, the cursor is reset and null is
        /// returned, so an empty list is never produced. Example: NOT FINAL INSTANTIABLE gives two
        /// options, NOT FINAL and then INSTANTIABLE.
        /// </summary>
        protected virtual SqlCreateTypeOptionList TypeOptionList(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            var matched = false;
            int _index = 0;
            // options starts null and is filled through AddBinding; count is reread from it after
            // each added option and is what SetLength receives.
            IList<SqlCreateTypeBaseOption> options = null;
            int count = 0;
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                count = options == null ? 0 : options.Count;
                while (true)
                {
                    _cursor.c.Save();
                    var option = TypeOption(_cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(option))
                    {
                        _cursor.c.Rollback();
                        break;
                    }
                    _cursor.c.Sync();
                    _cursor.c.Commit();
                    MatcherOps.AddBinding(ref options, option);
                    matched = true;
                    count = options == null ? 0 : options.Count;
                }
                if (matched)
                {
                    MatcherOps.SetLength(options, count);
                    _cursor.c.SyncParent();
                    return CreateTypeOptionList(options);
                }
            }
            _cursor.c.Reset(_index);
            return null;
        }
        /// <summary>
        /// Parses an optional NOT followed by FINAL or INSTANTIABLE and builds
        /// CreateTypeOption(notToken, keyword). It makes up to two passes. The first keeps a
        /// leading NOT and reads the keyword from the token after it; the second returns to the
        /// start and reads the keyword from the first token, with no NOT. Example: for FINAL the
        /// NOT test fails, so the first pass is skipped and the second matches FINAL with notToken
        /// null. For NOT X both passes fail and the result is null.
        /// </summary>
        protected virtual SqlCreateTypeBaseOption TypeOption(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            // withoutNot marks the pass that ignores NOT; it is set at once when there is no first
            // token, so the loop ends after a single attempt.
            var withoutNot = false;
            // skipKeyword makes the first pass skip its keyword tests when the first token is not
            // NOT, since there is no NOT to keep.
            var skipKeyword = false;
            var onlyInstantiable = false;
            int _index = 0;
            Token notToken = null;
            Token keyword = null;
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                _cursor.c.Save();
                if (!_cursor.c.MoveNext())
                {
                    withoutNot = true;
                }
                else if (_cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)))
                {
                    MλMatched(_cursor.c.Value);
                    notToken = _cursor.c.Value;
                }
                else
                {
                    MλFailed(_cursor.c.Value);
                    skipKeyword = true;
                }
            }
            else
            {
                _cursor.c.Restore();
                onlyInstantiable = true;
            }
            while (true)
            {
                // The keyword is read from the next token: the one after NOT in the first pass, or
                // the first token after Restore in the second.
                if (!skipKeyword && (onlyInstantiable || _cursor.c.MoveNext()))
                {
                    var matched = false;
                    if (!onlyInstantiable)
                    {
                        _cursor.c.Save();
                        matched = _cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._FINAL, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(_cursor.c.Value);
                        }
                        else
                        {
                            MλFailed(_cursor.c.Value);
                        }
                    }
                    // On a FINAL miss, the same current token is tested for INSTANTIABLE without
                    // moving the cursor.
                    if (!matched)
                    {
                        matched = _cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._INSTANTIABLE, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(_cursor.c.Value);
                        }
                        else
                        {
                            MλFailed(_cursor.c.Value);
                        }
                    }
                    // A matched keyword ends the rule at once; in the second pass notToken is
                    // null, so the node carries no NOT.
                    if (matched)
                    {
                        keyword = _cursor.c.Value;
                        _cursor.c.SyncParent();
                        return CreateTypeOption(notToken, keyword);
                    }
                    // Undoes this pass's keyword Save before the next pass or the exit.
                    _cursor.c.Rollback();
                }
                // Both flags are cleared so the second pass always runs the FINAL and INSTANTIABLE
                // tests.
                skipKeyword = false;
                onlyInstantiable = false;
                if (withoutNot)
                {
                    break;
                }
                // Returns to the position saved before the NOT test, so the second pass reads its
                // keyword from the first token and drops any NOT found earlier.
                _cursor.c.Restore();
                withoutNot = true;
                notToken = null;
            }
            // Both passes failed: the Save taken before the NOT test is rolled back and the cursor
            // is reset, giving null.
            _cursor.c.Rollback();
            _cursor.c.Reset(_index);
            return null;
        }
        /// <summary>
        /// Parses the body of CREATE SCHEMA: the SCHEMA keyword, an optional IF NOT EXISTS, a
        /// schema name clause and zero or more schema options. The node is built through the
        /// CreateSchema overload, with ct passed through unchanged. IF NOT EXISTS is handled by two
        /// passes from the same position, first with it and then without it. Once SCHEMA has
        /// matched, a failed parse is handed to TryRecover with CreateSchemaRecovery.
        /// </summary>
        protected virtual SqlCreateSchema CreateSchema(Token ct, in Fragment<Token> s)
        {
            // recoverable becomes true only after SCHEMA matches, so input that does not start
            // with SCHEMA is never sent to recovery.
            var recoverable = false;
            var _cursor = default(CursorForFragment<Token>);
            var withoutIfNotExists = false;
            int _index = 0;
            Token schemaToken = null;
            SqlIfNotExists ifNotExists = null;
            SqlSchemaNameClause schemaName = null;
            Token next = null;
            IList<ISqlDdlOption> options = null;
            int count = 0;
            var found = false;
            var schemaMatched = false;
            var allocated = s.MλAlloc(ref _cursor);
            if (allocated)
            {
                _index = _cursor.c.RootIndex;
                if (_cursor.c.MoveNext())
                {
                    if (_cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._SCHEMA, this, default(RObjectType)))
                    {
                        MλMatched(_cursor.c.Value);
                        schemaToken = _cursor.c.Value;
                        schemaMatched = true;
                    }
                    else
                    {
                        MλFailed(_cursor.c.Value);
                    }
                }
            }
            if (!allocated || schemaMatched)
            {
                var tryName = false;
                if (schemaMatched)
                {
                    recoverable = true;
                    // Two Saves are taken. One is resolved by the IfNotExists attempt's Rollback
                    // or Commit. The other stays as the point Restore returns to for the pass
                    // without IF NOT EXISTS.
                    _cursor.c.Save();
                    _cursor.c.Save();
                    var ifNotExistsResult = IfNotExists(_cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(ifNotExistsResult))
                    {
                        _cursor.c.Rollback();
                    }
                    else
                    {
                        _cursor.c.Sync();
                        _cursor.c.Commit();
                        ifNotExists = ifNotExistsResult;
                        // This pass tries the name only when IF NOT EXISTS was parsed; otherwise
                        // the loop goes straight to the pass without it.
                        tryName = true;
                    }
                }
                while (true)
                {
                    if (tryName)
                    {
                        _cursor.c.Save();
                        var nameResult = SchemaNameClause(_cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(nameResult))
                        {
                            _cursor.c.Rollback();
                        }
                        else
                        {
                            _cursor.c.Sync();
                            _cursor.c.Commit();
                            schemaName = nameResult;
                            // After the name, the token at relative offset 0 is checked. If it is
                            // IF, the name is not accepted and this pass fails, so a name followed
                            // by IF never completes the header. found is set only when such a
                            // token exists and is not IF.
                            if (MatcherOps.GetRelativeItem<Token>(ref _cursor.c, 0, ref next))
                            {
                                if (next is not null && next.MλMatch<RObjectType>(Tokens._IF_, this, default(RObjectType)))
                                {
                                    MλMatched(next);
                                }
                                else
                                {
                                    MλFailed(next);
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                    // The pass without IF NOT EXISTS is the last one; its failure rolls back the
                    // kept Save and leaves found false.
                    if (withoutIfNotExists)
                    {
                        _cursor.c.Rollback();
                        break;
                    }
                    withoutIfNotExists = true;
                    // Goes back to the position just after SCHEMA and drops any parsed IF NOT
                    // EXISTS before trying the name again.
                    _cursor.c.Restore();
                    ifNotExists = null;
                    tryName = true;
                }
            }
            // Options are collected until CreateSchemaOption fails or yields null; the rule still
            // succeeds when there are none.
            if (found)
            {
                count = options == null ? 0 : options.Count;
                while (true)
                {
                    _cursor.c.Save();
                    var option = CreateSchemaOption(_cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(option))
                    {
                        _cursor.c.Rollback();
                        break;
                    }
                    _cursor.c.Sync();
                    _cursor.c.Commit();
                    ISqlDdlOption ddlOption = option;
                    // A null option also ends the loop, even after its Sync and Commit.
                    if (ddlOption is null)
                    {
                        break;
                    }
                    MatcherOps.AddBinding(ref options, ddlOption);
                    count = options == null ? 0 : options.Count;
                }
                MatcherOps.SetLength(options, count);
                _cursor.c.SyncParent();
                return CreateSchema(ct, schemaToken, ifNotExists, schemaName, options);
            }
            _cursor.c.Reset(_index);
            // Recovery starts again from the original fragment after the Reset; a recovery failure
            // gives null.
            if (recoverable)
            {
                var recovered = TryRecover<SqlCreateSchema>(in s, CreateSchemaRecovery, SqlCreateSchema.Factory);
                if (!FailOps.MλIsFail(recovered))
                {
                    return recovered;
                }
            }
            return null;
        }
        /// <summary>
        /// Parses one schema option as an ordered choice: SchemaCharacterSetOrPath first, then a
        /// whole Statement parsed with false as its second argument. The statement is accepted only
        /// when its node implements ISqlCreateSchemaOption. Any other statement leads to the Reset
        /// below and to null, so its tokens are not consumed.
        /// </summary>
        protected virtual ISqlCreateSchemaOption CreateSchemaOption(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            int _index = 0;
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                _cursor.c.Save();
                var characterSetOrPath = SchemaCharacterSetOrPath(_cursor.c.CreateFragment());
                if (FailOps.MλIsFail(characterSetOrPath))
                {
                    _cursor.c.Rollback();
                }
                else
                {
                    _cursor.c.Sync();
                    _cursor.c.Commit();
                    _cursor.c.SyncParent();
                    return characterSetOrPath;
                }
            }
            _cursor.c.Reset(_index);
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                _cursor.c.Save();
                var statement = Statement(_cursor.c.CreateFragment(), false);
                if (FailOps.MλIsFail(statement))
                {
                    _cursor.c.Rollback();
                }
                else
                {
                    _cursor.c.Sync();
                    _cursor.c.Commit();
                    if (statement is ISqlCreateSchemaOption option)
                    {
                        _cursor.c.SyncParent();
                        return option;
                    }
                }
            }
            _cursor.c.Reset(_index);
            return null;
        }
        /// <summary>
        /// Parses the body of CREATE DATABASE: the DATABASE keyword, an optional IF NOT EXISTS, a
        /// name and zero or more DdlOption results, with the same two-pass scheme as CreateSchema.
        /// Unlike CreateSchema, the name is accepted without checking the token after it. There is
        /// also no recovery path, so any failure gives null.
        /// </summary>
        protected virtual SqlCreateDatabase CreateDatabase(Token ct, in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            var withoutIfNotExists = false;
            int _index = 0;
            Token databaseToken = null;
            SqlIfNotExists ifNotExists = null;
            SqlName name = null;
            IList<ISqlDdlOption> options = null;
            int count = 0;
            var databaseMatched = false;
            var allocated = s.MλAlloc(ref _cursor);
            if (allocated)
            {
                _index = _cursor.c.RootIndex;
                if (_cursor.c.MoveNext())
                {
                    if (_cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._DATABASE, this, default(RObjectType)))
                    {
                        MλMatched(_cursor.c.Value);
                        databaseToken = _cursor.c.Value;
                        databaseMatched = true;
                    }
                    else
                    {
                        MλFailed(_cursor.c.Value);
                    }
                }
            }
            if (!allocated || databaseMatched)
            {
                var tryName = false;
                if (databaseMatched)
                {
                    _cursor.c.Save();
                    _cursor.c.Save();
                    var ifNotExistsResult = IfNotExists(_cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(ifNotExistsResult))
                    {
                        _cursor.c.Rollback();
                    }
                    else
                    {
                        _cursor.c.Sync();
                        _cursor.c.Commit();
                        ifNotExists = ifNotExistsResult;
                        tryName = true;
                    }
                }
                while (true)
                {
                    if (tryName)
                    {
                        _cursor.c.Save();
                        var nameResult = Name(_cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(nameResult))
                        {
                            _cursor.c.Rollback();
                        }
                        else
                        {
                            _cursor.c.Sync();
                            _cursor.c.Commit();
                            name = nameResult;
                            // Options follow the name directly; the first DdlOption failure is
                            // rolled back and ends the list, which may stay empty.
                            count = options == null ? 0 : options.Count;
                            while (true)
                            {
                                _cursor.c.Save();
                                var option = DdlOption(_cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(option))
                                {
                                    _cursor.c.Rollback();
                                    break;
                                }
                                _cursor.c.Sync();
                                _cursor.c.Commit();
                                MatcherOps.AddBinding(ref options, option);
                                count = options == null ? 0 : options.Count;
                            }
                            MatcherOps.SetLength(options, count);
                            _cursor.c.SyncParent();
                            return CreateDatabase(ct, databaseToken, ifNotExists, name, options);
                        }
                    }
                    // A failure in the pass without IF NOT EXISTS ends the rule.
                    if (withoutIfNotExists)
                    {
                        _cursor.c.Rollback();
                        break;
                    }
                    withoutIfNotExists = true;
                    _cursor.c.Restore();
                    ifNotExists = null;
                    tryName = true;
                }
            }
            _cursor.c.Reset(_index);
            return null;
        }
        /// <summary>
        /// Parses COMMENT followed by a comment value. A missing COMMENT keyword and a failed
        /// CommentValue both reset the cursor and give null. The node keeps both the COMMENT token
        /// and the value.
        /// </summary>
        protected virtual SqlCommentClause Comment(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            int _index = 0;
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                if (_cursor.c.MoveNext())
                {
                    if (!(_cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMENT, this, default(RObjectType))))
                    {
                        MλFailed(_cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(_cursor.c.Value);
                        var commentToken = _cursor.c.Value;
                        _cursor.c.Save();
                        var value = CommentValue(_cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(value))
                        {
                            _cursor.c.Rollback();
                        }
                        else
                        {
                            _cursor.c.Sync();
                            _cursor.c.Commit();
                            _cursor.c.SyncParent();
                            return CreateCommentClause(commentToken, value);
                        }
                    }
                }
            }
            _cursor.c.Reset(_index);
            return null;
        }
        /// <summary>
        /// Parses a comment value as an ordered choice. The first alternative is a literal
        /// expression, accepted only when LiteralExpression yields a SqlLiteralExpr. The second is
        /// a single token that is a quoted identifier or a quoted multi-line identifier, wrapped by
        /// CreateCommentValue.
        /// </summary>
        protected virtual SqlLiteralExpr CommentValue(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            int _index = 0;
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                _cursor.c.Save();
                var expression = LiteralExpression(_cursor.c.CreateFragment());
                if (FailOps.MλIsFail(expression))
                {
                    _cursor.c.Rollback();
                }
                else
                {
                    _cursor.c.Sync();
                    _cursor.c.Commit();
                    // A LiteralExpression result of another type falls through to the token
                    // alternative after the Reset below.
                    if (expression is SqlLiteralExpr literal)
                    {
                        _cursor.c.SyncParent();
                        return literal;
                    }
                }
            }
            _cursor.c.Reset(_index);
            Token quoted = null;
            var matched = false;
            if (s.MλAlloc(ref _cursor))
            {
                _index = _cursor.c.RootIndex;
                // With no token to read, neither quoted form can match, so the rule ends here.
                if (!_cursor.c.MoveNext())
                {
                    _cursor.c.Reset(_index);
                    return null;
                }
                _cursor.c.Save();
                matched = _cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(_cursor.c.Value);
                }
                else
                {
                    MλFailed(_cursor.c.Value);
                }
            }
            else
            {
                _cursor.c.Restore();
            }
            if (!matched)
            {
                // When the token is not a quoted identifier, the same token is tested as a quoted
                // multi-line identifier.
                matched = _cursor.c.Value is not null && _cursor.c.Value.MλMatch<RObjectType>(Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(_cursor.c.Value);
                }
                else
                {
                    MλFailed(_cursor.c.Value);
                }
            }
            if (matched)
            {
                quoted = _cursor.c.Value;
                _cursor.c.SyncParent();
                return CreateCommentValue(quoted);
            }
            // Undoes the Save taken before the token tests, then resets to the rule's start.
            _cursor.c.Rollback();
            _cursor.c.Reset(_index);
            return null;
        }
        /// <summary>
        /// Wraps a quoted token as a literal expression, so both alternatives of CommentValue
        /// return the same node type.
        /// </summary>
        protected virtual SqlLiteralExpr CreateCommentValue(Token tk)
        {
            return new SqlLiteralExpr(CreateLiteral(tk));
        }
        /// <summary>
        /// Returns null in this class; since the method is virtual, a derived parser can supply the
        /// options that CreateDatabase collects.
        /// </summary>
        protected virtual ISqlDdlOption DdlOption(in Fragment<Token> s)
        {
            return null;
        }
        /// <summary>
        /// Returns null in this class; being virtual, it can be overridden to parse ALTER VIEW
        /// options.
        /// </summary>
        protected virtual ISqlAlterViewOption AlterViewOptions(in Fragment<Token> s)
        {
            return null;
        }
    }
}
