/*
 * Parses DB2-specific parts of a table definition and builds their syntax nodes: an optional NOT
 * followed by VOLATILE and optional CARDINALITY, ORGANIZE BY, PCTFREE with a literal, and a
 * parenthesized sequence key list followed by ALLOW or DISALLOW OVERFLOW and an optional PCTFREE.
 * Each rule allocates a cursor over the incoming token fragment, tests tokens with MλMatch and
 * reports each test through MλMatched or MλFailed. A nested rule runs on a fragment made from that
 * cursor and is checked with MλIsFail; success is followed by Sync and Commit, failure by
 * Rollback. Optional or alternative pieces are bracketed by Save and Restore. A rule that succeeds
 * calls SyncParent and returns a node from a Create factory, while most failures call Reset back
 * to the recorded start and return null. The rules nest: SequenceKeySpec drives
 * SequenceKeySpecElement through base.Seq and calls Pctfree, and each element uses StartingClause,
 * EndingClause and LiteralExpression.
 */
namespace Miberia.DB2.Sql.Parser
{
#pragma warning disable CS1591
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

    public partial class Db2Parser : global::Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches an optional NOT, a required VOLATILE and an optional CARDINALITY. For example,
        /// "NOT VOLATILE CARDINALITY" fills all three tokens, while a bare "VOLATILE" leaves
        /// notToken null. If VOLATILE cannot be found on either pass, the cursor goes back to the
        /// start and the method returns null.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2VolatileOption VolatileOption(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            Token notToken = null;
            Token volatileToken = null;
            Token cardinalityToken = null;
            // When no cursor can be allocated, the method returns a node built from three null
            // tokens instead of returning null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateVolatileOption(notToken, volatileToken, cardinalityToken);
            }
            // RootIndex is recorded so that the failure path can Reset the cursor to where this
            // rule began.
            int start = cursor.c.RootIndex;
            // withoutNot marks that the VOLATILE search is already running without a consumed NOT,
            // so a failure on that pass ends the rule instead of trying again.
            bool withoutNot = false;
            // This checkpoint comes before the optional NOT and is the target of both Restore
            // calls below.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // With no token left, NOT is treated as absent; the VOLATILE test that follows
                // also finds no token, so the rule returns null.
                withoutNot = true;
            }
            else if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                notToken = cursor.c.Value;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                // The token that is not NOT is handed back so that the VOLATILE test below reads
                // it again.
                cursor.c.Restore();
                withoutNot = true;
            }
            // Runs at most twice: once after a consumed NOT, and once more from the checkpoint if
            // VOLATILE did not follow that NOT.
            while (true)
            {
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._VOLATILE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        volatileToken = cursor.c.Value;
                        break;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                if (withoutNot)
                {
                    // This is the last alternative, so the rule rolls back, moves the cursor back
                    // to the start and reports no match.
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                // NOT was taken but VOLATILE did not follow. The cursor returns to the checkpoint
                // and the stored NOT is cleared, so the retry cannot build a node that includes
                // it.
                cursor.c.Restore();
                withoutNot = true;
                notToken = null;
            }
            // CARDINALITY is optional. Its checkpoint lets a non-matching token be handed back,
            // and running out of tokens here leaves cardinalityToken null without failing the
            // rule.
            cursor.c.Save();
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CARDINALITY, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    cardinalityToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                }
            }
            cursor.c.SyncParent();
            return CreateVolatileOption(notToken, volatileToken, cardinalityToken);
        }
        /// <summary>
        /// Tries the DB2 period definition before the ANSI table element rules. If PeriodDefinition
        /// fails, the cursor is Reset to the start and base.TableElement parses the same tokens
        /// from the beginning.
        /// </summary>
        protected override ISqlTableElement TableElement(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // The checkpoint is paired with Rollback on failure and with Sync and Commit on
                // success, so a failed PeriodDefinition attempt leaves the tokens for the base
                // rule.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                global::Miberia.DB2.Sql.Ast.Db2PeriodDefinition period = this.PeriodDefinition(in fragment);
                if (AnyTypeFail.MλIsFail(period))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // SyncParent comes before the return, matching every other success path in
                    // this class.
                    cursor.c.SyncParent();
                    return period;
                }
            }
            // This line is reached when allocation fails, and then start is still 0.
            cursor.c.Reset(start);
            return base.TableElement(in s);
        }
        /// <summary>
        /// Matches ORGANIZE followed by BY and then an OrganizeByValue. A missing keyword or a
        /// failed value sends the cursor back to the start, and the method returns null; no partial
        /// node is built.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2OrganizeBy OrganizeBy(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ORGANIZE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token organizeToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                Token byToken = cursor.c.Value;
                                // The value is parsed on a child fragment under a checkpoint.
                                // Rollback discards a failed attempt, and control then falls
                                // through to the Reset below.
                                cursor.c.Save();
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                global::Miberia.DB2.Sql.Ast.Db2OrganizeByValue value = this.OrganizeByValue(in fragment);
                                if (AnyTypeFail.MλIsFail(value))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateOrganizeBy(organizeToken, byToken, value);
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Matches PCTFREE followed by a literal expression. The node is built only when
        /// LiteralExpression returns an SqlLiteralExpr.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2Pctfree Pctfree(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PCTFREE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token pctfreeToken = cursor.c.Value;
                        // LiteralExpression takes the fragment by ref, unlike the rules passed
                        // with in elsewhere in this class.
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlExpr value = this.LiteralExpression(ref fragment);
                        if (AnyTypeFail.MλIsFail(value))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // If LiteralExpression succeeds but returns some other SqlExpr, the
                            // tokens are already committed, yet control falls through to Reset and
                            // null, so the caller sees no match.
                            if (value is SqlLiteralExpr literal)
                            {
                                cursor.c.SyncParent();
                                return CreatePctfree(pctfreeToken, literal);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Parses one sequence key element as a column name, a STARTING clause and a literal,
        /// followed by an ENDING clause and a literal. If the name and STARTING part does not fully
        /// match, or the ENDING part fails after it, a second pass parses only the ENDING clause
        /// and its literal from the start, with the name, starting clause and constant left null.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2SequenceKeySpecElement SequenceKeySpecElement(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            SqlName columnName = null;
            global::Miberia.DB2.Sql.Ast.Db2StartingClause sequenceStarting = null;
            SqlLiteralExpr constant = null;
            global::Miberia.DB2.Sql.Ast.Db2EndingClause sequenceEnding = null;
            SqlLiteralExpr endingConstant = null;
            (SqlLiteralExpr constant, global::Miberia.DB2.Sql.Ast.Db2StartingClause sequenceStarting, SqlName columnName) saved = default;
            Fragment<Token> fragment = default;
            // True only when the name, STARTING clause and literal all matched and the literal is
            // an SqlLiteralExpr; it decides whether the first loop pass tries the ENDING part.
            bool startingMatched = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // The outer checkpoint is the one that Restore returns to before the second pass.
                // Each inner Save belongs to a single sub-rule attempt.
                cursor.c.Save();
                saved = (constant, sequenceStarting, columnName);
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlName name = this.Name(ref fragment);
                if (AnyTypeFail.MλIsFail(name))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // columnName is set as soon as Name succeeds, even if STARTING fails later.
                    // The second pass resets it from the snapshot.
                    columnName = name;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    global::Miberia.DB2.Sql.Ast.Db2StartingClause starting = this.StartingClause(in fragment);
                    if (AnyTypeFail.MλIsFail(starting))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        sequenceStarting = starting;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr startValue = this.LiteralExpression(ref fragment);
                        if (AnyTypeFail.MλIsFail(startValue))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (startValue is SqlLiteralExpr literal)
                            {
                                constant = literal;
                                // A successful literal that is not an SqlLiteralExpr leaves
                                // startingMatched false, so only the ENDING-only pass can produce
                                // a node.
                                startingMatched = true;
                            }
                        }
                    }
                }
            }
            // The loop runs at most twice. The first pass tries ENDING after a full STARTING part,
            // and the pass with retried set tries ENDING alone from the outer checkpoint.
            bool retried = false;
            while (true)
            {
                // On the first pass without a full STARTING part, the ENDING attempt is skipped
                // and control goes straight to the retry setup.
                if (startingMatched || retried)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // EndingClause accepts either ENDING with an optional AT, or a bare VALUES.
                    global::Miberia.DB2.Sql.Ast.Db2EndingClause ending = EndingClause(in fragment);
                    if (AnyTypeFail.MλIsFail(ending))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        sequenceEnding = ending;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr endValue = this.LiteralExpression(ref fragment);
                        if (AnyTypeFail.MλIsFail(endValue))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // As with the starting constant, an ending value that is not an
                            // SqlLiteralExpr does not produce a node.
                            if (endValue is SqlLiteralExpr literal)
                            {
                                endingConstant = literal;
                                cursor.c.SyncParent();
                                return CreateSequenceKeySpecElement(columnName, sequenceStarting, constant, sequenceEnding, endingConstant);
                            }
                        }
                    }
                }
                // Both passes have failed. The cursor is rolled back and returned to the start,
                // and the element is reported as no match.
                if (retried)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                retried = true;
                // Returns the cursor to the outer checkpoint before the STARTING part, so the
                // second pass reads the same tokens without a column name.
                cursor.c.Restore();
                constant = saved.constant;
                sequenceStarting = saved.sequenceStarting;
                columnName = saved.columnName;
            }
        }
        /// <summary>
        /// Matches STARTING with an optional FROM. A missing FROM, including running out of tokens,
        /// still returns a clause, with fromToken null.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2StartingClause StartingClause(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            Token startingToken = null;
            Token fromToken = null;
            // When no cursor can be allocated, a clause with both tokens null is returned instead
            // of null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateStartingClause(startingToken, fromToken);
            }
            int start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._STARTING, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    startingToken = cursor.c.Value;
                    // The checkpoint lets a token that is not FROM be handed back to the caller
                    // through Restore.
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            fromToken = cursor.c.Value;
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                            cursor.c.Restore();
                        }
                    }
                    cursor.c.SyncParent();
                    return CreateStartingClause(startingToken, fromToken);
                }
                this.MλFailed(cursor.c.Value);
            }
            // Reached only when the first token is not STARTING or there are no tokens; the result
            // is null.
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Matches ENDING with an optional AT, which builds an ending clause. Otherwise it tries a
        /// bare VALUES keyword, which builds a values clause. It returns null when neither matches.
        /// </summary>
        private global::Miberia.DB2.Sql.Ast.Db2EndingClause EndingClause(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            Token endingToken = null;
            Token atToken = null;
            // When no cursor can be allocated, an ending clause with null tokens is returned
            // instead of null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateEndingAtClause(endingToken, atToken);
            }
            int start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ENDING, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    endingToken = cursor.c.Value;
                    // As in StartingClause, the checkpoint lets a token that is not AT go back
                    // unconsumed.
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._AT, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            atToken = cursor.c.Value;
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                            cursor.c.Restore();
                        }
                    }
                    cursor.c.SyncParent();
                    return CreateEndingAtClause(endingToken, atToken);
                }
                this.MλFailed(cursor.c.Value);
            }
            // Puts the cursor back at the start and allocates again so that the VALUES alternative
            // begins at the same token ENDING was tested against.
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._VALUES, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token valuesToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateValuesClause(valuesToken);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Matches "(" then one or more sequence key elements separated by commas, then ")", then
        /// ALLOW or DISALLOW followed by OVERFLOW, then an optional PCTFREE. For example, "(c1
        /// STARTING FROM 1 ENDING AT 100) DISALLOW OVERFLOW PCTFREE 10" stores DISALLOW in
        /// allowToken, the OVERFLOW token and a pctfree node. If nothing follows ")", the whole
        /// rule fails.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2SequenceKeySpec SequenceKeySpec(scoped in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            Token lparToken = null;
            IList<global::Miberia.DB2.Sql.Ast.Db2SequenceKeySpecElement> elements = null;
            IList<Token> commas = null;
            Token rparToken = null;
            Token allowToken = null;
            Token overflowToken = null;
            global::Miberia.DB2.Sql.Ast.Db2Pctfree pctfree = null;
            // When no cursor can be allocated, a node with every part null is returned instead of
            // null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateSequenceKeySpec(lparToken, elements, commas, rparToken, allowToken, overflowToken, pctfree);
            }
            int start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    lparToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // base.Seq fills elements and commas through the ref arguments, parsing each
                    // element with SequenceKeySpecElement and splitting on commas. The bounds 1
                    // and int.MaxValue require at least one element.
                    if (NullableFail.MλIsFail<bool>(base.Seq<global::Miberia.DB2.Sql.Ast.Db2SequenceKeySpecElement, Db2Parser>(
                        this,
                        ref fragment,
                        new BaseParser.SequenceElementParser<global::Miberia.DB2.Sql.Ast.Db2SequenceKeySpecElement, Db2Parser>((Db2Parser parser, Fragment<Token> elementFragment) => parser.SequenceKeySpecElement(in elementFragment)),
                        global::Miberia.AnsiSql.Parser.Tokens._COMMA,
                        ref elements,
                        ref commas,
                        false,
                        1,
                        int.MaxValue)))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                rparToken = cursor.c.Value;
                                // The ALLOW or DISALLOW keyword is required. If MoveNext fails
                                // here, control falls to the Reset below and the rule returns
                                // null.
                                if (cursor.c.MoveNext())
                                {
                                    // The checkpoint sits at the option keyword so that Restore
                                    // can return to it after a failed OVERFLOW test and compare
                                    // the same token with DISALLOW.
                                    cursor.c.Save();
                                    bool disallowTried = false;
                                    bool optionMatched;
                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ALLOW, this, default(RObjectType)))
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        optionMatched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(cursor.c.Value);
                                        optionMatched = false;
                                    }
                                    // The body runs at most twice: first for ALLOW, then for
                                    // DISALLOW once disallowTried is set. Whichever keyword
                                    // matched is stored in allowToken.
                                    while (true)
                                    {
                                        if (optionMatched)
                                        {
                                            allowToken = cursor.c.Value;
                                            if (cursor.c.MoveNext())
                                            {
                                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._OVERFLOW, this, default(RObjectType)))
                                                {
                                                    this.MλMatched(cursor.c.Value);
                                                    overflowToken = cursor.c.Value;
                                                    // Two checkpoints are taken. On PCTFREE failure,
                                                    // Rollback undoes the attempt and Restore returns
                                                    // the cursor to just after OVERFLOW, so a node is
                                                    // still returned with pctfree null.
                                                    cursor.c.Save();
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    global::Miberia.DB2.Sql.Ast.Db2Pctfree parsedPctfree = this.Pctfree(in fragment);
                                                    if (AnyTypeFail.MλIsFail(parsedPctfree))
                                                    {
                                                        cursor.c.Rollback();
                                                        cursor.c.Restore();
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                        pctfree = parsedPctfree;
                                                    }
                                                    cursor.c.SyncParent();
                                                    return CreateSequenceKeySpec(lparToken, elements, commas, rparToken, allowToken, overflowToken, pctfree);
                                                }
                                                this.MλFailed(cursor.c.Value);
                                            }
                                            // OVERFLOW did not follow the keyword, so the cursor
                                            // goes back to the keyword for the DISALLOW test.
                                            cursor.c.Restore();
                                        }
                                        // After DISALLOW has been tried, a second missing OVERFLOW
                                        // ends the loop, and the rule fails.
                                        if (disallowTried)
                                        {
                                            break;
                                        }
                                        disallowTried = true;
                                        // The token compared here is the one at the checkpoint. If
                                        // it was ALLOW but OVERFLOW did not follow, this test
                                        // fails and the loop breaks.
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DISALLOW, this, default(RObjectType)))
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            optionMatched = true;
                                        }
                                        else
                                        {
                                            this.MλFailed(cursor.c.Value);
                                            break;
                                        }
                                    }
                                    // Every way out of the loop means no option with OVERFLOW
                                    // matched. The checkpoint is rolled back before the Reset and
                                    // null return below.
                                    cursor.c.Rollback();
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            cursor.c.Reset(start);
            return null;
        }
    }
}
