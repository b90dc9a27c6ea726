/*
 * Parses constructor, method and parameter declarations from javap output, and registers the
 * parser as the loader for ".javap" files. CtrDecl and MethodDecl match a declaration header, a
 * parenthesised ParamList, an optional throws clause and a trailing semicolon. ParamList builds
 * its comma-separated list by calling Parameter for each item. Each method walks its own cursor
 * over the given fragment with Save/Commit/Rollback checkpoints. Optional parts are tried first
 * and dropped on failure through labelled retry blocks, and a bit mask records which parts have
 * already been dropped. The exported Provider ties the ".javap" extension to a new JavapParser.
 */
using System;
using System.Collections.Generic;
using Miberia.Common.IO;
using Zenletia.Common.Store;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Parser;
using Tokens = Snowflake.SnowConvert.Javap.Parser.Tokens;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using static Snowflake.SnowConvert.Javap.Parser.JavapParser;
namespace Snowflake.SnowConvert.Javap.Parser
{
    public partial class JavapParser : BaseParser<SclSource>
    {

        /// <summary>
        /// Matches an optional generic clause, a qualified name, "(", an optional parameter list,
        /// ")", an optional throws clause and an optional semicolon. On success it builds the node
        /// with CreateConstructor; on failure it resets the cursor to its root index and returns
        /// null.
        /// </summary>
        SclTemplateStat CtrDecl(in Fragment<Token> source, IList<Token> modifier)
        {
            CursorForFragment<Token> cursor = default;
            // A set bit in backtracked means that optional part has already been dropped: 8 is the
            // generic clause, 4 the parameter list, 2 the throws clause and 1 the semicolon. Each
            // retry label tries a part only once before falling through to the next earlier part.
            uint backtracked = 0;
            int rootIndex = 0;
            Token lpar = null;
            SclParams paramsResult = null;
            SclParams parameters = paramsResult;
            Token rpar = null;
            Token throwsToken = null;
            IList<SclQualId> throwsTypes = null;
            IList<Token> throwsCommas = null;
            // Holds the throws variables as they were before "throws" was tried, so retryThrows
            // can undo a partial match.
            g<IList<Token>, IList<SclQualId>, Token> savedThrows = null;
            SclParams savedParameters = parameters;
            if (!source.MλAlloc(ref cursor))
                goto retrySemicolon;
            // Kept so the final failure path can rewind the cursor to where this declaration
            // started.
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            // -9 is ~8 in two's complement, so this clears only bit 8, marking the generic clause
            // as not yet dropped.
            backtracked &= unchecked((uint)-9);
            {
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The generic clause is optional here, and its result is not kept. When it fails,
                // retryHeader restores the checkpoint taken before it and resumes at parseName.
                if (GenericMethodClause(fragment).MλIsFail())
                {
                    cursor.c.Rollback();
                    goto retryHeader;
                }
                cursor.c.Sync();
                cursor.c.Commit();
            }
        // Re-entered once from retryHeader with the generic clause skipped. This also covers a
        // clause that matched but led to a later failure, for example a name that no longer parses
        // after the clause consumed tokens.
        parseName:
            cursor.c.Save();
            {
                var fragment = cursor.c.CreateFragment();
                if (QualIdent(fragment).MλIsFail())
                {
                    cursor.c.Rollback();
                    goto retryHeader;
                }
                cursor.c.Sync();
                cursor.c.Commit();
            }
            if (!cursor.c.MoveNext())
                goto retryHeader;
            // A null Value and a token other than "(" are both treated as a mismatch, and control
            // goes back to the header retry.
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                goto retryHeader;
            }
            MλMatched(cursor.c.Value);
            lpar = cursor.c.Value;
            cursor.c.Save();
            // -5 clears bit 4, so an empty parameter list can still be tried once.
            backtracked &= unchecked((uint)-5);
            savedParameters = parameters;
            cursor.c.Save();
            {
                var fragment = cursor.c.CreateFragment();
                // For "()" ParamList fails, and retryParameters restores the checkpoint taken just
                // after "(". It then resumes at parseRpar with parameters reset to null.
                paramsResult = ParamList(fragment);
                if (paramsResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto retryParameters;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                parameters = paramsResult;
            }
        // Reached directly after a parameter list, or after the list has been dropped, with the
        // cursor just past "(".
        parseRpar:
            if (!cursor.c.MoveNext())
                goto retryParameters;
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                goto retryParameters;
            }
            MλMatched(cursor.c.Value);
            rpar = cursor.c.Value;
            cursor.c.Save();
            // With no token after ")", the throws clause is marked as dropped and control goes on
            // to the optional semicolon.
            if (!cursor.c.MoveNext()) backtracked |= 2;
            else
            {
                backtracked &= unchecked((uint)-3);
                savedThrows = new g<IList<Token>, IList<SclQualId>, Token>(throwsCommas, throwsTypes, throwsToken);
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._THROWS, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    goto retryThrows;
                }
                MλMatched(cursor.c.Value);
                throwsToken = cursor.c.Value;
                cursor.c.Save();
                {
                    var fragment = cursor.c.CreateFragment();
                    // Matches one or more throws types separated by commas, with QualIdentThrows
                    // parsing each type and 1 and int.MaxValue as the count bounds. Types and
                    // commas accumulate into throwsTypes and throwsCommas.
                    if (Seq<SclQualId, JavapParser>(this, ref fragment, (parser, next) => parser.QualIdentThrows(next), Tokens._COMMA, ref throwsTypes, ref throwsCommas, false, 1, int.MaxValue).MλIsFail())
                    {
                        // throwsFailed drops the checkpoint taken after "throws" and then retries
                        // without the throws clause.
                        goto throwsFailed;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                }
            }
        // The semicolon is optional. End of input succeeds at once, a ";" is consumed, and any
        // other token falls into retrySemicolon.
        parseSemicolon:
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                backtracked |= 1;
                goto success;
            }
            else
            {
                backtracked &= unchecked((uint)-2);
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto success;
                }
            }
        // The first time through, the cursor is restored to before the non-semicolon token, so
        // that token stays for the caller, and parsing succeeds without a semicolon. Example:
        // "Foo(int) Bar" ends before "Bar".
        retrySemicolon:
            if ((backtracked & 1) == 0)
            {
                cursor.c.Restore();
                backtracked |= 1;
                goto success;
            }
            cursor.c.Rollback();
        // Drops the throws clause once: the cursor goes back to just after ")", the saved throws
        // values come back, and parsing continues at the semicolon.
        retryThrows:
            if ((backtracked & 2) == 0)
            {
                cursor.c.Restore();
                backtracked |= 2;
                throwsCommas = savedThrows.commas;
                throwsTypes = savedThrows.qualIds;
                throwsToken = savedThrows.thrws;
                goto parseSemicolon;
            }
            cursor.c.Rollback();
        // Drops the parameter list once and expects ")" right after "(". If that was already
        // tried, this falls through to the header retry.
        retryParameters:
            if ((backtracked & 4) == 0)
            {
                backtracked |= 4;
                cursor.c.Restore();
                parameters = savedParameters;
                goto parseRpar;
            }
            cursor.c.Rollback();
        // The last resort. Once the generic clause has already been dropped, the cursor is rolled
        // back and reset to rootIndex, and the method returns null.
        retryHeader:
            if ((backtracked & 8) == 0)
            {
                backtracked |= 8;
                cursor.c.Restore();
                goto parseName;
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            goto fail;
        throwsFailed:
            cursor.c.Rollback();
            goto retryThrows;
        // The cursor position is synced to the parent fragment before the constructor node is
        // built from the modifiers, parentheses and parameters.
        success:
            cursor.c.SyncParent();
            return CreateConstructor(modifier, lpar, parameters, rpar);
        fail:
            return null;
        }
        /// <summary>
        /// This list is static and mutable, so every parser instance sees any change made through
        /// it.
        /// </summary>
        static IList<int> ignoredModifiers = new List<int>
        {
            12, 13, 15, 18, 19, 4, 9
        };
        /// <summary>
        /// Matches an optional generic clause, a return Type, an Ident name, "(", an optional
        /// ParamList, ")", an optional throws clause, zero or more array suffixes and a required
        /// semicolon. insideInterface is passed through unchanged to CreateMethod.
        /// </summary>
        SclTemplateStat MethodDecl(in Fragment<Token> source, IList<Token> modifier, bool insideInterface)
        {
            CursorForFragment<Token> cursor = default;
            // Bits are 4 for the generic clause, 2 for the parameter list and 1 for the throws
            // clause. Unlike in CtrDecl, the semicolon has no bit because it cannot be dropped.
            uint backtracked = 0;
            int rootIndex = 0;
            SclFunTypeParamClause typeParamsResult = null;
            SclFunTypeParamClause typeParams = null;
            SclType typeResult = null;
            SclType returnType = null;
            SclIdent identResult = null;
            SclIdent name = null;
            SclParams paramsResult = null;
            SclParams parameters = null;
            Token throwsToken = null;
            IList<SclQualId> throwsTypes = null;
            IList<Token> throwsCommas = null;
            Token arrayToken = null;
            IList<Token> arrayTokens = null;
            int arrayCount = 0;
            g<IList<Token>, IList<SclQualId>, Token> savedThrows = null;
            SclParams savedParameters = parameters;
            SclFunTypeParamClause savedTypeParams = typeParams;
            // If no cursor can be allocated, the method fails and returns null.
            if (!source.MλAlloc(ref cursor))
                goto fail;
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            // -5 clears bit 4, so the generic clause can be dropped once.
            backtracked &= unchecked((uint)-5);
            savedTypeParams = typeParams;
            cursor.c.Save();
            {
                var fragment = cursor.c.CreateFragment();
                {
                    typeParamsResult = GenericMethodClause(fragment);
                    if (typeParamsResult.MλIsFail())
                    {
                        cursor.c.Rollback();
                        goto retryHeader;
                    };
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // typeParams is set only after a successful clause. retryHeader puts back
                    // savedTypeParams (null), so a clause that was dropped does not leak into
                    // CreateMethod.
                    typeParams = typeParamsResult;
                }
            }
        // Resumed from retryHeader after the cursor has been restored to before the generic
        // clause.
        parseReturnType:
            cursor.c.Save();
            {
                var fragment = cursor.c.CreateFragment();
                {
                    typeResult = Type(fragment);
                    if (typeResult.MλIsFail())
                    {
                        cursor.c.Rollback();
                        goto retryHeader;
                    };
                    cursor.c.Sync();
                    cursor.c.Commit();
                    returnType = typeResult;
                }
            }
            cursor.c.Save();
            {
                var fragment = cursor.c.CreateFragment();
                {
                    identResult = Ident(fragment);
                    if (identResult.MλIsFail())
                    {
                        cursor.c.Rollback();
                        goto retryHeader;
                    };
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = identResult;
                }
            }
            if (!cursor.c.MoveNext())
                goto retryHeader;
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                goto retryHeader;
            }
            MλMatched(cursor.c.Value);
            cursor.c.Save();
            // -3 clears bit 2, leaving the parameter-list retry available.
            backtracked &= unchecked((uint)-3);
            savedParameters = parameters;
            cursor.c.Save();
            {
                var fragment = cursor.c.CreateFragment();
                {
                    paramsResult = ParamList(fragment);
                    if (paramsResult.MλIsFail())
                    {
                        cursor.c.Rollback();
                        goto retryParameters;
                    };
                    cursor.c.Sync();
                    cursor.c.Commit();
                    parameters = paramsResult;
                }
            }
        parseRpar:
            if (!cursor.c.MoveNext())
                goto retryParameters;
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                goto retryParameters;
            }
            MλMatched(cursor.c.Value);
            cursor.c.Save();
            // With no token after ")", the throws clause is marked as dropped. The semicolon check
            // that follows then finds no token, which sends control back into the parameter retry.
            if (!cursor.c.MoveNext()) backtracked |= 1;
            else
            {
                backtracked &= unchecked((uint)-2);
                savedThrows = new g<IList<Token>, IList<SclQualId>, Token>(throwsCommas, throwsTypes, throwsToken);
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._THROWS, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    goto retryThrows;
                }
                MλMatched(cursor.c.Value);
                throwsToken = cursor.c.Value;
                cursor.c.Save();
                {
                    var fragment = cursor.c.CreateFragment();
                    if (Seq<SclQualId, JavapParser>(this, ref fragment, (parser, next) => parser.QualIdentThrows(next), Tokens._COMMA, ref throwsTypes, ref throwsCommas, false, 1, int.MaxValue).MλIsFail())
                    {
                        goto throwsFailed;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                }
            }
        // Reached after the throws clause, or again from retryThrows after it was dropped. Array
        // tokens are matched greedily until Array fails, and each failed attempt is rolled back.
        parseArrays:
            arrayCount = arrayTokens == null ? 0 : arrayTokens.Count;
            while (true)
            {
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                arrayToken = Array(fragment);
                if (arrayToken.MλIsFail())
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding<Token, Token>(ref arrayTokens, arrayToken);
                arrayCount = arrayTokens == null ? 0 : arrayTokens.Count;
            }
            MatcherOps.SetLength<Token>(arrayTokens, arrayCount);
            // A semicolon is required. A missing token or a wrong one falls into retryThrows. For
            // "int f() throws E" with no ";", the throws clause is dropped, then "throws" fails as
            // a semicolon, and the parameter and header retries follow until the method returns
            // null.
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto success;
                }
            }
        // Drops the throws clause once, restoring the cursor to just after ")" and the saved
        // throws values, then looks for array suffixes and the semicolon again.
        retryThrows:
            if ((backtracked & 1) == 0)
            {
                cursor.c.Restore();
                backtracked |= 1;
                throwsCommas = savedThrows.commas;
                throwsTypes = savedThrows.qualIds;
                throwsToken = savedThrows.thrws;
                goto parseArrays;
            }
            cursor.c.Rollback();
        // Drops the parameter list once, restoring parameters to its saved value and expecting ")"
        // right after "(".
        retryParameters:
            if ((backtracked & 2) == 0)
            {
                backtracked |= 2;
                cursor.c.Restore();
                parameters = savedParameters;
                goto parseRpar;
            }
            cursor.c.Rollback();
        // Drops the generic clause once and re-parses from the return type. If that was already
        // done, the cursor resets to rootIndex and the method fails.
        retryHeader:
            if ((backtracked & 4) == 0)
            {
                backtracked |= 4;
                cursor.c.Restore();
                typeParams = savedTypeParams;
                goto parseReturnType;
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            goto fail;
        // Drops the checkpoint left open after a failed throws type list before the throws clause
        // is retried.
        throwsFailed:
            cursor.c.Rollback();
            goto retryThrows;
        success:
            cursor.c.SyncParent();
            return CreateMethod(typeParams, modifier, returnType, name, parameters, insideInterface);
        fail:
            return null;
        }
        /// <summary>
        /// Matches a comma-separated list of Parameter items, with bounds 1 and int.MaxValue on the
        /// count. On failure it rolls back and resets to rootIndex, and the caller treats the null
        /// result as an empty list.
        /// </summary>
        SclParams ParamList(in Fragment<Token> source)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            IList<SclParam> items = null;
            IList<Token> commas = null;
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    var fragment = cursor.c.CreateFragment();
                    if (!Seq<SclParam, JavapParser>(this, ref fragment, (parser, next) => parser.Parameter(next), Tokens._COMMA, ref items, ref commas, false, 1, int.MaxValue).MλIsFail())
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        goto success;
                    }
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            goto fail;
        success:
            cursor.c.SyncParent();
            return CreateParamList(items, commas);
        fail:
            return null;
        }
        /// <summary>
        /// Matches a parameter type, any array suffixes and an optional "...". No parameter name is
        /// parsed, so only types are accepted. CreateParameter receives the type and the ellipsis
        /// token, or null when there is none.
        /// </summary>
        SclParam Parameter(in Fragment<Token> source)
        {
            CursorForFragment<Token> cursor = default;
            uint backtracked = 0;
            int rootIndex = 0;
            SclType typeResult = null;
            SclType type = null;
            Token arrayToken = null;
            IList<Token> arrayTokens = null;
            Token ellipsis = null;
            Token savedEllipsis = ellipsis;
            int arrayCount = 0;
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    var fragment = cursor.c.CreateFragment();
                    {
                        // The type is required. If it fails, the method goes straight to fail,
                        // which resets the cursor to rootIndex.
                        typeResult = Type(fragment);
                        if (typeResult.MλIsFail())
                        {
                            cursor.c.Rollback();
                            goto fail;
                        };
                        cursor.c.Sync();
                        cursor.c.Commit();
                        type = typeResult;
                    }
                }
                arrayCount = arrayTokens == null ? 0 : arrayTokens.Count;
                // Array suffixes are matched greedily and each failed attempt is rolled back. Zero
                // suffixes are allowed.
                while (true)
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    arrayToken = Array(fragment);
                    if (arrayToken.MλIsFail())
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding<Token, Token>(ref arrayTokens, arrayToken);
                    arrayCount = arrayTokens == null ? 0 : arrayTokens.Count;
                }
                MatcherOps.SetLength<Token>(arrayTokens, arrayCount);
                // For "String..." the ellipsis is consumed and stored. For "int," the comma does
                // not match, and the block after this if restores the cursor so ParamList's Seq
                // can use the comma.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    backtracked |= 1;
                    goto success;
                }
                else
                {
                    backtracked &= unchecked((uint)-2);
                    savedEllipsis = ellipsis;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._ELIPSIS, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        ellipsis = cursor.c.Value;
                        goto success;
                    }
                }
            }
            // Reached when the token after the type is not "...". The cursor is restored, ellipsis
            // is set back to null, and parsing succeeds without it.
            if ((backtracked & 1) == 0)
            {
                cursor.c.Restore();
                backtracked |= 1;
                ellipsis = savedEllipsis;
                goto success;
            }
            cursor.c.Rollback();
        // Rewinds the cursor to where this parameter started before returning null.
        fail:
            cursor.c.Reset(rootIndex);
            return null;
        success:
            cursor.c.SyncParent();
            return CreateParameter(type, ellipsis);
        }

        /// <summary>
        /// Exported through MEF as a LoaderProvider, so a composition container can find it without
        /// a direct reference.
        /// </summary>
        [Export(typeof(LoaderProvider))]
        class Provider : LoaderProvider
        {
            /// <summary>
            /// A new list is built on each read of this property.
            /// </summary>
            protected override IEnumerable<string> SupportedExtensions => new List<string>()
            {
                ".javap"
            };
            /// <summary>
            /// Each call returns a new JavapParser, so loaders never share parse state.
            /// </summary>
            protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
            {
                return new JavapParser();
            }
        }
    }
}
