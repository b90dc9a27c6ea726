/*
 * Parses the ADD, INTO, DROP, TRUNCATE and RENAME PARTITION clauses from a token fragment into AST
 * nodes for GPParser. Each rule gets a cursor on the fragment through MλAlloc, then moves token by
 * token. Keywords are checked with MλMatch and each result is reported to MλMatched or MλFailed.
 * Sub-rules run on a fragment made at the cursor, with Save before them, Rollback on failure, and
 * Sync then Commit on success. Optional parts are handled by a flag-guarded retry that restores
 * the saved position and jumps back to a label. A successful rule calls SyncParent and a Create*
 * factory; a failed one resets the cursor to its starting root index and returns null.
 */
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using Token = Zenletia.Parsers.Coco.Token;
using TokenCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
using TokenFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;

namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : Miberia.Pg.Sql.Parser.PgParser
    {
        /// <summary>
        /// Tries two alternatives in order: the DEFAULT form first, then the named form, each on a
        /// freshly allocated cursor. Returns null when neither matches. For example, ADD PARTITION
        /// p ... fails at the DEFAULT check in the first block and is reparsed by the second.
        /// </summary>
        protected virtual Ast.GPAddPartition AddPartition(in TokenFragment s)
        {
            var cursor = default(TokenCursor);
            // A false result from MλAlloc skips this alternative and moves on to the named form.
            if (s.MλAlloc(ref cursor))
            {
                // The starting root index is kept so any failure below can reset the cursor before
                // the second alternative reads the same tokens.
                var start = cursor.c.RootIndex;
                var addToken = default(Token);
                var defaultToken = default(Token);
                var partitionToken = default(Token);
                var name = default(AnsiSql.AST.SqlName);
                var subpartitions = default(Ast.GPSubpartitionElements);
                TokenFragment fragment;
                // AddPartition -> ADD DEFAULT PARTITION .Name [.SubpartitionElements]
                if (!cursor.c.MoveNext())
                {
                    goto defaultFormFailed;
                }
                // Every keyword step has this shape: advance, test with MλMatch, and treat a null
                // token as a mismatch. The outcome is reported through MλFailed or MλMatched, and
                // a matched token is kept for the AST node.
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._ADD, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto defaultFormFailed;
                }
                this.MλMatched(cursor.c.Value);
                addToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    goto defaultFormFailed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto defaultFormFailed;
                }
                this.MλMatched(cursor.c.Value);
                defaultToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    goto defaultFormFailed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto defaultFormFailed;
                }
                this.MλMatched(cursor.c.Value);
                partitionToken = cursor.c.Value;
                // The Name sub-rule is required here, so its failure rolls back this mark and
                // abandons the whole DEFAULT form.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedName = this.Name(ref fragment);
                if (MatcherOps.MλIsFail(parsedName))
                {
                    cursor.c.Rollback();
                    goto defaultFormFailed;
                }
                // After a successful sub-rule, Sync runs before Commit, the same order used for
                // every sub-rule in this file.
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;
                // SubpartitionElements is optional and uses two marks. The inner Save is undone by
                // Rollback and the outer one by Restore. A failed attempt leaves the cursor just
                // after Name, with subpartitions keeping its earlier value.
                cursor.c.Save();
                var subpartitionsBefore = subpartitions;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedSubpartitions = this.SubpartitionElements(in fragment);
                if (MatcherOps.MλIsFail(parsedSubpartitions))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    subpartitions = subpartitionsBefore;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    subpartitions = parsedSubpartitions;
                }
                // The DEFAULT form passes null for the partition element, because its grammar has
                // no such element.
                cursor.c.SyncParent();
                return CreateAddPartition(addToken, defaultToken, partitionToken, name, null, subpartitions);
