/*
 * Parses the physical-properties part of an Oracle table definition into AST nodes by recursive
 * descent over token fragments. Each rule binds a cursor to the fragment it receives and tries its
 * alternatives in order. Around every sub-rule call it opens a save point and a child fragment,
 * then commits and syncs on success or rolls back on failure. A rule that succeeds calls
 * SyncParent so the caller's cursor moves past the consumed tokens, then returns a node from a
 * Create… factory or passes a sub-rule's node up. A rule that fails resets its cursor to where it
 * started and returns null, which callers read as "absent" for optional parts.
 * StartingPhysicalProperty leads into DeferredSegmentPhysicalProperty, which reaches the heap,
 * index and external organization bodies and the optional reject-limit suffix;
 * PhysicalPropertiesAdditionalClauses is a separate one-clause choice.
 */
namespace Miberia.Ora.Parser;

using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Tries two alternatives in order: first an optional deferred segment creation followed by an
    /// optional deferred-segment physical property, with at least one of the two present; then a
    /// cluster clause with a parenthesized column list. If neither matches, the cursor is reset and
    /// null is returned.
    /// </summary>
    protected virtual OraStartingPhysicalProperty StartingPhysicalProperty(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var startPosition = 0;
        var endPosition = 0;
        var fragment = default(Fragment<Token>);
        var phantoms = default(Slice<Token>);
        // Stays null unless DeferredSegmentCreation succeeds; the value is then handed to the
        // property rule and, if no property follows, used to build the fallback node.
        var deferredCreation = (OraDeferredSegmentCreation?)null;
        var physicalProperty = (OraStartingPhysicalProperty?)null;

        // ( DeferredSegmentCreation? DeferredSegmentPhysicalProperty? ), at least one of them
        var creationOmitted = true;
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            // Two save points are opened: the inner one is settled by the sub-rule's Commit or
            // Rollback, and the outer one belongs to the optional group and is restored when the
            // creation is absent.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var creation = DeferredSegmentCreation(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(creation)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                deferredCreation = creation;
                creationOmitted = false;
            }
        } else {
            cursor.c.Restore();
            cursor.c.CreateSlice(endPosition, ref phantoms);
            cursor.c.Rollback();
        }

        if (creationOmitted) {
            cursor.c.Restore();
        }

        while (true) {
            // endPosition is set to one past the current root index before each property attempt
            // and is the start of the slice recorded into phantoms afterwards.
            endPosition = cursor.c.RootIndex + 1;
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // The property rule receives the creation parsed above, or null, so the node it builds
            // can carry it.
            var property = DeferredSegmentPhysicalProperty(deferredCreation, in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(property)) {
                cursor.c.Rollback();
                cursor.c.Restore();
                physicalProperty = null;
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                physicalProperty = property;
            }
            cursor.c.CreateSlice(endPosition, ref phantoms);

            // Success needs only one of the two parts. A deferred segment creation alone gives
            // physicalProperty null, so the node comes from
            // CreateferredSegmentPhysicalPropertyStart(deferredCreation). When a property matched,
            // that property node is returned instead, and it already holds the creation.
            if (deferredCreation is not null || physicalProperty is not null) {
                cursor.c.SyncParent();
                var startingProperty = ((object?)physicalProperty) ?? CreateferredSegmentPhysicalPropertyStart(deferredCreation);
                return (OraStartingPhysicalProperty)startingProperty;
            }

            // Neither part matched: this attempt's save point is released. If the creation was
            // also absent, the whole group fails, the cursor returns to the rule start, and
            // control falls through to the cluster alternative.
            cursor.c.Rollback();
            if (creationOmitted) {
                cursor.c.Rollback();
                cursor.c.Reset(startPosition);
                break;
            }
            // Otherwise the property is tried again as if the creation were absent: the outer save
            // point is restored and deferredCreation is cleared.
            creationOmitted = true;
            cursor.c.Restore();
            deferredCreation = null;
        }

        // ( "cluster" Name "(" Name ( "," Name )* ")" )
        var clusterToken = (Token?)null;
        var clusterName = (SqlName?)null;
        var openParen = (Token?)null;
        var columns = default(IList<SqlName>?);
        var commas = default(IList<Token>?);
        var closeParen = (Token?)null;
        // Defaults to endPosition so that the reset below still has a target when the fragment
        // cannot be allocated.
        var clusterStart = endPosition;
        var clusterMatched = false;
        if (s.MλAlloc(ref cursor)) {
            clusterStart = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                // The "cluster" keyword must come first. A mismatch is reported through MλFailed
                // and leaves clusterMatched false, so the method ends in the reset-and-null path.
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_CLUSTER, this, default)) {
                    MλFailed(cursor.c.Value);
                } else {
                    MλMatched(cursor.c.Value);
                    clusterToken = cursor.c.Value;

                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var name = Name(ref fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) {
                        cursor.c.Rollback();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        clusterName = name;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_LPAR, this, default)) {
                                MλFailed(cursor.c.Value);
                            } else {
                                MλMatched(cursor.c.Value);
                                openParen = cursor.c.Value;

                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                var firstColumn = Name(ref fragment);
                                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(firstColumn)) {
                                    cursor.c.Rollback();
                                } else {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // Column names collect into columns and separators into
                                    // commas. These are parallel lists: on success, commas holds
                                    // one entry fewer than columns.
                                    MatcherOps.AddBinding(ref columns, firstColumn);

                                    while (true) {
                                        // Each repetition of ( "," Name ) gets its own save point
                                        // so that a half-finished repetition can be undone as a
                                        // unit.
                                        cursor.c.Save();
                                        if (!cursor.c.MoveNext()) {
                                            break;
                                        }
                                        // Snapshot of both list lengths before this repetition,
                                        // used to trim whatever it added if it does not complete.
                                        // Example: after "(a, b" the snapshot is (2, 1); if a
                                        // comma follows but no name, commas grows to 2 and is cut
                                        // back to 1.
                                        var lengths = (names: columns == null ? 0 : columns.Count, separators: commas == null ? 0 : commas.Count);
                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_COMMA, this, default)) {
                                            MλFailed(cursor.c.Value);
                                        } else {
                                            MλMatched(cursor.c.Value);
                                            MatcherOps.AddBinding(ref commas, cursor.c.Value);

                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            var column = Name(ref fragment);
                                            if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(column)) {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                MatcherOps.AddBinding(ref columns, column);
                                                // This second commit releases the repetition save
                                                // point opened at the top of the loop; the first
                                                // commit paired with the save point around Name.
                                                cursor.c.Commit();
                                                continue;
                                            }
                                            cursor.c.Rollback();
                                        }
                                        MatcherOps.SetLength(columns, lengths.names);
                                        MatcherOps.SetLength(commas, lengths.separators);
                                        break;
                                    }
                                    // Undoes the unfinished repetition so the cursor sits just
                                    // after the last complete column name, where ")" is expected.
                                    // Example: for "(a, b)" the loop reads ")" as a non-comma and
                                    // breaks, and this rollback lets the next read match it.
                                    cursor.c.Rollback();

                                    if (cursor.c.MoveNext()) {
                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_RPAR, this, default)) {
                                            MλFailed(cursor.c.Value);
                                        } else {
                                            MλMatched(cursor.c.Value);
                                            closeParen = cursor.c.Value;
                                            // clusterMatched is set only once the closing
                                            // parenthesis matches, so any earlier mismatch sends
                                            // the method down the reset-and-null path.
                                            clusterMatched = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (!clusterMatched) {
            cursor.c.Reset(clusterStart);
            return null;
        }
        cursor.c.SyncParent();
        // The node receives every matched token, including the parentheses and separating commas,
        // along with the cluster name and columns.
        return CreatePhysicalPropertiesCluster(clusterToken, clusterName, openParen, columns, commas, closeParen);
    }

    /// <summary>
    /// An ordered choice: "organization" followed by an organization body, else "external"
    /// "partition" "attributes" followed by an external table clause and an optional reject limit.
    /// dsc is forwarded unchanged to whichever factory builds the node; StartingPhysicalProperty
    /// passes null when no creation was parsed.
    /// </summary>
    protected virtual OraStartingPhysicalProperty DeferredSegmentPhysicalProperty(OraDeferredSegmentCreation dsc, in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var startPosition = 0;
        var fragment = default(Fragment<Token>);

        // ( "organization" PhysicalPropertyOrganizationBody )
        var organizationToken = (Token?)null;
        var organizationBody = (OraPhysicalPropertyOrganizationBody?)null;
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ORGANIZATION, this, default)) {
                    MλFailed(cursor.c.Value);
                } else {
                    MλMatched(cursor.c.Value);
                    organizationToken = cursor.c.Value;

                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var body = PhysicalPropertyOrganizationBody(in fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(body)) {
                        cursor.c.Rollback();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        organizationBody = body;
                        cursor.c.SyncParent();
                        return CreatePhysicalPropertiesDeferredSegmentOrg(dsc, organizationToken, organizationBody);
                    }
                }
            }
        }
        // The organization alternative failed somewhere; the cursor is rewound to its start before
        // the external-partition alternative is tried.
        cursor.c.Reset(startPosition);

        // ( "external" "partition" "attributes" ExternalTableClause RejectLimit? )
        var externalToken = (Token?)null;
        var partitionToken = (Token?)null;
        var attributesToken = (Token?)null;
        var externalTableClause = (OraExternalTableClause?)null;
        var rejectLimit = (OraRejectLimit?)null;
        // Turns true once the fragment is allocated and back to false only after the external
        // table clause matches. Stopping at any of the three keywords or at the clause therefore
        // fails the alternative.
        var prefixMissing = false;
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            prefixMissing = true;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_EXTERNAL, this, default)) {
                    MλFailed(cursor.c.Value);
                } else {
                    MλMatched(cursor.c.Value);
                    externalToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_PARTITION, this, default)) {
                            MλFailed(cursor.c.Value);
                        } else {
                            MλMatched(cursor.c.Value);
                            partitionToken = cursor.c.Value;
                            if (cursor.c.MoveNext()) {
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_ATTRIBUTES, this, default)) {
                                    MλFailed(cursor.c.Value);
                                } else {
                                    MλMatched(cursor.c.Value);
                                    attributesToken = cursor.c.Value;

                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var clause = ExternalTableClause(in fragment);
                                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(clause)) {
                                        cursor.c.Rollback();
                                    } else {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        externalTableClause = clause;
                                        prefixMissing = false;

                                        // RejectLimit is optional: on failure both save points are
                                        // undone, so the cursor stays just after the external
                                        // table clause and rejectLimit stays null.
                                        cursor.c.Save();
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        var limit = RejectLimit(in fragment);
                                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(limit)) {
                                            cursor.c.Rollback();
                                            cursor.c.Restore();
                                        } else {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            rejectLimit = limit;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } else {
            cursor.c.Restore();
        }

        if (prefixMissing) {
            cursor.c.Reset(startPosition);
            return null;
        }
        cursor.c.SyncParent();
        return CreatePhysicalPropertiesExternalPartitionAttributes(dsc, externalToken, partitionToken, attributesToken, externalTableClause, rejectLimit);
    }

    /// <summary>
    /// Matches exactly the keyword pair "reject" "limit" and consumes nothing after it; both tokens
    /// go to CreateRejectLimit. If either keyword is missing, the cursor returns to its start and
    /// null is returned, which the caller treats as the optional part being absent.
    /// </summary>
    protected virtual OraRejectLimit RejectLimit(in Fragment<Token> s)
    {
        // ( "reject" "limit" )
        var cursor = default(CursorForFragment<Token>);
        var startPosition = 0;
        var rejectToken = (Token?)null;
        var limitToken = (Token?)null;
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._REJECT, this, default)) {
                    MλFailed(cursor.c.Value);
                } else {
                    MλMatched(cursor.c.Value);
                    rejectToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(_LIMIT, this, default)) {
                            MλFailed(cursor.c.Value);
                        } else {
                            MλMatched(cursor.c.Value);
                            limitToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateRejectLimit(rejectToken, limitToken);
                        }
                    }
                }
            }
        }
        cursor.c.Reset(startPosition);
        return null;
    }

    /// <summary>
    /// An ordered choice that returns the first of OrgHeap, OrgIndex and OrgExternal to succeed,
    /// passing its node up without wrapping. Later alternatives are skipped once one matches, so
    /// the order decides the outcome when two could match the same tokens. Each failed attempt
    /// resets to the start before the next one.
    /// </summary>
    protected virtual OraPhysicalPropertyOrganizationBody PhysicalPropertyOrganizationBody(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var startPosition = 0;
        var fragment = default(Fragment<Token>);

        // ( OrgHeap )
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var heap = OrgHeap(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(heap)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return heap;
            }
        }
        cursor.c.Reset(startPosition);

        // ( OrgIndex )
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var index = OrgIndex(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(index)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return index;
            }
        }
        cursor.c.Reset(startPosition);

        // ( OrgExternal )
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var external = OrgExternal(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(external)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return external;
            }
        }
        cursor.c.Reset(startPosition);

        // No organization kind matched; DeferredSegmentPhysicalProperty then rewinds and tries its
        // external-partition alternative.
        return null;
    }

    /// <summary>
    /// An ordered choice among compression, segment attribute item, in-memory and ILM clauses that
    /// returns the first match typed as SqlClause. A single call parses at most one clause.
    /// </summary>
    protected virtual SqlClause PhysicalPropertiesAdditionalClauses(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var startPosition = 0;
        var fragment = default(Fragment<Token>);

        // ( TableCompression )
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var compression = TableCompression(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(compression)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return compression;
            }
        }
        cursor.c.Reset(startPosition);

        // ( SegmentAttributeItem )
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var segmentAttribute = SegmentAttributeItem(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(segmentAttribute)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return segmentAttribute;
            }
        }
        cursor.c.Reset(startPosition);

        // ( InmemoryTableClause )
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var inmemory = InmemoryTableClause(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(inmemory)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return inmemory;
            }
        }
        cursor.c.Reset(startPosition);

        // ( IlmClause )
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var ilm = IlmClause(in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(ilm)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return ilm;
            }
        }
        cursor.c.Reset(startPosition);

        return null;
    }

    /// <summary>
    /// The "heap" keyword is required; a HeapOrgTableClause after it is optional.
    /// </summary>
    protected virtual OraPhysicalPropertiesOrgHeap OrgHeap(in Fragment<Token> s)
    {
        // ( "heap" HeapOrgTableClause? )
        var cursor = default(CursorForFragment<Token>);
        var startPosition = 0;
        var fragment = default(Fragment<Token>);
        var heapToken = (Token?)null;
        var heapClause = (OraHeapOrgTableClause?)null;
        var heapMissing = false;
        if (s.MλAlloc(ref cursor)) {
            startPosition = cursor.c.RootIndex;
            // Set to true once the fragment is allocated and cleared as soon as the keyword
            // matches, so only the keyword decides whether the rule succeeds.
            heapMissing = true;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._HEAP, this, default)) {
                    MλFailed(cursor.c.Value);
                } else {
                    MλMatched(cursor.c.Value);
                    heapToken = cursor.c.Value;
                    heapMissing = false;

                    // As with the reject limit, a failing optional clause rewinds both save points
                    // to just after "heap", and the rule still succeeds with heapClause null.
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var clause = HeapOrgTableClause(in fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(clause)) {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        heapClause = clause;
                    }
                }
            }
        } else {
            cursor.c.Restore();
        }

        if (heapMissing) {
            cursor.c.Reset(startPosition);
            return null;
        }
        cursor.c.SyncParent();
        // Example: a lone "heap" followed by a token that starts no heap clause yields
        // CreatePhysicalPropertiesOrgHeap(heapToken, null).
        return CreatePhysicalPropertiesOrgHeap(heapToken, heapClause);
    }
}
