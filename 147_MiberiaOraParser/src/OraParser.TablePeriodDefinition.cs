/*
 * Parses a table period definition from tokens: a required period specification, then an optional
 * argument list, then zero or more system-time period column lists, which are combined by
 * CreateTablePeriodDefinition. Each sub-rule is tried on a fragment created from one shared
 * cursor. On failure that attempt is rolled back; on success the cursor is synced and committed
 * before the next rule runs.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        protected override SqlTablePeriodDefinition TablePeriodDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            SqlPeriodSpecification periodSpecification = null;
            SqlArgumentList argumentList = null;
            IList<SqlAddSystemTimePeriodColumnList> columnLists = null;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                // The root index is kept so that, if the period specification fails, the cursor
                // can be reset to it before null is returned; no partial definition is built in
                // that case.
                var index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var period = PeriodSpecification(ref fragment);
                if (FailOps.MλIsFail<SqlPeriodSpecification>(period))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(index);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                periodSpecification = period;

                // The argument list is optional.
                cursor.c.Save();
                // Two saves are taken: on failure Rollback and Restore pair with them, while on
                // success Sync and Commit follow instead.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var arguments = ArgumentList(ref fragment);
                if (FailOps.MλIsFail<SqlArgumentList>(arguments))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    argumentList = arguments;
                }
            }
            else
            {
                cursor.c.Restore();
            }

            // columnLists is still null at this point, so length starts at 0.
            var length = columnLists == null ? 0 : columnLists.Count;
            // Tries the column-list rule repeatedly and stops at the first failure, which is
            // rolled back, so matching no column lists at all is accepted.
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var columnList = AddSystemTimePeriodColumnList(ref fragment);
                if (FailOps.MλIsFail<SqlAddSystemTimePeriodColumnList>(columnList))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding<SqlAddSystemTimePeriodColumnList, SqlAddSystemTimePeriodColumnList>(ref columnLists, columnList);
                // length follows the list count after each added binding, for example 2 after two
                // matches, and SetLength below applies that final count.
                length = columnLists == null ? 0 : columnLists.Count;
            }
            MatcherOps.SetLength<SqlAddSystemTimePeriodColumnList>(columnLists, length);

            cursor.c.SyncParent();
            // The argument list and column lists may be null here when they did not match.
            return CreateTablePeriodDefinition(periodSpecification, argumentList, columnLists);
        }
    }
}
