/*
 * Parses row value predicands and explicit row value constructors. RowValuePredicand is an ordered
 * choice between RowValueConstructorPredicand and RowValuePredicandSpecialCase. Those two,
 * together with RowValueConstructorElement, RowValueSpecialCase and RowValuePredicandName, are
 * single-step wrappers that run one sub-rule (Expression, or Name) on a child fragment and pass
 * its result to a Create factory. ExplicitRowValueConstructor is the one multi-token rule: it
 * reads a parenthesised list of at least two elements, collects elements and commas in separate
 * lists, and uses nested Save/Commit/Rollback pairs so a partial final iteration can be undone. On
 * failure each rule resets the cursor to its root index and yields null.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
namespace Miberia.AnsiSql.Parser;

#pragma warning restore 219
#nullable disable

partial class SqlParser
{
    // RowValuePredicand :=
    //      RowValueConstructorPredicand 
    //      | RowValuePredicandSpecialCase
    protected virtual SqlRowValuePredicand RowValuePredicand(in Fragment<Token> s)
    {
        // RowValueConstructorPredicand
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.RowValueConstructorPredicand(_ms.CreateFragment());
                // When the first alternative fails, its saved position is dropped and the cursor
                // reset, so RowValuePredicandSpecialCase is tried from the same starting token.
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    SqlRowValueConstructorPredicand _mt = _mv;
                    _ms.SyncParent();
                    return _mt;
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }

        // RowValuePredicandSpecialCase
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.RowValuePredicandSpecialCase(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    SqlRowValuePredicandSpecialCase _mt = _mv;
                    _ms.SyncParent();
                    return _mt;
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }

    // RowValuePredicandSpecialCase :=
    //      RowValueSpecialCase
    protected virtual SqlRowValuePredicandSpecialCase RowValuePredicandSpecialCase(in Fragment<Token> s)
    {
        // RowValueSpecialCase
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.RowValueSpecialCase(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    
                    _ms.SyncParent();
                    // The matched RowValueSpecialCase is wrapped by
                    // CreateRowValuePredicandSpecialCase to give this rule's return type.
                    return CreateRowValuePredicandSpecialCase(_mv);
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }

    // RowValueConstructorPredicand :=
    //      Expression 
    protected virtual SqlRowValueConstructorPredicand RowValueConstructorPredicand(in Fragment<Token> s)
    {
        // Expression
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.Expression(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    _ms.SyncParent();
                    // A successful Expression becomes a constructor predicand through
                    // CreateRowValueConstructorPredicandValueExpression.
                    return CreateRowValueConstructorPredicandValueExpression(_mv);
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }

    // ExplicitRowValueConstructor :=
    //      '(' RowValueConstructorElement (',' RowValueConstructorElement)+ ')'
    protected virtual SqlExplicitRowValueConstructor ExplicitRowValueConstructor(in Fragment<Token> s)
    {
        CursorForFragment<Token> _ms;
        if (s.λAlloc(out _ms))
        {
            var _mp = _ms.RootIndex;
            Token _lpar = default;
            IList<SqlRowValueConstructorElement> _rowvalues = default;
            IList<Token> _commas = default;
            Token _rpar = default;
            // _len0 snapshots how many elements and commas were bound before each loop iteration,
            // so a half-finished iteration can be trimmed afterwards; both counts start at zero.
            var _len0 = new /* anonymous */{
                rvce = 0, 
                commas = 0, 
            };
            // Sequence 0
            {
                if (!_ms.MoveNext())
                    goto Exit0;
                // LPAR
                if (!_ms.Value.λMatch<RObjectType>(Tokens._LPAR, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit0;
                }
                this.λMatched(_ms.Value);
                _lpar = _ms.Value;
                _ms.Save();
                // RowValueConstructorElement
                var _mx = this.RowValueConstructorElement(
                    _ms.CreateFragment());
                if (_mx.λIsFail())
                {
                    _ms.Rollback();
                    goto Exit0;
                }
                _ms.Sync();
                _ms.Commit();
                // The first element and the first comma-element pair are mandatory, so any failure
                // before the loop resets to the root index and returns null; "(a)" fails at the
                // comma test.
                MatcherOps.AddBinding(ref _rowvalues, _mx);
                // Loop 1
                if (!_ms.MoveNext())
                    goto Exit0;
                // COMMA
                if (!_ms.Value.λMatch<RObjectType>(Tokens._COMMA, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit0;
                }
                this.λMatched(_ms.Value);
                MatcherOps.AddBinding(ref _commas, _ms.Value);
                _ms.Save();
                // RowValueConstructorElement
                var _mz = this.RowValueConstructorElement(
                    _ms.CreateFragment());
                if (_mz.λIsFail())
                {
                    _ms.Rollback();
                    goto Exit0;
                }
                _ms.Sync();
                _ms.Commit();
                MatcherOps.AddBinding(ref _rowvalues, _mz);
                // Loop 2
                while (true)
                {
                    // This Save at the top of each iteration marks the position before the
                    // optional comma; the second Commit of a full iteration matches it, and the
                    // Rollback at Exit3 matches it when the iteration stops.
                    _ms.Save();
                    // If input ends here the trimming is skipped and the Rollback at Exit3 runs,
                    // after which the RPAR step also finds no token and the rule fails.
                    if (!_ms.MoveNext())
                        goto Exit3;

                    // Taken after the cursor has moved but before anything is bound in this
                    // iteration, so it records the list sizes left by the last complete iteration.
                    _len0 = new /* anonymous */{
                        rvce = _rowvalues?.Count ?? 0, 
                        commas = _commas?.Count ?? 0, 
                    };
                    // COMMA
                    if (!_ms.Value.λMatch<RObjectType>(Tokens._COMMA, this))
                    {
                        this.λFailed(_ms.Value);
                        // A non-comma token, normally ')', ends the loop with nothing bound in
                        // this iteration.
                        break;
                    }
                    this.λMatched(_ms.Value);
                    MatcherOps.AddBinding(ref _commas, _ms.Value);
                    _ms.Save();
                    // RowValueConstructorElement
                    var _na = this.RowValueConstructorElement(
                        _ms.CreateFragment());
                    if (_na.λIsFail())
                    {
                        // This Rollback pairs with the Save before the element; the Save from the
                        // loop top stays open for Exit3.
                        _ms.Rollback();
                        break;
                    }
                    _ms.Sync();
                    _ms.Commit();
                    MatcherOps.AddBinding(ref _rowvalues, _na);
                    // Two Commits close both Saves of this iteration: the one before the element
                    // and the one at the loop top.
                    _ms.Commit();
                }
                // Trimming removes a comma bound by an iteration whose element then failed. For
                // "(a, b, c)" the lists hold 3 elements and 2 commas when ')' breaks the loop and
                // _len0 is {3, 2}, so nothing changes; for "(a, b, c, )" the third comma is
                // dropped, again leaving {3, 2}.
                MatcherOps.SetLength(_rowvalues, _len0.rvce);
                MatcherOps.SetLength(_commas, _len0.commas);
             // Rolling back to the loop-top Save re-reads the token that stopped the loop, so ')'
             // is matched by the RPAR step below; in the trailing-comma case that token is the ','
             // and RPAR fails.
             Exit3:
                _ms.Rollback();
                // RPAR
                if (!_ms.MoveNext())
                    goto Exit0;
                if (!_ms.Value.λMatch<RObjectType>(Tokens._RPAR, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit0;
                }
                this.λMatched(_ms.Value);
                _rpar = _ms.Value;
                
                _ms.SyncParent();
                // The factory receives the parenthesis and comma tokens alongside the element
                // list.
                return CreateExplicitRowValueConstructorList(_lpar, _rowvalues, _commas, _rpar);
            Exit0:
                _ms.Reset(_mp);
            }
        }
        return null;
    }

    // RowValueConstructorElement :=
    //      Expression 
    protected virtual SqlRowValueConstructorElement RowValueConstructorElement(in Fragment<Token> s)
    {
        // Expression
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.Expression(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    
                    _ms.SyncParent();
                    // Same single-step pattern as RowValueConstructorPredicand; each list item of
                    // ExplicitRowValueConstructor comes from here.
                    return CreateRowValueConstructorElement(_mv);
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }

    // RowValueSpecialCase :=
    //      Expression
    protected virtual SqlRowValueSpecialCase RowValueSpecialCase(in Fragment<Token> s)
    {
        // Expression
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.Expression(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    
                    _ms.SyncParent();
                    // The Expression result is wrapped by CreateRowValueSpecialCase; this rule is
                    // reached through RowValuePredicandSpecialCase.
                    return CreateRowValueSpecialCase(_mv);
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }

    // RowValuePredicandName :=
    //      Name
    protected virtual SqlRowValuePredicandName RowValuePredicandName(in Fragment<Token> s)
    {
        // Name
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.Name(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    
                    _ms.SyncParent();
                    // Unlike its neighbours, this rule runs Name rather than Expression before
                    // wrapping the result.
                    return CreateRowValuePredicandName(_mv);
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }
}
