using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Creates a matcher for alter routine statement objects.
        /// </summary>
        /// <param name="RoutineDesignatorPropMatcher">Matcher for the invocation of the stored procedure.</param>
        /// <param name="OptionsPropMatcher">Matcher for the updated characteristics.</param>
        /// <returns>An ALTER routine matcher instance.</returns>
        public virtual IMatcher CreateSqlAlterRoutineStatementMatcher(IMatcher RoutineDesignatorPropMatcher,
                                                                      ISeqMatcher<ISqlRoutineCharacteristic> OptionsPropMatcher)
        {
            // Each call builds a new matcher, so two calls never share one instance. A subclass
            // can override this method to swap in its own ALTER routine matcher, and every caller
            // that goes through the factory picks up the change.
            return new MatcherProcessor.SqlAlterRoutineStatementMatcher(RoutineDesignatorPropMatcher,
                                                                        OptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for the alter sequence statement.
        /// </summary>
        /// <param name="IfExistsPropMatcher">Matcher for the if exists predicate.</param>
        /// <param name="SequenceNamePropMatcher">Matcher for the sequence name.</param>
        /// <param name="OptionsPropMatcher">Matcher for the list of updated sequence option.</param>
        /// <returns>An ALTER sequence matcher instance.</returns>
        public virtual IMatcher CreateSqlAlterSequenceStatementMatcher(OptionMatcher IfExistsPropMatcher,
                                                                       IMatcher SequenceNamePropMatcher,
                                                                       ISeqMatcher<ISqlCommonSequenceGeneratorOption> OptionsPropMatcher)
        {
            // The three matchers are passed on in the same order as the parameters: if-exists,
            // then name, then options. Reordering them here would feed one matcher into another's
            // slot and get no compile error wherever the types line up, as the OptionMatcher and
            // IMatcher slots can.
            return new MatcherProcessor.SqlAlterSequenceStatementMatcher(IfExistsPropMatcher,
                                                                         SequenceNamePropMatcher,
                                                                         OptionsPropMatcher);
        }
        /// <summary>
        /// Creates a sql add column table element matcher.
        /// </summary>
        /// <param name="ElementPropMatcher">Element matcher.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAddColumnTableElementMatcher(IMatcher ElementPropMatcher)
        {
            // This only wraps the element matcher. What the element may be is decided by whoever
            // builds ElementPropMatcher, not here.
            return new MatcherProcessor.SqlAddColumnTableElementMatcher(ElementPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql add column scope clause.
        /// </summary>
        /// <param name="TableNamePropMatcher"> Table name prop matcher.</param>
        /// <returns>The new matcher.</returns>
        public virtual IMatcher CreateSqlAddColumnScopeClauseMatcher(IMatcher TableNamePropMatcher)
        {
            // The table name matcher is the only input, so overriding this method is how a dialect
            // changes which table names the scope clause accepts.
            return new MatcherProcessor.SqlAddColumnScopeClauseMatcher(TableNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql alter column data type clause objects
        /// </summary>
        /// <param name="SetPropMatcher">Matcher for set.</param>
        /// <param name="DataPropMatcher">Matcher for data keyword.</param>
        /// <param name="DataTypePropMatcher">Matcher for the data type definition.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterColumnDataTypeClauseMatcher(OptionMatcher SetPropMatcher,
                                                                          OptionMatcher DataPropMatcher,
                                                                          IMatcher DataTypePropMatcher)
        {
            // SET and DATA are both OptionMatcher, so the same type is used in adjacent slots.
            // Swapping the two arguments compiles cleanly but matches the keywords in the wrong
            // order.
            return new MatcherProcessor.SqlAlterColumnDataTypeClauseMatcher(SetPropMatcher,
                                                                            DataPropMatcher,
                                                                            DataTypePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for alter column default clause.
        /// </summary>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterDropColumnDefaultClauseMatcher()
        {
            // This takes no inputs, so every instance it returns is built the same way. An
            // override that wants different behaviour has to return a different matcher type,
            // because there are no arguments to vary.
            return new MatcherProcessor.SqlAlterDropColumnDefaultClauseMatcher();
        }

        /// <summary>
        /// Creates a matcher for matcher processor Sql Alter Identity Column Specification 1.
        /// </summary>
        /// <param name="SetIdentityPropMatcher">Set identity keyword matchers.</param>
        /// <param name="ColumnOptionPropMatcher">Column options.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterIdentityColumnSpecification1Matcher(IMatcher SetIdentityPropMatcher,
                                                                                  ISeqMatcher<SqlAlterIdentityColumnOption> ColumnOptionPropMatcher)
        {
            // The "1" and "2" variants are separate matcher types. This one needs a SET IDENTITY
            // matcher in front of the option list, while variant 2 takes only the option list.
            return new MatcherProcessor.SqlAlterIdentityColumnSpecification1Matcher(SetIdentityPropMatcher,
                                                                                    ColumnOptionPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for matcher processor Sql Alter Identity Column Specification 2.
        /// </summary>
        /// <param name="AlterIdentityPropMatcher">Alter column options.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterIdentityColumnSpecification2Matcher(ISeqMatcher<SqlAlterIdentityColumnOption> AlterIdentityPropMatcher)
        {
            // This takes only the option list and has no leading SET IDENTITY matcher. Keep it
            // apart from variant 1 when overriding.
            return new MatcherProcessor.SqlAlterIdentityColumnSpecification2Matcher(AlterIdentityPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql alter column default clause.
        /// </summary>
        /// <param name="DropDefaultPropMatcher">Drop default matcher.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterTableDropColumnDefaultClauseMatcher(IMatcher DropDefaultPropMatcher)
        {
            // Despite the similar name, this differs from
            // CreateSqlAlterDropColumnDefaultClauseMatcher, which takes no argument. This one
            // wraps a caller-supplied DROP DEFAULT matcher.
            return new MatcherProcessor.SqlAlterTableDropColumnDefaultClauseMatcher(DropDefaultPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql remove not null clause.
        /// </summary>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlDropColumnNotNullClauseMatcher()
        {
            // This takes no arguments, so the matcher carries no sub-matchers for callers to
            // configure.
            return new MatcherProcessor.SqlDropColumnNotNullClauseMatcher();
        }

        /// <summary>
        /// Creates a matcher for sql drop restrict option.
        /// </summary>
        /// <param name="DropBehaviorPropMatcher">Drop behavior matcher.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlDropColumnScopeClauseMatcher(IMatcher DropBehaviorPropMatcher)
        {
            // The drop behaviour matcher here is a plain IMatcher, not an OptionMatcher as in the
            // drop column and constraint definitions. Whether it may be absent is up to the
            // matcher passed in.
            return new MatcherProcessor.SqlDropColumnScopeClauseMatcher(DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql alter drop generation expression clause.
        /// </summary>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlDropGenerationExpressionClauseMatcher()
        {
            // This takes no arguments, so an override can only change the returned type.
            return new MatcherProcessor.SqlDropGenerationExpressionClauseMatcher();
        }

        /// <summary>
        /// Creates a matcher for Sql alter identity property clause;
        /// </summary>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlDropIdentityPropertyClauseMatcher()
        {
            // This takes no arguments, so an override can only change the returned type.
            return new MatcherProcessor.SqlDropIdentityPropertyClauseMatcher();
        }

        /// <summary>
        /// Creates a matcher for sql alter set default clause.
        /// </summary>
        /// <param name="DefaultClausePropMatcher">Default clause matcher.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlSetColumnDefaultClauseMatcher(IMatcher DefaultClausePropMatcher)
        {
            // This builds the column-level SET DEFAULT matcher. The table-level one is
            // CreateSqlTableSetColumnDefaultClauseMatcher, with the same single argument but a
            // different returned type.
            return new MatcherProcessor.SqlSetColumnDefaultClauseMatcher(DefaultClausePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql alter set not null clause.
        /// </summary>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlSetColumnNotNullClauseMatcher()
        {
            // This takes no arguments, so every returned matcher is configured alike.
            return new MatcherProcessor.SqlSetColumnNotNullClauseMatcher();
        }

        /// <summary>
        /// Creates a matcher for sql table alter set default clause.
        /// </summary>
        /// <param name="DefaultClausePropMatcher">Default clause matcher.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlTableSetColumnDefaultClauseMatcher(IMatcher DefaultClausePropMatcher)
        {
            // This builds the table-level counterpart of CreateSqlSetColumnDefaultClauseMatcher.
            // Overriding one does not change the other.
            return new MatcherProcessor.SqlTableSetColumnDefaultClauseMatcher(DefaultClausePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql drop column definition.
        /// </summary>
        /// <param name="ColumnPropMatcher">Matcher for column.</param>
        /// <param name="IfExistsPropMatcher">Matcher for if exists.</param>
        /// <param name="ColumnNamePropMatcher">Matcher for column name.</param>
        /// <param name="DropBehaviorPropMatcher">Matcher for drop behavior.</param>
        /// <returns>The requiered matcher</returns>
        public virtual IMatcher CreateSqlDropColumnDefinitionMatcher(OptionMatcher ColumnPropMatcher,
                                                                     OptionMatcher IfExistsPropMatcher,
                                                                     ISeqMatcher<SqlName> ColumnNamePropMatcher,
                                                                     OptionMatcher DropBehaviorPropMatcher)
        {
            // Three of the four inputs are OptionMatcher. Only the column name list is a sequence
            // matcher of SqlName, so argument order is the only thing keeping COLUMN, IF EXISTS
            // and the drop behaviour apart.
            return new MatcherProcessor.SqlDropColumnDefinitionMatcher(ColumnPropMatcher,
                                                                       IfExistsPropMatcher,
                                                                       ColumnNamePropMatcher,
                                                                       DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for Drop system version clause.
        /// </summary>
        /// <param name="DropBehaviorPropMatcher">Matcher for drop behavior.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlDropSystemVersioningClauseMatcher(IMatcher DropBehaviorPropMatcher)
        {
            // The drop behaviour is passed through unchanged. Whether it may be missing depends on
            // the supplied matcher.
            return new MatcherProcessor.SqlDropSystemVersioningClauseMatcher(DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for Sql drop table constraint definition.
        /// </summary>
        /// <param name="ConstraintNamePropMatcher">Matcher for constraint name.</param>
        /// <param name="DropBehaviorPropMatcher">Matcher for drop behavior.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlDropTableConstraintDefinitionMatcher(ISeqMatcher<SqlName> ConstraintNamePropMatcher,
                                                                              OptionMatcher DropBehaviorPropMatcher)
        {
            // Constraint names arrive as a sequence of SqlName, so a qualified name made of
            // several parts is matched as one list.
            return new MatcherProcessor.SqlDropTableConstraintDefinitionMatcher(ConstraintNamePropMatcher,
                                                                                DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for  sql drop table period definition.
        /// </summary>
        /// <param name="PeriodSpecificationPropMatcher">Matcher for period specification.</param>
        /// <param name="DropBehaviorPropMatcher">Matcher for drop behavior.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlDropTablePeriodDefinitionMatcher(IMatcher PeriodSpecificationPropMatcher,
                                                                          OptionMatcher DropBehaviorPropMatcher)
        {
            // The period specification is required (IMatcher), while the drop behaviour is
            // optional (OptionMatcher).
            return new MatcherProcessor.SqlDropTablePeriodDefinitionMatcher(PeriodSpecificationPropMatcher,
                                                                           DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Creates a Matcher for sql add system time period column list.
        /// </summary>
        /// <returns>The required matcher</returns>
        public virtual IMatcher CreateSqlAddSystemTimePeriodColumnListMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnDefinitionPropMatcher)
        {
            // The optional COLUMN keyword comes first and the column definition second. Both are
            // passed on in that order.
            return new MatcherProcessor.SqlAddSystemTimePeriodColumnListMatcher(ColumnPropMatcher, ColumnDefinitionPropMatcher);
        }
        /// <summary>
        /// Creates a matcher for sql add system versioning clause.
        /// </summary>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAddSystemVersioningClauseMatcher()
        {
            // This takes no arguments, so an override can only change the returned type.
            return new MatcherProcessor.SqlAddSystemVersioningClauseMatcher();
        }

        /// <summary>
        /// Creates a matcher for sql add table element.
        /// </summary>
        /// <param name="ColumnPropMatcher">Matcher for optional column.</param>
        /// <param name="LparPropMatcher">Matcher for optional left parenthesis.</param>
        /// <param name="ElementsPropMatcher">Matcher for list sql elements.</param>
        /// <param name="RparPropMatcher">Matcher for optional right parenthesis.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAddTableElementMatcher(OptionMatcher ColumnPropMatcher,
                                                                OptionMatcher LparPropMatcher,
                                                                ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher,
                                                                OptionMatcher RparPropMatcher)
        {
            // The parentheses are two independent OptionMatcher slots, so nothing here makes a
            // left parenthesis require a right one. Any such pairing rule lives in the matcher
            // built here.
            return new MatcherProcessor.SqlAddTableElementMatcher(ColumnPropMatcher,
                                                                   LparPropMatcher,
                                                                   ElementsPropMatcher,
                                                                   RparPropMatcher);
        }

        /// <summary>
        /// Matcher for sql alter column definition.
        /// </summary>
        /// <param name="AlterModifyPropMatcher">Matcher for alter modify.</param>
        /// <param name="ColumnPropMatcher">Matcher for optional column.</param>
        /// <param name="ColumnNamePropMatcher">Matcher for sql constraint name definition.</param>
        /// <param name="AlterColumnActionPropMatcher">Matcher for alter column action.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterColumnDefinitionMatcher(IMatcher AlterModifyPropMatcher,
                                                                      OptionMatcher ColumnPropMatcher,
                                                                      IMatcher ColumnNamePropMatcher,
                                                                      IMatcher AlterColumnActionPropMatcher)
        {
            // Only the COLUMN keyword is optional here. The modify keyword, column name and action
            // are all required matchers, in that order.
            return new MatcherProcessor.SqlAlterColumnDefinitionMatcher(AlterModifyPropMatcher,
                                                                        ColumnPropMatcher,
                                                                        ColumnNamePropMatcher,
                                                                        AlterColumnActionPropMatcher);
        }

        /// <summary>
        /// Matcher for sqls alter rename.
        /// </summary>
        /// <param name="ColumnPropMatcher">Matcher for optional column.</param>
        /// <param name="SourceColumnNamePropMatcher">Matcher for column name.</param>
        /// <param name="TargetColumnNamePropMatcher">Matcher target column name.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterRenameMatcher(OptionMatcher ColumnPropMatcher,
                                                            OptionMatcher SourceColumnNamePropMatcher,
                                                            ISeqMatcher<SqlName> TargetColumnNamePropMatcher)
        {
            // The source name is optional while the target name is a SqlName sequence, so a target
            // may be qualified.
            return new MatcherProcessor.SqlAlterRenameMatcher(ColumnPropMatcher,
                                                              SourceColumnNamePropMatcher,
                                                              TargetColumnNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql alter table attach partition.
        /// </summary>
        /// <param name="PartitionNamePropMatcher">Partition name matcher.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterTableAttachPartitionMatcher(OptionMatcher PartitionNamePropMatcher)
        {
            // The partition name is an OptionMatcher here, but the detach variant below takes a
            // required IMatcher. The two are not interchangeable.
            return new MatcherProcessor.SqlAlterTableAttachPartitionMatcher(PartitionNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql alter table constraint definition map.
        /// </summary>
        /// <param name="ConstraintNamePropMatcher">Matcher for constraint name.</param>
        /// <param name="CharacteristicsPropMatcher">Matcher for constraint characteristics.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterTableConstraintDefinitionMatcher(IMatcher ConstraintNamePropMatcher,
                                                                               ISeqMatcher<ISqlConstraintCharacteristics> CharacteristicsPropMatcher)
        {
            // The characteristics are matched as a sequence, so any number of them, as the
            // sequence matcher allows, may follow the constraint name.
            return new MatcherProcessor.SqlAlterTableConstraintDefinitionMatcher(ConstraintNamePropMatcher,
                                                                                 CharacteristicsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for sql alter table  detach partition.
        /// </summary>
        /// <param name="PartitionNamePropMatcher">Matcher for partition name.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterTableDetachPartitionMatcher(IMatcher PartitionNamePropMatcher)
        {
            // Unlike attach, detach requires its partition name matcher.
            return new MatcherProcessor.SqlAlterTableDetachPartitionMatcher(PartitionNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for Sql alter table rename matcher. 
        /// </summary>
        /// <param name="AlterRenamePropMatcher">Matcher for alter rename stuff.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterTableRenameMatcher(IMatcher AlterRenamePropMatcher)
        {
            // This wraps a rename matcher, such as the one from CreateSqlAlterRenameMatcher, so a
            // table rename and a column rename share one shape.
            return new MatcherProcessor.SqlAlterTableRenameMatcher(AlterRenamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for Sql drop table action matcher.
        /// </summary>
        /// <param name="ColumnNamePropMatcher">Matcher for list droppe elements.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlDropTableActionMatcher(ISeqMatcher<SqlDropTableElement> ColumnNamePropMatcher)
        {
            // The parameter name says column, but the sequence holds SqlDropTableElement items, so
            // whatever drop elements that type covers are matched.
            return new MatcherProcessor.SqlDropTableActionMatcher(ColumnNamePropMatcher);
        }
        /// <summary>
        /// Creates a matcher for sql alter owner to matcher.
        /// </summary>
        /// <param name="NewOwnerNamePropMatcher">Matcher for new owner name.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlOwnerToMatcher(IMatcher NewOwnerNamePropMatcher)
        {
            // This matcher takes only the new owner name. It is reused by whatever ALTER forms
            // accept OWNER TO.
            return new MatcherProcessor.SqlOwnerToMatcher(NewOwnerNamePropMatcher);
        }

        #region Sqls added

        /// <summary>
        /// Creates a add composite type to alter type statement matcher.
        /// </summary>
        /// <param name="NamePropMatcher">Matcher for updated attribute name.</param>
        /// <param name="TypePropMatcher">Matcher for updated attribute type.</param>
        /// <param name="DefaultPropMatcher">Matcher for atribute default value.</param>
        /// <param name="CollatePropMatcher">Matcher for attribute collate.</param>
        /// <param name="CascadeOrRestrictPropMatcher">Matcher for cascade or restrict.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAddAttributeElementMatcher(IMatcher NamePropMatcher, IMatcher TypePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
        {
            // This takes two required matchers (name and type) followed by three optional ones
            // (default, collate, cascade or restrict). The three OptionMatcher slots must stay in
            // this order.
            return new MatcherProcessor.SqlAddAttributeElementMatcher(NamePropMatcher, TypePropMatcher, DefaultPropMatcher, CollatePropMatcher, CascadeOrRestrictPropMatcher);
        }

        /// <summary>
        /// Creates a drop composite type to alter type statement matcher.
        /// </summary>
        /// <param name="IfNotExistsPropMatcher">Matcher for optional if not exists predicate.</param>
        /// <param name="NamePropMatcher">Matcher for updated attribute name.</param>
        /// <param name="CascadeOrRestrictPropMatcher">Matcher for cascade or restrict.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlDropAttributeElementMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
        {
            // The optional existence predicate comes before the required name, and cascade or
            // restrict comes after it.
            return new MatcherProcessor.SqlDropAttributeElementMatcher(IfNotExistsPropMatcher, NamePropMatcher, CascadeOrRestrictPropMatcher);
        }

        /// <summary>
        /// Creates an alter type statement matcher.
        /// </summary>
        /// <param name="NamePropMatcher">Matcher for the name of the type to be altered.</param>
        /// <param name="AlterTypeActionsPropMatcher">Matcher for the sequence of alter type actions.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlAlterTypeStatementMatcher(IMatcher NamePropMatcher, ISeqMatcher<ISqlAlterStatementAction> AlterTypeActionsPropMatcher)
        {
            // Actions are any ISqlAlterStatementAction in a sequence, so one ALTER TYPE can carry
            // several actions.
            return new MatcherProcessor.SqlAlterTypeStatementMatcher(NamePropMatcher, AlterTypeActionsPropMatcher);
        }

        /// <summary>
        /// Creates a SqlAlterIndexMatcher.
        /// </summary>
        /// <param name="IndexNamePropMatcher">Matcher for optional index name.</param>
        /// <param name="ActionPropMatcher">Matcher for index action.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterIndexMatcher(OptionMatcher IndexNamePropMatcher, IMatcher ActionPropMatcher)
        {
            // The index name is optional, but the action is required.
            return new MatcherProcessor.SqlAlterIndexMatcher(IndexNamePropMatcher, ActionPropMatcher);
        }

        /// <summary>
        /// Creates a Sql alter synonym matcher.
        /// </summary>
        /// <param name="SynonymNamePropMatcher">Matcher property for synonym name.</param>
        /// <param name="ActionPropMatcher">Matcher property for synonym action.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterSynonymMatcher(IMatcher SynonymNamePropMatcher, IMatcher ActionPropMatcher)
        {
            // Both the synonym name and the action are required here, unlike the index form.
            return new MatcherProcessor.SqlAlterSynonymMatcher(SynonymNamePropMatcher, ActionPropMatcher);
        }

        /// <summary>
        /// Creates a Sql alter table matcher.
        /// </summary>
        /// <param name="TableNamePropMatcher">Matcher for the name of te table to be modified.</param>
        /// <param name="AlterTableActionPropMatcher">Matcher for the sequence of actions to be applied to the table.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterTableStatementMatcher(ISeqMatcher<SqlName> TableNamePropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher)
        {
            // The table name and the actions are both sequences, so the name may be qualified and
            // several actions may follow one name.
            return new MatcherProcessor.SqlAlterTableStatementMatcher(TableNamePropMatcher, AlterTableActionPropMatcher);
        }

        /// <summary>
        /// Creates a Sql alter view matcher.
        /// </summary>
        /// <param name="IfExistsPropMatcher">Optional if exists matcher.</param>
        /// <param name="ViewNamePropMatcher">Matcher property for view name.</param>
        /// <param name="AlterViewOptionPropMatcher">Matcher property for alter view action.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlAlterViewStatementMatcher(OptionMatcher IfExistsPropMatcher, IMatcher ViewNamePropMatcher, IMatcher AlterViewOptionPropMatcher)
        {
            // IF EXISTS is optional. The view name and the view option are both required.
            return new MatcherProcessor.SqlAlterViewStatementMatcher(IfExistsPropMatcher, ViewNamePropMatcher, AlterViewOptionPropMatcher);
        }

        /// <summary>
        /// Creates a sql datetime field keyword matcher.
        /// </summary>
        /// <param name="KeywordPropMatcher">The matcher property for the sql datetime field keyword</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlDatetimeFieldKeywordMatcher(IMatcher KeywordPropMatcher)
        {
            // The keyword matcher decides which datetime field words are accepted. This wrapper
            // adds no filtering of its own.
            return new MatcherProcessor.SqlDatetimeFieldKeywordMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Creates a sql time zone hour matcher.
        /// </summary>
        /// <returns>the required matcher instance.</returns>
        public virtual IMatcher CreateSqlTimeZoneHourMatcher()
        {
            // This takes no arguments, so every instance is the same kind of matcher.
            return new MatcherProcessor.SqlTimeZoneHourMatcher();
        }

        /// <summary>
        /// Creates a sql time zone minute matcher.
        /// </summary>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlTimeZoneMinuteMatcher()
        {
            // This takes no arguments, so every instance is the same kind of matcher.
            return new MatcherProcessor.SqlTimeZoneMinuteMatcher();
        }

        /// <summary>
        /// Creates a <see cref="SqlAsIsComment"/> matcher instance.
        /// </summary>
        /// <param name="AsOrIsPropMatcher">Matcher property for the as or is keyword.</param>
        /// <param name="CommentPropMatcher">Matcher property for the comment clause.</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlAsIsCommentMatcher(OptionMatcher AsOrIsPropMatcher, IMatcher CommentPropMatcher)
        {
            // AS or IS is optional, so a comment may follow without either keyword. The comment
            // itself is required.
            return new MatcherProcessor.SqlAsIsCommentMatcher(AsOrIsPropMatcher, CommentPropMatcher);
        }

        /// <summary>
        /// Creates a comment clause matcher.
        /// </summary>
        /// <param name="LiteralPropMatcher">The matcher property of the literal expression.</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlCommentClauseMatcher(IMatcher LiteralPropMatcher)
        {
            // The comment text is matched through a literal expression matcher supplied by the
            // caller.
            return new MatcherProcessor.SqlCommentClauseMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// Creates a comment on matcher.
        /// </summary>
        /// <param name="OnPropMatcher">Optional on matcher property.</param>
        /// <param name="CommentedObjectTypePropMatcher">Optional comment object type keyword matcher.</param>
        /// <param name="AsIsCommentPropMatcher">The comment matcher property.</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlCommentOnMatcher(OptionMatcher OnPropMatcher,
                                                                    OptionMatcher CommentedObjectTypePropMatcher,
                                                                    OptionMatcher AsIsCommentPropMatcher
                                                                    )
        {
            // All three parts are OptionMatcher, so a statement that leaves out ON, the object
            // type and the comment is still within what this matcher is given.
            return new MatcherProcessor.SqlCommentOnMatcher(OnPropMatcher,
                                                                    CommentedObjectTypePropMatcher,
                                                                    AsIsCommentPropMatcher
                                                                    );
        }

        /// <summary>
        /// Creates a comment on materialized view matcher.
        /// </summary>
        /// <param name="ObjectNamePropMatcher">The matcher property for the object name.</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlCommentOnMaterializedViewMatcher(IMatcher ObjectNamePropMatcher)
        {
            // Only the object name is configurable here.
            return new MatcherProcessor.SqlCommentOnMaterializedViewMatcher(ObjectNamePropMatcher);
        }

        /// <summary>
        /// Creates a comment on routine with type matcher.
        /// </summary>
        /// <param name="KeywordPropMatcher">The matcher property for the keyword matcher.</param>
        /// <param name="ObjectNamePropMatcher">The matcher property for the object name matcher.</param>
        /// <param name="ParameterListPropMatcher">The optinal matcher property for the parameter list matcher.</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlCommentOnRoutineArgTypeMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher, OptionMatcher ParameterListPropMatcher)
        {
            // The keyword and name are required, while the parameter list is optional. That lets a
            // routine be named with or without its argument types.
            return new MatcherProcessor.SqlCommentOnRoutineArgTypeMatcher(KeywordPropMatcher, ObjectNamePropMatcher, ParameterListPropMatcher);
        }

        /// <summary>
        /// Creates the commit statement no chain matcher.
        /// </summary>
        /// <param name="NoPropMatcher">The matcher property for the optional no keyword matcher.</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlAndNoChainMatcher(OptionMatcher NoPropMatcher)
        {
            // NO is optional, so this one matcher covers both AND CHAIN and AND NO CHAIN.
            return new MatcherProcessor.SqlAndNoChainMatcher(NoPropMatcher);
        }

        /// <summary>
        /// Creates the commit matcher.
        /// </summary>
        /// <param name="WorkTransactionPropMatcher">The matcher property for the optional work and transaction keywords.</param>
        /// <param name="AndChainPropMatcher">The matcher property for the optional and chain clause.</param>
        /// <returns>The required matcher instance.</returns>
        public virtual IMatcher CreateSqlCommitMatcher(OptionMatcher WorkTransactionPropMatcher,
                                               OptionMatcher AndChainPropMatcher)
        {
            // Both parts of COMMIT after the keyword are optional, so a bare COMMIT fits the
            // inputs given here.
            return new MatcherProcessor.SqlCommitMatcher(WorkTransactionPropMatcher, AndChainPropMatcher);
        }

        /// <summary>
        /// CreateSqlCallMatcher.
        /// </summary>
        /// <param name="RoutineInvocationPropMatcher"> RoutineInvocationPropMatcher matcher.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlCallMatcher(IMatcher RoutineInvocationPropMatcher) =>
            new MatcherProcessor.SqlCallMatcher(RoutineInvocationPropMatcher);

        /// <summary>
        /// Creates the matcher for the return statement.
        /// </summary>
        /// <param name="ReturnValuePropMatcher">Matcher for SQL expression to be returned.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlReturnStatementMatcher(OptionMatcher ReturnValuePropMatcher) =>
            new MatcherProcessor.SqlReturnStatementMatcher(ReturnValuePropMatcher);

        /// <summary>
        /// Creates ascending and descending order specification matcher.
        /// </summary>
        /// <param name="ColumnNamePropMatcher">Matcher For indexed column name.</param>
        /// <param name="DirectionPropMatcher">Matcher for index direction.</param>
        /// <returns>The requireed matcher.</returns>
        public virtual IMatcher CreateSqlAscOrDescIndexColumnItemMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DirectionPropMatcher)
        {
            // The direction is optional, so a column with no ASC or DESC is still an item.
            return new MatcherProcessor.SqlAscOrDescIndexColumnItemMatcher(ColumnNamePropMatcher, DirectionPropMatcher);
        }

        /// <summary>
        /// Creates the matcher for the create index ast object.
        /// </summary>
        /// <param name="PropertiesPropMatcher">Matcher for optional properties.</param>
        /// <param name="IndexNamePropMatcher">Matcher for optional index name.</param>
        /// <param name="IndexDefinitionPropMatcher">Matcher for index definition.</param>
        /// <param name="IndexOptionPropMatcher">Matcher for list of index options.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlCreateIndexMatcher(OptionMatcher PropertiesPropMatcher,
                                                                            OptionMatcher IndexNamePropMatcher,
                                                                            IMatcher IndexDefinitionPropMatcher,
                                                                            ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher)
        {
            // Properties and name are optional and the definition is required. The index options
            // are a sequence that follows last.
            return new MatcherProcessor.SqlCreateIndexMatcher(PropertiesPropMatcher,
                                                                                                IndexNamePropMatcher,
                                                                                                IndexDefinitionPropMatcher,
                                                                                                IndexOptionPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for index element.
        /// </summary>
        /// <param name="ValuePropMatcher">Matcher for name or expression.</param>
        /// <param name="OptionListPropMatcher">Matcher for list of indexdevice option.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlIndexElementMatcher(OptionMatcher ValuePropMatcher,
                                                                ISeqMatcher<ISqlIndexElementOption> OptionListPropMatcher)
        {
            // The value, whether a name or an expression, is optional here, and the options list
            // is a sequence.
            return new MatcherProcessor.SqlIndexElementMatcher(ValuePropMatcher,
                                                                                    OptionListPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for copying an index type option.
        /// </summary>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlIndexOptionMatcher()
        {
            // This takes no arguments, so an override can only change the returned type.
            return new MatcherProcessor.SqlIndexOptionMatcher();
        }

        /// <summary>
        /// Creates matcher for the table index matcher.
        /// </summary>
        /// <param name="TableNamePropMatcher">Matcher for table name.</param>
        /// <param name="LparPropMatcher">Matcher for left paren.</param>
        /// <param name="ElementListPropMatcher">Matcher for list of index elements.</param>
        /// <param name="RparPropMatcher">Matcher for right parent.</param>
        /// <returns>The requiered matcher.</returns>
        public virtual IMatcher CreateSqlTableIndexDefinitionMatcher(IMatcher TableNamePropMatcher,
                                                                    OptionMatcher LparPropMatcher,
                                                                    ISeqMatcher<SqlIndexElement> ElementListPropMatcher,
                                                                    OptionMatcher RparPropMatcher)
        {
            // As with add table element, the two parentheses are separate optional slots, with no
            // pairing enforced in this factory.
            return new MatcherProcessor.SqlTableIndexDefinitionMatcher(TableNamePropMatcher,
                                                                        LparPropMatcher,
                                                                        ElementListPropMatcher,
                                                                        RparPropMatcher);
        }

        /// <summary>
        /// Creates the matcher for cache sequence generatory option matcher
        /// </summary>
        /// <param name="NumericConstantPropMatcher">Matcher for the numeric constant.</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlCacheMatcher(IMatcher NumericConstantPropMatcher) => new MatcherProcessor.SqlCacheMatcher(NumericConstantPropMatcher);

        /// <summary>
        /// Creates the matcher for cycle sequence generatory option matcher
        /// </summary>
        /// <param name="NoPropMatcher">Matcher for the optional no keyword</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlCycleMatcher(OptionMatcher NoPropMatcher) => new MatcherProcessor.SqlCycleMatcher(NoPropMatcher);

        /// <summary>
        /// Creates the matcher for max value sequence generatory option matcher
        /// </summary>
        /// <param name="GeneratorMaxValuePropMatcher">Matcher for the sequence generator max value</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlMaxValueSequenceMatcher(IMatcher GeneratorMaxValuePropMatcher) => new MatcherProcessor.SqlMaxValueSequenceMatcher(GeneratorMaxValuePropMatcher);

        /// <summary>
        /// Creates the matcher for min value sequence generatory option matcher
        /// </summary>
        /// <param name="MinValuePropMatcher">Matcher for the sequence generator min value</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlMinValueSequenceMatcher(IMatcher MinValuePropMatcher) => new MatcherProcessor.SqlMinValueSequenceMatcher(MinValuePropMatcher);

        /// <summary>
        /// Creates the matcher for nocache sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoCacheMatcher() => new MatcherProcessor.SqlNoCacheMatcher();

        /// <summary>
        /// Creates the matcher for no cache sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoCacheNoSpacesMatcher() => new MatcherProcessor.SqlNoCacheNoSpacesMatcher();

        /// <summary>
        /// Creates the matcher for no cycle sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoCycleNoSpacesMatcher() => new MatcherProcessor.SqlNoCycleNoSpacesMatcher();

        /// <summary>
        /// Creates the matcher for no max value sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoMaxValueMatcher() => new MatcherProcessor.SqlNoMaxValueMatcher();

        /// <summary>
        /// Creates the matcher for no max value sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoMaxValueNoSpacesMatcher() => new MatcherProcessor.SqlNoMaxValueNoSpacesMatcher();

        /// <summary>
        /// Creates the matcher for no min value sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoMinValueMatcher() => new MatcherProcessor.SqlNoMinValueMatcher();

        /// <summary>
        /// Creates the matcher for no min value sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoMinValueNoSpacesMatcher() => new MatcherProcessor.SqlNoMinValueNoSpacesMatcher();

        /// <summary>
        /// Creates the matcher for no  order sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlNoOrderNoSpacesMatcher() => new MatcherProcessor.SqlNoOrderNoSpacesMatcher();

        /// <summary>
        /// Creates the matcher for order sequence generatory option matcher
        /// </summary>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlOrderMatcher(OptionMatcher NoPropMatcher) => new MatcherProcessor.SqlOrderMatcher(NoPropMatcher);

        /// <summary>
        /// Creates the matcher for increment sequence generatory option matcher
        /// </summary>
        /// <param name="IncrementValuePropMatcher">Matcher for the increment value</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorIncrementMatcher(IMatcher IncrementValuePropMatcher) => new MatcherProcessor.SqlSequenceGeneratorIncrementMatcher(IncrementValuePropMatcher);

        /// <summary>
        /// Creates the matcher for sequence generatior by option sequence generatory option matcher
        /// </summary>
        /// <param name="ByPropMatcher">Matcher for the by keyword</param>
        /// <param name="GeneratorIncrementPropMatcher"> Matcher for the increment value </param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorIncrementByOptionMatcher(OptionMatcher ByPropMatcher, IMatcher GeneratorIncrementPropMatcher) => new MatcherProcessor.SqlSequenceGeneratorIncrementByOptionMatcher(ByPropMatcher, GeneratorIncrementPropMatcher);

        /// <summary>
        /// Creates the matcher for sequence generator max value sequence generatory option matcher
        /// </summary>
        /// <param name="ValuePropMatcher">Matcher for the sequence generator max value</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorMaxValueMatcher(IMatcher ValuePropMatcher) => new MatcherProcessor.SqlSequenceGeneratorMaxValueMatcher(ValuePropMatcher);

        /// <summary>
        /// Creates the matcher for for sequence generator min value sequence generatory option matcher
        /// </summary>
        /// <param name="ValuePropMatcher">Matcher for the sequence generator min value</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorMinValueMatcher(IMatcher ValuePropMatcher) => new MatcherProcessor.SqlSequenceGeneratorMinValueMatcher(ValuePropMatcher);

        /// <summary>
        /// Create the matcher for always or default for sequence generator matcher
        /// </summary>
        /// <param name="ValuePropMatcher">Matcher for the value of the choice</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlAlwaysOrDefaultMatcher(ChoiceMatcher ValuePropMatcher) => new MatcherProcessor.SqlAlwaysOrDefaultMatcher(ValuePropMatcher);

        /// <summary>
        /// Create the matcher for common sequence  options
        /// </summary>
        /// <param name="CommonSequenceOptionPropMatcher">Matcher for the sequence generator option</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlCommonSequenceGeneratorOptionsMatcher(ISeqMatcher<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionPropMatcher) => new MatcherProcessor.SqlCommonSequenceGeneratorOptionsMatcher(CommonSequenceOptionPropMatcher);

        /// <summary>
        /// Creates the matcher for generated as identity matcher
        /// </summary>
        /// <param name="CommonSequencePropMatcher">Matcher for the parenthesize sequence option matcher</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlGeneratedAsIdentityMatcher(OptionMatcher CommonSequencePropMatcher) => new MatcherProcessor.SqlGeneratedAsIdentityMatcher(CommonSequencePropMatcher);

        /// <summary>
        /// Creates the matcher for generated as row keywords
        /// </summary>
        /// <param name="KeywordPropMatcher">Matcher for the row or rows keyword matcher</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlGeneratedAsRowMatcher(IMatcher KeywordPropMatcher) => new MatcherProcessor.SqlGeneratedAsRowMatcher(KeywordPropMatcher);

        /// <summary>
        /// Creates the matcher for generated clause
        /// </summary>
        /// <param name="AlwaysOrDefaultPropMatcher"> Matcher for the optional always or default matcher</param>
        /// <param name="ValuePropMatcher">Matcher for the mandatory value expression matcher</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlGeneratedClauseMatcher(OptionMatcher AlwaysOrDefaultPropMatcher, IMatcher ValuePropMatcher) => new MatcherProcessor.SqlGeneratedClauseMatcher(AlwaysOrDefaultPropMatcher, ValuePropMatcher);

        /// <summary>
        /// Creates the matcher for sequence generator rename sequence generatory option matcher
        /// </summary>
        /// <param name="NamePropMatcher">Matcher for the sequence name</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorRenameOptionMatcher(IMatcher NamePropMatcher) => new MatcherProcessor.SqlSequenceGeneratorRenameOptionMatcher(NamePropMatcher);

        /// <summary>
        /// Creates the matcher for set schema keyword sequence generatory option matcher
        /// </summary>
        /// <param name="NamePropMatcher">Matcher for the sequence name</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorSetSchemaOptionMatcher(IMatcher NamePropMatcher) => new MatcherProcessor.SqlSequenceGeneratorSetSchemaOptionMatcher(NamePropMatcher);

        /// <summary>
        /// Creates the matcher for sequence generator start value sequence generatory option matcher
        /// </summary>
        /// <param name="StartValuePropMatcher">Matcher for the sequence generator start value</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorStartValueMatcher(IMatcher StartValuePropMatcher) => new MatcherProcessor.SqlSequenceGeneratorStartValueMatcher(StartValuePropMatcher);

        /// <summary>
        /// Creates the matcher for sequence generator start with option sequence generatory option matcher
        /// </summary>
        /// <param name="WithPropMatcher">Matcher for the with keyword</param>
        /// <param name="GeneratorValuePropMatcher">Matcher for the sequence generator start value</param>
        /// <returns>the required matcher</returns>
        public virtual IMatcher CreateSqlSequenceGeneratorStartWithOptionMatcher(OptionMatcher WithPropMatcher, IMatcher GeneratorValuePropMatcher) => new MatcherProcessor.SqlSequenceGeneratorStartWithOptionMatcher(WithPropMatcher, GeneratorValuePropMatcher);

        /// <summary>
        /// Creates the matcher for sqls check column constraint.
        /// </summary>
        /// <param name="NameDefinitionPropMatcher">Matcher option constraint name definition.</param>
        /// <param name="BodyPropMatcher">Matcher for the constraint check expression.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlCheckColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.SqlCheckColumnConstraintMatcher(NameDefinitionPropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// Creates the matcher for the sql column constraint defined by the notnullConstraint rule.
        /// </summary>
        /// <param name="NameDefinitionPropMatcher">Matcher for the optional named constraint definition.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher)
        {
            return new MatcherProcessor.SqlColumnConstraintMatcher(NameDefinitionPropMatcher);
        }

        /// <summary>
        /// Creates the SQL constraint name definition matcher.
        /// </summary>
        /// <param name="NamePropMatcher">Matcher for the constraint name.</param>
        /// <returns>The required matcher.</returns>
        public virtual IMatcher CreateSqlConstraintNameDefinitionMatcher(IMatcher NamePropMatcher) => new MatcherProcessor.SqlConstraintNameDefinitionMatcher(NamePropMatcher);

        #endregion
    }
}
