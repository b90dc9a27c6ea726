/*
 * Parses DESCRIBE DATABASE and DESCRIBE TABLE statements, JVM flag lists, table-or-query factors
 * and DROP PARTITION clauses for the HvParser grammar, one method per rule. Each method allocates
 * a cursor over the fragment it receives and matches terminals with MλMatch, reporting each
 * outcome through MλMatched or MλFailed. Sub-rules are called on child fragments created from that
 * cursor. A successful path calls SyncParent and builds its node through a Create factory. Any
 * failed path calls Reset with the remembered root index and returns null, which callers test with
 * MλIsFail. Optional keywords that might also be names are retried without the keyword when the
 * following Name fails.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Hv.Sql.Parser;

public partial class HvParser : SqlParser
{
    /**
     * Computes DescribeDatabase
     * 
     * DescribeDatabase expects a self token
     * 
     * <remarks>
     * Implementation of the rule:
     *     DescribeDatabase  :  self  ( "database" | "schema" | CONNECTOR )  [ "extended" ]  Name
     * </remarks>
    */
    protected virtual HvDescribeDatabase DescribeDatabase(Token describe, in Fragment<Token> s)
    {
        // The cursor stays at its default value when the fragment cannot be allocated, so every
        // path still reaches the Reset at the end.
        CursorForFragment<Token> c = default;
        // Records the fragment's start position so that any failure can rewind the whole rule with
        // Reset before returning null.
        int rootIndex = 0;
        Token keyword = null;
        Token extended = null;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            // With no first token, none of the three keyword options can match, and the rule falls
            // through to Reset and null.
            if (c.c.MoveNext())
            {
                // Marks the keyword position so each alternation option can be undone before the
                // next one is tried.
                c.c.Save();
                // 0: "database", 1: "schema", 2: connector keyword
                for (int option = 0; option < 3; option++)
                {
                    // Matching Terminal, by case test
                    bool matched = c.c.Value is not null && option switch
                    {
                        0 => c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(RObjectType)),
                        1 => c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(RObjectType)),
                        _ => c.c.Value.MλMatch<RObjectType>(Tokens._CONNECTOR, this, default(RObjectType)),
                    };
                    // The cursor has not moved on a mismatch, so the next option tests the same
                    // current token.
                    if (!matched)
                    {
                        MλFailed(c.c.Value);
                        continue;
                    }

                    MλMatched(c.c.Value);
                    keyword = c.c.Value;
                    // Saves the position just after the keyword; the Restore calls below return
                    // here, so Name is read without the "extended" token.
                    c.c.Save();

                    // Optional "extended"; the name is tried again without it
                    bool canRetry = false;
                    // When no token follows the keyword, extended stays null and canRetry stays
                    // false, so Name is tried only once.
                    if (c.c.MoveNext())
                    {
                        // Matching Terminal, by case test
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EXTENDED, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            extended = c.c.Value;
                            canRetry = true;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            c.c.Restore();
                            extended = null;
                        }
                    }

                    // Runs at most twice: once with "extended" consumed, and once more without it
                    // if that attempt fails.
                    while (true)
                    {
                        c.c.Save();
                        SqlName name = Name(c.c.CreateFragment());
                        if (!FailOps.MλIsFail<SqlName>(name))
                        {
                            // Sync, Commit and SyncParent accept the Name's tokens into this rule
                            // and then into the caller before the node is built.
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateDescribeDatabase(describe, keyword, extended, name);
                        }

                        c.c.Rollback();
                        if (!canRetry)
                        {
                            break;
                        }
                        // Example: for "database extended" with nothing after it, "extended"
                        // matches and Name then finds no token. The cursor rewinds to just after
                        // "database" and Name gets "extended", succeeding if Name accepts that
                        // token.
                        c.c.Restore();
                        canRetry = false;
                        extended = null;
                    }

                    // Undoes this option's keyword match so the next option starts from the saved
                    // keyword position.
                    c.c.Rollback();
                    c.c.Restore();
                }
                /* Alternation 1 failed on each option*/

                c.c.Rollback();
            }
        }
        // Reached when all options fail, when no first token exists, or when allocation fails; it
        // rewinds to the root index so the caller sees no consumed input.
        c.c.Reset(rootIndex);
        return null;
    }

    /**
     * Computes DescribeTable
     * 
     * DescribeTable expects a self token
     * 
     * <remarks>
     * Implementation of the rule:
     *     DescribeTable  :  self  [ "extended" | "formatted" ]  Name  [ PartitionClause ]  [ Name ]
     * </remarks>
    */
    protected virtual HvDescribeTable DescribeTable(Token describe, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int rootIndex = 0;
        // Stays null for option 2, so the built node has no modifier when neither keyword was
        // taken.
        Token modifier = null;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            // Saved so the optional modifier can be undone and the table name read from the first
            // token instead.
            c.c.Save();
            // 0: "extended", 1: "formatted", 2: no modifier
            int option = 0;
            // With no token at all, both modifier keywords are skipped and option 2 is tried
            // directly, and Name then meets an empty input.
            if (!c.c.MoveNext())
            {
                c.c.Restore();
                option = 2;
            }

            while (true)
            {
                // Options 0 and 1 each try to consume their modifier keyword; option 2 reads the
                // table name straight away.
                if (option < 2)
                {
                    // Matching Terminal, by case test
                    bool matched = c.c.Value is not null && (option == 0
                        ? c.c.Value.MλMatch<RObjectType>(Tokens._EXTENDED, this, default(RObjectType))
                        : c.c.Value.MλMatch<RObjectType>(Tokens._FORMATTED, this, default(RObjectType)));
                    if (!matched)
                    {
                        MλFailed(c.c.Value);
                        // After "formatted" also fails, the cursor is rewound and the loop
                        // continues with option 2, leaving the current token for Name.
                        if (++option == 2)
                        {
                            c.c.Restore();
                            modifier = null;
                        }
                        continue;
                    }

                    MλMatched(c.c.Value);
                    modifier = c.c.Value;
                }

                // The table name is parsed on a child fragment; its tokens are accepted only after
                // Name succeeds.
                c.c.Save();
                SqlName table = Name(c.c.CreateFragment());
                if (!FailOps.MλIsFail<SqlName>(table))
                {
                    c.c.Sync();
                    c.c.Commit();

                    // Optional partition clause
                    c.c.Save();
                    // Two Saves: the inner one is paired with Rollback or with Sync and Commit,
                    // and the outer one lets Restore put the cursor back when no partition clause
                    // is present.
                    c.c.Save();
                    HvPartitionClause partition = PartitionClause(c.c.CreateFragment());
                    if (FailOps.MλIsFail<HvPartitionClause>(partition))
                    {
                        // A missing partition clause is not an error; the cursor returns to just
                        // after the table name and partition becomes null.
                        c.c.Rollback();
                        c.c.Restore();
                        partition = null;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }

                    // Optional column name
                    c.c.Save();
                    // The trailing column name is handled the same way as the partition clause, so
                    // "describe t" and "describe t partition col" both succeed.
                    c.c.Save();
                    SqlName column = Name(c.c.CreateFragment());
                    if (FailOps.MλIsFail<SqlName>(column))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        column = null;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }

                    c.c.SyncParent();
                    return CreateDescribeTable(describe, modifier, table, partition, column);
                }

                // Example: for "formatted" alone, option 0 fails and option 1 matches, but Name
                // then finds no token. Option 2 rewinds and Name reads "formatted" as the table
                // name, succeeding if Name accepts it.
                c.c.Rollback();
                // Once the unmodified form has also failed, the rule gives up after undoing its
                // initial Save.
                if (option == 2)
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Restore();
                // Moving to option 2 also drops the modifier that failed, so it is not passed to
                // CreateDescribeTable later.
                if (++option == 2)
                {
                    c.c.Restore();
                    modifier = null;
                }
            }
        }
        // Rewinds to the fragment start on every failing path, so a failed DESCRIBE TABLE consumes
        // nothing.
        c.c.Reset(rootIndex);
        return null;
    }

    /**
     * Computes JvmBooleanFlag
     * 
     * 
     * <remarks>
     * Implementation of the rule:
     *     JvmBooleanFlag  :  Sign  DOUBLEX  ":"  Sign  Name
     * </remarks>
    */
    protected virtual HvJvmBooleanFlag JvmBooleanFlag(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int rootIndex = 0;
        // Five parts must match in order; a failure at any step skips the rest and ends in Reset
        // and null.
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            // The leading Sign is a sub-rule, so its tokens are committed only after it succeeds.
            SqlSign sign = Sign(c.c.CreateFragment());
            if (FailOps.MλIsFail<SqlSign>(sign))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                // Fails when the input ends right after the first Sign, because the DOUBLEX
                // terminal is required.
                if (c.c.MoveNext())
                {
                    // Matching Terminal, by case test
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._DOUBLEX, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        // The matched tokens are kept so the built node carries the DOUBLEX token
                        // and the colon as well as the parsed parts.
                        Token prefix = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // Matching Terminal, by case test
                            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLON, this, default(RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                Token colon = c.c.Value;
                                c.c.Save();
                                // A second Sign follows the colon; it is kept separately from the
                                // leading sign in the built node.
                                SqlSign switchSign = Sign(c.c.CreateFragment());
                                if (FailOps.MλIsFail<SqlSign>(switchSign))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.Save();
                                    SqlName name = Name(c.c.CreateFragment());
                                    if (FailOps.MλIsFail<SqlName>(name))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        c.c.SyncParent();
                                        // SyncParent passes the consumed position to the caller
                                        // only once all five parts have matched.
                                        return CreateJvmBooleanFlag(sign, prefix, colon, switchSign, name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Any partial match, such as a Sign and DOUBLEX without the colon, is discarded here.
        c.c.Reset(rootIndex);
        return null;
    }

    /**
     * Computes JvmCustomFlag
     * 
     * 
     * <remarks>
     * Implementation of the rule:
     *     JvmCustomFlag  :  Sign  Name
     * </remarks>
    */
    protected virtual IHvJvmFlag JvmCustomFlag(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            // Both the Sign and the Name are required; this form has no DOUBLEX token or colon.
            SqlSign sign = Sign(c.c.CreateFragment());
            if (FailOps.MλIsFail<SqlSign>(sign))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.Save();
                SqlName name = Name(c.c.CreateFragment());
                if (FailOps.MλIsFail<SqlName>(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    // Returns the interface type so JvmExpr can return either flag form through
                    // the same result.
                    return CreateJvmCustomFlag(sign, name);
                }
            }
        }
        c.c.Reset(rootIndex);
        return null;
    }

    /**
     * Computes JvmFlagListExpr
     * 
     * 
     * <remarks>
     * Implementation of the rule:
     *     JvmFlagListExpr  :  JvmExpr  {JvmExpr}
     * </remarks>
    */
    protected virtual HvJvmFlagListExpr JvmFlagListExpr(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int rootIndex = 0;
        // Stays null until the first flag is added; AddBinding receives it by reference.
        IList<IHvJvmFlag> flags = null;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            // Records whether at least one flag parsed, since the rule needs one or more.
            bool anyFlag = false;
            int count = 0;
            while (true)
            {
                c.c.Save();
                // Each iteration parses one flag on a new child fragment; the first failure ends
                // the list and leaves the failing tokens unconsumed.
                IHvJvmFlag flag = JvmExpr(c.c.CreateFragment());
                if (FailOps.MλIsFail<IHvJvmFlag>(flag))
                {
                    c.c.Rollback();
                    break;
                }

                c.c.Sync();
                c.c.Commit();
                // Appends the flag; count then follows the list size after each addition.
                MatcherOps.AddBinding<IHvJvmFlag, IHvJvmFlag>(ref flags, flag);
                anyFlag = true;
                // The null check keeps count at 0 if no list exists.
                count = flags is null ? 0 : flags.Count;
            }
            if (anyFlag)
            {
                // Sets the list length to the number of flags counted before the list is handed to
                // CreateJvmFlagListExpr.
                MatcherOps.SetLength<IHvJvmFlag>(flags, count);
                c.c.SyncParent();
                return CreateJvmFlagListExpr(flags);
            }
        }
        // Reached when no flag parsed at all; the rule fails rather than returning an empty list.
        c.c.Reset(rootIndex);
        return null;
    }

    /**
     * Computes JvmExpr
     * 
     * 
     * <remarks>
     * Implementation of the rule:
     *     JvmExpr  :  JvmBooleanFlag
     *              |  JvmCustomFlag
     * </remarks>
    */
    protected virtual IHvJvmFlag JvmExpr(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            // The boolean form is tried first because it is the longer form. If Name could accept
            // the DOUBLEX token, trying the custom form first could stop after Sign Name and leave
            // the rest unparsed.
            HvJvmBooleanFlag booleanFlag = JvmBooleanFlag(c.c.CreateFragment());
            if (FailOps.MλIsFail<HvJvmBooleanFlag>(booleanFlag))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return booleanFlag;
            }
        }
        // Rewinds before the next alternative, which allocates a new cursor from the same fragment
        // start.
        c.c.Reset(rootIndex);

        // The custom form is tried only after the boolean form has failed and been fully undone.
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            IHvJvmFlag customFlag = JvmCustomFlag(c.c.CreateFragment());
            if (FailOps.MλIsFail<IHvJvmFlag>(customFlag))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return customFlag;
            }
        }
        c.c.Reset(rootIndex);
        /* Alternation 1 failed on each option*/

        return null;
    }

    /**
     * Computes TableOrQueryFactor
     * 
     * 
     * <remarks>
     * Implementation of the rule:
     *     TableOrQueryFactor  :  Name  SeqTableFactorOption
     *                         |  TableOrQueryFactorExpression
     * </remarks>
    */
    protected override SqlTableOrQueryFactorBase TableOrQueryFactor(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            // NamesValidation is passed to Name, unlike the other Name calls in this class.
            SqlName name = Name(c.c.CreateFragment(), NamesValidation);
            if (FailOps.MλIsFail<SqlName>(name))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.Save();
                // SeqTableFactorOption takes the fragment by reference and returns its result as a
                // bool with the options list as an out value.
                Fragment<Token> fragment = c.c.CreateFragment();
                if (!FailOps.MλIsFail<bool>(SeqTableFactorOption(ref fragment, out IList<ISqlTableFactorOption> options)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateTableOrQueryFactor(name, options);
                }

                // A name without valid trailing options undoes the name too, so the second
                // alternative starts again from the first token.
                c.c.Rollback();
            }
        }
        c.c.Reset(rootIndex);

        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            // Second alternative, tried from the fragment start; its node is returned as-is
            // without a Create call.
            SqlTableOrQueryFactorBase expression = TableOrQueryFactorExpression(c.c.CreateFragment());
            if (FailOps.MλIsFail<SqlTableOrQueryFactorBase>(expression))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return expression;
            }
        }
        c.c.Reset(rootIndex);
        /* Alternation 1 failed on each option*/

        return null;
    }

    /**
     * Computes IgnoreProtection
     * 
     * 
     * <remarks>
     * Implementation of the rule:
     *     IgnoreProtection  :  "ignore"  "protection"
     * </remarks>
    */
    protected virtual HvIgnoreProtection IgnoreProtection(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            // Only terminals are matched here, so no Save or Commit is needed; a mismatch just
            // falls through to Reset.
            if (c.c.MoveNext())
            {
                // Matching Terminal, by case test
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IGNORE_, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    Token ignore = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        // Matching Terminal, by case test
                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PROTECTION, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            Token protection = c.c.Value;
                            // Both keywords must be present; "ignore" alone fails the whole rule.
                            c.c.SyncParent();
                            return CreateIgnoreProtection(ignore, protection);
                        }
                    }
                }
            }
        }
        c.c.Reset(rootIndex);
        return null;
    }

    /**
     * Computes DropPartition
     * 
     * 
     * <remarks>
     * Implementation of the rule:
     *     DropPartition  :  "drop"  [ IfNotExists ]  PartitionClause  { "," PartitionClause }  [ IgnoreProtection ]  [ "purge" ]
     * </remarks>
    */
    protected virtual HvDropPartition DropPartition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(out c))
        {
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // Matching Terminal, by case test
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    Token drop = c.c.Value;

                    // Optional IfNotExists; the partitions are tried again without it
                    SqlIfNotExists ifNotExists = null;
                    bool canRetry;
                    // Two Saves: the inner one guards the IfNotExists attempt, and the outer one
                    // keeps the position after "drop" for the retry below.
                    c.c.Save();
                    c.c.Save();
                    SqlIfNotExists parsedIfNotExists = IfNotExists(c.c.CreateFragment());
                    if (FailOps.MλIsFail<SqlIfNotExists>(parsedIfNotExists))
                    {
                        c.c.Rollback();
                        // Without IfNotExists, the cursor returns to just after "drop" and no
                        // retry is possible.
                        c.c.Restore();
                        canRetry = false;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ifNotExists = parsedIfNotExists;
                        canRetry = true;
                    }

                    while (true)
                    {
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        IList<HvPartitionClause> partitions = null;
                        IList<Token> separators = null;
                        // Parses one or more partition clauses separated by commas into
                        // partitions, with the commas in separators. The element lambda receives
                        // the parser as p, so it does not capture this.
                        bool? partitionsParsed = base.Seq<HvPartitionClause, HvParser>(this, ref fragment, new SequenceElementParser<HvPartitionClause, HvParser>((p, s2) =>
                        {
                            return p.PartitionClause(s2);
                        }),
                        Miberia.AnsiSql.Parser.Tokens._COMMA, ref partitions, ref separators, false, 1, int.MaxValue);
                        // Seq returns a nullable bool, so the nullable failure test is used here.
                        if (!NullableFailOps.MλIsFail<bool>(partitionsParsed))
                        {
                            c.c.Sync();
                            c.c.Commit();

                            // Optional IgnoreProtection
                            c.c.Save();
                            c.c.Save();
                            // The optional IgnoreProtection uses the double Save pattern, so on
                            // failure the cursor returns to just after the last partition clause.
                            HvIgnoreProtection ignoreProtection = IgnoreProtection(c.c.CreateFragment());
                            if (FailOps.MλIsFail<HvIgnoreProtection>(ignoreProtection))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                                ignoreProtection = null;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                            }

                            // Optional "purge"
                            Token purge = null;
                            c.c.Save();
                            // If no token follows, purge stays null and nothing needs undoing.
                            if (c.c.MoveNext())
                            {
                                // Matching Terminal, by case test
                                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PURGE, this, default(RObjectType)))
                                {
                                    MλMatched(c.c.Value);
                                    purge = c.c.Value;
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                    // A token other than "purge" is put back so the caller can
                                    // parse it.
                                    c.c.Restore();
                                }
                            }

                            c.c.SyncParent();
                            return CreateDropPartition(drop, ifNotExists, partitions, separators, ignoreProtection, purge);
                        }

                        c.c.Rollback();
                        // Without a consumed IfNotExists there is nothing to drop, so the rule
                        // fails after undoing the outer Save.
                        if (!canRetry)
                        {
                            c.c.Rollback();
                            break;
                        }
                        // Example: if IfNotExists consumed tokens and the partition list then
                        // failed, the cursor rewinds to just after "drop". The partitions are
                        // tried once more from there with ifNotExists cleared.
                        c.c.Restore();
                        canRetry = false;
                        ifNotExists = null;
                    }
                }
            }
        }
        c.c.Reset(rootIndex);
        return null;
    }
}
