/*
 * Builds a tree of matcher objects that mirrors a parsed script syntax tree, one virtual method
 * per node type. Each method receives a generic ICompound, casts it to its concrete node type,
 * prepares a matcher for each child through the shared helpers, and passes the results in field
 * order to the matching Factory method. The helpers used are PrepareAtomValueMatcher for atoms,
 * PrepareTypeMatcher for child nodes, PrepareOptionTypeMatcher for optional parts,
 * PrepareCompoundSequenceTypeMatcher for lists and PrepareChoiceTypeMatcher for two-way
 * alternatives. The same ctxt is passed unchanged into every child call, so all matchers in one
 * tree share one preparation context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// PrepareTdpidPort
        /// </summary>
        public virtual IMatcher PrepareTdpidPortMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast fixes which node type this method accepts; a compound of another type makes
            // it throw InvalidCastException, so callers must route only this node type here.
            var tdsTdpidPort = (TdsTdpidPort)xP;
            // The port is an atom, so its matcher comes from PrepareAtomValueMatcher and is the
            // only argument of the node matcher.
            return Factory.CreateTdsTdpidPortMatcher(
                PrepareAtomValueMatcher(tdsTdpidPort.Port, ctxt));
        }
        /// <summary>
        /// PrepareTdpidValue
        /// </summary>
        public virtual IMatcher PrepareTdpidValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A null xP throws as soon as a member is read, before any matcher is built.
            var tdsTdpidValue = (TdsTdpidValue)xP;
            // C# evaluates arguments left to right, so TdPid is prepared first, then Point, then
            // Port. Point is an optional atom and goes through PrepareOptionTypeMatcher with
            // false; Port is an optional node and goes with true. In every call in this file the
            // flag is true exactly when the inner matcher comes from PrepareTypeMatcher. An absent
            // part passes null instead of an inner matcher. For example, a value with a Point but
            // no Port gives (atom, option(false, atom), option(true, null)).
            return Factory.CreateTdsTdpidValueMatcher(
                PrepareAtomValueMatcher(tdsTdpidValue.TdPid, ctxt),
                PrepareOptionTypeMatcher(false, tdsTdpidValue.Point.HasValue
                    ? PrepareAtomValueMatcher(tdsTdpidValue.Point.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTdpidValue.Port.HasValue
                    ? PrepareTypeMatcher(tdsTdpidValue.Port.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareThru
        /// </summary>
        public virtual IMatcher PrepareThruMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Same cast contract as the other methods: only a TdsThru may arrive here.
            var tdsThru = (TdsThru)xP;
            // Charpos is prepared only when HasValue is true; otherwise the option matcher
            // receives null, so a bare thru still yields a matcher with one argument.
            return Factory.CreateTdsThruMatcher(
                PrepareOptionTypeMatcher(true, tdsThru.Charpos.HasValue
                    ? PrepareTypeMatcher(tdsThru.Charpos.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareThruWithCharposOne
        /// </summary>
        public virtual IMatcher PrepareThruWithCharposOneMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the two-position variant of the thru node.
            var tdsThruWithCharposOne = (TdsThruWithCharposOne)xP;
            // Charpos1 is mandatory and always prepared, while Charpos2 is wrapped as an optional
            // node. The factory therefore always gets exactly two matchers, whether or not the
            // second position is present.
            return Factory.CreateTdsThruWithCharposOneMatcher(
                PrepareTypeMatcher(tdsThruWithCharposOne.Charpos1, ctxt),
                PrepareOptionTypeMatcher(true, tdsThruWithCharposOne.Charpos2.HasValue
                    ? PrepareTypeMatcher(tdsThruWithCharposOne.Charpos2.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareUnit
        /// </summary>
        public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the unit node, whose only child is its statement list.
            var tdsUnit = (TdsUnit)xP;
            // The whole statement list goes to PrepareCompoundSequenceTypeMatcher, so the unit
            // matcher has one argument however many statements there are, including none.
            return Factory.CreateTdsUnitMatcher(
                PrepareCompoundSequenceTypeMatcher(tdsUnit.Stats, ctxt));
        }
        /// <summary>
        /// PrepareTptAdjustUnicode
        /// </summary>
        public virtual IMatcher PrepareTptAdjustUnicodeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast still checks the node type, even though no field is read afterwards.
            var tdsTptAdjustUnicode = (TdsTptAdjustUnicode)xP;
            // No children are passed, so the resulting matcher depends only on the node type and
            // not on any content of the node.
            return Factory.CreateTdsTptAdjustUnicodeMatcher(
            );
        }
        /// <summary>
        /// PrepareTptApplyQuerySpec
        /// </summary>
        public virtual IMatcher PrepareTptApplyQuerySpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the query-spec application node.
            var tdsTptApplyQuerySpec = (TdsTptApplyQuerySpec)xP;
            // Five parts in source order: an optional via-operator, the mandatory query spec, an
            // optional Where atom (flag false), then an optional condition and an optional
            // union-all (flag true). For a node with only a query and a condition, the factory
            // gets option(true, null), query, option(false, null), option(true, condition),
            // option(true, null).
            return Factory.CreateTdsTptApplyQuerySpecMatcher(
                PrepareOptionTypeMatcher(true, tdsTptApplyQuerySpec.ViaOperator.HasValue
                    ? PrepareTypeMatcher(tdsTptApplyQuerySpec.ViaOperator.Value, ctxt)
                    : null),
                PrepareTypeMatcher(tdsTptApplyQuerySpec.QuerySpec, ctxt),
                PrepareOptionTypeMatcher(false, tdsTptApplyQuerySpec.Where.HasValue
                    ? PrepareAtomValueMatcher(tdsTptApplyQuerySpec.Where.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptApplyQuerySpec.Condition.HasValue
                    ? PrepareTypeMatcher(tdsTptApplyQuerySpec.Condition.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptApplyQuerySpec.UnionAll.HasValue
                    ? PrepareTypeMatcher(tdsTptApplyQuerySpec.UnionAll.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareTptApplyStatement
        /// </summary>
        public virtual IMatcher PrepareTptApplyStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the apply statement node.
            var tdsTptApplyStatement = (TdsTptApplyStatement)xP;
            // All arguments are IMatcher, so only their position tells the factory which is which:
            // the operator statement sequence must come first, followed by the optional query
            // specification.
            return Factory.CreateTdsTptApplyStatementMatcher(
                PrepareCompoundSequenceTypeMatcher(tdsTptApplyStatement.ApplyToOperatorStatements, ctxt),
                PrepareOptionTypeMatcher(true, tdsTptApplyStatement.ApplyQuerySpecification.HasValue
                    ? PrepareTypeMatcher(tdsTptApplyStatement.ApplyQuerySpecification.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareTptApplyToOperator
        /// </summary>
        public virtual IMatcher PrepareTptApplyToOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the apply-to-operator node.
            var tdsTptApplyToOperator = (TdsTptApplyToOperator)xP;
            // The operator spec is a two-way choice. Kind is cast to int and passed along with the
            // matcher of the chosen branch. Kind 1 selects Value1; any other Kind, such as 2,
            // selects Value2. Only the chosen branch is prepared, so the unused field is never
            // read.
            return Factory.CreateTdsTptApplyToOperatorMatcher(
                PrepareOptionTypeMatcher(true, tdsTptApplyToOperator.DmlExprSequence.HasValue
                    ? PrepareTypeMatcher(tdsTptApplyToOperator.DmlExprSequence.Value, ctxt)
                    : null),
                PrepareChoiceTypeMatcher((int)tdsTptApplyToOperator.OperatorSpec.Kind, tdsTptApplyToOperator.OperatorSpec.Kind == 1
                    ? PrepareTypeMatcher(tdsTptApplyToOperator.OperatorSpec.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptApplyToOperator.OperatorSpec.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptArraySupport
        /// </summary>
        public virtual IMatcher PrepareTptArraySupportMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the array-support node.
            var tdsTptArraySupport = (TdsTptArraySupport)xP;
            // OnOff is an atom, so the node matcher wraps a single atom matcher.
            return Factory.CreateTdsTptArraySupportMatcher(
                PrepareAtomValueMatcher(tdsTptArraySupport.OnOff, ctxt));
        }
        /// <summary>
        /// PrepareTptAsDeferred
        /// </summary>
        public virtual IMatcher PrepareTptAsDeferredMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast checks the node type, although no member of the node is used afterwards.
            var tdsTptAsDeferred = (TdsTptAsDeferred)xP;
            // Like the other childless nodes, the factory receives no arguments.
            return Factory.CreateTdsTptAsDeferredMatcher(
            );
        }
        /// <summary>
        /// PrepareTptAttributeAssignment
        /// </summary>
        public virtual IMatcher PrepareTptAttributeAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the attribute assignment node.
            var tdsTptAttributeAssignment = (TdsTptAttributeAssignment)xP;
            // The name and the value are child nodes, while the equals sign between them is an
            // atom, giving three matchers in source order.
            return Factory.CreateTdsTptAttributeAssignmentMatcher(
                PrepareTypeMatcher(tdsTptAttributeAssignment.AttributeName, ctxt),
                PrepareAtomValueMatcher(tdsTptAttributeAssignment.Equals, ctxt),
                PrepareTypeMatcher(tdsTptAttributeAssignment.Value, ctxt));
        }
        /// <summary>
        /// PrepareTptAttributeAssignmentList
        /// </summary>
        public virtual IMatcher PrepareTptAttributeAssignmentListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the attribute assignment list node.
            var tdsTptAttributeAssignmentList = (TdsTptAttributeAssignmentList)xP;
            // The leading Attribute atom is prepared before the list, and the list becomes a
            // single sequence matcher, even when it is empty.
            return Factory.CreateTdsTptAttributeAssignmentListMatcher(
                PrepareAtomValueMatcher(tdsTptAttributeAssignmentList.Attribute, ctxt),
                PrepareCompoundSequenceTypeMatcher(tdsTptAttributeAssignmentList.AttributesList, ctxt));
        }
        /// <summary>
        /// PrepareTptAttributeDeclarationType
        /// </summary>
        public virtual IMatcher PrepareTptAttributeDeclarationTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the attribute declaration type node.
            var tdsTptAttributeDeclarationType = (TdsTptAttributeDeclarationType)xP;
            // Only the attribute name takes part in matching.
            return Factory.CreateTdsTptAttributeDeclarationTypeMatcher(
                PrepareTypeMatcher(tdsTptAttributeDeclarationType.AttributeName, ctxt));
        }
        /// <summary>
        /// PrepareTptBracketCount
        /// </summary>
        public virtual IMatcher PrepareTptBracketCountMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the bracket count node.
            var tdsTptBracketCount = (TdsTptBracketCount)xP;
            // InstanceCount is a choice: Kind 1 prepares Value1 and every other Kind prepares
            // Value2, and the int Kind travels with it.
            return Factory.CreateTdsTptBracketCountMatcher(
                PrepareChoiceTypeMatcher((int)tdsTptBracketCount.InstanceCount.Kind, tdsTptBracketCount.InstanceCount.Kind == 1
                    ? PrepareTypeMatcher(tdsTptBracketCount.InstanceCount.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptBracketCount.InstanceCount.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptCaseDmlExpr
        /// </summary>
        public virtual IMatcher PrepareTptCaseDmlExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML case expression node.
            var tdsTptCaseDmlExpr = (TdsTptCaseDmlExpr)xP;
            // The search condition and the expression are mandatory. The Else keyword (an atom,
            // flag false) and ElseExpression (a node, flag true) are checked separately, so this
            // method accepts either one being present without the other.
            return Factory.CreateTdsTptCaseDmlExprMatcher(
                PrepareTypeMatcher(tdsTptCaseDmlExpr.Searchcondition, ctxt),
                PrepareTypeMatcher(tdsTptCaseDmlExpr.Expression, ctxt),
                PrepareOptionTypeMatcher(false, tdsTptCaseDmlExpr.Else.HasValue
                    ? PrepareAtomValueMatcher(tdsTptCaseDmlExpr.Else.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptCaseDmlExpr.ElseExpression.HasValue
                    ? PrepareTypeMatcher(tdsTptCaseDmlExpr.ElseExpression.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareTptCaseValueExpr
        /// </summary>
        public virtual IMatcher PrepareTptCaseValueExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the case value expression node.
            var tdsTptCaseValueExpr = (TdsTptCaseValueExpr)xP;
            // Every when-then pair goes into one sequence matcher, and the else branch is an
            // optional node.
            return Factory.CreateTdsTptCaseValueExprMatcher(
                PrepareCompoundSequenceTypeMatcher(tdsTptCaseValueExpr.WhenThen, ctxt),
                PrepareOptionTypeMatcher(true, tdsTptCaseValueExpr.Else.HasValue
                    ? PrepareTypeMatcher(tdsTptCaseValueExpr.Else.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareTptCaseWhenElse
        /// </summary>
        public virtual IMatcher PrepareTptCaseWhenElseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the case when-else node.
            var tdsTptCaseWhenElse = (TdsTptCaseWhenElse)xP;
            // Here branch 1 is a node and branch 2 an atom, so Kind decides which prepare helper
            // runs, not only which field is read. Kind 1 goes to PrepareTypeMatcher; any other
            // Kind goes to PrepareAtomValueMatcher.
            return Factory.CreateTdsTptCaseWhenElseMatcher(
                PrepareChoiceTypeMatcher((int)tdsTptCaseWhenElse.NullOrValueExpr.Kind, tdsTptCaseWhenElse.NullOrValueExpr.Kind == 1
                    ? PrepareTypeMatcher(tdsTptCaseWhenElse.NullOrValueExpr.Value1, ctxt)
                    : PrepareAtomValueMatcher(tdsTptCaseWhenElse.NullOrValueExpr.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptCaseWhenThen
        /// </summary>
        public virtual IMatcher PrepareTptCaseWhenThenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the case when-then node.
            var tdsTptCaseWhenThen = (TdsTptCaseWhenThen)xP;
            // The search condition is prepared first, then the same node-or-atom choice as in the
            // when-else case.
            return Factory.CreateTdsTptCaseWhenThenMatcher(
                PrepareTypeMatcher(tdsTptCaseWhenThen.Searchcondition, ctxt),
                PrepareChoiceTypeMatcher((int)tdsTptCaseWhenThen.NullOrValueExpr.Kind, tdsTptCaseWhenThen.NullOrValueExpr.Kind == 1
                    ? PrepareTypeMatcher(tdsTptCaseWhenThen.NullOrValueExpr.Value1, ctxt)
                    : PrepareAtomValueMatcher(tdsTptCaseWhenThen.NullOrValueExpr.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptCastNull
        /// </summary>
        public virtual IMatcher PrepareTptCastNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the null cast node.
            var tdsTptCastNull = (TdsTptCastNull)xP;
            // Only the target data type is matched.
            return Factory.CreateTdsTptCastNullMatcher(
                PrepareTypeMatcher(tdsTptCastNull.DataType, ctxt));
        }
        /// <summary>
        /// PrepareTptColumnSpecification
        /// </summary>
        public virtual IMatcher PrepareTptColumnSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the column specification node.
            var tdsTptColumnSpecification = (TdsTptColumnSpecification)xP;
            // The optional expression comes before the mandatory column name, so the argument
            // order follows the node's field order and not whether a part is optional.
            return Factory.CreateTdsTptColumnSpecificationMatcher(
                PrepareOptionTypeMatcher(true, tdsTptColumnSpecification.Expression.HasValue
                    ? PrepareTypeMatcher(tdsTptColumnSpecification.Expression.Value, ctxt)
                    : null),
                PrepareTypeMatcher(tdsTptColumnSpecification.ColumnName, ctxt));
        }
        /// <summary>
        /// PrepareTptColumnSpecificationSequence
        /// </summary>
        public virtual IMatcher PrepareTptColumnSpecificationSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the column specification sequence node.
            var tdsTptColumnSpecificationSequence = (TdsTptColumnSpecificationSequence)xP;
            // The column list becomes a single sequence matcher.
            return Factory.CreateTdsTptColumnSpecificationSequenceMatcher(
                PrepareCompoundSequenceTypeMatcher(tdsTptColumnSpecificationSequence.ColumnSequence, ctxt));
        }
        /// <summary>
        /// PrepareTptConsumerOperatorSpec
        /// </summary>
        public virtual IMatcher PrepareTptConsumerOperatorSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the consumer operator spec node.
            var tdsTptConsumerOperatorSpec = (TdsTptConsumerOperatorSpec)xP;
            // The literal is mandatory; the instance count and the assignment list are independent
            // optional nodes, each passing null when absent.
            return Factory.CreateTdsTptConsumerOperatorSpecMatcher(
                PrepareTypeMatcher(tdsTptConsumerOperatorSpec.Literal, ctxt),
                PrepareOptionTypeMatcher(true, tdsTptConsumerOperatorSpec.InstantCount.HasValue
                    ? PrepareTypeMatcher(tdsTptConsumerOperatorSpec.InstantCount.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptConsumerOperatorSpec.AssignmentList.HasValue
                    ? PrepareTypeMatcher(tdsTptConsumerOperatorSpec.AssignmentList.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareTptDataConnector
        /// </summary>
        public virtual IMatcher PrepareTptDataConnectorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the data connector node.
            var tdsTptDataConnector = (TdsTptDataConnector)xP;
            // The consumer-or-producer word is an atom and is the only child matched.
            return Factory.CreateTdsTptDataConnectorMatcher(
                PrepareAtomValueMatcher(tdsTptDataConnector.ConsumerOrProducer, ctxt));
        }
        /// <summary>
        /// PrepareTptDdl
        /// </summary>
        public virtual IMatcher PrepareTptDdlMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast checks the type; no children are read.
            var tdsTptDdl = (TdsTptDdl)xP;
            // No arguments are passed.
            return Factory.CreateTdsTptDdlMatcher(
            );
        }
        /// <summary>
        /// PrepareTptDefaultMacrocharset
        /// </summary>
        public virtual IMatcher PrepareTptDefaultMacrocharsetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the default macro charset node.
            var tdsTptDefaultMacrocharset = (TdsTptDefaultMacrocharset)xP;
            // The charset is a child node and is prepared with PrepareTypeMatcher.
            return Factory.CreateTdsTptDefaultMacrocharsetMatcher(
                PrepareTypeMatcher(tdsTptDefaultMacrocharset.MacroCharSet, ctxt));
        }
        /// <summary>
        /// PrepareTptDefineJob
        /// </summary>
        public virtual IMatcher PrepareTptDefineJobMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the job definition node.
            var tdsTptDefineJob = (TdsTptDefineJob)xP;
            // Four optional header parts come first, in order, then the schema and operator
            // definitions as one sequence, then a choice of body. For a job with only a name, the
            // first four arguments are option(true, null), option(true, null), option(true, name),
            // option(true, null). The body choice prepares Value1 when Kind is 1 and Value2
            // otherwise.
            return Factory.CreateTdsTptDefineJobMatcher(
                PrepareOptionTypeMatcher(true, tdsTptDefineJob.SetJobVariableSeq.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineJob.SetJobVariableSeq.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDefineJob.UsingCharacter.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineJob.UsingCharacter.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDefineJob.JobName.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineJob.JobName.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDefineJob.Description.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineJob.Description.Value, ctxt)
                    : null),
                PrepareCompoundSequenceTypeMatcher(tdsTptDefineJob.SchemaOperatorSeq, ctxt),
                PrepareChoiceTypeMatcher((int)tdsTptDefineJob.ApplyOrStepSequence.Kind, tdsTptDefineJob.ApplyOrStepSequence.Kind == 1
                    ? PrepareTypeMatcher(tdsTptDefineJob.ApplyOrStepSequence.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptDefineJob.ApplyOrStepSequence.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptDefineOperator
        /// </summary>
        public virtual IMatcher PrepareTptDefineOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the operator definition node.
            var tdsTptDefineOperator = (TdsTptDefineOperator)xP;
            // The name, an optional description, a type choice (Kind 1 selects Value1, otherwise
            // Value2) and the mandatory attribute list are passed in that order.
            return Factory.CreateTdsTptDefineOperatorMatcher(
                PrepareTypeMatcher(tdsTptDefineOperator.OperatorName, ctxt),
                PrepareOptionTypeMatcher(true, tdsTptDefineOperator.Description.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineOperator.Description.Value, ctxt)
                    : null),
                PrepareChoiceTypeMatcher((int)tdsTptDefineOperator.OperatorType.Kind, tdsTptDefineOperator.OperatorType.Kind == 1
                    ? PrepareTypeMatcher(tdsTptDefineOperator.OperatorType.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptDefineOperator.OperatorType.Value2, ctxt)),
                PrepareTypeMatcher(tdsTptDefineOperator.AttributeList, ctxt));
        }
        /// <summary>
        /// PrepareTptDefineSchema
        /// </summary>
        public virtual IMatcher PrepareTptDefineSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the schema definition node.
            var tdsTptDefineSchema = (TdsTptDefineSchema)xP;
            // The mandatory name is followed by three independent optional parts, then a choice
            // between Value1 (Kind 1) and Value2 (any other Kind) of ColumnsOrFrom.
            return Factory.CreateTdsTptDefineSchemaMatcher(
                PrepareTypeMatcher(tdsTptDefineSchema.Name, ctxt),
                PrepareOptionTypeMatcher(true, tdsTptDefineSchema.AdjustUnicode.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineSchema.AdjustUnicode.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDefineSchema.Description.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineSchema.Description.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDefineSchema.DefaultMacrocharset.HasValue
                    ? PrepareTypeMatcher(tdsTptDefineSchema.DefaultMacrocharset.Value, ctxt)
                    : null),
                PrepareChoiceTypeMatcher((int)tdsTptDefineSchema.ColumnsOrFrom.Kind, tdsTptDefineSchema.ColumnsOrFrom.Kind == 1
                    ? PrepareTypeMatcher(tdsTptDefineSchema.ColumnsOrFrom.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptDefineSchema.ColumnsOrFrom.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptDelimitedTableName
        /// </summary>
        public virtual IMatcher PrepareTptDelimitedTableNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the delimited table name node.
            var tdsTptDelimitedTableName = (TdsTptDelimitedTableName)xP;
            // The Delimited marker is an optional atom, so it uses flag false, while the table
            // name is a mandatory node.
            return Factory.CreateTdsTptDelimitedTableNameMatcher(
                PrepareOptionTypeMatcher(false, tdsTptDelimitedTableName.Delimited.HasValue
                    ? PrepareAtomValueMatcher(tdsTptDelimitedTableName.Delimited.Value, ctxt)
                    : null),
                PrepareTypeMatcher(tdsTptDelimitedTableName.TableName, ctxt));
        }
        /// <summary>
        /// PrepareTptDelimitedTableOrSingleAccess
        /// </summary>
        public virtual IMatcher PrepareTptDelimitedTableOrSingleAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the node that holds either a schema or a delimited table name.
            var tdsTptDelimitedTableOrSingleAccess = (TdsTptDelimitedTableOrSingleAccess)xP;
            // Both branches are nodes; Kind 1 selects Value1, and anything else selects Value2.
            return Factory.CreateTdsTptDelimitedTableOrSingleAccessMatcher(
                PrepareChoiceTypeMatcher((int)tdsTptDelimitedTableOrSingleAccess.SchemaOrDelimitedTableName.Kind, tdsTptDelimitedTableOrSingleAccess.SchemaOrDelimitedTableName.Kind == 1
                    ? PrepareTypeMatcher(tdsTptDelimitedTableOrSingleAccess.SchemaOrDelimitedTableName.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptDelimitedTableOrSingleAccess.SchemaOrDelimitedTableName.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptDescription
        /// </summary>
        public virtual IMatcher PrepareTptDescriptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the description node.
            var tdsTptDescription = (TdsTptDescription)xP;
            // The literal text is a child node, not an atom, so it goes through
            // PrepareTypeMatcher.
            return Factory.CreateTdsTptDescriptionMatcher(
                PrepareTypeMatcher(tdsTptDescription.LiteralDescription, ctxt));
        }
        /// <summary>
        /// PrepareTptDmlExpression
        /// </summary>
        public virtual IMatcher PrepareTptDmlExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML expression node.
            var tdsTptDmlExpression = (TdsTptDmlExpression)xP;
            // This choice is the reverse of the case when-else one: Kind 1 selects an atom from
            // Value1, and any other Kind selects a node from Value2.
            return Factory.CreateTdsTptDmlExpressionMatcher(
                PrepareChoiceTypeMatcher((int)tdsTptDmlExpression.DmlExpression.Kind, tdsTptDmlExpression.DmlExpression.Kind == 1
                    ? PrepareAtomValueMatcher(tdsTptDmlExpression.DmlExpression.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptDmlExpression.DmlExpression.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptDmlExprSequence
        /// </summary>
        public virtual IMatcher PrepareTptDmlExprSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML expression sequence node.
            var tdsTptDmlExprSequence = (TdsTptDmlExprSequence)xP;
            // All expressions go into one sequence matcher.
            return Factory.CreateTdsTptDmlExprSequenceMatcher(
                PrepareCompoundSequenceTypeMatcher(tdsTptDmlExprSequence.Expressions, ctxt));
        }
        /// <summary>
        /// PrepareTptDmlGroup
        /// </summary>
        public virtual IMatcher PrepareTptDmlGroupMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML group node.
            var tdsTptDmlGroup = (TdsTptDmlGroup)xP;
            // The left and right parentheses are separate optional atoms, checked one at a time,
            // so this method handles an unbalanced pair without complaint. The DML specification
            // list in between is always prepared, and the trailing DML option is an optional node.
            return Factory.CreateTdsTptDmlGroupMatcher(
                PrepareOptionTypeMatcher(false, tdsTptDmlGroup.Lpar.HasValue
                    ? PrepareAtomValueMatcher(tdsTptDmlGroup.Lpar.Value, ctxt)
                    : null),
                PrepareCompoundSequenceTypeMatcher(tdsTptDmlGroup.DmlSpecification, ctxt),
                PrepareOptionTypeMatcher(false, tdsTptDmlGroup.Rpar.HasValue
                    ? PrepareAtomValueMatcher(tdsTptDmlGroup.Rpar.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDmlGroup.DmlOption.HasValue
                    ? PrepareTypeMatcher(tdsTptDmlGroup.DmlOption.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareTptDmlMissingExtra
        /// </summary>
        public virtual IMatcher PrepareTptDmlMissingExtraMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the missing/extra DML node.
            var tdsTptDmlMissingExtra = (TdsTptDmlMissingExtra)xP;
            // Both the keyword and the update-or-delete word are atoms, prepared in that order.
            return Factory.CreateTdsTptDmlMissingExtraMatcher(
                PrepareAtomValueMatcher(tdsTptDmlMissingExtra.Keyword, ctxt),
                PrepareAtomValueMatcher(tdsTptDmlMissingExtra.UpdateOrDelete, ctxt));
        }
        /// <summary>
        /// PrepareTptDmlOptions
        /// </summary>
        public virtual IMatcher PrepareTptDmlOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML options node.
            var tdsTptDmlOptions = (TdsTptDmlOptions)xP;
            // The mark/ignore/insert sequence is always present, possibly empty; each of the three
            // options after it passes null when missing.
            return Factory.CreateTdsTptDmlOptionsMatcher(
                PrepareCompoundSequenceTypeMatcher(tdsTptDmlOptions.MarkIgnoreOrInsertFor, ctxt),
                PrepareOptionTypeMatcher(true, tdsTptDmlOptions.ArraySupport.HasValue
                    ? PrepareTypeMatcher(tdsTptDmlOptions.ArraySupport.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDmlOptions.SerializeOn.HasValue
                    ? PrepareTypeMatcher(tdsTptDmlOptions.SerializeOn.Value, ctxt)
                    : null),
                PrepareOptionTypeMatcher(true, tdsTptDmlOptions.UseColumnNames.HasValue
                    ? PrepareTypeMatcher(tdsTptDmlOptions.UseColumnNames.Value, ctxt)
                    : null));
        }
        /// <summary>
        /// PrepareTptDmlOptionsChoice
        /// </summary>
        public virtual IMatcher PrepareTptDmlOptionsChoiceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML options choice node.
            var tdsTptDmlOptionsChoice = (TdsTptDmlOptionsChoice)xP;
            // Kind 1 prepares Value1; any other Kind prepares Value2.
            return Factory.CreateTdsTptDmlOptionsChoiceMatcher(
                PrepareChoiceTypeMatcher((int)tdsTptDmlOptionsChoice.MarkIgnoreOrInsertFor.Kind, tdsTptDmlOptionsChoice.MarkIgnoreOrInsertFor.Kind == 1
                    ? PrepareTypeMatcher(tdsTptDmlOptionsChoice.MarkIgnoreOrInsertFor.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptDmlOptionsChoice.MarkIgnoreOrInsertFor.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptDmlSpecification
        /// </summary>
        public virtual IMatcher PrepareTptDmlSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML specification node.
            var tdsTptDmlSpecification = (TdsTptDmlSpecification)xP;
            // The statement is a two-way choice of nodes selected by Kind, as in the other choice
            // methods.
            return Factory.CreateTdsTptDmlSpecificationMatcher(
                PrepareChoiceTypeMatcher((int)tdsTptDmlSpecification.Statement.Kind, tdsTptDmlSpecification.Statement.Kind == 1
                    ? PrepareTypeMatcher(tdsTptDmlSpecification.Statement.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptDmlSpecification.Statement.Value2, ctxt)));
        }
        /// <summary>
        /// PrepareTptDmlSpecSequence
        /// </summary>
        public virtual IMatcher PrepareTptDmlSpecSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the DML specification sequence node.
            var tdsTptDmlSpecSequence = (TdsTptDmlSpecSequence)xP;
            // The statements become a single sequence matcher.
            return Factory.CreateTdsTptDmlSpecSequenceMatcher(
                PrepareCompoundSequenceTypeMatcher(tdsTptDmlSpecSequence.Statements, ctxt));
        }
        /// <summary>
        /// PrepareTptExecuteStatement
        /// </summary>
        public virtual IMatcher PrepareTptExecuteStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the execute statement node.
            var tdsTptExecuteStatement = (TdsTptExecuteStatement)xP;
            // The Execute keyword and the action are atoms, while the name between them is a node,
            // giving three matchers in source order.
            return Factory.CreateTdsTptExecuteStatementMatcher(
                PrepareAtomValueMatcher(tdsTptExecuteStatement.Execute, ctxt),
                PrepareTypeMatcher(tdsTptExecuteStatement.Name, ctxt),
                PrepareAtomValueMatcher(tdsTptExecuteStatement.Action, ctxt));
        }
        /// <summary>
        /// PrepareTptExpressionOrQuotedQuery
        /// </summary>
        public virtual IMatcher PrepareTptExpressionOrQuotedQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Cast to the node that holds either an expression or a quoted query.
            var tdsTptExpressionOrQuotedQuery = (TdsTptExpressionOrQuotedQuery)xP;
            // Value is a choice of two nodes: Kind 1 prepares Value1 and any other Kind prepares
            // Value2, and the int Kind is passed alongside.
            return Factory.CreateTdsTptExpressionOrQuotedQueryMatcher(
                PrepareChoiceTypeMatcher((int)tdsTptExpressionOrQuotedQuery.Value.Kind, tdsTptExpressionOrQuotedQuery.Value.Kind == 1
                    ? PrepareTypeMatcher(tdsTptExpressionOrQuotedQuery.Value.Value1, ctxt)
                    : PrepareTypeMatcher(tdsTptExpressionOrQuotedQuery.Value.Value2, ctxt)));
        }
    }
}