// Reached on any failure in the DEFAULT form; resetting to start lets the named form begin at the
// ADD token again.
defaultFormFailed:
                cursor.c.Reset(start);
            }
            if (s.MλAlloc(ref cursor))
            {
                var start = cursor.c.RootIndex;
                var addToken = default(Token);
                var partitionToken = default(Token);
                var name = default(AnsiSql.AST.SqlName);
                var element = default(Ast.GPPartitionElement);
                var subpartitions = default(Ast.GPSubpartitionElements);
                // nameBefore and retriedWithoutName make Name optional. The first failure restores
                // the cursor and resumes at partitionElement with name put back; the flag stops a
                // second retry.
                var nameBefore = name;
                var retriedWithoutName = false;
                TokenFragment fragment;
                // AddPartition -> ADD PARTITION [.Name] .PartitionElement [.SubpartitionElements]
                if (!cursor.c.MoveNext())
                {
                    goto namedFormFailed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._ADD, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto namedFormFailed;
                }
                this.MλMatched(cursor.c.Value);
                addToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    goto namedFormFailed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto namedFormFailed;
                }
                this.MλMatched(cursor.c.Value);
                partitionToken = cursor.c.Value;
                // The outer mark, set right after PARTITION, is what the retry without Name
                // restores to.
                cursor.c.Save();
                nameBefore = name;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Name is tried first. Its failure is not final, because nameFailed retries from
                // this same position without it.
                var parsedName = this.Name(ref fragment);
                if (MatcherOps.MλIsFail(parsedName))
                {
                    cursor.c.Rollback();
                    goto nameFailed;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;
// Reached both straight after a matched Name and from the retry that skips Name.
partitionElement:
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // PartitionElement is required. If it fails even though Name matched, control
                // still goes to nameFailed. The rule then restarts just after PARTITION without
                // Name, so the token Name had consumed can be read by PartitionElement instead.
                var parsedElement = this.PartitionElement(in fragment);
                if (MatcherOps.MλIsFail(parsedElement))
                {
                    cursor.c.Rollback();
                    goto nameFailed;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                element = parsedElement;
                // Optional SubpartitionElements, handled exactly as in the DEFAULT form: Restore
                // plus the previous value on failure.
                cursor.c.Save();
                var subpartitionsBefore = subpartitions;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedSubpartitions = this.SubpartitionElements(in fragment);
                if (MatcherOps.MλIsFail(parsedSubpartitions))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    subpartitions = subpartitionsBefore;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    subpartitions = parsedSubpartitions;
                }
                cursor.c.SyncParent();
                // The named form passes null where the DEFAULT token would go.
                return CreateAddPartition(addToken, null, partitionToken, name, element, subpartitions);
// On the first failure the cursor is restored to just after PARTITION and parsing resumes without
// Name. A second failure means PartitionElement failed even without Name, so the alternative is
// given up.
nameFailed:
                if (!retriedWithoutName)
                {
                    retriedWithoutName = true;
                    cursor.c.Restore();
                    name = nameBefore;
                    goto partitionElement;
                }
                // Both attempts failed, so the outer mark set after PARTITION is rolled back
                // before the reset.
                cursor.c.Rollback();
namedFormFailed:
                cursor.c.Reset(start);
            }
            // Null is the failure result when no alternative produced a node.
            return null;
        }

        /// <summary>
        /// Matches the strict sequence INTO ( PartitionName , PartitionName ) with no optional
        /// parts. Any missing token, wrong token or failed PartitionName jumps to failed. For
        /// example, INTO (a, b) fills all six node parts, while INTO (a) fails at the comma check
        /// because the next token is the closing parenthesis.
        /// </summary>
        protected virtual Ast.GPIntoPartition IntoPartition(in TokenFragment s)
        {
            var cursor = default(TokenCursor);
            if (s.MλAlloc(ref cursor))
            {
                var start = cursor.c.RootIndex;
                var intoToken = default(Token);
                var openToken = default(Token);
                var firstName = default(Ast.GPPartitionName);
                var commaToken = default(Token);
                var secondName = default(Ast.GPPartitionName);
                var closeToken = default(Token);
                TokenFragment fragment;
                // IntoPartition -> INTO ( .PartitionName , .PartitionName )
                if (!cursor.c.MoveNext())
                {
                    goto failed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._INTO, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto failed;
                }
                this.MλMatched(cursor.c.Value);
                intoToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    goto failed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto failed;
                }
                this.MλMatched(cursor.c.Value);
                openToken = cursor.c.Value;
                // PartitionName runs on a fragment created at this mark. A failure rolls the mark
                // back before the whole rule resets.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedFirstName = this.PartitionName(in fragment);
                if (MatcherOps.MλIsFail(parsedFirstName))
                {
                    cursor.c.Rollback();
                    goto failed;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                firstName = parsedFirstName;
                // If MoveNext returns false, the tokens ended before the comma, which fails the
                // rule like a wrong token.
                if (!cursor.c.MoveNext())
                {
                    goto failed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto failed;
                }
                this.MλMatched(cursor.c.Value);
                commaToken = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The second PartitionName follows the same save, sync and commit steps as the
                // first.
                var parsedSecondName = this.PartitionName(in fragment);
                if (MatcherOps.MλIsFail(parsedSecondName))
                {
                    cursor.c.Rollback();
                    goto failed;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                secondName = parsedSecondName;
                if (!cursor.c.MoveNext())
                {
                    goto failed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto failed;
                }
                this.MλMatched(cursor.c.Value);
                closeToken = cursor.c.Value;
                // All six parts matched, so SyncParent runs before the node is built.
                cursor.c.SyncParent();
                return CreateIntoPartition(intoToken, openToken, firstName, commaToken, secondName, closeToken);
// Every failure in this rule lands here and resets the cursor to where the rule began.
failed:
                cursor.c.Reset(start);
            }
            return null;
        }

        /// <summary>
        /// Matches DROP, an optional DEFAULT, then the required PARTITION keyword. After PARTITION
        /// come IfNotExists, AlterPartitionChoiceValue and CASCADE, each optional. Once PARTITION
        /// has matched, nothing later can fail the rule, so the method returns a node. It returns
        /// null only when DROP or PARTITION is missing.
        /// </summary>
        protected virtual Ast.GPDropPartition DropPartition(in TokenFragment s)
        {
            var cursor = default(TokenCursor);
            if (s.MλAlloc(ref cursor))
            {
                var start = cursor.c.RootIndex;
                var dropToken = default(Token);
                var defaultToken = default(Token);
                var partitionToken = default(Token);
                var ifNotExists = default(AnsiSql.AST.SqlIfNotExists);
                var choice = default(Ast.GPAlterPartitionChoiceValue);
                var cascadeToken = default(Token);
                TokenFragment fragment;
                // DropPartition -> DROP [DEFAULT] PARTITION [.IfNotExists] [.AlterPartitionChoiceValue] [CASCADE]
                if (!cursor.c.MoveNext())
                {
                    goto failed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto failed;
                }
                this.MλMatched(cursor.c.Value);
                dropToken = cursor.c.Value;
                // The mark just after DROP is where the retry without DEFAULT restores to.
                cursor.c.Save();
                var retriedWithoutDefault = false;
                var defaultBefore = defaultToken;
                // With no token after DROP, the flag is set at once because a retry cannot help.
                // The MoveNext at partition then fails too, and the rule gives up through
                // defaultFailed.
                if (!cursor.c.MoveNext())
                {
                    retriedWithoutDefault = true;
                }
                else
                {
                    // A token that is not DEFAULT jumps to defaultFailed. That restores to just
                    // after DROP and tests the same token as PARTITION, as in DROP PARTITION p.
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        goto defaultFailed;
                    }
                    this.MλMatched(cursor.c.Value);
                    defaultToken = cursor.c.Value;
                }
// Reached either after DEFAULT matched or from the retry, where defaultToken has been put back to
// its initial value.
partition:
                if (!cursor.c.MoveNext())
                {
                    goto defaultFailed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto defaultFailed;
                }
                this.MλMatched(cursor.c.Value);
                partitionToken = cursor.c.Value;
                // IfNotExists is optional. On failure the cursor is restored and ifNotExists keeps
                // its previous value.
                cursor.c.Save();
                var ifNotExistsBefore = ifNotExists;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedIfNotExists = this.IfNotExists(ref fragment);
                if (MatcherOps.MλIsFail(parsedIfNotExists))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    ifNotExists = ifNotExistsBefore;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ifNotExists = parsedIfNotExists;
                }
                cursor.c.Save();
                var choiceBefore = choice;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // AlterPartitionChoiceValue receives the DEFAULT token. That is its initial value
                // when DEFAULT was absent or undone by the retry.
                var parsedChoice = this.AlterPartitionChoiceValue(defaultToken, in fragment);
                if (MatcherOps.MλIsFail(parsedChoice))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    choice = choiceBefore;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    choice = parsedChoice;
                }
                // CASCADE is checked only when another token exists. A different token is restored
                // so it is not consumed.
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    var cascadeBefore = cascadeToken;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._CASCADE, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        cascadeToken = cascadeBefore;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        cascadeToken = cursor.c.Value;
                    }
                }
                // Reaching this point needs only DROP and PARTITION; the optional parts stay at
                // their initial values when absent.
                cursor.c.SyncParent();
                return CreateDropPartition(dropToken, defaultToken, partitionToken, ifNotExists, choice, cascadeToken);
