/*
 * Recognizes three kinds of construct: a zone definition (ZONE keyword, a name and an optional
 * root clause), one procedure parameter declaration (optional mode, optional name, required type
 * and any attributes), and a statement unit that may be a lone semicolon, a labeled statement, or
 * a statement with an optional trailing semicolon. Every rule follows one cursor protocol. It
 * allocates a cursor over the incoming fragment and Saves before each sub-rule. On success it
 * Syncs and Commits; on failure it Rolls back. If the whole rule fails, it Resets to the root
 * index and returns a default value, which callers test with MλIsFail. Otherwise it calls
 * SyncParent and builds the node through a Create factory. Optional parts use bits in a local
 * f1Skip mask: a failed part jumps to a fallback that sets its bit, Restores the cursor and
 * rebinds a default, so that fallback is not taken again until its bit is cleared.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
    /// <summary>
    /// Expects ZONE as the first token, then a Name, then an optional ZoneRoot; tk is passed
    /// unchanged to CreateCreateZone. A missing ZONE or name fails the rule with a default result,
    /// while a missing root still succeeds with a default root.
    /// </summary>
    private ISqlDdl CreateZone(Token tk, in Fragment<Token> s)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Skip = 0U;
        var f1Root = 0;
        Token zoneKeyword = default!;
        SqlName zoneName = default!;
        // The optional root falls back to this binding, which is only ever assigned the default.
        var createZoneRootDefault = default(TdZoneRoot);
        var createZoneRootBinding = createZoneRootDefault;
        TdZoneRoot createZoneRoot;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            if (f1Cursor.c.MoveNext())
            {
                if (f1Cursor.c.Value is not null && f1Cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ZONE, this, default(RObjectType)))
                {
                    MλMatched(f1Cursor.c.Value);
                    zoneKeyword = f1Cursor.c.Value;
                    f1Cursor.c.Save();
                    var f2 = Name(f1Cursor.c.CreateFragment());
                    if (!f2.MλIsFail())
                    {
                        f1Cursor.c.Sync();
                        f1Cursor.c.Commit();
                        zoneName = f2;
                        f1Cursor.c.Save();
                        // Clears bit 0 (the mask is ~1) to arm the fallback below that completes
                        // the rule without a root.
                        f1Skip &= 4294967294;
                        createZoneRootBinding = createZoneRootDefault;
                        f1Cursor.c.Save();
                        var f3 = ZoneRoot(f1Cursor.c.CreateFragment());
                        if (!f3.MλIsFail())
                        {
                            f1Cursor.c.Sync();
                            f1Cursor.c.Commit();
                            createZoneRoot = f3;

                            goto OnSuccess;
                        }
                        else f1Cursor.c.Rollback();
                    }
                    else
                    {
                        f1Cursor.c.Rollback();
                        goto OnFailure;
                    }
                }
                else
                {
                    MλFailed(f1Cursor.c.Value);
                    goto OnFailure;
                }
            }
            else goto OnFailure;
        }
        // Reached when ZoneRoot fails. Bit 0 is still clear, so the fallback sets it, returns the
        // cursor to the point saved after the name, and succeeds with the default root. For
        // example, a zone name followed by no ROOT keyword yields a zone node whose root is the
        // default.
        if ((f1Skip & (uint)(1ul << 0)) == 0)
        {
            f1Skip |= (uint)(1ul << 0);
            f1Cursor.c.Restore();
            createZoneRoot = createZoneRootBinding;

            goto OnSuccess;
        }
        else f1Cursor.c.Rollback();

        // Resetting to the root index undoes whatever this rule consumed before it reports
        // failure.
        OnFailure:;
        f1Cursor.c.Reset(f1Root);

        return default(ISqlDdl)!;

        // SyncParent hands the consumed position back to the enclosing fragment before the node is
        // built.
        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateCreateZone(tk, zoneKeyword, zoneName, createZoneRoot);
    }
    /// <summary>
    /// Matches ROOT followed by a Name; if either is missing, the rule fails, and CreateZone sees
    /// that failure through MλIsFail and falls back to its default root.
    /// </summary>
    private TdZoneRoot ZoneRoot(in Fragment<Token> s)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Root = 0;
        Token rootKeyword = default!;
        SqlName rootName = default!;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            if (f1Cursor.c.MoveNext())
            {
                if (f1Cursor.c.Value is not null && f1Cursor.c.Value.MλMatch<RObjectType>(Tokens._ROOT, this, default(RObjectType)))
                {
                    MλMatched(f1Cursor.c.Value);
                    rootKeyword = f1Cursor.c.Value;
                    f1Cursor.c.Save();
                    var f2 = Name(f1Cursor.c.CreateFragment());
                    if (!f2.MλIsFail())
                    {
                        f1Cursor.c.Sync();
                        f1Cursor.c.Commit();
                        rootName = f2;

                        goto OnSuccess;
                    }
                    else f1Cursor.c.Rollback();
                }
                else MλFailed(f1Cursor.c.Value);
            }
        }

        OnFailure:;
        f1Cursor.c.Reset(f1Root);

        return default(TdZoneRoot)!;

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateZoneRoot(rootKeyword, rootName);
    }
    /// <summary>
    /// Parses one parameter declaration and then requires the next token to be a comma or a closing
    /// parenthesis. Mode and name are optional through backtracking: when a later step fails, the
    /// code retries first without the name, then without the mode. This lets a token first consumed
    /// as a mode or name be reread by the next rule.
    /// </summary>
    protected override SqlParameterDeclarationValue ParameterDeclarationValue(in Fragment<Token> s)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Skip = 0U;
        var f1OptionsStart = 0;
        var f1Root = 0;
        SqlBaseParameterMode parameterMode = default!;
        SqlName parameterName = default!;
        SqlDataType dataType = default!;
        Slice<Token> f1OptionsSlice = default;
        IList<TdProcedureParameterAttribute> options = default!;
        Token patternCommaToken = default!;
        var f1OptionsCount = 0;
        // These bindings hold the values a fallback restores; both start as the default
        // parameterName and parameterMode.
        var parameterNameBinding = parameterName;
        var parameterModeBinding = parameterMode;

        // With no cursor, control jumps straight to the closing-parenthesis test without any token
        // fetched.
        if (!s.MλAlloc(ref f1Cursor))
        {
            goto OnClosingParenthesis;
        }
        f1Root = f1Cursor.c.RootIndex;
        f1Cursor.c.Save();
        // Clears bit 2 (mask ~4) so the no-mode fallback is available if any later step fails.
        f1Skip &= 4294967291;
        parameterModeBinding = parameterMode;
        f1Cursor.c.Save();
        var f2 = ParameterMode(f1Cursor.c.CreateFragment());
        if (f2.MλIsFail())
        {
            f1Cursor.c.Rollback();
            // A missing mode is not an error: OnModeFailure restores the cursor, keeps the default
            // mode and continues with the name.
            goto OnModeFailure;
        }
        f1Cursor.c.Sync();
        f1Cursor.c.Commit();
        parameterMode = f2;

        OnParameterName:;
        f1Cursor.c.Save();
        // Clears bit 1 (mask ~2). Because control re-enters here from the no-mode fallback, the
        // no-name fallback is re-armed for that second pass.
        f1Skip &= 4294967293;
        parameterNameBinding = parameterName;
        f1Cursor.c.Save();
        var f3 = Name(f1Cursor.c.CreateFragment());
        if (f3.MλIsFail())
        {
            f1Cursor.c.Rollback();
            goto OnNameFailure;
        }
        f1Cursor.c.Sync();
        f1Cursor.c.Commit();
        parameterName = f3;

        // Type is required. Its failure goes to OnNameFailure, which first retries with no name;
        // if that was already tried, it falls through to retrying with no mode.
        OnDataType:;
        f1Cursor.c.Save();
        var f4 = Type(f1Cursor.c.CreateFragment());
        if (f4.MλIsFail())
        {
            f1Cursor.c.Rollback();
            goto OnNameFailure;
        }
        f1Cursor.c.Sync();
        f1Cursor.c.Commit();
        dataType = f4;
        // Marks where the attribute run begins, one past the current root index, for CreateSlice.
        f1OptionsStart = f1Cursor.c.RootIndex + 1;
        f1OptionsCount = options == null ? 0 : options.Count;
        // Greedily collects attributes until ProcedureParameterAttribute fails, appending each to
        // options and extending the slice. If no attribute is ever matched, options stays null.
        while (true)
        {
            f1Cursor.c.Save();
            var f5 = ProcedureParameterAttribute(f1Cursor.c.CreateFragment());
            if (f5.MλIsFail())
            {
                f1Cursor.c.Rollback();
                break;
            }
            f1Cursor.c.Sync();
            f1Cursor.c.Commit();
            MatcherOps.AddBinding(ref options, f5);
            f1Cursor.c.CreateSlice(f1OptionsStart, ref f1OptionsSlice);
            f1OptionsCount = options == null ? 0 : options.Count;
        }
        MatcherOps.SetLength(options, f1OptionsCount);
        // Fetches the token one position ahead of the cursor; if there is none, the declaration
        // backtracks as it does on a type failure.
        if (!MatcherOps.GetRelativeItem(ref f1Cursor.c, 1, ref patternCommaToken))
        {
            goto OnNameFailure;
        }
        // Clears bit 0 (mask ~1) so the closing-parenthesis test below is tried when the token is
        // not a comma.
        f1Skip &= 4294967294;
        if (patternCommaToken is not null && patternCommaToken.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
        {
            MλMatched(patternCommaToken);

            goto OnSuccess;
        }
        MλFailed(patternCommaToken);

        // The same fetched token is tested against a closing parenthesis, so success needs a comma
        // or ')' next. In (a INT, b INT), for example, the first declaration ends at the comma and
        // the second at ')'.
        OnClosingParenthesis:;
        if ((f1Skip & (uint)(1ul << 0)) == 0)
        {
            f1Skip |= (uint)(1ul << 0);
            if (patternCommaToken is not null && patternCommaToken.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
            {
                MλMatched(patternCommaToken);

                goto OnSuccess;
            }
            MλFailed(patternCommaToken);
        }

        // Fallback for a missing or misread name: restores the cursor saved before the name,
        // resets the name to its default and retries the type from there. If a token taken as the
        // name is really the type, this retry reads it as the type.
        OnNameFailure:;
        if ((f1Skip & (uint)(1ul << 1)) == 0)
        {
            f1Skip |= (uint)(1ul << 1);
            f1Cursor.c.Restore();
            parameterName = parameterNameBinding;

            goto OnDataType;
        }
        // The name alternatives are used up, so roll back and try dropping the mode.
        f1Cursor.c.Rollback();

        // Fallback for the mode: restores the point saved before the mode, resets the mode to its
        // default and reparses from the name. Once bits 1 and 2 are both set, a further failure
        // ends the rule.
        OnModeFailure:;
        if ((f1Skip & (uint)(1ul << 2)) == 0)
        {
            f1Skip |= (uint)(1ul << 2);
            f1Cursor.c.Restore();
            parameterMode = parameterModeBinding;

            goto OnParameterName;
        }
        // Every alternative failed; undo back to the root and report failure with a default value.
        f1Cursor.c.Rollback();
        f1Cursor.c.Reset(f1Root);

        return default(SqlParameterDeclarationValue)!;

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateParameterDeclaration(parameterMode, parameterName, dataType, options);
    }
    /// <summary>
    /// Ordered choice among case-specific, character-set and locator attributes; the first that
    /// parses is returned. If none parses, the default result ends the attribute loop in
    /// ParameterDeclarationValue.
    /// </summary>
    protected TdProcedureParameterAttribute ProcedureParameterAttribute(in Fragment<Token> s)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Root = 0;
        TdProcedureParameterCaseSpecificAttribute caseSpecificAttribute;
        TdProcedureParameterCharacterSetAttribute characterSetAttribute;
        TdProcedureParameterLocatorAttribute locatorAttribute;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            var f2 = ProcedureParameterCaseSpecificAttribute(f1Cursor.c.CreateFragment());
            if (!f2.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                caseSpecificAttribute = f2;

                goto OnSuccess;
            }
            else f1Cursor.c.Rollback();
        }

        // Resets before the next alternative so it starts from the same token the previous one
        // saw.
        f1Cursor.c.Reset(f1Root);

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            var f3 = ProcedureParameterCharacterSetAttribute(f1Cursor.c.CreateFragment());
            if (!f3.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                characterSetAttribute = f3;

                goto OnSuccess0;
            }
            else f1Cursor.c.Rollback();
        }

        f1Cursor.c.Reset(f1Root);

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            var f4 = ProcedureParameterLocatorAttribute(f1Cursor.c.CreateFragment());
            if (!f4.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                locatorAttribute = f4;

                goto OnSuccess1;
            }
            else f1Cursor.c.Rollback();
        }

        f1Cursor.c.Reset(f1Root);

        return default(TdProcedureParameterAttribute)!;

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return caseSpecificAttribute;

        OnSuccess0:;
        f1Cursor.c.SyncParent();

        return characterSetAttribute;

        OnSuccess1:;
        f1Cursor.c.SyncParent();

        return locatorAttribute;
    }
    /// <summary>
    /// Wraps a parsed CaseSpecificPhrase in an attribute node; fails with a default result when the
    /// phrase does not parse.
    /// </summary>
    protected TdProcedureParameterCaseSpecificAttribute ProcedureParameterCaseSpecificAttribute(in Fragment<Token> s)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Root = 0;
        TdCaseSpecificPhrase caseSpecificPhrase;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            var f2 = CaseSpecificPhrase(f1Cursor.c.CreateFragment());
            if (!f2.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                caseSpecificPhrase = f2;

                goto OnSuccess;
            }
            else f1Cursor.c.Rollback();
        }

        OnFailure:;
        f1Cursor.c.Reset(f1Root);

        return default(TdProcedureParameterCaseSpecificAttribute)!;

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateProcedureParameterCaseSpecificAttribute(caseSpecificPhrase);
    }
    /// <summary>
    /// Wraps a parsed CharacterSetPhrase in an attribute node; fails with a default result when the
    /// phrase does not parse.
    /// </summary>
    protected TdProcedureParameterCharacterSetAttribute ProcedureParameterCharacterSetAttribute(in Fragment<Token> s)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Root = 0;
        TdAbstractCharacterDataType characteSet;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            var f2 = CharacterSetPhrase(f1Cursor.c.CreateFragment());
            if (!f2.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                characteSet = f2;

                goto OnSuccess;
            }
            else f1Cursor.c.Rollback();
        }

        OnFailure:;
        f1Cursor.c.Reset(f1Root);

        return default(TdProcedureParameterCharacterSetAttribute)!;

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateProcedureParameterCharacterSetAttribute(characteSet);
    }
    /// <summary>
    /// Wraps a parsed AsLocator indication in an attribute node; fails with a default result when
    /// it does not parse.
    /// </summary>
    protected TdProcedureParameterLocatorAttribute ProcedureParameterLocatorAttribute(in Fragment<Token> s)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Root = 0;
        SqlLocatorIndication sqlLocatorIndication;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            var f2 = AsLocator(f1Cursor.c.CreateFragment());
            if (!f2.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                sqlLocatorIndication = f2;

                goto OnSuccess;
            }
            else f1Cursor.c.Rollback();
        }

        OnFailure:;
        f1Cursor.c.Reset(f1Root);

        return default(TdProcedureParameterLocatorAttribute)!;

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateProcedureParameterLocatorAttribute(sqlLocatorIndication);
    }

    /// <summary>
    /// Convenience overload that passes a follow set converted from a default builder.
    /// </summary>
    protected ISqlStatement LanguageStatement(in Fragment<Token> s)
    {
        return LanguageStatement(in s, (FollowSet)default(FollowSet.Builder));
    }

    /// <summary>
    /// Tries three alternatives in order: a lone semicolon becomes an empty statement, then a
    /// labeled statement, then a plain statement with an optional trailing semicolon. The order
    /// matters: a lone semicolon is claimed before Statement can see it, and labels are tried
    /// before a plain statement.
    /// </summary>
    protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Skip = 0U;
        var f1Root = 0;
        Token patternToken = default!;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            if (f1Cursor.c.MoveNext())
            {
                if (f1Cursor.c.Value is not null && f1Cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(RObjectType)))
                {
                    MλMatched(f1Cursor.c.Value);
                    patternToken = f1Cursor.c.Value;

                    goto OnSuccess;
                }
                else MλFailed(f1Cursor.c.Value);
            }
        }

        f1Cursor.c.Reset(f1Root);
        SqlBaseLabeledStat labeledStat = default!;
        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            var f2 = LabeledStat(f1Cursor.c.CreateFragment());
            if (!f2.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                labeledStat = f2;

                goto OnSuccess0;
            }
            else f1Cursor.c.Rollback();
        }

        f1Cursor.c.Reset(f1Root);
        ISqlStatement stat = default!;
        var statBinding = stat;
        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            f1Cursor.c.Save();
            // Statement is the only sub-rule that receives the follow set, and its failure fails
            // the whole rule.
            var f3 = Statement(f1Cursor.c.CreateFragment(), follow);
            if (f3.MλIsFail())
            {
                f1Cursor.c.Rollback();
                goto OnFailure;
            }
            f1Cursor.c.Sync();
            f1Cursor.c.Commit();
            stat = f3;
            f1Cursor.c.Save();
            f1Skip &= 4294967294;
            statBinding = stat;
            f1Cursor.c.Save();
            // Semicolon wraps stat into a language statement, with or without the semicolon token.
            var f4 = Semicolon(f1Cursor.c.CreateFragment(), stat);
            if (!f4.MλIsFail())
            {
                f1Cursor.c.Sync();
                f1Cursor.c.Commit();
                stat = f4;

                goto OnSuccess1;
            }
            else f1Cursor.c.Rollback();
        }
        // If Semicolon reports failure, this fallback restores the cursor saved after the
        // statement and returns the bare statement kept in statBinding.
        if ((f1Skip & (uint)(1ul << 0)) == 0)
        {
            f1Skip |= (uint)(1ul << 0);
            f1Cursor.c.Restore();
            stat = statBinding;

            goto OnSuccess1;
        }
        else f1Cursor.c.Rollback();

        OnFailure:;
        f1Cursor.c.Reset(f1Root);

        return default(ISqlStatement)!;

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateEmptyStatement(patternToken);

        OnSuccess0:;
        f1Cursor.c.SyncParent();

        return labeledStat;

        OnSuccess1:;
        f1Cursor.c.SyncParent();

        return stat;
    }
    /// <summary>
    /// Does not return a default when no semicolon follows. A semicolon next yields a language
    /// statement carrying that token; anything else resets the cursor and wraps the statement with
    /// a null token.
    /// </summary>
    TdStat Semicolon(in Fragment<Token> s, ISqlStatement stat)
    {
        var f1Cursor = new CursorForFragment<Token>();
        var f1Root = 0;
        Token colon = default!;

        if (s.MλAlloc(ref f1Cursor))
        {
            f1Root = f1Cursor.c.RootIndex;
            if (f1Cursor.c.MoveNext())
            {
                if (f1Cursor.c.Value is not null && f1Cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(RObjectType)))
                {
                    MλMatched(f1Cursor.c.Value);
                    colon = f1Cursor.c.Value;

                    goto OnSuccess;
                }
                else MλFailed(f1Cursor.c.Value);
            }
        }

        // No semicolon: reset so nothing is consumed, then wrap the statement with a null token.
        OnFailure:;
        f1Cursor.c.Reset(f1Root);

        return CreateLanguageStatement(stat, null);

        OnSuccess:;
        f1Cursor.c.SyncParent();

        return CreateLanguageStatement(stat, colon);
    }
}
