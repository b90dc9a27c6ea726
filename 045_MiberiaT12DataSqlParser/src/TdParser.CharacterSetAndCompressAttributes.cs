/*
 * Parses column-level SQL attributes into AST nodes: a character set phrase, an uppercase marker,
 * compress and decompress USING clauses, and a set of column constraints. Each production receives
 * a token fragment, opens a cursor on it with MλAlloc, and tries its alternatives in a fixed
 * order, where the first success wins. To call a sub-production, the caller saves the cursor,
 * creates a child fragment, and passes that in. If the result fails, the caller rolls back; if it
 * succeeds, it calls Sync, Commit and SyncParent. Each token test is reported to MλMatched or
 * MλFailed. A production that matches nothing resets to the root index it recorded and returns
 * null.
 */
namespace Miberia.T12Data.Sql.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using SQL = Miberia.AnsiSql.AST;
using TQL = Ast;
using APS = Miberia.AnsiSql.Parser;

public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// Succeeds only when CharacterSetPhrase succeeds, and hands that phrase to
    /// CreateCharacterSetDataTypeAttribute; no tokens are read here directly.
    /// </summary>
    private TQL.TdCharacterSetDataTypeAttribute CharacterSetDataTypeAttribute(in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production CharacterSetDataTypeAttribute
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        TQL.TdAbstractCharacterDataType _charSetDtAttr = null;
        // _RIndex is recorded so the final Reset can return the cursor to where this production
        // began when the phrase is absent.
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_charSetDtAttr = _x.c.CreateFragment();
            _charSetDtAttr = CharacterSetPhrase(in _argFragmentParser_charSetDtAttr);
            if (_charSetDtAttr.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return CreateCharacterSetDataTypeAttribute(_charSetDtAttr);
            }
        }
        _x.c.Reset(_RIndex);
        #endregion Production CharacterSetDataTypeAttribute
        return null;
    }

    /// <summary>
    /// Accepts one of the keywords CHARACTER, CHAR or CHARACTERS_, then SET, then a server
    /// character set, and returns null if no keyword leads to a complete phrase.
    /// </summary>
    private TQL.TdAbstractCharacterDataType CharacterSetPhrase(in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production CharacterSetPhrase
        _x = default(CursorForFragment<Token>);
        // Each bit in _Opts records one keyword alternative already tried: bit 1 for CHAR and bit
        // 2 for CHARACTERS_. CHARACTER is tried once before the loop, so at most three attempts
        // are made.
        uint _Opts = 0;
        int _RIndex = 0;
        Token _CHARACTER_ = null;
        Token _SET_ = null;
        TQL.TdServerCharacterSet _serverCharSet = null;
        bool _matched;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            // An empty fragment has no first token to test, so the production gives up at once.
            if (!_x.c.MoveNext())
            {
                _x.c.Reset(_RIndex);
                return null;
            }
            _x.c.Save();
            _Opts &= unchecked(~(uint)(0x2));
            _Opts &= unchecked(~(uint)(0x1));
            // CHARACTER is compared against the shared APS token set, while CHAR and CHARACTERS_
            // are looked up the same way.
            _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(APS.Tokens._CHARACTER, this, default(RObjectType));
            if (_matched) MλMatched(_x.c.Value);
            else MλFailed(_x.c.Value);
        }
        else
        {
            _x.c.Restore();
            _matched = false;
        }
        // When the loop is entered with _matched true, the current token is a matching keyword, so
        // the remaining parts are parsed. Otherwise the next untried keyword is tested; on a hit,
        // continue re-enters the matched branch with that keyword as the current token.
        while (true)
        {
            if (_matched)
            {
                // Whichever of the three keywords matched is stored here, so
                // CreateCharacterSetPhrase receives the actual spelling used.
                _CHARACTER_ = _x.c.Value;
                if (_x.c.MoveNext())
                {
                    if (_x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(APS.Tokens._SET, this, default(RObjectType)))
                    {
                        MλMatched(_x.c.Value);
                        _SET_ = _x.c.Value;
                        _x.c.Save();
                        var _argFragmentParser_serverCharSet = _x.c.CreateFragment();
                        // ServerCharacterSet reads exactly one token from its child fragment; its
                        // result decides whether the whole phrase succeeds.
                        _serverCharSet = ServerCharacterSet(in _argFragmentParser_serverCharSet);
                        if (_serverCharSet.MλIsFail())
                        {
                            _x.c.Rollback();
                        }
                        else
                        {
                            _x.c.Sync(); _x.c.Commit();
                            _x.c.SyncParent();
                            return CreateCharacterSetPhrase(_CHARACTER_, _SET_, _serverCharSet);
                        }
                    }
                    else MλFailed(_x.c.Value);
                }
                // Reached when there is no next token, when SET is missing, or when the character
                // set fails. The cursor is restored before the next keyword alternative is tried.
                _x.c.Restore();
            }
            _matched = false;
            // Trace for CHAR SET LATIN: CHARACTER fails on CHAR. Bit 1 is set and CHAR matches, so
            // continue runs the matched branch. SET and LATIN then match, and the phrase is built.
            if ((_Opts & 1) == 0)
            {
                _Opts |= 1;
                _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(APS.Tokens._CHAR, this, default(RObjectType));
                if (_matched)
                {
                    MλMatched(_x.c.Value);
                    continue;
                }
                MλFailed(_x.c.Value);
            }
            // CHARACTERS_ is the last alternative; once both bits are set, the loop cannot
            // continue and falls through to break.
            if ((_Opts & 2) == 0)
            {
                _Opts |= 2;
                _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(APS.Tokens._CHARACTERS_, this, default(RObjectType));
                if (_matched)
                {
                    MλMatched(_x.c.Value);
                    continue;
                }
                MλFailed(_x.c.Value);
            }
            break;
        }
        // Every alternative has failed: the saved state is rolled back and the cursor is reset to
        // the root index before returning null.
        _x.c.Rollback();
        _x.c.Reset(_RIndex);
        #endregion Production CharacterSetPhrase
        return null;
    }

    /// <summary>
    /// Matches a single token from LATIN, UNICODE, GRAPHIC, KANJI1 and KANJISJIS, tried in that
    /// order. These come from this parser's own Tokens set, not the base APS set.
    /// </summary>
    private TQL.TdServerCharacterSet ServerCharacterSet(in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production ServerCharacterSet
        _x = default(CursorForFragment<Token>);
        uint _Opts = 0;
        int _RIndex = 0;
        Token _serverCharSetTO = null;
        bool _matched;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            if (!_x.c.MoveNext())
            {
                _x.c.Reset(_RIndex);
                return null;
            }
            _x.c.Save();
            // All four option bits start cleared, so each later alternative is attempted once if
            // the earlier ones did not match.
            _Opts &= unchecked(~(uint)(0x8));
            _Opts &= unchecked(~(uint)(0x4));
            _Opts &= unchecked(~(uint)(0x2));
            _Opts &= unchecked(~(uint)(0x1));
            _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._LATIN, this, default(RObjectType));
            if (_matched) MλMatched(_x.c.Value);
            else MλFailed(_x.c.Value);
        }
        else
        {
            _x.c.Restore();
            _matched = false;
        }
        // Each check runs only while nothing has matched yet, so the first keyword that matches
        // stops the remaining tests; for example, UNICODE skips the GRAPHIC and KANJI tests.
        if (!_matched && (_Opts & 1) == 0)
        {
            _Opts |= 1;
            _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._UNICODE, this, default(RObjectType));
            if (_matched) MλMatched(_x.c.Value);
            else MλFailed(_x.c.Value);
        }
        if (!_matched && (_Opts & 2) == 0)
        {
            _Opts |= 2;
            _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._GRAPHIC, this, default(RObjectType));
            if (_matched) MλMatched(_x.c.Value);
            else MλFailed(_x.c.Value);
        }
        if (!_matched && (_Opts & 4) == 0)
        {
            _Opts |= 4;
            _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._KANJI1, this, default(RObjectType));
            if (_matched) MλMatched(_x.c.Value);
            else MλFailed(_x.c.Value);
        }
        if (!_matched && (_Opts & 8) == 0)
        {
            _Opts |= 8;
            _matched = _x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._KANJISJIS, this, default(RObjectType));
            if (_matched) MλMatched(_x.c.Value);
            else MλFailed(_x.c.Value);
        }
        // No sub-production was called here, so only SyncParent is needed before building the node
        // from the matched token.
        if (_matched)
        {
            _serverCharSetTO = _x.c.Value;
            _x.c.SyncParent();
            return CreateServerCharacterSet(_serverCharSetTO);
        }
        _x.c.Rollback();
        _x.c.Reset(_RIndex);
        #endregion Production ServerCharacterSet
        return null;
    }

    /// <summary>
    /// Tries six column constraint forms in order: BETWEEN, case-specific, COMPRESS USING with
    /// DECOMPRESS USING, DECOMPRESS USING with COMPRESS USING, compress, and a temporal option. The
    /// first success is returned, so when two forms could match the same input, the earlier one
    /// wins. The constraint name cnd is passed to each constraint sub-production. For the temporal
    /// form, it goes to CreateColumnTemporalConstraint instead.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "Generated as required for all productions with data element name")]
    private SQL.SqlColumnConstraint T12ColumnConstraint(
	SQL.SqlConstraintNameDefinition cnd, in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production T12ColumnConstraint
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_bctsAux = _x.c.CreateFragment();
            TQL.TdBetweenColumnConstraint _bctsAux = BetweenColumnConstraint(cnd, in _argFragmentParser_bctsAux);
            if (_bctsAux.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return _bctsAux;
            }
        }
        // Each alternative starts by resetting to the recorded root index and allocating afresh,
        // so it sees the fragment from its start regardless of how far the failed attempt
        // advanced.
        _x.c.Reset(_RIndex);
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_cscCsAux = _x.c.CreateFragment();
            TQL.TdCaseSpecificColumnConstraintBase _cscCsAux = CaseSpecificColumnConstraint(cnd, in _argFragmentParser_cscCsAux);
            if (_cscCsAux.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return _cscCsAux;
            }
        }
        _x.c.Reset(_RIndex);
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_cubsAux = _x.c.CreateFragment();
            TQL.TdCompressUsingColumnConstraint _cubsAux = CompressUsingColumnConstraint(cnd, in _argFragmentParser_cubsAux);
            if (_cubsAux.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return _cubsAux;
            }
        }
        // The DECOMPRESS-first form is tried right after the COMPRESS-first form, so either order
        // of the two USING clauses is accepted.
        _x.c.Reset(_RIndex);
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_dubsAux = _x.c.CreateFragment();
            TQL.TdDecompressUsingColumnConstraint _dubsAux = DecompressUsingColumnConstraint(cnd, in _argFragmentParser_dubsAux);
            if (_dubsAux.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return _dubsAux;
            }
        }
        // The USING pair forms are attempted before CompressColumnConstraint. This means input
        // with both USING clauses is claimed by those forms first.
        _x.c.Reset(_RIndex);
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_ccsAux = _x.c.CreateFragment();
            TQL.TdCompressColumnConstraint _ccsAux = CompressColumnConstraint(cnd, in _argFragmentParser_ccsAux);
            if (_ccsAux.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return _ccsAux;
            }
        }
        _x.c.Reset(_RIndex);
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_temporalValidTime = _x.c.CreateFragment();
            // TriggerTemporalOption takes no constraint name. The name is attached afterwards,
            // when the temporal node is wrapped as a column constraint.
            TQL.TdTemporalOption _temporalValidTime = TriggerTemporalOption(in _argFragmentParser_temporalValidTime);
            if (_temporalValidTime.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return CreateColumnTemporalConstraint(cnd, _temporalValidTime);
            }
        }
        _x.c.Reset(_RIndex);
        #endregion Production T12ColumnConstraint
        return null;
    }

    /// <summary>
    /// Wraps UppercasePhrase in an attribute node. Being protected virtual, it can be replaced by a
    /// derived parser.
    /// </summary>
    protected virtual TQL.TdUpperCaseAttribute UpperCaseAttribute(in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production UpperCaseAttribute
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        TQL.TdUppercasePhrase _uCaseAttr = null;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser_uCaseAttr = _x.c.CreateFragment();
            _uCaseAttr = UppercasePhrase(in _argFragmentParser_uCaseAttr);
            if (_uCaseAttr.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                _x.c.SyncParent();
                return CreateUpperCaseAttribute(_uCaseAttr);
            }
        }
        _x.c.Reset(_RIndex);
        #endregion Production UpperCaseAttribute
        return null;
    }

    /// <summary>
    /// Accepts the single keyword UPPERCASE or its short form UC, each tried as a separate
    /// alternative from the fragment start.
    /// </summary>
    private TQL.TdUppercasePhrase UppercasePhrase(in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production UppercasePhrase
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        Token _UPPERCASE_ = null;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            if (_x.c.MoveNext())
            {
                if (_x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._UPPERCASE, this, default(RObjectType)))
                {
                    MλMatched(_x.c.Value);
                    _UPPERCASE_ = _x.c.Value;
                    _x.c.SyncParent();
                    // The matched token goes into the first slot and the second is null, so the
                    // created phrase records which spelling was written.
                    return CreateUppercasePhrase(_UPPERCASE_, null);
                }
                else MλFailed(_x.c.Value);
            }
        }
        // Before the UC alternative is tried, the cursor is reset to the root index so that it
        // tests the same first token that UPPERCASE did.
        _x.c.Reset(_RIndex);
        Token _UC_ = null;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            if (_x.c.MoveNext())
            {
                if (_x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._UC, this, default(RObjectType)))
                {
                    MλMatched(_x.c.Value);
                    _UC_ = _x.c.Value;
                    _x.c.SyncParent();
                    // For UC, the slots are reversed: the first is null and the matched token goes
                    // in the second.
                    return CreateUppercasePhrase(null, _UC_);
                }
                else MλFailed(_x.c.Value);
            }
        }
        _x.c.Reset(_RIndex);
        #endregion Production UppercasePhrase
        return null;
    }

    /// <summary>
    /// Requires a COMPRESS USING clause followed by a DECOMPRESS USING clause. If either clause is
    /// missing, the result is null and no partial constraint is produced.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "Generated as required for all productions with data element name")]
    private TQL.TdCompressUsingColumnConstraint CompressUsingColumnConstraint(
	SQL.SqlConstraintNameDefinition cnd, in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production CompressUsingColumnConstraint
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        TQL.TdCompressUsing _compressUsing = null;
        TQL.TdDecompressUsing _decompressUsing = null;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser = _x.c.CreateFragment();
            // One fragment variable serves both sub-parses; it is reassigned from the cursor after
            // the first clause is committed.
            _compressUsing = CompressUsing(in _argFragmentParser);
            if (_compressUsing.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                // A second Save opens a new checkpoint after the committed COMPRESS clause. A
                // failing DECOMPRESS clause is rolled back only to this point, before the outer
                // Reset discards everything.
                _x.c.Save();
                _argFragmentParser = _x.c.CreateFragment();
                _decompressUsing = DecompressUsing(in _argFragmentParser);
                if (_decompressUsing.MλIsFail())
                {
                    _x.c.Rollback();
                }
                else
                {
                    _x.c.Sync(); _x.c.Commit();
                    _x.c.SyncParent();
                    // cnd, both clauses and their order are passed to the factory, which builds
                    // the constraint node.
                    return CreateCompressUsingColumnConstraint(cnd, _compressUsing, _decompressUsing);
                }
            }
        }
        _x.c.Reset(_RIndex);
        #endregion Production CompressUsingColumnConstraint
        return null;
    }

    /// <summary>
    /// The mirror of CompressUsingColumnConstraint: DECOMPRESS USING must come first and COMPRESS
    /// USING second, and both are required.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "Generated as required for all productions with data element name")]
    private TQL.TdDecompressUsingColumnConstraint DecompressUsingColumnConstraint(
	SQL.SqlConstraintNameDefinition cnd, in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production DecompressUsingColumnConstraint
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        TQL.TdDecompressUsing _decompressUsing = null;
        TQL.TdCompressUsing _compressUsing = null;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            _x.c.Save();
            var _argFragmentParser = _x.c.CreateFragment();
            _decompressUsing = DecompressUsing(in _argFragmentParser);
            if (_decompressUsing.MλIsFail())
            {
                _x.c.Rollback();
            }
            else
            {
                _x.c.Sync(); _x.c.Commit();
                // The same fragment variable is reused for the COMPRESS clause once the DECOMPRESS
                // clause has been committed.
                _x.c.Save();
                _argFragmentParser = _x.c.CreateFragment();
                _compressUsing = CompressUsing(in _argFragmentParser);
                if (_compressUsing.MλIsFail())
                {
                    _x.c.Rollback();
                }
                else
                {
                    _x.c.Sync(); _x.c.Commit();
                    _x.c.SyncParent();
                    return CreateDecompressUsingColumnConstraint(cnd, _decompressUsing, _compressUsing);
                }
            }
        }
        _x.c.Reset(_RIndex);
        #endregion Production DecompressUsingColumnConstraint
        return null;
    }

    /// <summary>
    /// Reads the token sequence COMPRESS, USING, then a name. COMPRESS comes from this parser's
    /// token set and USING from the base APS set.
    /// </summary>
    private TQL.TdCompressUsing CompressUsing(in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production CompressUsing
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        Token _COMPRESS_ = null;
        Token _USING_ = null;
        SQL.SqlName _cuName = null;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            // Each token is checked in turn, and a mismatch at any step skips the remaining steps
            // and ends in the Reset below.
            if (_x.c.MoveNext())
            {
                if (_x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._COMPRESS, this, default(RObjectType)))
                {
                    MλMatched(_x.c.Value);
                    _COMPRESS_ = _x.c.Value;
                    if (_x.c.MoveNext())
                    {
                        if (_x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(APS.Tokens._USING, this, default(RObjectType)))
                        {
                            MλMatched(_x.c.Value);
                            _USING_ = _x.c.Value;
                            _x.c.Save();
                            var _argFragmentParser_cuName = _x.c.CreateFragment();
                            // Unlike the other sub-productions, Name receives its fragment by ref
                            // rather than in.
                            _cuName = Name(ref _argFragmentParser_cuName);
                            if (_cuName.MλIsFail())
                            {
                                _x.c.Rollback();
                            }
                            else
                            {
                                _x.c.Sync(); _x.c.Commit();
                                _x.c.SyncParent();
                                // The three parsed parts are passed to CreateCompressUsing; for
                                // COMPRESS USING with a name, both keyword tokens and the name are
                                // kept.
                                return CreateCompressUsing(_COMPRESS_, _USING_, _cuName);
                            }
                        }
                        else MλFailed(_x.c.Value);
                    }
                }
                else MλFailed(_x.c.Value);
            }
        }
        // Reached on an empty fragment, a wrong first or second keyword, or a failed name. The
        // cursor returns to the root index and null is returned.
        _x.c.Reset(_RIndex);
        #endregion Production CompressUsing
        return null;
    }

    /// <summary>
    /// Same shape as CompressUsing, but the first token must be DECOMPRESS.
    /// </summary>
    private TQL.TdDecompressUsing DecompressUsing(in Fragment<Token> s)
    {
        CursorForFragment<Token> _x;
        #region Production DecompressUsing
        _x = default(CursorForFragment<Token>);
        int _RIndex = 0;
        Token _DECOMPRESS_ = null;
        Token _USING_ = null;
        SQL.SqlName _duName = null;
        if (s.MλAlloc(ref _x))
        {
            _RIndex = _x.c.RootIndex;
            if (_x.c.MoveNext())
            {
                if (_x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(Tokens._DECOMPRESS, this, default(RObjectType)))
                {
                    MλMatched(_x.c.Value);
                    _DECOMPRESS_ = _x.c.Value;
                    if (_x.c.MoveNext())
                    {
                        if (_x.c.Value != null && _x.c.Value.MλMatch<RObjectType>(APS.Tokens._USING, this, default(RObjectType)))
                        {
                            MλMatched(_x.c.Value);
                            _USING_ = _x.c.Value;
                            _x.c.Save();
                            var _argFragmentParser_duName = _x.c.CreateFragment();
                            // The name after USING is parsed by the shared Name production; if it
                            // fails, the clause fails as a whole.
                            _duName = Name(ref _argFragmentParser_duName);
                            if (_duName.MλIsFail())
                            {
                                _x.c.Rollback();
                            }
                            else
                            {
                                _x.c.Sync(); _x.c.Commit();
                                _x.c.SyncParent();
                                return CreateDecompressUsing(_DECOMPRESS_, _USING_, _duName);
                            }
                        }
                        else MλFailed(_x.c.Value);
                    }
                }
                else MλFailed(_x.c.Value);
            }
        }
        _x.c.Reset(_RIndex);
        #endregion Production DecompressUsing
        return null;
    }
}
