/*
 * Parses a window function's null treatment, RESPECT NULLS or IGNORE_ NULLS, as an ordered choice
 * over the first keyword followed by a shared NULLS step, and builds the node through
 * CreateNullTreatment. Bit 0 of _r marks that the IGNORE_ alternative has been tried, so that
 * fallback runs at most once. When neither form matches, the cursor is reset to its root index and
 * null is returned.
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
        // NullTreatment :=
        //      ('RESPECT' | 'IGNORE_') 'NULLS'
        //
        protected virtual SqlNullTreatment NullTreatment(in Fragment<Token> s)
        {
            CursorForFragment<Token> _ms = default;
            if (s.λAlloc(out _ms))
            {
                var _r = 0u;
                var _mp = _ms.RootIndex;

                Token _keyword = default;
                Token _nulls = default;

                // Sequence 0
                if (!_ms.MoveNext())
                    goto Exit1;
                _ms.Save();
                // Clearing bit 0 arms the Choice block, so IGNORE_ can be tested against the same
                // token if RESPECT does not match.
                _r &= ~1u;
                // RESPECT
                if (!_ms.Value.λMatch<RObjectType>(Tokens._RESPECT, this))
                {
                    this.λFailed(_ms.Value);
                    goto Choice;
                }
                this.λMatched(_ms.Value);
            // Both alternatives join here, so _keyword holds whichever of RESPECT or IGNORE_
            // matched; for "IGNORE_ NULLS" the RESPECT test fails, Choice matches IGNORE_ and
            // jumps back to this label.
            Nulls:
                _keyword = _ms.Value;
                // NULLS
                if (!_ms.MoveNext())
                    goto Exit0;
                if (!_ms.Value.λMatch<RObjectType>(Tokens._NULLS, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit0;
                }
                this.λMatched(_ms.Value);
                _nulls = _ms.Value;

                _ms.SyncParent();
                
                return CreateNullTreatment(_keyword, _nulls);

            Exit0:
                _ms.Restore(); // Undo the save().
            Choice: 
                if ((_r & 1) == 0) // Continue with the alternative of the choice.
                {
                    _r |= 1;

                    // IGNORE_
                    if (_ms.Value.λMatch<RObjectType>(Tokens._IGNORE_, this))
                    {
                        this.λMatched(_ms.Value);
                        goto Nulls;
                    }
                    this.λFailed(_ms.Value);
                }
                // Reached once both keywords have been tried, including when IGNORE_ matched but
                // NULLS did not follow it.
                _ms.Rollback();

            Exit1:
                _ms.Reset(_mp);
                return null;
            }

            return null;
        }
    }
}
