/*
 * Parses the schema parts of a script: a DESCRIPTION clause, a DEFAULT macro charset, a
 * parenthesised list of column specifications or a from-table-or-select, and each column's name,
 * data type and optional charset or extension. Every rule method takes a token fragment, walks it
 * with a cursor, matches keywords or calls sub-rule methods on child fragments created from the
 * cursor, and on success builds a node through a Create... factory. On failure a rule resets the
 * cursor to its recorded root index and returns null or default. Choices try their alternatives in
 * order, and the first one that parses wins. SchemaElements calls SchemaColumnSpecification in a
 * loop. When a column's name or type cannot be parsed, SchemaColumnSpecification falls back to
 * TryRecover with TptSchemaRecovery and then TptSchemaRecovery2.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Script.Parser;
public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
    #region Description
    /*
    <description> ::= <reserved_word_DESCRIPTION> <literal_expr>
    */
    protected TdsTptDescription Description(in Fragment<Token> s)
    {
        // The cursor is bound to the fragment by MλAlloc. ruleRoot keeps the root index so that
        // every failure path can rewind with Reset; it stays 0 when MλAlloc fails, and the final
        // Reset then receives 0.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            if (cur.c.MoveNext())
            {
                // Value?. makes a null token count as a mismatch, because a null result is not
                // equal to true, so MλFailed is then reported with the null value.
                if (cur.c.Value?.MλMatch<RObjectType>(Tokens._DESCRIPTION, this, default) != true)
                    this.MλFailed(cur.c.Value);
                else
                {
                    this.MλMatched(cur.c.Value);
                    Token token = cur.c.Value;
                    // Save marks the position after DESCRIPTION, and the literal is parsed from a
                    // fragment created there. The mark is resolved by Rollback if the literal
                    // fails, or by Sync and Commit if it succeeds.
                    cur.c.Save();
                    Fragment<Token> fragment = cur.c.CreateFragment();
                    TdsLiteralExpr literal = LiteralExpr(fragment);
                    if (FailOps.MλIsFail(literal))
                        cur.c.Rollback();
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        TdsLiteralExpr literalExpr = literal;
                        cur.c.SyncParent();
                        // The DESCRIPTION token goes to the factory along with the literal, so the
                        // node keeps the keyword token as well as the value.
                        return CreateTptDescription(token, literalExpr);
                    }
                }
            }
        }
        // Every failure lands here: no token left, a token other than DESCRIPTION, or a failed
        // literal. The cursor is reset to the rule root and null is returned.
        cur.c.Reset(ruleRoot);
        return null;
    }
    #endregion

    #region DefaultMacocharset
    /*
    <default_macrocharset> ::= <reserved_word_DEFAULT> <macrocharset>
    */
    protected TdsTptDefaultMacrocharset DefaultMacocharset(in Fragment<Token> s)
    {
        // This rule has the same shape as Description, with DEFAULT as the keyword and
        // MacroCharset as the sub-rule. The method name keeps its spelling, matching
        // CreateTptDefaultMacocharset.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            if (cur.c.MoveNext())
            {
                if (cur.c.Value?.MλMatch<RObjectType>(Tokens._DEFAULT, this, default) != true)
                    this.MλFailed(cur.c.Value);
                else
                {
                    this.MλMatched(cur.c.Value);
                    Token token = cur.c.Value;
                    cur.c.Save();
                    Fragment<Token> fragment = cur.c.CreateFragment();
                    // MacroCharset is also the first alternative of MacroCharsetOrDeffered, so a
                    // change to it affects both rules.
                    TdsCommonMacrocharset macrocharset = MacroCharset(fragment);
                    if (FailOps.MλIsFail(macrocharset))
                        cur.c.Rollback();
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        TdsCommonMacrocharset commonMacrocharset = macrocharset;
                        cur.c.SyncParent();
                        return CreateTptDefaultMacocharset(token, commonMacrocharset);
                    }
                }
            }
        }
        cur.c.Reset(ruleRoot);
        return null;
    }
    #endregion

    #region SchemaElementsOrFrom
    /*
    <schema_elements_or_from> ::=
      <schema_elements>
    | <from_table_or_select>
    */
    protected Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> SchemaElementsOrFrom(in Fragment<Token> s)
    {
        // This is an ordered choice. The parenthesised column list is tried first and returns at
        // once on success. FromTableOrSelect is tried only after that attempt fails.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> fragment = cur.c.CreateFragment();
            TdsTptSchemaElementList schemaElements = SchemaElements(fragment);
            if (FailOps.MλIsFail(schemaElements))
                cur.c.Rollback();
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                TdsTptSchemaElementList tdsTptSchemaElementList = schemaElements;
                cur.c.SyncParent();
                return tdsTptSchemaElementList;
            }
        }
        // The reset to the root index before the second MλAlloc makes the second alternative start
        // from the same tokens as the first.
        cur.c.Reset(ruleRoot);
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> fragment = cur.c.CreateFragment();
            TdsTptFromTableOrSelect fromTableOrSelect = FromTableOrSelect(fragment);
            if (FailOps.MλIsFail(fromTableOrSelect))
                cur.c.Rollback();
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                TdsTptFromTableOrSelect tableOrSelect = fromTableOrSelect;
                cur.c.SyncParent();
                return tableOrSelect;
            }
        }
        cur.c.Reset(ruleRoot);
        // The default of the Choice type is the result when neither alternative parses.
        return default;
    }
    #endregion

    #region SchemaElements
    /*
    <schema_elements> ::= '(' <schema_column_specification>+ ')'
    */
    protected TdsTptSchemaElementList SchemaElements(in Fragment<Token> s)
    {
        // The grammar's '+' requires at least one column between the parentheses, and the rule
        // keeps both parenthesis tokens for the node.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            if (cur.c.MoveNext())
            {
                if (cur.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, default) != true)
                    this.MλFailed(cur.c.Value);
                else
                {
                    this.MλMatched(cur.c.Value);
                    Token token = cur.c.Value;
                    // columns starts as null and is passed by ref to AddBinding, which fills it.
                    // count is read back after each addition and guards the null case.
                    IList<TdsTptSchemaColumnSpecification> columns = null;
                    bool anyColumn = false;
                    int count = 0;
                    // The loop calls SchemaColumnSpecification until a call fails, and that failed
                    // attempt is rolled back. For '(a INT, b INT)' two calls succeed, the second
                    // one taking the comma as its separator, and the third fails at ')'.
                    while (true)
                    {
                        cur.c.Save();
                        Fragment<Token> fragment = cur.c.CreateFragment();
                        TdsTptSchemaColumnSpecification columnSpecification = SchemaColumnSpecification(fragment);
                        if (FailOps.MλIsFail(columnSpecification))
                        {
                            cur.c.Rollback();
                            break;
                        }
                        cur.c.Sync();
                        cur.c.Commit();
                        RuntimeOps.AddBinding(ref columns, columnSpecification);
                        anyColumn = true;
                        count = columns == null ? 0 : columns.Count;
                    }
                    // anyColumn enforces the '+' in the grammar, so an empty '()' fails the whole
                    // rule.
                    if (anyColumn)
                    {
                        // SetLength uses the count recorded after the last successful column, and
                        // it runs before the closing parenthesis is checked.
                        RuntimeOps.SetLength(columns, count);
                        if (cur.c.MoveNext())
                        {
                            // A missing or wrong closing token fails the rule even when columns
                            // were parsed, and the reset below then discards them.
                            if (cur.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, default) != true)
                                this.MλFailed(cur.c.Value);
                            else
                            {
                                this.MλMatched(cur.c.Value);
                                Token rightParenthesis = cur.c.Value;
                                cur.c.SyncParent();
                                // The opening token, the column list and the closing token all go
                                // to the factory.
                                return CreateTptSchemaElements(token, columns, rightParenthesis);
                            }
                        }
                    }
                }
            }
        }
        cur.c.Reset(ruleRoot);
        return null;
    }
    #endregion

    #region SchemaColumnSpecification
    /*
    <schema_column_specification> ::=
      [ ',' ] <schema_column_specification_name> <data_type> [ <macrocharset_or_deffered> ] [ <metadata_or_using_extension> ]
    */
    protected TdsTptSchemaColumnSpecification SchemaColumnSpecification(in Fragment<Token> s)
    {
        // Every part starts as null and is filled as it parses. The separator, charset and
        // extension may remain null in the node that is built.
        var cur = new CursorForFragment<Token>();
        Token separator = null;
        TdsExpr name = null;
        SqlDataType dataType = null;
        TdsTptMacroCharsetOrDeffered charset = null;
        TdsTptMetadataOrUsingExtension extension = null;
        // When the fragment cannot be allocated, the method does not fail. It calls Restore and
        // builds a node whose parts are all null.
        if (!s.MλAlloc(ref cur))
        {
            cur.c.Restore();
            cur.c.SyncParent();
            return CreateTptSchemaColumnSpecification(separator, name, dataType, charset, extension);
        }
        int ruleRoot = cur.c.RootIndex;
        // Save comes before the optional comma so that Restore can give back a token that is not a
        // comma.
        cur.c.Save();
        bool withoutSeparator = false;
        // withoutSeparator is set when no comma was consumed, either because no token was left or
        // because the next token was not a comma.
        if (!cur.c.MoveNext())
            withoutSeparator = true;
        else if (cur.c.Value?.MλMatch<RObjectType>(Tokens._COMMA, this, default) == true)
        {
            this.MλMatched(cur.c.Value);
            separator = cur.c.Value;
        }
        else
        {
            this.MλFailed(cur.c.Value);
            cur.c.Restore();
            withoutSeparator = true;
        }

        // The loop runs at most twice. The first pass keeps the comma if one was consumed. If the
        // name or data type fails, Restore runs and a second pass tries again with
        // withoutSeparator set and the separator cleared. A failure on that pass leaves through
        // recovery.
        while (true)
        {
            cur.c.Save();
            Fragment<Token> nameFragment = cur.c.CreateFragment();
            name = SchemaColumnSpecificationName(nameFragment);
            bool parsed;
            if (FailOps.MλIsFail(name))
            {
                cur.c.Rollback();
                parsed = false;
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                // DataType takes this rule's cursor by ref instead of a child fragment, so it
                // advances the cursor directly.
                dataType = DataType(ref cur.c);
                parsed = !FailOps.MλIsFail(dataType);
            }
            if (parsed)
                break;
            // When the name or type fails with no comma in play, normal parsing ends. The code
            // rolls back, resets to the root, and runs TryRecover on the original fragment s,
            // first with TptSchemaRecovery and then with TptSchemaRecovery2. It returns the first
            // result that is not a fail, and otherwise null.
            if (withoutSeparator)
            {
                cur.c.Rollback();
                cur.c.Reset(ruleRoot);
                TdsTptSchemaColumnSpecification columnSpecification = TryRecover<TdsTptSchemaColumnSpecification>(in s, TptSchemaRecovery, TdsTptSchemaColumnSpecification.Factory);
                if (!FailOps.MλIsFail(columnSpecification))
                    return columnSpecification;
                columnSpecification = TryRecover<TdsTptSchemaColumnSpecification>(in s, TptSchemaRecovery2, TdsTptSchemaColumnSpecification.Factory);
                if (!FailOps.MλIsFail(columnSpecification))
                    return columnSpecification;
                return null;
            }
            cur.c.Restore();
            withoutSeparator = true;
            separator = null;
        }

        // Two marks are set. If the optional clause fails, both Rollback and Restore run; if it
        // succeeds, only Sync and Commit run. Either way the clause consumes all of its tokens or
        // none of them.
        cur.c.Save();
        cur.c.Save();
        Fragment<Token> charsetFragment = cur.c.CreateFragment();
        TdsTptMacroCharsetOrDeffered macroCharsetOrDeffered = MacroCharsetOrDeffered(charsetFragment);
        if (FailOps.MλIsFail(macroCharsetOrDeffered))
        {
            cur.c.Rollback();
            cur.c.Restore();
        }
        else
        {
            cur.c.Sync();
            cur.c.Commit();
            charset = macroCharsetOrDeffered;
        }

        // The same two-mark pattern is used for the optional extension. It is tried after the
        // charset whether or not the charset parsed.
        cur.c.Save();
        cur.c.Save();
        Fragment<Token> extensionFragment = cur.c.CreateFragment();
        TdsTptMetadataOrUsingExtension usingExtension = MetadataOrUsingExtension(extensionFragment);
        if (FailOps.MλIsFail(usingExtension))
        {
            cur.c.Rollback();
            cur.c.Restore();
        }
        else
        {
            cur.c.Sync();
            cur.c.Commit();
            extension = usingExtension;
        }

        cur.c.SyncParent();
        // The node is built from whatever parts matched, and the optional parts that did not match
        // stay null.
        return CreateTptSchemaColumnSpecification(separator, name, dataType, charset, extension);
    }
    #endregion

    #region SchemaColumnSpecificationName
    /*
    <schema_column_specification_name> ::=
      <single_access>
    | <literal_expr>
    */
    protected virtual TdsExpr SchemaColumnSpecificationName(in Fragment<Token> s)
    {
        // Ordered choice: a single access is preferred, and a literal is tried only if it fails.
        // A column may be named by a word the script scanner keeps as a keyword (NAME, DATA, FILE ...),
        // so identifier acceptance is on for the single access only.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> fragment = cur.c.CreateFragment();
            SetIsIdentValid(true);
            TdsSingleAccess singleAccess = this.SingleAccess(fragment);
            // SetIsIdentValid(false) runs as soon as SingleAccess returns, so the setting is
            // already off for the literal alternative and for the caller.
            SetIsIdentValid(false);
            if (FailOps.MλIsFail(singleAccess))
                cur.c.Rollback();
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                TdsSingleAccess tdsSingleAccess = singleAccess;
                cur.c.SyncParent();
                return tdsSingleAccess;
            }
        }
        cur.c.Reset(ruleRoot);
        // After the reset, the literal alternative allocates again from s and starts at the same
        // tokens as the single access did.
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> fragment = cur.c.CreateFragment();
            TdsLiteralExpr literal = this.LiteralExpr(fragment);
            if (FailOps.MλIsFail(literal))
                cur.c.Rollback();
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                TdsLiteralExpr literalExpr = literal;
                cur.c.SyncParent();
                return literalExpr;
            }
        }
        cur.c.Reset(ruleRoot);
        return null;
    }
    #endregion

    #region SchemaColumnSpecificationRecovery
    /*
    <schema_column_specification_recovery> ::=
      <schema_column_specification> ( ',' | ')' )
    */
    protected TdsTptSchemaColumnSpecification SchemaColumnSpecificationRecovery(in Fragment<Token> s)
    {
        // This rule wraps a column specification and accepts it only when a ',' or ')' follows.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        // token is shared by both checks. After the column parses, it holds the item that
        // GetRelativeItem fetched at offset 1, which is tested first for ',' and then for ')'.
        Token token = null;
        TdsTptSchemaColumnSpecification specification = null;
        // tryClosing is cleared when the column fails or when no item exists at offset 1. The ')'
        // test is then skipped and control goes straight to recovery.
        bool tryClosing = true;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> fragment1 = cur.c.CreateFragment();
            TdsTptSchemaColumnSpecification columnSpecification = this.SchemaColumnSpecification(fragment1);
            if (FailOps.MλIsFail(columnSpecification))
            {
                cur.c.Rollback();
                tryClosing = false;
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                specification = columnSpecification;
                if (!RuntimeOps.GetRelativeItem(ref cur.c, 1, ref token))
                    tryClosing = false;
                else if (token?.MλMatch<RObjectType>(Tokens._COMMA, this, default) == true)
                {
                    this.MλMatched(token);
                    cur.c.SyncParent();
                    return specification;
                }
                else
                    this.MλFailed(token);
            }
        }
        // This point is reached when the item was not a comma, and a ')' is then accepted in the
        // same way. If MλAlloc failed, tryClosing is still true and token is null, so this test
        // fails and recovery follows.
        if (tryClosing)
        {
            if (token?.MλMatch<RObjectType>(Tokens._RPAR, this, default) == true)
            {
                this.MλMatched(token);
                cur.c.SyncParent();
                return specification;
            }
            this.MλFailed(token);
        }
        cur.c.Reset(ruleRoot);
        // The fallback uses only TptSchemaRecovery on the original fragment s, whereas
        // SchemaColumnSpecification also tries TptSchemaRecovery2.
        TdsTptSchemaColumnSpecification columnSpecification1 = this.TryRecover<TdsTptSchemaColumnSpecification>(in s, TptSchemaRecovery, TdsTptSchemaColumnSpecification.Factory);
        if (FailOps.MλIsFail(columnSpecification1))
            return null;
        TdsTptSchemaColumnSpecification tdsTptSchemaColumnSpecification = columnSpecification1;
        return tdsTptSchemaColumnSpecification;
    }
    #endregion

    #region MacroCharsetOrDeffered
    /*
    <macrocharset_or_deffered> ::=
      <macrocharset>
    | <as_deferred>
    */
    protected TdsTptMacroCharsetOrDeffered MacroCharsetOrDeffered(in Fragment<Token> s)
    {
        // This is an ordered choice, and each alternative is wrapped through its own
        // CreateTptMacroCharsetOrDeffered overload. AsDeferred is tried only after MacroCharset
        // fails and the cursor has been reset to the root.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> fragment = cur.c.CreateFragment();
            TdsCommonMacrocharset macrocharset = this.MacroCharset(fragment);
            if (FailOps.MλIsFail(macrocharset))
                cur.c.Rollback();
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                TdsCommonMacrocharset commonMacrocharset = macrocharset;
                cur.c.SyncParent();
                return this.CreateTptMacroCharsetOrDeffered(commonMacrocharset);
            }
        }
        cur.c.Reset(ruleRoot);
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> fragment = cur.c.CreateFragment();
            TdsTptAsDeferred tptAsDeferred = this.AsDeferred(fragment);
            if (FailOps.MλIsFail(tptAsDeferred))
                cur.c.Rollback();
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                TdsTptAsDeferred asDeferred = tptAsDeferred;
                cur.c.SyncParent();
                return this.CreateTptMacroCharsetOrDeffered(asDeferred);
            }
        }
        cur.c.Reset(ruleRoot);
        return null;
    }
    #endregion

    #region AsDeferred
    /*
    <as_deferred> ::= <reserved_word_AS> <reserved_word_DEFERRED> <reserved_word_BY> <reserved_word_NAME>
    */
    protected TdsTptAsDeferred AsDeferred(in Fragment<Token> s)
    {
        // The four keywords must appear in the order AS DEFERRED BY NAME, and each one is kept as
        // a token. 'AS DEFERRED BY NAME' yields a node with four tokens, while 'AS DEFERRED NAME'
        // fails at the third check.
        var cur = new CursorForFragment<Token>();
        int ruleRoot = 0;
        if (s.MλAlloc(ref cur))
        {
            ruleRoot = cur.c.RootIndex;
            Token token1 = null;
            Token token2 = null;
            Token token3 = null;
            Token token4 = null;
            if (cur.c.MoveNext())
            {
                if (cur.c.Value?.MλMatch<RObjectType>(Tokens._AS_, this, default) != true)
                    this.MλFailed(cur.c.Value);
                else
                {
                    this.MλMatched(cur.c.Value);
                    token1 = cur.c.Value;
                    if (cur.c.MoveNext())
                    {
                        if (cur.c.Value?.MλMatch<RObjectType>(Tokens._DEFERRED, this, default) != true)
                            this.MλFailed(cur.c.Value);
                        else
                        {
                            this.MλMatched(cur.c.Value);
                            token2 = cur.c.Value;
                            if (cur.c.MoveNext())
                            {
                                if (cur.c.Value?.MλMatch<RObjectType>(Tokens._BY, this, default) != true)
                                    this.MλFailed(cur.c.Value);
                                else
                                {
                                    this.MλMatched(cur.c.Value);
                                    token3 = cur.c.Value;
                                    if (cur.c.MoveNext())
                                    {
                                        if (cur.c.Value?.MλMatch<RObjectType>(Tokens._NAME, this, default) != true)
                                            this.MλFailed(cur.c.Value);
                                        else
                                        {
                                            this.MλMatched(cur.c.Value);
                                            token4 = cur.c.Value;
                                            // The tokens reach CreateTptAsDeferred only after the
                                            // fourth keyword matches. On any earlier mismatch or
                                            // end of input the tokens are dropped, the cursor
                                            // resets, and null is returned.
                                            cur.c.SyncParent();
                                            return CreateTptAsDeferred(token1, token2, token3, token4);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        cur.c.Reset(ruleRoot);
        return null;
    }
    #endregion
}
