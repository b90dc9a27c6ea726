/*
 * Extends the SQL parser with DB2 grammar rules for array data types, type definitions, ATOMIC
 * options, routine characteristics, dynamic result sets, NULL CALL and PARAMETER CCSID. Each rule
 * is a hand-written backtracking recognizer over a token fragment. Every rule gets a cursor from
 * its fragment, records the root index so it can Reset there on failure, and brackets each call to
 * a sub-rule with Save, then Rollback on failure or Sync and Commit on success. Optional elements
 * use an extra Save plus a flag bit: the path with the element is tried first, and Restore rewinds
 * to retry without it. A match ends with SyncParent before returning; failure returns default, and
 * overrides of base rules may fall back to the base SqlParser rule.
 */
namespace Miberia.DB2.Sql.Parser;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

public partial class Db2Parser : SqlParser
{
    /// <summary>
    /// Parses an element Type, the ARRAY and [ tokens, an optional capacity Expression, an optional
    /// index Type, then ]. Bit 0x02 of flags records that the no-capacity path has been taken, and
    /// bit 0x01 that the no-index-type path has been taken. Alternatives therefore run in the order
    /// capacity plus index type, capacity only, index type only, neither, with fewer when a part
    /// fails to parse. When no alternative ends in ], the cursor is Reset to the start and default
    /// is returned.
    /// </summary>
    protected virtual Db2ArrayDataType ArrayDataType(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint flags = 0;
        int index = 0;
        SqlDataType elementType = default;
        Token tARRAY = default;
        Token tLBRACK = default;
        SqlExpr capacity = default;
        SqlDataType indexType = default;
        Token tRBRACK = default;
        // These copies are written back into indexType and capacity whenever an alternative is
        // abandoned, so a failed attempt leaves no partial value behind.
        SqlDataType savedIndexType = indexType;
        SqlExpr savedCapacity = capacity;
        Fragment<Token> f;
        bool tryIndexType = false;

        if (s.MλAlloc(ref c))
        {
            // Kept so every failure path can Reset the cursor to where this rule started.
            index = c.c.RootIndex;

            c.c.Save();
            f = c.c.CreateFragment();
            var type1 = Type(in f);
            if (MatcherOps.MλIsFail(type1))
            {
                c.c.Rollback();
                c.c.Reset(index);
                return default;
            }
            // On success the sub-rule's progress is kept with Sync and Commit, pairing with the
            // Save above; the failure branch pairs that Save with Rollback instead.
            c.c.Sync();
            c.c.Commit();
            elementType = type1;

            // Running out of tokens after the element type means there can be no ARRAY keyword, so
            // the whole rule fails.
            if (!c.c.MoveNext())
            {
                c.c.Reset(index);
                return default;
            }
            // A null Value or a token other than ARRAY fails the rule outright, since nothing
            // before the bracket is optional.
            if (!(c.c.Value is not null &&
                c.c.Value.MλMatch<RObjectType>(
                Tokens._ARRAY,
                this,
                default)))
            {
                MλFailed(c.c.Value);
                c.c.Reset(index);
                return default;
            }
            MλMatched(c.c.Value);
            tARRAY = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(index);
                return default;
            }
            if (!(c.c.Value is not null &&
                c.c.Value.MλMatch<RObjectType>(
                Tokens._LBRACK,
                this,
                default)))
            {
                MλFailed(c.c.Value);
                c.c.Reset(index);
                return default;
            }
            MλMatched(c.c.Value);
            tLBRACK = c.c.Value;
            // Marks the position just after [, which the no-capacity retry returns to with
            // Restore.
            c.c.Save();
            // Clearing bit 0x02 means the no-capacity alternative is still untried.
            flags &= 0xFFFFFFFD;
            savedCapacity = capacity;

            c.c.Save();
            f = c.c.CreateFragment();
            var type2 = Expression(in f);
            if (MatcherOps.MλIsFail(type2))
            {
                // If no capacity expression parses, the no-capacity path is the only one left. Bit
                // 0x02 is set at once, and the cursor goes back to just after [.
                c.c.Rollback();
                flags |= 0x02;
                c.c.Restore();
                capacity = savedCapacity;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                capacity = type2;
            }
            // From here the loop starts by trying an index type.
            tryIndexType = true;
        }