// The first failure restores to just after DROP and retries PARTITION without DEFAULT. A second
// failure means PARTITION is missing either way.
defaultFailed:
                if (!retriedWithoutDefault)
                {
                    cursor.c.Restore();
                    retriedWithoutDefault = true;
                    defaultToken = defaultBefore;
                    goto partition;
                }
                // The mark set after DROP is rolled back before the cursor resets to start.
                cursor.c.Rollback();
failed:
                cursor.c.Reset(start);
            }
            return null;
        }

        /// <summary>
        /// Matches TRUNCATE, an optional DEFAULT, PARTITION and an optional
        /// AlterPartitionChoiceValue, using the same DEFAULT retry as DropPartition. After
        /// PARTITION matches, the rule always returns a node. It returns null when TRUNCATE is
        /// missing, or when PARTITION is missing both with and without DEFAULT.
        /// </summary>
        protected virtual Ast.GPTruncatePartition TruncatePartition(in TokenFragment s)
        {
            var cursor = default(TokenCursor);
            if (s.MλAlloc(ref cursor))
            {
                var start = cursor.c.RootIndex;
                var truncateToken = default(Token);
                var defaultToken = default(Token);
                var partitionToken = default(Token);
                var choice = default(Ast.GPAlterPartitionChoiceValue);
                TokenFragment fragment;
                // TruncatePartition -> TRUNCATE [DEFAULT] PARTITION [.AlterPartitionChoiceValue]
                if (!cursor.c.MoveNext())
                {
                    goto failed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._TRUNCATE, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto failed;
                }
                this.MλMatched(cursor.c.Value);
                truncateToken = cursor.c.Value;
                // Marks the point just after TRUNCATE for the retry without DEFAULT.
                cursor.c.Save();
                var retriedWithoutDefault = false;
                var defaultBefore = defaultToken;
                // With no further token, the retry is skipped up front, since PARTITION cannot
                // follow either.
                if (!cursor.c.MoveNext())
                {
                    retriedWithoutDefault = true;
                }
                else
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        goto defaultFailed;
                    }
                    this.MλMatched(cursor.c.Value);
                    defaultToken = cursor.c.Value;
                }
