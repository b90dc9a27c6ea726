/*
 * Turns one parsed syntax node at a time into a matcher by casting the generic ICompound to its
 * concrete node type and passing matchers for its children to the matching Factory method.
 * Children are prepared first, by kind: compound children through PrepareTypeMatcher, token values
 * through PrepareAtomValueMatcher, lists through PrepareCompoundSequenceTypeMatcher and a two-way
 * choice through PrepareChoiceTypeMatcher. Optional children are wrapped by
 * PrepareOptionTypeMatcher, which gets null when the part is absent. The methods keep no state of
 * their own; they share only Factory and the IPrepareContext they pass down to every child call,
 * and each is virtual so a subclass can replace the handling of one node kind.
 */
#pragma warning disable
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Matcher Prepare Functions

        /// <summary>
        /// The unnest node yields three arguments in fixed order: optional SysfnlibDot, required
        /// ArgList, optional WithOrdinality. Value is read only after HasValue is true, so an
        /// absent part reaches PrepareOptionTypeMatcher as null instead. For example, an unnest
        /// with no prefix and no ordinality clause is passed as (option of null, ArgList matcher,
        /// option of null).
        /// </summary>
        public virtual IMatcher PrepareUnnestFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdUnnestFunction)xP;
            return this.Factory.CreateTdUnnestFunctionMatcher(this.PrepareOptionTypeMatcher(true, v.SysfnlibDot.HasValue ? this.PrepareTypeMatcher(v.SysfnlibDot.Value, ctxt) : null), this.PrepareTypeMatcher(v.ArgList, ctxt), this.PrepareOptionTypeMatcher(true, v.WithOrdinality.HasValue ? this.PrepareTypeMatcher(v.WithOrdinality.Value, ctxt) : null));
        }

        /// <summary>
        /// The quoted string is a token value, so it goes through PrepareAtomValueMatcher rather
        /// than PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareUsingPhaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdUsingPhase)xP;
            return this.Factory.CreateTdUsingPhaseMatcher(this.PrepareAtomValueMatcher(v.QuotedString, ctxt));
        }

        /// <summary>
        /// The cast throws InvalidCastException if the dispatcher hands over a node of another
        /// type; the single Name child is then prepared with the same context.
        /// </summary>
        public virtual IMatcher PrepareNameOnOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdNameOnOption)xP;
            return this.Factory.CreateTdNameOnOptionMatcher(this.PrepareTypeMatcher(v.Name, ctxt));
        }

        /// <summary>
        /// The query child is prepared with the same context as this node, so anything ctxt tracks
        /// applies to the nested query as well.
        /// </summary>
        public virtual IMatcher PrepareQueryOnOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdQueryOnOption)xP;
            return this.Factory.CreateTdQueryOnOptionMatcher(this.PrepareTypeMatcher(v.Query, ctxt));
        }

        /// <summary>
        /// Two required children; Function must come before NameOrSpecification because the factory
        /// takes them in that order.
        /// </summary>
        public virtual IMatcher PrepareWindowUDFMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdWindowUDF)xP;
            return this.Factory.CreateTdWindowUDFMatcher(this.PrepareTypeMatcher(v.Function, ctxt), this.PrepareTypeMatcher(v.NameOrSpecification, ctxt));
        }

        /// <summary>
        /// The keyword node has no children, so no child matchers are prepared and the factory is
        /// called with no arguments after the type check.
        /// </summary>
        public virtual IMatcher PrepareStripKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdStripKeyword)xP;
            return this.Factory.CreateTdStripKeywordMatcher();
        }

        public virtual IMatcher PreparePreserveKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdPreserveKeyword)xP;
            return this.Factory.CreateTdPreserveKeywordMatcher();
        }

        /// <summary>
        /// XmlValueExpr is required and always prepared; OrderBy and Returning are optional and
        /// each becomes an option matcher holding null when missing.
        /// </summary>
        public virtual IMatcher PrepareXmlAggMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlAgg)xP;
            return this.Factory.CreateTdXmlAggMatcher(this.PrepareTypeMatcher(v.XmlValueExpr, ctxt), this.PrepareOptionTypeMatcher(true, v.OrderBy.HasValue ? this.PrepareTypeMatcher(v.OrderBy.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.Returning.HasValue ? this.PrepareTypeMatcher(v.Returning.Value, ctxt) : null));
        }

        /// <summary>
        /// The optional Name is a token and is wrapped with false, while the optional Returning is
        /// a compound type and is wrapped with true; every call in this file follows that pairing
        /// of false with atom values and true with PrepareTypeMatcher results. Expr is a list and
        /// goes through the sequence preparer, not through an option.
        /// </summary>
        public virtual IMatcher PrepareXmlCommonFunctionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlCommonFunctions)xP;
            return this.Factory.CreateTdXmlCommonFunctionsMatcher(this.PrepareAtomValueMatcher(v.FunctionName, ctxt), this.PrepareOptionTypeMatcher(false, v.Name.HasValue ? this.PrepareAtomValueMatcher(v.Name.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(v.Expr, ctxt), this.PrepareOptionTypeMatcher(true, v.Returning.HasValue ? this.PrepareTypeMatcher(v.Returning.Value, ctxt) : null));
        }

        /// <summary>
        /// Nine arguments in fixed order, with the optional Comma, Comma1 and Comma2 tokens placed
        /// between the parts they separate. All nine come from PrepareTypeMatcher or
        /// PrepareOptionTypeMatcher, so swapping two of the option arguments would still compile
        /// but would pair a matcher with the wrong factory parameter. For an element with only a
        /// name and a value, the call gets the ElementName matcher, then option matchers holding
        /// null for the three commas, NamespaceDeclaration and Attributes, the XmlValueExpr option,
        /// and null options for OptionOnNull and Returning.
        /// </summary>
        public virtual IMatcher PrepareXmlElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlElement)xP;
            return this.Factory.CreateTdXmlElementMatcher(this.PrepareTypeMatcher(v.ElementName, ctxt), this.PrepareOptionTypeMatcher(false, v.Comma.HasValue ? this.PrepareAtomValueMatcher(v.Comma.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.NamespaceDeclaration.HasValue ? this.PrepareTypeMatcher(v.NamespaceDeclaration.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, v.Comma1.HasValue ? this.PrepareAtomValueMatcher(v.Comma1.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.Attributes.HasValue ? this.PrepareTypeMatcher(v.Attributes.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, v.Comma2.HasValue ? this.PrepareAtomValueMatcher(v.Comma2.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.XmlValueExpr.HasValue ? this.PrepareTypeMatcher(v.XmlValueExpr.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.OptionOnNull.HasValue ? this.PrepareTypeMatcher(v.OptionOnNull.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.Returning.HasValue ? this.PrepareTypeMatcher(v.Returning.Value, ctxt) : null));
        }

        /// <summary>
        /// Only ForestElementValue is required and is a list; Namespaces, the Comma token after it,
        /// OptionOnNull and Returning are optional, with the comma wrapped using false as an atom
        /// value.
        /// </summary>
        public virtual IMatcher PrepareXmlForestMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlForest)xP;
            return this.Factory.CreateTdXmlForestMatcher(this.PrepareOptionTypeMatcher(true, v.Namespaces.HasValue ? this.PrepareTypeMatcher(v.Namespaces.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, v.Comma.HasValue ? this.PrepareAtomValueMatcher(v.Comma.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(v.ForestElementValue, ctxt), this.PrepareOptionTypeMatcher(true, v.OptionOnNull.HasValue ? this.PrepareTypeMatcher(v.OptionOnNull.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.Returning.HasValue ? this.PrepareTypeMatcher(v.Returning.Value, ctxt) : null));
        }

        /// <summary>
        /// All three parts are required here, so no option wrapping is used; DocumentContent is a
        /// token while Expr and PreserveOrStrip are compound children.
        /// </summary>
        public virtual IMatcher PrepareXmlParseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlParse)xP;
            return this.Factory.CreateTdXmlParseMatcher(this.PrepareAtomValueMatcher(v.DocumentContent, ctxt), this.PrepareTypeMatcher(v.Expr, ctxt), this.PrepareTypeMatcher(v.PreserveOrStrip, ctxt));
        }

        /// <summary>
        /// XQueryExpression is required; PassingClause, Returning and OnEmpty are each optional and
        /// prepared only when HasValue is true.
        /// </summary>
        public virtual IMatcher PrepareXmlQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlQuery)xP;
            return this.Factory.CreateTdXmlQueryMatcher(this.PrepareTypeMatcher(v.XQueryExpression, ctxt), this.PrepareOptionTypeMatcher(true, v.PassingClause.HasValue ? this.PrepareTypeMatcher(v.PassingClause.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.Returning.HasValue ? this.PrepareTypeMatcher(v.Returning.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.OnEmpty.HasValue ? this.PrepareTypeMatcher(v.OnEmpty.Value, ctxt) : null));
        }

        /// <summary>
        /// DocumentContent token and Expr are required; the six trailing clauses from AsDataType
        /// through Indent are independent options, so any subset may be present and each missing
        /// one is passed as an option of null in its own slot.
        /// </summary>
        public virtual IMatcher PrepareXmlSerializeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlSerialize)xP;
            return this.Factory.CreateTdXmlSerializeMatcher(this.PrepareAtomValueMatcher(v.DocumentContent, ctxt), this.PrepareTypeMatcher(v.Expr, ctxt), this.PrepareOptionTypeMatcher(true, v.AsDataType.HasValue ? this.PrepareTypeMatcher(v.AsDataType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.EncodingXml.HasValue ? this.PrepareTypeMatcher(v.EncodingXml.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.WithNoBom.HasValue ? this.PrepareTypeMatcher(v.WithNoBom.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.VersionChar.HasValue ? this.PrepareTypeMatcher(v.VersionChar.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.XmlDeclaration.HasValue ? this.PrepareTypeMatcher(v.XmlDeclaration.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.Indent.HasValue ? this.PrepareTypeMatcher(v.Indent.Value, ctxt) : null));
        }

        /// <summary>
        /// Keyword is a two-way choice: its Kind is passed as an int along with the matcher for
        /// only the branch that is set. Any Kind other than ChoiceKind.Value1 takes the Value2
        /// branch, so a node whose Kind is Value2 sends (int)Value2 with the Value2 atom matcher.
        /// Both XmlValueExpr children are required; NamespaceValue and XmlValidName are optional
        /// compound types, and Element is an optional token wrapped with false.
        /// </summary>
        public virtual IMatcher PrepareXmlValidateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdXmlValidate)xP;
            return this.Factory.CreateTdXmlValidateMatcher(this.PrepareChoiceTypeMatcher((int)v.Keyword.Kind, v.Keyword.Kind == ChoiceKind.Value1 ? this.PrepareAtomValueMatcher(v.Keyword.Value1, ctxt) : this.PrepareAtomValueMatcher(v.Keyword.Value2, ctxt)), this.PrepareTypeMatcher(v.XmlValueExpr, ctxt), this.PrepareTypeMatcher(v.XmlValueExpr2, ctxt), this.PrepareOptionTypeMatcher(true, v.NamespaceValue.HasValue ? this.PrepareTypeMatcher(v.NamespaceValue.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, v.Element.HasValue ? this.PrepareAtomValueMatcher(v.Element.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, v.XmlValidName.HasValue ? this.PrepareTypeMatcher(v.XmlValidName.Value, ctxt) : null));
        }

        /// <summary>
        /// From here on the grant and session nodes mostly call their factory method with no
        /// arguments; only the two Glop grants and UdtGrant below prepare a child, and each cast
        /// still rejects a node of the wrong type before the factory call.
        /// </summary>
        public virtual IMatcher PrepareAbortSessionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdAbortSession)xP;
            return this.Factory.CreateTdAbortSessionMatcher();
        }

        public virtual IMatcher PrepareCheckpointGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCheckpointGrant)xP;
            return this.Factory.CreateTdCheckpointGrantMatcher();
        }

        public virtual IMatcher PrepareConnectThroughMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdConnectThrough)xP;
            return this.Factory.CreateTdConnectThroughMatcher();
        }

        public virtual IMatcher PrepareConstraintAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdConstraintAssignment)xP;
            return this.Factory.CreateTdConstraintAssignmentMatcher();
        }

        public virtual IMatcher PrepareConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdConstraintDefinition)xP;
            return this.Factory.CreateTdConstraintDefinitionMatcher();
        }

        public virtual IMatcher PrepareCreateDatabaseGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateDatabaseGrant)xP;
            return this.Factory.CreateTdCreateDatabaseGrantMatcher();
        }

        public virtual IMatcher PrepareCreateDatasetSchemaGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateDatasetSchemaGrant)xP;
            return this.Factory.CreateTdCreateDatasetSchemaGrantMatcher();
        }

        /// <summary>
        /// The optional Set token is the only child; when it is absent the factory still gets an
        /// option matcher, built from null.
        /// </summary>
        public virtual IMatcher PrepareCreateGlopGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateGlopGrant)xP;
            return this.Factory.CreateTdCreateGlopGrantMatcher(this.PrepareOptionTypeMatcher(false, v.Set.HasValue ? this.PrepareAtomValueMatcher(v.Set.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareCreateMacroGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateMacroGrant)xP;
            return this.Factory.CreateTdCreateMacroGrantMatcher();
        }

        public virtual IMatcher PrepareCreateMapGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateMapGrant)xP;
            return this.Factory.CreateTdCreateMapGrantMatcher();
        }

        public virtual IMatcher PrepareCreateOwnerProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateOwnerProcedureGrant)xP;
            return this.Factory.CreateTdCreateOwnerProcedureGrantMatcher();
        }

        public virtual IMatcher PrepareCreateServerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateServerGrant)xP;
            return this.Factory.CreateTdCreateServerGrantMatcher();
        }

        public virtual IMatcher PrepareCreateZoneGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdCreateZoneGrant)xP;
            return this.Factory.CreateTdCreateZoneGrantMatcher();
        }

        public virtual IMatcher PrepareDatabaseGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDatabaseGrant)xP;
            return this.Factory.CreateTdDatabaseGrantMatcher();
        }

        public virtual IMatcher PrepareDropDatabaseGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDropDatabaseGrant)xP;
            return this.Factory.CreateTdDropDatabaseGrantMatcher();
        }

        public virtual IMatcher PrepareDropDatasetSchemaGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDropDatasetSchemaGrant)xP;
            return this.Factory.CreateTdDropDatasetSchemaGrantMatcher();
        }

        /// <summary>
        /// Same shape as the create Glop grant: an optional Set token wrapped with false, or null
        /// when the node has none.
        /// </summary>
        public virtual IMatcher PrepareDropGlopGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDropGlopGrant)xP;
            return this.Factory.CreateTdDropGlopGrantMatcher(this.PrepareOptionTypeMatcher(false, v.Set.HasValue ? this.PrepareAtomValueMatcher(v.Set.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareDropMacroGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDropMacroGrant)xP;
            return this.Factory.CreateTdDropMacroGrantMatcher();
        }

        public virtual IMatcher PrepareDropMapGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDropMapGrant)xP;
            return this.Factory.CreateTdDropMapGrantMatcher();
        }

        public virtual IMatcher PrepareDropServerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDropServerGrant)xP;
            return this.Factory.CreateTdDropServerGrantMatcher();
        }

        public virtual IMatcher PrepareDropZoneGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDropZoneGrant)xP;
            return this.Factory.CreateTdDropZoneGrantMatcher();
        }

        public virtual IMatcher PrepareDumpGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdDumpGrant)xP;
            return this.Factory.CreateTdDumpGrantMatcher();
        }

        public virtual IMatcher PrepareGlopMemberGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdGlopMemberGrant)xP;
            return this.Factory.CreateTdGlopMemberGrantMatcher();
        }

        public virtual IMatcher PrepareMacroGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdMacroGrant)xP;
            return this.Factory.CreateTdMacroGrantMatcher();
        }

        public virtual IMatcher PrepareMonitorResourceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdMonitorResourceGrant)xP;
            return this.Factory.CreateTdMonitorResourceGrantMatcher();
        }

        public virtual IMatcher PrepareMonitorSessionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdMonitorSessionGrant)xP;
            return this.Factory.CreateTdMonitorSessionGrantMatcher();
        }

        public virtual IMatcher PrepareOverrideDeleteGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdOverrideDeleteGrant)xP;
            return this.Factory.CreateTdOverrideDeleteGrantMatcher();
        }

        public virtual IMatcher PrepareOverrideDumpGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdOverrideDumpGrant)xP;
            return this.Factory.CreateTdOverrideDumpGrantMatcher();
        }

        public virtual IMatcher PrepareOverrideInsertGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdOverrideInsertGrant)xP;
            return this.Factory.CreateTdOverrideInsertGrantMatcher();
        }

        public virtual IMatcher PrepareOverrideRestoreGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdOverrideRestoreGrant)xP;
            return this.Factory.CreateTdOverrideRestoreGrantMatcher();
        }

        public virtual IMatcher PrepareOverrideSelectGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdOverrideSelectGrant)xP;
            return this.Factory.CreateTdOverrideSelectGrantMatcher();
        }

        public virtual IMatcher PrepareOverrideUpdateGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdOverrideUpdateGrant)xP;
            return this.Factory.CreateTdOverrideUpdateGrantMatcher();
        }

        public virtual IMatcher PrepareRestoreGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdRestoreGrant)xP;
            return this.Factory.CreateTdRestoreGrantMatcher();
        }

        public virtual IMatcher PrepareRollbackDatabaseGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdRollbackDatabaseGrant)xP;
            return this.Factory.CreateTdRollbackDatabaseGrantMatcher();
        }

        public virtual IMatcher PrepareRollforwardDatabaseGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdRollforwardDatabaseGrant)xP;
            return this.Factory.CreateTdRollforwardDatabaseGrantMatcher();
        }

        public virtual IMatcher PrepareSetResourceRateGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdSetResourceRateGrant)xP;
            return this.Factory.CreateTdSetResourceRateGrantMatcher();
        }

        public virtual IMatcher PrepareSetSessionRateGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdSetSessionRateGrant)xP;
            return this.Factory.CreateTdSetSessionRateGrantMatcher();
        }

        /// <summary>
        /// Grant is a required token, so it is prepared directly with PrepareAtomValueMatcher and
        /// never wrapped in an option.
        /// </summary>
        public virtual IMatcher PrepareUdtGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdUdtGrant)xP;
            return this.Factory.CreateTdUdtGrantMatcher(this.PrepareAtomValueMatcher(v.Grant, ctxt));
        }

        /// <summary>
        /// Unlike UdtGrant above, the method, type and usage grant nodes pass no child matchers to
        /// their factory methods.
        /// </summary>
        public virtual IMatcher PrepareUdtmethodGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdUdtmethodGrant)xP;
            return this.Factory.CreateTdUdtmethodGrantMatcher();
        }

        public virtual IMatcher PrepareUdttypeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdUdttypeGrant)xP;
            return this.Factory.CreateTdUdttypeGrantMatcher();
        }

        public virtual IMatcher PrepareUdtusageGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdUdtusageGrant)xP;
            return this.Factory.CreateTdUdtusageGrantMatcher();
        }

        public virtual IMatcher PrepareWithDatasetSchemaGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdWithDatasetSchemaGrant)xP;
            return this.Factory.CreateTdWithDatasetSchemaGrantMatcher();
        }

        /// <summary>
        /// Like the other grant handlers, this returns a factory-built matcher with no child
        /// arguments once the cast to TdZoneOverrideGrant succeeds.
        /// </summary>
        public virtual IMatcher PrepareZoneOverrideGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var v = (TdZoneOverrideGrant)xP;
            return this.Factory.CreateTdZoneOverrideGrantMatcher();
        }

        #endregion
    }
}
#pragma warning restore
