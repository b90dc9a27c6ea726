/*
 * Builds T-SQL syntax-tree nodes for table-alteration clauses: column type and definition changes,
 * ONLINE options, retention and versioning bodies, added elements, constraint, trigger and
 * tracking actions, column and constraint drops, and GENERATED ALWAYS columns. Each public method
 * takes plain arguments and creates the fixed keyword, operator and punctuator tokens through
 * either this class's own Instance or AnsiSql.SqlEmit.Instance. It turns optional flags and values
 * into Option or Sequence values and hands everything to a matching internal Create method. The
 * shown Create methods only call node constructors, except two that pick a constructor overload
 * taking a default LocationInfo when every part is absent. A nullable bool flag left null falls
 * back to a per-flag default-value field of the class.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;
    /// <summary>
    /// AST Element EmitClass
    /// </summary>

    public partial class TSqlEmit : Emit
    {

        [ExcludeFromCodeCoverage]
        public TSqlAlterColumnDataType AlterColumnDataType(AnsiSql.SqlDataType type, AnsiSql.SqlCollate collation = default(AnsiSql.SqlCollate), bool? not = default(bool?), bool? @null = default(bool?), bool? sparse = default(bool?), Comments comments = default(Comments))
        {
            return CreateAlterColumnDataType(type, Option.New<AnsiSql.SqlCollate>(collation), (not??alterColumnDataTypeNotDefaultValue) ? AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Not, comments) : Option<AnsiSql.SqlKeyword>.Empty, (@null??alterColumnDataTypeNullDefaultValue) ? AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Null, comments) : Option<AnsiSql.SqlKeyword>.Empty, (sparse??alterColumnDataTypeSparseDefaultValue) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Sparse, comments) : Option<TSqlKeyword>.Empty);
        }

        /// <summary>
        /// Passes its arguments to the constructor in the same order, with no checks; every
        /// optional part must already be an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterColumnDataType CreateAlterColumnDataType(AnsiSql.SqlDataType type, Option<AnsiSql.SqlCollate> collation, Option<AnsiSql.SqlKeyword> not, Option<AnsiSql.SqlKeyword> @null, Option<TSqlKeyword> sparse)
        {
            return new TSqlAlterColumnDataType(type, collation, not, @null, sparse);
        }

        /// <summary>
        /// alterModify, columnName and alterColumnAction pass through unchanged, online is wrapped
        /// in an Option, and the COLUMN keyword appears only when column, or
        /// alterColumnDefinitionColumnDefaultValue if column is null, is true. The Create call
        /// places the optional COLUMN token between alterModify and columnName, so the node order
        /// differs from the parameter order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterColumnDefinition AlterColumnDefinition(AnsiSql.SqlAlterModifyKeyword alterModify, AnsiSql.SqlName columnName, AnsiSql.SqlAlterColumnAction alterColumnAction, bool? column = default(bool?), TSqlWithOnlineClause online = default(TSqlWithOnlineClause), Comments comments = default(Comments))
        {
            return CreateAlterColumnDefinition(alterModify, (column??alterColumnDefinitionColumnDefaultValue) ? AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Column, comments) : Option<AnsiSql.SqlKeyword>.Empty, columnName, alterColumnAction, Option.New<TSqlWithOnlineClause>(online));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAlterColumnDefinition CreateAlterColumnDefinition(AnsiSql.SqlAlterModifyKeyword alterModify, Option<AnsiSql.SqlKeyword> column, AnsiSql.SqlName columnName, AnsiSql.SqlAlterColumnAction alterColumnAction, Option<TSqlWithOnlineClause> online)
        {
            return new TSqlAlterColumnDefinition(alterModify, column, columnName, alterColumnAction, online);
        }

        /// <summary>
        /// Surrounds the caller's online index option with a WITH keyword and a pair of
        /// parentheses, all three created here and always present, each receiving the same
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlWithOnlineClause WithOnlineClause(TSqlOnlineIndexOption online, Comments comments = default(Comments))
        {
            return CreateWithOnlineClause(AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.With, comments), AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Lpar, comments), online, AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlWithOnlineClause CreateWithOnlineClause(AnsiSql.SqlKeyword @with, AnsiSql.SqlPunctuator lpar, TSqlOnlineIndexOption online, AnsiSql.SqlPunctuator rpar)
        {
            return new TSqlWithOnlineClause(@with, lpar, online, rpar);
        }

        /// <summary>
        /// A null deletionOptions is replaced with the empty Sequence, while both parentheses are
        /// always created. Calling with no arguments therefore yields a body holding just the two
        /// parentheses and an empty option list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDataDeletionBody DataDeletionBody(Sequence<TSqlDataDeletionOption, AnsiSql.SqlComma> deletionOptions = default(Sequence<TSqlDataDeletionOption, AnsiSql.SqlComma>), Comments comments = default(Comments))
        {
            return CreateDataDeletionBody(AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Lpar, comments), deletionOptions == null ? Sequence<TSqlDataDeletionOption, AnsiSql.SqlComma>.Empty : deletionOptions, AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDataDeletionBody CreateDataDeletionBody(AnsiSql.SqlPunctuator lpar, Sequence<TSqlDataDeletionOption, AnsiSql.SqlComma> deletionOptions, AnsiSql.SqlPunctuator rpar)
        {
            return new TSqlDataDeletionBody(lpar, deletionOptions, rpar);
        }

        /// <summary>
        /// Puts the Retention_Period keyword from this class's set and an Equal operator from the
        /// ANSI emitter before the value. retentionValue is a Choice between a keyword and a
        /// TSqlRetentionValue and is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDeletionRetentionPeriod DeletionRetentionPeriod(Choice<TSqlKeyword, TSqlRetentionValue> retentionValue, Comments comments = default(Comments))
        {
            return CreateDeletionRetentionPeriod(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Retention_Period, comments), AnsiSql.SqlEmit.Instance.Operator(AnsiSql.Operator.Equal, comments), retentionValue);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDeletionRetentionPeriod CreateDeletionRetentionPeriod(TSqlKeyword retention_Period, AnsiSql.SqlOperator equal, Choice<TSqlKeyword, TSqlRetentionValue> retentionValue)
        {
            return new TSqlDeletionRetentionPeriod(retention_Period, equal, retentionValue);
        }

        /// <summary>
        /// Yields the Filter_Column keyword, an Equal operator and the given column name in that
        /// order; the name itself is passed on without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFilterColumn FilterColumn(AnsiSql.SqlName columnName, Comments comments = default(Comments))
        {
            return CreateFilterColumn(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Filter_Column, comments), AnsiSql.SqlEmit.Instance.Operator(AnsiSql.Operator.Equal, comments), columnName);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlFilterColumn CreateFilterColumn(TSqlKeyword filter_Column, AnsiSql.SqlOperator equal, AnsiSql.SqlName columnName)
        {
            return new TSqlFilterColumn(filter_Column, equal, columnName);
        }

        /// <summary>
        /// Same shape as DeletionRetentionPeriod, with the History_Retention_Period keyword, but
        /// the operator token is built from AnsiSql.Operator.Assign instead of Operator.Equal, and
        /// the Create parameter holding it is named equals.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlHistoryRetentionPeriod HistoryRetentionPeriod(Choice<TSqlKeyword, TSqlRetentionValue> retentionValue, Comments comments = default(Comments))
        {
            return CreateHistoryRetentionPeriod(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.History_Retention_Period, comments), AnsiSql.SqlEmit.Instance.Operator(AnsiSql.Operator.Assign, comments), retentionValue);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlHistoryRetentionPeriod CreateHistoryRetentionPeriod(TSqlKeyword history_Retention_Period, AnsiSql.SqlOperator equals, Choice<TSqlKeyword, TSqlRetentionValue> retentionValue)
        {
            return new TSqlHistoryRetentionPeriod(history_Retention_Period, equals, retentionValue);
        }

        /// <summary>
        /// Follows the same pattern as DataDeletionBody: the parentheses are always created, and a
        /// null historyTableOptions becomes the empty Sequence, so the body can be empty between
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSystemVersioningBody SystemVersioningBody(Sequence<TSqlHistoryTableOption, AnsiSql.SqlComma> historyTableOptions = default(Sequence<TSqlHistoryTableOption, AnsiSql.SqlComma>), Comments comments = default(Comments))
        {
            return CreateSystemVersioningBody(AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Lpar, comments), historyTableOptions == null ? Sequence<TSqlHistoryTableOption, AnsiSql.SqlComma>.Empty : historyTableOptions, AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlSystemVersioningBody CreateSystemVersioningBody(AnsiSql.SqlPunctuator lpar, Sequence<TSqlHistoryTableOption, AnsiSql.SqlComma> historyTableOptions, AnsiSql.SqlPunctuator rpar)
        {
            return new TSqlSystemVersioningBody(lpar, historyTableOptions, rpar);
        }

        /// <summary>
        /// The Add keyword is always created, while COLUMN, the opening parenthesis and the closing
        /// parenthesis are each decided separately by their own flag or its default field. For
        /// example, lpar: true with rpar left null takes the closing parenthesis from
        /// addTableElementRparDefaultValue. A null elements list becomes the empty Sequence, and
        /// withCheckNoCheck, wrapped in an Option, is placed first in the node, before Add.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAddTableElement AddTableElement(TSqlWithCheckNoCheck withCheckNoCheck = default(TSqlWithCheckNoCheck), bool? column = default(bool?), bool? lpar = default(bool?), Sequence<AnsiSql.SqlAddColumnElement, AnsiSql.SqlComma> elements = default(Sequence<AnsiSql.SqlAddColumnElement, AnsiSql.SqlComma>), bool? rpar = default(bool?), Comments comments = default(Comments))
        {
            return CreateAddTableElement(Option.New<TSqlWithCheckNoCheck>(withCheckNoCheck), AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Add, comments), (column??addTableElementColumnDefaultValue) ? AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Column, comments) : Option<AnsiSql.SqlKeyword>.Empty, (lpar??addTableElementLparDefaultValue) ? AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Lpar, comments) : Option<AnsiSql.SqlPunctuator>.Empty, elements == null ? Sequence<AnsiSql.SqlAddColumnElement, AnsiSql.SqlComma>.Empty : elements, (rpar??addTableElementRparDefaultValue) ? AnsiSql.SqlEmit.Instance.Punctuator(AnsiSql.Punctuator.Rpar, comments) : Option<AnsiSql.SqlPunctuator>.Empty);
        }

        /// <summary>
        /// Passes the parts to the constructor in node order, with withCheckNoCheck first and the
        /// optional parentheses around elements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAddTableElement CreateAddTableElement(Option<TSqlWithCheckNoCheck> withCheckNoCheck, AnsiSql.SqlKeyword add, Option<AnsiSql.SqlKeyword> column, Option<AnsiSql.SqlPunctuator> lpar, Sequence<AnsiSql.SqlAddColumnElement, AnsiSql.SqlComma> elements, Option<AnsiSql.SqlPunctuator> rpar)
        {
            return new TSqlAddTableElement(withCheckNoCheck, add, column, lpar, elements, rpar);
        }

        /// <summary>
        /// The enable or disable keyword comes from the caller, and the Change_Tracking keyword is
        /// created here by the ANSI emitter. The track-columns clause is optional and wrapped in an
        /// Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterTableEnableDisableTracking AlterTableEnableDisableTracking(AnsiSql.SqlEnableDisableKeyword enableDisable, TSqlWithTrackColumnsClause trackColumnsClause = default(TSqlWithTrackColumnsClause), Comments comments = default(Comments))
        {
            return CreateAlterTableEnableDisableTracking(enableDisable, AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Change_Tracking, comments), Option.New<TSqlWithTrackColumnsClause>(trackColumnsClause));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAlterTableEnableDisableTracking CreateAlterTableEnableDisableTracking(AnsiSql.SqlEnableDisableKeyword enableDisable, AnsiSql.SqlKeyword change_Tracking, Option<TSqlWithTrackColumnsClause> trackColumnsClause)
        {
            return new TSqlAlterTableEnableDisableTracking(enableDisable, change_Tracking, trackColumnsClause);
        }

        /// <summary>
        /// withCheckNoCheck is the third parameter but becomes the first part of the node, placed
        /// before checkNoCheck and a CONSTRAINT keyword created here. allOrNames is a Choice
        /// between a single keyword and a name sequence and is passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCheckConstraintAction CheckConstraintAction(TSqlCheckNoCheckKeyword checkNoCheck, Choice<AnsiSql.SqlKeyword, TSqlNameSequence> allOrNames, TSqlWithCheckNoCheck withCheckNoCheck = default(TSqlWithCheckNoCheck), Comments comments = default(Comments))
        {
            return CreateCheckConstraintAction(Option.New<TSqlWithCheckNoCheck>(withCheckNoCheck), checkNoCheck, AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Constraint, comments), allOrNames);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlCheckConstraintAction CreateCheckConstraintAction(Option<TSqlWithCheckNoCheck> withCheckNoCheck, TSqlCheckNoCheckKeyword checkNoCheck, AnsiSql.SqlKeyword constraint, Choice<AnsiSql.SqlKeyword, TSqlNameSequence> allOrNames)
        {
            return new TSqlCheckConstraintAction(withCheckNoCheck, checkNoCheck, constraint, allOrNames);
        }

        /// <summary>
        /// Takes no comments parameter, because it creates no token of its own. A null
        /// defaultClause is replaced by AnsiSql.SqlEmit.Instance.DefaultClause() called without
        /// arguments, so the node always has a default clause, while nameDefinition and withValues
        /// stay optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDefaultColumnConstraint DefaultColumnConstraint(AnsiSql.SqlConstraintNameDefinition nameDefinition = default(AnsiSql.SqlConstraintNameDefinition), AnsiSql.SqlDefaultClause defaultClause = default(AnsiSql.SqlDefaultClause), TSqlWithValues withValues = default(TSqlWithValues))
        {
            return CreateDefaultColumnConstraint(Option.New<AnsiSql.SqlConstraintNameDefinition>(nameDefinition), defaultClause ?? AnsiSql.SqlEmit.Instance.DefaultClause(), Option.New<TSqlWithValues>(withValues));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDefaultColumnConstraint CreateDefaultColumnConstraint(Option<AnsiSql.SqlConstraintNameDefinition> nameDefinition, AnsiSql.SqlDefaultClause defaultClause, Option<TSqlWithValues> withValues)
        {
            return new TSqlDefaultColumnConstraint(nameDefinition, defaultClause, withValues);
        }

        /// <summary>
        /// Every part is optional here: COLUMN by flag or dropColumnDefinitionColumnDefaultValue,
        /// ifExists and dropBehavior wrapped in Option, and a null columnName list replaced by the
        /// empty Sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropColumnDefinition DropColumnDefinition(bool? column = default(bool?), AnsiSql.SqlIfNotExists ifExists = default(AnsiSql.SqlIfNotExists), Sequence<AnsiSql.SqlName, AnsiSql.SqlComma> columnName = default(Sequence<AnsiSql.SqlName, AnsiSql.SqlComma>), AnsiSql.SqlDropBehavior dropBehavior = default(AnsiSql.SqlDropBehavior), Comments comments = default(Comments))
        {
            return CreateDropColumnDefinition((column??dropColumnDefinitionColumnDefaultValue) ? AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Column, comments) : Option<AnsiSql.SqlKeyword>.Empty, Option.New<AnsiSql.SqlIfNotExists>(ifExists), columnName == null ? Sequence<AnsiSql.SqlName, AnsiSql.SqlComma>.Empty : columnName, Option.New<AnsiSql.SqlDropBehavior>(dropBehavior));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDropColumnDefinition CreateDropColumnDefinition(Option<AnsiSql.SqlKeyword> column, Option<AnsiSql.SqlIfNotExists> ifExists, Sequence<AnsiSql.SqlName, AnsiSql.SqlComma> columnName, Option<AnsiSql.SqlDropBehavior> dropBehavior)
        {
            // When no part is present, the node is built through the constructor overload that
            // takes a LocationInfo by ref, given a default value; otherwise the plain overload is
            // used. For example, column resolving to false, an empty column list and Options
            // without values take the first branch.
            if (!column.HasValue && !ifExists.HasValue && columnName.IsEmpty && columnName.IsEmpty && !dropBehavior.HasValue)
            {
                LocationInfo locationInfo = default(LocationInfo);
                return new TSqlDropColumnDefinition(column, ifExists, columnName, dropBehavior, ref locationInfo);
            }

            return new TSqlDropColumnDefinition(column, ifExists, columnName, dropBehavior);
        }

        /// <summary>
        /// Unlike DropColumnDefinition's optional COLUMN, the CONSTRAINT keyword here is always
        /// created. A null constraintName becomes the empty Sequence, and ifExists, withIndexOption
        /// and dropBehavior are wrapped in Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropTableConstraintDefinition DropTableConstraintDefinition(AnsiSql.SqlIfNotExists ifExists = default(AnsiSql.SqlIfNotExists), Sequence<AnsiSql.SqlName, AnsiSql.SqlComma> constraintName = default(Sequence<AnsiSql.SqlName, AnsiSql.SqlComma>), TSqlWithIndexOption withIndexOption = default(TSqlWithIndexOption), AnsiSql.SqlDropBehavior dropBehavior = default(AnsiSql.SqlDropBehavior), Comments comments = default(Comments))
        {
            return CreateDropTableConstraintDefinition(AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Constraint, comments), Option.New<AnsiSql.SqlIfNotExists>(ifExists), constraintName == null ? Sequence<AnsiSql.SqlName, AnsiSql.SqlComma>.Empty : constraintName, Option.New<TSqlWithIndexOption>(withIndexOption), Option.New<AnsiSql.SqlDropBehavior>(dropBehavior));
        }

        /// <summary>
        /// Has no all-absent branch: the constructor is called the same way whatever the Options
        /// hold, since the CONSTRAINT token is always present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropTableConstraintDefinition CreateDropTableConstraintDefinition(AnsiSql.SqlKeyword constraint, Option<AnsiSql.SqlIfNotExists> ifExists, Sequence<AnsiSql.SqlName, AnsiSql.SqlComma> constraintName, Option<TSqlWithIndexOption> withIndexOption, Option<AnsiSql.SqlDropBehavior> dropBehavior)
        {
            return new TSqlDropTableConstraintDefinition(constraint, ifExists, constraintName, withIndexOption, dropBehavior);
        }

        /// <summary>
        /// Pairs the caller's enable or disable keyword with the Filetable_Namespace keyword taken
        /// from this class's own keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlEnableDisableFileTableNamespaceAction EnableDisableFileTableNamespaceAction(AnsiSql.SqlEnableDisableKeyword actions, Comments comments = default(Comments))
        {
            return CreateEnableDisableFileTableNamespaceAction(actions, Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Filetable_Namespace, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlEnableDisableFileTableNamespaceAction CreateEnableDisableFileTableNamespaceAction(AnsiSql.SqlEnableDisableKeyword actions, TSqlKeyword filetable_Namespace)
        {
            return new TSqlEnableDisableFileTableNamespaceAction(actions, filetable_Namespace);
        }

        /// <summary>
        /// Places a Trigger keyword from the ANSI emitter between the caller's enable or disable
        /// keyword and triggers, which is a Choice between a single keyword and a name sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlEnableDisableTrigger EnableDisableTrigger(AnsiSql.SqlEnableDisableKeyword actions, Choice<AnsiSql.SqlKeyword, TSqlNameSequence> triggers, Comments comments = default(Comments))
        {
            return CreateEnableDisableTrigger(actions, AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Trigger, comments), triggers);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlEnableDisableTrigger CreateEnableDisableTrigger(AnsiSql.SqlEnableDisableKeyword actions, AnsiSql.SqlKeyword trigger, Choice<AnsiSql.SqlKeyword, TSqlNameSequence> triggers)
        {
            return new TSqlEnableDisableTrigger(actions, trigger, triggers);
        }

        /// <summary>
        /// columnData and columnValues are required. The Create call takes columnConstraints,
        /// wrapped in an Option, before columnValues, so the node order differs from the parameter
        /// order. No token is created, so there is no comments parameter, and a null columnOptions
        /// becomes the empty Sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlGeneratedAlwaysAddClause GeneratedAlwaysAddClause(TSqlGeneratedAlwaysColumnData columnData, TSqlGeneratedAlwaysColumnValues columnValues, TSqlGeneratedAlwaysColumnConstraints columnConstraints = default(TSqlGeneratedAlwaysColumnConstraints), Sequence<AnsiSql.ISqlColumnDefinitionOption> columnOptions = default(Sequence<AnsiSql.ISqlColumnDefinitionOption>))
        {
            return CreateGeneratedAlwaysAddClause(columnData, Option.New<TSqlGeneratedAlwaysColumnConstraints>(columnConstraints), columnValues, columnOptions == null ? Sequence<AnsiSql.ISqlColumnDefinitionOption>.Empty : columnOptions);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlGeneratedAlwaysAddClause CreateGeneratedAlwaysAddClause(TSqlGeneratedAlwaysColumnData columnData, Option<TSqlGeneratedAlwaysColumnConstraints> columnConstraints, TSqlGeneratedAlwaysColumnValues columnValues, Sequence<AnsiSql.ISqlColumnDefinitionOption> columnOptions)
        {
            return new TSqlGeneratedAlwaysAddClause(columnData, columnConstraints, columnValues, columnOptions);
        }

        /// <summary>
        /// HIDDEN comes from this class's keyword set and CONSTRAINT from the ANSI emitter, each
        /// included only when its flag, or its default field if the flag is null, is true.
        /// constraintName is wrapped in an Option independently of the constraint flag, so a name
        /// can be present without the keyword, and the reverse.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlGeneratedAlwaysColumnConstraints GeneratedAlwaysColumnConstraints(bool? hidden = default(bool?), AnsiSql.SqlNullColumnConstraint nullColumnConstraint = default(AnsiSql.SqlNullColumnConstraint), bool? constraint = default(bool?), AnsiSql.SqlName constraintName = default(AnsiSql.SqlName), Comments comments = default(Comments))
        {
            return CreateGeneratedAlwaysColumnConstraints((hidden??generatedAlwaysColumnConstraintsHiddenDefaultValue) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Hidden, comments) : Option<TSqlKeyword>.Empty, Option.New<AnsiSql.SqlNullColumnConstraint>(nullColumnConstraint), (constraint??generatedAlwaysColumnConstraintsConstraintDefaultValue) ? AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Constraint, comments) : Option<AnsiSql.SqlKeyword>.Empty, Option.New<AnsiSql.SqlName>(constraintName));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlGeneratedAlwaysColumnConstraints CreateGeneratedAlwaysColumnConstraints(Option<TSqlKeyword> hidden, Option<AnsiSql.SqlNullColumnConstraint> nullColumnConstraint, Option<AnsiSql.SqlKeyword> constraint, Option<AnsiSql.SqlName> constraintName)
        {
            // As in CreateDropColumnDefinition, when all four parts are absent the overload taking
            // a default LocationInfo by ref is used; any single present part selects the plain
            // constructor.
            if (!hidden.HasValue && !nullColumnConstraint.HasValue && !constraint.HasValue && !constraintName.HasValue)
            {
                LocationInfo locationInfo = default(LocationInfo);
                return new TSqlGeneratedAlwaysColumnConstraints(hidden, nullColumnConstraint, constraint, constraintName, ref locationInfo);
            }

            return new TSqlGeneratedAlwaysColumnConstraints(hidden, nullColumnConstraint, constraint, constraintName);
        }

        /// <summary>
        /// Creates three fixed keywords, Aas, Generated and Always, plus a start/end token built
        /// from startEndKeyword, all through the ANSI emitter and all with the same comments. They
        /// are passed after columnName and dataType, with the caller's generatedAlwaysAssKeyword
        /// placed between Always and the start/end token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlGeneratedAlwaysColumnData GeneratedAlwaysColumnData(AnsiSql.SqlName columnName, AnsiSql.SqlDataType dataType, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword, AnsiSql.StartEndKeyword startEndKeyword, Comments comments = default(Comments))
        {
            return CreateGeneratedAlwaysColumnData(columnName, dataType, AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Aas, comments), AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Generated, comments), AnsiSql.SqlEmit.Instance.Keyword(AnsiSql.Keyword.Always, comments), generatedAlwaysAssKeyword, AnsiSql.SqlEmit.Instance.StartEndKeyword(startEndKeyword, comments));
        }
    }
}
