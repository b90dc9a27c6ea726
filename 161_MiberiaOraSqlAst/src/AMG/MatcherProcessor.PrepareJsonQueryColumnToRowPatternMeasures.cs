/*
 * Turns parsed Oracle SQL nodes for JSON table columns, nested clauses, joins, pivots, external
 * tables and row pattern matching into matcher objects. Each method receives a node typed as the
 * general ICompound and casts it to one concrete node class, so passing any other node throws
 * InvalidCastException. It then prepares a child matcher for every field, in the order the factory
 * method takes them, and hands them all to Factory. The same ctxt goes unchanged to every child
 * preparation, so the whole tree is prepared against one context. Optional fields become option
 * matchers, lists become sequence matchers, and two-way alternatives become choice matchers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        #region Prepare methods

        //Column Matchers
        public virtual IMatcher PrepareJsonQueryColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast fixes the node's concrete type before any child is touched, so a wrong node
            // fails here and no partial matcher is built.
            var xPT = (OraJsonQueryColumn)xP;
            // Optional fields follow one pattern: if HasValue is set, the inner value is prepared;
            // if not, null goes to PrepareOptionTypeMatcher. In this file the flag is true
            // whenever the inner matcher comes from PrepareTypeMatcher and false whenever it comes
            // from PrepareAtomValueMatcher. ColumnPathSpecification's value is cast to ICompound
            // before it is prepared, so a value that is not a compound throws. OnEmptyError is a
            // list and becomes one sequence matcher.
            return Factory.CreateOraJsonQueryColumnMatcher(PrepareTypeMatcher(xPT.ColumnName, ctxt), PrepareOptionTypeMatcher(true, xPT.DataType.HasValue ? PrepareTypeMatcher(xPT.DataType.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPT.Truncate.HasValue ? PrepareAtomValueMatcher(xPT.Truncate.Value, ctxt) : null), PrepareTypeMatcher(xPT.FormatJson, ctxt), PrepareOptionTypeMatcher(true, xPT.WrapperClause.HasValue ? PrepareTypeMatcher(xPT.WrapperClause.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPT.Path.HasValue ? PrepareAtomValueMatcher(xPT.Path.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.ColumnPathSpecification.HasValue ? PrepareTypeMatcher((ICompound)xPT.ColumnPathSpecification.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xPT.OnEmptyError, ctxt));
        }

        public virtual IMatcher PrepareJsonTableColumnsValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraJsonTableColumnsValue)xP;
            // The error behaviour list becomes a sequence matcher, and the required columns clause
            // becomes a type matcher; both are passed in that order.
            return Factory.CreateOraJsonTableColumnsValueMatcher(PrepareCompoundSequenceTypeMatcher(xPT.ErrorBehaviour, ctxt), PrepareTypeMatcher(xPT.TableColumnsClause, ctxt));
        }

        public virtual IMatcher PrepareJsonTableNestedColumnsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraJsonTableNestedColumns)xP;
            // Path is an optional atom, so its flag is false; ArrayStep and NestedPathName are
            // optional compounds, so theirs is true. PathSpecification and ColumnsClause are
            // always present and are prepared directly.
            return Factory.CreateOraJsonTableNestedColumnsMatcher(PrepareOptionTypeMatcher(false, xPT.Path.HasValue ? PrepareAtomValueMatcher(xPT.Path.Value, ctxt) : null), PrepareTypeMatcher(xPT.PathSpecification, ctxt), PrepareOptionTypeMatcher(true, xPT.ArrayStep.HasValue ? PrepareTypeMatcher(xPT.ArrayStep.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.NestedPathName.HasValue ? PrepareTypeMatcher(xPT.NestedPathName.Value, ctxt) : null), PrepareTypeMatcher(xPT.ColumnsClause, ctxt));
        }

        public virtual IMatcher PrepareJsonValueColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraJsonValueColumn)xP;
            // Builds the same children as the JSON query column, minus FormatJson and
            // WrapperClause, so the two column matchers differ only in those two arguments.
            return Factory.CreateOraJsonValueColumnMatcher(PrepareTypeMatcher(xPT.ColumnName, ctxt), PrepareOptionTypeMatcher(true, xPT.DataType.HasValue ? PrepareTypeMatcher(xPT.DataType.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPT.Truncate.HasValue ? PrepareAtomValueMatcher(xPT.Truncate.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPT.Path.HasValue ? PrepareAtomValueMatcher(xPT.Path.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.ColumnPathSpecification.HasValue ? PrepareTypeMatcher((ICompound)xPT.ColumnPathSpecification.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xPT.OnEmptyError, ctxt));
        }
        //Table Matchers
        public virtual IMatcher PrepareNestedClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraNestedClause)xP;
            // Identifier is a required atom and is prepared without an option wrapper. Path, by
            // contrast, becomes an option matcher that holds null when the path is absent.
            return Factory.CreateOraNestedClauseMatcher(PrepareTypeMatcher(xPT.TableRefence, ctxt), PrepareOptionTypeMatcher(false, xPT.Path.HasValue ? PrepareAtomValueMatcher(xPT.Path.Value, ctxt) : null), PrepareAtomValueMatcher(xPT.Identifier, ctxt), PrepareOptionTypeMatcher(true, xPT.Ext.HasValue ? PrepareTypeMatcher(xPT.Ext.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xPT.EmptyErrorClause, ctxt), PrepareTypeMatcher(xPT.ColumnsClause, ctxt), PrepareOptionTypeMatcher(true, xPT.CorrelationName.HasValue ? PrepareTypeMatcher(xPT.CorrelationName.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareNestedIdentifierPathMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraNestedIdentifierPath)xP;
            // Has one child: the path expression, prepared as a compound.
            return Factory.CreateOraNestedIdentifierPathMatcher(PrepareTypeMatcher(xPT.PathExpression, ctxt));
        }
        public virtual IMatcher PrepareTrueBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraTrueBehavior)xP;
            // The factory method takes no arguments, so the node's fields are never read. The cast
            // is the only check that the node has the expected type.
            return Factory.CreateOraTrueBehaviorMatcher();
        }

        public virtual IMatcher PrepareAggregateFunctionAsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraAggregateFunctionAs)xP;
            // Function holds one of two alternatives, and Kind says which. Kind 1 prepares Value1;
            // any other Kind, such as 2, prepares Value2. The Kind itself is also passed to
            // PrepareChoiceTypeMatcher along with the chosen matcher. The optional Aas part
            // becomes an option matcher with the flag set to true.
            return Factory.CreateOraAggregateFunctionAsMatcher(PrepareChoiceTypeMatcher(xPT.Function.Kind, xPT.Function.Kind == 1 ? PrepareTypeMatcher(xPT.Function.Value1, ctxt) : PrepareTypeMatcher(xPT.Function.Value2, ctxt)), PrepareOptionTypeMatcher(true, xPT.Aas.HasValue ? PrepareTypeMatcher(xPT.Aas.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAnyKeywordAstMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraAnyKeywordAst)xP;
            // As with the true-behavior node, no children are prepared, so the resulting matcher
            // depends only on the node's type.
            return Factory.CreateOraAnyKeywordAstMatcher();
        }
        public virtual IMatcher PrepareAnyKeywordSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraAnyKeywordSequence)xP;
            // The keyword list is wrapped as one sequence matcher. An empty list is handed on as
            // is, since no count check happens here.
            return Factory.CreateOraAnyKeywordSequenceMatcher(PrepareCompoundSequenceTypeMatcher(xPT.AnySequence, ctxt));
        }
        public virtual IMatcher PrepareAsOfFlashbackMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraAsOfFlashback)xP;
            // ScnOrTimestamp is an atom and is matched by value; Expression is a compound and is
            // prepared recursively.
            return Factory.CreateOraAsOfFlashbackMatcher(PrepareAtomValueMatcher(xPT.ScnOrTimestamp, ctxt), PrepareTypeMatcher(xPT.Expression, ctxt));
        }
        public virtual IMatcher PrepareContainersClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraContainersClause)xP;
            // Name and the Options list are passed in that order.
            return Factory.CreateOraContainersClauseMatcher(PrepareTypeMatcher(xPT.Name, ctxt), PrepareCompoundSequenceTypeMatcher(xPT.Options, ctxt));
        }
        public virtual IMatcher PrepareCrossJoinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraCrossJoin)xP;
            // Natural, Natural2 and Inner are separate optional atoms, so each becomes its own
            // option matcher holding null when absent. TableReference2's value is cast to
            // ICompound before it is prepared.
            return Factory.CreateOraCrossJoinMatcher(PrepareOptionTypeMatcher(false, xPT.Natural.HasValue ? PrepareAtomValueMatcher(xPT.Natural.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPT.Natural2.HasValue ? PrepareAtomValueMatcher(xPT.Natural2.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPT.Inner.HasValue ? PrepareAtomValueMatcher(xPT.Inner.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.TableReference2.HasValue ? PrepareTypeMatcher((ICompound)xPT.TableReference2.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareExprAliasSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraExprAliasSequence)xP;
            // The whole list of expression and alias pairs becomes a single sequence matcher.
            return Factory.CreateOraExprAliasSequenceMatcher(PrepareCompoundSequenceTypeMatcher(xPT.ExprAliasSeq, ctxt));
        }
        public virtual IMatcher PrepareExprAndAliasMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraExprAndAlias)xP;
            // Uses the same Kind rule as the aggregate function node: Kind 1 selects Value1, and
            // every other Kind selects Value2. Alias is optional and compound.
            return Factory.CreateOraExprAndAliasMatcher(PrepareChoiceTypeMatcher(xPT.Expression.Kind, xPT.Expression.Kind == 1 ? PrepareTypeMatcher(xPT.Expression.Value1, ctxt) : PrepareTypeMatcher(xPT.Expression.Value2, ctxt)), PrepareOptionTypeMatcher(true, xPT.Alias.HasValue ? PrepareTypeMatcher(xPT.Alias.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareLateralSubqueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraLateralSubquery)xP;
            // Lateral is an optional atom, DerivedTable is required, RestrictionClause is
            // optional, and Options is a list; the factory receives them in that order.
            return Factory.CreateOraLateralSubqueryMatcher(PrepareOptionTypeMatcher(false, xPT.Lateral.HasValue ? PrepareAtomValueMatcher(xPT.Lateral.Value, ctxt) : null), PrepareTypeMatcher(xPT.DerivedTable, ctxt), PrepareOptionTypeMatcher(true, xPT.RestrictionClause.HasValue ? PrepareTypeMatcher(xPT.RestrictionClause.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xPT.Options, ctxt));
        }
        public virtual IMatcher PrepareModifiedExternalAccessParametersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraModifiedExternalAccessParameters)xP;
            // Pairs the keyword atom with the prepared file name compound.
            return Factory.CreateOraModifiedExternalAccessParametersMatcher(PrepareAtomValueMatcher(xPT.Keyword, ctxt), PrepareTypeMatcher(xPT.FileName, ctxt));
        }
        public virtual IMatcher PrepareModifiedExternalTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraModifiedExternalTable)xP;
            // Lpar and Rpar are optional atoms at both ends of the argument list, with the four
            // optional compound parts between them.
            return Factory.CreateOraModifiedExternalTableMatcher(PrepareOptionTypeMatcher(false, xPT.Lpar.HasValue ? PrepareAtomValueMatcher(xPT.Lpar.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.DefaultDirectory.HasValue ? PrepareTypeMatcher(xPT.DefaultDirectory.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.Location.HasValue ? PrepareTypeMatcher(xPT.Location.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.AccessParameters.HasValue ? PrepareTypeMatcher(xPT.AccessParameters.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.Reject.HasValue ? PrepareTypeMatcher(xPT.Reject.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPT.Rpar.HasValue ? PrepareAtomValueMatcher(xPT.Rpar.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareNameObjectReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraNameObjectReference)xP;
            // Has the same shape as the containers clause: a name compound followed by an options
            // sequence.
            return Factory.CreateOraNameObjectReferenceMatcher(PrepareTypeMatcher(xPT.Name, ctxt), PrepareCompoundSequenceTypeMatcher(xPT.Options, ctxt));
        }
        public virtual IMatcher PrepareOnlyTableReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraOnlyTableReference)xP;
            // The table expression is prepared first, then the options sequence.
            return Factory.CreateOraOnlyTableReferenceMatcher(PrepareTypeMatcher(xPT.TableExpression, ctxt), PrepareCompoundSequenceTypeMatcher(xPT.Options, ctxt));
        }
        public virtual IMatcher PreparePartitionExtensionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraPartitionExtensionClause)xP;
            // Partition is a required atom and For is an optional atom, so only For is wrapped;
            // Partitions is a required compound.
            return Factory.CreateOraPartitionExtensionClauseMatcher(PrepareAtomValueMatcher(xPT.Partition, ctxt), PrepareOptionTypeMatcher(false, xPT.For.HasValue ? PrepareAtomValueMatcher(xPT.For.Value, ctxt) : null), PrepareTypeMatcher(xPT.Partitions, ctxt));
        }
        public virtual IMatcher PreparePivotOperationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraPivotOperation)xP;
            // PivotUnpivot is a required atom, so the same factory call serves both directions.
            // Xml is the only optional atom, and the three trailing optional parts are compounds.
            return Factory.CreateOraPivotOperationMatcher(PrepareAtomValueMatcher(xPT.PivotUnpivot, ctxt), PrepareOptionTypeMatcher(false, xPT.Xml.HasValue ? PrepareAtomValueMatcher(xPT.Xml.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xPT.AggregateFunctionList, ctxt), PrepareTypeMatcher(xPT.For, ctxt), PrepareOptionTypeMatcher(true, xPT.WithAggregateFunctionList.HasValue ? PrepareTypeMatcher(xPT.WithAggregateFunctionList.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.AsDerivedTableName.HasValue ? PrepareTypeMatcher(xPT.AsDerivedTableName.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.DerivedColumnList.HasValue ? PrepareTypeMatcher(xPT.DerivedColumnList.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareRowPatternMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraRowPattern)xP;
            // Has one child, the pattern element, prepared as a compound.
            return Factory.CreateOraRowPatternMatcher(PrepareTypeMatcher(xPT.Element, ctxt));
        }
        public virtual IMatcher PrepareRowPatternClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraRowPatternClause)xP;
            // PartitionBy, OrderBy, Measures and RowsPerMatch may each be absent and become option
            // matchers. Pattern and Define are required and are prepared directly, last in the
            // argument order.
            return Factory.CreateOraRowPatternClauseMatcher(PrepareOptionTypeMatcher(true, xPT.PartitionBy.HasValue ? PrepareTypeMatcher(xPT.PartitionBy.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.OrderBy.HasValue ? PrepareTypeMatcher(xPT.OrderBy.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.Measures.HasValue ? PrepareTypeMatcher(xPT.Measures.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPT.RowsPerMatch.HasValue ? PrepareTypeMatcher(xPT.RowsPerMatch.Value, ctxt) : null), PrepareTypeMatcher(xPT.Pattern, ctxt), PrepareTypeMatcher(xPT.Define, ctxt));
        }
        public virtual IMatcher PrepareRowPatternDefineMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraRowPatternDefine)xP;
            // The list of definitions becomes one sequence matcher; each definition node is
            // handled by PrepareRowPatternDefinitionMatcher.
            return Factory.CreateOraRowPatternDefineMatcher(PrepareCompoundSequenceTypeMatcher(xPT.Definitions, ctxt));
        }
        public virtual IMatcher PrepareRowPatternDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraRowPatternDefinition)xP;
            // Name and Condition are both required compounds, so neither is wrapped in an option
            // matcher.
            return Factory.CreateOraRowPatternDefinitionMatcher(PrepareTypeMatcher(xPT.Name, ctxt), PrepareTypeMatcher(xPT.Condition, ctxt));
        }
        public virtual IMatcher PrepareRowPatternMeasuresMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPT = (OraRowPatternMeasures)xP;
            // The measure items list becomes a sequence matcher, and the factory gets it as its
            // only argument.
            return Factory.CreateOraRowPatternMeasuresMatcher(PrepareCompoundSequenceTypeMatcher(xPT.Items, ctxt));
        }

        //end
        #endregion
    }

}
