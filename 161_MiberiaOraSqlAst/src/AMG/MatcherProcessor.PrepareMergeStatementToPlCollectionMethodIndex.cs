/*
 * Builds a matcher object for each of a set of syntax-tree node types, one virtual Prepare…Matcher
 * method per type, each taking the node as an ICompound plus a prepare context. Each method casts
 * the node to its concrete type and prepares a child matcher for every field through shared
 * helpers: PrepareTypeMatcher for nested nodes, PrepareAtomValueMatcher for atom values, the
 * sequence helpers for lists, and PrepareOptionTypeMatcher and PrepareChoiceTypeMatcher for
 * optional and two-way fields. The same ctxt is handed to every child call. The child matchers
 * then go to the matching Factory.Create…Matcher call in the order the fields were prepared, so
 * each factory call's argument order must stay aligned with that sequence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
        : BaseMatcherProcessor
    {

        /// <summary>
        /// Prepares the eight parts of a merge node in field order and passes the eight matchers to
        /// the factory in that same order. Each optional part still goes through
        /// PrepareOptionTypeMatcher when it is absent, so every factory slot is filled by a wrapper
        /// call rather than being skipped.
        /// </summary>
        public virtual IMatcher PrepareMergeStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast throws InvalidCastException for any other node type, so callers must route
            // only OraMergeStatement nodes here; the same holds for the cast at the top of every
            // method below.
            var ntInstance = (OraMergeStatement)xP;
            // choiceOf is reused for each optional field. In every call in this file the flag is
            // false exactly when the inner matcher comes from PrepareAtomValueMatcher and true
            // when it comes from PrepareTypeMatcher, so keep the flag in step with the helper if
            // either changes.
            var choiceOf = false; //Into
            // When Into is absent, no atom matcher is built and null is passed on. A merge without
            // Into therefore gives PrepareOptionTypeMatcher(false, null).
            var into = ntInstance.Into.HasValue ? PrepareAtomValueMatcher(ntInstance.Into.Value, ctxt) : null;
            var into2Match = PrepareOptionTypeMatcher(choiceOf, into);
            var targetMatcher = PrepareTypeMatcher(ntInstance.Target, ctxt);
            // This is the inline form of the same option pattern, with the literal true that
            // matches a value built by PrepareTypeMatcher.
            var partitionClauseMatcher =  PrepareOptionTypeMatcher(true, ntInstance.PartitionClause.HasValue ? PrepareTypeMatcher(ntInstance.PartitionClause.Value, ctxt) : null);
            choiceOf = true; //AsCorrelationName
            var asCorrelationName = ntInstance.AsCorrelationName.HasValue ? PrepareTypeMatcher(ntInstance.AsCorrelationName.Value, ctxt) : null;
            var asCorrelationName2Match = PrepareOptionTypeMatcher(choiceOf, asCorrelationName);
            // Target, MergeUsing and SearchCondition are required and are prepared directly.
            // MergeOperation is a list and goes through the compound-sequence helper instead.
            var mergeUsingMatcher =  PrepareTypeMatcher(ntInstance.MergeUsing, ctxt);
            var searchConditionMatcher =  PrepareTypeMatcher(ntInstance.SearchCondition, ctxt);
            var mergeOperationMatcher =  PrepareCompoundSequenceTypeMatcher(ntInstance.MergeOperation, ctxt);
            choiceOf = true; //ErrorLogging
            var errorLogging = ntInstance.ErrorLogging.HasValue ? PrepareTypeMatcher(ntInstance.ErrorLogging.Value, ctxt) : null;
            var errorLogging2Match = PrepareOptionTypeMatcher(choiceOf, errorLogging);
            return Factory.CreateOraMergeStatementMatcher
                (into2Match, targetMatcher, partitionClauseMatcher,
                 asCorrelationName2Match, mergeUsingMatcher, searchConditionMatcher,
                 mergeOperationMatcher, errorLogging2Match
                );
        }

        /// <summary>
        /// Prepares the set-clause list and then three optional parts: the WHERE clause, the Delete
        /// atom and the delete WHERE clause. Delete is the only one flagged false, since its value
        /// is prepared as an atom.
        /// </summary>
        public virtual IMatcher PrepareMergeUpdateSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraMergeUpdateSpecification)xP;
            var setClauseListMatcher =  PrepareCompoundSequenceTypeMatcher(ntInstance.SetClauseList, ctxt);
            var whereClauseMatcher =  PrepareOptionTypeMatcher(true, ntInstance.WhereClause.HasValue ? PrepareTypeMatcher(ntInstance.WhereClause.Value, ctxt) : null);
            var choiceOf = false; //Delete
            var delete = ntInstance.Delete.HasValue ? PrepareAtomValueMatcher(ntInstance.Delete.Value, ctxt) : null;
            var delete2Match = PrepareOptionTypeMatcher(choiceOf, delete);
            // DeleteWhereClause is prepared independently of Delete. A node that has a delete
            // WHERE clause but no Delete atom therefore still yields both matchers, with the
            // Delete wrapper receiving null.
            var deleteWhereClauseMatcher =  PrepareOptionTypeMatcher(true, ntInstance.DeleteWhereClause.HasValue ? PrepareTypeMatcher(ntInstance.DeleteWhereClause.Value, ctxt) : null);
            return Factory.CreateOraMergeUpdateSpecificationMatcher
                (setClauseListMatcher, whereClauseMatcher, delete2Match,
                 deleteWhereClauseMatcher
                );
        }

        /// <summary>
        /// This is a single required child: NameValue is prepared through PrepareTypeMatcher and
        /// becomes the factory's only argument.
        /// </summary>
        public virtual IMatcher PrepareNameClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraNameClause)xP;
            var nameValueMatcher =  PrepareTypeMatcher(ntInstance.NameValue, ctxt);
            return Factory.CreateOraNameClauseMatcher
                (nameValueMatcher
                );
        }

        /// <summary>
        /// The required Name node is the only child. The same shape appears for OraNameReturnType
        /// below.
        /// </summary>
        public virtual IMatcher PrepareNamedEditionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraNamedEdition)xP;
            var nameMatcher =  PrepareTypeMatcher(ntInstance.Name, ctxt);
            return Factory.CreateOraNamedEditionMatcher
                (nameMatcher
                );
        }

        public virtual IMatcher PrepareNameReturnTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraNameReturnType)xP;
            var nameMatcher =  PrepareTypeMatcher(ntInstance.Name, ctxt);
            return Factory.CreateOraNameReturnTypeMatcher
                (nameMatcher
                );
        }

        /// <summary>
        /// The only field, No, is optional. A node without it still produces a matcher, built from
        /// PrepareOptionTypeMatcher(false, null).
        /// </summary>
        public virtual IMatcher PrepareNoForceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraNoForce)xP;
            var choiceOf = false; //No
            var no = ntInstance.No.HasValue ? PrepareAtomValueMatcher(ntInstance.No.Value, ctxt) : null;
            var no2Match = PrepareOptionTypeMatcher(choiceOf, no);
            return Factory.CreateOraNoForceMatcher
                (no2Match
                );
        }

        /// <summary>
        /// Item holds one of two alternatives selected by Kind. Kind 1 prepares Value1 as an atom,
        /// and any other Kind, for example 2, prepares Value2 as a nested node. The conditional
        /// operator evaluates only the chosen branch, so the other Value is never prepared. Kind
        /// itself is passed along with the prepared branch.
        /// </summary>
        public virtual IMatcher PrepareNowaitOrWaitOrSkipLockedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraNowaitOrWaitOrSkipLocked)xP;
            var itemMatcher =  PrepareChoiceTypeMatcher(ntInstance.Item.Kind,
                ntInstance.Item.Kind == 1 ? PrepareAtomValueMatcher(ntInstance.Item.Value1, ctxt) : PrepareTypeMatcher(ntInstance.Item.Value2, ctxt));
            return Factory.CreateOraNowaitOrWaitOrSkipLockedMatcher
                (itemMatcher
                );
        }

        /// <summary>
        /// This node has no children, so the factory call takes no arguments. The cast still runs,
        /// so a node of the wrong type throws.
        /// </summary>
        public virtual IMatcher PrepareNullEditionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraNullEdition)xP;
            return Factory.CreateOraNullEditionMatcher();
        }

        /// <summary>
        /// ODCIParameters is a required atom value, so it is prepared with PrepareAtomValueMatcher
        /// and no option wrapper.
        /// </summary>
        public virtual IMatcher PrepareODCIParametersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraODCIParameters)xP;
            var oDCIParametersMatcher =  PrepareAtomValueMatcher(ntInstance.ODCIParameters, ctxt);
            return Factory.CreateOraODCIParametersMatcher
                (oDCIParametersMatcher
                );
        }

        /// <summary>
        /// Like the null-edition case, the only work is the cast followed by an argument-less
        /// factory call.
        /// </summary>
        public virtual IMatcher PrepareOnNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraOnNull)xP;
            return Factory.CreateOraOnNullMatcher();
        }

        /// <summary>
        /// This is a childless node, handled by a cast and an argument-less factory call.
        /// </summary>
        public virtual IMatcher PrepareOpaqueTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraOpaqueType)xP;
            return Factory.CreateOraOpaqueTypeMatcher();
        }

        /// <summary>
        /// LiteralList goes through PrepareSequenceTypeMatcher, not the compound-sequence helper
        /// that the other list fields in this file use.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedLiteralListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraParenthesizedLiteralList)xP;
            var literalListMatcher =  PrepareSequenceTypeMatcher(ntInstance.LiteralList, ctxt);
            return Factory.CreateOraParenthesizedLiteralListMatcher
                (literalListMatcher
                );
        }

        /// <summary>
        /// The required Name node is the only child.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraParenthesizedName)xP;
            var nameMatcher =  PrepareTypeMatcher(ntInstance.Name, ctxt);
            return Factory.CreateOraParenthesizedNameMatcher
                (nameMatcher
                );
        }

        /// <summary>
        /// This is a childless node, handled by a cast and an argument-less factory call.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedPlusMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraParenthesizedPlus)xP;
            return Factory.CreateOraParenthesizedPlusMatcher();
        }

        /// <summary>
        /// PartialOrFull is a required atom, prepared without an option wrapper.
        /// </summary>
        public virtual IMatcher PreparePartialIndexClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPartialIndexClause)xP;
            var partialOrFullMatcher =  PrepareAtomValueMatcher(ntInstance.PartialOrFull, ctxt);
            return Factory.CreateOraPartialIndexClauseMatcher
                (partialOrFullMatcher
                );
        }

        /// <summary>
        /// PartitionName is required. ODCIParameters here is an optional nested node, unlike the
        /// required atom field of the same name in OraODCIParameters, so it is prepared with
        /// PrepareTypeMatcher and flagged true.
        /// </summary>
        public virtual IMatcher PreparePartitionODCIParametersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPartitionODCIParameters)xP;
            var partitionNameMatcher =  PrepareTypeMatcher(ntInstance.PartitionName, ctxt);
            var oDCIParametersMatcher =  PrepareOptionTypeMatcher(true, ntInstance.ODCIParameters.HasValue ? PrepareTypeMatcher(ntInstance.ODCIParameters.Value, ctxt) : null);
            return Factory.CreateOraPartitionODCIParametersMatcher
                (partitionNameMatcher, oDCIParametersMatcher
                );
        }

        /// <summary>
        /// Wraps a list of partition parameter nodes, prepared as a whole by the compound-sequence
        /// helper.
        /// </summary>
        public virtual IMatcher PreparePartitionODCIParametersSeqMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPartitionODCIParametersSeq)xP;
            var partitionODCIParametersSeqMatcher =  PrepareCompoundSequenceTypeMatcher(ntInstance.PartitionODCIParametersSeq, ctxt);
            return Factory.CreateOraPartitionODCIParametersSeqMatcher
                (partitionODCIParametersSeqMatcher
                );
        }

        /// <summary>
        /// This has the same shape as the partition ODCI case: a required PartitionName, then an
        /// optional nested parameters clause flagged true.
        /// </summary>
        public virtual IMatcher PreparePartitionXMLIndexParametersClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPartitionXMLIndexParametersClause)xP;
            var partitionNameMatcher =  PrepareTypeMatcher(ntInstance.PartitionName, ctxt);
            var xMLIndexParametersClauseMatcher =  PrepareOptionTypeMatcher(true, ntInstance.XMLIndexParametersClause.HasValue ? PrepareTypeMatcher(ntInstance.XMLIndexParametersClause.Value, ctxt) : null);
            return Factory.CreateOraPartitionXMLIndexParametersClauseMatcher
                (partitionNameMatcher, xMLIndexParametersClauseMatcher
                );
        }

        /// <summary>
        /// The list of partition XML index clauses is prepared by the compound-sequence helper.
        /// </summary>
        public virtual IMatcher PreparePartitionXMLIndexParametersClauseSeqMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPartitionXMLIndexParametersClauseSeq)xP;
            var partitionXMLIndexParametersClauseMatcher =  PrepareCompoundSequenceTypeMatcher(ntInstance.PartitionXMLIndexParametersClause, ctxt);
            return Factory.CreateOraPartitionXMLIndexParametersClauseSeqMatcher
                (partitionXMLIndexParametersClauseMatcher
                );
        }

        /// <summary>
        /// Prepares five parts in order: the optional value to match, the list of when cases, the
        /// optional else case, the optional Case2 atom and the optional label name. The factory
        /// receives them in that same order.
        /// </summary>
        public virtual IMatcher PreparePlCaseStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCaseStatement)xP;
            var choiceOf = true; //ValueToMatch
            var valueToMatch = ntInstance.ValueToMatch.HasValue ? PrepareTypeMatcher(ntInstance.ValueToMatch.Value, ctxt) : null;
            var valueToMatch2Match = PrepareOptionTypeMatcher(choiceOf, valueToMatch);
            var whenCasesMatcher =  PrepareCompoundSequenceTypeMatcher(ntInstance.WhenCases, ctxt);
            choiceOf = true; //ElseCase
            var elseCase = ntInstance.ElseCase.HasValue ? PrepareTypeMatcher(ntInstance.ElseCase.Value, ctxt) : null;
            var elseCase2Match = PrepareOptionTypeMatcher(choiceOf, elseCase);
            // Case2 is the only atom-valued option in this method, which is why the flag switches
            // to false here.
            choiceOf = false; //Case2
            var case2 = ntInstance.Case2.HasValue ? PrepareAtomValueMatcher(ntInstance.Case2.Value, ctxt) : null;
            var case22Match = PrepareOptionTypeMatcher(choiceOf, case2);
            // LabelName uses the inline option form. An unlabeled node gives
            // PrepareOptionTypeMatcher(true, null).
            var labelNameMatcher =  PrepareOptionTypeMatcher(true, ntInstance.LabelName.HasValue ? PrepareTypeMatcher(ntInstance.LabelName.Value, ctxt) : null);
            return Factory.CreateOraPlCaseStatementMatcher
                (valueToMatch2Match, whenCasesMatcher, elseCase2Match,
                 case22Match, labelNameMatcher
                );
        }

        /// <summary>
        /// The single required OraAggregateClause child is prepared as a nested node.
        /// </summary>
        public virtual IMatcher PrepareAggregateBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraAggregateBody)xP;
            var oraAggregateClauseMatcher =  PrepareTypeMatcher(ntInstance.OraAggregateClause, ctxt);
            return Factory.CreateOraAggregateBodyMatcher
                (oraAggregateClauseMatcher
                );
        }

        /// <summary>
        /// BulkCollect is required. Limit (an atom, flag false) and NumericExpr (a node, flag true)
        /// are two independent options, so either one may arrive without the other, the absent one
        /// as a null inner matcher.
        /// </summary>
        public virtual IMatcher PrepareFetchBulkCollectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraFetchBulkCollect)xP;
            var bulkCollectMatcher =  PrepareTypeMatcher(ntInstance.BulkCollect, ctxt);
            var limitMatcher =  PrepareOptionTypeMatcher(false, ntInstance.Limit.HasValue ? PrepareAtomValueMatcher(ntInstance.Limit.Value, ctxt) : null);
            var numericExprMatcher =  PrepareOptionTypeMatcher(true, ntInstance.NumericExpr.HasValue ? PrepareTypeMatcher(ntInstance.NumericExpr.Value, ctxt) : null);
            return Factory.CreateOraFetchBulkCollectMatcher
                (bulkCollectMatcher, limitMatcher, numericExprMatcher
                );
        }

        /// <summary>
        /// The required host cursor variable is the only child.
        /// </summary>
        public virtual IMatcher PrepareFetchHostCursorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraFetchHostCursor)xP;
            var hostCursorVariableMatcher =  PrepareTypeMatcher(ntInstance.HostCursorVariable, ctxt);
            return Factory.CreateOraFetchHostCursorMatcher
                (hostCursorVariableMatcher
                );
        }

        /// <summary>
        /// UnitKind is an optional atom flagged false. It comes before the required UnitName both
        /// in preparation and in the factory arguments.
        /// </summary>
        public virtual IMatcher PreparePlAccessorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlAccessor)xP;
            var unitKindMatcher =  PrepareOptionTypeMatcher(false, ntInstance.UnitKind.HasValue ? PrepareAtomValueMatcher(ntInstance.UnitKind.Value, ctxt) : null);
            var unitNameMatcher =  PrepareTypeMatcher(ntInstance.UnitName, ctxt);
            return Factory.CreateOraPlAccessorMatcher
                (unitKindMatcher, unitNameMatcher
                );
        }

        /// <summary>
        /// Both the assignment target and the expression are required nested nodes. The target is
        /// prepared and passed first.
        /// </summary>
        public virtual IMatcher PreparePlAssignmentStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlAssignmentStatement)xP;
            var assigmentTargetMatcher =  PrepareTypeMatcher(ntInstance.AssigmentTarget, ctxt);
            var expressionMatcher =  PrepareTypeMatcher(ntInstance.Expression, ctxt);
            return Factory.CreateOraPlAssignmentStatementMatcher
                (assigmentTargetMatcher, expressionMatcher
                );
        }

        /// <summary>
        /// Both bounds are required, with the lower bound prepared and passed first. This is the
        /// same shape as the lower-upper variant, but it goes to a different factory method.
        /// </summary>
        public virtual IMatcher PreparePlBoundsClauseBetweenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlBoundsClauseBetween)xP;
            var lowerBoundMatcher =  PrepareTypeMatcher(ntInstance.LowerBound, ctxt);
            var upperBoundMatcher =  PrepareTypeMatcher(ntInstance.UpperBound, ctxt);
            return Factory.CreateOraPlBoundsClauseBetweenMatcher
                (lowerBoundMatcher, upperBoundMatcher
                );
        }

        /// <summary>
        /// The collection is required and the between part is optional. A missing BetweenNode gives
        /// PrepareOptionTypeMatcher(true, null).
        /// </summary>
        public virtual IMatcher PreparePlBoundsClauseIndicesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlBoundsClauseIndices)xP;
            var collectionMatcher =  PrepareTypeMatcher(ntInstance.Collection, ctxt);
            var betweenNodeMatcher =  PrepareOptionTypeMatcher(true, ntInstance.BetweenNode.HasValue ? PrepareTypeMatcher(ntInstance.BetweenNode.Value, ctxt) : null);
            return Factory.CreateOraPlBoundsClauseIndicesMatcher
                (collectionMatcher, betweenNodeMatcher
                );
        }

        /// <summary>
        /// Lower then upper bound, both required. The order must match the factory parameters.
        /// </summary>
        public virtual IMatcher PreparePlBoundsClauseLowerUpperMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlBoundsClauseLowerUpper)xP;
            var lowerBoundMatcher =  PrepareTypeMatcher(ntInstance.LowerBound, ctxt);
            var upperBoundMatcher =  PrepareTypeMatcher(ntInstance.UpperBound, ctxt);
            return Factory.CreateOraPlBoundsClauseLowerUpperMatcher
                (lowerBoundMatcher, upperBoundMatcher
                );
        }

        /// <summary>
        /// The required collection node is the only child.
        /// </summary>
        public virtual IMatcher PreparePlBoundsClauseValuesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlBoundsClauseValues)xP;
            var collectionMatcher =  PrepareTypeMatcher(ntInstance.Collection, ctxt);
            return Factory.CreateOraPlBoundsClauseValuesMatcher
                (collectionMatcher
                );
        }

        /// <summary>
        /// StartClause is a two-way choice whose branch types are reversed compared with the other
        /// choice fields in this file. Kind 1 prepares Value1 as a nested node, and any other Kind
        /// prepares Value2 as an atom. Choice code copied from another method needs its helpers
        /// swapped.
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclaration)xP;
            var startClauseMatcher =  PrepareChoiceTypeMatcher(ntInstance.StartClause.Kind,
                ntInstance.StartClause.Kind == 1 ? PrepareTypeMatcher(ntInstance.StartClause.Value1, ctxt) : PrepareAtomValueMatcher(ntInstance.StartClause.Value2, ctxt));
            // After StartClause, only Library is required. The six other parts are optional nested
            // nodes, each flagged true, and all eight matchers reach the factory in field order.
            var name1Matcher =  PrepareOptionTypeMatcher(true, ntInstance.Name1.HasValue ? PrepareTypeMatcher(ntInstance.Name1.Value, ctxt) : null);
            var libraryMatcher =  PrepareTypeMatcher(ntInstance.Library, ctxt);
            var name2Matcher =  PrepareOptionTypeMatcher(true, ntInstance.Name2.HasValue ? PrepareTypeMatcher(ntInstance.Name2.Value, ctxt) : null);
            var languageMatcher =  PrepareOptionTypeMatcher(true, ntInstance.Language.HasValue ? PrepareTypeMatcher(ntInstance.Language.Value, ctxt) : null);
            var agentInMatcher =  PrepareOptionTypeMatcher(true, ntInstance.AgentIn.HasValue ? PrepareTypeMatcher(ntInstance.AgentIn.Value, ctxt) : null);
            var withContextMatcher =  PrepareOptionTypeMatcher(true, ntInstance.WithContext.HasValue ? PrepareTypeMatcher(ntInstance.WithContext.Value, ctxt) : null);
            var parametersClauseMatcher =  PrepareOptionTypeMatcher(true, ntInstance.ParametersClause.HasValue ? PrepareTypeMatcher(ntInstance.ParametersClause.Value, ctxt) : null);
            return Factory.CreateOraPlCDeclarationMatcher
                (startClauseMatcher, name1Matcher, libraryMatcher,
                 name2Matcher, languageMatcher, agentInMatcher,
                 withContextMatcher, parametersClauseMatcher
                );
        }

        /// <summary>
        /// The required Arguments node is the only child.
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationAgentInClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclarationAgentInClause)xP;
            var argumentsMatcher =  PrepareTypeMatcher(ntInstance.Arguments, ctxt);
            return Factory.CreateOraPlCDeclarationAgentInClauseMatcher
                (argumentsMatcher
                );
        }

        /// <summary>
        /// For this choice, Kind 1 prepares Value1 as an atom and any other Kind prepares Value2 as
        /// a nested node. Only the selected branch is evaluated.
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationExternalParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclarationExternalParameter)xP;
            var parameterOptionMatcher =  PrepareChoiceTypeMatcher(ntInstance.ParameterOption.Kind,
                ntInstance.ParameterOption.Kind == 1 ? PrepareAtomValueMatcher(ntInstance.ParameterOption.Value1, ctxt) : PrepareTypeMatcher(ntInstance.ParameterOption.Value2, ctxt));
            return Factory.CreateOraPlCDeclarationExternalParameterMatcher
                (parameterOptionMatcher
                );
        }

        /// <summary>
        /// TdoOrStruct is an optional atom. When it is absent the wrapper receives (false, null).
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationIndicatorClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclarationIndicatorClause)xP;
            var choiceOf = false; //TdoOrStruct
            var tdoOrStruct = ntInstance.TdoOrStruct.HasValue ? PrepareAtomValueMatcher(ntInstance.TdoOrStruct.Value, ctxt) : null;
            var tdoOrStruct2Match = PrepareOptionTypeMatcher(choiceOf, tdoOrStruct);
            return Factory.CreateOraPlCDeclarationIndicatorClauseMatcher
                (tdoOrStruct2Match
                );
        }

        /// <summary>
        /// The parameters list is prepared as a whole by the compound-sequence helper.
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationParametersClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclarationParametersClause)xP;
            var parametersListMatcher =  PrepareCompoundSequenceTypeMatcher(ntInstance.ParametersList, ctxt);
            return Factory.CreateOraPlCDeclarationParametersClauseMatcher
                (parametersListMatcher
                );
        }

        /// <summary>
        /// For this choice, Kind 1 prepares Value1 as an atom and any other Kind prepares Value2 as
        /// a nested node.
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationPropertyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclarationProperty)xP;
            var propertyOptionMatcher =  PrepareChoiceTypeMatcher(ntInstance.PropertyOption.Kind,
                ntInstance.PropertyOption.Kind == 1 ? PrepareAtomValueMatcher(ntInstance.PropertyOption.Value1, ctxt) : PrepareTypeMatcher(ntInstance.PropertyOption.Value2, ctxt));
            return Factory.CreateOraPlCDeclarationPropertyMatcher
                (propertyOptionMatcher
                );
        }
        /// <summary>
        /// The argument is optional. A self clause with no argument still produces a matcher, via
        /// PrepareOptionTypeMatcher(true, null).
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationSelfClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclarationSelfClause)xP;
            var argumentMatcher =  PrepareOptionTypeMatcher(true, ntInstance.Argument.HasValue ? PrepareTypeMatcher(ntInstance.Argument.Value, ctxt) : null);
            return Factory.CreateOraPlCDeclarationSelfClauseMatcher
                (argumentMatcher
                );
        }

        /// <summary>
        /// For this choice, Kind 1 prepares Value1 as an atom and any other Kind prepares Value2 as
        /// a nested node.
        /// </summary>
        public virtual IMatcher PreparePlCDeclarationSelfClauseArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCDeclarationSelfClauseArgument)xP;
            var argumentOptionMatcher =  PrepareChoiceTypeMatcher(ntInstance.ArgumentOption.Kind,
                ntInstance.ArgumentOption.Kind == 1 ? PrepareAtomValueMatcher(ntInstance.ArgumentOption.Value1, ctxt) : PrepareTypeMatcher(ntInstance.ArgumentOption.Value2, ctxt));
            return Factory.CreateOraPlCDeclarationSelfClauseArgumentMatcher
                (argumentOptionMatcher
                );
        }

        /// <summary>
        /// ReturnOrParameterName is a required choice (Kind 1: atom in Value1, otherwise a nested
        /// node in Value2). It is followed by three independent optional nested nodes. A node with
        /// only a DataType, for example, passes null inner matchers for Property and ByReference.
        /// </summary>
        public virtual IMatcher PreparePlExternalParameterPropertyByReferenceClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlExternalParameterPropertyByReferenceClause)xP;
            var returnOrParameterNameMatcher =  PrepareChoiceTypeMatcher(ntInstance.ReturnOrParameterName.Kind,
                ntInstance.ReturnOrParameterName.Kind == 1 ? PrepareAtomValueMatcher(ntInstance.ReturnOrParameterName.Value1, ctxt) : PrepareTypeMatcher(ntInstance.ReturnOrParameterName.Value2, ctxt));
            var propertyMatcher =  PrepareOptionTypeMatcher(true, ntInstance.Property.HasValue ? PrepareTypeMatcher(ntInstance.Property.Value, ctxt) : null);
            var byReferenceMatcher =  PrepareOptionTypeMatcher(true, ntInstance.ByReference.HasValue ? PrepareTypeMatcher(ntInstance.ByReference.Value, ctxt) : null);
            var dataTypeMatcher =  PrepareOptionTypeMatcher(true, ntInstance.DataType.HasValue ? PrepareTypeMatcher(ntInstance.DataType.Value, ctxt) : null);
            return Factory.CreateOraPlExternalParameterPropertyByReferenceClauseMatcher
                (returnOrParameterNameMatcher, propertyMatcher, byReferenceMatcher,
                 dataTypeMatcher
                );
        }

        /// <summary>
        /// The String field is a required atom value and becomes the factory's only argument.
        /// </summary>
        public virtual IMatcher PreparePlJavaDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlJavaDeclaration)xP;
            var stringMatcher =  PrepareAtomValueMatcher(ntInstance.String, ctxt);
            return Factory.CreateOraPlJavaDeclarationMatcher
                (stringMatcher
                );
        }

        /// <summary>
        /// The required host cursor node is the only child.
        /// </summary>
        public virtual IMatcher PreparePlCloseStatementHostMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCloseStatementHost)xP;
            var hostCursorMatcher =  PrepareTypeMatcher(ntInstance.HostCursor, ctxt);
            return Factory.CreateOraPlCloseStatementHostMatcher
                (hostCursorMatcher
                );
        }

        /// <summary>
        /// The required Name node is the only child.
        /// </summary>
        public virtual IMatcher PreparePlCollectionMethodIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ntInstance = (OraPlCollectionMethodIndex)xP;
            var nameMatcher =  PrepareTypeMatcher(ntInstance.Name, ctxt);
            return Factory.CreateOraPlCollectionMethodIndexMatcher
                (nameMatcher
                );
        }
    }
}
