/*
 * Picks one top-level script element from a token fragment by trying an ordered list of sub-rules
 * and returning the first success, so earlier alternatives win over later ones that accept the
 * same tokens. Each attempt records the shared cursor's root index, runs its sub-rule on a child
 * fragment, then either commits and syncs the parent on success or rolls back on failure, and
 * finally resets to that index. Broader fallbacks come last: a general SQL statement, an
 * environment-variable call, a set statement, a lone semicolon as an empty statement, and error
 * recovery. If all of these fail, it returns null.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {

        #region DML_BEGIN_IMPORT ***********

        /// <summary>
        /// Takes the fragment by readonly reference and a token, point, that is forwarded to most
        /// sub-rules and to recovery; MLoadQuit, MLAxsmod and EnvVariableCall are called without
        /// it. A null result does not by itself mean failure, because a successful
        /// IfInternalCommand also ends the method with null.
        /// </summary>
        protected IScriptTopLevelElement MLoadStatement(in Fragment<Token> s, Token point)
        {
            // Cursor holder reused by every attempt and passed by reference to MλAlloc at the
            // start of each one; its c member is the cursor that all the Save, Commit, Rollback,
            // SyncParent and Reset calls act on.
            CursorForFragment<Token> a = default(CursorForFragment<Token>);
            // Root index captured at the start of each attempt and handed to Reset afterwards; it
            // is shared, so it keeps the value of the most recent attempt whose allocation
            // succeeded.
            int b = 0;
            {
                // The attempt body runs only when MλAlloc reports success; otherwise the block is
                // skipped and execution falls through to the Reset below and on to the next
                // alternative.
                if (s.MλAlloc(ref a))
                {
                    // Recording the root index before anything is consumed lets the Reset at the
                    // end of the block put the next alternative back on the same starting point.
                    // For example, if the index is 7 and IfInternalCommand reads several tokens
                    // before failing, Reset receives 7, so MLImport is attempted from there as
                    // well.
                    b = a.c.RootIndex;
                    // Save comes before the child fragment is created and is closed by exactly one
                    // of the two branches below: Rollback on failure or Commit on success.
                    a.c.Save();
                    // The sub-rule receives a child fragment created from this cursor, not s
                    // itself; the success branch is the only place in the attempt that calls Sync
                    // and SyncParent.
                    Fragment<Token> c = a.c.CreateFragment();

                    // This is the first alternative, and unlike every later typed attempt its
                    // result is not returned. On success the method ends with null after the
                    // cursor has been committed and synced.
                    var jResult_InternalCommand = this.IfInternalCommand(c, point);
                    // Failure is judged by MatcherOps.MλIsFail rather than by a null check, so
                    // each sub-rule's own failure value decides whether the next alternative is
                    // tried.
                    if (MatcherOps.MλIsFail(jResult_InternalCommand))
                    {
                        // Rollback closes this attempt's Save; no SyncParent happens on this path
                        // before the Reset below moves on.
                        a.c.Rollback();
                    }
                    else
                    {
                        // Every success branch keeps the same fixed order: Sync, then Commit, then
                        // SyncParent, then return. SyncParent is always the last cursor call
                        // before leaving the method.
                        a.c.Sync();
                        // Commit and the Rollback above are the only two ways each attempt's Save
                        // is closed.
                        a.c.Commit();
                        a.c.SyncParent();
                        // A recognised internal command yields no element here, so a caller cannot
                        // tell this case apart from total failure by the return value alone.
                        return null;
                    }

                }
                // This line is reached only after a failed attempt or a failed allocation, because
                // success paths return earlier. The Reset therefore only ever prepares the cursor
                // for the next alternative.
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    // The specific statement rules start here, and the order is first-match-wins.
                    // If MLImport and a later rule such as MLoadTable could both accept the same
                    // tokens, the MLImport result is returned and the later rule is never tried.
                    var jResult_MLImport = this.MLImport(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLImport))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        // The typed local holds the sub-rule's result across SyncParent. Returning
                        // it relies on TdsMLImport converting implicitly to
                        // IScriptTopLevelElement, as every result type returned by this method
                        // must.
                        TdsMLImport jResult_MLImport_local = jResult_MLImport;
                        a.c.SyncParent();
                        return jResult_MLImport_local;
                    }

                }
                // Resetting to b even when MλAlloc failed sets the cursor back to the last
                // recorded root index before the next allocation is tried.
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    // MLBeginMLoad is tried before MLBeginDeleteMLoad, so when both could accept
                    // the same opening tokens, the earlier rule wins if it succeeds.
                    var jResult_MLBeginMLoad = this.MLBeginMLoad(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLBeginMLoad))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLBeginMLoad jResult_MLBeginMLoad_local = jResult_MLBeginMLoad;
                        a.c.SyncParent();
                        return jResult_MLBeginMLoad_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLBeginDeleteMLoad = this.MLBeginDeleteMLoad(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLBeginDeleteMLoad))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLBeginDeleteMLoad jResult_MLBeginDeleteMLoad_local = jResult_MLBeginDeleteMLoad;
                        a.c.SyncParent();
                        return jResult_MLBeginDeleteMLoad_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLFiller = this.MLFiller(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLFiller))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLFiller jResult_MLFiller_local = jResult_MLFiller;
                        a.c.SyncParent();
                        return jResult_MLFiller_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadLogTable = this.MLoadLogTable(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadLogTable))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLLogTable jResult_MLoadLogTable_local = jResult_MLoadLogTable;
                        a.c.SyncParent();
                        return jResult_MLoadLogTable_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadLayout = this.MLoadLayout(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadLayout))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLLayout jResult_MLoadLayout_local = jResult_MLoadLayout;
                        a.c.SyncParent();
                        return jResult_MLoadLayout_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadEndMload = this.MLoadEndMload(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadEndMload))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLEndMload jResult_MLoadEndMload_local = jResult_MLoadEndMload;
                        a.c.SyncParent();
                        return jResult_MLoadEndMload_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    // MLoadQuit is called with the fragment only, without point.
                    var jResult_MLoadQuit = this.MLoadQuit(c);
                    if (MatcherOps.MλIsFail(jResult_MLoadQuit))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLQuit jResult_MLoadQuit_local = jResult_MLoadQuit;
                        a.c.SyncParent();
                        return jResult_MLoadQuit_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLDmlLabel = this.MLDmlLabel(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLDmlLabel))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        // The MLDmlLabel result is held at interface type
                        // ITdsScriptTopLevelStatement rather than as a concrete Tds type, and it
                        // is returned through that interface.
                        ITdsScriptTopLevelStatement jResult_MLDmlLabel_local = jResult_MLDmlLabel;
                        a.c.SyncParent();
                        return jResult_MLDmlLabel_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLField = this.MLField(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLField))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLField jResult_MLField_local = jResult_MLField;
                        a.c.SyncParent();
                        return jResult_MLField_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadLogOnStatement = this.MLoadLogOnStatement(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadLogOnStatement))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLLogOn jResult_MLoadLogOnStatement_local = jResult_MLoadLogOnStatement;
                        a.c.SyncParent();
                        return jResult_MLoadLogOnStatement_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadLogOffStatement = this.MLoadLogOffStatement(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadLogOffStatement))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLLogOff jResult_MLoadLogOffStatement_local = jResult_MLoadLogOffStatement;
                        a.c.SyncParent();
                        return jResult_MLoadLogOffStatement_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLLogData = this.MLLogData(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLLogData))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLLogData jResult_MLLogData_local = jResult_MLLogData;
                        a.c.SyncParent();
                        return jResult_MLLogData_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLLogMech = this.MLLogMech(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLLogMech))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLLogMech jResult_MLLogMech_local = jResult_MLLogMech;
                        a.c.SyncParent();
                        return jResult_MLLogMech_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLDateForm = this.MLDateForm(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLDateForm))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLDateForm jResult_MLDateForm_local = jResult_MLDateForm;
                        a.c.SyncParent();
                        return jResult_MLDateForm_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLReleaseMLoad = this.MLReleaseMLoad(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLReleaseMLoad))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLReleaseMLoad jResult_MLReleaseMLoad_local = jResult_MLReleaseMLoad;
                        a.c.SyncParent();
                        return jResult_MLReleaseMLoad_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLPauseAcquisition = this.MLPauseAcquisition(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLPauseAcquisition))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLPauseAcquisition jResult_MLPauseAcquisition_local = jResult_MLPauseAcquisition;
                        a.c.SyncParent();
                        return jResult_MLPauseAcquisition_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadLogOffStatement = this.MLoadLogOffStatement(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadLogOffStatement))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLLogOff jResult_MLoadLogOffStatement_local = jResult_MLoadLogOffStatement;
                        a.c.SyncParent();
                        return jResult_MLoadLogOffStatement_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLEOC = this.MLEOC(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLEOC))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLEoc jResult_MLEOC_local = jResult_MLEOC;
                        a.c.SyncParent();
                        return jResult_MLEOC_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadVersion = this.MLoadVersion(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadVersion))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLVersion jResult_MLoadVersion_local = jResult_MLoadVersion;
                        a.c.SyncParent();
                        return jResult_MLoadVersion_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadRouteMessages = this.MLoadRouteMessages(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadRouteMessages))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLRouteMessages jResult_MLoadRouteMessages_local = jResult_MLoadRouteMessages;
                        a.c.SyncParent();
                        return jResult_MLoadRouteMessages_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadTable = this.MLoadTable(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadTable))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLTable jResult_MLoadTable_local = jResult_MLoadTable;
                        a.c.SyncParent();
                        return jResult_MLoadTable_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLSystem = this.MLSystem(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLSystem))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLSystem jResult_MLSystem_local = jResult_MLSystem;
                        a.c.SyncParent();
                        return jResult_MLSystem_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadVersion = this.MLoadVersion(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadVersion))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLVersion jResult_MLoadVersion_local = jResult_MLoadVersion;
                        a.c.SyncParent();
                        return jResult_MLoadVersion_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadRouteMessages = this.MLoadRouteMessages(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadRouteMessages))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLRouteMessages jResult_MLoadRouteMessages_local = jResult_MLoadRouteMessages;
                        a.c.SyncParent();
                        return jResult_MLoadRouteMessages_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLoadTable = this.MLoadTable(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadTable))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLTable jResult_MLoadTable_local = jResult_MLoadTable;
                        a.c.SyncParent();
                        return jResult_MLoadTable_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    // MLoadIf comes after the log, version, routing and table rules, so it is only
                    // reached for input that none of those accepted.
                    var jResult_MLoadIf = this.MLoadIf(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLoadIf))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLIf jResult_MLoadIf_local = jResult_MLoadIf;
                        a.c.SyncParent();
                        return jResult_MLoadIf_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLRunWithIgnore = this.MLRunWithIgnore(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLRunWithIgnore))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsRunWithIgnore jResult_MLRunWithIgnore_local = jResult_MLRunWithIgnore;
                        a.c.SyncParent();
                        return jResult_MLRunWithIgnore_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLDisplay = this.MLDisplay(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLDisplay))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLDisplay jResult_MLDisplay_local = jResult_MLDisplay;
                        a.c.SyncParent();
                        return jResult_MLDisplay_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_MLAccept = this.MLAccept(c, point);
                    if (MatcherOps.MλIsFail(jResult_MLAccept))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLAccept jResult_MLAccept_local = jResult_MLAccept;
                        a.c.SyncParent();
                        return jResult_MLAccept_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    // MLAxsmod, like MLoadQuit, is called without point.
                    var jResult_MLAxsmod = this.MLAxsmod(c);
                    if (MatcherOps.MλIsFail(jResult_MLAxsmod))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        TdsMLAxsmod jResult_MLAxsmod_local = jResult_MLAxsmod;
                        a.c.SyncParent();
                        return jResult_MLAxsmod_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                // jResult_SqlStat is declared before the allocation check. SqlStat comes after all
                // the specific sub-rules, so a statement any of them accepts never reaches this
                // general SQL rule.
                IScriptTopLevelElement jResult_SqlStat;
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;

                    // Unlike the other attempts, SqlStat works on the cursor itself by reference,
                    // with no Save, child fragment, Commit or Rollback around it; a failure here
                    // is undone only by the Reset below.
                    jResult_SqlStat = this.SqlStat(ref a.c);
                    // The test is inverted compared with the other blocks because there is no
                    // rollback branch, so only success needs handling.
                    if (!MatcherOps.MλIsFail(jResult_SqlStat))
                    {
                        // SyncParent is called with no Sync or Commit before it, matching the
                        // absence of a Save in this attempt.
                        a.c.SyncParent();
                        return jResult_SqlStat;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    // EnvVariableCall and SetStatement are tried only after SqlStat fails, so
                    // input that SqlStat accepts is never read as either of them. EnvVariableCall,
                    // like MLoadQuit, receives no point.
                    var jResult_EnvVariableCall = this.EnvVariableCall(c);
                    if (MatcherOps.MλIsFail(jResult_EnvVariableCall))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        ITdsScriptTopLevelStatement jResult_EnvVariableCall_local = jResult_EnvVariableCall;
                        a.c.SyncParent();
                        return jResult_EnvVariableCall_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    a.c.Save();
                    Fragment<Token> c = a.c.CreateFragment();

                    var jResult_SetStatement = this.SetStatement(c, point);
                    if (MatcherOps.MλIsFail(jResult_SetStatement))
                    {
                        a.c.Rollback();
                    }
                    else
                    {
                        a.c.Sync();
                        a.c.Commit();
                        // As with MLDmlLabel, the set-statement result is kept at interface type
                        // ITdsScriptTopLevelStatement.
                        ITdsScriptTopLevelStatement jResult_SetStatement_local = jResult_SetStatement;
                        a.c.SyncParent();
                        return jResult_SetStatement_local;
                    }

                }
                a.c.Reset(b);
            }
            {
                // The last two attempts read tokens directly from the cursor instead of delegating
                // to a named sub-rule.
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    // The semicolon rule reads exactly one token. If MoveNext finds none, the
                    // attempt is skipped and the cursor is reset.
                    if (a.c.MoveNext())
                    {
                        global::Zenletia.Parsers.Coco.Token j = a.c.Value;
                        // The null check comes first, so a missing token counts as a non-match
                        // instead of reaching MλMatch. MλMatch compares against Tokens._SEMICOLON
                        // with a default RObjectType argument.
                        var jResult_SEMICOLON = j != null && j.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType));
                        if (!jResult_SEMICOLON)
                        {
                            // The unmatched token is reported through MλFailed before the Reset
                            // below, so the parser is told which token was seen where a semicolon
                            // was expected.
                            this.MλFailed(j);
                        }
                        else
                        {
                            // MλMatched records the accepted semicolon before the empty statement
                            // is built from it.
                            this.MλMatched(j);
                            global::Zenletia.Parsers.Coco.Token jResult_SEMICOLON_local = j;
                            a.c.SyncParent();
                            // A lone semicolon becomes an empty statement, with CreateEmptyStat
                            // given null first and the semicolon token second. For input
                            // consisting only of ';', every earlier alternative fails and resets
                            // the cursor, and this line returns the empty statement built from
                            // that token.
                            return CreateEmptyStat(null, jResult_SEMICOLON_local);
                        }

                    }
                }
                a.c.Reset(b);
            }
            {
                if (s.MλAlloc(ref a))
                {
                    b = a.c.RootIndex;
                    // Recovery is attempted only when at least one token remains, because MoveNext
                    // must succeed first; at the end of input this block is skipped and the method
                    // returns null.
                    if (a.c.MoveNext())
                    {
                        // TryRecover is handed the original fragment s rather than the cursor,
                        // together with point, StatRecovery and TdsEmptyStat.Factory, so a
                        // recovered result is produced as a TdsEmptyStat.
                        var jResult_TryRecover = base.TryRecover<global::Miberia.T12Data.Script.Ast.TdsEmptyStat>(point, in s, StatRecovery, global::Miberia.T12Data.Script.Ast.TdsEmptyStat.Factory);
                        if (!MatcherOps.MλIsFail(jResult_TryRecover))
                        {
                            // A recovered result is returned just like a match, after SyncParent.
                            a.c.SyncParent();
                            return jResult_TryRecover;
                        }

                    }
                }
                // This line is reached when recovery fails or no token was available for it.
                a.c.Reset(b);
            }

            // Null is returned once every alternative, including recovery, has failed. A
            // successful internal command, the first alternative, returns null too.
            return null;
        }

        #endregion

    }
}
