/*
 * Turns SQL syntax nodes into matchers. Each Prepare...Matcher method casts the incoming ICompound
 * to one concrete node type and passes that node's fields, converted by shared helpers, to the
 * matching Factory.Create...Matcher call. Required child nodes go through PrepareTypeMatcher and
 * raw token values through PrepareAtomValueMatcher. Lists go through
 * PrepareCompoundSequenceTypeMatcher, optional fields through PrepareOptionTypeMatcher (given null
 * when absent), and two-way alternatives through PrepareChoiceTypeMatcher keyed by the
 * alternative's Kind. Nodes without fields yield parameterless matchers, and every method is
 * virtual, so a subclass can change how one node kind is matched without touching the others.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Builds a matcher from an optional mode, an optional name and a required column type. C#
        /// evaluates the factory arguments left to right, so the sub-matchers are prepared in that
        /// field order. An absent optional field passes null to PrepareOptionTypeMatcher instead of
        /// preparing a child. For example, a declaration holding only a column type yields two
        /// option matchers over null followed by one type matcher.
        /// </summary>
        public virtual IMatcher PrepareParameterDeclarationValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast throws InvalidCastException when xP is any other node type, so the caller
            // must pick this method by node kind.
            var exP = ((SqlParameterDeclarationValue)xP);
            return Factory.CreateSqlParameterDeclarationValueMatcher(
                        this.PrepareOptionTypeMatcher(true, exP.ParameterMode.HasValue ? this.PrepareTypeMatcher(exP.ParameterMode.Value, ctxt) : null),
                        this.PrepareOptionTypeMatcher(true, exP.Name.HasValue ? this.PrepareTypeMatcher(exP.Name.Value, ctxt) : null),
                        this.PrepareTypeMatcher(exP.ColumnType, ctxt));
        }

        /// <summary>
        /// No fields are read: the cast only checks that xP is a SqlInParameterMode, and the result
        /// is the parameterless in-mode matcher.
        /// </summary>
        public virtual IMatcher PrepareInParameterModeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlInParameterMode)xP);
            return Factory.CreateSqlInParameterModeMatcher();
        }

        /// <summary>
        /// Same shape as the in-mode case. The cast checks the node type and the factory matcher
        /// takes no arguments.
        /// </summary>
        public virtual IMatcher PrepareOutParameterModeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlOutParameterMode)xP);
            return Factory.CreateSqlOutParameterModeMatcher();
        }

        /// <summary>
        /// Same shape again, for the combined in/out mode node.
        /// </summary>
        public virtual IMatcher PrepareInOutParameterModeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlInOutParameterMode)xP);
            return Factory.CreateSqlInOutParameterModeMatcher();
        }

        /// <summary>
        /// The clause has one required child, StyleKeyword, which is a node here and so is prepared
        /// with PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareParameterStyleClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlParameterStyleClause)xP);
            return Factory.CreateSqlParameterStyleClauseMatcher(
                        this.PrepareTypeMatcher(exP.StyleKeyword, ctxt));
        }

        /// <summary>
        /// In this node StyleKeyword is a raw token value, so it goes through
        /// PrepareAtomValueMatcher rather than PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareParameterStyleKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlParameterStyleKeyword)xP);
            return Factory.CreateSqlParameterStyleKeywordMatcher(
                        this.PrepareAtomValueMatcher(exP.StyleKeyword, ctxt));
        }

        /// <summary>
        /// The Clauses list is turned into a single sequence matcher by
        /// PrepareCompoundSequenceTypeMatcher; no per-element loop happens here.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedClauseSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlParenthesizedClauseSequence)xP);
            return Factory.CreateSqlParenthesizedClauseSequenceMatcher(
                        this.PrepareCompoundSequenceTypeMatcher(exP.Clauses, ctxt));
        }

        /// <summary>
        /// NameList is one required child node, so the wrapper matcher holds exactly one
        /// sub-matcher.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedNameListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlParenthesizedNameList)xP);
            return Factory.CreateSqlParenthesizedNameListMatcher(
                        this.PrepareTypeMatcher(exP.NameList, ctxt));
        }

        public virtual IMatcher PreparePeriodAsteriskedIdentifierMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPeriodAsteriskedIdentifier)xP);
            return Factory.CreateSqlPeriodAsteriskedIdentifierMatcher(
                        this.PrepareTypeMatcher(exP.AsteriskedIdenfitier, ctxt));
        }

        /// <summary>
        /// Field-free node: only the type check from the cast and a parameterless factory call.
        /// </summary>
        public virtual IMatcher PreparePeriodSystemTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPeriodSystemTime)xP);
            return Factory.CreateSqlPeriodSystemTimeMatcher();
        }

        public virtual IMatcher PreparePeriodIdentifierMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPeriodIdentifier)xP);
            return Factory.CreateSqlPeriodIdentifierMatcher(
                        this.PrepareTypeMatcher(exP.Ident, ctxt));
        }

        /// <summary>
        /// Function is an alternative. Its Kind, cast to int, goes to PrepareChoiceTypeMatcher
        /// together with a matcher for only the chosen value. Kind 1 prepares Value1; any other
        /// value, for example 2, prepares Value2, and the unchosen value is never touched. The
        /// alias Aas is optional and becomes null when absent.
        /// </summary>
        public virtual IMatcher PrepareAggregateExpressionAsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlAggregateExpressionAs)xP);
            return Factory.CreateSqlAggregateExpressionAsMatcher(
                        this.PrepareChoiceTypeMatcher((int)exP.Function.Kind,
                            (int)exP.Function.Kind == 1 ? this.PrepareTypeMatcher(exP.Function.Value1, ctxt) : this.PrepareTypeMatcher(exP.Function.Value2, ctxt)),
                        this.PrepareOptionTypeMatcher(true, exP.Aas.HasValue ? this.PrepareTypeMatcher(exP.Aas.Value, ctxt) : null));
        }

        /// <summary>
        /// Uses the same choice pattern as above, but here the first alternative is a raw token
        /// prepared by PrepareAtomValueMatcher while the second is a node. The function name and
        /// AsAggrAlias are both required, unlike the optional alias of the aggregate expression
        /// above.
        /// </summary>
        public virtual IMatcher PrepareAliasedAggregateFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlAliasedAggregateFunction)xP);
            return Factory.CreateSqlAliasedAggregateFunctionMatcher(
                        this.PrepareTypeMatcher(exP.AggrFunctionName, ctxt),
                        this.PrepareChoiceTypeMatcher((int)exP.AggrFunctionTarget.Kind,
                            (int)exP.AggrFunctionTarget.Kind == 1 ? this.PrepareAtomValueMatcher(exP.AggrFunctionTarget.Value1, ctxt) : this.PrepareTypeMatcher(exP.AggrFunctionTarget.Value2, ctxt)),
                        this.PrepareTypeMatcher(exP.AsAggrAlias, ctxt));
        }

        /// <summary>
        /// Columns and InClause are both required nodes and are passed to the factory in that
        /// order.
        /// </summary>
        public virtual IMatcher PreparePivotForClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotForClause)xP);
            return Factory.CreateSqlPivotForClauseMatcher(
                        this.PrepareTypeMatcher(exP.Columns, ctxt),
                        this.PrepareTypeMatcher(exP.InClause, ctxt));
        }

        /// <summary>
        /// ItemsOrSubquery selects Value1 when Kind is 1 and Value2 otherwise. Both alternatives
        /// are nodes, so either branch uses PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PreparePivotInClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotInClause)xP);
            return Factory.CreateSqlPivotInClauseMatcher(
                        this.PrepareChoiceTypeMatcher((int)exP.ItemsOrSubquery.Kind,
                            (int)exP.ItemsOrSubquery.Kind == 1 ? this.PrepareTypeMatcher(exP.ItemsOrSubquery.Value1, ctxt) : this.PrepareTypeMatcher(exP.ItemsOrSubquery.Value2, ctxt)));
        }

        /// <summary>
        /// Combines a required expression with an optional alias that becomes null when absent.
        /// </summary>
        public virtual IMatcher PreparePivotInItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotInItem)xP);
            return Factory.CreateSqlPivotInItemMatcher(
                        this.PrepareTypeMatcher(exP.Expr, ctxt),
                        this.PrepareOptionTypeMatcher(true, exP.Aas.HasValue ? this.PrepareTypeMatcher(exP.Aas.Value, ctxt) : null));
        }

        /// <summary>
        /// Items becomes one sequence matcher.
        /// </summary>
        public virtual IMatcher PreparePivotInItemSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotInItemSequence)xP);
            return Factory.CreateSqlPivotInItemSequenceMatcher(
                        this.PrepareCompoundSequenceTypeMatcher(exP.Items, ctxt));
        }

        /// <summary>
        /// Columns is a single required node, not a sequence, so PrepareTypeMatcher is used.
        /// </summary>
        public virtual IMatcher PreparePivotNameColumnListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotNameColumnList)xP);
            return Factory.CreateSqlPivotNameColumnListMatcher(
                        this.PrepareTypeMatcher(exP.Columns, ctxt));
        }

        /// <summary>
        /// Assembles six parts in order: the PivotUnpivot token, the aggregate function list as a
        /// sequence, the required For node, then three optional nodes. For example, a pivot with no
        /// WITH list, no derived table name and no column list yields three trailing option
        /// matchers over null.
        /// </summary>
        public virtual IMatcher PreparePivotOperationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotOperation)xP);
            return Factory.CreateSqlPivotOperationMatcher(
                        this.PrepareAtomValueMatcher(exP.PivotUnpivot, ctxt),
                        this.PrepareCompoundSequenceTypeMatcher(exP.AggregateFunctionList, ctxt),
                        this.PrepareTypeMatcher(exP.For, ctxt),
                        this.PrepareOptionTypeMatcher(true, exP.WithAggregateFunctionList.HasValue ? this.PrepareTypeMatcher(exP.WithAggregateFunctionList.Value, ctxt) : null),
                        this.PrepareOptionTypeMatcher(true, exP.AsDerivedTableName.HasValue ? this.PrepareTypeMatcher(exP.AsDerivedTableName.Value, ctxt) : null),
                        this.PrepareOptionTypeMatcher(true, exP.DerivedColumnList.HasValue ? this.PrepareTypeMatcher(exP.DerivedColumnList.Value, ctxt) : null));
        }

        /// <summary>
        /// Column is the one required child.
        /// </summary>
        public virtual IMatcher PreparePivotSingleColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotSingleColumn)xP);
            return Factory.CreateSqlPivotSingleColumnMatcher(
                        this.PrepareTypeMatcher(exP.Column, ctxt));
        }

        /// <summary>
        /// Pairs the table being transformed with its pivot or unpivot node, both required and
        /// prepared as nodes.
        /// </summary>
        public virtual IMatcher PreparePivotUnpivotTableReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPivotUnpivotTableReference)xP);
            return Factory.CreateSqlPivotUnpivotTableReferenceMatcher(
                        this.PrepareTypeMatcher(exP.TableReference, ctxt),
                        this.PrepareTypeMatcher(exP.PivotUnpivot, ctxt));
        }

        /// <summary>
        /// Compared with the pivot operation, this node has an optional IncludeExclude node after
        /// the token and a choice for UnpivotedColumns (Kind 1 gives Value1, otherwise Value2) in
        /// place of the aggregate list. The For node and the two trailing optional parts line up
        /// with the pivot case.
        /// </summary>
        public virtual IMatcher PrepareUnpivotOperationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlUnpivotOperation)xP);
            return Factory.CreateSqlUnpivotOperationMatcher(
                        this.PrepareAtomValueMatcher(exP.PivotUnpivot, ctxt),
                        this.PrepareOptionTypeMatcher(true, exP.IncludeExclude.HasValue ? this.PrepareTypeMatcher(exP.IncludeExclude.Value, ctxt) : null),
                        this.PrepareChoiceTypeMatcher((int)exP.UnpivotedColumns.Kind,
                            (int)exP.UnpivotedColumns.Kind == 1 ? this.PrepareTypeMatcher(exP.UnpivotedColumns.Value1, ctxt) : this.PrepareTypeMatcher(exP.UnpivotedColumns.Value2, ctxt)),
                        this.PrepareTypeMatcher(exP.For, ctxt),
                        this.PrepareOptionTypeMatcher(true, exP.AsDerivedTableName.HasValue ? this.PrepareTypeMatcher(exP.AsDerivedTableName.Value, ctxt) : null),
                        this.PrepareOptionTypeMatcher(true, exP.DerivedColumnList.HasValue ? this.PrepareTypeMatcher(exP.DerivedColumnList.Value, ctxt) : null));
        }

        /// <summary>
        /// AggrFunctionList becomes one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareWithAggregateFunctionListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlWithAggregateFunctionList)xP);
            return Factory.CreateSqlWithAggregateFunctionListMatcher(
                        this.PrepareCompoundSequenceTypeMatcher(exP.AggrFunctionList, ctxt));
        }

        /// <summary>
        /// Field-free node, so the matcher takes no arguments.
        /// </summary>
        public virtual IMatcher PreparePreserveCommitActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPreserveCommitAction)xP);
            return Factory.CreateSqlPreserveCommitActionMatcher();
        }

        /// <summary>
        /// Field-free node; the cast is the only check performed.
        /// </summary>
        public virtual IMatcher PreparePrimaryKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlPrimaryKey)xP);
            return Factory.CreateSqlPrimaryKeyMatcher();
        }

        /// <summary>
        /// QualifiedAsterisk is a two-way alternative of nodes, picked by Kind as in the other
        /// choice calls.
        /// </summary>
        public virtual IMatcher PrepareQualifiedAsteriskMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlQualifiedAsterisk)xP);
            return Factory.CreateSqlQualifiedAsteriskMatcher(
                        this.PrepareChoiceTypeMatcher((int)exP.QualifiedAsterisk.Kind,
                            (int)exP.QualifiedAsterisk.Kind == 1 ? this.PrepareTypeMatcher(exP.QualifiedAsterisk.Value1, ctxt) : this.PrepareTypeMatcher(exP.QualifiedAsterisk.Value2, ctxt)));
        }

        /// <summary>
        /// Owner and Member are both required and are prepared in that order.
        /// </summary>
        public virtual IMatcher PrepareQualifiedExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlQualifiedExpression)xP);
            return Factory.CreateSqlQualifiedExpressionMatcher(
                        this.PrepareTypeMatcher(exP.Owner, ctxt),
                        this.PrepareTypeMatcher(exP.Member, ctxt));
        }

        /// <summary>
        /// Field-free node: type check by cast and a parameterless factory call.
        /// </summary>
        public virtual IMatcher PrepareRbMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRb)xP);
            return Factory.CreateSqlRbMatcher();
        }

        /// <summary>
        /// Same pattern as the previous method.
        /// </summary>
        public virtual IMatcher PrepareRbtMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRbt)xP);
            return Factory.CreateSqlRbtMatcher();
        }

        /// <summary>
        /// Field-free node.
        /// </summary>
        public virtual IMatcher PrepareReadOnlyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlReadOnly)xP);
            return Factory.CreateSqlReadOnlyMatcher();
        }

        /// <summary>
        /// Field-free node.
        /// </summary>
        public virtual IMatcher PrepareRecursiveMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRecursive)xP);
            return Factory.CreateSqlRecursiveMatcher();
        }

        /// <summary>
        /// Pairs a Keyword token, prepared as an atom, with the ColumnNames list prepared as one
        /// sequence.
        /// </summary>
        public virtual IMatcher PrepareRecursiveSearchOrderMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRecursiveSearchOrder)xP);
            return Factory.CreateSqlRecursiveSearchOrderMatcher(
                        this.PrepareAtomValueMatcher(exP.Keyword, ctxt),
                        this.PrepareCompoundSequenceTypeMatcher(exP.ColumnNames, ctxt));
        }
        /// <summary>
        /// The node wraps one required ColumnName child.
        /// </summary>
        public virtual IMatcher PrepareSearchOderNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlSearchOderName)xP);
            return Factory.CreateSqlSearchOderNameMatcher(
                        this.PrepareTypeMatcher(exP.ColumnName, ctxt));
        }

        /// <summary>
        /// Argument is a single required node.
        /// </summary>
        public virtual IMatcher PrepareRepeatableClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRepeatableClause)xP);
            return Factory.CreateSqlRepeatableClauseMatcher(
                        this.PrepareTypeMatcher(exP.Argument, ctxt));
        }

        /// <summary>
        /// Field-free node.
        /// </summary>
        public virtual IMatcher PrepareRestrictOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRestrictOption)xP);
            return Factory.CreateSqlRestrictOptionMatcher();
        }

        /// <summary>
        /// OffsetRowCount is required. The optional Keyword is a raw token, so its option flag is
        /// false. In this file every optional value prepared by PrepareAtomValueMatcher passes
        /// false, and every one prepared by PrepareTypeMatcher passes true.
        /// </summary>
        public virtual IMatcher PrepareResultOffsetClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlResultOffsetClause)xP);
            return Factory.CreateSqlResultOffsetClauseMatcher(
                        this.PrepareTypeMatcher(exP.OffsetRowCount, ctxt),
                        this.PrepareOptionTypeMatcher(false, exP.Keyword.HasValue ? this.PrepareAtomValueMatcher(exP.Keyword.Value, ctxt) : null));
        }

        /// <summary>
        /// ReturnBehaviorKeyword is a token, so it is prepared as an atom value.
        /// </summary>
        public virtual IMatcher PrepareReturnBehaviorClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlReturnBehaviorClause)xP);
            return Factory.CreateSqlReturnBehaviorClauseMatcher(
                        this.PrepareAtomValueMatcher(exP.ReturnBehaviorKeyword, ctxt));
        }

        /// <summary>
        /// Field-free node.
        /// </summary>
        public virtual IMatcher PrepareReturningContentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlReturningContent)xP);
            return Factory.CreateSqlReturningContentMatcher();
        }

        /// <summary>
        /// ReturnsType is a single required node.
        /// </summary>
        public virtual IMatcher PrepareReturnsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlReturnsClause)xP);
            return Factory.CreateSqlReturnsClauseMatcher(
                        this.PrepareTypeMatcher(exP.ReturnsType, ctxt));
        }

        /// <summary>
        /// Pairs a required DataType with an optional LocatorIndication, which becomes null when
        /// absent.
        /// </summary>
        public virtual IMatcher PrepareReturnsDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlReturnsDataType)xP);
            return Factory.CreateSqlReturnsDataTypeMatcher(
                        this.PrepareTypeMatcher(exP.DataType, ctxt),
                        this.PrepareOptionTypeMatcher(true, exP.LocatorIndication.HasValue ? this.PrepareTypeMatcher(exP.LocatorIndication.Value, ctxt) : null));
        }

        /// <summary>
        /// Field-free node.
        /// </summary>
        public virtual IMatcher PrepareReturnsNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlReturnsNull)xP);
            return Factory.CreateSqlReturnsNullMatcher();
        }

        /// <summary>
        /// WorkOrTransaction is an optional token, so the flag is false and the argument is null
        /// when absent. Options is always prepared as a sequence, even when the optional word is
        /// missing.
        /// </summary>
        public virtual IMatcher PrepareRollbackMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRollback)xP);
            return Factory.CreateSqlRollbackMatcher(
                        this.PrepareOptionTypeMatcher(false, exP.WorkOrTransaction.HasValue ? this.PrepareAtomValueMatcher(exP.WorkOrTransaction.Value, ctxt) : null),
                        this.PrepareCompoundSequenceTypeMatcher(exP.Options, ctxt));
        }

        /// <summary>
        /// RoutineStart is optional and becomes null when absent, while RoutineOptions is always
        /// prepared.
        /// </summary>
        public virtual IMatcher PrepareRoutineBodyDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRoutineBodyDefinition)xP);
            return Factory.CreateSqlRoutineBodyDefinitionMatcher(
                        this.PrepareOptionTypeMatcher(true, exP.RoutineStart.HasValue ? this.PrepareTypeMatcher(exP.RoutineStart.Value, ctxt) : null),
                        this.PrepareTypeMatcher(exP.RoutineOptions, ctxt));
        }

        /// <summary>
        /// Statements becomes one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareRoutineBodyDollarQuoteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRoutineBodyDollarQuote)xP);
            return Factory.CreateSqlRoutineBodyDollarQuoteMatcher(
                        this.PrepareCompoundSequenceTypeMatcher(exP.Statements, ctxt));
        }

        /// <summary>
        /// Literals becomes one sequence matcher, mirroring the dollar-quote body above.
        /// </summary>
        public virtual IMatcher PrepareRoutineBodyLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRoutineBodyLiteral)xP);
            return Factory.CreateSqlRoutineBodyLiteralMatcher(
                        this.PrepareCompoundSequenceTypeMatcher(exP.Literals, ctxt));
        }

        /// <summary>
        /// Field-free node.
        /// </summary>
        public virtual IMatcher PrepareRoutineBodyStartAsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRoutineBodyStartAs)xP);
            return Factory.CreateSqlRoutineBodyStartAsMatcher();
        }

        /// <summary>
        /// RoutineName is required and ArgumentList is optional, so an invocation without arguments
        /// yields an option matcher over null.
        /// </summary>
        public virtual IMatcher PrepareRoutineInvocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRoutineInvocation)xP);
            return Factory.CreateSqlRoutineInvocationMatcher(
                        this.PrepareTypeMatcher(exP.RoutineName, ctxt),
                        this.PrepareOptionTypeMatcher(true, exP.ArgumentList.HasValue ? this.PrepareTypeMatcher(exP.ArgumentList.Value, ctxt) : null));
        }

        /// <summary>
        /// ProcedureStatement is one required node.
        /// </summary>
        public virtual IMatcher PrepareRoutineSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlRoutineSpec)xP);
            return Factory.CreateSqlRoutineSpecMatcher(
                        this.PrepareTypeMatcher(exP.ProcedureStatement, ctxt));
        }

        /// <summary>
        /// Savepoint is an optional token (flag false), and SavePointSpecifier is a required node.
        /// </summary>
        public virtual IMatcher PrepareSavepointClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlSavepointClause)xP);
            return Factory.CreateSqlSavepointClauseMatcher(
                        this.PrepareOptionTypeMatcher(false, exP.Savepoint.HasValue ? this.PrepareAtomValueMatcher(exP.Savepoint.Value, ctxt) : null),
                        this.PrepareTypeMatcher(exP.SavePointSpecifier, ctxt));
        }

        /// <summary>
        /// NewOrOld is a raw token and is prepared as an atom.
        /// </summary>
        public virtual IMatcher PrepareSavepointLevelIndicationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlSavepointLevelIndication)xP);
            return Factory.CreateSqlSavepointLevelIndicationMatcher(
                        this.PrepareAtomValueMatcher(exP.NewOrOld, ctxt));
        }

        /// <summary>
        /// SavepointSpecifier is one required node.
        /// </summary>
        public virtual IMatcher PrepareSavepointStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlSavepointStatement)xP);
            return Factory.CreateSqlSavepointStatementMatcher(
                        this.PrepareTypeMatcher(exP.SavepointSpecifier, ctxt));
        }

        /// <summary>
        /// Character is required and Path is optional, becoming null when absent.
        /// </summary>
        public virtual IMatcher PrepareSchemaCharacterPathMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlSchemaCharacterPath)xP);
            return Factory.CreateSqlSchemaCharacterPathMatcher(
                        this.PrepareTypeMatcher(exP.Character, ctxt),
                        this.PrepareOptionTypeMatcher(true, exP.Path.HasValue ? this.PrepareTypeMatcher(exP.Path.Value, ctxt) : null));
        }

        /// <summary>
        /// CharacterSet is one required node.
        /// </summary>
        public virtual IMatcher PrepareSchemaCharacterSetSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlSchemaCharacterSetSpecification)xP);
            return Factory.CreateSqlSchemaCharacterSetSpecificationMatcher(
                        this.PrepareTypeMatcher(exP.CharacterSet, ctxt));
        }

        /// <summary>
        /// Here the optional part comes first: SchemaName is optional, null when absent, and
        /// AuthorizationIdentifier is required. For example, a clause with only an authorization
        /// identifier yields an option matcher over null followed by one type matcher.
        /// </summary>
        public virtual IMatcher PrepareSchemaNameAuthorizationClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var exP = ((SqlSchemaNameAuthorizationClause)xP);
            return Factory.CreateSqlSchemaNameAuthorizationClauseMatcher(
                        this.PrepareOptionTypeMatcher(true, exP.SchemaName.HasValue ? this.PrepareTypeMatcher(exP.SchemaName.Value, ctxt) : null),
                        this.PrepareTypeMatcher(exP.AuthorizationIdentifier, ctxt));
        }
    }
}
