/*
 * Scans a script fragment for label statements wrapped in TdsStatementSColon, TdsMLDmlLabel in one
 * method and TdsTPumpDmlLabel in the other, and pairs each label with the run of top-level SQL
 * statements that GetQueryStats collects from the cursor's position after it. Both label scanners
 * allocate a cursor from the fragment with MλAlloc and call Save before each attempt. A match is
 * kept with Sync and Commit, while a miss is undone with Rollback before the cursor advances. When
 * nothing matches, the cursor is Reset to the root index recorded at allocation and null is
 * returned, so callers get either null or a list with at least one entry, never an empty list.
 */
using System.Collections.Generic;

using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.Snow.T12ToSnow
{
    public sealed class DmlLabelStatement
    {
        /// <summary>
        /// A single shared instance; the class declares no instance fields, so one instance can
        /// serve every caller.
        /// </summary>
        public static DmlLabelStatement Instance { get; } = new DmlLabelStatement();

        /// <summary>
        /// Returns null unless the fragment holds a TdsMLDmlLabel for which GetQueryStats finds at
        /// least one top-level SQL statement.
        /// </summary>
        public IList<DmlLabelInformation<ISqlTopLevelStatement>> ObtainsMLLabelsWithQueries(Fragment<ITdsScriptStatement> stats)
        {
            var cur = default(CursorForFragment<ITdsScriptStatement>);
            // Set only when allocation succeeds; otherwise it stays 0 and the early exit Resets
            // the cursor to 0.
            var root = 0;
            var labels = (IList<DmlLabelInformation<ISqlTopLevelStatement>>)null;
            // When allocation fails, the cursor is probed with Rollback and MoveNext instead of
            // the scan starting from a recorded root.
            if (stats.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
            }
            else
            {
                cur.c.Rollback();
                if (cur.c.MoveNext())
                {
                    cur.c.Save();
                    cur.c.SyncParent();
                    return labels;
                }
                cur.c.Rollback();
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(root);
                    return null;
                }
                cur.c.Save();
            }

            while (true)
            {
                cur.c.Save();
                // The inner loop keeps going while labels match; after a miss it rolls back to the
                // last Save, moves one element on and saves again, ending when MoveNext fails.
                while (true)
                {
                    if (cur.c.MoveNext() && cur.c.Value is TdsStatementSColon tdsElement && tdsElement.Statement is TdsMLDmlLabel dmlLabel)
                    {
                        cur.c.Save();
                        // GetQueryStats runs on a fragment created at the cursor's current
                        // position; a null result means no top-level SQL statement was collected
                        // there, and the label is dropped by rolling back.
                        var queryStats = GetQueryStats(cur.c.CreateFragment());
                        if (queryStats == null)
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            // Sync and Commit happen only after a non-null query list, so a failed
                            // lookup never keeps the position that GetQueryStats reached.
                            cur.c.Sync();
                            cur.c.Commit();
                            var dmlLabelInfo = new DmlLabelInformation<ISqlTopLevelStatement>(dmlLabel, queryStats);
                            if (dmlLabelInfo != null)
                            {
                                // The list is created lazily, right before its first Add, so a
                                // scan with no matches leaves labels null, and that null drives
                                // the null return below.
                                labels ??= [];
                                labels.Add(dmlLabelInfo);
                                cur.c.Save();
                                continue;
                            }
                        }
                    }
                    cur.c.Rollback();
                    if (!cur.c.MoveNext())
                        break;
                    cur.c.Save();
                }
                // Any labels found in this pass end the search; otherwise the outer loop rolls
                // back, advances one element and starts a new pass until MoveNext fails.
                if (labels != null)
                {
                    cur.c.Save();
                    cur.c.SyncParent();
                    return labels;
                }
                cur.c.Rollback();
                if (!cur.c.MoveNext())
                    break;
                cur.c.Save();
            }
            cur.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Follows the same cursor steps as ObtainsMLLabelsWithQueries but matches TdsTPumpDmlLabel
        /// statements, and likewise returns null rather than an empty list.
        /// </summary>
        public IList<DmlLabelInformation<ISqlTopLevelStatement>> ObtainsTPLabelsWithQueries(Fragment<ITdsScriptStatement> stats)
        {
            var cur = default(CursorForFragment<ITdsScriptStatement>);
            var root = 0;
            var labels = (IList<DmlLabelInformation<ISqlTopLevelStatement>>)null;
            if (stats.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
            }
            else
            {
                cur.c.Rollback();
                if (cur.c.MoveNext())
                {
                    cur.c.Save();
                    cur.c.SyncParent();
                    return labels;
                }
                cur.c.Rollback();
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(root);
                    return null;
                }
                cur.c.Save();
            }

            while (true)
            {
                cur.c.Save();
                while (true)
                {
                    // A match starts only at a TdsTPumpDmlLabel wrapped in TdsStatementSColon;
                    // every other element counts as a miss.
                    if (cur.c.MoveNext() && cur.c.Value is TdsStatementSColon tdsElement && tdsElement.Statement is TdsTPumpDmlLabel label)
                    {
                        cur.c.Save();
                        var queryStats = GetQueryStats(cur.c.CreateFragment());
                        if (queryStats == null)
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync();

                            cur.c.Commit();
                            var dmlLabelInfo = new DmlLabelInformation<ISqlTopLevelStatement>(label, queryStats);
                            if (dmlLabelInfo != null)
                            {
                                labels ??= [];
                                labels.Add(dmlLabelInfo);
                                cur.c.Save();
                                continue;
                            }
                        }
                    }
                    cur.c.Rollback();
                    if (!cur.c.MoveNext())
                        break;
                    cur.c.Save();
                }
                if (labels != null)
                {
                    cur.c.Save();
                    cur.c.SyncParent();
                    return labels;
                }
                cur.c.Rollback();
                if (!cur.c.MoveNext())
                    break;
                cur.c.Save();
            }

            cur.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Collects the leading run of TdsStatementSColon elements whose Statement is an
        /// ISqlTopLevelStatement and stops at the first element that is not. It returns null if the
        /// fragment cannot be allocated, is empty, or begins with a non-matching element.
        /// </summary>
        public IList<ISqlTopLevelStatement> GetQueryStats(Fragment<ITdsScriptStatement> stats)
        {
            var cur = default(CursorForFragment<ITdsScriptStatement>);
            var root = 0;
            var queryStats = (IList<ISqlTopLevelStatement>)null;
            if (stats.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                var length = 0;
                while (true)
                {
                    cur.c.Save();
                    if (!cur.c.MoveNext())
                    {
                        cur.c.Rollback();
                        break;
                    }
                    // Records the count before this element so that a failed element can trim the
                    // list back to it.
                    length = queryStats?.Count ?? 0;
                    if (cur.c.Value is TdsStatementSColon tdsElement && tdsElement.Statement is ISqlTopLevelStatement query)
                    {
                        queryStats ??= [];
                        queryStats.Add(query);
                        cur.c.Commit();
                    }
                    else
                    {
                        cur.c.Rollback();
                        // Example: for q1; q2; then a label, length is 2 when the label is read,
                        // so the list keeps q1 and q2 and the loop stops.
                        MatcherOps.SetLength(queryStats, length);
                        break;
                    }
                }
                // A partial run still counts as success; only a run of zero queries falls through
                // to Reset and null.
                if (queryStats != null)
                {
                    cur.c.SyncParent();
                    return queryStats;
                }
            }
            cur.c.Reset(root);
            return null;
        }
    }
}