// Reached with or without DEFAULT; on the retry path the cursor has been restored to just after
// TRUNCATE.
partition:
                if (!cursor.c.MoveNext())
                {
                    goto defaultFailed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto defaultFailed;
                }
                this.MλMatched(cursor.c.Value);
                partitionToken = cursor.c.Value;
                cursor.c.Save();
                var choiceBefore = choice;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The choice sub-rule sees the DEFAULT token, or its initial value when DEFAULT
                // was not kept. Its failure is not fatal here.
                var parsedChoice = this.AlterPartitionChoiceValue(defaultToken, in fragment);
                if (MatcherOps.MλIsFail(parsedChoice))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    choice = choiceBefore;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    choice = parsedChoice;
                }
                // The only required parts are TRUNCATE and PARTITION, so this return is reached
                // whenever both matched.
                cursor.c.SyncParent();
                return CreateTruncatePartition(truncateToken, defaultToken, partitionToken, choice);
// Same retry as in DropPartition: restore to just after TRUNCATE, drop DEFAULT and test PARTITION
// again.
defaultFailed:
                if (!retriedWithoutDefault)
                {
                    cursor.c.Restore();
                    retriedWithoutDefault = true;
                    defaultToken = defaultBefore;
                    goto partition;
                }
                // The mark after TRUNCATE is rolled back, then the cursor resets.
                cursor.c.Rollback();
