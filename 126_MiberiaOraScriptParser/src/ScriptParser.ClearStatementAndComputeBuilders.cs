/*
 * Recursive-descent rules for the CLEAR statement and for the parts of a COMPUTE command. Each
 * rule gets a cursor from its token fragment with MλAlloc, tests tokens with MλMatch, and on
 * success calls SyncParent and hands the matched tokens and sub-results to a Create factory; on
 * failure it rolls back, resets to the start index and usually returns null. A sub-rule runs on a
 * fragment created from the parent cursor after Save, and the parent then either Syncs and Commits
 * or Rolls back. Repeated parts (clear options, OF literals, ON report clauses) are gathered with
 * BindingOps.AddBinding until the first failure, and need at least one item.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime.Collections;
using System.Collections.Generic;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Script.Parser
{
	/// <summary>
	/// A class which represents a Script Parser.
	/// </summary>
	public partial class ScriptParser : BaseParser<OrasSource>, IScriptParser
	{
        #region clear

        /// <summary>
        /// Parses CLEAR or CL followed by one or more clear options, returning the CreateClear node
        /// or null. Each keyword is tested against the same current token. If a keyword matches but
        /// no option follows, the cursor is restored and the next keyword is tried. Once every
        /// keyword has failed, the final Rollback and Reset to start run.
        /// </summary>
        protected IOrasScriptTopLevelCommand ClearStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            IList<OrasClearOption> options = null;
            var keywords = new[] { Tokens._CLEAR, Tokens._CL };
            int first = 0;
            // When MλAlloc succeeds, the start index is recorded and the cursor must advance onto
            // a first token; an empty fragment resets and returns null before any Save. Otherwise
            // the cursor is restored and the keyword loop begins at index 1, so the first keyword
            // is not tried.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Save();
            }
            else
            {
                cursor.c.Restore();
                first = 1;
            }
            for (int i = first; i < keywords.Length; i++)
            {
                // A null current token counts as a failed match and is reported through MλFailed
                // like any mismatch.
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(keywords[i], this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    continue;
                }
                MλMatched(cursor.c.Value);
                Token keyword = cursor.c.Value;
                bool anyOption = false;
                // count is refreshed after every successful add, so SetLength below receives the
                // number of bound options as of the last success; for CL followed by two options
                // it ends at 2.
                int count = options == null ? 0 : options.Count;
                while (true)
                {
                    // Each option attempt is bracketed: Save before the sub-parse, then Sync and
                    // Commit when it is not a fail, or Rollback and leave the loop at the first
                    // failure.
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    OrasClearOption option = this.ClearOption(in fragment);
                    if (option.MλIsFail())
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding<OrasClearOption, OrasClearOption>(ref options, option);
                    anyOption = true;
                    count = options == null ? 0 : options.Count;
                }
                // At least one option is required; the keyword alone is not accepted by this
                // branch.
                if (anyOption)
                {
                    BindingOps.SetLength<OrasClearOption>(options, count);
                    cursor.c.SyncParent();
                    // In this method SyncParent runs only on the success path, just before the
                    // node is built.
                    return this.CreateClear(keyword, options);
                }
                cursor.c.Restore();
            }
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        #endregion clear

        #region compute

        /// <summary>
        /// Parses a function keyword followed by an optional LABEL clause. A missing function
        /// keyword returns null, while a missing label still succeeds with a null label. When
        /// MλAlloc fails, neither part is parsed and CreateFunctionOption is called with both
        /// values null.
        /// </summary>
        protected OrasComputeFunctionOption CreateComputeFunctionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            OrasFunctionKeyword function = null;
            OrasComputeLabelClause label = null;
            if (s.MλAlloc(ref cursor))
            {
                int start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                OrasFunctionKeyword parsedFunction = this.FunctionKeyword(in fragment);
                if (parsedFunction.MλIsFail())
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                function = parsedFunction;
                // The label attempt opens two saves. On success it returns right after SyncParent;
                // on failure the Rollback below closes one and control falls through to the
                // Restore.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OrasComputeLabelClause parsedLabel = this.CreateComputeLabelClause(in fragment);
                if (!parsedLabel.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    label = parsedLabel;
                    cursor.c.SyncParent();
                    return CreateFunctionOption(function, label);
                }
                // The label failed, so the function keyword stays parsed and the result is built
                // with label null.
                cursor.c.Rollback();
            }
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateFunctionOption(function, label);
        }

        /// <summary>
        /// Matches the current token against the aggregate keyword list in array order and wraps
        /// the first match with CreateFunctionKeyword; no token after the keyword is consumed.
        /// Being virtual, it can be overridden by a derived parser.
        /// </summary>
        protected virtual OrasFunctionKeyword FunctionKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            // Several names appear in two spellings, such as COU and COUNT or VAR and VARIANCE.
            // All are tested against the same token, and the loop returns at the first one MλMatch
            // accepts.
            var keywords = new[]
            {
                Tokens._AVG,
                Tokens._COU,
                Tokens._COUNT,
                Tokens._MAX,
                Tokens._MAXIMUM,
                Tokens._MIN,
                Tokens._MINIMUM,
                Tokens._NUM,
                Tokens._NUMBER,
                Tokens._SUM,
                Tokens._STD,
                Tokens._VAR,
                Tokens._VARIANCE
            };
            int first = 0;
            // Same cursor setup as ClearStatement; on the non-MλAlloc path the first entry, AVG,
            // is skipped.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Save();
            }
            else
            {
                cursor.c.Restore();
                first = 1;
            }
            for (int i = first; i < keywords.Length; i++)
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(keywords[i], this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    continue;
                }
                MλMatched(cursor.c.Value);
                Token keyword = cursor.c.Value;
                cursor.c.SyncParent();
                return this.CreateFunctionKeyword(keyword);
            }
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses LABEL or LAB followed by exactly one literal expression and builds it with
        /// CreateLabelClause. If a keyword matches but no literal follows, the literal attempt is
        /// rolled back, the cursor restored, and the next keyword is tried against the same token.
        /// </summary>
        protected OrasComputeLabelClause CreateComputeLabelClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            var keywords = new[] { Tokens._LABEL, Tokens._LAB };
            int first = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Save();
            }
            else
            {
                cursor.c.Restore();
                first = 1;
            }
            for (int i = first; i < keywords.Length; i++)
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(keywords[i], this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    continue;
                }
                MλMatched(cursor.c.Value);
                Token keyword = cursor.c.Value;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                OrasLiteralExpr text = this.LiteralExpr(in fragment);
                // Only a successful literal lets the clause return; the keyword alone is not
                // enough.
                if (!text.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return this.CreateLabelClause(keyword, text);
                }
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses OF followed by one or more literal expressions; OF with two literals binds two
        /// values and SetLength gets 2. There is no Restore path here: a failed MλAlloc, an empty
        /// fragment, a token other than OF, or OF without a literal all fall through to
        /// Reset(start) and null.
        /// </summary>
        protected OrasComputeOfOption CreateComputeOfOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            IList<OrasLiteralExpr> values = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._OF, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token ofToken = cursor.c.Value;
                        bool anyValue = false;
                        int count = values == null ? 0 : values.Count;
                        while (true)
                        {
                            // As in the clear-option loop, a failing literal is rolled back and
                            // ends collection without failing the values already bound.
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            OrasLiteralExpr value = this.LiteralExpr(in fragment);
                            if (value.MλIsFail())
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            BindingOps.AddBinding<OrasLiteralExpr, OrasLiteralExpr>(ref values, value);
                            anyValue = true;
                            count = values == null ? 0 : values.Count;
                        }
                        if (anyValue)
                        {
                            BindingOps.SetLength<OrasLiteralExpr>(values, count);
                            cursor.c.SyncParent();
                            return CreateOfOption(ofToken, values);
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Same shape as CreateComputeOfOption but with ON and report clauses. For ON REPORT ROW
        /// the loop binds two clauses, the third attempt fails and is rolled back, and SetLength
        /// receives 2.
        /// </summary>
        protected OrasComputeOnOption CreateComputeOnOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            IList<OrasComputeReportClause> clauses = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token onToken = cursor.c.Value;
                        bool anyClause = false;
                        int count = clauses == null ? 0 : clauses.Count;
                        while (true)
                        {
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            OrasComputeReportClause clause = this.CreateReportClause(in fragment);
                            if (clause.MλIsFail())
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            BindingOps.AddBinding<OrasComputeReportClause, OrasComputeReportClause>(ref clauses, clause);
                            anyClause = true;
                            count = clauses == null ? 0 : clauses.Count;
                        }
                        if (anyClause)
                        {
                            BindingOps.SetLength<OrasComputeReportClause>(clauses, count);
                            cursor.c.SyncParent();
                            return CreateOnOption(onToken, clauses);
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries two alternatives in turn: first a REPORT or ROW keyword, built with a null value,
        /// then a literal expression, built with a null keyword. The keyword path returns as soon
        /// as it matches, so the literal path runs only after it fails.
        /// </summary>
        protected OrasComputeReportClause CreateReportClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            var keywords = new[] { Tokens._REPORT, Tokens._ROW };
            int first = 0;
            // moved records whether the first MλAlloc path found a token. When it is false, the
            // keyword loop and its Rollback are skipped, since no Save was made.
            bool moved = true;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    cursor.c.Save();
                }
                else
                {
                    moved = false;
                }
            }
            else
            {
                cursor.c.Restore();
                first = 1;
            }
            if (moved)
            {
                for (int i = first; i < keywords.Length; i++)
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(keywords[i], this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        continue;
                    }
                    MλMatched(cursor.c.Value);
                    Token keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateReportClause(keyword, null);
                }
                cursor.c.Rollback();
            }
            // Resetting to start lets the literal alternative begin from the same position, and
            // MλAlloc is called again on the same fragment.
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                OrasLiteralExpr value = this.LiteralExpr(in fragment);
                if (!value.MλIsFail())
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return this.CreateReportClause(null, value);
                }
                // The literal also failed, so its save is rolled back and the cursor reset before
                // null is returned.
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            return null;
        }

        #endregion compute
    }
}
