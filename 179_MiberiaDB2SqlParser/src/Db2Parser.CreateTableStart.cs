/*
 * Recognises the head of a DB2 CREATE/DECLARE TABLE statement and its table options, using
 * goto-driven backtracking over a token Fragment. Each rule allocates a cursor from its input
 * fragment and records the root index. It then walks tokens with MoveNext and matches keywords, or
 * passes a child fragment to a sub-rule inside a Save, then Sync and Commit or Rollback, bracket.
 * On success it calls SyncParent and builds an AST node through a Create... factory; on failure it
 * resets the cursor to the recorded index and returns null, and callers here test such results
 * with MλIsFail. CreateTableOptions tries DB2 options in a fixed order before deferring to the
 * ANSI base parser, and TableStart uses a bit mask to try each optional piece with and without it.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.DB2.Sql.Parser{
public partial class Db2Parser : SqlParser
{


    /// <summary>
    /// Matches the keywords ELEMENT OF followed by a name parsed by Name, and builds a Db2ElementOf
    /// from both keyword tokens and that name. A missing token, a wrong keyword or a failed Name
    /// resets the cursor and returns null.
    /// </summary>
    protected virtual Db2ElementOf ElementOf(
        in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        int position = default;
        Token elementToken = default;
        Token ofToken = default;
        SqlName name = default;
        SqlName target = default;

        if (s.MλAlloc(ref cursor))
        {
            // The root index is captured before any token is consumed, so every failure path can
            // rewind the cursor to where this rule began.
            position = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // A null current token makes the ?. chain yield null, which ?? false treats as a
                // mismatch, so running out of tokens fails like a wrong keyword.
                if (!((cursor.c.Value?.MλMatch(AnsiTokens._ELEMENT, this, default(RObjectType))) ?? false)) { this.MλFailed(cursor.c.Value); }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    elementToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!((cursor.c.Value?.MλMatch(AnsiTokens._OF, this, default(RObjectType))) ?? false)) { this.MλFailed(cursor.c.Value); }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            ofToken = cursor.c.Value;
                            // The mark is taken right after OF, so a failed Name can be undone
                            // with Rollback; the child fragment created next starts at this point.
                            cursor.c.Save();
                            {
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                name = Name(
										in fragment
									);
                            }
                            // On failure Rollback returns to the mark and control falls through to
                            // the reset below; on success Sync takes the child's progress into
                            // this cursor and Commit drops the mark.
                            if (name.MλIsFail())
                            {
                                cursor.c.Rollback();
                            } else
                            {
                                cursor.c.Sync();
					            cursor.c.Commit();

                                target = name;
                                goto μL;
                            }
                        }
                    }
                }
            }
        }

        // Shared by every failure: end of input, wrong keyword or failed name.
        cursor.c.Reset(position);
        goto μF;

        μL:
        cursor.c.SyncParent();
        return CreateElementOf((elementToken), (ofToken), (target));

        μF:
        return null;

    }

    /// <summary>
    /// Matches the single AUTONOMUS keyword, taken from the unqualified Tokens class rather than
    /// the AnsiTokens alias, and wraps it through CreateAutonomus.
    /// </summary>
    protected virtual Db2Autonomus Autonomus(
        in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        int position = default;
        Token autonomusToken = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value?.MλMatch(Tokens._AUTONOMUS, this, default(RObjectType))) ?? false)) { this.MλFailed(cursor.c.Value); }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    autonomusToken = cursor.c.Value;
                    goto μL;
                }
            }
        }

        cursor.c.Reset(position);
        goto μF;

        μL:
        cursor.c.SyncParent();
        return CreateAutonomus((autonomusToken));

        μF:
        return null;

    }

    /// <summary>
    /// Ordered choice over fifteen DB2 table-option rules. Each is tried from the start of s, the
    /// first that succeeds is returned as is, and only when all fail does the base implementation
    /// run on the same fragment. A later rule is reached only after every earlier one has failed
    /// and reset the cursor, so reordering the blocks changes which rule wins when two could match
    /// the same tokens.
    /// </summary>
    protected override ISqlCreateTableOption CreateTableOptions(
        in Fragment<Token> s
        ,bool enableRecovery
		) {
        CursorForFragment<Token> cursor = default;
        int position = default;
        Db2OrganizeBy organizeBy = default;
        Db2OrganizeBy organizeByResult = default;
        // One fragment variable serves every alternative; each attempt creates it again from the
        // freshly allocated cursor.
        Fragment<Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            // The mark lets a failed sub-rule be undone with Rollback, while Sync and Commit keep
            // a successful one's progress.
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                organizeBy = OrganizeBy(
						in fragment
					);
            }
            if (organizeBy.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                organizeByResult = organizeBy;
                goto μL;
            }
        }

        // Rewinding to the start index before the next label means each alternative sees the same
        // leading tokens.
        cursor.c.Reset(position);
        goto μF;

        μL:
        cursor.c.SyncParent();
        return (organizeByResult);

        // Every block from here repeats the same steps with another sub-rule and its own pair of
        // labels: allocate, save, parse a child fragment, then commit and return, or roll back,
        // reset and move to the next label.
        μF:
        Db2DataCapture dataCapture = default;
        Db2DataCapture dataCaptureResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                dataCapture = DataCapture(
						in fragment
					);
            }
            if (dataCapture.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                dataCaptureResult = dataCapture;
                goto μL1;
            }
        }

        cursor.c.Reset(position);
        goto μF1;

        μL1:
        cursor.c.SyncParent();
        return (dataCaptureResult);

        μF1:
        Db2TablespaceClause tablespace = default;
        Db2TablespaceClause tablespaceResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                tablespace = TablespaceClause(
						in fragment
					);
            }
            if (tablespace.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                tablespaceResult = tablespace;
                goto μL2;
            }
        }

        cursor.c.Reset(position);
        goto μF2;

        μL2:
        cursor.c.SyncParent();
        return (tablespaceResult);

        μF2:
        Db2DistributionClauseOption distribution = default;
        Db2DistributionClauseOption distributionResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                distribution = DistributionClause(
						in fragment
					);
            }
            if (distribution.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                distributionResult = distribution;
                goto μL3;
            }
        }

        cursor.c.Reset(position);
        goto μF3;

        μL3:
        cursor.c.SyncParent();
        return (distributionResult);

        // PartitioningOptionClause is typed as the general ISqlCreateTableOption, unlike the
        // DB2-specific result types of the other alternatives.
        μF3:
        ISqlCreateTableOption partitioning = default;
        ISqlCreateTableOption partitioningResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                partitioning = PartitioningOptionClause(
						in fragment
					);
            }
            if (partitioning.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                partitioningResult = partitioning;
                goto μL4;
            }
        }

        cursor.c.Reset(position);
        goto μF4;

        μL4:
        cursor.c.SyncParent();
        return (partitioningResult);

        μF4:
        Db2CompressClause compress = default;
        Db2CompressClause compressResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                compress = CompressClause(
						in fragment
					);
            }
            if (compress.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                compressResult = compress;
                goto μL5;
            }
        }

        cursor.c.Reset(position);
        goto μF5;

        μL5:
        cursor.c.SyncParent();
        return (compressResult);

        μF5:
        Db2ValueCompression valueCompression = default;
        Db2ValueCompression valueCompressionResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                valueCompression = ValueCompression(
						in fragment
					);
            }
            if (valueCompression.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                valueCompressionResult = valueCompression;
                goto μL6;
            }
        }

        cursor.c.Reset(position);
        goto μF6;

        μL6:
        cursor.c.SyncParent();
        return (valueCompressionResult);

        μF6:
        Db2WithRestrictOnDrop restrictOnDrop = default;
        Db2WithRestrictOnDrop restrictOnDropResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                restrictOnDrop = WithRestrictOnDrop(
						in fragment
					);
            }
            if (restrictOnDrop.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                restrictOnDropResult = restrictOnDrop;
                goto μL7;
            }
        }

        cursor.c.Reset(position);
        goto μF7;

        μL7:
        cursor.c.SyncParent();
        return (restrictOnDropResult);

        μF7:
        Db2NotLoggedInitially notLoggedInitially = default;
        Db2NotLoggedInitially notLoggedInitiallyResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                notLoggedInitially = NotLoggedInitially(
						in fragment
					);
            }
            if (notLoggedInitially.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                notLoggedInitiallyResult = notLoggedInitially;
                goto μL8;
            }
        }

        cursor.c.Reset(position);
        goto μF8;

        μL8:
        cursor.c.SyncParent();
        return (notLoggedInitiallyResult);

        μF8:
        Db2CcsidAsciiUnicode ccsid = default;
        Db2CcsidAsciiUnicode ccsidResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                ccsid = CcsidAsciiUnicode(
						in fragment
					);
            }
            if (ccsid.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                ccsidResult = ccsid;
                goto μL9;
            }
        }

        cursor.c.Reset(position);
        goto μF9;

        μL9:
        cursor.c.SyncParent();
        return (ccsidResult);

        μF9:
        Db2SecurityPolicy securityPolicy = default;
        Db2SecurityPolicy securityPolicyResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                securityPolicy = SecurityPolicy(
						in fragment
					);
            }
            if (securityPolicy.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                securityPolicyResult = securityPolicy;
                goto μL10;
            }
        }

        cursor.c.Reset(position);
        goto μF10;

        μL10:
        cursor.c.SyncParent();
        return (securityPolicyResult);

        μF10:
        Db2CreateTableOptionsClause optionsClause = default;
        Db2CreateTableOptionsClause optionsClauseResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                optionsClause = CreateTableOptionsClause(
						in fragment
					);
            }
            if (optionsClause.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                optionsClauseResult = optionsClause;
                goto μL11;
            }
        }

        cursor.c.Reset(position);
        goto μF11;

        μL11:
        cursor.c.SyncParent();
        return (optionsClauseResult);

        μF11:
        Db2VolatileOption volatileOption = default;
        Db2VolatileOption volatileOptionResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                volatileOption = VolatileOption(
						in fragment
					);
            }
            if (volatileOption.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                volatileOptionResult = volatileOption;
                goto μL12;
            }
        }

        cursor.c.Reset(position);
        goto μF12;

        μL12:
        cursor.c.SyncParent();
        return (volatileOptionResult);

        // AppendOption and WithReplace, defined below, are the last DB2 alternatives tried before
        // the base fallback.
        μF12:
        Db2AppendOption appendOption = default;
        Db2AppendOption appendOptionResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                appendOption = AppendOption(
						in fragment
					);
            }
            if (appendOption.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                appendOptionResult = appendOption;
                goto μL13;
            }
        }

        cursor.c.Reset(position);
        goto μF13;

        μL13:
        cursor.c.SyncParent();
        return (appendOptionResult);

        μF13:
        Db2WithReplace withReplace = default;
        Db2WithReplace withReplaceResult = default;

        if (s.MλAlloc(ref cursor))
        {
            position = cursor.c.RootIndex;
            cursor.c.Save();
            {
                fragment = cursor.c.CreateFragment();
                withReplace = WithReplace(
						in fragment
					);
            }
            if (withReplace.MλIsFail())
            {
                cursor.c.Rollback();
            } else
            {
                cursor.c.Sync();
			    cursor.c.Commit();

                withReplaceResult = withReplace;
                goto μL14;
            }
        }

        cursor.c.Reset(position);
        goto μF14;

        μL14:
        cursor.c.SyncParent();
        return (withReplaceResult);

        // enableRecovery is used only here; the DB2 alternatives above do not receive it.
        μF14:
            return (base.CreateTableOptions(in s,enableRecovery));

    }

    /// <summary>
    /// Parses (CREATE | DECLARE) [OrReplace] [TableScope] TABLE [IfNotExists] and builds it with
    /// CreateCreateTableStart; the table name and anything after it are left for the caller. In
    /// state, bit 3 records that DECLARE has been tried, bit 2 that the path without OrReplace has
    /// been tried, bit 1 the path without TableScope and bit 0 the path without IfNotExists. Each
    /// optional element is tried present first; when a later step fails, its ...Alt label retries
    /// once without it before handing the failure to the element before it.
    /// </summary>
    protected override ISqlCreateTableStart TableStart(
        in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        uint state = 0u; int position = default;
        Token createToken = default;
        SqlOrReplace orReplaceCandidate = default;
        SqlOrReplace orReplace = default;
        SqlTableScope tableScopeCandidate = default;
        SqlTableScope tableScope = default;
        Token tableToken = default;
        SqlIfNotExists ifNotExistsCandidate = default;
        SqlIfNotExists ifNotExists = default;
        // The saved copies keep each optional value from before its attempt, so a retry without
        // the element puts back that earlier value, which here is always the default.
        SqlIfNotExists savedIfNotExists = ifNotExists;
        SqlTableScope savedTableScope = tableScope;
        SqlOrReplace savedOrReplace = orReplace;
        Fragment<Token> fragment;

        if (!s.MλAlloc(ref cursor))
        {
            goto μF;
        }
        position = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            goto μReset;
        }
        // This mark, taken once the first token is current, is where the Restore on the final
        // OrReplace retry returns before DECLARE is checked.
        cursor.c.Save();
        state &= ~(1u << 3);
        if (!((cursor.c.Value?.MλMatch(AnsiTokens._CREATE, this, default(RObjectType))) ?? false))
        {
            this.MλFailed(cursor.c.Value);
            // A first token other than CREATE goes straight to the DECLARE test, which checks the
            // same token because the cursor has not moved.
            goto μDeclareAlt;
        }
        this.MλMatched(cursor.c.Value);

        // Both keywords enter here, so createToken holds whichever of CREATE or DECLARE matched.
        μStart:
        createToken = cursor.c.Value;
        // Two marks are taken: the first is what the Alt label restores to before OrReplace, the
        // second is consumed by the attempt's own Rollback or Commit.
        cursor.c.Save();
        // Clearing a bit re-arms that element's single retry; because it is cleared each time
        // control enters the element, retrying an outer element gives the inner ones a fresh
        // chance.
        state &= ~(1u << 2);
        savedOrReplace = orReplace;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        orReplaceCandidate = OrReplace(
                in fragment
            );
        // A failed OrReplace takes the path without it at once; a successful one can still be
        // undone later if TABLE is not found.
        if (orReplaceCandidate.MλIsFail())
        {
            cursor.c.Rollback();
            goto μOrReplaceAlt;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        orReplace = orReplaceCandidate;

        μTableScope:
        cursor.c.Save();
        state &= ~(1u << 1);
        savedTableScope = tableScope;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        tableScopeCandidate = TableScope(
                in fragment
            );
        if (tableScopeCandidate.MλIsFail())
        {
            cursor.c.Rollback();
            goto μTableScopeAlt;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        tableScope = tableScopeCandidate;

        // Reached after TableScope succeeds or after the retry without it. If no TABLE follows,
        // control retries without TableScope, then without OrReplace, then tries DECLARE. Example:
        // for CREATE TABLE, OrReplace and TableScope both fail, their retries skip them, and TABLE
        // matches as the second token.
        μTable:
        if (!cursor.c.MoveNext())
        {
            goto μTableScopeAlt;
        }
        if (!((cursor.c.Value?.MλMatch(AnsiTokens._TABLE, this, default(RObjectType))) ?? false))
        {
            this.MλFailed(cursor.c.Value);
            goto μTableScopeAlt;
        }
        this.MλMatched(cursor.c.Value);
        tableToken = cursor.c.Value;
        cursor.c.Save();
        state &= ~(1u << 0);
        savedIfNotExists = ifNotExists;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        // IfNotExists is optional in every case: its failure never makes the rule fail.
        ifNotExistsCandidate = IfNotExists(
                in fragment
            );
        if (ifNotExistsCandidate.MλIsFail())
        {
            cursor.c.Rollback();
        } else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            ifNotExists = ifNotExistsCandidate;
            goto μL;
        }

        // Reached only by falling through from a failed IfNotExists; bit 0 was just cleared on
        // that path, so the node is built without the clause, back at the mark taken after TABLE.
        μIfNotExistsAlt:
        if ((state & (1u << 0)) == 0u)
        {
            state |= 1u << 0;
            cursor.c.Restore();
            ifNotExists = savedIfNotExists;
            goto μL;
        }
        cursor.c.Rollback();

        // First visit drops the TableScope result and retries TABLE from before it; a second visit
        // means TABLE failed without a scope too, so this mark is discarded and the OrReplace
        // choice is revisited.
        μTableScopeAlt:
        if ((state & (1u << 1)) == 0u)
        {
            state |= 1u << 1;
            cursor.c.Restore();
            tableScope = savedTableScope;
            goto μTable;
        }
        cursor.c.Rollback();

        // First visit retries from TableScope with OrReplace omitted; a second visit drops the
        // mark and restores to the one taken after the first token, so DECLARE is tested against
        // the statement's first token.
        μOrReplaceAlt:
        if ((state & (1u << 2)) == 0u)
        {
            state |= 1u << 2;
            cursor.c.Restore();
            orReplace = savedOrReplace;
            goto μTableScope;
        }
        cursor.c.Rollback();
        cursor.c.Restore();

        // Bit 3 lets DECLARE be tried only once: a match restarts at μStart, and any later failure
        // on that path skips this test and goes to the reset.
        μDeclareAlt:
        if ((state & (1u << 3)) == 0u)
        {
            state |= 1u << 3;
            if ((cursor.c.Value?.MλMatch(AnsiTokens._DECLARE, this, default(RObjectType))) ?? false)
            {
                this.MλMatched(cursor.c.Value);
                goto μStart;
            }
            this.MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();

        // All failures end here: rewind to the rule's start index and return null.
        μReset:
        cursor.c.Reset(position);
        goto μF;

        μL:
        cursor.c.SyncParent();
        // Omitted optional parts are passed as the values restored on their retry path, which are
        // the locals' defaults.
        return CreateCreateTableStart((createToken), (orReplace), (tableScope), (tableToken), (ifNotExists));

        μF:
        return null;

    }

    /// <summary>
    /// Matches WITH followed directly by REPLACE and returns a Db2WithReplace built from both
    /// tokens; any other sequence resets the cursor and returns null.
    /// </summary>
    protected virtual Db2WithReplace WithReplace(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int position = default;
        Token withToken = default;
        Token replaceToken = default;

        if (s.MλAlloc(
                ref cursor)
            )
        {
            position = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value?.MλMatch(AnsiTokens._WITH, this, default(RObjectType))) ?? false))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);

                    withToken = (cursor.c.Value);
                    if (cursor.c.MoveNext())
                    {
                        if (!((cursor.c.Value?.MλMatch(AnsiTokens._REPLACE, this, default(RObjectType))) ?? false))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);

                            replaceToken = (cursor.c.Value);
                            goto μL;
                        }
                    }
                }
            }
        }

        cursor.c.Reset(position);
        goto μF;

    μL:
        cursor.c.SyncParent();
        return CreateWithReplace((withToken), (replaceToken));

    μF:
        return null;

    }

    /// <summary>
    /// Matches APPEND followed by YES or NO, and valueToken holds whichever keyword matched, so the
    /// built node tells the two apart only by that token. YES is taken from the unqualified Tokens
    /// class and NO from AnsiTokens.
    /// </summary>
    protected virtual Db2AppendOption AppendOption(
        in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        uint state = 0u; int position = default;
        Token appendToken = default;
        Token valueToken = default;

        if (!s.MλAlloc(
                    ref cursor
                    )
                )
        {
            goto μAlloc;
        }
        position = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            goto μReset;
        }
        if (!((cursor.c.Value?.MλMatch(Tokens._APPEND, this, default(RObjectType))) ?? false))
        {
            MλFailed(cursor.c.Value);
            goto μReset;
        }
        MλMatched(cursor.c.Value);

        appendToken = (cursor.c.Value);
        if (!cursor.c.MoveNext())
        {
            goto μReset;
        }
        // The mark taken on the token after APPEND is dropped by Rollback when neither YES nor NO
        // matches.
        cursor.c.Save();
        state &= ~(1u << 0);
        if (!((cursor.c.Value?.MλMatch(Tokens._YES, this, default(RObjectType))) ?? false))
        {
            MλFailed(cursor.c.Value);
            // NO is tested against the same token that failed as YES, since no MoveNext happens
            // between the tests. Example: for APPEND NO, YES fails, bit 0 is set, NO matches and
            // the node carries the NO token.
            goto μNo;
        }
        MλMatched(cursor.c.Value);

    μValue:
        valueToken = (cursor.c.Value);
        goto μL;

    μNo:
        if ((state & (1u << 0)) == 0u)
        {
            state |= 1u << 0;
            if ((cursor.c.Value?.MλMatch(AnsiTokens._NO, this, default(RObjectType))) ?? false)
            {
                MλMatched(cursor.c.Value);
                goto μValue;
            }
            MλFailed(cursor.c.Value);
        }
        // Neither keyword matched: drop the mark, then rewind to the rule's start.
        cursor.c.Rollback();

    μReset:
        cursor.c.Reset(position);
        goto μF;

    μAlloc:
        cursor.c.Restore();
        goto μNo;

    // Only the success path calls SyncParent before building the node.
    μL:
        cursor.c.SyncParent();
        return CreateAppendOption((appendToken), (valueToken));

    μF:
        return null;
    }
}
}
