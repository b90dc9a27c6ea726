/*
 * Builds Oracle grant-privilege syntax nodes, with one pair of methods for each privilege phrase,
 * such as LOCK ANY TABLE or SELECT ANY DICTIONARY. Each public method turns the fixed words of its
 * phrase into keyword tokens and passes them in phrase order to an internal Create method. ANSI
 * words come from SqlEmit.Instance and Oracle-only words come from Instance. The Create method
 * only calls the node's constructor. A few public methods take a nullable bool that decides
 * whether an optional word appears, and they read a class-level default field when the caller
 * passes null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage keeps these members out of coverage reports. The tokens arrive
        /// in phrase order: INSERT and ANY as ANSI keywords, then MEASURE and FOLDER as Oracle
        /// keywords. They reach the constructor unchanged and are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInsertMeasureFolderGrant CreateInsertMeasureFolderGrant(SqlKeyword insert, SqlKeyword any, OraKeyword measure, OraKeyword folder)
        {
            return new OraInsertMeasureFolderGrant(insert, any, measure, folder);
        }

        /// <summary>
        /// The one comments value is passed to each of the three Keyword calls, not only the first.
        /// A caller who passes nothing gets null forwarded to every call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraKeepDatetimeGrant KeepDatetimeGrant(
        Comments comments = null
        )
        {
            return CreateKeepDatetimeGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Keep, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Date, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments));
        }

        /// <summary>
        /// All three parameters are SqlKeyword, so the compiler cannot catch a call that swaps
        /// them. A swapped call still builds, but the node would hold KEEP, DATE and TIME out of
        /// their phrase order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraKeepDatetimeGrant CreateKeepDatetimeGrant(SqlKeyword keep, SqlKeyword date, SqlKeyword time)
        {
            return new OraKeepDatetimeGrant(keep, date, time);
        }

        /// <summary>
        /// SEQUENCE comes from the ANSI keyword set through the member Sequence_. Every other grant
        /// in this class that needs SEQUENCE uses that same member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraKeepSequenceGrant KeepSequenceGrant(
        Comments comments = null
        )
        {
            return CreateKeepSequenceGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Keep, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sequence_, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraKeepSequenceGrant CreateKeepSequenceGrant(SqlKeyword keep, SqlKeyword sequence_)
        {
            return new OraKeepSequenceGrant(keep, sequence_);
        }

        /// <summary>
        /// This method mixes the two emitters. KEEP comes from SqlEmit.Instance and SYSGUID from
        /// Instance, which matches the SqlKeyword and OraKeyword parameter types of
        /// CreateKeepSysguidGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraKeepSysguidGrant KeepSysguidGrant(
        Comments comments = null
        )
        {
            return CreateKeepSysguidGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Keep, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Sysguid, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraKeepSysguidGrant CreateKeepSysguidGrant(SqlKeyword keep, OraKeyword sysguid)
        {
            return new OraKeepSysguidGrant(keep, sysguid);
        }

        /// <summary>
        /// LOCK is built as an Oracle keyword here, while ANY and TABLE are ANSI. In READ ANY TABLE
        /// and UPDATE ANY TABLE below, the leading verb is ANSI instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLockAnyTableGrant LockAnyTableGrant(
        Comments comments = null
        )
        {
            return CreateLockAnyTableGrant(
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Lock, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraLockAnyTableGrant CreateLockAnyTableGrant(OraKeyword @lock, SqlKeyword any, SqlKeyword table)
        {
            return new OraLockAnyTableGrant(@lock, any, table);
        }

        /// <summary>
        /// Both words of MANAGE SCHEDULER are Oracle keywords, so no ANSI token is involved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraManageSchedulerGrant ManageSchedulerGrant(
        Comments comments = null
        )
        {
            return CreateManageSchedulerGrant(
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Manage, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Scheduler, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraManageSchedulerGrant CreateManageSchedulerGrant(OraKeyword manage, OraKeyword scheduler)
        {
            return new OraManageSchedulerGrant(manage, scheduler);
        }

        /// <summary>
        /// MANAGE is reused from the Oracle set, but TABLESPACE comes from the ANSI set. Each token
        /// must keep the emitter that matches its parameter type in CreateManageTablespaceGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraManageTablespaceGrant ManageTablespaceGrant(
        Comments comments = null
        )
        {
            return CreateManageTablespaceGrant(
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Manage, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraManageTablespaceGrant CreateManageTablespaceGrant(OraKeyword manage, SqlKeyword tablespace)
        {
            return new OraManageTablespaceGrant(manage, tablespace);
        }

        /// <summary>
        /// Only ANY is optional in MERGE ANY VIEW. Passing null reads the
        /// mergeViewGrantAnyDefaultValue field, so changing that field changes what every
        /// argument-less call produces.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraMergeViewGrant MergeViewGrant(
        bool? any = null, Comments comments = null
        )
        {
            // The conditional operator evaluates only the chosen branch, so no ANY keyword is
            // created when the flag is false. A true flag converts the ANY keyword into an Option,
            // and false yields Option<SqlKeyword>.Empty. For example, any: true gives MERGE, ANY,
            // VIEW, while any: false gives MERGE, an empty slot, VIEW.
            return CreateMergeViewGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Merge, comments),
              ((any == null) ? mergeViewGrantAnyDefaultValue : any.Value) ?
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty,
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments));
        }

        /// <summary>
        /// The middle slot is an Option, so an absent ANY is passed as
        /// Option&lt;SqlKeyword&gt;.Empty and not as a null keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMergeViewGrant CreateMergeViewGrant(SqlKeyword merge, Option<SqlKeyword> any, SqlKeyword view)
        {
            return new OraMergeViewGrant(merge, any, view);
        }

        /// <summary>
        /// All three words of ON COMMIT REFRESH are ANSI keywords, built in the order they are
        /// read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnCommitRefreshGrant OnCommitRefreshGrant(
        Comments comments = null
        )
        {
            return CreateOnCommitRefreshGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Commit, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Refresh, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraOnCommitRefreshGrant CreateOnCommitRefreshGrant(SqlKeyword on, SqlKeyword commit, SqlKeyword refresh)
        {
            return new OraOnCommitRefreshGrant(on, commit, refresh);
        }

        /// <summary>
        /// Unlike its neighbours, this method takes an already built OraPrivilegeKeyword and has no
        /// comments parameter. It creates no tokens and forwards the value as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPrivilegeAction PrivilegeAction(
        OraPrivilegeKeyword privilegeAction
        )
        {
            return CreatePrivilegeAction(
              privilegeAction);
        }

        [ExcludeFromCodeCoverage]
        internal OraPrivilegeAction CreatePrivilegeAction(OraPrivilegeKeyword privilegeAction)
        {
            return new OraPrivilegeAction(privilegeAction);
        }

        /// <summary>
        /// DBA_RECYCLEBIN is a single Oracle keyword token, not two words, so the node holds
        /// exactly two tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPurgeDbaRecyclebinGrant PurgeDbaRecyclebinGrant(
        Comments comments = null
        )
        {
            return CreatePurgeDbaRecyclebinGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Purge, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Dba_Recyclebin, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraPurgeDbaRecyclebinGrant CreatePurgeDbaRecyclebinGrant(SqlKeyword purge, OraKeyword dba_Recyclebin)
        {
            return new OraPurgeDbaRecyclebinGrant(purge, dba_Recyclebin);
        }

        /// <summary>
        /// In this phrase the optional word comes first. GLOBAL comes before QUERY and REWRITE, and
        /// it is the first argument built. A null flag reads queryRewriteGrantGlobalDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraQueryRewriteGrant QueryRewriteGrant(
        bool? global = null, Comments comments = null
        )
        {
            // global: true gives GLOBAL, QUERY, REWRITE, and global: false gives an empty slot
            // followed by QUERY and REWRITE. REWRITE is an Oracle keyword, and the other two are
            // ANSI.
            return CreateQueryRewriteGrant(
              ((global == null) ? queryRewriteGrantGlobalDefaultValue : global.Value) ?
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Global, comments) : Option<SqlKeyword>.Empty,
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Rewrite, comments));
        }

        /// <summary>
        /// The Option comes first in the signature to match its place in the phrase. Callers must
        /// pass Option&lt;SqlKeyword&gt;.Empty for a grant without GLOBAL.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQueryRewriteGrant CreateQueryRewriteGrant(Option<SqlKeyword> global, SqlKeyword query, OraKeyword rewrite)
        {
            return new OraQueryRewriteGrant(global, query, rewrite);
        }

        /// <summary>
        /// READ, ANY and TABLE are all ANSI keywords. Only LOCK ANY TABLE and REDEFINE ANY TABLE
        /// use an Oracle verb in front of ANY TABLE.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReadAnyTableGrant ReadAnyTableGrant(
        Comments comments = null
        )
        {
            return CreateReadAnyTableGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Read, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraReadAnyTableGrant CreateReadAnyTableGrant(SqlKeyword read, SqlKeyword any, SqlKeyword table)
        {
            return new OraReadAnyTableGrant(read, any, table);
        }

        /// <summary>
        /// REDEFINE is an Oracle keyword, while ANY and TABLE are shared ANSI keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRedefineAnyTableGrant RedefineAnyTableGrant(
        Comments comments = null
        )
        {
            return CreateRedefineAnyTableGrant(
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Redefine, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraRedefineAnyTableGrant CreateRedefineAnyTableGrant(OraKeyword redefine, SqlKeyword any, SqlKeyword table)
        {
            return new OraRedefineAnyTableGrant(redefine, any, table);
        }

        /// <summary>
        /// RESTRICTED comes from the Oracle set and SESSION from the ANSI set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRestrictedSessionGrant RestrictedSessionGrant(
        Comments comments = null
        )
        {
            return CreateRestrictedSessionGrant(
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Restricted, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Session, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraRestrictedSessionGrant CreateRestrictedSessionGrant(OraKeyword restricted, SqlKeyword session)
        {
            return new OraRestrictedSessionGrant(restricted, session);
        }

        /// <summary>
        /// DICTIONARY is the only Oracle keyword in this phrase. SELECT and ANY are ANSI, as in the
        /// other SELECT ANY grants.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectAnyDictionaryGrant SelectAnyDictionaryGrant(
        Comments comments = null
        )
        {
            return CreateSelectAnyDictionaryGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Dictionary, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSelectAnyDictionaryGrant CreateSelectAnyDictionaryGrant(SqlKeyword select, SqlKeyword any, OraKeyword dictionary)
        {
            return new OraSelectAnyDictionaryGrant(select, any, dictionary);
        }

        /// <summary>
        /// Every token of SELECT ANY TABLE is ANSI, and none is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectAnyTableGrant SelectAnyTableGrant(
        Comments comments = null
        )
        {
            return CreateSelectAnyTableGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSelectAnyTableGrant CreateSelectAnyTableGrant(SqlKeyword select, SqlKeyword any, SqlKeyword table)
        {
            return new OraSelectAnyTableGrant(select, any, table);
        }

        /// <summary>
        /// TRANSACTION is taken from the ANSI set, so every token of this grant is a SqlKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectAnyTransactionGrant SelectAnyTransactionGrant(
        Comments comments = null
        )
        {
            return CreateSelectAnyTransactionGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Transaction, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSelectAnyTransactionGrant CreateSelectAnyTransactionGrant(SqlKeyword select, SqlKeyword any, SqlKeyword transaction)
        {
            return new OraSelectAnyTransactionGrant(select, any, transaction);
        }

        /// <summary>
        /// ANY is always present here, and only the trailing DIMENSION is optional. A null flag
        /// reads selectCubeGrantDimensionDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectCubeGrant SelectCubeGrant(
        bool? dimension = null, Comments comments = null
        )
        {
            // dimension: true gives SELECT, ANY, CUBE, DIMENSION, and dimension: false leaves the
            // last slot empty. DIMENSION is an Oracle keyword, so the empty value is
            // Option<OraKeyword>.Empty and not the SqlKeyword version.
            return CreateSelectCubeGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cube, comments),
              ((dimension == null) ? selectCubeGrantDimensionDefaultValue : dimension.Value) ?
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Dimension, comments) : Option<OraKeyword>.Empty);
        }

        /// <summary>
        /// The fourth argument carries the optional DIMENSION as an Option of an Oracle keyword.
        /// The first three are always-present ANSI tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSelectCubeGrant CreateSelectCubeGrant(SqlKeyword select, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
        {
            return new OraSelectCubeGrant(select, any, cube, dimension);
        }

        /// <summary>
        /// This node holds four tokens: SELECT and ANY from the ANSI set, then MINING and MODEL as
        /// two separate Oracle keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectMiningModelGrant SelectMiningModelGrant(
        Comments comments = null
        )
        {
            return CreateSelectMiningModelGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Mining, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Model, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSelectMiningModelGrant CreateSelectMiningModelGrant(SqlKeyword select, SqlKeyword any, OraKeyword mining, OraKeyword model)
        {
            return new OraSelectMiningModelGrant(select, any, mining, model);
        }

        /// <summary>
        /// SEQUENCE again comes through the ANSI member Sequence_, so this grant holds three ANSI
        /// tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectSequenceGrant SelectSequenceGrant(
        Comments comments = null
        )
        {
            return CreateSelectSequenceGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sequence_, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSelectSequenceGrant CreateSelectSequenceGrant(SqlKeyword select, SqlKeyword any, SqlKeyword sequence_)
        {
            return new OraSelectSequenceGrant(select, any, sequence_);
        }

        /// <summary>
        /// SET is ANSI and CONTAINER is Oracle, which matches the parameter types of
        /// CreateSetContainerGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSetContainerGrant SetContainerGrant(
        Comments comments = null
        )
        {
            return CreateSetContainerGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Container, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSetContainerGrant CreateSetContainerGrant(SqlKeyword set, OraKeyword container)
        {
            return new OraSetContainerGrant(set, container);
        }

        /// <summary>
        /// This method follows the same pattern as MergeViewGrant, with ANY optional in the middle
        /// slot. A null flag reads translateSqlGrantAnyDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTranslateSqlGrant TranslateSqlGrant(
        bool? any = null, Comments comments = null
        )
        {
            // any: true gives TRANSLATE, ANY, SQL, and any: false gives TRANSLATE, an empty slot,
            // SQL. The ANY keyword is created only on the true branch.
            return CreateTranslateSqlGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Translate, comments),
              ((any == null) ? translateSqlGrantAnyDefaultValue : any.Value) ?
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty,
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sql, comments));
        }

        /// <summary>
        /// TRANSLATE and SQL are always present. Only the middle Option may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTranslateSqlGrant CreateTranslateSqlGrant(SqlKeyword translate, Option<SqlKeyword> any, SqlKeyword sql)
        {
            return new OraTranslateSqlGrant(translate, any, sql);
        }

        /// <summary>
        /// UNDER, ANY and TYPE are all ANSI keywords, with no optional part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUnderAnyTypeGrant UnderAnyTypeGrant(
        Comments comments = null
        )
        {
            return CreateUnderAnyTypeGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Under, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraUnderAnyTypeGrant CreateUnderAnyTypeGrant(SqlKeyword under, SqlKeyword any, SqlKeyword type)
        {
            return new OraUnderAnyTypeGrant(under, any, type);
        }

        /// <summary>
        /// This differs from UnderAnyTypeGrant only in its last token, VIEW. It builds a separate
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUnderAnyViewGrant UnderAnyViewGrant(
        Comments comments = null
        )
        {
            return CreateUnderAnyViewGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Under, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraUnderAnyViewGrant CreateUnderAnyViewGrant(SqlKeyword under, SqlKeyword any, SqlKeyword view)
        {
            return new OraUnderAnyViewGrant(under, any, view);
        }

        /// <summary>
        /// UNLIMITED is an Oracle keyword and TABLESPACE an ANSI one. This is the same TABLESPACE
        /// token kind that ManageTablespaceGrant uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUnlimitedTablespaceGrant UnlimitedTablespaceGrant(
        Comments comments = null
        )
        {
            return CreateUnlimitedTablespaceGrant(
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Unlimited, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraUnlimitedTablespaceGrant CreateUnlimitedTablespaceGrant(OraKeyword unlimited, SqlKeyword tablespace)
        {
            return new OraUnlimitedTablespaceGrant(unlimited, tablespace);
        }

        /// <summary>
        /// All three tokens are ANSI. The comments value is passed to each Keyword call, as in
        /// every other grant here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUpdateAnyTableGrant UpdateAnyTableGrant(
        Comments comments = null
        )
        {
            return CreateUpdateAnyTableGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraUpdateAnyTableGrant CreateUpdateAnyTableGrant(SqlKeyword update, SqlKeyword any, SqlKeyword table)
        {
            return new OraUpdateAnyTableGrant(update, any, table);
        }

        /// <summary>
        /// This grant has the longest phrase here, with five tokens and no optional part. Only the
        /// final PROCESS is an Oracle keyword, and UPDATE, ANY, CUBE and BUILD are ANSI.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUpdateCubeBuildProcessGrant UpdateCubeBuildProcessGrant(
        Comments comments = null
        )
        {
            return CreateUpdateCubeBuildProcessGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cube, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Build, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Process, comments));
        }

        /// <summary>
        /// The five tokens arrive in phrase order. Four share the SqlKeyword type, so the compiler
        /// does not catch a reordering among them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUpdateCubeBuildProcessGrant CreateUpdateCubeBuildProcessGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
        {
            return new OraUpdateCubeBuildProcessGrant(update, any, cube, build, process);
        }

        /// <summary>
        /// This method mirrors SelectCubeGrant, with ANY fixed and DIMENSION optional at the end. A
        /// null flag reads updateCubeGrantDimensionDefaultValue, which is separate from the SELECT
        /// default, so the two grants can differ when no flag is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUpdateCubeGrant UpdateCubeGrant(
        bool? dimension = null, Comments comments = null
        )
        {
            // dimension: true gives UPDATE, ANY, CUBE, DIMENSION, and dimension: false ends with
            // Option<OraKeyword>.Empty.
            return CreateUpdateCubeGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cube, comments),
              ((dimension == null) ? updateCubeGrantDimensionDefaultValue : dimension.Value) ?
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Dimension, comments) : Option<OraKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraUpdateCubeGrant CreateUpdateCubeGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
        {
            return new OraUpdateCubeGrant(update, any, cube, dimension);
        }

        /// <summary>
        /// JOB is an Oracle keyword placed between ANSI tokens, giving USE, ANY and JOB, then
        /// RESOURCE from the ANSI set again. The argument order follows the words of the phrase.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUseAnyJobResourceGrant UseAnyJobResourceGrant(
        Comments comments = null
        )
        {
            return CreateUseAnyJobResourceGrant(
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Use, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments),
              Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Job, comments),
              SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Resource, comments));
        }

        /// <summary>
        /// The parameter types alternate between SqlKeyword and OraKeyword to match the builder
        /// above, and the constructor receives the tokens unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUseAnyJobResourceGrant CreateUseAnyJobResourceGrant(SqlKeyword use, SqlKeyword any, OraKeyword job, SqlKeyword resource)
        {
            return new OraUseAnyJobResourceGrant(use, any, job, resource);
        }
    }

}
#pragma warning restore

#pragma warning restore
