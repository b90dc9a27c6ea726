/*
 * Adds vendor grammar rules to the inherited SQL parser. ValueExpressionPrimary and Type try a
 * fixed, ordered list of extra alternatives and fall back to the base rule only when all of them
 * fail; the other methods parse the keyword-led constructs those lists and other rules use. Each
 * rule allocates a cursor from its fragment and records RootIndex. It then steps over tokens with
 * MoveNext, testing keywords, and descends into sub-rules through child fragments. Save precedes
 * each sub-rule, Rollback follows its failure, Sync and Commit follow its success. Success ends in
 * SyncParent and a Create factory; failure ends in Reset to the root index and null.
 */
using System;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using A = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using T = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.Vt.Sql.Parser;
using Miberia.Vt.Sql.Ast;


namespace Miberia.Vt.Sql.Parser
{
public partial class VtParser 
	: Miberia.AnsiSql.Parser.SqlParser
{

    /// <summary>
    ///  ActivePartitionCountExpr =
    ///		ACTIVEPARTITIONCOUNT SignedNumericLiteral .
    /// </summary>
    protected virtual A.SqlExpr ActivePartitionCountExpr(in Fragment<Token> s)
    {
        // rootIndex keeps 0 unless MλAlloc succeeds, and it is the position every failure path
        // below hands to Reset.
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        Token keyword = null;
        A.SqlSignedNumericLiteral parsedLiteral = null;
        A.SqlSignedNumericLiteral literal = null;
        // When MλAlloc reports false, nothing is read and control drops straight to the Reset and
        // null return at the end.
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // A null current token counts as a mismatch, so MλMatch is never called on null.
                bool matched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._ACTIVEPARTITIONCOUNT, this, default(RObjectType));
                if (!matched)
                {
                    // Only the first token is tested and there is no other alternative, so a
                    // mismatch here ends the rule with null.
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    // Save marks the position right after the keyword so that a failed literal
                    // parse can roll back to it; the child fragment created next starts from this
                    // cursor.
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    parsedLiteral = SignedNumericLiteral(ref fragment);
                    // The literal is required: ACTIVEPARTITIONCOUNT followed by anything that
                    // SignedNumericLiteral rejects yields null after the rollback and the final
                    // Reset.
                    if (MatcherOps.MλIsFail(parsedLiteral))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        // Sync and Commit keep the tokens the literal consumed; SyncParent then
                        // runs just before the node is built, as on every success path in this
                        // file.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        literal = parsedLiteral;
                        cursor.c.SyncParent();
                        return CreateActivePartitionCountExpression(keyword, literal);
                    }
                }
            }
        }
        // Every failure path, including a failed MλAlloc or an empty fragment where MoveNext is
        // false, ends here with Reset and null.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Ordered choice for a primary value expression, where the first alternative that does not
    /// fail is returned. ActivePartitionCountExpr, RowExpression, SetExpression and NullsEqualExpr
    /// are tried in that order before base.ValueExpressionPrimary, so they take precedence wherever
    /// input could match both.
    /// </summary>
    protected override A.SqlExpr ValueExpressionPrimary(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Fragment<Token> fragment;

        A.SqlExpr activePartitionCount = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // Saving before descending lets Rollback return the cursor to this point if the
            // alternative fails.
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            activePartitionCount = ActivePartitionCountExpr(in fragment);
            if (MatcherOps.MλIsFail(activePartitionCount))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return activePartitionCount;
            }
        }
        // Resetting to the root index before the next attempt means each alternative starts
        // reading from the same token as the first.
        cursor.c.Reset(rootIndex);

        A.SqlExpr rowExpression = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            rowExpression = RowExpression(in fragment);
            if (MatcherOps.MλIsFail(rowExpression))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return rowExpression;
            }
        }
        cursor.c.Reset(rootIndex);

        A.SqlExpr setExpression = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            setExpression = SetExpression(in fragment);
            if (MatcherOps.MλIsFail(setExpression))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return setExpression;
            }
        }
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtNullsEqualExpr nullsEqual = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            nullsEqual = NullsEqualExpr(in fragment);
            if (MatcherOps.MλIsFail(nullsEqual))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return nullsEqual;
            }
        }
        cursor.c.Reset(rootIndex);

        // Reached only when all four extensions fail; the base rule receives the original fragment
        // s, not a child fragment.
        return base.ValueExpressionPrimary(in s);
    }

    /// <summary>
    /// HashSegmentationClause =
    /// 			<< out Token seg, out Token by >>
    /// 			SEGMENTED BY Expression ALL NODES ResultOffsetClause? .
    /// 		UnSegmentedClause =
    /// 			<< out Token un, out Token all, out Token nodes >>
    /// 			UNSEGMENTED ALL NODES .
    /// </summary>
    protected virtual Miberia.Vt.Sql.Ast.VtSegmentationSpec SegmentationSpec(in Fragment<Token> s)
    {
        // Two alternatives are tried in turn, first the SEGMENTED form and then the UNSEGMENTED
        // form; both use this cursor variable, which is allocated from s again for the second
        // attempt.
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token segmentedToken = null;
        Token byToken = null;
        A.SqlExpr parsedExpression = null;
        A.SqlExpr expression = null;
        Token allToken = null;
        Token nodesToken = null;
        A.SqlResultOffsetClause parsedOffsetClause = null;
        A.SqlResultOffsetClause offsetClause = null;
        // savedOffsetClause holds the value the optional offset clause falls back to, null here,
        // when ResultOffsetClause does not match.
        A.SqlResultOffsetClause savedOffsetClause = offsetClause;
        Fragment<Token> fragment;
        // ok threads through the SEGMENTED sequence: each step runs only while every earlier step
        // succeeded, so the first mismatch skips all later ones.
        bool ok = true;
        bool offsetParsed = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            ok = cursor.c.MoveNext();
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._SEGMENTED, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    segmentedToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                ok = cursor.c.MoveNext();
            }
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    byToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The segmentation expression is required. A failure rolls back to the point after
                // BY and clears ok, so ALL and NODES are never checked and the UNSEGMENTED branch
                // gets its turn.
                parsedExpression = Expression(ref fragment);
                if (MatcherOps.MλIsFail(parsedExpression))
                {
                    cursor.c.Rollback();
                    ok = false;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    expression = parsedExpression;
                }
            }
            if (ok)
            {
                ok = cursor.c.MoveNext();
            }
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    allToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                ok = cursor.c.MoveNext();
            }
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._NODES, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    nodesToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                // The optional clause gets two Save calls: one is answered by Rollback or Commit
                // right after the attempt, and the other by Restore below when no clause was
                // parsed. A missing offset clause therefore never clears ok.
                cursor.c.Save();
                savedOffsetClause = offsetClause;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                parsedOffsetClause = ResultOffsetClause(ref fragment);
                if (MatcherOps.MλIsFail(parsedOffsetClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    offsetClause = parsedOffsetClause;
                    offsetParsed = true;
                }
            }
        }
        // Example: for SEGMENTED BY HASH(a) ALL NODES with no offset clause after it,
        // ResultOffsetClause fails, offsetParsed stays false, Restore runs and the node gets a
        // null offset clause; a matching clause is committed and passed through instead.
        if (ok)
        {
            if (!offsetParsed)
            {
                cursor.c.Restore();
                offsetClause = savedOffsetClause;
            }
            cursor.c.SyncParent();
            return CreateHashSegmentationClause(segmentedToken, byToken, expression, allToken, nodesToken, offsetClause);
        }
        // Any failure in the SEGMENTED sequence lands here; Reset returns to the root index before
        // the UNSEGMENTED alternative starts over from the first token.
        cursor.c.Reset(rootIndex);

        Token unsegmentedToken = null;
        Token unsegmentedAllToken = null;
        Token unsegmentedNodesToken = null;
        // unsegmentedOk starts false, unlike ok, so a failed allocation here leads straight to the
        // final Reset and null.
        bool unsegmentedOk = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            unsegmentedOk = cursor.c.MoveNext();
            if (unsegmentedOk)
            {
                unsegmentedOk = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNSEGMENTED, this, default(RObjectType));
                if (unsegmentedOk)
                {
                    this.MλMatched(cursor.c.Value);
                    unsegmentedToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (unsegmentedOk)
            {
                unsegmentedOk = cursor.c.MoveNext();
            }
            if (unsegmentedOk)
            {
                unsegmentedOk = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType));
                if (unsegmentedOk)
                {
                    this.MλMatched(cursor.c.Value);
                    unsegmentedAllToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (unsegmentedOk)
            {
                unsegmentedOk = cursor.c.MoveNext();
            }
            if (unsegmentedOk)
            {
                unsegmentedOk = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._NODES, this, default(RObjectType));
                if (unsegmentedOk)
                {
                    this.MλMatched(cursor.c.Value);
                    unsegmentedNodesToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        // Example: UNSEGMENTED ALL NODES fails the first branch at its first token and then
        // matches all three tokens here; UNSEGMENTED ALL followed by any other token ends in Reset
        // and null.
        if (unsegmentedOk)
        {
            cursor.c.SyncParent();
            return CreateUnsegmentedClause(unsegmentedToken, unsegmentedAllToken, unsegmentedNodesToken);
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// LongVarbinaryType =
    /// 			LONG VARBINARY DataTypeSize? .
    /// </summary>
    protected virtual Miberia.Vt.Sql.Ast.VtLongVarbinaryType LongVarbinaryType(in Fragment<Token> s)
    {
        // Two required keywords are followed by an optional size, and only a keyword mismatch can
        // make this rule fail.
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token longToken = null;
        Token typeToken = null;
        A.SqlDataTypeSize parsedSize = null;
        A.SqlDataTypeSize size = null;
        A.SqlDataTypeSize savedSize = size;
        bool ok = true;
        // sizeParsed is set only when DataTypeSize returns a result that is neither a failure nor
        // null.
        bool sizeParsed = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            ok = cursor.c.MoveNext();
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(T._LONG, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    longToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                ok = cursor.c.MoveNext();
            }
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(T._VARBINARY, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    typeToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                // As in SegmentationSpec, two Save calls precede the optional part: one is paired
                // with Rollback or Commit here, and the other with Restore below.
                cursor.c.Save();
                savedSize = size;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                parsedSize = DataTypeSize(ref fragment);
                if (MatcherOps.MλIsFail(parsedSize))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A committed but null result is treated like no size: size keeps its saved
                    // value and Restore still runs below.
                    if (parsedSize is not null)
                    {
                        size = parsedSize;
                        sizeParsed = true;
                    }
                }
            }
        }
        // Reached by a LONG or VARBINARY mismatch or by running out of tokens before VARBINARY.
        if (!ok)
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        // Example: LONG VARBINARY with a size after it keeps the committed size, while LONG
        // VARBINARY with no size gets Restore and a null size.
        if (!sizeParsed)
        {
            cursor.c.Restore();
            size = savedSize;
        }
        cursor.c.SyncParent();
        return CreateLongVarbinaryType(longToken, typeToken, size);
    }

    /// <summary>
    /// LongVarcharType =
    /// 			LONG VARCHAR DataTypeSize? .
    /// </summary>
    protected virtual Miberia.Vt.Sql.Ast.VtLongVarcharType LongVarcharType(in Fragment<Token> s)
    {
        // Mirrors LongVarbinaryType step for step; it differs only in expecting VARCHAR after LONG
        // and in the factory it calls.
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token longToken = null;
        Token typeToken = null;
        A.SqlDataTypeSize parsedSize = null;
        A.SqlDataTypeSize size = null;
        A.SqlDataTypeSize savedSize = size;
        bool ok = true;
        bool sizeParsed = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            ok = cursor.c.MoveNext();
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(T._LONG, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    longToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                ok = cursor.c.MoveNext();
            }
            if (ok)
            {
                ok = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(T._VARCHAR, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    typeToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (ok)
            {
                cursor.c.Save();
                savedSize = size;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                parsedSize = DataTypeSize(ref fragment);
                if (MatcherOps.MλIsFail(parsedSize))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (parsedSize is not null)
                    {
                        size = parsedSize;
                        sizeParsed = true;
                    }
                }
            }
        }
        if (!ok)
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        if (!sizeParsed)
        {
            cursor.c.Restore();
            size = savedSize;
        }
        cursor.c.SyncParent();
        return CreateLongVarcharType(longToken, typeToken, size);
    }

    /// <summary>
    /// A single-keyword rule: it consumes just the REFCURSOR token and calls no sub-rule, so the
    /// cursor needs no Save, Commit or Rollback.
    /// </summary>
    protected virtual Miberia.Vt.Sql.Ast.VtRefCursorType RefCursorType(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token keyword = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool matched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._REFCURSOR, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    // The keyword alone is the whole match, so SyncParent follows directly after
                    // it.
                    cursor.c.SyncParent();
                    return CreateRefCursorType(keyword);
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Ordered choice for data types: eight vendor alternatives are tried before base.Type, each in
    /// its own allocation. Order matters where inputs overlap: both LONG rules begin with LONG, and
    /// the first one to match wins.
    /// </summary>
    protected override A.SqlDataType Type(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Fragment<Token> fragment;

        Miberia.Vt.Sql.Ast.VtLongVarbinaryType longVarbinaryType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            longVarbinaryType = LongVarbinaryType(in fragment);
            if (MatcherOps.MλIsFail(longVarbinaryType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return longVarbinaryType;
            }
        }
        // A LONG VARCHAR input fails the first alternative at its second keyword, is reset here,
        // and is then matched by LongVarcharType.
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtLongVarcharType longVarcharType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            longVarcharType = LongVarcharType(in fragment);
            if (MatcherOps.MλIsFail(longVarcharType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return longVarcharType;
            }
        }
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtArrayType arrayType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            arrayType = ArrayType(in fragment);
            if (MatcherOps.MλIsFail(arrayType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return arrayType;
            }
        }
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtMapType mapType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            mapType = MapType(in fragment);
            if (MatcherOps.MλIsFail(mapType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return mapType;
            }
        }
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtRowType rowType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            rowType = RowType(in fragment);
            if (MatcherOps.MλIsFail(rowType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return rowType;
            }
        }
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtSetType setType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            setType = SetType(in fragment);
            if (MatcherOps.MλIsFail(setType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return setType;
            }
        }
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtRefCursorType refCursorType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            refCursorType = RefCursorType(in fragment);
            if (MatcherOps.MλIsFail(refCursorType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return refCursorType;
            }
        }
        cursor.c.Reset(rootIndex);

        Miberia.Vt.Sql.Ast.VtCanonicalFloatVarcharType canonicalFloatVarcharType = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            canonicalFloatVarcharType = CanonicalFloatVarchar(in fragment);
            if (MatcherOps.MλIsFail(canonicalFloatVarcharType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return canonicalFloatVarcharType;
            }
        }
        cursor.c.Reset(rootIndex);

        // Only reached when all eight alternatives fail; base.Type then parses from the original
        // fragment s.
        return base.Type(in s);
    }

    /// <summary>
    /// Has the same one-keyword shape as RefCursorType, matching CANONICALFLOATVARCHAR and ending
    /// in Reset and null on any other token or when MoveNext finds no token.
    /// </summary>
    protected virtual Miberia.Vt.Sql.Ast.VtCanonicalFloatVarcharType CanonicalFloatVarchar(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token keyword = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool matched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._CANONICALFLOATVARCHAR, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateCanonicalFloatVarcharType(keyword);
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
}
}
