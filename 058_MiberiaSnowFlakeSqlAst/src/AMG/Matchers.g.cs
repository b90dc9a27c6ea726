namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		public virtual IMatcher PrepareCreateStreamMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfCreateStream)xP;
			return Factory.CreateSfCreateStreamMatcher(
				this.PrepareOptionTypeMatcher(true, t.OrReplace.HasValue ? this.PrepareTypeMatcher(t.OrReplace.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.IfNotExists.HasValue ? this.PrepareTypeMatcher(t.IfNotExists.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.Name, ctxt),
				this.PrepareOptionTypeMatcher(true, t.CopyGrants.HasValue ? this.PrepareTypeMatcher(t.CopyGrants.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.StreamSource, ctxt),
				this.PrepareTypeMatcher(t.SourceName, ctxt),
				this.PrepareOptionTypeMatcher(true, t.AtBeforeTimeTravel.HasValue ? this.PrepareTypeMatcher(t.AtBeforeTimeTravel.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(t.ConfigurationElements, ctxt)
			);
		}

		public virtual IMatcher PrepareCreateStreamSourceStageMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfCreateStreamSourceStage)xP;
			return Factory.CreateSfCreateStreamSourceStageMatcher(
			);
		}

		public virtual IMatcher PrepareCreateStreamSourceTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfCreateStreamSourceTable)xP;
			return Factory.CreateSfCreateStreamSourceTableMatcher(
				this.PrepareOptionTypeMatcher(false, t.External.HasValue ? this.PrepareAtomValueMatcher(t.External.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareCreateSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfCreateSequence)xP;
			return Factory.CreateSfCreateSequenceMatcher(
				this.PrepareOptionTypeMatcher(true, t.StartOption.HasValue ? this.PrepareTypeMatcher(t.StartOption.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.IfNotExists.HasValue ? this.PrepareTypeMatcher(t.IfNotExists.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.SequenceGeneratorName, ctxt),
				this.PrepareOptionTypeMatcher(false, t.With.HasValue ? this.PrepareAtomValueMatcher(t.With.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(t.Options, ctxt),
				this.PrepareOptionTypeMatcher(true, t.CommentClause.HasValue ? this.PrepareTypeMatcher(t.CommentClause.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareSequenceGeneratorIncrementByOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfSequenceGeneratorIncrementByOption)xP;
			return Factory.CreateSfSequenceGeneratorIncrementByOptionMatcher(
				this.PrepareOptionTypeMatcher(false, t.By.HasValue ? this.PrepareAtomValueMatcher(t.By.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, t.Assign.HasValue ? this.PrepareAtomValueMatcher(t.Assign.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.GeneratorIncrement, ctxt)
			);
		}

		public virtual IMatcher PrepareSequenceGeneratorStartWithOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfSequenceGeneratorStartWithOption)xP;
			return Factory.CreateSfSequenceGeneratorStartWithOptionMatcher(
				this.PrepareOptionTypeMatcher(false, t.With.HasValue ? this.PrepareAtomValueMatcher(t.With.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, t.Assign.HasValue ? this.PrepareAtomValueMatcher(t.Assign.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.GeneratorValue, ctxt)
			);
		}

		public virtual IMatcher PrepareClusterByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfClusterBy)xP;
			return Factory.CreateSfClusterByMatcher(
				this.PrepareTypeMatcher(t.Cluster, ctxt),
				this.PrepareOptionTypeMatcher(false, t.Lpar.HasValue ? this.PrepareAtomValueMatcher(t.Lpar.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(t.ElementList, ctxt),
				this.PrepareOptionTypeMatcher(false, t.Rpar.HasValue ? this.PrepareAtomValueMatcher(t.Rpar.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareAddColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAddColumnDefinition)xP;
			return Factory.CreateSfAddColumnDefinitionMatcher(
				this.PrepareTypeMatcher(t.ColumnDefinition, ctxt)
			);
		}

		public virtual IMatcher PrepareAddOutOfLineConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAddOutOfLineConstraint)xP;
			return Factory.CreateSfAddOutOfLineConstraintMatcher(
				this.PrepareTypeMatcher(t.Constraint, ctxt)
			);
		}

		public virtual IMatcher PrepareAlterColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAlterColumnDefinition)xP;
			return Factory.CreateSfAlterColumnDefinitionMatcher(
				this.PrepareAtomValueMatcher(t.AlterModify, ctxt),
				this.PrepareOptionTypeMatcher(false, t.Lpar.HasValue ? this.PrepareAtomValueMatcher(t.Lpar.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(t.ColumnDefinitionElements, ctxt),
				this.PrepareOptionTypeMatcher(false, t.Rpar.HasValue ? this.PrepareAtomValueMatcher(t.Rpar.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareAlterColumnDefinitionElementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAlterColumnDefinitionElement)xP;
			return Factory.CreateSfAlterColumnDefinitionElementMatcher(
				this.PrepareOptionTypeMatcher(false, t.Column.HasValue ? this.PrepareAtomValueMatcher(t.Column.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.ColumnName, ctxt),
				this.PrepareTypeMatcher(t.AlterColumnAction, ctxt)
			);
		}

		public virtual IMatcher PrepareAlterTableDropColumnMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAlterTableDropColumn)xP;
			return Factory.CreateSfAlterTableDropColumnMatcher(
				this.PrepareCompoundSequenceTypeMatcher(t.Columns, ctxt)
			);
		}

		public virtual IMatcher PrepareAlterTableRenameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAlterTableRename)xP;
			return Factory.CreateSfAlterTableRenameMatcher(
				this.PrepareOptionTypeMatcher(true, t.IfExists.HasValue ? this.PrepareTypeMatcher(t.IfExists.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(t.TableName, ctxt),
				this.PrepareCompoundSequenceTypeMatcher(t.AlterTableAction, ctxt),
				this.PrepareTypeMatcher(t.NewTableName, ctxt)
			);
		}

		public virtual IMatcher PrepareAlterTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAlterTableStatement)xP;
			return Factory.CreateSfAlterTableStatementMatcher(
				this.PrepareOptionTypeMatcher(true, t.IfExists.HasValue ? this.PrepareTypeMatcher(t.IfExists.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(t.TableName, ctxt),
				this.PrepareCompoundSequenceTypeMatcher(t.AlterTableAction, ctxt)
			);
		}

		public virtual IMatcher PrepareAlterTableSwapActionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAlterTableSwapAction)xP;
			return Factory.CreateSfAlterTableSwapActionMatcher(
				this.PrepareTypeMatcher(t.OtherTableName, ctxt)
			);
		}

		public virtual IMatcher PrepareAtBeforeTimeTravelMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAtBeforeTimeTravel)xP;
			return Factory.CreateSfAtBeforeTimeTravelMatcher(
				this.PrepareAtomValueMatcher(t.Keyword, ctxt),
				this.PrepareTypeMatcher(t.TimeTravelOption, ctxt)
			);
		}

		public virtual IMatcher PrepareAutoincrementColumnOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfAutoincrementColumnOption)xP;
			return Factory.CreateSfAutoincrementColumnOptionMatcher(
				this.PrepareOptionTypeMatcher(true, t.Expr.HasValue ? this.PrepareTypeMatcher(t.Expr.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.OrderOption.HasValue ? this.PrepareTypeMatcher(t.OrderOption.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareCloneTableSourceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfCloneTableSource)xP;
			return Factory.CreateSfCloneTableSourceMatcher(
				this.PrepareTypeMatcher(t.CloneStatement, ctxt)
			);
		}

		public virtual IMatcher PrepareCollateClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfCollateClause)xP;
			return Factory.CreateSfCollateClauseMatcher(
				this.PrepareTypeMatcher(t.CollateExpr, ctxt)
			);
		}

		public virtual IMatcher PrepareColumnDefinitionAsValueMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfColumnDefinitionAsValue)xP;
			return Factory.CreateSfColumnDefinitionAsValueMatcher(
				this.PrepareTypeMatcher(t.ColumnName, ctxt),
				this.PrepareTypeMatcher(t.ColumnType, ctxt),
				this.PrepareTypeMatcher(t.Value, ctxt)
			);
		}

		public virtual IMatcher PrepareCreateTableLikeClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfCreateTableLikeClause)xP;
			return Factory.CreateSfCreateTableLikeClauseMatcher(
				this.PrepareTypeMatcher(t.Like, ctxt)
			);
		}

		public virtual IMatcher PrepareDescribeTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfDescribeTable)xP;
			return Factory.CreateSfDescribeTableMatcher(
				this.PrepareTypeMatcher(t.Name, ctxt)
			);
		}

		public virtual IMatcher PrepareEnableDisableConstraintOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfEnableDisableConstraintOption)xP;
			return Factory.CreateSfEnableDisableConstraintOptionMatcher(
				this.PrepareAtomValueMatcher(t.EnableDisable, ctxt)
			);
		}

		public virtual IMatcher PrepareHybridTableTypeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfHybridTableType)xP;
			return Factory.CreateSfHybridTableTypeMatcher(
			);
		}

		public virtual IMatcher PrepareIdentityColumnOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfIdentityColumnOption)xP;
			return Factory.CreateSfIdentityColumnOptionMatcher(
				this.PrepareOptionTypeMatcher(true, t.Expr.HasValue ? this.PrepareTypeMatcher(t.Expr.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.OrderOption.HasValue ? this.PrepareTypeMatcher(t.OrderOption.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareReadOnlyTableTypeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfReadOnlyTableType)xP;
			return Factory.CreateSfReadOnlyTableTypeMatcher(
			);
		}

		public virtual IMatcher PrepareSearchOptimizationClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfSearchOptimizationClause)xP;
			return Factory.CreateSfSearchOptimizationClauseMatcher(
			);
		}

		public virtual IMatcher PrepareSetMaskingPolicyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfSetMaskingPolicy)xP;
			return Factory.CreateSfSetMaskingPolicyMatcher(
				this.PrepareTypeMatcher(t.PolicyName, ctxt),
				this.PrepareOptionTypeMatcher(true, t.UsingClause.HasValue ? this.PrepareTypeMatcher(t.UsingClause.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareTableContentsSourceOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfTableContentsSourceOption)xP;
			return Factory.CreateSfTableContentsSourceOptionMatcher(
				this.PrepareTypeMatcher(t.AsSubqueryClause, ctxt)
			);
		}

		public virtual IMatcher PrepareTimeTravelOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfTimeTravelOption)xP;
			return Factory.CreateSfTimeTravelOptionMatcher(
				this.PrepareAtomValueMatcher(t.Keyword, ctxt),
				this.PrepareTypeMatcher(t.Expression, ctxt)
			);
		}

		public virtual IMatcher PrepareTransientTableScopeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfTransientTableScope)xP;
			return Factory.CreateSfTransientTableScopeMatcher(
			);
		}

		public virtual IMatcher PrepareVolatileTableScopeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfVolatileTableScope)xP;
			return Factory.CreateSfVolatileTableScopeMatcher(
			);
		}

		public virtual IMatcher PrepareWithPriorNamesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfWithPriorNames)xP;
			return Factory.CreateSfWithPriorNamesMatcher(
				this.PrepareOptionTypeMatcher(false, t.With.HasValue ? this.PrepareAtomValueMatcher(t.With.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(t.ObjectNames, ctxt)
			);
		}

		public virtual IMatcher PrepareColumnNameCommentMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfColumnNameComment)xP;
			return Factory.CreateSfColumnNameCommentMatcher(
				this.PrepareTypeMatcher(t.Name, ctxt),
				this.PrepareOptionTypeMatcher(true, t.CommentClause.HasValue ? this.PrepareTypeMatcher(t.CommentClause.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareInlineViewUniqueConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfInlineViewUniqueConstraint)xP;
			return Factory.CreateSfInlineViewUniqueConstraintMatcher(
				this.PrepareOptionTypeMatcher(false, t.Constraint.HasValue ? this.PrepareAtomValueMatcher(t.Constraint.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.ConstraintName.HasValue ? this.PrepareTypeMatcher(t.ConstraintName.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.Properties.HasValue ? this.PrepareTypeMatcher(t.Properties.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareInlineViewPrimaryKeyConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfInlineViewPrimaryKeyConstraint)xP;
			return Factory.CreateSfInlineViewPrimaryKeyConstraintMatcher(
				this.PrepareOptionTypeMatcher(false, t.Constraint.HasValue ? this.PrepareAtomValueMatcher(t.Constraint.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.ConstraintName.HasValue ? this.PrepareTypeMatcher(t.ConstraintName.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.Properties.HasValue ? this.PrepareTypeMatcher(t.Properties.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareInlineViewReferencesConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfInlineViewReferencesConstraint)xP;
			return Factory.CreateSfInlineViewReferencesConstraintMatcher(
				this.PrepareOptionTypeMatcher(false, t.Constraint.HasValue ? this.PrepareAtomValueMatcher(t.Constraint.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.ConstraintName.HasValue ? this.PrepareTypeMatcher(t.ConstraintName.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.TableName, ctxt),
				this.PrepareOptionTypeMatcher(false, t.Lpar.HasValue ? this.PrepareAtomValueMatcher(t.Lpar.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.ColumnName.HasValue ? this.PrepareTypeMatcher(t.ColumnName.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, t.Rpar.HasValue ? this.PrepareAtomValueMatcher(t.Rpar.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.Properties.HasValue ? this.PrepareTypeMatcher(t.Properties.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareOutOfLineViewConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfOutOfLineViewConstraint)xP;
			return Factory.CreateSfOutOfLineViewConstraintMatcher(
				this.PrepareOptionTypeMatcher(false, t.Constraint.HasValue ? this.PrepareAtomValueMatcher(t.Constraint.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, t.ConstraintName.HasValue ? this.PrepareTypeMatcher(t.ConstraintName.Value, ctxt) : null),
				this.PrepareTypeMatcher(t.ConstraintBody, ctxt)
			);
		}

		public virtual IMatcher PrepareViewClusterByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var t = (SfViewClusterBy)xP;
			return Factory.CreateSfViewClusterByMatcher(
				this.PrepareTypeMatcher(t.ClusterBy, ctxt)
			);
		}


	}
}
