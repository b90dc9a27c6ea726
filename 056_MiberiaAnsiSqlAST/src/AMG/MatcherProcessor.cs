/*
 * Builds matcher objects from parsed SQL tree nodes for ALTER, DROP, ADD, COMMENT, COMMIT and CALL
 * constructs, with one Prepare method per node kind. Each method casts the incoming ICompound to
 * its concrete node class. It turns each child field into a child matcher through the inherited
 * PrepareTypeMatcher, PrepareAtomValueMatcher, PrepareCompoundSequenceTypeMatcher or
 * PrepareOptionTypeMatcher helpers, then hands the results to the matching Create call on Factory.
 * Optional fields become null when absent but are still wrapped by PrepareOptionTypeMatcher, so
 * the factory gets the same argument count whether or not a part is present. The same context is
 * passed down unchanged to every child call, and Factory must be set before any method runs.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		
		/// <summary>
		/// Every Prepare method builds its result through this field, and nothing here assigns it.
		/// Any Prepare call made before it is set fails with a NullReferenceException. Because the
		/// methods are virtual, a subclass can replace the handling of one node kind and still
		/// reuse this factory.
		/// </summary>
		public ASTMatcherFactory Factory;

		/// <summary>
		/// The node arrives as ICompound and is downcast first, so a node of another class throws
		/// InvalidCastException before any child is visited. The routine designator becomes a
		/// single child matcher and the options a sequence matcher, passed in that order.
		/// </summary>
		public virtual IMatcher PrepareAlterRoutineStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterRoutineStatement x = (SqlAlterRoutineStatement) xP;
            return this.Factory.CreateSqlAlterRoutineStatementMatcher(this.PrepareTypeMatcher(x.RoutineDesignator, ctxt), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.Options), ctxt));
        }

        public virtual IMatcher PrepareAlterSequenceStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterSequenceStatement x = (SqlAlterSequenceStatement) xP;
            // When IfExists holds no value, the option helper receives null; otherwise the value
            // is cast to ICompound and prepared. In every call in this file, the flag given to
            // PrepareOptionTypeMatcher is true when the inner matcher comes from
            // PrepareTypeMatcher and false when it comes from PrepareAtomValueMatcher; keep that
            // pairing when adding an optional field.
            return this.Factory.CreateSqlAlterSequenceStatementMatcher(this.PrepareOptionTypeMatcher(true, x.IfExists.HasValue? this.PrepareTypeMatcher(((ICompound) x.IfExists.Value), ctxt): null), this.PrepareTypeMatcher(x.SequenceName, ctxt), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.Options), ctxt));
        }

        public virtual IMatcher PrepareAddColumnTableElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAddColumnTableElement x = (SqlAddColumnTableElement) xP;
            // Element is narrowed to SqlColumnDefinition before preparation, so an element of any
            // other class throws here rather than inside the helper.
            return this.Factory.CreateSqlAddColumnTableElementMatcher(this.PrepareTypeMatcher(((SqlColumnDefinition) x.Element), ctxt));
        }

        public virtual IMatcher PrepareAddColumnScopeClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAddColumnScopeClause x = (SqlAddColumnScopeClause) xP;
            // TableName is narrowed to SqlName the same way, so a table name of another class
            // fails at this cast.
            return this.Factory.CreateSqlAddColumnScopeClauseMatcher(this.PrepareTypeMatcher(((SqlName) x.TableName), ctxt));
        }

        public virtual IMatcher PrepareAlterColumnDataTypeClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterColumnDataTypeClause x = (SqlAlterColumnDataTypeClause) xP;
            // Set and Data are optional keyword atoms matched by their value, while the data type
            // is required and narrowed to SqlDataType. Example: Set present and Data absent yields
            // option(false, atom matcher for Set), then option(false, null), then the data type
            // matcher.
            return this.Factory.CreateSqlAlterColumnDataTypeClauseMatcher(this.PrepareOptionTypeMatcher(false, x.Set.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Set.Value), ctxt): null), this.PrepareOptionTypeMatcher(false, x.Data.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Data.Value), ctxt): null), this.PrepareTypeMatcher(((SqlDataType) x.DataType), ctxt));
        }

        public virtual IMatcher PrepareAlterDropColumnDefaultClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterDropColumnDefaultClause x = (SqlAlterDropColumnDefaultClause) xP;
            // No field of the node reaches the factory, so the resulting matcher is chosen by the
            // node's class alone; the cast still rejects a node of any other class.
            return this.Factory.CreateSqlAlterDropColumnDefaultClauseMatcher();
        }

        public virtual IMatcher PrepareAlterIdentityColumnSpecification1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterIdentityColumnSpecification1 x = (SqlAlterIdentityColumnSpecification1) xP;
            // SetIdentity is a single required child, and ColumnOption is matched as a sequence
            // after it.
            return this.Factory.CreateSqlAlterIdentityColumnSpecification1Matcher(this.PrepareTypeMatcher(x.SetIdentity, ctxt), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.ColumnOption), ctxt));
        }

        public virtual IMatcher PrepareAlterIdentityColumnSpecification2Matcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterIdentityColumnSpecification2 x = (SqlAlterIdentityColumnSpecification2) xP;
            // The whole node reduces to one sequence matcher built over the AlterIdentity items.
            return this.Factory.CreateSqlAlterIdentityColumnSpecification2Matcher(this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.AlterIdentity), ctxt));
        }

        public virtual IMatcher PrepareAlterTableDropColumnDefaultClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterTableDropColumnDefaultClause x = (SqlAlterTableDropColumnDefaultClause) xP;
            // DropDefault is required and prepared as a typed child, unlike the argument-less
            // drop-default clause handled above.
            return this.Factory.CreateSqlAlterTableDropColumnDefaultClauseMatcher(this.PrepareTypeMatcher(x.DropDefault, ctxt));
        }

        public virtual IMatcher PrepareDropColumnNotNullClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropColumnNotNullClause x = (SqlDropColumnNotNullClause) xP;
            // This factory call takes no arguments, so nothing from the node is matched beyond its
            // class.
            return this.Factory.CreateSqlDropColumnNotNullClauseMatcher();
        }

        public virtual IMatcher PrepareDropColumnScopeClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropColumnScopeClause x = (SqlDropColumnScopeClause) xP;
            // DropBehavior is required here, while the drop-column and drop-constraint definitions
            // below treat it as optional.
            return this.Factory.CreateSqlDropColumnScopeClauseMatcher(this.PrepareTypeMatcher(x.DropBehavior, ctxt));
        }

        public virtual IMatcher PrepareDropGenerationExpressionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropGenerationExpressionClause x = (SqlDropGenerationExpressionClause) xP;
            // Like the other argument-less factory calls, the result depends only on the node's
            // class.
            return this.Factory.CreateSqlDropGenerationExpressionClauseMatcher();
        }

        public virtual IMatcher PrepareDropIdentityPropertyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropIdentityPropertyClause x = (SqlDropIdentityPropertyClause) xP;
            return this.Factory.CreateSqlDropIdentityPropertyClauseMatcher();
        }

        public virtual IMatcher PrepareSetColumnDefaultClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSetColumnDefaultClause x = (SqlSetColumnDefaultClause) xP;
            // DefaultClause is required and becomes the only child matcher.
            return this.Factory.CreateSqlSetColumnDefaultClauseMatcher(this.PrepareTypeMatcher(x.DefaultClause, ctxt));
        }

        public virtual IMatcher PrepareSetColumnNotNullClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSetColumnNotNullClause x = (SqlSetColumnNotNullClause) xP;
            // This method takes no child matchers; the cast is the only check applied to the node.
            return this.Factory.CreateSqlSetColumnNotNullClauseMatcher();
        }

        public virtual IMatcher PrepareTableSetColumnDefaultClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlTableSetColumnDefaultClause x = (SqlTableSetColumnDefaultClause) xP;
            // This method has the same shape as the set-column-default clause but builds its
            // matcher through its own factory call.
            return this.Factory.CreateSqlTableSetColumnDefaultClauseMatcher(this.PrepareTypeMatcher(x.DefaultClause, ctxt));
        }

        public virtual IMatcher PrepareDropColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropColumnDefinition x = (SqlDropColumnDefinition) xP;
            // The four arguments keep field order: Column, IfExists, ColumnName, DropBehavior.
            // Example: Column absent, IfExists present, a two-part ColumnName and DropBehavior
            // absent gives option(false, null), option(true, IfExists matcher), a sequence matcher
            // over both name parts, then option(true, null).
            return this.Factory.CreateSqlDropColumnDefinitionMatcher(this.PrepareOptionTypeMatcher(false, x.Column.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Column.Value), ctxt): null), this.PrepareOptionTypeMatcher(true, x.IfExists.HasValue? this.PrepareTypeMatcher(x.IfExists.Value, ctxt): null), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.ColumnName), ctxt), this.PrepareOptionTypeMatcher(true, x.DropBehavior.HasValue? this.PrepareTypeMatcher(x.DropBehavior.Value, ctxt): null));
        }

        public virtual IMatcher PrepareDropSystemVersioningClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropSystemVersioningClause x = (SqlDropSystemVersioningClause) xP;
            return this.Factory.CreateSqlDropSystemVersioningClauseMatcher(this.PrepareTypeMatcher(x.DropBehavior, ctxt));
        }

        public virtual IMatcher PrepareDropTableConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropTableConstraintDefinition x = (SqlDropTableConstraintDefinition) xP;
            // ConstraintName is a sequence, so a qualified name keeps all of its parts; the drop
            // behaviour is optional and may arrive as option(true, null).
            return this.Factory.CreateSqlDropTableConstraintDefinitionMatcher(this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.ConstraintName), ctxt), this.PrepareOptionTypeMatcher(true, x.DropBehavior.HasValue? this.PrepareTypeMatcher(x.DropBehavior.Value, ctxt): null));
        }

        public virtual IMatcher PrepareDropTablePeriodDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropTablePeriodDefinition x = (SqlDropTablePeriodDefinition) xP;
            // PeriodSpecification is required, and DropBehavior follows the same optional pattern
            // as the other drop definitions.
            return this.Factory.CreateSqlDropTablePeriodDefinitionMatcher(this.PrepareTypeMatcher(x.PeriodSpecification, ctxt), this.PrepareOptionTypeMatcher(true, x.DropBehavior.HasValue? this.PrepareTypeMatcher(x.DropBehavior.Value, ctxt): null));
        }

        public virtual IMatcher PrepareAddSystemTimePeriodColumnListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAddSystemTimePeriodColumnList x = (SqlAddSystemTimePeriodColumnList) xP;
            // Column is an optional keyword atom; ColumnDefinition is required and prepared as a
            // typed child.
            return this.Factory.CreateSqlAddSystemTimePeriodColumnListMatcher(this.PrepareOptionTypeMatcher(false, x.Column.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Column.Value), ctxt): null), this.PrepareTypeMatcher(x.ColumnDefinition, ctxt));
        }

        public virtual IMatcher PrepareAddSystemVersioningClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAddSystemVersioningClause x = (SqlAddSystemVersioningClause) xP;
            // This method builds no child matchers, so only the node's class decides which matcher
            // comes back.
            return this.Factory.CreateSqlAddSystemVersioningClauseMatcher();
        }

        public virtual IMatcher PrepareAddTableElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAddTableElement x = (SqlAddTableElement) xP;
            // Column, Lpar and Rpar are optional atoms around a required Elements sequence, each
            // checked on its own. A node with Lpar but no Rpar still yields option(false, matcher)
            // for Lpar and option(false, null) for Rpar.
            return this.Factory.CreateSqlAddTableElementMatcher(this.PrepareOptionTypeMatcher(false, x.Column.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Column.Value), ctxt): null), this.PrepareOptionTypeMatcher(false, x.Lpar.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Lpar.Value), ctxt): null), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.Elements), ctxt), this.PrepareOptionTypeMatcher(false, x.Rpar.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Rpar.Value), ctxt): null));
        }

        public virtual IMatcher PrepareAlterColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterColumnDefinition x = (SqlAlterColumnDefinition) xP;
            // AlterModify is required, so it is cast straight to Atom and matched by value without
            // a HasValue check; the column name and action are required typed children.
            return this.Factory.CreateSqlAlterColumnDefinitionMatcher(this.PrepareAtomValueMatcher(((Atom) x.AlterModify), ctxt), this.PrepareOptionTypeMatcher(false, x.Column.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Column.Value), ctxt): null), this.PrepareTypeMatcher(x.ColumnName, ctxt), this.PrepareTypeMatcher(x.AlterColumnAction, ctxt));
        }

        public virtual IMatcher PrepareAlterRenameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterRename x = (SqlAlterRename) xP;
            // Example: a rename with no Column keyword and no source name gives option(false,
            // null), then option(true, null), then the target name sequence. TargetColumnName is
            // the one required part.
            return this.Factory.CreateSqlAlterRenameMatcher(this.PrepareOptionTypeMatcher(false, x.Column.HasValue? this.PrepareAtomValueMatcher(((Atom) x.Column.Value), ctxt): null), this.PrepareOptionTypeMatcher(true, x.SourceColumnName.HasValue? this.PrepareTypeMatcher(x.SourceColumnName.Value, ctxt): null), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.TargetColumnName), ctxt));
        }

        public virtual IMatcher PrepareAlterTableAttachPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterTableAttachPartition x = (SqlAlterTableAttachPartition) xP;
            // The only argument is optional, so a node without a partition name still produces a
            // matcher, built from option(true, null).
            return this.Factory.CreateSqlAlterTableAttachPartitionMatcher(this.PrepareOptionTypeMatcher(true, x.PartitionName.HasValue? this.PrepareTypeMatcher(x.PartitionName.Value, ctxt): null));
        }

        public virtual IMatcher PrepareAlterTableConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterTableConstraintDefinition x = (SqlAlterTableConstraintDefinition) xP;
            // Characteristics is a sequence, so an empty one still yields a sequence matcher
            // rather than null.
            return this.Factory.CreateSqlAlterTableConstraintDefinitionMatcher(this.PrepareTypeMatcher(x.ConstraintName, ctxt), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.Characteristics), ctxt));
        }

        public virtual IMatcher PrepareAlterTableDetachPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterTableDetachPartition x = (SqlAlterTableDetachPartition) xP;
            // Unlike attach, detach requires a partition name and prepares it directly.
            return this.Factory.CreateSqlAlterTableDetachPartitionMatcher(this.PrepareTypeMatcher(x.PartitionName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableRenameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterTableRename x = (SqlAlterTableRename) xP;
            // AlterRename is the only child and goes through PrepareTypeMatcher, which dispatches
            // on its actual node class.
            return this.Factory.CreateSqlAlterTableRenameMatcher(this.PrepareTypeMatcher(x.AlterRename, ctxt));
        }

        public virtual IMatcher PrepareDropTableActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropTableAction x = (SqlDropTableAction) xP;
            // ColumnName is matched as a sequence and passed as the single argument.
            return this.Factory.CreateSqlDropTableActionMatcher(this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.ColumnName), ctxt));
        }

        public virtual IMatcher PrepareOwnerToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlOwnerTo x = (SqlOwnerTo) xP;
            // NewOwnerName is required and becomes the single child matcher.
            return this.Factory.CreateSqlOwnerToMatcher(this.PrepareTypeMatcher(x.NewOwnerName, ctxt));
        }

        public virtual IMatcher PrepareAddAttributeElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAddAttributeElement x = (SqlAddAttributeElement) xP;
            // Name and Type are required; Default and Collate are optional typed children, and
            // CascadeOrRestrict is an optional atom matched by value. The five arguments follow
            // field order.
            return this.Factory.CreateSqlAddAttributeElementMatcher(this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareTypeMatcher(x.Type, ctxt), this.PrepareOptionTypeMatcher(true, x.Default.HasValue? this.PrepareTypeMatcher(x.Default.Value, ctxt): null), this.PrepareOptionTypeMatcher(true, x.Collate.HasValue? this.PrepareTypeMatcher(x.Collate.Value, ctxt): null), this.PrepareOptionTypeMatcher(false, x.CascadeOrRestrict.HasValue? this.PrepareAtomValueMatcher(((Atom) x.CascadeOrRestrict.Value), ctxt): null));
        }

        public virtual IMatcher PrepareDropAttributeElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDropAttributeElement x = (SqlDropAttributeElement) xP;
            // IfNotExists is optional and comes before the required Name; CascadeOrRestrict is
            // again an optional atom.
            return this.Factory.CreateSqlDropAttributeElementMatcher(this.PrepareOptionTypeMatcher(true, x.IfNotExists.HasValue? this.PrepareTypeMatcher(x.IfNotExists.Value, ctxt): null), this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareOptionTypeMatcher(false, x.CascadeOrRestrict.HasValue? this.PrepareAtomValueMatcher(((Atom) x.CascadeOrRestrict.Value), ctxt): null));
        }

        public virtual IMatcher PrepareAlterTypeStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterTypeStatement x = (SqlAlterTypeStatement) xP;
            // The type name and the action sequence are prepared in that order with the same
            // context.
            return this.Factory.CreateSqlAlterTypeStatementMatcher(this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.AlterTypeActions), ctxt));
        }

        public virtual IMatcher PrepareAlterIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterIndex x = (SqlAlterIndex) xP;
            // Action is narrowed to SqlClause before preparation, and IndexName may be absent.
            return this.Factory.CreateSqlAlterIndexMatcher(this.PrepareOptionTypeMatcher(true, x.IndexName.HasValue? this.PrepareTypeMatcher(x.IndexName.Value, ctxt): null), this.PrepareTypeMatcher(((SqlClause) x.Action), ctxt));
        }

        public virtual IMatcher PrepareAlterSynonymMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterSynonym x = (SqlAlterSynonym) xP;
            // Here the synonym name is required, and Action is narrowed to SqlClause as in the
            // index case.
            return this.Factory.CreateSqlAlterSynonymMatcher(this.PrepareTypeMatcher(x.SynonymName, ctxt), this.PrepareTypeMatcher(((SqlClause) x.Action), ctxt));
        }

        public virtual IMatcher PrepareAlterTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterTableStatement x = (SqlAlterTableStatement) xP;
            // Both the table name and the actions are sequences, so a qualified table name and
            // several actions each keep their order.
            return this.Factory.CreateSqlAlterTableStatementMatcher(this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.TableName), ctxt), this.PrepareCompoundSequenceTypeMatcher(((ISequence<ICompound>) x.AlterTableAction), ctxt));
        }

        public virtual IMatcher PrepareAlterViewStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterViewStatement x = (SqlAlterViewStatement) xP;
            // IfExists is optional; ViewName and AlterViewOption are required typed children.
            return this.Factory.CreateSqlAlterViewStatementMatcher(this.PrepareOptionTypeMatcher(true, x.IfExists.HasValue? this.PrepareTypeMatcher(x.IfExists.Value, ctxt): null), this.PrepareTypeMatcher(x.ViewName, ctxt), this.PrepareTypeMatcher(x.AlterViewOption, ctxt));
        }

        public virtual IMatcher PrepareDatetimeFieldKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDatetimeFieldKeyword x = (SqlDatetimeFieldKeyword) xP;
            // Keyword is a required atom matched by its value, so the matcher distinguishes which
            // datetime field keyword appeared.
            return this.Factory.CreateSqlDatetimeFieldKeywordMatcher(this.PrepareAtomValueMatcher(((Atom) x.Keyword), ctxt));
        }

        public virtual IMatcher PrepareTimeZoneHourMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlTimeZoneHour x = (SqlTimeZoneHour) xP;
            // No child matchers are built, so only the node's class is carried into the result.
            return this.Factory.CreateSqlTimeZoneHourMatcher();
        }

        public virtual IMatcher PrepareTimeZoneMinuteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlTimeZoneMinute x = (SqlTimeZoneMinute) xP;
            // Like the hour form, this factory call takes no arguments.
            return this.Factory.CreateSqlTimeZoneMinuteMatcher();
        }

        public virtual IMatcher PrepareAsIsCommentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAsIsComment x = (SqlAsIsComment) xP;
            // AsOrIs is an optional atom matched by value, and Comment is required.
            return this.Factory.CreateSqlAsIsCommentMatcher(this.PrepareOptionTypeMatcher(false, x.AsOrIs.HasValue? this.PrepareAtomValueMatcher(((Atom) x.AsOrIs.Value), ctxt): null), this.PrepareTypeMatcher(x.Comment, ctxt));
        }

        public virtual IMatcher PrepareCommentClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCommentClause x = (SqlCommentClause) xP;
            // Literal is required and becomes the only child matcher.
            return this.Factory.CreateSqlCommentClauseMatcher(this.PrepareTypeMatcher(x.Literal, ctxt));
        }

        public virtual IMatcher PrepareCommentOnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCommentOn x = (SqlCommentOn) xP;
            // All three parts are optional. A node with none of them present still yields a
            // matcher from option(false, null), option(true, null) and option(true, null).
            return this.Factory.CreateSqlCommentOnMatcher(this.PrepareOptionTypeMatcher(false, x.On.HasValue? this.PrepareAtomValueMatcher(((Atom) x.On.Value), ctxt): null), this.PrepareOptionTypeMatcher(true, x.CommentedObjectType.HasValue? this.PrepareTypeMatcher(x.CommentedObjectType.Value, ctxt): null), this.PrepareOptionTypeMatcher(true, x.AsIsComment.HasValue? this.PrepareTypeMatcher(x.AsIsComment.Value, ctxt): null));
        }

        public virtual IMatcher PrepareCommentOnMaterializedViewMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCommentOnMaterializedView x = (SqlCommentOnMaterializedView) xP;
            // ObjectName is required and becomes the single child matcher.
            return this.Factory.CreateSqlCommentOnMaterializedViewMatcher(this.PrepareTypeMatcher(x.ObjectName, ctxt));
        }

        public virtual IMatcher PrepareCommentOnRoutineArgTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCommentOnRoutineArgType x = (SqlCommentOnRoutineArgType) xP;
            // Keyword is a required atom matched by value; ParameterList is optional and may reach
            // the factory as option(true, null).
            return this.Factory.CreateSqlCommentOnRoutineArgTypeMatcher(this.PrepareAtomValueMatcher(((Atom) x.Keyword), ctxt), this.PrepareTypeMatcher(x.ObjectName, ctxt), this.PrepareOptionTypeMatcher(true, x.ParameterList.HasValue? this.PrepareTypeMatcher(x.ParameterList.Value, ctxt): null));
        }

        public virtual IMatcher PrepareAndNoChainMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAndNoChain x = (SqlAndNoChain) xP;
            // The only child is the optional No keyword, so the presence or absence of that atom
            // is what this matcher receives.
            return this.Factory.CreateSqlAndNoChainMatcher(this.PrepareOptionTypeMatcher(false, x.No.HasValue? this.PrepareAtomValueMatcher(((Atom) x.No.Value), ctxt): null));
        }

        public virtual IMatcher PrepareCommitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCommit x = (SqlCommit) xP;
            // WorkTransaction is an optional atom, while AndChain is an optional typed child
            // prepared through PrepareTypeMatcher, as with the and-no-chain node.
            return this.Factory.CreateSqlCommitMatcher(this.PrepareOptionTypeMatcher(false, x.WorkTransaction.HasValue? this.PrepareAtomValueMatcher(((Atom) x.WorkTransaction.Value), ctxt): null), this.PrepareOptionTypeMatcher(true, x.AndChain.HasValue? this.PrepareTypeMatcher(x.AndChain.Value, ctxt): null));
        }

        public virtual IMatcher PrepareCallMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCall x = (SqlCall) xP;
            // RoutineInvocation is required and is prepared with the same context as its parent
            // before the call matcher is created.
            return this.Factory.CreateSqlCallMatcher(this.PrepareTypeMatcher(x.RoutineInvocation, ctxt));
        }
    }
}
