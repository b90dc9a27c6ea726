/*
 * Adds and overrides SQL grammar rules for RENAME TO, ALTER TABLE, REORGANIZE, two kinds of cursor
 * declaration, named `:=` arguments, SMALLDATETIME and DATE types, update targets and correlation
 * aliases. Each rule allocates a cursor over its input fragment and matches keywords one token at
 * a time. It hands sub-fragments made from the cursor to other rules such as Name, Expression or
 * DataTypeSize. Each sub-rule attempt is bracketed by Save, then either Sync and Commit when it
 * succeeds or Rollback when it fails, and a rule calls SyncParent before returning its result. On
 * a mismatch a rule calls Reset to its root index, then either returns null or hands the untouched
 * fragment to the base parser's version of the rule. Optional parts are tracked with bits in a
 * local `__Rule` word, along with saved copies of the values an attempt may overwrite, so a failed
 * attempt can be undone.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using static Zenletia.Matchine.Runtime.MatcherOps;

using Miberia.Vt.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Vt.Sql.Parser
{
    public partial class VtParser : SqlParser
    {
        /// <summary>
        /// Tries the form RENAME TO followed by a comma-separated name list ahead of the base
        /// grammar; any mismatch resets the cursor and lets the base AlterRename parse the same
        /// fragment instead.
        /// </summary>
        protected override SqlAlterRename AlterRename(in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Root = 0;
            Token renameToken = null, toToken = null;
            IList<SqlName> obj_namesList = null;
            IList<Token> obj_separatorsList = null;
            // When allocation fails, control drops straight to the reset and base fallback at the
            // end of the method.
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                if (__Cursor.c.MoveNext())
                {
                    var current = __Cursor.c.Value;
                    // A missing token (null) and a token other than RENAME are both reported
                    // through MλFailed, and no node is built.
                    if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._RENAME, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        renameToken = current;
                        // TO must immediately follow RENAME; running out of tokens here also ends
                        // in the base fallback.
                        if (__Cursor.c.MoveNext())
                        {
                            current = __Cursor.c.Value;
                            if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType)))
                            {
                                this.MλFailed(current);
                            }
                            else
                            {
                                this.MλMatched(current);
                                toToken = current;
                                // Save marks the position after TO, so a failed list attempt can
                                // be undone by the Rollback below.
                                __Cursor.c.Save();
                                var fragment = __Cursor.c.CreateFragment();
                                // Seq fills obj_namesList with the parsed names and
                                // obj_separatorsList with the comma tokens between them, both by
                                // ref; only a non-failed result lets the rename node be built.
                                if (!NullableOps.MλIsFail<bool>(Seq<SqlName, VtParser>(this, ref fragment, new SequenceElementParser<SqlName, VtParser>((p, s2) => p.Name(ref s2)), AnsiTokens._COMMA, ref obj_namesList, ref obj_separatorsList, false, 1, int.MaxValue)))
                                {
                                    __Cursor.c.Sync();
                                    __Cursor.c.Commit();
                                    __Cursor.c.SyncParent();
                                    return CreateAlterRename(renameToken, default(Token), default(SqlName), toToken, obj_namesList, obj_separatorsList);
                                }
                                // The failed list attempt is rolled back before the reset, so
                                // nothing consumed after TO stays committed.
                                __Cursor.c.Rollback();
                            }
                        }
                    }
                }
            }
            // Every mismatch path ends here; the reset returns the cursor to its root index before
            // the base rule gets the original fragment s.
            __Cursor.c.Reset(__Root);
            return base.AlterRename(in s);
        }

        /// <summary>
        /// Parses TABLE, a comma-separated list of table names, then a run of alter actions;
        /// `alter` arrives as a parameter rather than being matched here and is only passed through
        /// to the node. Unlike AlterRename, a mismatch returns null instead of deferring to the
        /// base rule.
        /// </summary>
        protected override SqlAlterTableStatement AlterTableStatement(Token alter, in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            // Bit 1 of `__Rule` records whether at least one action has been parsed; the statement
            // is only built when it is set.
            var __Rule = 0U;
            var __Root = 0;
            Token table = null;
            IList<SqlName> obj_tableNames = null;
            IList<Token> obj_tableSeparators = null;
            SqlAlterTableAction obj_actionValue = null;
            IList<SqlAlterTableAction> obj_actionList = null;
            // Holds the action list's length after the last committed action, and is the length
            // the list is trimmed to before the node is built.
            int obj_actionCount = 0;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                if (__Cursor.c.MoveNext())
                {
                    var current = __Cursor.c.Value;
                    if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        table = current;
                        __Cursor.c.Save();
                        var fragment = __Cursor.c.CreateFragment();
                        // The table-name list must parse; if it fails, the attempt is rolled back
                        // and the method falls through to reset and return null.
                        if (NullableOps.MλIsFail<bool>(Seq<SqlName, VtParser>(this, ref fragment, new SequenceElementParser<SqlName, VtParser>((p, s2) => p.Name(ref s2)), AnsiTokens._COMMA, ref obj_tableNames, ref obj_tableSeparators, false, 1, int.MaxValue)))
                        {
                            __Cursor.c.Rollback();
                        }
                        else
                        {
                            __Cursor.c.Sync();
                            __Cursor.c.Commit();
                            // The bit is cleared before the loop, so only an action parsed in this
                            // call can set it.
                            __Rule &= ~1U;
                            obj_actionCount = obj_actionList == null ? 0 : obj_actionList.Count;
                            // Actions are parsed greedily: each pass tries one more
                            // AlterTableAction from the current position and stops at the first
                            // failure. For example, two actions followed by a non-action token
                            // give three passes, a list of two, and bit 1 set.
                            while (true)
                            {
                                __Cursor.c.Save();
                                fragment = __Cursor.c.CreateFragment();
                                obj_actionValue = this.AlterTableAction(ref fragment);
                                if (ObjectOps.MλIsFail(obj_actionValue))
                                {
                                    // Rollback undoes whatever the failed action attempt consumed,
                                    // so the cursor stays just after the last good action.
                                    __Cursor.c.Rollback();
                                    break;
                                }
                                __Cursor.c.Sync();
                                __Cursor.c.Commit();
                                // AddBinding gets the list by ref, so it can replace a null list
                                // when the first action arrives.
                                AddBinding(ref obj_actionList, obj_actionValue);
                                __Rule |= 1U;
                                obj_actionCount = obj_actionList == null ? 0 : obj_actionList.Count;
                            }
                            // With names but no action the statement is rejected, and the method
                            // resets and returns null.
                            if ((__Rule & 1U) != 0U)
                            {
                                // SetLength trims the list to the count recorded after the last
                                // successful action.
                                SetLength(obj_actionList, obj_actionCount);
                                __Cursor.c.SyncParent();
                                return CreateAlterTableStatement(alter, table, obj_tableNames, obj_tableSeparators, obj_actionList);
                            }
                        }
                    }
                }
            }
            __Cursor.c.Reset(__Root);
            return null;
        }

        /// <summary>
        /// Matches the single REORGANIZE keyword from this parser's own token set rather than the
        /// ANSI set; it returns null when the fragment is empty or starts with any other token.
        /// </summary>
        protected virtual VtReorganize Reorganize(in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Root = 0;
            Token reorganizeToken = null;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                if (__Cursor.c.MoveNext())
                {
                    var current = __Cursor.c.Value;
                    if (current is null || !current.MλMatch<RObjectType>(Tokens._REORGANIZE, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        reorganizeToken = current;
                        __Cursor.c.SyncParent();
                        return CreateReorganize(reorganizeToken);
                    }
                }
            }
            __Cursor.c.Reset(__Root);
            return null;
        }

        /// <summary>
        /// Parses DECLARE, a cursor name and cursor properties, an optional parameter list, FOR
        /// with a query or name, and an optional updatability clause. The name, properties and FOR
        /// tail are required; when the tail fails after a parameter list, the whole tail is retried
        /// once with the parameter list dropped.
        /// </summary>
        protected override ISqlTopLevelStatement CursorDeclare(in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Rule = 0U;
            var __Root = 0;
            Token declare = null, forToken = null;
            SqlName cursorName = null;
            SqlCursorProperties obj_properties = null;
            SqlParameterList obj_paramList = null;
            SqlCursorSetQueryOrName setName = null;
            SqlUpdatabilityClause updateability = null;
            // These copies hold the values to restore when an optional part is abandoned; both
            // start as null.
            var savedUpdateability = updateability;
            var savedParamList = obj_paramList;
            if (!s.MλAlloc(ref __Cursor))
            {
                __Cursor.c.Restore();
                __Cursor.c.SyncParent();
                return CreateCursorDeclare(declare, cursorName, obj_properties, obj_paramList, forToken, setName, updateability);
            }
            __Root = __Cursor.c.RootIndex;
            // An empty fragment cannot start with DECLARE, so the rule resets and returns null.
            if (!__Cursor.c.MoveNext())
            {
                __Cursor.c.Reset(__Root);
                return null;
            }
            var current = __Cursor.c.Value;
            if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._DECLARE, this, default(RObjectType)))
            {
                this.MλFailed(current);
                __Cursor.c.Reset(__Root);
                return null;
            }
            this.MλMatched(current);
            declare = current;
            __Cursor.c.Save();
            var fragment = __Cursor.c.CreateFragment();
            // The cursor name is required; a failed Name attempt is rolled back and the whole rule
            // returns null.
            var cursorNameValue = this.Name(ref fragment);
            if (ObjectOps.MλIsFail(cursorNameValue))
            {
                __Cursor.c.Rollback();
                __Cursor.c.Reset(__Root);
                return null;
            }
            __Cursor.c.Sync();
            __Cursor.c.Commit();
            cursorName = cursorNameValue;
            __Cursor.c.Save();
            fragment = __Cursor.c.CreateFragment();
            // Cursor properties are also required and are handled the same way as the name.
            var propertiesValue = this.CursorProperties(ref fragment);
            if (ObjectOps.MλIsFail(propertiesValue))
            {
                __Cursor.c.Rollback();
                __Cursor.c.Reset(__Root);
                return null;
            }
            __Cursor.c.Sync();
            __Cursor.c.Commit();
            obj_properties = propertiesValue;
            // This outer Save marks the position before the optional parameter list, which is
            // where the retry without the list restarts. Clearing bit 2 marks that the retry has
            // not yet happened.
            __Cursor.c.Save();
            __Rule &= ~2U;
            savedParamList = obj_paramList;
            // A second, inner Save brackets the parameter-list attempt itself, so its Rollback
            // leaves the outer mark in place.
            __Cursor.c.Save();
            fragment = __Cursor.c.CreateFragment();
            var paramListValue = this.ParameterList(ref fragment);
            // When the parameter list fails, tryTail is false, so the first loop pass skips the
            // FOR tail and goes straight to the retry without a list.
            var tryTail = true;
            if (ObjectOps.MλIsFail(paramListValue))
            {
                __Cursor.c.Rollback();
                tryTail = false;
            }
            else
            {
                __Cursor.c.Sync();
                __Cursor.c.Commit();
                obj_paramList = paramListValue;
            }
            // At most two passes. Pass one tries the FOR tail after a parsed parameter list. Pass
            // two restores to before the list, clears obj_paramList and tries the tail again. For
            // example, with a failed list, pass one does nothing and pass two matches FOR directly
            // after the properties. A second tail failure rolls back and returns null.
            while (true)
            {
                if (tryTail && __Cursor.c.MoveNext())
                {
                    current = __Cursor.c.Value;
                    // A token other than FOR does not end the loop at once: control reaches the
                    // bit 2 check, which decides between retrying and giving up.
                    if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._FOR, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        forToken = current;
                        __Cursor.c.Save();
                        fragment = __Cursor.c.CreateFragment();
                        // The query or name after FOR is required; if it fails, that pass of the
                        // tail fails.
                        var setNameValue = this.CursorSetQueryOrName(ref fragment);
                        if (ObjectOps.MλIsFail(setNameValue))
                        {
                            __Cursor.c.Rollback();
                        }
                        else
                        {
                            __Cursor.c.Sync();
                            __Cursor.c.Commit();
                            setName = setNameValue;
                            __Cursor.c.Save();
                            // Bit 1 marks a missing updatability clause; the clause is optional,
                            // so its failure still returns a declaration.
                            __Rule &= ~1U;
                            savedUpdateability = updateability;
                            __Cursor.c.Save();
                            fragment = __Cursor.c.CreateFragment();
                            // When the clause fails, the inner attempt is rolled back, the state
                            // saved before it is restored, and updateability goes back to its
                            // saved value, null here.
                            var updateabilityValue = this.UpdatabilityClause(ref fragment);
                            if (ObjectOps.MλIsFail(updateabilityValue))
                            {
                                __Cursor.c.Rollback();
                                __Rule |= 1U;
                                __Cursor.c.Restore();
                                updateability = savedUpdateability;
                            }
                            else
                            {
                                __Cursor.c.Sync();
                                __Cursor.c.Commit();
                                updateability = updateabilityValue;
                            }
                            __Cursor.c.SyncParent();
                            return CreateCursorDeclare(declare, cursorName, obj_properties, obj_paramList, forToken, setName, updateability);
                        }
                    }
                }
                // Bit 2 set means the retry without a parameter list has already run, so this
                // failure is final.
                if ((__Rule & 2U) != 0U)
                {
                    __Cursor.c.Rollback();
                    break;
                }
                __Rule |= 2U;
                // Restore returns to the state saved before the parameter list, and obj_paramList
                // goes back to its saved null, so pass two parses as if no list were present.
                __Cursor.c.Restore();
                obj_paramList = savedParamList;
                tryTail = true;
            }
            __Cursor.c.Reset(__Root);
            return null;
        }

        /// <summary>
        /// Tries a named argument of the form name `:=` expression ahead of the base grammar. A
        /// missing name, a missing `:=` token or a failed expression resets the cursor and defers
        /// to base.ArgSelect on the same fragment.
        /// </summary>
        protected override SqlArgumentBase ArgSelect(in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Root = 0;
            SqlName obj_argNameValue = null, obj_argName = null;
            Token obj_assignToken = null;
            SqlExpr obj_argExpValue = null, obj_argExp = null;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                __Cursor.c.Save();
                var fragment = __Cursor.c.CreateFragment();
                obj_argNameValue = this.Name(ref fragment);
                if (ObjectOps.MλIsFail(obj_argNameValue))
                {
                    __Cursor.c.Rollback();
                }
                else
                {
                    __Cursor.c.Sync();
                    __Cursor.c.Commit();
                    obj_argName = obj_argNameValue;
                    if (__Cursor.c.MoveNext())
                    {
                        var current = __Cursor.c.Value;
                        // Only the `:=` token from the ANSI token set separates the argument name
                        // from its value here.
                        if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._COLONASSIGN, this, default(RObjectType)))
                        {
                            this.MλFailed(current);
                        }
                        else
                        {
                            this.MλMatched(current);
                            obj_assignToken = current;
                            __Cursor.c.Save();
                            fragment = __Cursor.c.CreateFragment();
                            // The expression after `:=` is required; if it fails, the method falls
                            // back to the base rule rather than returning a partial argument.
                            obj_argExpValue = this.Expression(ref fragment);
                            if (ObjectOps.MλIsFail(obj_argExpValue))
                            {
                                __Cursor.c.Rollback();
                            }
                            else
                            {
                                __Cursor.c.Sync();
                                __Cursor.c.Commit();
                                obj_argExp = obj_argExpValue;
                                __Cursor.c.SyncParent();
                                return CreateArgument(obj_argName, obj_assignToken, obj_argExp);
                            }
                        }
                    }
                }
            }
            __Cursor.c.Reset(__Root);
            return base.ArgSelect(in s);
        }

        /// <summary>
        /// Tries two alternatives in order, each from a fresh allocation on s: SMALLDATETIME with
        /// an optional size, then DATE with a required size. If neither matches, the base DateTime
        /// rule gets the same fragment.
        /// </summary>
        protected override SqlDateTime DateTime(in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Rule = 0U;
            var __Root = 0;
            Token tok = null;
            SqlDataTypeSize obj_dataSizeValue = null, obj_dataSize = null;
            var savedDataSize = obj_dataSize;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                if (__Cursor.c.MoveNext())
                {
                    var current = __Cursor.c.Value;
                    if (current is null || !current.MλMatch<RObjectType>(Tokens._SMALLDATETIME, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        tok = current;
                        __Cursor.c.Save();
                        // Bit 1 marks the size as absent; clearing it first means a parsed size
                        // leaves it clear.
                        __Rule &= ~1U;
                        savedDataSize = obj_dataSize;
                        __Cursor.c.Save();
                        var fragment = __Cursor.c.CreateFragment();
                        // The size is optional: on failure the inner attempt is rolled back, the
                        // outer saved state is restored, and obj_dataSize keeps its saved null.
                        // SMALLDATETIME alone therefore still yields a type node.
                        obj_dataSizeValue = this.DataTypeSize(ref fragment);
                        if (ObjectOps.MλIsFail(obj_dataSizeValue))
                        {
                            __Cursor.c.Rollback();
                            __Rule |= 1U;
                            __Cursor.c.Restore();
                            obj_dataSize = savedDataSize;
                        }
                        else
                        {
                            __Cursor.c.Sync();
                            __Cursor.c.Commit();
                            obj_dataSize = obj_dataSizeValue;
                        }
                        __Cursor.c.SyncParent();
                        return CreateSmallDateTimeType(tok, obj_dataSize);
                    }
                }
                // Only a token other than SMALLDATETIME, or no token at all, reaches this reset,
                // which rewinds the cursor before the DATE alternative.
                __Cursor.c.Reset(__Root);
            }
            else
            {
                __Cursor.c.Restore();
                __Cursor.c.SyncParent();
                return CreateSmallDateTimeType(tok, obj_dataSize);
            }

            // The DATE alternative keeps its own locals, so nothing from the SMALLDATETIME attempt
            // is carried over.
            Token dateToken = null;
            SqlDataTypeSize dateSizeValue = null, dateSize = null;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                if (__Cursor.c.MoveNext())
                {
                    var current = __Cursor.c.Value;
                    if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._DATE, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        dateToken = current;
                        __Cursor.c.Save();
                        var fragment = __Cursor.c.CreateFragment();
                        // Unlike SMALLDATETIME, DATE is only accepted here when DataTypeSize
                        // succeeds; plain DATE falls through to the base rule.
                        dateSizeValue = this.DataTypeSize(ref fragment);
                        if (ObjectOps.MλIsFail(dateSizeValue))
                        {
                            __Cursor.c.Rollback();
                        }
                        else
                        {
                            __Cursor.c.Sync();
                            __Cursor.c.Commit();
                            dateSize = dateSizeValue;
                            __Cursor.c.SyncParent();
                            return CreateDate(dateToken, dateSize);
                        }
                    }
                }
            }
            // Reached after both alternatives fail; the base rule gets the original fragment s.
            __Cursor.c.Reset(__Root);
            return base.DateTime(in s);
        }

        /// <summary>
        /// Parses DECLARE, a name and a data type, with no FOR clause, and builds a declaration
        /// through the three-argument CreateCursorDeclare. It returns null after a reset when any
        /// of the three parts is missing.
        /// </summary>
        protected virtual ISqlTopLevelStatement CursorUndoundDeclare(in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Root = 0;
            Token declare = null;
            SqlName cursorNameValue = null, cursorName = null;
            SqlDataType typeValue = null, type = null;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                if (__Cursor.c.MoveNext())
                {
                    var current = __Cursor.c.Value;
                    if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._DECLARE, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        declare = current;
                        __Cursor.c.Save();
                        var fragment = __Cursor.c.CreateFragment();
                        cursorNameValue = this.Name(ref fragment);
                        if (ObjectOps.MλIsFail(cursorNameValue))
                        {
                            __Cursor.c.Rollback();
                        }
                        else
                        {
                            __Cursor.c.Sync();
                            __Cursor.c.Commit();
                            cursorName = cursorNameValue;
                            __Cursor.c.Save();
                            fragment = __Cursor.c.CreateFragment();
                            // The type is parsed by the Type rule from the position right after
                            // the name; a failure rolls back and the method returns null.
                            typeValue = this.Type(ref fragment);
                            if (ObjectOps.MλIsFail(typeValue))
                            {
                                __Cursor.c.Rollback();
                            }
                            else
                            {
                                __Cursor.c.Sync();
                                __Cursor.c.Commit();
                                type = typeValue;
                                __Cursor.c.SyncParent();
                                return CreateCursorDeclare(declare, cursorName, type);
                            }
                        }
                    }
                }
            }
            __Cursor.c.Reset(__Root);
            return null;
        }

        /// <summary>
        /// Parses a required name followed by an optional correlation alias. A failed name resets
        /// the cursor and returns null; a failed alias still returns a target, with a null alias.
        /// </summary>
        protected override ISqlUpdateTarget UpdateTargetName(in Fragment<Token> s)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Rule = 0U;
            var __Root = 0;
            SqlName obj_nameValue = null, obj_name = null;
            SqlAsCorrelationName obj_aliasValue = null, obj_alias = null;
            var savedAlias = obj_alias;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                __Cursor.c.Save();
                var fragment = __Cursor.c.CreateFragment();
                obj_nameValue = this.Name(ref fragment);
                if (ObjectOps.MλIsFail(obj_nameValue))
                {
                    __Cursor.c.Rollback();
                    __Cursor.c.Reset(__Root);
                    return null;
                }
                __Cursor.c.Sync();
                __Cursor.c.Commit();
                obj_name = obj_nameValue;
                __Cursor.c.Save();
                __Rule &= ~1U;
                savedAlias = obj_alias;
                __Cursor.c.Save();
                fragment = __Cursor.c.CreateFragment();
                // NamesValidationUpdate is passed as the forbidden set that AsCorrelationName
                // forwards to Name, so the alias is checked against that set.
                obj_aliasValue = this.AsCorrelationName(in fragment, NamesValidationUpdate);
                if (ObjectOps.MλIsFail(obj_aliasValue))
                {
                    // When the alias fails, the inner attempt is rolled back and the state saved
                    // before the alias is restored, so the tokens after the name stay unconsumed
                    // for the caller.
                    __Cursor.c.Rollback();
                    __Rule |= 1U;
                    __Cursor.c.Restore();
                    obj_alias = savedAlias;
                }
                else
                {
                    __Cursor.c.Sync();
                    __Cursor.c.Commit();
                    obj_alias = obj_aliasValue;
                }
            }
            else
            {
                __Cursor.c.Restore();
                obj_alias = savedAlias;
            }
            __Cursor.c.SyncParent();
            return CreateUpdateTargetName(obj_name, obj_alias);
        }

        /// <summary>
        /// Parses an optional AS followed by a name that must pass Name's check against
        /// `forbidden`. A guard runs first: when IsInvalidIdentForAlias succeeds on the input, the
        /// method returns null without building an alias.
        /// </summary>
        protected virtual SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s, HashSet<int> forbidden)
        {
            var __Cursor = default(CursorForFragment<Token>);
            var __Rule = 0U;
            var __Root = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                __Cursor.c.Save();
                fragment = __Cursor.c.CreateFragment();
                // When the guard fails, the attempt is rolled back and the cursor reset below, so
                // alias parsing starts over from the beginning of s.
                if (NullableOps.MλIsFail<bool>(this.IsInvalidIdentForAlias(ref fragment)))
                {
                    __Cursor.c.Rollback();
                }
                else
                {
                    __Cursor.c.Sync();
                    __Cursor.c.Commit();
                    __Cursor.c.SyncParent();
                    return null;
                }
            }
            __Cursor.c.Reset(__Root);

            // savedAsToken keeps the AS token as it was before the optional AS attempt, null here,
            // so a retry can drop a matched AS.
            Token obj_asToken = null;
            SqlName obj_nameValue = null, obj_name = null;
            var savedAsToken = obj_asToken;
            var tryName = false;
            if (s.MλAlloc(ref __Cursor))
            {
                __Root = __Cursor.c.RootIndex;
                __Cursor.c.Save();
                // With no token at all, bit 1 is set at once, so the loop makes a single name
                // attempt and then returns null.
                if (!__Cursor.c.MoveNext())
                {
                    __Rule |= 1U;
                    tryName = true;
                }
                else
                {
                    __Rule &= ~1U;
                    savedAsToken = obj_asToken;
                    var current = __Cursor.c.Value;
                    // A first token other than AS leaves tryName false and bit 1 clear, so the
                    // first loop pass goes straight to the retry without AS.
                    if (current is null || !current.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        obj_asToken = current;
                        tryName = true;
                    }
                }
            }
            // At most two name attempts. Input AS x returns with the AS token and name x. Input x
            // fails the AS match, restores, and then returns name x with no AS token. If the name
            // after AS fails, the retry starts again at the AS token itself with no AS token
            // recorded.
            while (true)
            {
                if (tryName)
                {
                    __Cursor.c.Save();
                    fragment = __Cursor.c.CreateFragment();
                    obj_nameValue = this.Name(ref fragment, forbidden);
                    if (!ObjectOps.MλIsFail(obj_nameValue))
                    {
                        __Cursor.c.Sync();
                        __Cursor.c.Commit();
                        obj_name = obj_nameValue;
                        __Cursor.c.SyncParent();
                        return CreateAsCorrelationName(obj_asToken, obj_name);
                    }
                    __Cursor.c.Rollback();
                }
                // Bit 1 set means the attempt without AS has already run, so the method rolls
                // back, resets and returns null.
                if ((__Rule & 1U) != 0U)
                {
                    __Cursor.c.Rollback();
                    __Cursor.c.Reset(__Root);
                    return null;
                }
                // Restore goes back to the state saved before the optional AS, and clearing
                // obj_asToken makes the next name attempt treat the alias as having no AS.
                __Cursor.c.Restore();
                __Rule |= 1U;
                obj_asToken = savedAsToken;
                tryName = true;
            }
        }
    }
}
