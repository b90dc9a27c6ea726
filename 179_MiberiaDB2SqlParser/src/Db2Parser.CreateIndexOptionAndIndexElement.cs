/*
 * Parses the DB2-specific pieces of index and table-factor syntax by ordered choice with
 * backtracking. Each attempt gets its cursor from the input fragment through s.MλAlloc. It saves a
 * point, hands a fresh fragment from CreateFragment to one sub-parser, and rolls back if the
 * result is a fail value; otherwise it runs Sync, Commit and SyncParent before returning.
 * CreateIndexOption tries a fixed sequence of option parsers and returns the first success, or
 * null. IndexElement reads an optional qualified name followed by any number of element options.
 * TableFactorOption tries a table sample clause before deferring to the inherited SqlParser rule.
 */
namespace Miberia.DB2.Sql.Parser
{
    using Miberia.DB2.Sql.Ast;

    using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Parsers.Coco;

    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using System.Collections.Generic;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;
 
    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// Tries each index option parser in the order written and returns the first result that is
        /// not a fail value. An input that two alternatives could both accept therefore goes to the
        /// earlier one. Moving a block changes which node type is produced. Every alternative
        /// repeats the same allocate, save, try, then rollback or commit-and-sync steps, followed
        /// by a Reset.
        /// </summary>
        protected override ISqlCreateIndexOption CreateIndexOption(in Fragment<Token> s)
        {
            // The cursor is reused by every alternative below. Each one refills it through
            // s.MλAlloc rather than keeping state from the previous attempt.
            CursorForFragment<Token> cursor = default;
            // rootIndex is 0 until an allocation succeeds. After that it holds the root captured
            // by the latest successful allocation, and every Reset between alternatives goes back
            // to that value.
            var rootIndex = 0;
            Fragment<Token> fragment;

            // An alternative is attempted only when s.MλAlloc returns true. When it returns false,
            // the block is skipped and control falls through to the Reset after it.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // The save point taken here is what the Rollback below undoes if Partitioned
                // fails. Without it, tokens read by a failed attempt would stay consumed for the
                // next alternative.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var partitioned = Partitioned(in fragment);
                // A failed alternative is recognised by FailOps.MλIsFail, not by null, because
                // sub-parsers return a fail value on no match.
                if (FailOps.MλIsFail(partitioned))
                    cursor.c.Rollback();
                else
                {
                    // The success path always runs Sync, Commit and SyncParent in that order
                    // before returning. The same three steps close every successful alternative in
                    // this method.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return partitioned;
                }
            }
            // Reset runs whether the allocation failed or the alternative failed. The next
            // alternative then starts from the recorded root and not from wherever the failed
            // attempt stopped.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var inTablespace = InTablespace(in fragment);
                if (FailOps.MλIsFail(inTablespace))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return inTablespace;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // SpecificationOnly is tried only after Partitioned and InTablespace have both
                // failed. The position of each block in this sequence is its priority.
                var specificationOnly = SpecificationOnly(in fragment);
                if (FailOps.MλIsFail(specificationOnly))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return specificationOnly;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var includeColumns = IncludeColumns(in fragment);
                if (FailOps.MλIsFail(includeColumns))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return includeColumns;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var cluster = Cluster(in fragment);
                if (FailOps.MλIsFail(cluster))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return cluster;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var extendUsing = ExtendUsing(in fragment);
                if (FailOps.MλIsFail(extendUsing))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return extendUsing;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The percent-free option has its own index-specific parser, IndexOptionPctfree,
                // and is tried before Minpctused.
                var pctfree = IndexOptionPctfree(in fragment);
                if (FailOps.MλIsFail(pctfree))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return pctfree;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var minpctused = Minpctused(in fragment);
                if (FailOps.MλIsFail(minpctused))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return minpctused;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var reverseScans = ReverseScans(in fragment);
                if (FailOps.MλIsFail(reverseScans))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return reverseScans;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var pageSplit = PageSplit(in fragment);
                if (FailOps.MλIsFail(pageSplit))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return pageSplit;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var collectStatistics = CollectStatistics(in fragment);
                if (FailOps.MλIsFail(collectStatistics))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return collectStatistics;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var compressClause = CompressClause(in fragment);
                if (FailOps.MλIsFail(compressClause))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return compressClause;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var nullKeys = NullKeys(in fragment);
                if (FailOps.MλIsFail(nullKeys))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return nullKeys;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var usingSpecification = UsingSpecification(in fragment);
                if (FailOps.MλIsFail(usingSpecification))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return usingSpecification;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var freePage = FreePage(in fragment);
                if (FailOps.MλIsFail(freePage))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return freePage;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var gbpcache = Gbpcache(in fragment);
                if (FailOps.MλIsFail(gbpcache))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return gbpcache;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var bufferPool = BufferPool(in fragment);
                if (FailOps.MλIsFail(bufferPool))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return bufferPool;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // CloseYesNo, CopyYesNo and DeferYesNo are spread through the sequence and are not
                // tried next to each other. Each is tried only when every earlier alternative
                // failed.
                var closeOption = CloseYesNo(in fragment);
                if (FailOps.MλIsFail(closeOption))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return closeOption;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var copyOption = CopyYesNo(in fragment);
                if (FailOps.MλIsFail(copyOption))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return copyOption;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var piecesize = PiecesizeInteger(in fragment);
                if (FailOps.MλIsFail(piecesize))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return piecesize;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // NoneIndexOption is tried after PiecesizeInteger and before DeferYesNo. Like
                // every other alternative, it wins only if nothing earlier matched.
                var noneOption = NoneIndexOption(in fragment);
                if (FailOps.MλIsFail(noneOption))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return noneOption;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var deferOption = DeferYesNo(in fragment);
                if (FailOps.MλIsFail(deferOption))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return deferOption;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var padded = Padded(in fragment);
                if (FailOps.MλIsFail(padded))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return padded;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // PartitionByIndexOption is the last alternative. It is reached only after
                // Partitioned and every other option parser have failed at this position.
                var partitionBy = PartitionByIndexOption(in fragment);
                if (FailOps.MλIsFail(partitionBy))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return partitionBy;
                }
            }
            cursor.c.Reset(rootIndex);

            // Reached when no alternative matched or no allocation succeeded. The method returns
            // null here rather than a fail value.
            return null;
        }
        /// <summary>
        /// Builds one index element from an optional qualified name followed by zero or more
        /// element options. It never fails on its own: with no name and no options it still calls
        /// CreateIndexElement with a null name and a null options list.
        /// </summary>
        protected override SqlIndexElement IndexElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Fragment<Token> fragment;
            SqlExpr name = null;
            IList<ISqlIndexElementOption> options = null;
            // count tracks how many options have been collected. It is passed to SetLength once
            // the option loop ends.
            var count = 0;
            var nameMatched = false;
            if (s.MλAlloc(ref cursor))
            {
                cursor.c.Save();
                // Save is called twice here, while the name attempt ends in a single Rollback or
                // Commit. The extra save point is the one Restore returns to when no name matched.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // IndexElementNameInvalid is passed to QualifiedNameExpr together with the
                // fragment by ref. The name attempt is judged only by whether the result is a fail
                // value.
                var candidate = QualifiedNameExpr(ref fragment, IndexElementNameInvalid);
                if (FailOps.MλIsFail(candidate))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = candidate;
                    nameMatched = true;
                }
            }
            // nameMatched also stays false when s.MλAlloc returned false, so Restore runs in that
            // case as well.
            if (!nameMatched)
                cursor.c.Restore();

            // options is still null at this point, so count starts at 0.
            count = options == null ? 0 : options.Count;
            // Each pass tries one more element option from the current position. The loop stops at
            // the first failure, and only that attempt is rolled back. Options matched earlier
            // stay committed. For example, if two options match and a third attempt fails, options
            // ends with 2 entries and count is 2.
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var option = IndexElementOption(ref fragment);
                if (FailOps.MλIsFail(option))
                {
                    cursor.c.Rollback();
                    break;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // options is passed by ref, so it can become non-null here although it started
                    // as null. count is re-read from it right after each addition for that reason.
                    MatcherOps.AddBinding<ISqlIndexElementOption, ISqlIndexElementOption>(ref options, option);
                    count = options == null ? 0 : options.Count;
                }
            }
            // SetLength is called even when no option matched. In that case options is still null
            // and count is 0.
            MatcherOps.SetLength(options, count);
            // SyncParent runs once, after both the name and the option loop. It covers every token
            // this method committed.
            cursor.c.SyncParent();
            // name is null when no qualified name matched, and options is null when no element
            // option matched. CreateIndexElement receives both as they are.
            return CreateIndexElement(name, options);
        }
        /// <summary>
        /// Gives the DB2 table sample clause priority over the inherited table factor options. Only
        /// when it fails does the method defer to base.TableFactorOption. The options list is not
        /// used by the sample attempt and is passed through to the base call unchanged.
        /// </summary>
        protected override ISqlTableFactorOption TableFactorOption(in Fragment<Token> s, IList<ISqlTableFactorOption> options)
        {
            CursorForFragment<Token> cursor = default;
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // TableSampleClause takes its fragment by ref, unlike the in-fragment sub-parsers
                // used by CreateIndexOption.
                SqlTableSampleClause sampleClause = TableSampleClause(ref fragment);
                if (FailOps.MλIsFail(sampleClause))
                    cursor.c.Rollback();
                else
                {
                    // A matched sample clause is returned straight away, so the base rule is never
                    // consulted for input that this clause accepts.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sampleClause;
                }
            }
            // Reset returns the cursor to the recorded root before delegating. The base parser
            // then starts from the same position this method was given, whether the allocation or
            // the sample clause failed.
            cursor.c.Reset(rootIndex);
            return base.TableFactorOption(in s, options);
        }
    }
}