        while (true)
        {
            // tryRbrack stays false when the index type fails to parse, so the first inner pass
            // skips the ] check and falls through to the no-index-type retry.
            bool tryRbrack = false;
            if (tryIndexType)
            {
                // Marks the position before the index type, so the no-index-type alternative can
                // Restore to it.
                c.c.Save();
                flags &= 0xFFFFFFFE;
                savedIndexType = indexType;

                c.c.Save();
                f = c.c.CreateFragment();
                var type3 = Type(in f);
                if (MatcherOps.MλIsFail(type3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    indexType = type3;
                    tryRbrack = true;
                }
            }
            // Later outer passes, which follow a capacity restore, also begin by trying an index
            // type.
            tryIndexType = true;

            while (true)
            {
                // Example: for INTEGER ARRAY[10], INTEGER is the element type and 10 parses as the
                // capacity. When no index type parses at ], the retry without one matches ],
                // giving capacity 10 and a default index type.
                if (tryRbrack && c.c.MoveNext())
                {
                    if (c.c.Value is not null &&
                        c.c.Value.MλMatch<RObjectType>(
                        Tokens._RBRACK,
                        this,
                        default))
                    {
                        MλMatched(c.c.Value);
                        tRBRACK = c.c.Value;
                        c.c.SyncParent();
                        // Parts that were not matched keep their default values in the built node.
                        return CreateArrayDataType(elementType, tARRAY, tLBRACK, capacity, indexType, tRBRACK);
                    }
                    MλFailed(c.c.Value);
                }
                tryRbrack = true;

                // Bit 0x01 clear means the path with an index type failed. The cursor is rewound
                // to before it, indexType is dropped, and ] is tried directly.
                if ((flags & 0x01) == 0)
                {
                    flags |= 0x01;
                    c.c.Restore();
                    indexType = savedIndexType;
                    continue;
                }
                // Both index-type alternatives failed; Rollback releases the Save made before the
                // index type.
                c.c.Rollback();
                break;
            }

            // Bit 0x02 clear means a capacity was parsed but nothing after it closed the bracket.
            // The cursor is rewound to just after [, the capacity is dropped, and the index-type
            // attempts run again.
            if ((flags & 0x02) == 0)
            {
                flags |= 0x02;
                c.c.Restore();
                capacity = savedCapacity;
                continue;
            }
            // Every alternative is exhausted, so the Save after [ is released and the rule fails.
            c.c.Rollback();
            break;
        }

        c.c.Reset(index);
        return default;
    }
    /// <summary>
    /// Tries a DB2 array type definition first and wraps a match with
    /// CreatePredefinedTypeDefinition. Otherwise it resets the cursor and hands the same fragment
    /// to the base rule, so the array form takes priority over any base form that begins the same
    /// way.
    /// </summary>
    protected override SqlCreateTypeDefinitionBody TypeDefinitionClause(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int index = 0;
        Db2ArrayDataType t = default;
        Fragment<Token> f;

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;

            c.c.Save();
            f = c.c.CreateFragment();
            var type = ArrayDataType(in f);
            if (MatcherOps.MλIsFail(type))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t = type;
                c.c.SyncParent();
                return CreatePredefinedTypeDefinition(t);
            }
        }

        c.c.Reset(index);
        return base.TypeDefinitionClause(in s);
    }
    /// <summary>
    /// Matches an optional NOT followed by ATOMIC, so both NOT ATOMIC and ATOMIC are accepted, with
    /// tNOT left default for the latter. Bit 0x01 of flags marks that the alternative without NOT
    /// has been tried.
    /// </summary>
    protected virtual Db2AtomicOption AtomicOption(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint flags = 0;
        int index = 0;
        Token tNOT = default;
        Token tATOMIC = default;
        Token savedNot = tNOT;
        bool tryAtomic = false;

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;

            c.c.Save();
            // With no token at all, the no-NOT retry is marked as used. The ATOMIC attempt then
            // also finds no token, and the rule fails.
            if (!(c.c.MoveNext()))
            {
                flags |= 0x01;
                tryAtomic = true;
            }
            else
            {
                // 4294967294 is 0xFFFFFFFE, which clears bit 0x01 so the no-NOT retry stays
                // available.
                flags &= 4294967294;
                savedNot = tNOT;
                if (c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._NOT,
                    this,
                    default))
                {
                    MλMatched(c.c.Value);
                    tNOT = c.c.Value;
                    tryAtomic = true;
                }
                else
                {
                    // A first token other than NOT leaves tryAtomic false, so the first loop pass
                    // skips ATOMIC and goes straight to the retry without NOT.
                    MλFailed(c.c.Value);
                }
            }
        }

        while (true)
        {
            // Example: for ATOMIC alone, NOT fails on the first token. The loop restores to the
            // start, clears tNOT, and then matches ATOMIC as the first token.
            if (tryAtomic && c.c.MoveNext())
            {
                if (c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._ATOMIC,
                    this,
                    default))
                {
                    MλMatched(c.c.Value);
                    tATOMIC = c.c.Value;
                    c.c.SyncParent();
                    return CreateAtomicOption(tNOT, tATOMIC);
                }
                MλFailed(c.c.Value);
            }
            tryAtomic = true;

            // The first failure rewinds to before the optional NOT and retries; a second failure
            // ends the rule.
            if ((flags & 0x01) == 0)
            {
                c.c.Restore();
                flags |= 0x01;
                tNOT = savedNot;
                continue;
            }
            c.c.Rollback();
            c.c.Reset(index);
            return default;
        }
    }
    /// <summary>
    /// Ordered choice over eleven DB2 characteristic rules, each tried from the same start
    /// position. The first that matches is returned unchanged, and the base rule runs only when all
    /// of them fail. Because the first match wins, moving an alternative earlier changes which rule
    /// claims input that more than one could accept.
    /// </summary>
    protected override ISqlRoutineCharacteristic RoutineCharacteristics(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int index = 0;
        Fragment<Token> f;

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type = Autonomus(in f);
            if (MatcherOps.MλIsFail(type))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type;
            }
        }
        // Reset after each failed alternative puts the cursor back at the start, so the next rule
        // sees the same tokens.
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type1 = ExternalAction(in f);
            if (MatcherOps.MλIsFail(type1))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type1;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type2 = InheritSpecial(in f);
            if (MatcherOps.MλIsFail(type2))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type2;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type3 = InheritIsolation(in f);
            if (MatcherOps.MλIsFail(type3))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type3;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type4 = CommitOnReturn(in f);
            if (MatcherOps.MλIsFail(type4))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type4;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type5 = ParameterCcsid(in f);
            if (MatcherOps.MλIsFail(type5))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type5;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type6 = ParallelClause(in f);
            if (MatcherOps.MλIsFail(type6))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type6;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type7 = DispatchClause(in f);
            if (MatcherOps.MλIsFail(type7))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type7;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type8 = SecuredClause(in f);
            if (MatcherOps.MλIsFail(type8))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type8;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type9 = PredicateSpecification(in f);
            if (MatcherOps.MλIsFail(type9))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type9;
            }
        }
        c.c.Reset(index);

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var type10 = NullCall(in f);
            if (MatcherOps.MλIsFail(type10))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return type10;
            }
        }
        c.c.Reset(index);

        // Returns whatever the base rule gives, including its failure value, when none of the DB2
        // forms match.
        return base.RoutineCharacteristics(in s);
    }
    /// <summary>
    /// Matches an optional DYNAMIC followed by RESULT, SETS and an integer constant token, as in
    /// DYNAMIC RESULT SETS 2 or RESULT SETS 2, and builds the node with the base factory. tDYNAMIC
    /// is default when the keyword is absent. Unlike the other overrides here, it has no fallback
    /// to the base rule: failure returns default.
    /// </summary>
    protected override SqlDynamicResultSetRoutineCharacteristic ReturnedResultSetsCharacteristic(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint flags = 0;
        int index = 0;
        Token tDYNAMIC = default;
        Token tRESULT = default;
        Token tSETS = default;
        Token tINTCON = default;
        Token savedDynamic = tDYNAMIC;
        bool tryRest = false;

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;

            c.c.Save();
            if (!(c.c.MoveNext()))
            {
                flags |= 0x01;
                tryRest = true;
            }
            else
            {
                flags &= 4294967294;
                savedDynamic = tDYNAMIC;
                if (c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._DYNAMIC,
                    this,
                    default))
                {
                    MλMatched(c.c.Value);
                    tDYNAMIC = c.c.Value;
                    tryRest = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }

        while (true)
        {
            // ok chains the three required tokens. Each MoveNext and match runs only if everything
            // before it matched, so the first mismatch skips the rest and goes to the retry.
            bool ok = tryRest && c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._RESULT,
                    this,
                    default);
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tRESULT = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }

            ok = ok && c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._SETS,
                    this,
                    default);
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tSETS = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }

            ok = ok && c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._INTCON,
                    this,
                    default);
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tINTCON = c.c.Value;
                    c.c.SyncParent();
                    return base.CreateSqlDynamicResultSetRoutineCharacteristic(tDYNAMIC, tRESULT, tSETS, tINTCON);
                }
                MλFailed(c.c.Value);
            }
            tryRest = true;

            // If the path with DYNAMIC failed, the cursor rewinds to the start, tDYNAMIC is
            // cleared, and RESULT is tried as the first token; a second failure ends the rule.
            if ((flags & 0x01) == 0)
            {
                c.c.Restore();
                flags |= 0x01;
                tDYNAMIC = savedDynamic;
                continue;
            }
            c.c.Rollback();
            c.c.Reset(index);
            return default;
        }
    }
    /// <summary>
    /// Follows the same optional-prefix pattern as AtomicOption but with two required keywords. It
    /// accepts NOT NULL CALL or NULL CALL, leaving tNOT default for the latter.
    /// </summary>
    protected virtual Db2NullCall NullCall(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint flags = 0;
        int index = 0;
        Token tNOT = default;
        Token tNULL = default;
        Token tCALL = default;
        Token savedNot = tNOT;
        bool tryRest = false;

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;

            c.c.Save();
            if (!(c.c.MoveNext()))
            {
                flags |= 0x01;
                tryRest = true;
            }
            else
            {
                flags &= 4294967294;
                savedNot = tNOT;
                if (c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._NOT,
                    this,
                    default))
                {
                    MλMatched(c.c.Value);
                    tNOT = c.c.Value;
                    tryRest = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }

        while (true)
        {
            // Example: for NULL CALL, NOT fails on NULL, so tryRest is false and this pass only
            // falls to the retry. The retry restores to the start and then matches NULL and CALL.
            bool ok = tryRest && c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._NULL,
                    this,
                    default);
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tNULL = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }

            ok = ok && c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._CALL,
                    this,
                    default);
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tCALL = c.c.Value;
                    c.c.SyncParent();
                    return CreateNullCall(tNOT, tNULL, tCALL);
                }
                MλFailed(c.c.Value);
            }
            tryRest = true;

            // Only one retry exists: without the optional NOT. After that, the Save is released
            // and the cursor Reset.
            if ((flags & 0x01) == 0)
            {
                c.c.Restore();
                flags |= 0x01;
                tNOT = savedNot;
                continue;
            }
            c.c.Rollback();
            c.c.Reset(index);
            return default;
        }
    }
    /// <summary>
    /// Matches PARAMETER followed by a CcsidAsciiUnicode clause. With no optional parts there is no
    /// retry, so any mismatch or failed sub-rule resets to the start and returns default.
    /// </summary>
    protected virtual Db2ParameterCcsid ParameterCcsid(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int index = 0;
        Token tPARAMETER = default;
        Db2CcsidAsciiUnicode t2 = default;
        Fragment<Token> f;

        if (s.MλAlloc(ref c))
        {
            index = c.c.RootIndex;

            if (c.c.MoveNext())
            {
                if (c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(
                    Tokens._PARAMETER,
                    this,
                    default))
                {
                    MλMatched(c.c.Value);
                    tPARAMETER = c.c.Value;

                    // The Save brackets the sub-rule call, so its failure can be rolled back
                    // before the cursor is Reset.
                    c.c.Save();
                    f = c.c.CreateFragment();
                    var type = CcsidAsciiUnicode(in f);
                    if (MatcherOps.MλIsFail(type))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        t2 = type;
                        c.c.SyncParent();
                        return CreateParameterCcsid(tPARAMETER, t2);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }

        c.c.Reset(index);
        return default;
    }
}
