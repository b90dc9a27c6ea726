/*
 * Parses local variable declarations, their DEFAULT, = or := initializers, a NOT NULL clause, and
 * the PASSING and COLUMNS options of an XML table function into SQL AST nodes. Every rule follows
 * one protocol: allocate a cursor over the incoming token fragment, record its RootIndex, Save
 * before each sub-rule, then Rollback on failure or Sync and Commit on success, and call
 * SyncParent before building the node through a Create... factory. A failing rule resets its
 * cursor to the recorded index and returns null, so callers test each result with MλIsFail and can
 * try another alternative from the same start. XmlPassingClause backtracks through its optional
 * keywords with a bit mask.
 */
using System;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using Asts = Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser
	{
        /// <summary>
        /// Declaration item with a single alternative, LocalVariableDeclare, whose node is returned
        /// unchanged; if it fails, the cursor is reset to the index recorded before the attempt and
        /// null is returned.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlDeclarationItem DeclareItem(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Asts.ISqlDeclarationItem declareItem = null;
            Asts.ISqlDeclarationItem result = null;
            // MλAlloc fills cursor from the fragment s; when it returns false the attempt is
            // skipped and control falls to the failure path at the end.
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                // RootIndex is recorded before anything is consumed, so the final Reset puts the
                // cursor back at the start of this rule.
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                // LocalVariableDeclare
                declareItem = LocalVariableDeclare(cursor.c.CreateFragment());
                // MλIsFail decides whether the sub-rule result counts as a failure; only a
                // non-failing result is committed and returned.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlDeclarationItem>(declareItem))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = declareItem;
                    // SyncParent comes after the inner Sync and Commit, and it precedes every
                    // return of a built node in this file.
                    cursor.c.SyncParent();
                    return result;
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// Local variable declaration: a required NameList followed by an optional TypeAttribute
        /// and then an optional LocalVariableAssignExpression, in that order. A missing name list
        /// fails the whole rule. A missing optional part is left null, so a name list with a type
        /// and no initializer reaches CreateLocalVariableDeclare as (nameList, typeAttribute,
        /// null).
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlDeclarationItem LocalVariableDeclare(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Miberia.AnsiSql.AST.SqlNameList nameListMatch = null;
            Miberia.AnsiSql.AST.SqlNameList nameList = null;
            Miberia.AnsiSql.AST.SqlTypeAttribute typeAttributeMatch = null;
            Miberia.AnsiSql.AST.SqlTypeAttribute typeAttribute = null;
            Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression assignExpressionMatch = null;
            Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression assignExpression = null;
            // Both saved values are captured while still null, before any matching, so resetting
            // an optional part to its saved value leaves it null when that part is absent.
            Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression savedAssignExpression = assignExpression;
            Miberia.AnsiSql.AST.SqlTypeAttribute savedTypeAttribute = typeAttribute;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                // NameList
                nameListMatch = NameList(cursor.c.CreateFragment());
                // Only the name list is required; if it fails, the attempt is undone and null is
                // returned without trying the optional parts.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlNameList>(nameListMatch))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(cursorStatusOnAlternative);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                nameList = nameListMatch;
                // Two Saves surround each optional part. The inner one is closed by Rollback or
                // Commit, and the outer one is what Restore returns to, so a missing type leaves
                // the cursor where the name list ended.
                cursor.c.Save();
                typeAttribute = savedTypeAttribute;
                cursor.c.Save();
                // TypeAttribute
                typeAttributeMatch = TypeAttribute(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlTypeAttribute>(typeAttributeMatch))
                {
                    cursor.c.Rollback();
                    // The type is absent: Restore goes back to the outer save and parsing
                    // continues with the initializer instead of failing the declaration.
                    cursor.c.Restore();
                    typeAttribute = savedTypeAttribute;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    typeAttribute = typeAttributeMatch;
                }
                // The initializer uses the same double-Save pattern as the type, so when it is
                // absent the cursor is restored to the outer save here as well.
                cursor.c.Save();
                assignExpression = savedAssignExpression;
                cursor.c.Save();
                // LocalVariableAssignExpression
                assignExpressionMatch = LocalVariableAssignExpression(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(assignExpressionMatch))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    assignExpression = savedAssignExpression;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    assignExpression = assignExpressionMatch;
                }
            }
            else
            {
                cursor.c.Restore();
                assignExpression = savedAssignExpression;
            }

            cursor.c.SyncParent();
            // On the matching path nameList always holds a match, while typeAttribute and
            // assignExpression may each be null.
            return CreateLocalVariableDeclare(nameList, typeAttribute, assignExpression);
        }

        /// <summary>
        /// Type attribute with one alternative, DataTypeAttribute, whose node is returned unchanged
        /// as the SqlTypeAttribute.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlTypeAttribute TypeAttribute(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Miberia.AnsiSql.AST.SqlDataTypeAttribute dataTypeAttribute = null;
            Miberia.AnsiSql.AST.SqlDataTypeAttribute result = null;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                // DataTypeAttribute
                dataTypeAttribute = DataTypeAttribute(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDataTypeAttribute>(dataTypeAttribute))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = dataTypeAttribute;
                    cursor.c.SyncParent();
                    return result;
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// Wraps a Type match. The parsed SqlDataType is not returned directly but passed to
        /// CreateDataTypeAttribute, and a failing Type fails this rule.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlDataTypeAttribute DataTypeAttribute(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Miberia.AnsiSql.AST.SqlDataType dataType = null;
            Miberia.AnsiSql.AST.SqlDataType result = null;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                // Type
                dataType = Type(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDataType>(dataType))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = dataType;
                    cursor.c.SyncParent();
                    return CreateDataTypeAttribute(result);
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// Initializer of a local variable: an AssignmentOption (DEFAULT, = or :=) followed by an
        /// Expression, and both are required. If the option matches but the expression fails, the
        /// inner Rollback undoes only the expression attempt, and the rule then resets to its start
        /// and returns null. An option with no expression after it is therefore rejected as a
        /// whole.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression LocalVariableAssignExpression(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Miberia.AnsiSql.AST.ISqlColumnDefinitionOption optionMatch = null;
            Miberia.AnsiSql.AST.ISqlColumnDefinitionOption option = null;
            Miberia.AnsiSql.AST.SqlExpr exprMatch = null;
            Miberia.AnsiSql.AST.SqlExpr expr = null;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                // AssignmentOption
                optionMatch = AssignmentOption(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption>(optionMatch))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    option = optionMatch;
                    cursor.c.Save();
                    // Expression
                    exprMatch = Expression(cursor.c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(exprMatch))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        expr = exprMatch;
                        cursor.c.SyncParent();
                        return CreateLocalVariableAssignExpression(option, expr);
                    }
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// Ordered choice between AssignDefault and AssignEqual. The first one that matches is
        /// returned as an ISqlColumnDefinitionOption, and AssignEqual is never tried once DEFAULT
        /// matched.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlColumnDefinitionOption AssignmentOption(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Miberia.AnsiSql.AST.SqlAssignDefault assignDefault = null;
            Miberia.AnsiSql.AST.SqlAssignDefault result = null;
            // AssignDefault
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                assignDefault = AssignDefault(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlAssignDefault>(assignDefault))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = assignDefault;
                    cursor.c.SyncParent();
                    return result;
                }
            }

            // Resetting to the first alternative's recorded start lets AssignEqual begin at the
            // same token that AssignDefault rejected.
            cursor.c.Reset(cursorStatusOnAlternative);

            Miberia.AnsiSql.AST.SqlAssignEqual assignEqual = null;
            Miberia.AnsiSql.AST.SqlAssignEqual result2 = null;
            // AssignEqual
            bool allocCursorForAlt_3 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_3)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                assignEqual = AssignEqual(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlAssignEqual>(assignEqual))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result2 = assignEqual;
                    cursor.c.SyncParent();
                    return result2;
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// Single-token rule that accepts either EQ or COLONASSIGN and stores whichever token
        /// matched in the node. MoveNext reads the token once, and both tests look at that same
        /// token.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlAssignEqual AssignEqual(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Token assignEqualToken = null;
            bool isEqual = false;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                // With no token left the rule fails at once, before any Save is taken.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(cursorStatusOnAlternative);
                    return null;
                }
                cursor.c.Save();
                // EQ
                isEqual = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType));
                if (isEqual)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    // A token that is not EQ is reported through MλFailed but not read again; the
                    // COLONASSIGN test below checks the same cursor value. For := the token is
                    // therefore reported as failed for EQ and then as matched for COLONASSIGN.
                    MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            if (!isEqual)
            {
                // COLONASSIGN
                bool isColonAssign = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLONASSIGN, this, default(RObjectType));
                if (!isColonAssign)
                {
                    MλFailed(cursor.c.Value);
                    // Rollback closes the Save taken before the EQ test, and Reset then returns to
                    // the rule's recorded start.
                    cursor.c.Rollback();
                    cursor.c.Reset(cursorStatusOnAlternative);
                    return null;
                }
                MλMatched(cursor.c.Value);
            }

            // At this point cursor.c.Value is the EQ or COLONASSIGN token just matched.
            assignEqualToken = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateAssignEqual(assignEqualToken);
        }

        /// <summary>
        /// Matches a single DEFAULT token and wraps it through CreateAssignDefault; empty input or
        /// any other token resets the cursor and returns null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlAssignDefault AssignDefault(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Token defaultToken = null;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // DEFAULT
                    bool isDefault = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType));
                    if (!isDefault)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        defaultToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateAssignDefault(defaultToken);
                    }
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// Two-token rule: NOT followed directly by NULL, with both tokens kept in the node. A NOT
        /// that is the last token or is followed by anything else fails the whole clause, and the
        /// reset undoes the NOT as well.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlNotNullClause NotNullClause(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Token notToken = null;
            Token nullToken = null;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // NOT
                    bool isNot = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType));
                    if (!isNot)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        notToken = cursor.c.Value;
                        // NULL must be the very next token after NOT; if no token follows, control
                        // falls to the reset.
                        if (cursor.c.MoveNext())
                        {
                            // NULL
                            bool isNull = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType));
                            if (!isNull)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                nullToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateNotNullClause(notToken, nullToken);
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        protected virtual Miberia.AnsiSql.AST.SqlXmlPassingClause XmlPassingClause(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            // Meaning of the @fixed bits. 0x4 is set once the form without BY is chosen or has
            // been tried, 0x2 once the form without VALUE or REF is chosen or has been tried, and
            // 0x1 once REF has been tested in the current pass. A clear bit means that alternative
            // is still left to try.
            uint @fixed = 0;
            int cursorStatusOnAlternative = 0;
            Token passingToken = null;
            Token byToken = null;
            Token valueToken = null;
            IList<Miberia.AnsiSql.AST.SqlXmlPassingClauseExpr> expressions = null;
            IList<Token> separators = null;
            // Both saved tokens start null. They hold the slot values to put back when an optional
            // keyword is dropped during backtracking.
            Token savedValueToken = valueToken;
            Token savedByToken = byToken;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(cursorStatusOnAlternative);
                    return null;
                }
                // PASSING
                bool isPassing = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PASSING, this, default(RObjectType));
                // PASSING is required; without it nothing else is tried.
                if (!isPassing)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(cursorStatusOnAlternative);
                    return null;
                }
                MλMatched(cursor.c.Value);
                passingToken = cursor.c.Value;
                // This Save marks the position just after PASSING, which the BY branches restore
                // to when BY is not used.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // No token follows PASSING, so only the form without BY remains and bit 0x4 is
                    // set.
                    @fixed |= 0x00000004;
                }
                else
                {
                    // A token is present, so bit 0x4 is cleared. If BY matches below, the form
                    // without BY stays available as a later fallback.
                    @fixed &= 0xFFFFFFFB;
                    savedByToken = byToken;
                    // BY
                    bool isBy = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType));
                    if (isBy)
                    {
                        MλMatched(cursor.c.Value);
                        byToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        // The token is not BY. It is put back for the VALUE test, and the form
                        // without BY becomes the only choice.
                        cursor.c.Restore();
                        @fixed |= 0x00000004;
                        byToken = savedByToken;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
            }

            // The first pass tests for VALUE only when the cursor was allocated. Each later pass,
            // which starts after BY has been dropped, tests for it again.
            bool startValueOption = allocCursorForAlt_2;
            // Trace for PASSING x: the BY test fails on x and sets 0x4, and the VALUE test fails.
            // The REF test then fails on the same token. The keyword-free form restores to before
            // x, and the list parses x, giving a node whose byToken and valueToken are null.
            while (true)
            {
                bool trySequence = false;
                if (startValueOption)
                {
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.Restore();
                        // Nothing follows for a keyword, so the list is tried at once with no
                        // VALUE or REF, and bit 0x2 marks that form as taken.
                        @fixed |= 0x00000002;
                        trySequence = true;
                    }
                    else
                    {
                        // Each new pass clears 0x2 and 0x1, so VALUE, REF and the keyword-free
                        // form are all available again after BY has been dropped.
                        @fixed &= 0xFFFFFFFD;
                        savedValueToken = valueToken;
                        @fixed &= 0xFFFFFFFE;
                        // VALUE
                        bool isValue = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VALUE, this, default(RObjectType));
                        if (isValue)
                        {
                            MλMatched(cursor.c.Value);
                            valueToken = cursor.c.Value;
                            trySequence = true;
                        }
                        else
                        {
                            // When VALUE does not match, trySequence stays false and the inner
                            // loop goes straight to the REF test on that same token.
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                startValueOption = true;

                while (true)
                {
                    if (trySequence)
                    {
                        // The elements parsed by XmlPassingClauseExpr are collected into
                        // expressions, and the COMMA tokens between them into separators; both
                        // lists are passed by ref.
                        cursor.c.Save();
                        Fragment<Token> sequenceFragment = cursor.c.CreateFragment();
                        if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlXmlPassingClauseExpr, SqlParser>(this, ref sequenceFragment, new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlXmlPassingClauseExpr, SqlParser>((SqlParser p, Fragment<Token> s2) => p.XmlPassingClauseExpr(in s2)), Tokens._COMMA, ref expressions, ref separators, false, 1, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // Success returns whichever of byToken and valueToken the current
                            // combination kept; either one may be null.
                            return CreateXmlPassingClause(passingToken, byToken, valueToken, expressions, separators);
                        }
                        cursor.c.Rollback();
                        // If the keyword-free form has already failed, no VALUE or REF choice is
                        // left and the inner loop ends, which leaves only the BY fallback.
                        if ((@fixed & 0x00000002) != 0)
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Restore();
                    }
                    trySequence = true;
                    // REF is tested only once per pass. A match stores the REF token in valueToken
                    // and loops back to parse the list after it.
                    if ((@fixed & 0x00000001) == 0)
                    {
                        @fixed |= 0x00000001;
                        // REF
                        bool isRef = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REF, this, default(RObjectType));
                        if (isRef)
                        {
                            MλMatched(cursor.c.Value);
                            valueToken = cursor.c.Value;
                            continue;
                        }
                        MλFailed(cursor.c.Value);
                    }
                    // Last choice for this slot: Restore drops the keyword token, valueToken goes
                    // back to its saved value, and the list is tried without VALUE or REF.
                    if ((@fixed & 0x00000002) == 0)
                    {
                        @fixed |= 0x00000002;
                        cursor.c.Restore();
                        valueToken = savedValueToken;
                        continue;
                    }
                    cursor.c.Rollback();
                    break;
                }

                // When every VALUE or REF choice has failed with BY in place, the whole pass is
                // repeated without BY. If BY was never matched, the clause fails here.
                if ((@fixed & 0x00000004) == 0)
                {
                    cursor.c.Restore();
                    @fixed |= 0x00000004;
                    byToken = savedByToken;
                    continue;
                }
                cursor.c.Rollback();
                cursor.c.Reset(cursorStatusOnAlternative);
                return null;
            }
        }

        /// <summary>
        /// One element of the PASSING list: an ExprAliasWithAs match wrapped through
        /// CreateXmlPassingClauseExpr.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlXmlPassingClauseExpr XmlPassingClauseExpr(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Asts.SqlExpr expr = null;
            Asts.SqlExpr result = null;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                // ExprAliasWithAs
                expr = ExprAliasWithAs(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(expr))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = expr;
                    cursor.c.SyncParent();
                    return CreateXmlPassingClauseExpr(result);
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// COLUMNS keyword followed by a comma-separated list of XmlColumnElement. Both the keyword
        /// and the list must match, and a keyword followed by a failing list resets to the rule's
        /// start.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlXmlColumns XmlColumns(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Token columnsToken = null;
            IList<Miberia.AnsiSql.AST.SqlXmlColumnElement> columns = null;
            IList<Token> separators = null;
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // COLUMNS
                    bool isColumns = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLUMNS, this, default(RObjectType));
                    if (!isColumns)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        columnsToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> sequenceFragment = cursor.c.CreateFragment();
                        // columns receives the parsed column elements and separators the COMMA
                        // tokens between them; both are passed by ref.
                        if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlXmlColumnElement, SqlParser>(this, ref sequenceFragment, new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlXmlColumnElement, SqlParser>((SqlParser p, Fragment<Token> s2) => p.XmlColumnElement(in s2)), Tokens._COMMA, ref columns, ref separators, false, 1, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateXmlColumns(columnsToken, columns, separators);
                        }
                        cursor.c.Rollback();
                    }
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }

        /// <summary>
        /// Ordered choice between a PASSING clause and a COLUMNS clause, so only one of them is
        /// parsed per call. The PASSING form is tried first, and COLUMNS is tried from the same
        /// start only if PASSING fails.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlXmlTableFunctionOptions XmlTableFunctionOptions(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> cursor = default;
            int cursorStatusOnAlternative = 0;
            Miberia.AnsiSql.AST.SqlXmlPassingClause passingClause = null;
            Miberia.AnsiSql.AST.SqlXmlPassingClause result = null;
            // XmlPassingClause
            bool allocCursorForAlt_2 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_2)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                passingClause = XmlPassingClause(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlPassingClause>(passingClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = passingClause;
                    cursor.c.SyncParent();
                    return result;
                }
            }

            // The reset to the recorded start lets XmlColumns see the tokens that XmlPassingClause
            // rejected.
            cursor.c.Reset(cursorStatusOnAlternative);

            Miberia.AnsiSql.AST.SqlXmlColumns xmlColumns = null;
            Miberia.AnsiSql.AST.SqlXmlColumns result2 = null;
            // XmlColumns
            bool allocCursorForAlt_3 = s.MλAlloc(ref cursor);
            if (allocCursorForAlt_3)
            {
                cursorStatusOnAlternative = cursor.c.RootIndex;
                cursor.c.Save();
                xmlColumns = XmlColumns(cursor.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlColumns>(xmlColumns))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result2 = xmlColumns;
                    cursor.c.SyncParent();
                    return result2;
                }
            }

            cursor.c.Reset(cursorStatusOnAlternative);
            return null;
        }
	}
}
