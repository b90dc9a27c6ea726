/*
 * Extends the ANSI SQL parser with extra type syntax: six added type-alias keywords, a bracketed
 * element definition shared by ARRAY and SET types, MAP<...> and ROW(...) types, and ROW(...)
 * value expressions with an optional AS correlation name. Each rule allocates a cursor over its
 * input fragment and matches tokens one at a time. Nested rules get a sub-fragment built from the
 * cursor, and their result is checked with MλIsFail. On success a rule calls SyncParent and builds
 * its node through a Create* or ToSqlTypeAlias factory. On failure it resets to its start position
 * and returns default; TypeAliasKeyword instead hands the untouched fragment to the base parser.
 */
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.Nullable;

namespace Miberia.Vt.Sql.Parser
{
    public partial class VtParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Tests the next token against the six extra alias keywords in the order BYTEA, GEOMETRY,
        /// MONEY, NUMBER, RAW, UUID, and converts the first match with ToSqlTypeAlias. Any other
        /// token, or no token at all, goes to the base implementation, so the keywords the base
        /// parser already knows keep working.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase TypeAliasKeyword(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            bool matched = false;
            bool allocated = s.MλAlloc(ref c);
            if (allocated)
            {
                // The root index is kept so that every fallback path can Reset the cursor here
                // before delegating, leaving the base rule an unconsumed fragment.
                start = c.c.RootIndex;
                // An empty fragment cannot hold an added keyword, so it goes straight to the base
                // rule after the reset.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return base.TypeAliasKeyword(in s);
                }
                c.c.Save();
                // The cursor advanced only once, so all six alternatives are tested against the
                // same token. Every miss is reported through MλFailed before the next keyword is
                // tried, which means a token such as INTEGER produces six failure reports before
                // it reaches the base rule.
                matched = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.Vt.Sql.Parser.Tokens._BYTEA, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            if (!matched)
            {
                matched = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._GEOMETRY, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            if (!matched)
            {
                matched = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.Vt.Sql.Parser.Tokens._MONEY, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            if (!matched)
            {
                matched = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NUMBER, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            if (!matched)
            {
                matched = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.Vt.Sql.Parser.Tokens._RAW, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            if (!matched)
            {
                matched = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.Vt.Sql.Parser.Tokens._UUID, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            // The matched token is read before SyncParent so the value passed to ToSqlTypeAlias is
            // exactly the keyword that matched.
            if (matched)
            {
                global::Zenletia.Parsers.Coco.Token keyword = c.c.Value;
                c.c.SyncParent();
                return ToSqlTypeAlias(keyword);
            }
            // No added keyword matched, so the saved state is rolled back and the cursor is reset
            // to start. The base rule then reparses from the first token; for example, INTEGER is
            // handled entirely by the base parser.
            c.c.Rollback();
            c.c.Reset(start);
            return base.TypeAliasKeyword(in s);
        }
        /// <summary>
        /// Parses '[' Type [','] [SignedNumericLiteral] ']' by backtracking. It first tries the
        /// longest form, then drops the literal, then drops the comma and tries both literal
        /// variants again, returning the first variant whose next token is ']'. The comma and
        /// literal tokens are kept in the result only when that variant consumed them.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtComplexTypeDefinition ComplexTypeDefinition(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            bool withoutComma = false;
            bool withoutLiteral = false;
            bool parseLiteral = false;
            global::Zenletia.Parsers.Coco.Token openBracket = default;
            global::Miberia.AnsiSql.AST.SqlDataType elementType = default;
            global::Zenletia.Parsers.Coco.Token comma = default;
            global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral literal = default;
            global::Zenletia.Parsers.Coco.Token closeBracket = default;
            // These copies hold the values that comma and literal return to when a backtrack
            // removes that optional part, so a retried variant never carries a token from a failed
            // attempt.
            global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral savedLiteral = literal;
            global::Zenletia.Parsers.Coco.Token savedComma = comma;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return default;
                }
                // The definition must open with _LBRACK. Any other token fails at once after a
                // reset, with no retries, because the optional-part loop is never reached.
                bool isOpenBracket = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LBRACK, this, default(RObjectType));
                if (!isOpenBracket)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(start);
                    return default;
                }
                this.MλMatched(c.c.Value);
                openBracket = c.c.Value;
                c.c.Save();
                // The element type is parsed from its own sub-fragment. A failure here is final,
                // since no later variant can succeed without a type.
                var typeFragment = c.c.CreateFragment();
                global::Miberia.AnsiSql.AST.SqlDataType parsedType = this.Type(in typeFragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlDataType>(parsedType))
                {
                    c.c.Rollback();
                    c.c.Reset(start);
                    return default;
                }
                // The type parse is accepted with Sync and Commit before the optional comma is
                // considered, so the comma backtracking below never undoes the type.
                c.c.Sync();
                c.c.Commit();
                elementType = parsedType;
                // This Save marks the position just after the type. Restore returns here when the
                // comma is dropped, whether at the token test below or later in the outer loop.
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    // Input that ends after the type has no comma, so withoutComma is set and the
                    // loop never spends a pass retrying without one.
                    withoutComma = true;
                }
                else
                {
                    savedComma = comma;
                    bool isComma = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));
                    if (isComma)
                    {
                        this.MλMatched(c.c.Value);
                        comma = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        // A token that is not a comma is put back so the literal or the closing
                        // bracket can read it. For '[INT 5]', the 5 fails the comma test, is
                        // restored, and is then parsed as the literal.
                        c.c.Restore();
                        withoutComma = true;
                        comma = savedComma;
                    }
                }
                // parseLiteral makes the first loop pass try the variant that includes a literal.
                parseLiteral = true;
            }
            // Each outer pass holds one comma choice. The first pass keeps whatever comma was
            // matched, and a second pass runs only when a comma was actually consumed.
            while (true)
            {
                bool tryClose = false;
                if (parseLiteral)
                {
                    c.c.Save();
                    // withoutLiteral is cleared on every outer pass, so the no-literal variant is
                    // tried again after the comma has been dropped.
                    withoutLiteral = false;
                    savedLiteral = literal;
                    c.c.Save();
                    var literalFragment = c.c.CreateFragment();
                    global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral parsedLiteral = this.SignedNumericLiteral(in literalFragment);
                    // A failed literal leaves tryClose false. The inner loop then skips the
                    // bracket test and goes straight to the no-literal variant.
                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral>(parsedLiteral))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        literal = parsedLiteral;
                        tryClose = true;
                    }
                }
                parseLiteral = true;
                // The inner loop tests for ']' at most twice per outer pass: once after the
                // literal if one parsed, and once with the literal removed.
                while (true)
                {
                    // Trace for '[INT, 5]': the bracket, the type INT, the comma and the literal 5
                    // are all consumed, this MoveNext reads ']', and the node is built with every
                    // part present.
                    if (tryClose && c.c.MoveNext())
                    {
                        bool isCloseBracket = c.c.Value is not null
                            && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RBRACK, this, default(RObjectType));
                        if (isCloseBracket)
                        {
                            this.MλMatched(c.c.Value);
                            closeBracket = c.c.Value;
                            c.c.SyncParent();
                            return CreateComplexTypeDefinition(openBracket, elementType, comma, literal, closeBracket);
                        }
                        this.MλFailed(c.c.Value);
                    }
                    // Trace for '[INT]': the comma test reads ']' and restores it, and the literal
                    // parse fails. Here the literal is dropped, the cursor is restored to just
                    // after the type, and the next iteration reads ']' and succeeds with comma and
                    // literal left null.
                    if (!withoutLiteral)
                    {
                        withoutLiteral = true;
                        c.c.Restore();
                        literal = savedLiteral;
                        tryClose = true;
                        continue;
                    }
                    // Both literal variants failed for this comma choice, so the literal attempt's
                    // saved state is rolled back before the comma decision is revisited.
                    c.c.Rollback();
                    break;
                }
                // When a comma had been consumed, the cursor returns to before it and the outer
                // loop repeats both literal variants with the comma treated as absent.
                if (!withoutComma)
                {
                    c.c.Restore();
                    withoutComma = true;
                    comma = savedComma;
                    continue;
                }
                // All comma and literal combinations failed, so the saved states are rolled back
                // and the rule reports failure from its starting position.
                c.c.Rollback();
                c.c.Reset(start);
                return default;
            }
        }
        /// <summary>
        /// Parses the ARRAY keyword, a required bracketed element definition from
        /// ComplexTypeDefinition, and an optional DataTypeSize. The node is built whether or not a
        /// size follows. SetType has the same structure with SET, so a change to one usually
        /// applies to the other.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtArrayType ArrayType(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            bool hasSize = false;
            global::Zenletia.Parsers.Coco.Token arrayKeyword = default;
            global::Miberia.Vt.Sql.Ast.VtComplexTypeDefinition definition = default;
            global::Miberia.AnsiSql.AST.SqlDataTypeSize size = default;
            global::Miberia.AnsiSql.AST.SqlDataTypeSize savedSize = size;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return default;
                }
                bool isArray = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ARRAY, this, default(RObjectType));
                // A token other than _ARRAY fails the rule without consuming anything, so callers
                // can try other type forms from the same position.
                if (!isArray)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(start);
                    return default;
                }
                this.MλMatched(c.c.Value);
                arrayKeyword = c.c.Value;
                c.c.Save();
                var definitionFragment = c.c.CreateFragment();
                global::Miberia.Vt.Sql.Ast.VtComplexTypeDefinition parsedDefinition = this.ComplexTypeDefinition(in definitionFragment);
                // The element definition is mandatory. Its failure rolls back and resets, so ARRAY
                // alone is not accepted.
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Vt.Sql.Ast.VtComplexTypeDefinition>(parsedDefinition))
                {
                    c.c.Rollback();
                    c.c.Reset(start);
                    return default;
                }
                c.c.Sync();
                c.c.Commit();
                definition = parsedDefinition;
                // The position after the definition is saved so that a missing size can be undone
                // by the Restore at the end.
                c.c.Save();
                savedSize = size;
                c.c.Save();
                var sizeFragment = c.c.CreateFragment();
                global::Miberia.AnsiSql.AST.SqlDataTypeSize parsedSize = this.DataTypeSize(in sizeFragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlDataTypeSize>(parsedSize))
                {
                    // A failed size parse is not an error. Rolling back here keeps the array valid
                    // without a size.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A size parse that does not fail but returns null still counts as absent:
                    // hasSize stays false and the Restore branch below runs.
                    if (parsedSize is not null)
                    {
                        size = parsedSize;
                        hasSize = true;
                    }
                }
            }
            // Without a size, the cursor goes back to just after the definition and size keeps its
            // default, so CreateArrayType receives a null size.
            if (!hasSize)
            {
                c.c.Restore();
                size = savedSize;
            }
            c.c.SyncParent();
            return CreateArrayType(arrayKeyword, definition, size);
        }
        /// <summary>
        /// Parses SET, a required bracketed element definition, and an optional DataTypeSize, using
        /// the same steps as ArrayType. A null or failed size leaves size at its default and
        /// restores the cursor to just after the definition.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtSetType SetType(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            bool hasSize = false;
            global::Zenletia.Parsers.Coco.Token setKeyword = default;
            global::Miberia.Vt.Sql.Ast.VtComplexTypeDefinition definition = default;
            global::Miberia.AnsiSql.AST.SqlDataTypeSize size = default;
            global::Miberia.AnsiSql.AST.SqlDataTypeSize savedSize = size;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return default;
                }
                bool isSet = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType));
                // Only _SET starts this rule. Any other first token fails after a reset, leaving
                // the fragment for the next alternative.
                if (!isSet)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(start);
                    return default;
                }
                this.MλMatched(c.c.Value);
                setKeyword = c.c.Value;
                c.c.Save();
                var definitionFragment = c.c.CreateFragment();
                global::Miberia.Vt.Sql.Ast.VtComplexTypeDefinition parsedDefinition = this.ComplexTypeDefinition(in definitionFragment);
                // As in ArrayType, the bracketed definition is required, and its failure ends the
                // rule at the start position.
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Vt.Sql.Ast.VtComplexTypeDefinition>(parsedDefinition))
                {
                    c.c.Rollback();
                    c.c.Reset(start);
                    return default;
                }
                c.c.Sync();
                c.c.Commit();
                definition = parsedDefinition;
                c.c.Save();
                savedSize = size;
                c.c.Save();
                var sizeFragment = c.c.CreateFragment();
                global::Miberia.AnsiSql.AST.SqlDataTypeSize parsedSize = this.DataTypeSize(in sizeFragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlDataTypeSize>(parsedSize))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // Only a non-null size sets hasSize. Otherwise the cursor is restored below
                    // and the node is built without one.
                    if (parsedSize is not null)
                    {
                        size = parsedSize;
                        hasSize = true;
                    }
                }
            }
            if (!hasSize)
            {
                c.c.Restore();
                size = savedSize;
            }
            c.c.SyncParent();
            return CreateSetType(setKeyword, definition, size);
        }
        /// <summary>
        /// Parses MAP '&lt;' type-list '&gt;'. The checks are nested so that any failed step (a
        /// wrong keyword, a missing '&lt;', a failed list or a missing '&gt;') falls through to the
        /// single reset-and-fail exit at the end.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtMapType MapType(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token mapKeyword = default;
            global::Zenletia.Parsers.Coco.Token lessThan = default;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlDataType> types = default;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = default;
            global::Zenletia.Parsers.Coco.Token greaterThan = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isMap = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._MAP, this, default(RObjectType));
                    if (!isMap)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        mapKeyword = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool isLessThan = c.c.Value is not null
                                && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LT, this, default(RObjectType));
                            if (!isLessThan)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                lessThan = c.c.Value;
                                c.c.Save();
                                var typesFragment = c.c.CreateFragment();
                                // The type list is parsed by the base Seq helper. Each element
                                // goes through Type via the lambda, with _COMMA passed as the
                                // separator token. The parsed types and separators come back
                                // through the types and commas references and are passed unchanged
                                // to CreateMapType.
                                if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<global::Miberia.AnsiSql.AST.SqlDataType, global::Miberia.Vt.Sql.Parser.VtParser>(this, ref typesFragment, new SequenceElementParser<global::Miberia.AnsiSql.AST.SqlDataType, global::Miberia.Vt.Sql.Parser.VtParser>((parser, element) => parser.Type(in element)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref types, ref commas, false, 1, int.MaxValue)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // After the list, the next token must be _GT. Input that ends
                                    // here, or any other token, leaves the method through the
                                    // common failure exit.
                                    if (c.c.MoveNext())
                                    {
                                        bool isGreaterThan = c.c.Value is not null
                                            && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._GT, this, default(RObjectType));
                                        if (!isGreaterThan)
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            greaterThan = c.c.Value;
                                            c.c.SyncParent();
                                            return CreateMapType(mapKeyword, lessThan, types, commas, greaterThan);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This is the only failure exit. Every unmatched path arrives here and resets the
            // cursor to the start position.
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Parses ROW '(' column-definition-list ')' into a row type, with the same nested layout
        /// as MapType. Every mismatch falls through to one reset-and-fail exit.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtRowType RowType(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token rowKeyword = default;
            global::Zenletia.Parsers.Coco.Token openParen = default;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlColumnDefinition> columns = default;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = default;
            global::Zenletia.Parsers.Coco.Token closeParen = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isRow = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType));
                    if (!isRow)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        rowKeyword = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool isOpenParen = c.c.Value is not null
                                && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                            if (!isOpenParen)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                openParen = c.c.Value;
                                c.c.Save();
                                var columnsFragment = c.c.CreateFragment();
                                // Each list element is parsed by ColumnDefinition, called with
                                // false as its second argument, and _COMMA is passed as the
                                // separator. The columns and commas come back through the ref
                                // variables and are handed to CreateRowType.
                                if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.Vt.Sql.Parser.VtParser>(this, ref columnsFragment, new SequenceElementParser<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.Vt.Sql.Parser.VtParser>((parser, element) => parser.ColumnDefinition(in element, false)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The list must be followed by _RPAR. Otherwise control falls
                                    // to the reset at the end, even though the list itself parsed.
                                    if (c.c.MoveNext())
                                    {
                                        bool isCloseParen = c.c.Value is not null
                                            && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                                        if (!isCloseParen)
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            closeParen = c.c.Value;
                                            c.c.SyncParent();
                                            return CreateRowType(rowKeyword, openParen, columns, commas, closeParen);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The common failure exit for every unmatched step, including a missing ROW keyword or
            // a missing opening parenthesis.
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Parses an optional AS followed by a Name. The form with AS is tried first. If AS is
        /// absent, or no valid name follows it, the cursor is restored and the name is parsed from
        /// the token where AS was expected. Both 'AS x' and 'x' therefore give a correlation name,
        /// and asKeyword is null in the second case.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlAsCorrelationName AsCorrelationName(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            bool withoutAs = false;
            bool parseName = false;
            global::Zenletia.Parsers.Coco.Token asKeyword = default;
            global::Miberia.AnsiSql.AST.SqlName correlationName = default;
            global::Zenletia.Parsers.Coco.Token savedAs = asKeyword;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                // The position before the possible AS is saved so that the token can be reread as
                // the name itself.
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    // With no token left, the AS variant is impossible, so only the plain-name
                    // attempt runs. It fails on the empty input and the rule returns default.
                    withoutAs = true;
                    parseName = true;
                }
                else
                {
                    savedAs = asKeyword;
                    bool isAs = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType));
                    if (isAs)
                    {
                        this.MλMatched(c.c.Value);
                        asKeyword = c.c.Value;
                        parseName = true;
                    }
                    else
                    {
                        // The token is not AS, so parseName stays false. The first loop pass then
                        // skips directly to the restore, and that token is offered to Name.
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            while (true)
            {
                if (parseName)
                {
                    c.c.Save();
                    var nameFragment = c.c.CreateFragment();
                    // Name is called with the parser's NamesValidation, so whether a token is
                    // accepted as a name depends on that validation setting.
                    global::Miberia.AnsiSql.AST.SqlName parsedName = this.Name(in nameFragment, NamesValidation);
                    if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlName>(parsedName))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        correlationName = parsedName;
                        c.c.SyncParent();
                        return CreateAsCorrelationName(asKeyword, correlationName);
                    }
                    c.c.Rollback();
                }
                // After AS plus a failed name, or when AS was missing, the cursor is restored and
                // asKeyword reset, and the name is parsed without AS. For 'AS' followed by a
                // non-name, the AS token itself is offered to Name.
                if (!withoutAs)
                {
                    c.c.Restore();
                    withoutAs = true;
                    asKeyword = savedAs;
                    parseName = true;
                    continue;
                }
                // Both the AS and plain forms failed, so the saved state is rolled back and the
                // rule reports failure at its start.
                c.c.Rollback();
                c.c.Reset(start);
                return default;
            }
        }
        /// <summary>
        /// Parses ROW followed by a parenthesized value expression and an optional correlation
        /// alias, producing a row expression node. The alias is optional, but the values part must
        /// come back as a parenthesized expression.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.SqlExpr RowExpression(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c;
            c = default;
            int start = 0;
            bool hasAlias = false;
            global::Zenletia.Parsers.Coco.Token rowKeyword = default;
            global::Miberia.AnsiSql.AST.SqlParenthesizedExpr values = default;
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName alias = default;
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName savedAlias = alias;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return default;
                }
                bool isRow = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType));
                if (!isRow)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(start);
                    return default;
                }
                this.MλMatched(c.c.Value);
                rowKeyword = c.c.Value;
                c.c.Save();
                var valuesFragment = c.c.CreateFragment();
                // The values part calls the base ParenthesizedValueExpression directly, so an
                // override of that method in a derived parser is not used here.
                global::Miberia.AnsiSql.AST.SqlExpr parsedValues = base.ParenthesizedValueExpression(in valuesFragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(parsedValues))
                {
                    c.c.Rollback();
                    c.c.Reset(start);
                    return default;
                }
                c.c.Sync();
                c.c.Commit();
                // A result that parsed but is not a SqlParenthesizedExpr is rejected. The cursor
                // is reset to start even though the sub-parse was already committed.
                if (!(parsedValues is global::Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesized))
                {
                    c.c.Reset(start);
                    return default;
                }
                values = parenthesized;
                c.c.Save();
                savedAlias = alias;
                c.c.Save();
                var aliasFragment = c.c.CreateFragment();
                // The alias goes through this.AsCorrelationName, so the override above, and any
                // further override, decides how ROW(...) aliases are read.
                global::Miberia.AnsiSql.AST.SqlAsCorrelationName parsedAlias = this.AsCorrelationName(in aliasFragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlAsCorrelationName>(parsedAlias))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    alias = parsedAlias;
                    hasAlias = true;
                }
            }
            // Without an alias the cursor returns to just after the parenthesized values, so the
            // tokens that followed are left for the caller.
            if (!hasAlias)
            {
                c.c.Restore();
                alias = savedAlias;
            }
            c.c.SyncParent();
            return CreateRowExpression(rowKeyword, values, alias);
        }
    }
}
