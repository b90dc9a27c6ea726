/*
 * Builds a matcher tree for each kind of BigQuery SQL syntax node by turning the node's children
 * into child matchers and passing them to the matching Factory method. Every method casts the
 * incoming compound to one concrete node type, so a node of another type makes the cast throw
 * before any matcher is built. Children are prepared recursively through the shared base helpers:
 * PrepareTypeMatcher for nested nodes, PrepareAtomValueMatcher for tokens,
 * PrepareCompoundSequenceTypeMatcher for lists, and PrepareOptionTypeMatcher for optional parts.
 * The same context object is passed unchanged to every recursive call. Methods are virtual, so a
 * subclass can override how one node kind is matched without touching the rest.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Child matchers go to the factory in the node's field order: keyword token, replica name,
        /// then the optional options node.
        /// </summary>
        public virtual IMatcher PrepareAddOrDropReplicaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAddOrDropReplica)xP;
            // An absent Options yields a null inner matcher wrapped by PrepareOptionTypeMatcher,
            // so a missing part still gets a matcher slot and the argument count stays fixed.
            return Factory.CreateBQAddOrDropReplicaMatcher(PrepareAtomValueMatcher(t.Keyword, ctxt), PrepareTypeMatcher(t.ReplicaName, ctxt), PrepareOptionTypeMatcher (true, (t.Options).HasValue ? PrepareTypeMatcher((t.Options).Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterSchema)xP;
            // The optional IfExists flag comes first, matching the field order the factory
            // expects, followed by the schema name and the action node.
            return Factory.CreateBQAlterSchemaMatcher(PrepareOptionTypeMatcher (true, (t.IfExists).HasValue ? PrepareTypeMatcher((t.IfExists).Value, ctxt) : null), PrepareTypeMatcher(t.SchemaName, ctxt), PrepareTypeMatcher(t.Action, ctxt));
        }

        /// <summary>
        /// Property is a two-way choice whose Kind selects which branch is prepared.
        /// </summary>
        public virtual IMatcher PrepareSetAlterSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQSetAlterSchema)xP;
            // Kind 1 prepares Value1; any other Kind, for example 2, prepares Value2. The numeric
            // Kind is also passed to PrepareChoiceTypeMatcher, so the choice matcher records which
            // branch was taken.
            return Factory.CreateBQSetAlterSchemaMatcher(PrepareChoiceTypeMatcher((int)(t.Property.Kind), (int)(t.Property.Kind) == 1 ? PrepareTypeMatcher((t.Property.Value1), ctxt) : PrepareTypeMatcher((t.Property.Value2), ctxt)));
        }

        /// <summary>
        /// Optional parts in this file follow one pattern: token fields such as Column, Lpar and
        /// Rpar are wrapped with false and prepared as atom values, while node fields are wrapped
        /// with true and prepared as type matchers.
        /// </summary>
        public virtual IMatcher PrepareAddTableElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAddTableElement)xP;
            // Optional parentheses get separate matchers, so a node written with them and one
            // written without them give different matcher trees; Elements is a list prepared as
            // one sequence matcher.
            return Factory.CreateBQAddTableElementMatcher(PrepareOptionTypeMatcher (false, (t.Column).HasValue ? PrepareAtomValueMatcher((t.Column).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.IfNotExists).HasValue ? PrepareTypeMatcher((t.IfNotExists).Value, ctxt) : null), PrepareOptionTypeMatcher (false, (t.Lpar).HasValue ? PrepareAtomValueMatcher((t.Lpar).Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(t.Elements, ctxt), PrepareOptionTypeMatcher (false, (t.Rpar).HasValue ? PrepareAtomValueMatcher((t.Rpar).Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterTableDropColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterTableDropColumn)xP;
            // The optional flag here is read from a field named IfNotExists, and its matcher is
            // passed before the column name.
            return Factory.CreateBQAlterTableDropColumnMatcher(PrepareOptionTypeMatcher (true, (t.IfNotExists).HasValue ? PrepareTypeMatcher((t.IfNotExists).Value, ctxt) : null), PrepareTypeMatcher(t.ColumnName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDropConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterTableDropConstraint)xP;
            return Factory.CreateBQAlterTableDropConstraintMatcher(PrepareOptionTypeMatcher (true, (t.IfNotExists).HasValue ? PrepareTypeMatcher((t.IfNotExists).Value, ctxt) : null), PrepareTypeMatcher(t.ConstraintName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDropPrimaryKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterTableDropPrimaryKey)xP;
            // Only the optional flag is matched; the node has no other child that takes part.
            return Factory.CreateBQAlterTableDropPrimaryKeyMatcher(PrepareOptionTypeMatcher (true, (t.IfNotExists).HasValue ? PrepareTypeMatcher((t.IfNotExists).Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterTableSetDefaultCollateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterTableSetDefaultCollate)xP;
            // Wraps the single DefaultCollate child.
            return Factory.CreateBQAlterTableSetDefaultCollateMatcher(PrepareTypeMatcher(t.DefaultCollate, ctxt));
        }

        public virtual IMatcher PrepareAlterTableSetOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterTableSetOptions)xP;
            // Wraps the single SetOptions child.
            return Factory.CreateBQAlterTableSetOptionsMatcher(PrepareTypeMatcher(t.SetOptions, ctxt));
        }

        public virtual IMatcher PrepareAlterTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterTableStatement)xP;
            // Both the table name and the action list are sequences, so a multi-part name and
            // several actions each become one sequence matcher.
            return Factory.CreateBQAlterTableStatementMatcher(PrepareOptionTypeMatcher (true, (t.IfExists).HasValue ? PrepareTypeMatcher((t.IfExists).Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(t.TableName, ctxt), PrepareCompoundSequenceTypeMatcher(t.AlterTableAction, ctxt));
        }

        public virtual IMatcher PrepareAlterColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterColumnDefinition)xP;
            // AlterModify is a required token and is matched as an atom value, unlike the optional
            // Column token, which goes through the option wrapper.
            return Factory.CreateBQAlterColumnDefinitionMatcher(PrepareAtomValueMatcher(t.AlterModify, ctxt), PrepareOptionTypeMatcher (false, (t.Column).HasValue ? PrepareAtomValueMatcher((t.Column).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.IfExists).HasValue ? PrepareTypeMatcher((t.IfExists).Value, ctxt) : null), PrepareTypeMatcher(t.ColumnName, ctxt), PrepareTypeMatcher(t.AlterColumnAction, ctxt));
        }

        public virtual IMatcher PrepareAlterColumnSetOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterColumnSetOptions)xP;
            return Factory.CreateBQAlterColumnSetOptionsMatcher(PrepareTypeMatcher(t.SetOptions, ctxt));
        }

        public virtual IMatcher PrepareAlterRenameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAlterRename)xP;
            // SourceColumnName is optional but TargetColumnName is a sequence that is always
            // prepared, even when it holds no elements.
            return Factory.CreateBQAlterRenameMatcher(PrepareOptionTypeMatcher (false, (t.Column).HasValue ? PrepareAtomValueMatcher((t.Column).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.IfExists).HasValue ? PrepareTypeMatcher((t.IfExists).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.SourceColumnName).HasValue ? PrepareTypeMatcher((t.SourceColumnName).Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(t.TargetColumnName, ctxt));
        }

        public virtual IMatcher PrepareSetOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQSetOptions)xP;
            return Factory.CreateBQSetOptionsMatcher(PrepareTypeMatcher(t.Options, ctxt));
        }

        public virtual IMatcher PrepareCastWithFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQCastWithFormat)xP;
            // Operand, target type and format string are matched in that fixed order.
            return Factory.CreateBQCastWithFormatMatcher(PrepareTypeMatcher(t.CastOperand, ctxt), PrepareTypeMatcher(t.Target, ctxt), PrepareTypeMatcher(t.FormatString, ctxt));
        }

        public virtual IMatcher PrepareCollateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQCollate)xP;
            // The collation literal may be split across several elements, so it is matched as a
            // sequence between the optional parenthesis tokens.
            return Factory.CreateBQCollateMatcher(PrepareOptionTypeMatcher (false, (t.Lpar).HasValue ? PrepareAtomValueMatcher((t.Lpar).Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(t.Literal, ctxt), PrepareOptionTypeMatcher (false, (t.Rpar).HasValue ? PrepareAtomValueMatcher((t.Rpar).Value, ctxt) : null));
        }

        public virtual IMatcher PrepareColumnDefinitionListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQColumnDefinitionList)xP;
            // Wraps the column definitions as one sequence matcher.
            return Factory.CreateBQColumnDefinitionListMatcher(PrepareCompoundSequenceTypeMatcher(t.ColumnsDefinition, ctxt));
        }

        public virtual IMatcher PrepareConstraintNameDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQConstraintNameDefinition)xP;
            return Factory.CreateBQConstraintNameDefinitionMatcher(PrepareOptionTypeMatcher (true, (t.IfExists).HasValue ? PrepareTypeMatcher((t.IfExists).Value, ctxt) : null), PrepareTypeMatcher(t.Name, ctxt));
        }

        public virtual IMatcher PrepareDefaultCollateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQDefaultCollate)xP;
            return Factory.CreateBQDefaultCollateMatcher(PrepareTypeMatcher(t.Collate, ctxt));
        }

        /// <summary>
        /// The node's kind alone identifies it, so the factory is called without child matchers;
        /// the cast still fails for a node of another type.
        /// </summary>
        public virtual IMatcher PrepareExceptionConditionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQExceptionCondition)xP;
            return Factory.CreateBQExceptionConditionMatcher();
        }

        public virtual IMatcher PrepareOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQOptions)xP;
            // The option list becomes one sequence matcher, so element order and count take part
            // in matching.
            return Factory.CreateBQOptionsMatcher(PrepareCompoundSequenceTypeMatcher(t.OptionsList, ctxt));
        }

        public virtual IMatcher PreparePythonLanguageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQPythonLanguage)xP;
            // No children are read; the cast enforces the node type and the factory builds a
            // matcher with no arguments.
            return Factory.CreateBQPythonLanguageMatcher();
        }

        public virtual IMatcher PrepareSafeCastMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQSafeCast)xP;
            // Same operand-then-target order as the cast-with-format method, minus the format
            // string.
            return Factory.CreateBQSafeCastMatcher(PrepareTypeMatcher(t.CastOperand, ctxt), PrepareTypeMatcher(t.Target, ctxt));
        }

        public virtual IMatcher PrepareSetLocalVariableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQSetLocalVariable)xP;
            // The variable name is a sequence between optional parentheses, and the assigned
            // expression is an optional node, so a declaration without an assignment yields an
            // empty option matcher.
            return Factory.CreateBQSetLocalVariableMatcher(PrepareOptionTypeMatcher (false, (t.Lpar).HasValue ? PrepareAtomValueMatcher((t.Lpar).Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(t.VariableName, ctxt), PrepareOptionTypeMatcher (false, (t.Rpar).HasValue ? PrepareAtomValueMatcher((t.Rpar).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.AssignExpression).HasValue ? PrepareTypeMatcher((t.AssignExpression).Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSpecificLanguageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQSpecificLanguage)xP;
            // Built from the node kind alone, with no children.
            return Factory.CreateBQSpecificLanguageMatcher();
        }

        public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQStat)xP;
            // Wraps the single Stat child.
            return Factory.CreateBQStatMatcher(PrepareTypeMatcher(t.Stat, ctxt));
        }

        public virtual IMatcher PrepareSystemVariableNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQSystemVariableName)xP;
            // Name is a required token, while Dot and Right are both optional, so a plain name and
            // a dotted name both produce three child matchers.
            return Factory.CreateBQSystemVariableNameMatcher(PrepareAtomValueMatcher(t.Name, ctxt), PrepareOptionTypeMatcher (false, (t.Dot).HasValue ? PrepareAtomValueMatcher((t.Dot).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.Right).HasValue ? PrepareTypeMatcher((t.Right).Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAggregateParameterDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAggregateParameterDeclaration)xP;
            // Parameter mode and name are both optional; only the column type is always present.
            return Factory.CreateBQAggregateParameterDeclarationMatcher(PrepareOptionTypeMatcher (true, (t.ParameterMode).HasValue ? PrepareTypeMatcher((t.ParameterMode).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.Name).HasValue ? PrepareTypeMatcher((t.Name).Value, ctxt) : null), PrepareTypeMatcher(t.ColumnType, ctxt));
        }

        public virtual IMatcher PrepareAggregateStartOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQAggregateStartOption)xP;
            // Built from the node kind alone, with no children.
            return Factory.CreateBQAggregateStartOptionMatcher();
        }

        public virtual IMatcher PrepareConnectionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQConnectionClause)xP;
            // Wraps the single Path child.
            return Factory.CreateBQConnectionClauseMatcher(PrepareTypeMatcher(t.Path, ctxt));
        }

        public virtual IMatcher PrepareCreateFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQCreateFunction)xP;
            // Eight child matchers are passed in declaration order; Specs and Options are
            // sequences, and the parameter list, returns clause, DispathClause and body are
            // optional, so a function with no body gets an empty option matcher for it.
            return Factory.CreateBQCreateFunctionMatcher(PrepareTypeMatcher(t.FunctionStart, ctxt), PrepareTypeMatcher(t.SchemaQualifiedRoutineName, ctxt), PrepareOptionTypeMatcher (true, (t.ParameterList).HasValue ? PrepareTypeMatcher((t.ParameterList).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.ReturnsClause).HasValue ? PrepareTypeMatcher((t.ReturnsClause).Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(t.Specs, ctxt), PrepareOptionTypeMatcher (true, (t.DispathClause).HasValue ? PrepareTypeMatcher((t.DispathClause).Value, ctxt) : null), PrepareOptionTypeMatcher (true, (t.Body).HasValue ? PrepareTypeMatcher((t.Body).Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(t.Options, ctxt));
        }

        public virtual IMatcher PrepareRemoteFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQRemoteFunction)xP;
            // Wraps the single Path child.
            return Factory.CreateBQRemoteFunctionMatcher(PrepareTypeMatcher(t.Path, ctxt));
        }

        public virtual IMatcher PrepareReturnsTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQReturnsTable)xP;
            // Column declarations of the returned table are matched as one sequence.
            return Factory.CreateBQReturnsTableMatcher(PrepareCompoundSequenceTypeMatcher(t.ColumnDeclaration, ctxt));
        }

        public virtual IMatcher PrepareRoutineBodyExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQRoutineBodyExpr)xP;
            // The routine body expression is kept as a sequence, not prepared as a single node.
            return Factory.CreateBQRoutineBodyExprMatcher(PrepareCompoundSequenceTypeMatcher(t.Expr, ctxt));
        }

        public virtual IMatcher PrepareTableStartOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQTableStartOption)xP;
            // Built from the node kind alone, with no children.
            return Factory.CreateBQTableStartOptionMatcher();
        }

        public virtual IMatcher PrepareMaterializedViewClusterByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQMaterializedViewClusterBy)xP;
            // Wraps the single clustering child.
            return Factory.CreateBQMaterializedViewClusterByMatcher(PrepareTypeMatcher(t.MaterializedViewClusterBy, ctxt));
        }

        public virtual IMatcher PrepareMaterializedViewPartitionByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQMaterializedViewPartitionBy)xP;
            // Wraps the single partitioning child.
            return Factory.CreateBQMaterializedViewPartitionByMatcher(PrepareTypeMatcher(t.MaterializedViewPartitionBy, ctxt));
        }

        public virtual IMatcher PrepareSnapshotTableScopeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQSnapshotTableScope)xP;
            // Built from the node kind alone, with no children.
            return Factory.CreateBQSnapshotTableScopeMatcher();
        }

        public virtual IMatcher PrepareTableCloneClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var t = (BQTableCloneClause)xP;
            // The source table is required and ForSystemTime is optional, so a clone with no
            // point-in-time part still produces two child matchers.
            return Factory.CreateBQTableCloneClauseMatcher(PrepareTypeMatcher(t.SourceTable, ctxt), PrepareOptionTypeMatcher (true, (t.ForSystemTime).HasValue ? PrepareTypeMatcher((t.ForSystemTime).Value, ctxt) : null));
        }
    }
}
