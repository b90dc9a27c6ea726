/*
 * Builds a matcher tree for Tpt script nodes by preparing a matcher for each child of a node and
 * passing those matchers to the matching Factory create method. Each Prepare method downcasts the
 * ICompound it receives to one concrete node type, so a node of any other type throws
 * InvalidCastException. Required compound children go through PrepareTypeMatcher and required
 * atoms through PrepareAtomValueMatcher. Optional children are wrapped by
 * PrepareOptionTypeMatcher, two-way alternatives by PrepareChoiceTypeMatcher, and repeated
 * children by PrepareCompoundSequenceTypeMatcher. The same ctxt is passed unchanged into every
 * child call, and C# evaluates arguments left to right, so children are prepared in the order they
 * are listed in each call.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
   
        /// <summary>
        /// LiteralDescription is the only child, so the resulting matcher wraps exactly one type
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareTptExternalNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A direct cast is used rather than as, so a mismatched node fails at once with an
            // exception instead of reaching the factory with null children.
            TdsTptExternalName node = (TdsTptExternalName)xP;
            return Factory.CreateTdsTptExternalNameMatcher(this.PrepareTypeMatcher(node.LiteralDescription, ctxt));
        }
        
        /// <summary>
        /// The optional Operator comes before the required Expression in the factory's argument
        /// list.
        /// </summary>
        public virtual IMatcher PrepareTptFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFactor node = (TdsTptFactor)xP;
            // An absent Operator still yields an argument, an option built from null, so the
            // factory always gets one matcher per child slot and Expression stays in the second
            // position. The false flag goes with an atom child.
            return Factory.CreateTdsTptFactorMatcher(this.PrepareOptionTypeMatcher(false, ((!node.Operator.HasValue)? null : this.PrepareAtomValueMatcher(node.Operator.Value, ctxt))), this.PrepareTypeMatcher(node.Expression, ctxt));
        }
        
        /// <summary>
        /// Unlike PrepareTptFactorMatcher, the sign Operator here is not optional, so
        /// PrepareAtomValueMatcher is called directly with no option wrapper, and the Factory
        /// matcher comes first.
        /// </summary>
        public virtual IMatcher PrepareTptFactorWithSignMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFactorWithSign node = (TdsTptFactorWithSign)xP;
            return Factory.CreateTdsTptFactorWithSignMatcher(this.PrepareTypeMatcher(node.Factor, ctxt), this.PrepareAtomValueMatcher(node.Operator, ctxt));
        }
        
        /// <summary>
        /// The create call takes no arguments, so nothing read from the node reaches the matcher;
        /// the cast serves only to reject a node of another type.
        /// </summary>
        public virtual IMatcher PrepareTptFastExportOutmodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFastExportOutmod node = (TdsTptFastExportOutmod)xP;
            return Factory.CreateTdsTptFastExportOutmodMatcher();
        }
        
        /// <summary>
        /// This method has the same shape as the fast export case: it checks the type and passes no
        /// child values on.
        /// </summary>
        public virtual IMatcher PrepareTptFastloadInmodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFastloadInmod node = (TdsTptFastloadInmod)xP;
            return Factory.CreateTdsTptFastloadInmodMatcher();
        }
        
        /// <summary>
        /// Both schema references are required and are prepared in the order SchemaReference, then
        /// SchemaReference2.
        /// </summary>
        public virtual IMatcher PrepareTptFilterInputOutputMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFilterInputOutput node = (TdsTptFilterInputOutput)xP;
            return Factory.CreateTdsTptFilterInputOutputMatcher(this.PrepareTypeMatcher(node.SchemaReference, ctxt), this.PrepareTypeMatcher(node.SchemaReference2, ctxt));
        }
        
        /// <summary>
        /// Delimited is an optional atom wrapped with the false flag, and Statement is always
        /// prepared.
        /// </summary>
        public virtual IMatcher PrepareTptFromSelectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFromSelect node = (TdsTptFromSelect)xP;
            return Factory.CreateTdsTptFromSelectMatcher(this.PrepareOptionTypeMatcher(false, ((!node.Delimited.HasValue)? null : this.PrepareAtomValueMatcher(node.Delimited.Value, ctxt))), this.PrepareTypeMatcher(node.Statement, ctxt));
        }
        
        /// <summary>
        /// This method follows PrepareTptFromSelectMatcher, with TableName in place of Statement.
        /// </summary>
        public virtual IMatcher PrepareTptFromTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFromTable node = (TdsTptFromTable)xP;
            return Factory.CreateTdsTptFromTableMatcher(this.PrepareOptionTypeMatcher(false, ((!node.Delimited.HasValue)? null : this.PrepareAtomValueMatcher(node.Delimited.Value, ctxt))), this.PrepareTypeMatcher(node.TableName, ctxt));
        }
        
        /// <summary>
        /// Kind is passed as an int together with the matcher of the chosen branch only.
        /// </summary>
        public virtual IMatcher PrepareTptFromTableOrSelectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptFromTableOrSelect node = (TdsTptFromTableOrSelect)xP;
            // When Kind is 1, Value1 is prepared; any other Kind, for example 2, prepares Value2.
            // The branch that is not chosen is never read.
            return Factory.CreateTdsTptFromTableOrSelectMatcher(this.PrepareChoiceTypeMatcher((int)node.TableOrSelect.Kind, ((node.TableOrSelect.Kind == 1)? this.PrepareTypeMatcher(node.TableOrSelect.Value1, ctxt) : this.PrepareTypeMatcher(node.TableOrSelect.Value2, ctxt))));
        }
        
        public virtual IMatcher PrepareTptGenericOperatorSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptGenericOperatorSpecification node = (TdsTptGenericOperatorSpecification)xP;
            return Factory.CreateTdsTptGenericOperatorSpecificationMatcher(this.PrepareTypeMatcher(node.OperatorType, ctxt), this.PrepareTypeMatcher(node.ExternalName, ctxt));
        }
        
        /// <summary>
        /// Missing and Update are checked independently. For example, Missing present and Update
        /// absent gives an option around an atom matcher, then an option around null.
        /// </summary>
        public virtual IMatcher PrepareTptInsertForMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptInsertFor node = (TdsTptInsertFor)xP;
            return Factory.CreateTdsTptInsertForMatcher(this.PrepareOptionTypeMatcher(false, ((!node.Missing.HasValue)? null : this.PrepareAtomValueMatcher(node.Missing.Value, ctxt))), this.PrepareOptionTypeMatcher(false, ((!node.Update.HasValue)? null : this.PrepareAtomValueMatcher(node.Update.Value, ctxt))));
        }
        
        /// <summary>
        /// The true flag appears here because TableName is a compound prepared by
        /// PrepareTypeMatcher. Throughout this file, true accompanies compound children and false
        /// accompanies atoms.
        /// </summary>
        public virtual IMatcher PrepareTptInsertTableNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptInsertTableName node = (TdsTptInsertTableName)xP;
            // When TableName has no value, the only argument is an option built from null, so this
            // matcher has no required child at all.
            return Factory.CreateTdsTptInsertTableNameMatcher(this.PrepareOptionTypeMatcher(true, ((!node.TableName.HasValue)? null : this.PrepareTypeMatcher(node.TableName.Value, ctxt))));
        }
        
        /// <summary>
        /// Required, optional atom and optional compound slots are mixed here.
        /// </summary>
        public virtual IMatcher PrepareTptIntegerAttributeDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptIntegerAttributeDeclaration node = (TdsTptIntegerAttributeDeclaration)xP;
            // A declaration with neither Equals nor Value yields the AttributeName matcher, then
            // an option with false and null, then an option with true and null.
            return Factory.CreateTdsTptIntegerAttributeDeclarationMatcher(this.PrepareTypeMatcher(node.AttributeName, ctxt), this.PrepareOptionTypeMatcher(false, ((!node.Equals.HasValue)? null : this.PrepareAtomValueMatcher(node.Equals.Value, ctxt))), this.PrepareOptionTypeMatcher(true, ((!node.Value.HasValue)? null : this.PrepareTypeMatcher(node.Value.Value, ctxt))));
        }
        
        public virtual IMatcher PrepareTptMacroCharsetOrDefferedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptMacroCharsetOrDeffered node = (TdsTptMacroCharsetOrDeffered)xP;
            // The same Kind-1-or-else rule as PrepareTptFromTableOrSelectMatcher picks between the
            // charset and deferred branches.
            return Factory.CreateTdsTptMacroCharsetOrDefferedMatcher(this.PrepareChoiceTypeMatcher((int)node.MacroCharsetOrDeffered.Kind, ((node.MacroCharsetOrDeffered.Kind == 1)? this.PrepareTypeMatcher(node.MacroCharsetOrDeffered.Value1, ctxt) : this.PrepareTypeMatcher(node.MacroCharsetOrDeffered.Value2, ctxt))));
        }
        
        public virtual IMatcher PrepareTptMarkIgnoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptMarkIgnore node = (TdsTptMarkIgnore)xP;
            // The Keyword atom is prepared before the StatementOption choice, because arguments
            // are evaluated in listed order.
            return Factory.CreateTdsTptMarkIgnoreMatcher(this.PrepareAtomValueMatcher(node.Keyword, ctxt), this.PrepareChoiceTypeMatcher((int)node.StatementOption.Kind, ((node.StatementOption.Kind == 1)? this.PrepareTypeMatcher(node.StatementOption.Value1, ctxt) : this.PrepareTypeMatcher(node.StatementOption.Value2, ctxt))));
        }
        
        public virtual IMatcher PrepareTptMetadataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptMetadata node = (TdsTptMetadata)xP;
            return Factory.CreateTdsTptMetadataMatcher(this.PrepareTypeMatcher(node.MetadataType, ctxt));
        }
        
        public virtual IMatcher PrepareTptMetadataOrUsingExtensionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptMetadataOrUsingExtension node = (TdsTptMetadataOrUsingExtension)xP;
            // The choice over ColumnOption follows the usual rule: Kind 1 prepares Value1, and
            // anything else prepares Value2.
            return Factory.CreateTdsTptMetadataOrUsingExtensionMatcher(this.PrepareChoiceTypeMatcher((int)node.ColumnOption.Kind, ((node.ColumnOption.Kind == 1)? this.PrepareTypeMatcher(node.ColumnOption.Value1, ctxt) : this.PrepareTypeMatcher(node.ColumnOption.Value2, ctxt))));
        }
        
        public virtual IMatcher PrepareTptMultiloadInmodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptMultiloadInmod node = (TdsTptMultiloadInmod)xP;
            // OutputOrFilter is resolved with the same two-branch choice rule.
            return Factory.CreateTdsTptMultiloadInmodMatcher(this.PrepareChoiceTypeMatcher((int)node.OutputOrFilter.Kind, ((node.OutputOrFilter.Kind == 1)? this.PrepareTypeMatcher(node.OutputOrFilter.Value1, ctxt) : this.PrepareTypeMatcher(node.OutputOrFilter.Value2, ctxt))));
        }
        
        public virtual IMatcher PrepareTptNullDatatypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptNullDatatype node = (TdsTptNullDatatype)xP;
            return Factory.CreateTdsTptNullDatatypeMatcher(this.PrepareTypeMatcher(node.DataType, ctxt));
        }
        
        /// <summary>
        /// Expr is required and comes first, and the optional Not atom follows it. This order is
        /// the reverse of PrepareTptFactorMatcher, where the optional atom leads.
        /// </summary>
        public virtual IMatcher PrepareTptNullPredicateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptNullPredicate node = (TdsTptNullPredicate)xP;
            return Factory.CreateTdsTptNullPredicateMatcher(this.PrepareTypeMatcher(node.Expr, ctxt), this.PrepareOptionTypeMatcher(false, ((!node.Not.HasValue)? null : this.PrepareAtomValueMatcher(node.Not.Value, ctxt))));
        }
        
        /// <summary>
        /// Two optional compounds come before the required Factor.
        /// </summary>
        public virtual IMatcher PrepareTptNumericValueExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptNumericValueExpression node = (TdsTptNumericValueExpression)xP;
            // An expression with only a Factor produces option(true, null), option(true, null),
            // then the Factor matcher. A present FactorWithSign fills the second slot through
            // PrepareTptFactorWithSignMatcher's node type.
            return Factory.CreateTdsTptNumericValueExpressionMatcher(this.PrepareOptionTypeMatcher(true, ((!node.StringValueExpr.HasValue)? null : this.PrepareTypeMatcher(node.StringValueExpr.Value, ctxt))), this.PrepareOptionTypeMatcher(true, ((!node.FactorWithSign.HasValue)? null : this.PrepareTypeMatcher(node.FactorWithSign.Value, ctxt))), this.PrepareTypeMatcher(node.Factor, ctxt));
        }
        
        public virtual IMatcher PrepareTptOfOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptOfOperator node = (TdsTptOfOperator)xP;
            // The optional Operator atom precedes the required OperatorName.
            return Factory.CreateTdsTptOfOperatorMatcher(this.PrepareOptionTypeMatcher(false, ((!node.Operator.HasValue)? null : this.PrepareAtomValueMatcher(node.Operator.Value, ctxt))), this.PrepareTypeMatcher(node.OperatorName, ctxt));
        }
        
        public virtual IMatcher PrepareTptOperatorSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptOperatorSpecification node = (TdsTptOperatorSpecification)xP;
            // Literal is always prepared, while AssignmentList becomes an option whose inner
            // matcher is null when the list is absent.
            return Factory.CreateTdsTptOperatorSpecificationMatcher(this.PrepareTypeMatcher(node.Literal, ctxt), this.PrepareOptionTypeMatcher(true, ((!node.AssignmentList.HasValue)? null : this.PrepareTypeMatcher(node.AssignmentList.Value, ctxt))));
        }
        
        public virtual IMatcher PrepareTptOperatorTypeWithSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptOperatorTypeWithSchema node = (TdsTptOperatorTypeWithSchema)xP;
            // Operatortype keeps the node's property name as written, and SchemaReference follows
            // it.
            return Factory.CreateTdsTptOperatorTypeWithSchemaMatcher(this.PrepareTypeMatcher(node.Operatortype, ctxt), this.PrepareTypeMatcher(node.SchemaReference, ctxt));
        }
        
        public virtual IMatcher PrepareTptOsCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptOsCommand node = (TdsTptOsCommand)xP;
            // No child is passed on, as in the other argument-free create calls.
            return Factory.CreateTdsTptOsCommandMatcher();
        }
        
        public virtual IMatcher PrepareTptOutputSchemaSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptOutputSchemaSpec node = (TdsTptOutputSchemaSpec)xP;
            // Output is an optional atom, while SchemaReference is required.
            return Factory.CreateTdsTptOutputSchemaSpecMatcher(this.PrepareOptionTypeMatcher(false, ((!node.Output.HasValue)? null : this.PrepareAtomValueMatcher(node.Output.Value, ctxt))), this.PrepareTypeMatcher(node.SchemaReference, ctxt));
        }
        
        public virtual IMatcher PrepareTptParenthesizedDelimitedTableNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptParenthesizedDelimitedTableName node = (TdsTptParenthesizedDelimitedTableName)xP;
            // The only child is optional, so a node without SchemaOrDelimitedTableName still
            // yields a matcher, built from option(true, null).
            return Factory.CreateTdsTptParenthesizedDelimitedTableNameMatcher(this.PrepareOptionTypeMatcher(true, ((!node.SchemaOrDelimitedTableName.HasValue)? null : this.PrepareTypeMatcher(node.SchemaOrDelimitedTableName.Value, ctxt))));
        }
        
        public virtual IMatcher PrepareTptParenthesizedValueExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptParenthesizedValueExpression node = (TdsTptParenthesizedValueExpression)xP;
            return Factory.CreateTdsTptParenthesizedValueExpressionMatcher(this.PrepareTypeMatcher(node.ValueExpression, ctxt));
        }
        
        public virtual IMatcher PrepareTptProducerConsumerGenericOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptProducerConsumerGenericOperator node = (TdsTptProducerConsumerGenericOperator)xP;
            // Keyword is required here, so it is prepared without an option wrapper, ahead of
            // SchemaSpec.
            return Factory.CreateTdsTptProducerConsumerGenericOperatorMatcher(this.PrepareAtomValueMatcher(node.Keyword, ctxt), this.PrepareTypeMatcher(node.SchemaSpec, ctxt));
        }
        
        public virtual IMatcher PrepareTptProducerOperatorNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptProducerOperatorName node = (TdsTptProducerOperatorName)xP;
            // Lpar and Rpar are wrapped separately. A node with only one of them present still
            // gets a matcher, with the other slot built from null.
            return Factory.CreateTdsTptProducerOperatorNameMatcher(this.PrepareTypeMatcher(node.ProducerOperatorName, ctxt), this.PrepareOptionTypeMatcher(false, ((!node.Lpar.HasValue)? null : this.PrepareAtomValueMatcher(node.Lpar.Value, ctxt))), this.PrepareOptionTypeMatcher(false, ((!node.Rpar.HasValue)? null : this.PrepareAtomValueMatcher(node.Rpar.Value, ctxt))));
        }
        
        public virtual IMatcher PrepareTptProducerOperatorSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptProducerOperatorSpec node = (TdsTptProducerOperatorSpec)xP;
            // TemplateSpec is required, while Instantcount and AttributeList are independent
            // optional compounds, each null-wrapped when missing.
            return Factory.CreateTdsTptProducerOperatorSpecMatcher(this.PrepareTypeMatcher(node.TemplateSpec, ctxt), this.PrepareOptionTypeMatcher(true, ((!node.Instantcount.HasValue)? null : this.PrepareTypeMatcher(node.Instantcount.Value, ctxt))), this.PrepareOptionTypeMatcher(true, ((!node.AttributeList.HasValue)? null : this.PrepareTypeMatcher(node.AttributeList.Value, ctxt))));
        }
        
        public virtual IMatcher PrepareTptProducerTemplateSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptProducerTemplateSpec node = (TdsTptProducerTemplateSpec)xP;
            // ProducerOption is required and ProucerName is an optional compound.
            return Factory.CreateTdsTptProducerTemplateSpecMatcher(this.PrepareTypeMatcher(node.ProducerOption, ctxt), this.PrepareOptionTypeMatcher(true, ((!node.ProucerName.HasValue)? null : this.PrepareTypeMatcher(node.ProucerName.Value, ctxt))));
        }
        
        public virtual IMatcher PrepareTptQuerySpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptQuerySpecification node = (TdsTptQuerySpecification)xP;
            // The Columns choice is prepared before ProducerOperatorSpecification, following the
            // order of the arguments.
            return Factory.CreateTdsTptQuerySpecificationMatcher(this.PrepareChoiceTypeMatcher((int)node.Columns.Kind, ((node.Columns.Kind == 1)? this.PrepareTypeMatcher(node.Columns.Value1, ctxt) : this.PrepareTypeMatcher(node.Columns.Value2, ctxt))), this.PrepareTypeMatcher(node.ProducerOperatorSpecification, ctxt));
        }
        
        public virtual IMatcher PrepareTptQuotedQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptQuotedQuery node = (TdsTptQuotedQuery)xP;
            return Factory.CreateTdsTptQuotedQueryMatcher(this.PrepareTypeMatcher(node.Query, ctxt));
        }
        
        public virtual IMatcher PrepareTptSchemaColumnSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptSchemaColumnSpecification node = (TdsTptSchemaColumnSpecification)xP;
            // There are five slots: a leading optional Comma atom, the required ColumnName and
            // ColumnType, then the optional compounds DataTypeOption and ColumnOption.
            return Factory.CreateTdsTptSchemaColumnSpecificationMatcher(this.PrepareOptionTypeMatcher(false, ((!node.Comma.HasValue)? null : this.PrepareAtomValueMatcher(node.Comma.Value, ctxt))), this.PrepareTypeMatcher(node.ColumnName, ctxt), this.PrepareTypeMatcher(node.ColumnType, ctxt), this.PrepareOptionTypeMatcher(true, ((!node.DataTypeOption.HasValue)? null : this.PrepareTypeMatcher(node.DataTypeOption.Value, ctxt))), this.PrepareOptionTypeMatcher(true, ((!node.ColumnOption.HasValue)? null : this.PrepareTypeMatcher(node.ColumnOption.Value, ctxt))));
        }
        
        public virtual IMatcher PrepareTptSchemaElementListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptSchemaElementList node = (TdsTptSchemaElementList)xP;
            // The Columns collection is handed over whole as ISequence<ICompound> rather than
            // iterated here. Handling each element, and the case of an empty sequence, is left to
            // PrepareCompoundSequenceTypeMatcher.
            return Factory.CreateTdsTptSchemaElementListMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Columns, ctxt));
        }
        
        public virtual IMatcher PrepareTptSchemaOrOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptSchemaOrOperator node = (TdsTptSchemaOrOperator)xP;
            // SchemaOrOperator is resolved by the usual Kind-1-or-else choice.
            return Factory.CreateTdsTptSchemaOrOperatorMatcher(this.PrepareChoiceTypeMatcher((int)node.SchemaOrOperator.Kind, ((node.SchemaOrOperator.Kind == 1)? this.PrepareTypeMatcher(node.SchemaOrOperator.Value1, ctxt) : this.PrepareTypeMatcher(node.SchemaOrOperator.Value2, ctxt))));
        }
        
        public virtual IMatcher PrepareTptSchemaSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptSchemaSpecification node = (TdsTptSchemaSpecification)xP;
            return Factory.CreateTdsTptSchemaSpecificationMatcher(this.PrepareTypeMatcher(node.Reference, ctxt));
        }
        
        public virtual IMatcher PrepareTptSerializeOnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptSerializeOn node = (TdsTptSerializeOn)xP;
            // ColumnNames is a two-branch choice: Kind 1 prepares Value1, and any other Kind
            // prepares Value2.
            return Factory.CreateTdsTptSerializeOnMatcher(this.PrepareChoiceTypeMatcher((int)node.ColumnNames.Kind, ((node.ColumnNames.Kind == 1)? this.PrepareTypeMatcher(node.ColumnNames.Value1, ctxt) : this.PrepareTypeMatcher(node.ColumnNames.Value2, ctxt))));
        }
        
        public virtual IMatcher PrepareTptSetJobVariableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptSetJobVariable node = (TdsTptSetJobVariable)xP;
            // Equals is a required atom here, unlike in
            // PrepareTptIntegerAttributeDeclarationMatcher, where it is optional and
            // option-wrapped.
            return Factory.CreateTdsTptSetJobVariableMatcher(this.PrepareTypeMatcher(node.JobVariable, ctxt), this.PrepareAtomValueMatcher(node.Equals, ctxt), this.PrepareTypeMatcher(node.Value, ctxt));
        }
        
        public virtual IMatcher PrepareTptSetJobVariableSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptSetJobVariableSequence node = (TdsTptSetJobVariableSequence)xP;
            // Statements follow the same whole-sequence handoff as the schema element list.
            return Factory.CreateTdsTptSetJobVariableSequenceMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Statements, ctxt));
        }
        
        public virtual IMatcher PrepareTptStandaloneMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptStandalone node = (TdsTptStandalone)xP;
            // This node type contributes no children to its matcher.
            return Factory.CreateTdsTptStandaloneMatcher();
        }
        
        public virtual IMatcher PrepareTptStandardOperatorSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptStandardOperatorSpecification node = (TdsTptStandardOperatorSpecification)xP;
            return Factory.CreateTdsTptStandardOperatorSpecificationMatcher(this.PrepareTypeMatcher(node.OperatorType, ctxt));
        }
        
        public virtual IMatcher PrepareTptStandardOperatorTypesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptStandardOperatorTypes node = (TdsTptStandardOperatorTypes)xP;
            // Type is an atom, so this matcher is built from a single atom value matcher.
            return Factory.CreateTdsTptStandardOperatorTypesMatcher(this.PrepareAtomValueMatcher(node.Type, ctxt));
        }
        
        public virtual IMatcher PrepareTptStepMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptStep node = (TdsTptStep)xP;
            // StepName and ApplyStatement are both required and are prepared in that order.
            return Factory.CreateTdsTptStepMatcher(this.PrepareTypeMatcher(node.StepName, ctxt), this.PrepareTypeMatcher(node.ApplyStatement, ctxt));
        }
        
        public virtual IMatcher PrepareTptStepSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptStepSequence node = (TdsTptStepSequence)xP;
            // Steps is passed as one ISequence<ICompound>, and each element is handled by the
            // sequence helper.
            return Factory.CreateTdsTptStepSequenceMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Steps, ctxt));
        }
        
        public virtual IMatcher PrepareTptStringConcatenationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptStringConcatenation node = (TdsTptStringConcatenation)xP;
            // The Concatenation atom is required and is prepared before the StringExpression that
            // follows it.
            return Factory.CreateTdsTptStringConcatenationMatcher(this.PrepareAtomValueMatcher(node.Concatenation, ctxt), this.PrepareTypeMatcher(node.StringExpression, ctxt));
        }
        
        public virtual IMatcher PrepareTptStringExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTptStringExpression node = (TdsTptStringExpression)xP;
            // An expression without a concatenation gets option(true, null) as its second
            // argument. When one is present, it is prepared through PrepareTypeMatcher like any
            // other compound child.
            return Factory.CreateTdsTptStringExpressionMatcher(this.PrepareTypeMatcher(node.StringExpression, ctxt), this.PrepareOptionTypeMatcher(true, ((!node.StringConcatenation.HasValue)? null : this.PrepareTypeMatcher(node.StringConcatenation.Value, ctxt))));
        }
    }
}
