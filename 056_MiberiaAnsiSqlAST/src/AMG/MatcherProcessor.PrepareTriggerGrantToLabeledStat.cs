/*
 * Turns a parsed SQL syntax tree node into a matcher tree, one node kind per method. Each method
 * receives the node as the general ICompound interface and casts it to the concrete Sql* class it
 * handles. It then builds matchers for the node's children and passes them to the matching
 * Factory.Create…Matcher call. Single compound children go through PrepareTypeMatcher, atom
 * children through PrepareAtomValueMatcher, lists through PrepareCompoundSequenceTypeMatcher, and
 * optional children are wrapped by PrepareOptionTypeMatcher. The resulting matcher tree has the
 * same shape as the node tree, and the same ctxt is passed unchanged to every recursive call.
 */
using System;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {


        /// <summary>
        /// Leaf case: the factory call takes no arguments, so the matcher depends only on the node
        /// kind and not on any of its content. The cast still runs first and throws
        /// InvalidCastException if the caller sends a node of another kind. The same applies to the
        /// other Grant, keyword and behavior methods that take no child matchers.
        /// </summary>
        public virtual IMatcher PrepareTriggerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlTriggerGrant)xP;
            return Factory.CreateSqlTriggerGrantMatcher();
        }

        public virtual IMatcher PrepareUpdateGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlUpdateGrant)xP;
            return Factory.CreateSqlUpdateGrantMatcher();
        }

        public virtual IMatcher PrepareUserGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlUserGrant)xP;
            return Factory.CreateSqlUserGrantMatcher();
        }

        public virtual IMatcher PrepareViewGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlViewGrant)xP;
            return Factory.CreateSqlViewGrantMatcher();
        }

        /// <summary>
        /// An empty grouping set has no children, so a bare matcher is enough. It differs from the
        /// other grouping nodes only by its kind.
        /// </summary>
        public virtual IMatcher PrepareEmptyGroupingSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptyGroupingSet)xP;
            return Factory.CreateSqlEmptyGroupingSetMatcher();
        }

        /// <summary>
        /// Recursion entry: the one child expression is prepared through PrepareTypeMatcher, which
        /// picks the method for whatever concrete node kind Expr holds. That can lead back into any
        /// method of this class.
        /// </summary>
        public virtual IMatcher PrepareGroupingExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGroupingExpr)xP;
            return Factory.CreateSqlGroupingExprMatcher(PrepareTypeMatcher(x.Expr, ctxt));
        }

        /// <summary>
        /// A list child becomes a single sequence matcher rather than one matcher per element. How
        /// the elements are turned into matchers is left to PrepareCompoundSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareGroupingSetsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGroupingSets)xP;
            return Factory.CreateSqlGroupingSetsMatcher(PrepareCompoundSequenceTypeMatcher(x.GroupingList, ctxt));
        }

        public virtual IMatcher PrepareConnectByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlConnectBy)xP;
            return Factory.CreateSqlConnectByMatcher(PrepareTypeMatcher(x.Condition, ctxt));
        }

        /// <summary>
        /// Items of the hierarchical clause (for example START WITH and CONNECT BY nodes) are
        /// handled as one sequence. Each element is later dispatched to its own method, such as
        /// PrepareStartWithMatcher or PrepareConnectByMatcher.
        /// </summary>
        public virtual IMatcher PrepareHierarchicalQueryClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlHierarchicalQueryClause)xP;
            return Factory.CreateSqlHierarchicalQueryClauseMatcher(PrepareCompoundSequenceTypeMatcher(x.Items, ctxt));
        }

        public virtual IMatcher PrepareStartWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlStartWith)xP;
            return Factory.CreateSqlStartWithMatcher(PrepareTypeMatcher(x.Condition, ctxt));
        }

        public virtual IMatcher PrepareBaseIfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlBaseIf)xP;
            // The four matchers are built left to right, following C#'s evaluation order for
            // arguments, which is also the order of the factory parameters. An optional ELSE
            // becomes null when Else.HasValue is false, so an IF with no ELSE passes
            // PrepareOptionTypeMatcher(true, null). The ELSE branch itself is prepared through
            // PrepareTypeMatcher and reaches PrepareElseMatcher if it holds a SqlElse node.
            return Factory.CreateSqlBaseIfMatcher(PrepareTypeMatcher(x.ConditionalExpression, ctxt), 
                                                  PrepareCompoundSequenceTypeMatcher(x.Statements, ctxt), 
                                                  PrepareCompoundSequenceTypeMatcher(x.ElseIf, ctxt), 
                                                  PrepareOptionTypeMatcher(true, x.Else.HasValue ? PrepareTypeMatcher(x.Else.Value, ctxt) : null));
        }

        /// <summary>
        /// Only the statement list is kept for an ELSE branch. The ELSE keyword itself takes no
        /// matcher parameter.
        /// </summary>
        public virtual IMatcher PrepareElseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlElse)xP;
            return Factory.CreateSqlElseMatcher(PrepareCompoundSequenceTypeMatcher(x.Statements, ctxt));
        }

        public virtual IMatcher PrepareElseIfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlElseIf)xP;
            // The start keyword is a compound child, either SqlElseIfStartDefinition or
            // SqlElsIfStartDefinition, so the two spellings get different matchers. The optional
            // THEN is an atom and uses the false flag. In every call in this file, the true flag
            // pairs with a matcher from PrepareTypeMatcher and the false flag with one from
            // PrepareAtomValueMatcher.
            return Factory.CreateSqlElseIfMatcher(PrepareTypeMatcher(x.ElseIfStart, ctxt), 
                                                  PrepareTypeMatcher(x.ConditionalExpression, ctxt), 
                                                  PrepareOptionTypeMatcher(false, x.Then.HasValue ? PrepareAtomValueMatcher(x.Then.Value, ctxt) : null), 
                                                  PrepareCompoundSequenceTypeMatcher(x.Statements, ctxt));
        }

        /// <summary>
        /// Marker for one spelling of the else-if start. It needs no children because its kind
        /// alone tells it apart from PrepareElsIfStartDefinitionMatcher.
        /// </summary>
        public virtual IMatcher PrepareElseIfStartDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlElseIfStartDefinition)xP;
            return Factory.CreateSqlElseIfStartDefinitionMatcher();
        }

        public virtual IMatcher PrepareElsIfStartDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlElsIfStartDefinition)xP;
            return Factory.CreateSqlElsIfStartDefinitionMatcher();
        }

        public virtual IMatcher PrepareIfStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIfStatement)xP;
            // Builds the same four child matchers in the same order as PrepareBaseIfMatcher, but
            // the result comes from a different factory method, so the two node kinds give
            // different matcher types.
            return Factory.CreateSqlIfStatementMatcher(PrepareTypeMatcher(x.ConditionalExpression, ctxt), 
                                                       PrepareCompoundSequenceTypeMatcher(x.Statements, ctxt), 
                                                       PrepareCompoundSequenceTypeMatcher(x.ElseIf, ctxt), 
                                                       PrepareOptionTypeMatcher(true, x.Else.HasValue ? PrepareTypeMatcher(x.Else.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareInsertColumnListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertColumnList)xP;
            return Factory.CreateSqlInsertColumnListMatcher(PrepareCompoundSequenceTypeMatcher(x.ColumnList, ctxt));
        }

        public virtual IMatcher PrepareInsertIntoBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertIntoBody)xP;
            // Only Into is optional here. InsertionTarget is always prepared, so the
            // InsertionTarget property is read on every call, while InsertBody may be absent and
            // then passes null. Example: an INSERT with no INTO keyword and no body gives
            // (Option(false, null), target matcher, Option(true, null)).
            return Factory.CreateSqlInsertIntoBodyMatcher(PrepareOptionTypeMatcher(false, x.Into.HasValue ? PrepareAtomValueMatcher(x.Into.Value, ctxt) : null), 
                                                          PrepareTypeMatcher(x.InsertionTarget, ctxt), 
                                                          PrepareOptionTypeMatcher(true, x.InsertBody.HasValue ? PrepareTypeMatcher(x.InsertBody.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareInsertionTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertionTargetName)xP;
            return Factory.CreateSqlInsertionTargetNameMatcher(PrepareTypeMatcher(x.InsertionTarget, ctxt));
        }

        public virtual IMatcher PrepareInsertStartKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertStartKeyword)xP;
            return Factory.CreateSqlInsertStartKeywordMatcher();
        }

        public virtual IMatcher PrepareInsertStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertStatement)xP;
            // Both parts are required compound children. The start keyword node and the body are
            // each dispatched by their concrete kind, for example to
            // PrepareInsertStartKeywordMatcher and PrepareInsertIntoBodyMatcher.
            return Factory.CreateSqlInsertStatementMatcher(PrepareTypeMatcher(x.InsertStart, ctxt), PrepareTypeMatcher(x.Body, ctxt));
        }

        public virtual IMatcher PrepareInsertValuesConstructorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertValuesConstructor)xP;
            // Six matchers are built in declaration order. Four optional parts may each become an
            // option around null, while the value rows form a sequence. The parentheses are
            // optional atoms, so a VALUES list written without parentheses gives false-flag
            // options around null for Lpar and Rpar. The row list is still prepared as a sequence.
            return Factory.CreateSqlInsertValuesConstructorMatcher(PrepareOptionTypeMatcher(true, x.ColumnList.HasValue ? PrepareTypeMatcher(x.ColumnList.Value, ctxt) : null), 
                                                                   PrepareOptionTypeMatcher(true, x.OverrideClause.HasValue ? PrepareTypeMatcher(x.OverrideClause.Value, ctxt) : null), 
                                                                   PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null), 
                                                                   PrepareCompoundSequenceTypeMatcher(x.TableValueConstructor, ctxt), 
                                                                   PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null), 
                                                                   PrepareOptionTypeMatcher(true, x.UsingClause.HasValue ? PrepareTypeMatcher(x.UsingClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareInsertValuesDefaultValuesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertValuesDefaultValues)xP;
            return Factory.CreateSqlInsertValuesDefaultValuesMatcher();
        }

        public virtual IMatcher PrepareInsertValuesSubQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertValuesSubQuery)xP;
            // Same option pattern as the VALUES form, but the source is a single required query
            // expression, prepared through PrepareTypeMatcher instead of a row sequence.
            return Factory.CreateSqlInsertValuesSubQueryMatcher(PrepareOptionTypeMatcher(true, x.ColumnList.HasValue ? PrepareTypeMatcher(x.ColumnList.Value, ctxt) : null), 
                                                                PrepareOptionTypeMatcher(true, x.OverrideClause.HasValue ? PrepareTypeMatcher(x.OverrideClause.Value, ctxt) : null), 
                                                                PrepareTypeMatcher(x.QueryExpression, ctxt), 
                                                                PrepareOptionTypeMatcher(true, x.UsingClause.HasValue ? PrepareTypeMatcher(x.UsingClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareJsonColumnWrapperBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonColumnWrapperBehavior)xP;
            return Factory.CreateSqlJsonColumnWrapperBehaviorMatcher(PrepareTypeMatcher(x.BehaviorKeywords, ctxt));
        }

        public virtual IMatcher PrepareJsonQuotesBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonQuotesBehavior)xP;
            // Keyword is a required atom and the next three parts are optional atoms. All four go
            // through PrepareAtomValueMatcher, so none of them uses the true flag.
            return Factory.CreateSqlJsonQuotesBehaviorMatcher(PrepareAtomValueMatcher(x.Keyword, ctxt), 
                                                              PrepareOptionTypeMatcher(false, x.On.HasValue ? PrepareAtomValueMatcher(x.On.Value, ctxt) : null), 
                                                              PrepareOptionTypeMatcher(false, x.Scalar.HasValue ? PrepareAtomValueMatcher(x.Scalar.Value, ctxt) : null), 
                                                              PrepareOptionTypeMatcher(false, x.String.HasValue ? PrepareAtomValueMatcher(x.String.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareJsonTableFormattedColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTableFormattedColumnDefinition)xP;
            // The column name is required. Five optional parts follow, mixing compound (true) and
            // atom (false) children. OnEmptyError is a list, so it is a sequence matcher even when
            // it has no elements, while each absent optional part passes null.
            return Factory.CreateSqlJsonTableFormattedColumnDefinitionMatcher(PrepareTypeMatcher(x.ColumnName, ctxt), 
                                                                              PrepareOptionTypeMatcher(true, x.DataType.HasValue ? PrepareTypeMatcher(x.DataType.Value, ctxt) : null), 
                                                                              PrepareOptionTypeMatcher(false, x.Path.HasValue ? PrepareAtomValueMatcher(x.Path.Value, ctxt) : null), 
                                                                              PrepareOptionTypeMatcher(true, x.ColumnPathSpecification.HasValue ? PrepareTypeMatcher(x.ColumnPathSpecification.Value, ctxt) : null), 
                                                                              PrepareOptionTypeMatcher(true, x.WrapperBehavior.HasValue ? PrepareTypeMatcher(x.WrapperBehavior.Value, ctxt) : null), 
                                                                              PrepareOptionTypeMatcher(true, x.QuotesBehavior.HasValue ? PrepareTypeMatcher(x.QuotesBehavior.Value, ctxt) : null), 
                                                                              PrepareCompoundSequenceTypeMatcher(x.OnEmptyError, ctxt));
        }

        public virtual IMatcher PrepareJsonTableNestedColumnsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTableNestedColumns)xP;
            // The optional path keyword is an atom. The path specification and columns clause are
            // required. NestedPathName is an optional compound child. Example: with no path
            // keyword and no name, the first and third arguments are options around null.
            return Factory.CreateSqlJsonTableNestedColumnsMatcher(PrepareOptionTypeMatcher(false, x.Path.HasValue ? PrepareAtomValueMatcher(x.Path.Value, ctxt) : null), 
                                                                  PrepareTypeMatcher(x.PathSpecification, ctxt), 
                                                                  PrepareOptionTypeMatcher(true, x.NestedPathName.HasValue ? PrepareTypeMatcher(x.NestedPathName.Value, ctxt) : null), 
                                                                  PrepareTypeMatcher(x.ColumnsClause, ctxt));
        }

        public virtual IMatcher PrepareJsonTableOrdinalityColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTableOrdinalityColumnDefinition)xP;
            // An ordinality column carries only its name, so only one child matcher is passed.
            return Factory.CreateSqlJsonTableOrdinalityColumnDefinitionMatcher(PrepareTypeMatcher(x.ColumnName, ctxt));
        }

        public virtual IMatcher PrepareJsonTableRegularColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTableRegularColumnDefinition)xP;
            // Same as the formatted column definition without the wrapper and quotes behaviors.
            // Both use PrepareCompoundSequenceTypeMatcher for OnEmptyError.
            return Factory.CreateSqlJsonTableRegularColumnDefinitionMatcher(PrepareTypeMatcher(x.ColumnName, ctxt), 
                                                                            PrepareOptionTypeMatcher(true, x.DataType.HasValue ? PrepareTypeMatcher(x.DataType.Value, ctxt) : null), 
                                                                            PrepareOptionTypeMatcher(false, x.Path.HasValue ? PrepareAtomValueMatcher(x.Path.Value, ctxt) : null), 
                                                                            PrepareOptionTypeMatcher(true, x.ColumnPathSpecification.HasValue ? PrepareTypeMatcher(x.ColumnPathSpecification.Value, ctxt) : null), 
                                                                            PrepareCompoundSequenceTypeMatcher(x.OnEmptyError, ctxt));
        }

        public virtual IMatcher PrepareWithConditionalUnconditionalArrayMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlWithConditionalUnconditionalArray)xP;
            // Both parts are optional atoms, so a bare WITH form passes two false-flag options
            // around null.
            return Factory.CreateSqlWithConditionalUnconditionalArrayMatcher(PrepareOptionTypeMatcher(false, x.ConKeyword.HasValue ? PrepareAtomValueMatcher(x.ConKeyword.Value, ctxt) : null), 
                                                                             PrepareOptionTypeMatcher(false, x.Array.HasValue ? PrepareAtomValueMatcher(x.Array.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareWithoutArrayMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlWithoutArray)xP;
            return Factory.CreateSqlWithoutArrayMatcher(PrepareOptionTypeMatcher(false, x.Array.HasValue ? PrepareAtomValueMatcher(x.Array.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareDefaultExprBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDefaultExprBehavior)xP;
            // Only the default behavior carries a value expression. The other behavior kinds in
            // this file have no children and map to factory calls with no arguments.
            return Factory.CreateSqlDefaultExprBehaviorMatcher(PrepareTypeMatcher(x.ValueExpression, ctxt));
        }

        public virtual IMatcher PrepareEmptyArrayBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptyArrayBehavior)xP;
            return Factory.CreateSqlEmptyArrayBehaviorMatcher();
        }

        public virtual IMatcher PrepareEmptyBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptyBehavior)xP;
            return Factory.CreateSqlEmptyBehaviorMatcher();
        }

        public virtual IMatcher PrepareEmptyObjectBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptyObjectBehavior)xP;
            return Factory.CreateSqlEmptyObjectBehaviorMatcher();
        }

        public virtual IMatcher PrepareErrorBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlErrorBehavior)xP;
            return Factory.CreateSqlErrorBehaviorMatcher();
        }

        public virtual IMatcher PrepareJsonAPICommonSyntaxMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonAPICommonSyntax)xP;
            // The context item is required, and the comma is an optional atom. The other three
            // parts are optional compound children, each wrapped with the true flag whether or not
            // it is present.
            return Factory.CreateSqlJsonAPICommonSyntaxMatcher(PrepareTypeMatcher(x.ContextItem, ctxt), 
                                                               PrepareOptionTypeMatcher(false, x.Comma.HasValue ? PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null), 
                                                               PrepareOptionTypeMatcher(true, x.JsonPathSpecification.HasValue ? PrepareTypeMatcher(x.JsonPathSpecification.Value, ctxt) : null), 
                                                               PrepareOptionTypeMatcher(true, x.AsJsonTablePathName.HasValue ? PrepareTypeMatcher(x.AsJsonTablePathName.Value, ctxt) : null), 
                                                               PrepareOptionTypeMatcher(true, x.PassingClause.HasValue ? PrepareTypeMatcher(x.PassingClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareJsonArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonArgument)xP;
            // Two required children, value then identifier, in the order of the factory
            // parameters.
            return Factory.CreateSqlJsonArgumentMatcher(PrepareTypeMatcher(x.ValueExpression, ctxt), PrepareTypeMatcher(x.Identifier, ctxt));
        }

        public virtual IMatcher PrepareJsonInputClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonInputClause)xP;
            return Factory.CreateSqlJsonInputClauseMatcher();
        }

        public virtual IMatcher PrepareJsonPassingClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonPassingClause)xP;
            // The passing clause is just its argument list. Each element is expected to reach
            // PrepareJsonArgumentMatcher through PrepareCompoundSequenceTypeMatcher.
            return Factory.CreateSqlJsonPassingClauseMatcher(PrepareCompoundSequenceTypeMatcher(x.Arguments, ctxt));
        }

        public virtual IMatcher PrepareJsonTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTable)xP;
            // Combines the shared JSON API syntax, the columns container and a sequence of
            // options. The first two are dispatched by concrete kind, so the container can be any
            // node kind that has a method here.
            return Factory.CreateSqlJsonTableMatcher(PrepareTypeMatcher(x.APICommonSyntax, ctxt), 
                                                     PrepareTypeMatcher(x.ColumnsContainer, ctxt), 
                                                     PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        public virtual IMatcher PrepareJsonTableBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTableBehavior)xP;
            // A compound start child with a required atom keyword. The end keyword uses
            // PrepareAtomValueMatcher directly because it is not optional.
            return Factory.CreateSqlJsonTableBehaviorMatcher(PrepareTypeMatcher(x.Start, ctxt), 
                                                             PrepareAtomValueMatcher(x.EndKeyword, ctxt));
        }

        public virtual IMatcher PrepareJsonTableColumnsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTableColumnsClause)xP;
            return Factory.CreateSqlJsonTableColumnsClauseMatcher(PrepareCompoundSequenceTypeMatcher(x.ColumnsDefinition, ctxt));
        }

        public virtual IMatcher PrepareJsonTableColumnsValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonTableColumnsValue)xP;
            // The columns clause is required, and the error behaviours form a sequence that can be
            // empty.
            return Factory.CreateSqlJsonTableColumnsValueMatcher(PrepareTypeMatcher(x.TableColumnsClause, ctxt), 
                                                                 PrepareCompoundSequenceTypeMatcher(x.ErrorBehaviour, ctxt));
        }

        public virtual IMatcher PrepareJsonValueExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlJsonValueExpression)xP;
            // The value expression is required and the input clause is optional. A present input
            // clause goes to PrepareJsonInputClauseMatcher, which takes no children.
            return Factory.CreateSqlJsonValueExpressionMatcher(PrepareTypeMatcher(x.ValueExpression, ctxt), 
                                                               PrepareOptionTypeMatcher(true, x.InputClause.HasValue ? PrepareTypeMatcher(x.InputClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareNullBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNullBehavior)xP;
            return Factory.CreateSqlNullBehaviorMatcher();
        }

        public virtual IMatcher PrepareEndLabeledStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEndLabeledStat)xP;
            // Arguments follow the factory's order, statement before label name, while
            // PrepareLabeledStatMatcher passes label before statement. Swapping these would pair
            // the child matchers with the wrong factory parameters.
            return Factory.CreateSqlEndLabeledStatMatcher(PrepareTypeMatcher(x.Statement, ctxt), 
                                                          PrepareTypeMatcher(x.LabelName, ctxt));
        }

        public virtual IMatcher PrepareLabeledStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLabeledStat)xP;
            // Label first, then the statement. The labeled statement can itself be another labeled
            // or end-labeled node, because PrepareTypeMatcher dispatches by its concrete kind.
            return Factory.CreateSqlLabeledStatMatcher(PrepareTypeMatcher(x.Label, ctxt), PrepareTypeMatcher(x.Statement, ctxt));
        }
    }
}
