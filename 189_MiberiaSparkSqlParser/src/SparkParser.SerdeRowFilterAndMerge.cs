/*
 * Parses Spark SQL clauses for SET SERDE, row filters, MERGE insert and update actions and
 * position identifiers; each rule takes a token Fragment and returns an AST node, or null when it
 * does not match. Each rule opens a cursor with MλAlloc and records RootIndex. It then reads
 * tokens with MoveNext and MλMatch, or calls sub-rules on CreateFragment between Save and either
 * Rollback or Sync plus Commit. On success it calls SyncParent and builds the node through a
 * Create factory; on failure it Resets to the recorded index. DropRowFilter and RowFilterStatement
 * reuse RowFilter, SetRowFilter wraps RowFilterStatement, and MergeQuerySpecification falls back
 * to the base parser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using AnyTypeMatchOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatchOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

#pragma warning disable 1591

namespace Miberia.Spark.Sql.Parser
{
    public partial class SparkParser
    {
        /// <summary>
        /// Matches SET, SERDE, a literal class name and an optional WITH SERDEPROPERTIES group. For
        /// SET SERDE 'cls' with nothing after it, the properties call fails, _Group5_ stays null
        /// and the node is still built. If the class name is missing or is not a SqlLiteralExpr,
        /// the cursor is Reset to __currentPos and null is returned.
        /// </summary>
        protected virtual SparkSetSerde SetSerde(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            Token _SET1_ = null;
            Token _SERDE2_ = null;
            SqlExpr _ClassName3_;
            SqlLiteralExpr _ClassName3i_ = null;
            SparkWithSerdeProperties _WithSerdeProperties4_;
            SparkWithSerdeProperties _Group5_ = null;
            if (!s.MλAlloc(ref __state))
            {
                __state.c.Restore();
                __state.c.SyncParent();
                return CreateSetSerde(_SET1_, _SERDE2_, _ClassName3i_, _Group5_);
            }
            // __currentPos keeps the starting root index so that every failure branch below can
            // Reset the cursor to where this rule began.
            __currentPos = __state.c.RootIndex;
            if (__state.c.MoveNext())
            {
                // Because of the null-conditional call and the != true test, a missing token
                // counts as a mismatch, so MλFailed is then called with a null Value.
                if (__state.c.Value?.MλMatch<RObjectType>(Tokens._SET, this, default) != true)
                {
                    MλFailed(__state.c.Value);
                }
                else
                {
                    MλMatched(__state.c.Value);
                    _SET1_ = __state.c.Value;
                    if (__state.c.MoveNext())
                    {
                        if (__state.c.Value?.MλMatch<RObjectType>(Tokens._SERDE, this, default) != true)
                        {
                            MλFailed(__state.c.Value);
                        }
                        else
                        {
                            MλMatched(__state.c.Value);
                            _SERDE2_ = __state.c.Value;
                            // Save is paired with Rollback when LiteralExpression fails and with
                            // Sync and Commit when it succeeds; the same bracket surrounds every
                            // sub-rule call in this file.
                            __state.c.Save();
                            _ClassName3_ = LiteralExpression(__state.c.CreateFragment());
                            if (AnyTypeMatchOps.MλIsFail(_ClassName3_))
                            {
                                __state.c.Rollback();
                            }
                            else
                            {
                                __state.c.Sync();
                                __state.c.Commit();
                                // LiteralExpression returns a general SqlExpr, but only a
                                // SqlLiteralExpr is accepted as the class name. Any other result
                                // falls through to the Reset at the end, even though it was
                                // already committed.
                                _ClassName3i_ = _ClassName3_ as SqlLiteralExpr;
                                if (_ClassName3i_ is not null)
                                {
                                    // Save is called twice here. On failure both Rollback and
                                    // Restore run; on success Sync and Commit run. Either way the
                                    // rule goes on to return, which makes the properties group
                                    // optional.
                                    __state.c.Save();
                                    __state.c.Save();
                                    _WithSerdeProperties4_ = WithSerdeProperties(__state.c.CreateFragment());
                                    if (AnyTypeMatchOps.MλIsFail(_WithSerdeProperties4_))
                                    {
                                        __state.c.Rollback();
                                        __state.c.Restore();
                                    }
                                    else
                                    {
                                        __state.c.Sync();
                                        __state.c.Commit();
                                        _Group5_ = _WithSerdeProperties4_;
                                    }
                                    __state.c.SyncParent();
                                    return CreateSetSerde(_SET1_, _SERDE2_, _ClassName3i_, _Group5_);
                                }
                            }
                        }
                    }
                }
            }
            // Reached when any token or sub-rule above fails; Reset moves the cursor back to
            // __currentPos before null reports no match.
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Matches WITH, SERDEPROPERTIES and a parenthesized value expression, as in WITH
        /// SERDEPROPERTIES ('k' = 'v'); returns null if any part is missing.
        /// </summary>
        protected virtual SparkWithSerdeProperties WithSerdeProperties(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            Token _WITH1_ = null;
            Token _SERDEPROPERTIES2_ = null;
            SqlExpr _PropertiesList3_;
            SqlParenthesizedExpr _ParenthesizedValueExpression3i_;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                if (__state.c.MoveNext())
                {
                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._WITH, this, default) != true)
                    {
                        MλFailed(__state.c.Value);
                    }
                    else
                    {
                        MλMatched(__state.c.Value);
                        _WITH1_ = __state.c.Value;
                        if (__state.c.MoveNext())
                        {
                            if (__state.c.Value?.MλMatch<RObjectType>(Tokens._SERDEPROPERTIES, this, default) != true)
                            {
                                MλFailed(__state.c.Value);
                            }
                            else
                            {
                                MλMatched(__state.c.Value);
                                _SERDEPROPERTIES2_ = __state.c.Value;
                                __state.c.Save();
                                // base.ParenthesizedValueExpression is called explicitly, so any
                                // override of that rule in SparkParser is bypassed here. The
                                // result must also be a SqlParenthesizedExpr, or the rule fails.
                                _PropertiesList3_ = base.ParenthesizedValueExpression(__state.c.CreateFragment());
                                if (AnyTypeMatchOps.MλIsFail(_PropertiesList3_))
                                {
                                    __state.c.Rollback();
                                }
                                else
                                {
                                    __state.c.Sync();
                                    __state.c.Commit();
                                    _ParenthesizedValueExpression3i_ = _PropertiesList3_ as SqlParenthesizedExpr;
                                    if (_ParenthesizedValueExpression3i_ is not null)
                                    {
                                        __state.c.SyncParent();
                                        // CreateWithSerdeProperties receives both keyword tokens
                                        // and the parenthesized list; SetSerde stores this node in
                                        // _Group5_.
                                        return CreateWithSerdeProperties(_WITH1_, _SERDEPROPERTIES2_, _ParenthesizedValueExpression3i_);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Matches exactly the two tokens ROW and FILTER and builds a node from them. It calls no
        /// sub-rule, so it has no Save bracket.
        /// </summary>
        protected SparkRowFilter RowFilter(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            Token _ROW1_ = null;
            Token _FILTER2_ = null;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                if (__state.c.MoveNext())
                {
                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._ROW, this, default) != true)
                    {
                        MλFailed(__state.c.Value);
                    }
                    else
                    {
                        MλMatched(__state.c.Value);
                        _ROW1_ = __state.c.Value;
                        if (__state.c.MoveNext())
                        {
                            if (__state.c.Value?.MλMatch<RObjectType>(Tokens._FILTER, this, default) != true)
                            {
                                MλFailed(__state.c.Value);
                            }
                            else
                            {
                                MλMatched(__state.c.Value);
                                _FILTER2_ = __state.c.Value;
                                // SyncParent runs only after both tokens have matched; a lone ROW
                                // falls through to the Reset and yields null.
                                __state.c.SyncParent();
                                return CreateRowFilter(_ROW1_, _FILTER2_);
                            }
                        }
                    }
                }
            }
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Wraps RowFilter: the ROW FILTER node is passed to CreateDropRowFilter, so this rule
        /// accepts exactly the same two tokens.
        /// </summary>
        protected SparkDropRowFilter DropRowFilter(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            SparkRowFilter _RowFilter1_;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                __state.c.Save();
                // The node RowFilter builds from this fragment is kept through Sync and Commit
                // only when it passes the AnyTypeMatchOps fail check.
                _RowFilter1_ = RowFilter(__state.c.CreateFragment());
                if (AnyTypeMatchOps.MλIsFail(_RowFilter1_))
                {
                    __state.c.Rollback();
                }
                else
                {
                    __state.c.Sync();
                    __state.c.Commit();
                    __state.c.SyncParent();
                    return CreateDropRowFilter(_RowFilter1_);
                }
            }
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Matches ROW FILTER, a filter name, ON and a parenthesized, comma-separated list of
        /// names, for example ROW FILTER f ON (a, b). Each step runs only after the previous one
        /// has matched, so the nesting follows the token order.
        /// </summary>
        protected SparkRowFilterStatement RowFilterStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            SparkRowFilter _RowFilter1_ = null;
            SqlName _Identifier2_ = null;
            Token _ON3_ = null;
            Token _LPAR4_ = null;
            IList<SqlName> _Identifier5_ = null;
            IList<Token> _COMMA6_ = null;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                __state.c.Save();
                // RowFilter consumes the ROW FILTER prefix, so the Name call below starts at the
                // filter's identifier.
                _RowFilter1_ = RowFilter(__state.c.CreateFragment());
                if (AnyTypeMatchOps.MλIsFail(_RowFilter1_))
                {
                    __state.c.Rollback();
                }
                else
                {
                    __state.c.Sync();
                    __state.c.Commit();
                    __state.c.Save();
                    // Name parses the filter's identifier; a failed Name is rolled back and leads
                    // to the Reset at the end.
                    _Identifier2_ = Name(__state.c.CreateFragment());
                    if (AnyTypeMatchOps.MλIsFail(_Identifier2_))
                    {
                        __state.c.Rollback();
                    }
                    else
                    {
                        __state.c.Sync();
                        __state.c.Commit();
                        if (__state.c.MoveNext())
                        {
                            if (__state.c.Value?.MλMatch<RObjectType>(Tokens._ON, this, default) != true)
                            {
                                MλFailed(__state.c.Value);
                            }
                            else
                            {
                                MλMatched(__state.c.Value);
                                _ON3_ = __state.c.Value;
                                if (__state.c.MoveNext())
                                {
                                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, default) != true)
                                    {
                                        MλFailed(__state.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(__state.c.Value);
                                        _LPAR4_ = __state.c.Value;
                                        __state.c.Save();
                                        // Seq reads Name elements separated by _COMMA tokens into
                                        // _Identifier5_ and _COMMA6_ through ref, with bounds 1
                                        // and int.MaxValue. The lambda sends each element fragment
                                        // to this parser's Name rule. Seq's result is tested as a
                                        // bool with NullableMatchOps, unlike the AnyTypeMatchOps
                                        // checks used on nodes.
                                        if (NullableMatchOps.MλIsFail<bool>(Seq(this, __state.c.CreateFragment(), new BaseParser.SequenceElementParser<SqlName, SparkParser>((p, s2) => {return p.Name(s2);}), Tokens._COMMA, ref _Identifier5_, ref _COMMA6_, false, 1, int.MaxValue)))
                                        {
                                            __state.c.Rollback();
                                        }
                                        else
                                        {
                                            __state.c.Sync();
                                            __state.c.Commit();
                                            if (__state.c.MoveNext())
                                            {
                                                // The closing _RPAR must follow the list directly;
                                                // anything else ends in Reset and null.
                                                if (__state.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, default) != true)
                                                {
                                                    MλFailed(__state.c.Value);
                                                }
                                                else
                                                {
                                                    MλMatched(__state.c.Value);
                                                    __state.c.SyncParent();
                                                    return CreateRowFilterStatement(_RowFilter1_, _Identifier2_, _ON3_, _LPAR4_, _Identifier5_, _COMMA6_, _LPAR4_);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Matches SET followed by a full row filter statement; the SET token and the statement
        /// node go to CreateSetRowFilter.
        /// </summary>
        protected virtual SparkSetRowFilter SetRowFilter(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            Token _SET1_ = null;
            SparkRowFilterStatement _RowFilterStatement2_;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                if (__state.c.MoveNext())
                {
                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._SET, this, default) != true)
                    {
                        MλFailed(__state.c.Value);
                    }
                    else
                    {
                        MλMatched(__state.c.Value);
                        _SET1_ = __state.c.Value;
                        __state.c.Save();
                        // RowFilterStatement begins with its own ROW FILTER, so the full text
                        // accepted here is SET ROW FILTER name ON (names).
                        _RowFilterStatement2_ = RowFilterStatement(__state.c.CreateFragment());
                        if (AnyTypeMatchOps.MλIsFail(_RowFilterStatement2_))
                        {
                            __state.c.Rollback();
                        }
                        else
                        {
                            __state.c.Sync();
                            __state.c.Commit();
                            __state.c.SyncParent();
                            return CreateSetRowFilter(_SET1_, _RowFilterStatement2_);
                        }
                    }
                }
            }
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Overrides the base rule by first trying the Spark INSERT _TIMES form. Only if that fails
        /// does it Reset and hand the original fragment s to base.MergeQuerySpecification, so the
        /// Spark form is tried before any base form.
        /// </summary>
        protected override SqlMergeQuerySpecification MergeQuerySpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            SqlMergeQuerySpecification _MergeInsertSpecification1_;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                __state.c.Save();
                _MergeInsertSpecification1_ = SparkMergeInsertSpecification(__state.c.CreateFragment());
                if (AnyTypeMatchOps.MλIsFail(_MergeInsertSpecification1_))
                {
                    __state.c.Rollback();
                }
                else
                {
                    __state.c.Sync();
                    __state.c.Commit();
                    __state.c.SyncParent();
                    // The Spark result is returned as it is, with no factory call, because
                    // SparkMergeInsertSpecification has already built the
                    // SqlMergeQuerySpecification.
                    return _MergeInsertSpecification1_;
                }
            }
            __state.c.Reset(__currentPos);
            return base.MergeQuerySpecification(in s);
        }

        /// <summary>
        /// Tries two alternatives in order: UPDATE SET _TIMES, then UPDATE SET followed by an
        /// expression list. The first passes null for both list slots of
        /// CreateMergeUpdateSpecification, and the second passes null for the _TIMES slot.
        /// </summary>
        protected override SqlMergeUpdateSpecification MergeUpdateSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            Token _UPDATE1_ = null;
            Token _SET2_ = null;
            Token _TIMES3_ = null;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                if (__state.c.MoveNext())
                {
                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._UPDATE, this, default) != true)
                    {
                        MλFailed(__state.c.Value);
                    }
                    else
                    {
                        MλMatched(__state.c.Value);
                        _UPDATE1_ = __state.c.Value;
                        if (__state.c.MoveNext())
                        {
                            if (__state.c.Value?.MλMatch<RObjectType>(Tokens._SET, this, default) != true)
                            {
                                MλFailed(__state.c.Value);
                            }
                            else
                            {
                                MλMatched(__state.c.Value);
                                _SET2_ = __state.c.Value;
                                if (__state.c.MoveNext())
                                {
                                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._TIMES, this, default) != true)
                                    {
                                        MλFailed(__state.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(__state.c.Value);
                                        _TIMES3_ = __state.c.Value;
                                        __state.c.SyncParent();
                                        return CreateMergeUpdateSpecification(_UPDATE1_, _SET2_, _TIMES3_, null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reset moves the cursor back to the start before the second alternative. MλAlloc is
            // called again on the same fragment s, so both alternatives read from the first token.
            __state.c.Reset(__currentPos);

            // _Update1_ is a separate local from _UPDATE1_, while _SET2_ is reused and is
            // overwritten once SET matches again.
            Token _Update1_ = null;
            IList<SqlExpr> _ExpressionList3_ = null;
            IList<Token> _Items4_ = null;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                if (__state.c.MoveNext())
                {
                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._UPDATE, this, default) != true)
                    {
                        MλFailed(__state.c.Value);
                    }
                    else
                    {
                        MλMatched(__state.c.Value);
                        _Update1_ = __state.c.Value;
                        if (__state.c.MoveNext())
                        {
                            if (__state.c.Value?.MλMatch<RObjectType>(Tokens._SET, this, default) != true)
                            {
                                MλFailed(__state.c.Value);
                            }
                            else
                            {
                                MλMatched(__state.c.Value);
                                _SET2_ = __state.c.Value;
                                __state.c.Save();
                                // ExpressionList reports success through its bool result and
                                // returns the expressions and their separator tokens through out
                                // parameters. Both the bool and the list must pass their fail
                                // checks before Commit; Sync has already run once the bool passes.
                                if (!NullableMatchOps.MλIsFail<bool>(ExpressionList(__state.c.CreateFragment(), out _ExpressionList3_, out _Items4_)))
                                {
                                    __state.c.Sync();
                                    if (!AnyTypeMatchOps.MλIsFail(_ExpressionList3_))
                                    {
                                        __state.c.Commit();
                                        __state.c.SyncParent();
                                        return CreateMergeUpdateSpecification(_Update1_, _SET2_, null, _ExpressionList3_, _Items4_);
                                    }
                                }
                                // Both failure paths of the expression list reach this Rollback,
                                // after which the Reset below leads to null.
                                __state.c.Rollback();
                            }
                        }
                    }
                }
            }
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Matches INSERT followed by _TIMES and builds the insert action through
        /// CreateMergeInsertSpecification. Being virtual, it is the rule MergeQuerySpecification
        /// tries before the base forms.
        /// </summary>
        protected virtual SqlMergeQuerySpecification SparkMergeInsertSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            Token _INSERT1_ = null;
            Token _TIMES2_ = null;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                if (__state.c.MoveNext())
                {
                    if (__state.c.Value?.MλMatch<RObjectType>(Tokens._INSERT, this, default) != true)
                    {
                        MλFailed(__state.c.Value);
                    }
                    else
                    {
                        MλMatched(__state.c.Value);
                        _INSERT1_ = __state.c.Value;
                        if (__state.c.MoveNext())
                        {
                            if (__state.c.Value?.MλMatch<RObjectType>(Tokens._TIMES, this, default) != true)
                            {
                                MλFailed(__state.c.Value);
                            }
                            else
                            {
                                MλMatched(__state.c.Value);
                                _TIMES2_ = __state.c.Value;
                                __state.c.SyncParent();
                                return CreateMergeInsertSpecification(_INSERT1_, _TIMES2_);
                            }
                        }
                    }
                }
            }
            __state.c.Reset(__currentPos);
            return null;
        }

        /// <summary>
        /// Tries PositionIdentifierFirst, then PositionIdentifierAfter, each from the rule's
        /// starting position. The first one that matches is returned, so if both could match, the
        /// First form wins. Either result is returned through the SparkPositionIdentifier return
        /// type.
        /// </summary>
        protected virtual SparkPositionIdentifier PositionIdentifier(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> __state = default;
            int __currentPos = 0;
            SparkPositionIdentifierFirst _Group1_;
            SparkPositionIdentifierAfter _Group1After_;
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                __state.c.Save();
                _Group1_ = PositionIdentifierFirst(__state.c.CreateFragment());
                if (AnyTypeMatchOps.MλIsFail(_Group1_))
                {
                    __state.c.Rollback();
                }
                else
                {
                    __state.c.Sync();
                    __state.c.Commit();
                    __state.c.SyncParent();
                    return _Group1_;
                }
            }
            // Reset to __currentPos before the second attempt, so PositionIdentifierAfter does not
            // start where the failed first attempt left the cursor.
            __state.c.Reset(__currentPos);
            if (s.MλAlloc(ref __state))
            {
                __currentPos = __state.c.RootIndex;
                __state.c.Save();
                _Group1After_ = PositionIdentifierAfter(__state.c.CreateFragment());
                if (AnyTypeMatchOps.MλIsFail(_Group1After_))
                {
                    __state.c.Rollback();
                }
                else
                {
                    __state.c.Sync();
                    __state.c.Commit();
                    __state.c.SyncParent();
                    return _Group1After_;
                }
            }
            // Neither form matched; as in every rule here, the cursor is Reset and null reports no
            // match.
            __state.c.Reset(__currentPos);
            return null;
        }
    }
}
