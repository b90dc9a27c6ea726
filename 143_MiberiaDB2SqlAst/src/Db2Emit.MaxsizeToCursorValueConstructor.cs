/*
 * Builds DB2 SQL syntax-tree nodes for sizing and storage clauses, UPDATE statements and their
 * options, condition declarations and cursor values. Most node kinds have a pair of methods. A
 * public method creates the fixed keyword and punctuator tokens, turns nullable arguments into
 * Option values or empty sequences, and fills in default child nodes. It then hands everything to
 * an internal Create method, which only calls the node constructor with every part already
 * resolved. Fixed tokens come from the shared SqlEmit.Instance and Db2Emit.Instance emitters, and
 * the one Comments value a caller passes is attached to every token made during that call.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast
{
    public partial class Db2Emit : Emit
    {
        /// <summary>
        /// Every method here is marked ExcludeFromCodeCoverage, so none of them count in coverage
        /// results. CreateMaxsize takes the keyword token already built, the size as either an
        /// expression or a keyword, and an optional size kind, and passes them to the constructor
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2Maxsize CreateMaxsize(Db2Keyword mAXSIZE, Choice<SqlExpr, SqlKeyword> size, Option<Db2SizeKindKeyword> sizeKind)
        {
            return new Db2Maxsize(mAXSIZE, size, sizeKind);
        }

        /// <summary>
        /// Produces keyword 390, then the partition-number keyword, then punctuators 6 and 7, which
        /// the Create method receives as lpar and rpar around the partition list. Because of the
        /// fixed order of arguments, the caller's comments end up on all three generated tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2OnDBPartitionsClause OnDBPartitionsClause(Db2PartitionNumKeyword keyword, Sequence<Db2FromNToM, SqlComma>? partitions = default(Sequence<Db2FromNToM, SqlComma>?), Comments comments = default(Comments))
        {
            // A null partitions argument becomes Sequence.Empty, so the node always holds a
            // sequence and the lpar/rpar pair is emitted even when no ranges are given. The
            // (object) cast makes the null test a plain reference check, so any == operator the
            // Sequence type defines is not used.
            return CreateOnDBPartitionsClause(SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)390, comments), keyword, SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)6, comments), (object)partitions == null ? Sequence<Db2FromNToM, SqlComma>.Empty : partitions, SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)7, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2OnDBPartitionsClause CreateOnDBPartitionsClause(SqlKeyword on, Db2PartitionNumKeyword keyword, SqlPunctuator lpar, Sequence<Db2FromNToM, SqlComma> partitions, SqlPunctuator rpar)
        {
            return new Db2OnDBPartitionsClause(on, keyword, lpar, partitions, rpar);
        }

        /// <summary>
        /// Always creates the OVERHEAD keyword itself. The value comes in as a Choice, so the
        /// caller decides whether a keyword or an expression follows it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2Overhead Overhead(Choice<Db2Keyword, SqlExpr> millsecondsOrInherit, Comments comments = default(Comments))
        {
            return CreateOverhead(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OVERHEAD, comments), millsecondsOrInherit);
        }

        [ExcludeFromCodeCoverage]
        internal Db2Overhead CreateOverhead(Db2Keyword oVERHEAD, Choice<Db2Keyword, SqlExpr> millsecondsOrInherit)
        {
            return new Db2Overhead(oVERHEAD, millsecondsOrInherit);
        }

        /// <summary>
        /// A null sizeKind becomes an empty Option. For example, PageSizeClause(expr) yields the
        /// PAGESIZE keyword and the size expression with no unit keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2PageSizeClause PageSizeClause(SqlExpr size, Db2SizeKindKeyword? sizeKind = default(Db2SizeKindKeyword?), Comments comments = default(Comments))
        {
            return CreatePageSizeClause(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PAGESIZE, comments), size, Option.New<Db2SizeKindKeyword>(sizeKind));
        }

        [ExcludeFromCodeCoverage]
        internal Db2PageSizeClause CreatePageSizeClause(Db2Keyword pAGESIZE, SqlExpr size, Option<Db2SizeKindKeyword> sizeKind)
        {
            return new Db2PageSizeClause(pAGESIZE, size, sizeKind);
        }

        /// <summary>
        /// The Choice here puts the expression first and the keyword second, the reverse of
        /// Overhead and Transferrate, so callers must build the Choice in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2PrefetchSize PrefetchSize(Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic, Db2SizeKindKeyword? sizeKind = default(Db2SizeKindKeyword?), Comments comments = default(Comments))
        {
            return CreatePrefetchSize(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PREFETCHSIZE, comments), numberOfPagesOrAutomatic, Option.New<Db2SizeKindKeyword>(sizeKind));
        }

        [ExcludeFromCodeCoverage]
        internal Db2PrefetchSize CreatePrefetchSize(Db2Keyword pREFETCHSIZE, Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic, Option<Db2SizeKindKeyword> sizeKind)
        {
            return new Db2PrefetchSize(pREFETCHSIZE, numberOfPagesOrAutomatic, sizeKind);
        }

        /// <summary>
        /// Each of the four arguments is wrapped in its own Option, so any subset of them can be
        /// supplied, including none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2SizeAttributes SizeAttributes(Db2Autoresize? autoresize = default(Db2Autoresize?), Db2InitialSize? initialSize = default(Db2InitialSize?), Db2IncreaseSize? increaseSize = default(Db2IncreaseSize?), Db2Maxsize? maxSize = default(Db2Maxsize?))
        {
            return CreateSizeAttributes(Option.New<Db2Autoresize>(autoresize), Option.New<Db2InitialSize>(initialSize), Option.New<Db2IncreaseSize>(increaseSize), Option.New<Db2Maxsize>(maxSize));
        }

        [ExcludeFromCodeCoverage]
        internal Db2SizeAttributes CreateSizeAttributes(Option<Db2Autoresize> autoresize, Option<Db2InitialSize> initialSize, Option<Db2IncreaseSize> increaseSize, Option<Db2Maxsize> maxSize)
        {
            // When none of the four options has a value, the node is built through the constructor
            // overload that takes a LocationInfo by ref, with a default location. Otherwise the
            // overload without a location is used. Code that reads node locations should expect a
            // default one for an attribute set that holds nothing.
            if (!autoresize.HasValue && !initialSize.HasValue && !increaseSize.HasValue && !maxSize.HasValue)
            {
                Zenletia.Common.AST.LocationInfo location;
                location = default;
                return new Db2SizeAttributes(autoresize, initialSize, increaseSize, maxSize, ref location);
            }
            return new Db2SizeAttributes(autoresize, initialSize, increaseSize, maxSize);
        }

        [ExcludeFromCodeCoverage]
        public Db2StorageGroup StorageGroup(SqlName storageGroupName, Comments comments = default(Comments))
        {
            // Two keywords are created with the same comments: SQL keyword 610, which the Create
            // method receives as @using, followed by STOGROUP, and then the storage group name.
            return CreateStorageGroup(SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)610, comments), Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.STOGROUP, comments), storageGroupName);
        }

        [ExcludeFromCodeCoverage]
        internal Db2StorageGroup CreateStorageGroup(SqlKeyword @using, Db2Keyword sTOGROUP, SqlName storageGroupName)
        {
            return new Db2StorageGroup(@using, sTOGROUP, storageGroupName);
        }

        [ExcludeFromCodeCoverage]
        public Db2SystemContainer SystemContainer(Sequence<SqlExpr, SqlComma>? containers = default(Sequence<SqlExpr, SqlComma>?), Db2OnDBPartitionsClause? onDBPartitions = default(Db2OnDBPartitionsClause?), Comments comments = default(Comments))
        {
            // Starts with the same keyword 610 as StorageGroup, then punctuators 6 and 7 around
            // the container list. A null list becomes Sequence.Empty, so the pair is still
            // emitted. The partitions clause is optional and is typically built with
            // OnDBPartitionsClause.
            return CreateSystemContainer(SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)610, comments), SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)6, comments), containers == null ? Sequence<SqlExpr, SqlComma>.Empty : containers, SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)7, comments), Option.New<Db2OnDBPartitionsClause>(onDBPartitions));
        }

        [ExcludeFromCodeCoverage]
        internal Db2SystemContainer CreateSystemContainer(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> containers, SqlPunctuator rpar, Option<Db2OnDBPartitionsClause> onDBPartitions)
        {
            return new Db2SystemContainer(@using, lpar, containers, rpar, onDBPartitions);
        }

        [ExcludeFromCodeCoverage]
        public Db2SystemUserTemporary SystemUserTemporary(Db2SystemUserKeyword? systemOrUser = default(Db2SystemUserKeyword?), Comments comments = default(Comments))
        {
            // The optional system/user keyword is placed before keyword 555 in the node, although
            // keyword 555 is the only token created here. A null systemOrUser leaves only that
            // keyword.
            return CreateSystemUserTemporary(Option.New<Db2SystemUserKeyword>(systemOrUser), SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)555, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2SystemUserTemporary CreateSystemUserTemporary(Option<Db2SystemUserKeyword> systemOrUser, SqlKeyword temporary)
        {
            return new Db2SystemUserTemporary(systemOrUser, temporary);
        }

        [ExcludeFromCodeCoverage]
        public Db2Transferrate Transferrate(Choice<Db2Keyword, SqlExpr> millsecondsOrInherit, Comments comments = default(Comments))
        {
            return CreateTransferrate(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TRANSFERRATE, comments), millsecondsOrInherit);
        }

        [ExcludeFromCodeCoverage]
        internal Db2Transferrate CreateTransferrate(Db2Keyword tRANSFERRATE, Choice<Db2Keyword, SqlExpr> millsecondsOrInherit)
        {
            return new Db2Transferrate(tRANSFERRATE, millsecondsOrInherit);
        }

        /// <summary>
        /// The subquery is required and the correlation name is optional. No tokens are created, so
        /// this method takes no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2UpdateQueryTargetName UpdateQueryTargetName(SqlSubQuery queryTargetName, SqlAsCorrelationName? asCorrelationName = default(SqlAsCorrelationName?))
        {
            return CreateUpdateQueryTargetName(queryTargetName, Option.New<SqlAsCorrelationName>(asCorrelationName));
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateQueryTargetName CreateUpdateQueryTargetName(SqlSubQuery queryTargetName, Option<SqlAsCorrelationName> asCorrelationName)
        {
            return new Db2UpdateQueryTargetName(queryTargetName, asCorrelationName);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateStatement UpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget>? targetTable = default(Sequence<ISqlUpdateTarget>?), Db2IncludeColumns? includeColumns = default(Db2IncludeColumns?), SqlUpdateSetClause? setClause = default(SqlUpdateSetClause?), Sequence<SqlUpdateOption>? updateOptions = default(Sequence<SqlUpdateOption>?))
        {
            // The (object) cast forces a reference null check. A missing target list becomes
            // Sequence.Empty rather than null.
            Sequence<ISqlUpdateTarget> targets = (object)targetTable == null ? Sequence<ISqlUpdateTarget>.Empty : targetTable;
            Option<Db2IncludeColumns> include = Option.New<Db2IncludeColumns>(includeColumns);
            SqlUpdateSetClause set = setClause;
            // A null set clause is replaced by one built from a null element list with default
            // comments, so the statement always holds a set-clause node. A clause passed in is
            // used exactly as given.
            if (setClause is null)
            {
                set = SqlEmit.Instance.UpdateSetClause((Sequence<SqlUpdateSetElement, SqlComma>)null, default(Comments));
            }
            // A null options argument becomes Sequence.Empty. The five parts are then passed in
            // the same order the node stores them.
            Sequence<SqlUpdateOption> options = (object)updateOptions == null ? Sequence<SqlUpdateOption>.Empty : updateOptions;
            return CreateUpdateStatement(updateStart, targets, include, set, options);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateStatement CreateUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, Option<Db2IncludeColumns> includeColumns, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
        {
            return new Db2UpdateStatement(updateStart, targetTable, includeColumns, setClause, updateOptions);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateTargetName UpdateTargetName(SqlName nameTarget, Db2ForPeriodClause? periodClause = default(Db2ForPeriodClause?), SqlAsCorrelationName? asCorrelationName = default(SqlAsCorrelationName?))
        {
            // Only the name is required. The period clause and the correlation name each become an
            // empty Option when null, and either can be present without the other.
            return CreateUpdateTargetName(nameTarget, Option.New<Db2ForPeriodClause>(periodClause), Option.New<SqlAsCorrelationName>(asCorrelationName));
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateTargetName CreateUpdateTargetName(SqlName nameTarget, Option<Db2ForPeriodClause> periodClause, Option<SqlAsCorrelationName> asCorrelationName)
        {
            return new Db2UpdateTargetName(nameTarget, periodClause, asCorrelationName);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateTargetOnly UpdateTargetOnly(SqlName name, SqlAsCorrelationName? asCorrelationName = default(SqlAsCorrelationName?), Comments comments = default(Comments))
        {
            // Produces keyword 391, then punctuators 6 and 7 as lpar and rpar around the name,
            // then the optional correlation name. All three generated tokens share the caller's
            // comments.
            return CreateUpdateTargetOnly(SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)391, comments), SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)6, comments), name, SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)7, comments), Option.New<SqlAsCorrelationName>(asCorrelationName));
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateTargetOnly CreateUpdateTargetOnly(SqlKeyword only, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Option<SqlAsCorrelationName> asCorrelationName)
        {
            return new Db2UpdateTargetOnly(only, lpar, name, rpar, asCorrelationName);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateFetchOption UpdateFetchOption(SqlFetchFirstClause fetchClause)
        {
            // The fetch, offset, wait-time and isolation-level options below all wrap a required
            // clause and supply no default. They only pass the clause through to the node.
            return CreateUpdateFetchOption(fetchClause);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateFetchOption CreateUpdateFetchOption(SqlFetchFirstClause fetchClause)
        {
            return new Db2UpdateFetchOption(fetchClause);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateNoWaitOption UpdateNoWaitOption(Db2NoWait? noWait = default(Db2NoWait?))
        {
            Db2NoWait value = noWait;
            // With no argument, a NoWait node with default comments is built, so the option node
            // always wraps a NoWait child.
            if (noWait is null)
            {
                value = Db2Emit.Instance.NoWait(default(Comments));
            }
            return CreateUpdateNoWaitOption(value);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateNoWaitOption CreateUpdateNoWaitOption(Db2NoWait noWait)
        {
            return new Db2UpdateNoWaitOption(noWait);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateOffsetOption UpdateOffsetOption(SqlResultOffsetClause offsetClause)
        {
            return CreateUpdateOffsetOption(offsetClause);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateOffsetOption CreateUpdateOffsetOption(SqlResultOffsetClause offsetClause)
        {
            return new Db2UpdateOffsetOption(offsetClause);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateOrderByOption UpdateOrderByOption(SqlOrderBy? orderByClause = default(SqlOrderBy?))
        {
            SqlOrderBy value = orderByClause;
            if (orderByClause is null)
            {
                // A null order-by clause is replaced by one created with a null item list and
                // default comments, so the option always holds an order-by node.
                value = SqlEmit.Instance.OrderBy(null, default(Comments));
            }
            return CreateUpdateOrderByOption(value);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateOrderByOption CreateUpdateOrderByOption(SqlOrderBy orderByClause)
        {
            return new Db2UpdateOrderByOption(orderByClause);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateSkipLockedOption UpdateSkipLockedOption(Db2SkipLocked? skipLocked = default(Db2SkipLocked?))
        {
            Db2SkipLocked value = skipLocked;
            if (skipLocked is null)
            {
                // The default SkipLocked node is built with a null flag, which leaves the choice
                // of its optional part to the SkipLocked factory's own default handling.
                value = Db2Emit.Instance.SkipLocked(default(bool?), default(Comments));
            }
            return CreateUpdateSkipLockedOption(value);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateSkipLockedOption CreateUpdateSkipLockedOption(Db2SkipLocked skipLocked)
        {
            return new Db2UpdateSkipLockedOption(skipLocked);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateWaitForOption UpdateWaitForOption(Db2WaitForOutcome? waitForOutcome = default(Db2WaitForOutcome?))
        {
            Db2WaitForOutcome value = waitForOutcome;
            if (waitForOutcome is null)
            {
                // A null outcome is replaced by a WaitForOutcome node with default comments, so
                // the wrapper never holds null.
                value = Db2Emit.Instance.WaitForOutcome(default(Comments));
            }
            return CreateUpdateWaitForOption(value);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateWaitForOption CreateUpdateWaitForOption(Db2WaitForOutcome waitForOutcome)
        {
            return new Db2UpdateWaitForOption(waitForOutcome);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateWaitTimeSecOption UpdateWaitTimeSecOption(Db2WaitTimeSec waitTimeSec)
        {
            return CreateUpdateWaitTimeSecOption(waitTimeSec);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateWaitTimeSecOption CreateUpdateWaitTimeSecOption(Db2WaitTimeSec waitTimeSec)
        {
            return new Db2UpdateWaitTimeSecOption(waitTimeSec);
        }

        [ExcludeFromCodeCoverage]
        public Db2UpdateWithOption UpdateWithOption(Db2WithIsolationLevel withValue)
        {
            return CreateUpdateWithOption(withValue);
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateWithOption CreateUpdateWithOption(Db2WithIsolationLevel withValue)
        {
            return new Db2UpdateWithOption(withValue);
        }

        [ExcludeFromCodeCoverage]
        public Db2AssignConstant AssignConstant(Db2DefaultConstantKeyword keyword)
        {
            // The constant keyword is stored directly. No tokens are created here.
            return CreateAssignConstant(keyword);
        }

        [ExcludeFromCodeCoverage]
        internal Db2AssignConstant CreateAssignConstant(Db2DefaultConstantKeyword keyword)
        {
            return new Db2AssignConstant(keyword);
        }

        [ExcludeFromCodeCoverage]
        public Db2ConditionDeclaration ConditionDeclaration(SqlName conditionName, bool? @for = default(bool?), SqlErrorStateCondition? stateBody = default(SqlErrorStateCondition?), Comments comments = default(Comments))
        {
            // Produces keyword 146, the condition name and keyword 100, then an optional keyword
            // 217, which the Create method receives as @for. When @for is null,
            // conditionDeclarationForDefaultValue decides; when it is set, its value decides. For
            // example, ConditionDeclaration(name, false) emits no third keyword whatever the field
            // holds. The cast to Option<SqlKeyword> gives both branches of the conditional one
            // type.
            return CreateConditionDeclaration(SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)146, comments), conditionName, SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)100, comments), (!@for.HasValue ? conditionDeclarationForDefaultValue : @for.Value) ? ((Option<SqlKeyword>)SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)217, comments)) : Option<SqlKeyword>.Empty, Option.New<SqlErrorStateCondition>(stateBody));
        }

        [ExcludeFromCodeCoverage]
        internal Db2ConditionDeclaration CreateConditionDeclaration(SqlKeyword declare, SqlName conditionName, SqlKeyword condition, Option<SqlKeyword> @for, Option<SqlErrorStateCondition> stateBody)
        {
            return new Db2ConditionDeclaration(declare, conditionName, condition, @for, stateBody);
        }

        [ExcludeFromCodeCoverage]
        public Db2CursorParameterContainer CursorParameterContainer(Sequence<Db2CursorParameterDeclaration, SqlComma>? parameters = default(Sequence<Db2CursorParameterDeclaration, SqlComma>?), Comments comments = default(Comments))
        {
            // Punctuators 6 and 7 are always created around the list. A null list becomes
            // Sequence.Empty, so a container with no parameters still carries both tokens.
            return CreateCursorParameterContainer(SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)6, comments), parameters == null ? Sequence<Db2CursorParameterDeclaration, SqlComma>.Empty : parameters, SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)7, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2CursorParameterContainer CreateCursorParameterContainer(SqlPunctuator lpar, Sequence<Db2CursorParameterDeclaration, SqlComma> parameters, SqlPunctuator rpar)
        {
            return new Db2CursorParameterContainer(lpar, parameters, rpar);
        }

        [ExcludeFromCodeCoverage]
        public Db2CursorParameterDeclaration CursorParameterDeclaration(SqlName parameterName, SqlDataType type)
        {
            // Pairs a parameter name with its data type. No tokens are created, so nothing here
            // attaches comments.
            return CreateCursorParameterDeclaration(parameterName, type);
        }

        [ExcludeFromCodeCoverage]
        internal Db2CursorParameterDeclaration CreateCursorParameterDeclaration(SqlName parameterName, SqlDataType type)
        {
            return new Db2CursorParameterDeclaration(parameterName, type);
        }

        [ExcludeFromCodeCoverage]
        public Db2CursorValueConstructor CursorValueConstructor(SqlCursorSetQueryOrName forValue, bool? lpar = default(bool?), SqlCursorSensitivity? sensitivity = default(SqlCursorSensitivity?), Db2CursorParameterContainer? parameterContainer = default(Db2CursorParameterContainer?), SqlCursorHoldability? holdability = default(SqlCursorHoldability?), bool? rpar = default(bool?), Comments comments = default(Comments))
        {
            // Builds the tokens in node order: optional punctuator 6, optional sensitivity,
            // keyword 134, optional parameter container, optional holdability, keyword 217 as
            // @for, the query or name, and optional punctuator 7. The lpar and rpar flags are
            // independent, and each one falls back to its own default field when null. For
            // example, lpar true and rpar false gives an opening punctuator with no closing one.
            return CreateCursorValueConstructor((!lpar.HasValue ? cursorValueConstructorLparDefaultValue : lpar.Value) ? ((Option<SqlPunctuator>)SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)6, comments)) : Option<SqlPunctuator>.Empty, Option.New<SqlCursorSensitivity>(sensitivity), SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)134, comments), Option.New<Db2CursorParameterContainer>(parameterContainer), Option.New<SqlCursorHoldability>(holdability), SqlEmit.Instance.Keyword((Miberia.AnsiSql.AST.Keyword)217, comments), forValue, (!rpar.HasValue ? cursorValueConstructorRparDefaultValue : rpar.Value) ? ((Option<SqlPunctuator>)SqlEmit.Instance.Punctuator((Miberia.AnsiSql.AST.Punctuator)7, comments)) : Option<SqlPunctuator>.Empty);
        }

        /// <summary>
        /// The parameter order matches the node's token order, so a caller that builds its own
        /// tokens must supply them in that sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CursorValueConstructor CreateCursorValueConstructor(Option<SqlPunctuator> lpar, Option<SqlCursorSensitivity> sensitivity, SqlKeyword cursor, Option<Db2CursorParameterContainer> parameterContainer, Option<SqlCursorHoldability> holdability, SqlKeyword @for, SqlCursorSetQueryOrName forValue, Option<SqlPunctuator> rpar)
        {
            return new Db2CursorValueConstructor(lpar, sensitivity, cursor, parameterContainer, holdability, @for, forValue, rpar);
        }
    }
}
