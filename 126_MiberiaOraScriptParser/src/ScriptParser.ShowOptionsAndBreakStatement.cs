/*
 * Parses parts of the script's SHOW and BREAK commands from token fragments: the object-type
 * argument of a show-errors option, the PARAMETER and RECYCLEBIN show options, and a BREAK
 * statement built from ON actions. Each method allocates a cursor over its fragment and records
 * the root index as start. It then tests tokens against keywords, reporting each outcome through
 * Matched or Failed. On success it calls SyncParent and builds the node through a Create* factory;
 * otherwise it resets to start and returns null. BreakStatement calls BreakAction in a loop, which
 * in turn uses SqlExpression and BreakReportElementAction.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Script.Parser;
using System.Collections.Generic;
using static Miberia.Ora.Script.Parser.Tokens;
using SnowFlake.Common.Script.Ast;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Script.Parser;

public partial class ScriptParser : BaseParser<OrasSource>, IScriptParser
{
    #region ShowErrorOptionArgument
    /// <summary>
    /// Alternatives are tried in a fixed order, and the first complete match wins: one keyword out
    /// of HIERARCHY, FUNCTION, PROCEDURE, TRIGGER or VIEW, then ANALYTIC VIEW, ATTRIBUTE DIMENSION,
    /// PACKAGE [BODY], TYPE [BODY] and JAVA [CLASS]. HIERARCHY is tested first even though the
    /// comment below lists it last. Null is returned when nothing matches.
    /// </summary>
    protected OrasShowErrorOptionArgument ShowErrorOptionArgument(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default;
        int start = 0;
        var matched = false;

        /* FUNCTION | PROCEDURE | TRIGGER | VIEW | HIERARCHY */
        Token objectType = null;
        // Alloc reports whether a cursor could be opened over the fragment; start keeps its root
        // index so each failed alternative can rewind to the same first token.
        var allocated = s.Alloc(out cursor);
        if (allocated)
        {
            start = cursor.c.RootIndex;
        }
        if (!allocated || cursor.c.MoveNext())
        {
            if (allocated)
            {
                // Marks the position on the first token; the Rollback below undoes it when none of
                // the single keywords match.
                cursor.c.Save();
                // Each later keyword is tested only while all earlier ones have failed, and every
                // test reports its outcome, so a TRIGGER token yields three Failed calls
                // (HIERARCHY, FUNCTION, PROCEDURE) before one Matched.
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_HIERARCHY, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_FUNCTION, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_PROCEDURE, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_TRIGGER, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_VIEW, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (matched)
            {
                // The matched keyword token itself is the argument; SyncParent hands the consumed
                // position back to the parent fragment before the node is built.
                objectType = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateShowSingleOption(objectType);
            }
            cursor.c.Rollback();
        }
        // Rewinds to the first token so the two-word alternatives start from the same place.
        cursor.c.Reset(start);

        /* ANALYTIC VIEW */
        {
            Token analytic = null;
            Token view = null;
            // Every alternative allocates a fresh cursor from s, and both words must match in
            // sequence: ANALYTIC followed by VIEW succeeds, while ANALYTIC followed by any other
            // token falls through to the reset.
            if (s.Alloc(out cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_ANALYTIC, this);
                    if (matched)
                    {
                        this.Matched(cursor.c.Value);
                        analytic = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_VIEW, this);
                            if (matched)
                            {
                                this.Matched(cursor.c.Value);
                                view = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateAnalyticView(analytic, view);
                            }
                            else
                            {
                                this.Failed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.Failed(cursor.c.Value);
                    }
                }
            }
            // Reached on every failed path of this alternative, so the next one always starts at
            // the fragment's first token.
            cursor.c.Reset(start);
        }

        /* ATTRIBUTE DIMENSION */
        {
            Token attribute = null;
            Token dimension = null;
            // Same two-token pattern as ANALYTIC VIEW, requiring ATTRIBUTE immediately followed by
            // DIMENSION.
            if (s.Alloc(out cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_ATTRIBUTE, this);
                    if (matched)
                    {
                        this.Matched(cursor.c.Value);
                        attribute = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_DIMENSION, this);
                            if (matched)
                            {
                                this.Matched(cursor.c.Value);
                                dimension = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateAttributeDimension(attribute, dimension);
                            }
                            else
                            {
                                this.Failed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.Failed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
        }

        /* PACKAGE [BODY] */
        {
            Token package = null;
            Token packageBody = null;
            if (s.Alloc(out cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_PACKAGE, this);
                    if (matched)
                    {
                        this.Matched(cursor.c.Value);
                        package = cursor.c.Value;
                        // Save after PACKAGE lets a missing BODY be undone by Restore, so only
                        // PACKAGE counts as consumed.
                        cursor.c.Save();
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_BODY, this);
                            if (matched)
                            {
                                this.Matched(cursor.c.Value);
                                packageBody = cursor.c.Value;
                            }
                            else
                            {
                                this.Failed(cursor.c.Value);
                                cursor.c.Restore();
                            }
                        }
                        // PACKAGE alone is accepted; packageBody stays null when the next token is
                        // not BODY or when no token follows PACKAGE.
                        cursor.c.SyncParent();
                        return CreatePackageBody(package, packageBody);
                    }
                    else
                    {
                        this.Failed(cursor.c.Value);
                    }
                }
                cursor.c.Reset(start);
            }
            else
            {
                // When no cursor can be allocated, this branch returns a package node whose two
                // tokens are null, so the TYPE and JAVA alternatives are not reached.
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreatePackageBody(package, packageBody);
            }
        }

        /* TYPE [BODY] */
        {
            Token type = null;
            Token typeBody = null;
            // Mirrors PACKAGE [BODY]: TYPE is required, BODY is optional and rolled back with
            // Restore when absent.
            if (s.Alloc(out cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_TYPE, this);
                    if (matched)
                    {
                        this.Matched(cursor.c.Value);
                        type = cursor.c.Value;
                        cursor.c.Save();
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_BODY, this);
                            if (matched)
                            {
                                this.Matched(cursor.c.Value);
                                typeBody = cursor.c.Value;
                            }
                            else
                            {
                                this.Failed(cursor.c.Value);
                                cursor.c.Restore();
                            }
                        }
                        cursor.c.SyncParent();
                        return CreateTypeBody(type, typeBody);
                    }
                    else
                    {
                        this.Failed(cursor.c.Value);
                    }
                }
                cursor.c.Reset(start);
            }
            else
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateTypeBody(type, typeBody);
            }
        }

        /* JAVA [CLASS] */
        {
            Token java = null;
            Token javaClass = null;
            // Mirrors PACKAGE [BODY] with JAVA required and CLASS optional.
            if (s.Alloc(out cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_JAVA, this);
                    if (matched)
                    {
                        this.Matched(cursor.c.Value);
                        java = cursor.c.Value;
                        cursor.c.Save();
                        if (cursor.c.MoveNext())
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_CLASS, this);
                            if (matched)
                            {
                                this.Matched(cursor.c.Value);
                                javaClass = cursor.c.Value;
                            }
                            else
                            {
                                this.Failed(cursor.c.Value);
                                cursor.c.Restore();
                            }
                        }
                        cursor.c.SyncParent();
                        return CreateJavaClass(java, javaClass);
                    }
                    else
                    {
                        this.Failed(cursor.c.Value);
                    }
                }
                cursor.c.Reset(start);
            }
            else
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateJavaClass(java, javaClass);
            }
        }
        // Reached only when every alternative reset the cursor without matching.
        return null;
    }

    #endregion
    #region ShowParameterOption
    /// <summary>
    /// Accepts PARAMETER, PARAMETERS, SPPARAMETER or SPPARAMETERS, then an optional literal; for
    /// example PARAMETERS followed by a string literal gives both keyword and value, and PARAMETERS
    /// alone gives a null value.
    /// </summary>
    protected OrasShowOption ShowParameterOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default;
        int start = 0;
        Token keyword = null;
        OrasLiteralExpr literal = null;
        OrasLiteralExpr value = null;
        // Without a cursor, an option with a null keyword and a null value is returned instead of
        // null.
        if (!s.Alloc(out cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateShowParameterOption(keyword, value);
        }
        start = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            // Marks the first token; undone by the Rollback below when none of the four keywords
            // match.
            cursor.c.Save();
            var matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_PARAMETER, this);
            if (matched)
            {
                this.Matched(cursor.c.Value);
            }
            else
            {
                this.Failed(cursor.c.Value);
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_PARAMETERS, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_SPPARAMETER, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_SPPARAMETERS, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (matched)
            {
                keyword = cursor.c.Value;
                // Two save points are pushed before the literal attempt; the failure path unwinds
                // with Rollback and Restore, and the success path with Sync and Commit.
                cursor.c.Save();
                cursor.c.Save();
                literal = LiteralExpr(cursor.c.CreateFragment());
                // A failed literal is not a failure of the option, because the value is optional;
                // the cursor returns to just after the keyword and value stays null.
                if (literal.IsFail())
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    value = literal;
                }
                cursor.c.SyncParent();
                return CreateShowParameterOption(keyword, value);
            }
            // No keyword matched: undo the save, then the reset below returns the cursor to start
            // so the caller can try another option.
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);
        return null;
    }

    #endregion
    #region ShowRecyclebinOption
    /// <summary>
    /// Same structure as ShowParameterOption, with RECYC or RECYCLEBIN as the keyword followed by
    /// an optional literal.
    /// </summary>
    protected OrasShowOption ShowRecyclebinOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default;
        int start = 0;
        Token keyword = null;
        OrasLiteralExpr literal = null;
        OrasLiteralExpr value = null;
        if (!s.Alloc(out cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateShowRecyclebinOption(keyword, value);
        }
        start = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            // Marks the first token so the Rollback below can undo it when neither keyword
            // matches.
            cursor.c.Save();
            var matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_RECYC, this);
            if (matched)
            {
                this.Matched(cursor.c.Value);
            }
            else
            {
                this.Failed(cursor.c.Value);
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_RECYCLEBIN, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (matched)
            {
                keyword = cursor.c.Value;
                cursor.c.Save();
                cursor.c.Save();
                // The literal is parsed from a child fragment that begins after the keyword; when
                // it fails, the option keeps a null value.
                literal = LiteralExpr(cursor.c.CreateFragment());
                if (literal.IsFail())
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    value = literal;
                }
                cursor.c.SyncParent();
                return CreateShowRecyclebinOption(keyword, value);
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);
        return null;
    }

    #endregion
    #region BreakStatement
    /// <summary>
    /// Accepts BRE or BREAK followed by zero or more break actions, and returns null when the first
    /// token is neither keyword.
    /// </summary>
    protected IOrasScriptTopLevelCommand BreakStatement(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default;
        int start = 0;
        Token keyword = null;
        OrasBreakAction action = null;
        IList<OrasBreakAction> actions = null;
        int count = 0;
        var allocated = s.Alloc(out cursor);
        if (allocated)
        {
            start = cursor.c.RootIndex;
        }
        if (!allocated || cursor.c.MoveNext())
        {
            var matched = false;
            if (allocated)
            {
                cursor.c.Save();
                // BRE is tested first and BREAK only after it fails; both forms produce the same
                // statement with the matched token as keyword.
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_BRE, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_BREAK, this);
                if (matched)
                {
                    this.Matched(cursor.c.Value);
                }
                else
                {
                    this.Failed(cursor.c.Value);
                }
            }
            if (matched)
            {
                keyword = cursor.c.Value;
                // Starts at zero because actions is still null here.
                count = (actions == null ? 0 : actions.Count);
                // Each pass parses one action from a child fragment; the first failure rolls back
                // to just before that attempt and ends the loop, so only complete actions are
                // consumed. For example, BREAK ON a ON b gives two successful passes and a failing
                // third, and the list holds two actions.
                while (true)
                {
                    cursor.c.Save();
                    action = BreakAction(cursor.c.CreateFragment());
                    if (action.IsFail())
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // actions is passed by reference because it starts out null.
                    RuntimeOps.AddBinding<OrasBreakAction, OrasBreakAction>(ref actions, action);
                    count = (actions == null ? 0 : actions.Count);
                }
                // SetLength receives the count taken after the last successful add.
                RuntimeOps.SetLength<OrasBreakAction>(actions, count);
                cursor.c.SyncParent();
                // With no actions parsed, AddBinding is never called and actions is passed to
                // CreateBreak as null.
                return CreateBreak(keyword, actions);
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);
        return null;
    }

    #endregion
    #region BreakAction
    /// <summary>
    /// Requires ON, then an optional ROW or REPORT target, an optional SQL expression as condition,
    /// and zero or more report-element actions. The action is returned only when a target or a
    /// condition was found.
    /// </summary>
    protected OrasBreakAction BreakAction(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        cursor = default;
        int sliceStart = 0, start = 0;
        Token onKeyword = null;
        Token target = null;
        SqlExpr expression = null;
        SqlExpr condition = null;
        Slice<Token> slice;
        slice = default;
        OrasBreakReportElementAction element = null;
        IList<OrasBreakReportElementAction> elements = null;
        int count = 0;
        var allocated = s.Alloc(out cursor);
        // retry is set only when no cursor could be allocated; onlyEmpty marks that ON was the
        // last token of the fragment.
        var retry = !allocated;
        var onlyEmpty = false;
        if (allocated)
        {
            start = cursor.c.RootIndex;
            // An empty fragment or a first token other than ON ends the attempt with the cursor
            // reset to start.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            var onMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_ON, this);
            if (!onMatched)
            {
                this.Failed(cursor.c.Value);
                cursor.c.Reset(start);
                return null;
            }
            this.Matched(cursor.c.Value);
            onKeyword = cursor.c.Value;
            // Save after ON; it is restored either when nothing follows ON or, further down, when
            // the next token is neither ROW nor REPORT.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                onlyEmpty = true;
            }
        }
        while (true)
        {
            // On the retry pass the target and condition steps are skipped, and only the element
            // loop runs from the restored position.
            if (retry)
            {
                cursor.c.Restore();
            }
            else
            {
                /* 'on row' 'on report' or nothing */
                if (!onlyEmpty)
                {
                    var matched = false;
                    if (allocated)
                    {
                        // ROW is tested only with an allocated cursor; REPORT is tested in both
                        // cases.
                        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_ROW, this);
                        if (matched)
                        {
                            this.Matched(cursor.c.Value);
                        }
                        else
                        {
                            this.Failed(cursor.c.Value);
                        }
                    }
                    if (!matched)
                    {
                        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(_REPORT, this);
                        if (matched)
                        {
                            this.Matched(cursor.c.Value);
                        }
                        else
                        {
                            this.Failed(cursor.c.Value);
                        }
                    }
                    if (matched)
                    {
                        target = cursor.c.Value;
                    }
                    else
                    {
                        // Without a target, the cursor returns to the token after ON so the
                        // expression parse starts there.
                        cursor.c.Restore();
                    }
                }
                cursor.c.Save();
                // SqlExpression advances the cursor passed by reference rather than a child
                // fragment; on failure Restore returns to the save just above and condition stays
                // null.
                expression = SqlExpression(ref cursor.c);
                if (expression.IsFail())
                {
                    cursor.c.Restore();
                }
                else
                {
                    condition = expression;
                }
            }
            // sliceStart is one past the current root position, the first token the element loop
            // can consume; the slice is rebuilt from it after each added element.
            sliceStart = cursor.c.RootIndex + 1;
            count = (elements == null ? 0 : elements.Count);
            // Same loop pattern as BreakStatement: an element parsed from a child fragment is
            // kept, and the first failure rolls back and stops the loop.
            while (true)
            {
                cursor.c.Save();
                element = BreakReportElementAction(cursor.c.CreateFragment());
                if (element.IsFail())
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                RuntimeOps.AddBinding<OrasBreakReportElementAction, OrasBreakReportElementAction>(ref elements, element);
                cursor.c.CreateSlice(sliceStart, ref slice);
                count = (elements == null ? 0 : elements.Count);
            }
            RuntimeOps.SetLength<OrasBreakReportElementAction>(elements, count);
            // Elements alone do not make an action; at least a ROW or REPORT target or a parsed
            // condition is required.
            if (target is not null || condition is not null)
            {
                cursor.c.SyncParent();
                return CreateBreakAction(onKeyword, target, condition, elements);
            }
            cursor.c.Rollback();
            // On a normal pass the second Rollback and the reset to start return the cursor to
            // before ON, and null reports that no action was found.
            if (!retry)
            {
                cursor.c.Rollback();
                cursor.c.Reset(start);
                return null;
            }
            // After a failed retry pass, retry is cleared and the loop runs once more, this time
            // attempting the target and the condition.
            cursor.c.Restore();
            retry = false;
        }
    }

    #endregion
}