failed:
                cursor.c.Reset(start);
            }
            return null;
        }

        /// <summary>
        /// Matches RENAME, an optional DEFAULT, PARTITION, an optional AlterPartitionChoiceValue,
        /// then a required TO and Name. Two nested retries are used. A failure after the choice
        /// first retries without the choice, and if that also fails, retries without DEFAULT. The
        /// rule returns null only after every combination fails.
        /// </summary>
        protected virtual Ast.GPRenamePartition RenamePartition(in TokenFragment s)
        {
            var cursor = default(TokenCursor);
            if (s.MλAlloc(ref cursor))
            {
                var start = cursor.c.RootIndex;
                var renameToken = default(Token);
                var defaultToken = default(Token);
                var partitionToken = default(Token);
                var choice = default(Ast.GPAlterPartitionChoiceValue);
                var toToken = default(Token);
                var name = default(AnsiSql.AST.SqlName);
                TokenFragment fragment;
                // RenamePartition -> RENAME [DEFAULT] PARTITION [.AlterPartitionChoiceValue] TO .Name
                if (!cursor.c.MoveNext())
                {
                    goto failed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._RENAME, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto failed;
                }
                this.MλMatched(cursor.c.Value);
                renameToken = cursor.c.Value;
                // Marks the point just after RENAME for the retry without DEFAULT.
                cursor.c.Save();
                var retriedWithoutDefault = false;
                var defaultBefore = defaultToken;
                // No token after RENAME sets the flag at once, so the later failure ends the rule
                // directly.
                if (!cursor.c.MoveNext())
                {
                    retriedWithoutDefault = true;
                }
                else
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        goto defaultFailed;
                    }
                    this.MλMatched(cursor.c.Value);
                    defaultToken = cursor.c.Value;
                }
// Both the first pass and the retry without DEFAULT continue from here.
partition:
                if (!cursor.c.MoveNext())
                {
                    goto defaultFailed;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto defaultFailed;
                }
                this.MλMatched(cursor.c.Value);
                partitionToken = cursor.c.Value;
                // The choice flag is declared after the partition label. When the DEFAULT retry
                // jumps back, it starts false again and the choice gets a fresh try-with, then
                // try-without.
                cursor.c.Save();
                var retriedWithoutChoice = false;
                var choiceBefore = choice;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // If the choice sub-rule fails, control goes to choiceFailed, which immediately
                // retries TO and Name without a choice.
                var parsedChoice = this.AlterPartitionChoiceValue(defaultToken, in fragment);
                if (MatcherOps.MλIsFail(parsedChoice))
                {
                    cursor.c.Rollback();
                    goto choiceFailed;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                choice = parsedChoice;
// TO and Name are required. A missing token, a non-TO token or a failed Name does not return, so
// control falls through to choiceFailed.
target:
                if (cursor.c.MoveNext())
                {
                    // A non-TO token is only reported; falling through lets choiceFailed restore
                    // the cursor.
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        toToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // Name runs just after TO, and its failure rolls back only this inner
                        // mark.
                        var parsedName = this.Name(ref fragment);
                        if (MatcherOps.MλIsFail(parsedName))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            name = parsedName;
                            cursor.c.SyncParent();
                            // Success needs PARTITION, TO and Name, with DEFAULT and the choice
                            // kept only if the first attempts worked.
                            return CreateRenamePartition(renameToken, defaultToken, partitionToken, choice, toToken, name);
                        }
                    }
                }
// The first time, the cursor is restored to just after PARTITION and TO is tried there, e.g. when
// a choice had consumed tokens TO needed. A second time means TO and Name failed with and without
// the choice.
choiceFailed:
                if (!retriedWithoutChoice)
                {
                    retriedWithoutChoice = true;
                    cursor.c.Restore();
                    choice = choiceBefore;
                    goto target;
                }
                // Both choice attempts failed, so the outer mark after PARTITION is rolled back
                // and control falls into defaultFailed.
                cursor.c.Rollback();
// Reached from a failed PARTITION or from exhausted choice retries. The first time, it restores to
// just after RENAME and tries again without DEFAULT.
defaultFailed:
                if (!retriedWithoutDefault)
                {
                    cursor.c.Restore();
                    retriedWithoutDefault = true;
                    defaultToken = defaultBefore;
                    goto partition;
                }
                // No combination matched, so the mark after RENAME is rolled back before the
                // reset.
                cursor.c.Rollback();
// Resetting to start before returning null leaves the cursor where the rule began.
failed:
                cursor.c.Reset(start);
            }
            return null;
        }
    }
}
