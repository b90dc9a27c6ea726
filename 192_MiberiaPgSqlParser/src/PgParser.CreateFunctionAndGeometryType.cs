/*
 * Parses the PostgreSQL-specific parts of the SQL grammar on top of the base SqlParser: CREATE
 * FUNCTION definitions, the ISNULL and NOTNULL postfix predicates, RETURNS [SETOF] types,
 * dollar-tagged routine bodies, and data types including an optional schema-qualified geometry
 * type. Each rule allocates a cursor over its incoming token fragment and tries its alternatives
 * in a fixed order. Sub-rules get a child fragment from that cursor and are bracketed by Save,
 * then either Rollback on failure or Sync and Commit on success. A rule that matches calls
 * SyncParent and builds its node through a Create* factory. A rule that fails calls Reset back to
 * its root index and returns null, or hands the same fragment to the base rule.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Bindings = Zenletia.Matchine.Runtime.MatcherOps;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Pg.Sql.Parser {
    public partial class PgParser : SqlParser {

        /// <summary>
        /// Reads a definition start, name and parameter list, all required, then an optional
        /// RETURNS clause, any number of characteristics, an optional dispatch clause and an
        /// optional body. After those come trailing characteristics. If the definition start
        /// matched but the name or parameters did not, the method falls back to error recovery from
        /// the CREATE token. If the definition start itself fails, it returns null without trying
        /// recovery.
        /// </summary>
        protected override SqlCreateFunction CreateFunction(in Fragment<Token> s, bool isNested) {
            bool startMatched = false;
            bool buildDefinition = false;
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            SqlFunctionDefinitionStart definitionStart = null;
            SqlName name = null;
            SqlParameterList parameters = null;
            SqlReturnsClause returnsClause = null;
            IList<ISqlRoutineCharacteristic> characteristics = null;
            SqlDispatchClause dispatchClause = null;
            SqlRoutineBody routineBody = null;
            IList<ISqlRoutineCharacteristic> trailingCharacteristics = null;
            int characteristicCount = 0;
            int trailingCount = 0;
            // Each required part is nested inside the previous one's success branch, so a failure
            // anywhere skips every later part. That failure leaves buildDefinition false, while
            // startMatched still records whether recovery is worth trying.
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlFunctionDefinitionStart startResult = FunctionDefinitionStart(ref fragment);
                if (FailTest.MλIsFail(startResult)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    definitionStart = startResult;
                    startMatched = true;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName nameResult = Name(ref fragment);
                    if (FailTest.MλIsFail(nameResult)) {
                        cursor.c.Rollback();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = nameResult;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlParameterList parametersResult = ParameterList(ref fragment);
                        if (FailTest.MλIsFail(parametersResult)) {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            parameters = parametersResult;
                            // This point is reached only after all three required parts matched
                            // and were committed.
                            buildDefinition = true;
                        }
                    }
                }
                if (buildDefinition) {
                    // Optional parts follow the pattern used throughout this file: two Saves, then
                    // on failure Rollback and Restore, so a missing clause leaves the rule parsing
                    // on rather than failing.
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlReturnsClause returnsResult = ReturnsClause(ref fragment);
                    if (FailTest.MλIsFail(returnsResult)) {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        returnsClause = returnsResult;
                    }
                    // characteristics is still null here, so the count starts at 0. It is
                    // recomputed after every added item, which makes SetLength receive the size
                    // after the last successful match.
                    characteristicCount = characteristics == null ? 0 : characteristics.Count;
                    // The loop stops at the first token run that is not a routine characteristic.
                    // The failed attempt is rolled back, so that input stays available for the
                    // dispatch clause and body.
                    while (true) {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        ISqlRoutineCharacteristic characteristic = RoutineCharacteristics(ref fragment);
                        if (FailTest.MλIsFail(characteristic)) {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Bindings.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref characteristics, characteristic);
                        characteristicCount = characteristics == null ? 0 : characteristics.Count;
                    }
                    Bindings.SetLength<ISqlRoutineCharacteristic>(characteristics, characteristicCount);
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlDispatchClause dispatchResult = DispatchClauseRoutine(ref fragment);
                    if (FailTest.MλIsFail(dispatchResult)) {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        dispatchClause = dispatchResult;
                    }
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlRoutineBody bodyResult = RoutineBody(ref fragment);
                    if (FailTest.MλIsFail(bodyResult)) {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        routineBody = bodyResult;
                    }
                } else {
                    // The required parts did not all match, so the cursor goes back to where this
                    // rule began. The recovery path below then starts from the same spot.
                    cursor.c.Reset(rootIndex);
                }
            } else {
                cursor.c.Restore();
                buildDefinition = true;
            }
            // Trailing characteristics are read after the body, whether or not a body was found.
            // Without a body, this loop picks up where the dispatch clause or earlier
            // characteristics stopped.
            if (buildDefinition) {
                trailingCount = trailingCharacteristics == null ? 0 : trailingCharacteristics.Count;
                while (true) {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Unlike the loop before the body, this call passes the negation of isNested
                    // as a second argument.
                    ISqlRoutineCharacteristic characteristic = RoutineCharacteristics(ref fragment, !isNested);
                    if (FailTest.MλIsFail(characteristic)) {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Bindings.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref trailingCharacteristics, characteristic);
                    trailingCount = trailingCharacteristics == null ? 0 : trailingCharacteristics.Count;
                }
                Bindings.SetLength<ISqlRoutineCharacteristic>(trailingCharacteristics, trailingCount);
                cursor.c.SyncParent();
                // Every optional part that did not match is passed as null, including both
                // characteristic lists when no item was added.
                return CreateFunctionDefinition(definitionStart, name, parameters, returnsClause, characteristics, dispatchClause, routineBody, trailingCharacteristics);
            }
            Token createToken = null;
            PgCreateFunction recovered = null;
            // Recovery is tried only when the definition start matched, as a signal that the input
            // is a function definition that went wrong later.
            if (startMatched) {
                if (s.MλAlloc(ref cursor)) {
                    rootIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext()) {
                        // The first token must be CREATE; only then is it handed to TryRecover as
                        // the anchor of the recovered node.
                        bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default(RObjectType));
                        if (!matched) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            createToken = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // The base recovery routine receives the CREATE token, the remaining
                            // fragment, the CreateFunctionRecovery rule and the PgCreateFunction
                            // factory. A non-failing result is returned as the function node.
                            recovered = base.TryRecover<PgCreateFunction>(createToken, ref fragment, CreateFunctionRecovery, PgCreateFunction.Factory);
                            if (FailTest.MλIsFail(recovered)) {
                                cursor.c.Rollback();
                            } else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return recovered;
                            }
                        }
                    }
                }
                cursor.c.Reset(rootIndex);
            }
            // Reached when the definition start failed or recovery did not succeed; the caller
            // sees no function here.
            return null;
        }

        /// <summary>
        /// Tries the PostgreSQL postfix forms after the left operand l, first ISNULL and then
        /// NOTNULL, before deferring to the base predicate rule. For example, with input "NOTNULL"
        /// the ISNULL test fails on that token, and the NOTNULL test below then matches the same
        /// token.
        /// </summary>
        protected override SqlNullPredicate NullPredicate(SqlExpr l, in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token keyword = null;
            PgNullPredicateIsOrNotNull option = null;
            bool tryNotNull = true;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                // With no token left, neither keyword can match, so tryNotNull is cleared and
                // control goes straight to the base rule.
                if (!cursor.c.MoveNext()) {
                    tryNotNull = false;
                } else {
                    cursor.c.Save();
                    bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ISNULL, this, default(RObjectType));
                    if (!matched) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        keyword = cursor.c.Value;
                        // The keyword token is turned into the is-or-not-null option; only a
                        // non-failing option yields a predicate.
                        option = CreateNullPredicateIsOrNotNull(keyword);
                        if (!FailTest.MλIsFail(option)) {
                            cursor.c.SyncParent();
                            return CreateNullPredicate(l, option);
                        }
                        cursor.c.Restore();
                    }
                }
            } else {
                cursor.c.Restore();
            }
            if (tryNotNull) {
                // cursor.c.Value is still the token that just failed the ISNULL test, so both
                // keywords are checked against one and the same token without advancing.
                bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTNULL, this, default(RObjectType));
                if (matched) {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    option = CreateNullPredicateIsOrNotNull(keyword);
                    if (!FailTest.MλIsFail(option)) {
                        cursor.c.SyncParent();
                        return CreateNullPredicate(l, option);
                    }
                    cursor.c.Restore();
                } else {
                    this.MλFailed(cursor.c.Value);
                }
                cursor.c.Rollback();
            }
            // Neither postfix keyword produced a predicate, so the cursor returns to the start and
            // the base rule parses the same fragment with the same left operand.
            cursor.c.Reset(rootIndex);
            return base.NullPredicate(l, in s);
        }

        /// <summary>
        /// Parses an optional SETOF keyword, a required type and an optional locator indication. If
        /// a type cannot be read after SETOF, the rule makes one more attempt without SETOF before
        /// giving up.
        /// </summary>
        protected override SqlReturnsDataType ReturnsDataType(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token setof = null;
            SqlDataType type = null;
            SqlLocatorIndication locator = null;
            Fragment<Token> fragment;
            if (!s.MλAlloc(ref cursor)) {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateReturnsDataType(setof, type, locator);
            }
            rootIndex = cursor.c.RootIndex;
            // This Save marks the position before SETOF, so the Restore calls below can retry the
            // type from the very first token.
            cursor.c.Save();
            bool withoutSetof = false;
            if (!cursor.c.MoveNext()) {
                withoutSetof = true;
            } else {
                bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SETOF, this, default(RObjectType));
                if (matched) {
                    this.MλMatched(cursor.c.Value);
                    setof = cursor.c.Value;
                } else {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                    withoutSetof = true;
                }
            }
            // Runs at most twice: first after SETOF when it matched, then once more from the start
            // with withoutSetof set. In "SETOF integer", the first pass binds setof and reads
            // integer as the type. If the first pass fails, the token that matched SETOF is
            // offered to Type as the start of a type instead.
            while (true) {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlDataType typeResult = Type(in fragment);
                if (!FailTest.MλIsFail(typeResult)) {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    type = typeResult;
                    break;
                }
                cursor.c.Rollback();
                // A type failure with no SETOF to drop leaves no alternative, so the rule resets
                // and returns null.
                if (withoutSetof) {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Restore();
                withoutSetof = true;
                // setof is cleared so a SETOF token from the abandoned pass does not leak into the
                // node.
                setof = null;
            }
            // The locator indication is optional; its absence still returns a data type with a
            // null locator.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlLocatorIndication locatorResult = AsLocator(ref fragment);
            if (FailTest.MλIsFail(locatorResult)) {
                cursor.c.Rollback();
                cursor.c.Restore();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                locator = locatorResult;
            }
            cursor.c.SyncParent();
            return CreateReturnsDataType(setof, type, locator);
        }

        /// <summary>
        /// Parses a routine body enclosed in two dollar-tag tokens, with zero or more language
        /// statements between them. It succeeds only when both an opening and a closing dollar tag
        /// are found. An empty body is accepted, and statements then stays null because no
        /// AddBinding call assigned it.
        /// </summary>
        protected virtual PgRoutineBodyDollarTag RoutineBodyDollarTag(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token openTag = null;
            IList<ISqlStatement> statements = null;
            Token closeTag = null;
            int count = 0;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOLLARTAG, this, default(RObjectType));
                    if (!matched) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        openTag = cursor.c.Value;
                        count = statements == null ? 0 : statements.Count;
                        // Statements are read until one fails, and the failed attempt is rolled
                        // back. Because of that, the next token is still available as the closing
                        // tag check.
                        while (true) {
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            // RoutineFollow is passed along to each statement parse together with
                            // the statement's fragment.
                            ISqlStatement statement = LanguageStatement(ref fragment, RoutineFollow);
                            if (FailTest.MλIsFail(statement)) {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            Bindings.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
                            count = statements == null ? 0 : statements.Count;
                        }
                        Bindings.SetLength<ISqlStatement>(statements, count);
                        // The token after the last statement must be a dollar tag. Otherwise,
                        // including at end of input, the rule falls through to the reset and
                        // returns null.
                        if (cursor.c.MoveNext()) {
                            matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOLLARTAG, this, default(RObjectType));
                            if (!matched) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                                closeTag = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateRoutineBodyDollarTag(openTag, statements, closeTag);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries three alternatives in order, resetting to the root index before each: a geometry
        /// type, a built-in type, then a user-defined type with any number of array size suffixes.
        /// The first one that succeeds wins, so the order decides which rule gets input that more
        /// than one rule could read.
        /// </summary>
        protected override SqlDataType Type(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // GeometryType fails on a bare "geometry" with neither a prefix nor parameters.
                // That plain word then reaches the built-in and user-defined alternatives below.
                SqlDataType geometry = GeometryType(in fragment);
                if (FailTest.MλIsFail(geometry)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return geometry;
                }
            }
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlDataType builtIn = BuiltInType(in fragment);
                if (FailTest.MλIsFail(builtIn)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return builtIn;
                }
            }
            cursor.c.Reset(rootIndex);
            SqlDataType userType = null;
            IList<PgArraySizeType> arraySizes = null;
            int count = 0;
            // The user-defined alternative is the only one that takes array size suffixes; its
            // node is built by CreateType from the type and the suffix list.
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlUserDefinedType userDefined = UserDefinedType(ref fragment);
                if (FailTest.MλIsFail(userDefined)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A result that passes the fail test but is null is not accepted. Control
                    // drops to the final reset and null return.
                    if (userDefined != null) {
                        userType = userDefined;
                        count = arraySizes == null ? 0 : arraySizes.Count;
                        // Collects array size suffixes until one fails. When none are present,
                        // arraySizes stays null and is passed as null to CreateType.
                        while (true) {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            PgArraySizeType arraySize = ArraySizeType(in fragment);
                            if (FailTest.MλIsFail(arraySize)) {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            Bindings.AddBinding<PgArraySizeType, PgArraySizeType>(ref arraySizes, arraySize);
                            count = arraySizes == null ? 0 : arraySizes.Count;
                        }
                        Bindings.SetLength<PgArraySizeType>(arraySizes, count);
                        cursor.c.SyncParent();
                        return CreateType(userType, arraySizes);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches GEOMETRY with an optional PUBLIC DOT prefix and optional type parameters. It
        /// accepts only when the prefix or the parameters are present: "public.geometry" and
        /// "geometry(...)" succeed, while a bare "geometry" returns null so that the other type
        /// rules can handle it.
        /// </summary>
        protected SqlDataType GeometryType(in Fragment<Token> s) {
            CursorForFragment<Token> cursor;
            cursor = default(CursorForFragment<Token>);
            int sliceStart = 0;
            int rootIndex = 0;
            Token publicToken = null;
            Token dot = null;
            Token geometry = null;
            Slice<Token> slice;
            slice = default(Slice<Token>);
            PgGeometryTypeParameters parameters = null;
            bool withoutPrefix = false;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                // Marks the position before any prefix, so a pass without a prefix can restart
                // from the first token.
                cursor.c.Save();
                if (!cursor.c.MoveNext()) {
                    withoutPrefix = true;
                } else {
                    bool prefixMatched = false;
                    bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PUBLIC, this, default(RObjectType));
                    if (!matched) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        publicToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DOT, this, default(RObjectType));
                            if (!matched) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                                dot = cursor.c.Value;
                                prefixMatched = true;
                            }
                        }
                    }
                    // A prefix counts only when both PUBLIC and DOT match. A lone PUBLIC is
                    // undone, and parsing continues as though no prefix were present.
                    if (!prefixMatched) {
                        cursor.c.Restore();
                        withoutPrefix = true;
                        dot = null;
                        publicToken = null;
                    }
                }
            } else {
                cursor.c.Restore();
                cursor.c.CreateSlice(sliceStart, ref slice);
                cursor.c.Rollback();
                cursor.c.Restore();
                withoutPrefix = true;
            }
            // Runs at most twice: once after a matched prefix, and once from the saved start
            // without it. In "public.x", the first pass fails on x; the second pass tries GEOMETRY
            // against "public", fails, and returns null.
            while (true) {
                bool geometryMatched = false;
                if (cursor.c.MoveNext()) {
                    bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._GEOMETRY, this, default(RObjectType));
                    if (!matched) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        geometry = cursor.c.Value;
                        geometryMatched = true;
                    }
                }
                if (geometryMatched) {
                    sliceStart = cursor.c.RootIndex + 1;
                    cursor.c.Save();
                    // The parameter list is optional: its failure is rolled back and the position
                    // restored to just after GEOMETRY.
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    PgGeometryTypeParameters parametersResult = GeometryTypeParameters(in fragment);
                    if (FailTest.MλIsFail(parametersResult)) {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        parameters = parametersResult;
                    }
                    cursor.c.CreateSlice(sliceStart, ref slice);
                    // Here a prefix without parameters, or parameters without a prefix, are each
                    // enough. Otherwise the GEOMETRY match is rolled back, and the pass counts as
                    // a failure.
                    if (dot != null || parameters != null) {
                        cursor.c.SyncParent();
                        return CreateGeometryType(publicToken, dot, geometry, parameters);
                    }
                    cursor.c.Rollback();
                }
                // No prefix is left to drop, so no other reading remains and the rule resets to
                // its root index.
                if (withoutPrefix) {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // The prefixed pass failed, so the saved start is restored and the prefix tokens
                // are dropped before the unprefixed attempt.
                cursor.c.Restore();
                withoutPrefix = true;
                dot = null;
                publicToken = null;
            }
        }
    }
}
