/*
 * Parses the SIMILAR TO part of a predicate whose left operand l has already been parsed: an
 * optional NOT, the SIMILAR and TO keywords, a unary expression and an optional escape specifier,
 * all passed with l to CreateSimilarExpression. The optional parts are driven by flags in _r: bit
 * value 2 marks that the form without NOT has been tried, and bit value 1 that the escape fallback
 * has been taken. Once both forms have failed, the cursor is reset to its root index and null is
 * returned.
 */
#pragma warning restore 219

#nullable disable

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        // SimilarExpression :=
        //      'NOT'? SIMILAR TO UnaryExpression 
        //      EscapeSpecifier?
        protected virtual SqlExpr SimilarExpression(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> _ms = default;
            if (s.λAlloc(out _ms))
            {
                var _r = 0u;
                var _mp = _ms.RootIndex;
                Token _not = default;
                Token _similar = default;
                Token _to = default;

                SqlExpr unaryexpression = default;
                SqlEscapeSpecifier escapespecifier = default;

                // escapespecifier_shape and compOrigin below hold the unset starting values that
                // the fallback paths copy back into escapespecifier and _not.
                var escapespecifier_shape = escapespecifier;

                Token compOrigin = _not;

                _ms.Save();
                // NOT
                if (!_ms.MoveNext())
                    _r |= 2u;
                else
                {
                    _r &= ~2u;
                    compOrigin = _not;
                    if (!_ms.Value.λMatch<RObjectType>(Tokens._NOT, this))
                    {
                        this.λFailed(_ms.Value);
                        // A first token other than NOT, as in "SIMILAR TO x", goes to Exit1, which
                        // restores the saved start and jumps to Step0 with bit value 2 set.
                        goto Exit1;
                    }
                    this.λMatched(_ms.Value);
                    _not = _ms.Value;
                }
            Step0:
                // SIMILAR
                if (!_ms.MoveNext())
                    goto Exit1;
                if (!_ms.Value.λMatch<RObjectType>(Tokens._SIMILAR, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit1;
                }
                this.λMatched(_ms.Value);
                _similar = _ms.Value;
                // TO
                if (!_ms.MoveNext())
                    goto Exit1;
                if (!_ms.Value.λMatch<RObjectType>(Tokens._TO_, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit1;
                }
                this.λMatched(_ms.Value);
                _to = _ms.Value;
                _ms.Save();
                // UnaryExpression
                var _mu = this.UnaryExpression(
                    _ms.CreateFragment());
                if (_mu.λIsFail())
                {
                    _ms.Rollback();
                    goto Exit1;
                }
                _ms.Sync();
                _ms.Commit();
                unaryexpression = _mu;
                _ms.Save();
                _r &= ~1u;
                escapespecifier_shape = escapespecifier;
                _ms.Save();
                // EscapeSpecifier
                var _mt = this.EscapeSpecifier(_ms.CreateFragment());
                // A missing escape specifier is not an error: this Rollback undoes the inner Save,
                // and the branch below restores to the Save taken just before it and completes
                // without one.
                if (_mt.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    escapespecifier = _mt;
                    goto AfterAlt;
                }
                if ((_r & 1) == 0) // restore
                {
                    _r |= 1;
                    _ms.Restore();
                    escapespecifier = escapespecifier_shape;
                    goto AfterAlt;
                }
                _ms.Rollback();
            Exit1:
                if ((_r & 2) == 0) // SIMILAR TO UnaryExpression (EscapeSpecifier)? without NOT
                {
                    _ms.Restore();
                    _r |= 2;
                    _not = compOrigin;
                    goto Step0;
                }
                _ms.Rollback();
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
                return null;
            AfterAlt:
                _ms.SyncParent();
                // _not stays unset when the NOT-less form matched, and escapespecifier stays unset
                // when no escape clause followed.
                return CreateSimilarExpression(l, _not, _similar, _to, unaryexpression, escapespecifier);
            }
            return null;
        }
    }
}
