// Added: the factory of the Redshift matchers, which the first commit uses (MatcherProcessor's Factory field
// and every Prepare method call Factory.Create<X>Matcher) but does not hold. Written from its callers, in the
// form of the other AST parts' ASTMatcherFactory: one Create method a matcher class, taking the parameters of
// the matcher's constructor and returning the new matcher.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using static Miberia.RS.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.RS.Sql.Ast.AMG
{
    [ExcludeFromCodeCoverage]
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Each Create method here hands its arguments, in the order given, to one matcher
        /// constructor and returns the new object typed as IMatcher. Here the To and
        /// ViaCatalogOption slots require OptionMatcher while the middle Expr slot takes any
        /// IMatcher. The arguments are positional, so this parameter order has to stay in step with
        /// the constructor's order.
        /// </summary>
        public virtual IMatcher CreateRSAccountPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ViaCatalogOptionPropMatcher)
        {
            // The matcher type is named without qualification. It resolves in this namespace or
            // among the nested types that the using static directive on MatcherProcessor brings
            // into scope.
            return new RSAccountPrivilegeMatcher(ToPropMatcher, ExprPropMatcher, ViaCatalogOptionPropMatcher);
        }

        /// <summary>
        /// Every Create method is virtual, so a subclass can override one of them to return a
        /// different IMatcher for that node kind. All the other methods keep their behavior.
        /// </summary>
        public virtual IMatcher CreateRSActionKeywordValueMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NameListPropMatcher)
        {
            // No argument is checked here: a null matcher reaches the constructor unchanged, and
            // whatever happens to it is decided there.
            return new RSActionKeywordValueMatcher(KeywordPropMatcher, NameListPropMatcher);
        }

        /// <summary>
        /// Even with no inputs, each call allocates a new matcher, because nothing is cached. Two
        /// calls therefore give two distinct objects.
        /// </summary>
        public virtual IMatcher CreateRSAllKeywordExprMatcher()
        {
            return new RSAllKeywordExprMatcher();
        }

        /// <summary>
        /// One matcher in, one out: the AllOrDefault matcher is the only input for this node kind.
        /// </summary>
        public virtual IMatcher CreateRSAllOrDefaultPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AllOrDefaultPropMatcher)
        {
            return new RSAllOrDefaultPrivilegeMatcher(AllOrDefaultPropMatcher);
        }

        /// <summary>
        /// The partition list slot is typed ISeqMatcher&lt;RSPartitionLocation&gt;, so only a
        /// sequence matcher over that element type compiles there. The IfNotExists option matcher
        /// comes first, as the constructor expects.
        /// </summary>
        public virtual IMatcher CreateRSAlterAddPartitionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.RSPartitionLocation> PartitionLocationListPropMatcher)
        {
            return new RSAlterAddPartitionMatcher(IfNotExistsPropMatcher, PartitionLocationListPropMatcher);
        }

        /// <summary>
        /// Single-input factory; the encode value matcher is forwarded as is.
        /// </summary>
        public virtual IMatcher CreateRSAlterColumnEncodeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EncodeValuePropMatcher)
        {
            return new RSAlterColumnEncodeMatcher(EncodeValuePropMatcher);
        }

        /// <summary>
        /// Five inputs. In and Schema sit next to each other and are both OptionMatcher, so
        /// swapping them would still compile and would only show up as wrong matching. Keep the
        /// order All, FunctionOrFunctions, In, Schema, NameAndParameters.
        /// </summary>
        public virtual IMatcher CreateRSAlterDataShareFunctionClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FunctionOrFunctionsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SchemaPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.RSNameAndParameters> NameAndParametersPropMatcher)
        {
            // The last argument is a sequence matcher over RSNameAndParameters, the node kind
            // built by CreateRSNameAndParametersMatcher further down.
            return new RSAlterDataShareFunctionClauseMatcher(AllPropMatcher, FunctionOrFunctionsPropMatcher, InPropMatcher, SchemaPropMatcher, NameAndParametersPropMatcher);
        }

        /// <summary>
        /// The clauses slot takes ISeqMatcher&lt;IRSDataShareClause&gt;, an interface element type,
        /// so the sequence matcher is typed over the interface rather than one clause class.
        /// </summary>
        public virtual IMatcher CreateRSAlterDataShareMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AddOrRemovePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.IRSDataShareClause> ClausesPropMatcher)
        {
            return new RSAlterDataShareMatcher(NamePropMatcher, AddOrRemovePropMatcher, ClausesPropMatcher);
        }

        /// <summary>
        /// Parameterless, so every instance of this matcher is built the same way from this
        /// factory.
        /// </summary>
        public virtual IMatcher CreateRSAlterDataSharePrivilegeMatcher()
        {
            return new RSAlterDataSharePrivilegeMatcher();
        }

        /// <summary>
        /// The only input is typed OptionMatcher, so a plain IMatcher cannot be passed for Names.
        /// </summary>
        public virtual IMatcher CreateRSAlterDataShareSchemaClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NamesPropMatcher)
        {
            return new RSAlterDataShareSchemaClauseMatcher(NamesPropMatcher);
        }

        /// <summary>
        /// Of the five inputs, four are OptionMatcher (All, In, Schema, Names) and only Table is a
        /// plain IMatcher. Swapping any two of the four option slots compiles silently.
        /// </summary>
        public virtual IMatcher CreateRSAlterDataShareTableClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TablePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SchemaPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NamesPropMatcher)
        {
            return new RSAlterDataShareTableClauseMatcher(AllPropMatcher, TablePropMatcher, InPropMatcher, SchemaPropMatcher, NamesPropMatcher);
        }

        /// <summary>
        /// Takes no inputs and creates a new matcher on each call.
        /// </summary>
        public virtual IMatcher CreateRSAlterDefaultPrivilegeMatcher()
        {
            return new RSAlterDefaultPrivilegeMatcher();
        }

        /// <summary>
        /// The column name matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSAlterDistKeyMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher)
        {
            return new RSAlterDistKeyMatcher(ColumnNamePropMatcher);
        }

        /// <summary>
        /// The value slot takes IMatcher while Distkey and ColumnName are both OptionMatcher. Those
        /// last two can be swapped without a compile error, so their order must follow the
        /// constructor.
        /// </summary>
        public virtual IMatcher CreateRSAlterDiststyleMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DistStyleValuePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DistkeyPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNamePropMatcher)
        {
            return new RSAlterDiststyleMatcher(DistStyleValuePropMatcher, DistkeyPropMatcher, ColumnNamePropMatcher);
        }

        /// <summary>
        /// Single input: the partition value matcher.
        /// </summary>
        public virtual IMatcher CreateRSAlterDropPartitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PartitionValuePropMatcher)
        {
            return new RSAlterDropPartitionMatcher(PartitionValuePropMatcher);
        }

        /// <summary>
        /// No inputs; returns a new instance each time.
        /// </summary>
        public virtual IMatcher CreateRSAlterEncodeAutoMatcher()
        {
            return new RSAlterEncodeAutoMatcher();
        }

        /// <summary>
        /// Both inputs are plain IMatcher, so OnOffKeyword and ForDataShares can be swapped
        /// unnoticed; the constructor reads them in this order.
        /// </summary>
        public virtual IMatcher CreateRSAlterMaskingForDatasharesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OnOffKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ForDataSharesPropMatcher)
        {
            return new RSAlterMaskingForDatasharesMatcher(OnOffKeywordPropMatcher, ForDataSharesPropMatcher);
        }

        /// <summary>
        /// ExprPropMatcher and SetLocationPropMatcher share the IMatcher type. For example, calling
        /// with (setLocation, expr) compiles but hands the location matcher to the expression slot.
        /// </summary>
        public virtual IMatcher CreateRSAlterPartitionSetLocationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SetLocationPropMatcher)
        {
            return new RSAlterPartitionSetLocationMatcher(ExprPropMatcher, SetLocationPropMatcher);
        }

        /// <summary>
        /// Four inputs: RowLevelSecurity and OnOff are IMatcher, ConjunctionType and ForDataShares
        /// are OptionMatcher. Each pair can be swapped within itself without a compiler error.
        /// </summary>
        public virtual IMatcher CreateRSAlterRowLevelSecurityMatcher(global::Zenletia.Common.Tools.Matching.IMatcher RowLevelSecurityPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ConjunctionTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ForDataSharesPropMatcher)
        {
            return new RSAlterRowLevelSecurityMatcher(RowLevelSecurityPropMatcher, OnOffPropMatcher, ConjunctionTypePropMatcher, ForDataSharesPropMatcher);
        }

        /// <summary>
        /// The file format name matcher is forwarded alone.
        /// </summary>
        public virtual IMatcher CreateRSAlterSetFileFormatMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FormatNamePropMatcher)
        {
            return new RSAlterSetFileFormatMatcher(FormatNamePropMatcher);
        }

        /// <summary>
        /// Single literal value matcher in, new matcher out.
        /// </summary>
        public virtual IMatcher CreateRSAlterSetLocationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher)
        {
            return new RSAlterSetLocationMatcher(LiteralValuePropMatcher);
        }

        /// <summary>
        /// The expression matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSAlterSetTablePropertiesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
        {
            return new RSAlterSetTablePropertiesMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// The first slot requires an OptionMatcher and the second a ChoiceMatcher. Because the two
        /// types differ, a swapped call here would be caught at compile time as long as neither
        /// type converts to the other.
        /// </summary>
        public virtual IMatcher CreateRSAlterSortkeyMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher Compound_PropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher)
        {
            return new RSAlterSortkeyMatcher(Compound_PropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Parameterless; returns a fresh matcher per call.
        /// </summary>
        public virtual IMatcher CreateRSAlterTablePrivilegeMatcher()
        {
            return new RSAlterTablePrivilegeMatcher();
        }

        /// <summary>
        /// No inputs, new instance each call.
        /// </summary>
        public virtual IMatcher CreateRSAlterUserPrivilegeMatcher()
        {
            return new RSAlterUserPrivilegeMatcher();
        }

        /// <summary>
        /// No inputs; nothing is shared between the matchers it returns.
        /// </summary>
        public virtual IMatcher CreateRSAnalyzePrivilegeMatcher()
        {
            return new RSAnalyzePrivilegeMatcher();
        }

        /// <summary>
        /// Two of the four slots are sequence matchers over types from the Pg namespace
        /// (IPgAnalyzeOption and IPgAnalyzeTableColumn), so the element types have to come from
        /// there. The Analyze and AllOrPredicate slots are plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateRSAnalyzeStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AnalyzePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.Pg.Sql.Ast.IPgAnalyzeOption> AnalyzeOptionsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.Pg.Sql.Ast.IPgAnalyzeTableColumn> TableColumnPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher AllOrPredicatePropMatcher)
        {
            return new RSAnalyzeStatementMatcher(AnalyzePropMatcher, AnalyzeOptionsPropMatcher, TableColumnPropMatcher, AllOrPredicatePropMatcher);
        }

        /// <summary>
        /// Single input: the argument list matcher.
        /// </summary>
        public virtual IMatcher CreateRSApproximateCountFunctionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ArgumentListPropMatcher)
        {
            return new RSApproximateCountFunctionMatcher(ArgumentListPropMatcher);
        }

        /// <summary>
        /// Single input, forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreateRSApproximatePercentileDiscFunctionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PercentileDiscPropMatcher)
        {
            return new RSApproximatePercentileDiscFunctionMatcher(PercentileDiscPropMatcher);
        }

        /// <summary>
        /// Five inputs. TableOptions is a sequence matcher over the AnsiSql ISqlCreateTableOption
        /// interface and TableSubquery is a plain IMatcher. The other three (ColumnNameList, Aas,
        /// WithOrWithoutData) are OptionMatcher and can be swapped among themselves without a
        /// compile error.
        /// </summary>
        public virtual IMatcher CreateRSAsSelectTableContentMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> TableOptionsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableSubqueryPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrWithoutDataPropMatcher)
        {
            return new RSAsSelectTableContentMatcher(ColumnNameListPropMatcher, TableOptionsPropMatcher, AasPropMatcher, TableSubqueryPropMatcher, WithOrWithoutDataPropMatcher);
        }

        /// <summary>
        /// The attribute matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSAtAttributeAliasMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AttributePropMatcher)
        {
            return new RSAtAttributeAliasMatcher(AttributePropMatcher);
        }

        /// <summary>
        /// One input, the YesOrNo matcher; CreateRSBackUpOptionMatcher below has the same shape for
        /// a different matcher class.
        /// </summary>
        public virtual IMatcher CreateRSAutoRefreshMaterializedOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher YesOrNoPropMatcher)
        {
            return new RSAutoRefreshMaterializedOptionMatcher(YesOrNoPropMatcher);
        }

        /// <summary>
        /// Same signature shape as the auto-refresh option factory above, but it builds
        /// RSBackUpOptionMatcher. Calling the wrong one of the two would compile.
        /// </summary>
        public virtual IMatcher CreateRSBackUpOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher YesOrNoPropMatcher)
        {
            return new RSBackUpOptionMatcher(YesOrNoPropMatcher);
        }

        /// <summary>
        /// The process id slot is a plain IMatcher and the message slot an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSCancelCommandMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ProcessIdPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher MessagePropMatcher)
        {
            return new RSCancelCommandMatcher(ProcessIdPropMatcher, MessagePropMatcher);
        }

        /// <summary>
        /// No inputs; new matcher per call.
        /// </summary>
        public virtual IMatcher CreateRSCancelPrivilegeMatcher()
        {
            return new RSCancelPrivilegeMatcher();
        }

        /// <summary>
        /// Both inputs are OptionMatcher, so No and SchemaName are only kept apart by position.
        /// </summary>
        public virtual IMatcher CreateRSCatalogSchemaAttributeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SchemaNamePropMatcher)
        {
            return new RSCatalogSchemaAttributeMatcher(NoPropMatcher, SchemaNamePropMatcher);
        }

        /// <summary>
        /// The single input is passed under its name as it stands.
        /// </summary>
        public virtual IMatcher CreateRSCollateAttributeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CasesensitiveOrInsensetivePropMatcher)
        {
            return new RSCollateAttributeMatcher(CasesensitiveOrInsensetivePropMatcher);
        }

        /// <summary>
        /// AllOrSelect needs a ChoiceMatcher, ColumnList any IMatcher.
        /// </summary>
        public virtual IMatcher CreateRSColumnPrivilegesMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher AllOrSelectPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ColumnListPropMatcher)
        {
            return new RSColumnPrivilegesMatcher(AllOrSelectPropMatcher, ColumnListPropMatcher);
        }

        /// <summary>
        /// The single keyword matcher is forwarded.
        /// </summary>
        public virtual IMatcher CreateRSConjunctionTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AndOrKeywordPropMatcher)
        {
            return new RSConjunctionTypeMatcher(AndOrKeywordPropMatcher);
        }

        /// <summary>
        /// One matcher in, one out.
        /// </summary>
        public virtual IMatcher CreateRSContinueOrExitHandlerMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ContinueExitHandlerPropMatcher)
        {
            return new RSContinueOrExitHandlerMatcher(ContinueExitHandlerPropMatcher);
        }

        /// <summary>
        /// Columns is a sequence matcher over the AnsiSql SqlName type.
        /// </summary>
        public virtual IMatcher CreateRSCopyColumnListMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnsPropMatcher)
        {
            return new RSCopyColumnListMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// Four inputs: Format, Aas and Argument are OptionMatcher and FormatType is a plain
        /// IMatcher. The three option slots are interchangeable at compile time but not for the
        /// constructor.
        /// </summary>
        public virtual IMatcher CreateRSCopyFormatMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher FormatPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FormatTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher)
        {
            return new RSCopyFormatMatcher(FormatPropMatcher, AasPropMatcher, FormatTypePropMatcher, ArgumentPropMatcher);
        }

        /// <summary>
        /// The slot types differ along the list (IMatcher, OptionMatcher, ChoiceMatcher, then
        /// ISeqMatcher&lt;IRSCopyOption&gt;), so a shifted argument is likely to fail to compile.
        /// Location must be the choice matcher.
        /// </summary>
        public virtual IMatcher CreateRSCopyFromLocationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TargetNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnsPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher LocationPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.IRSCopyOption> CopyOptionsPropMatcher)
        {
            return new RSCopyFromLocationMatcher(TargetNamePropMatcher, ColumnsPropMatcher, LocationPropMatcher, CopyOptionsPropMatcher);
        }

        /// <summary>
        /// The name slot is a plain IMatcher; Aas and Value are both OptionMatcher and depend on
        /// position alone.
        /// </summary>
        public virtual IMatcher CreateRSCopyOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new RSCopyOptionMatcher(NamePropMatcher, AasPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Same clause sequence type as the alter data share factory, but with no add or remove
        /// option in between.
        /// </summary>
        public virtual IMatcher CreateRSCreateDataShareMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.IRSDataShareClause> ClausesPropMatcher)
        {
            return new RSCreateDataShareMatcher(NamePropMatcher, ClausesPropMatcher);
        }

        /// <summary>
        /// Parameterless factory; nothing is cached between calls.
        /// </summary>
        public virtual IMatcher CreateRSCreateDataSharePrivilegeMatcher()
        {
            return new RSCreateDataSharePrivilegeMatcher();
        }

        /// <summary>
        /// Seven inputs, forwarded in order. FunctionStart and SchemaQualifiedRoutineName are
        /// IMatcher; ParameterList, ReturnsClause, DispathClause and Body are OptionMatcher; Specs
        /// is a sequence matcher over the AnsiSql ISqlRoutineCharacteristic. The four option slots
        /// can be mixed up without a compile error.
        /// </summary>
        public virtual IMatcher CreateRSCreateExternalFunctionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FunctionStartPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SchemaQualifiedRoutineNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ReturnsClausePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> SpecsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DispathClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher)
        {
            // The first argument is meant to be a matcher of the kind
            // CreateRSCreateExternalFunctionStartMatcher returns, though the IMatcher type accepts
            // any matcher.
            return new RSCreateExternalFunctionMatcher(FunctionStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, ReturnsClausePropMatcher, SpecsPropMatcher, DispathClausePropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// No inputs; a new matcher every call.
        /// </summary>
        public virtual IMatcher CreateRSCreateExternalFunctionPrivilegeMatcher()
        {
            return new RSCreateExternalFunctionPrivilegeMatcher();
        }

        /// <summary>
        /// Options is a sequence matcher over the AnsiSql SqlStartOption and IfNotExists is an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSCreateExternalFunctionStartMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlStartOption> OptionsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher)
        {
            return new RSCreateExternalFunctionStartMatcher(OptionsPropMatcher, IfNotExistsPropMatcher);
        }

        /// <summary>
        /// Parameterless privilege matcher factory.
        /// </summary>
        public virtual IMatcher CreateRSCreateFunctionPrivilegeMatcher()
        {
            return new RSCreateFunctionPrivilegeMatcher();
        }

        /// <summary>
        /// All four inputs are plain IMatcher, so any permutation compiles. Only the order Name,
        /// TypeName, NamespaceName, ParametersString matches the constructor.
        /// </summary>
        public virtual IMatcher CreateRSCreateIdentityProviderMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TypeNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamespaceNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ParametersStringPropMatcher)
        {
            return new RSCreateIdentityProviderMatcher(NamePropMatcher, TypeNamePropMatcher, NamespaceNamePropMatcher, ParametersStringPropMatcher);
        }

        /// <summary>
        /// Takes nothing and returns a fresh matcher.
        /// </summary>
        public virtual IMatcher CreateRSCreateLibraryPrivilegeMatcher()
        {
            return new RSCreateLibraryPrivilegeMatcher();
        }

        /// <summary>
        /// No inputs, new instance per call.
        /// </summary>
        public virtual IMatcher CreateRSCreateModelPrivilegeMatcher()
        {
            return new RSCreateModelPrivilegeMatcher();
        }

        /// <summary>
        /// No inputs, new instance per call.
        /// </summary>
        public virtual IMatcher CreateRSCreateProcedurePrivilegeMatcher()
        {
            return new RSCreateProcedurePrivilegeMatcher();
        }

        /// <summary>
        /// No inputs; nothing is shared between results.
        /// </summary>
        public virtual IMatcher CreateRSCreateSchemaPrivilegeMatcher()
        {
            return new RSCreateSchemaPrivilegeMatcher();
        }

        /// <summary>
        /// No inputs; returns a newly built matcher.
        /// </summary>
        public virtual IMatcher CreateRSCreateViewPrivilegeMatcher()
        {
            return new RSCreateViewPrivilegeMatcher();
        }

        /// <summary>
        /// Input and output class name matchers are both IMatcher and differ only by position.
        /// </summary>
        public virtual IMatcher CreateRSDataFileInputFormatMatcher(global::Zenletia.Common.Tools.Matching.IMatcher InputClassNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OutputClassNamePropMatcher)
        {
            return new RSDataFileInputFormatMatcher(InputClassNamePropMatcher, OutputClassNamePropMatcher);
        }

        /// <summary>
        /// The single file format matcher is forwarded.
        /// </summary>
        public virtual IMatcher CreateRSDataFileTypeFormatMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FileFormatPropMatcher)
        {
            return new RSDataFileTypeFormatMatcher(FileFormatPropMatcher);
        }

        /// <summary>
        /// No inputs; a fresh matcher per call.
        /// </summary>
        public virtual IMatcher CreateRSDistkeyColumnAttributeMatcher()
        {
            return new RSDistkeyColumnAttributeMatcher();
        }

        /// <summary>
        /// The column matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSDistkeyOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher)
        {
            return new RSDistkeyOptionMatcher(ColumnPropMatcher);
        }

        /// <summary>
        /// Single keyword matcher in, new matcher out.
        /// </summary>
        public virtual IMatcher CreateRSDistStyleOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DistStyleOptionKeywordPropMatcher)
        {
            return new RSDistStyleOptionMatcher(DistStyleOptionKeywordPropMatcher);
        }

        /// <summary>
        /// Parameterless privilege factory.
        /// </summary>
        public virtual IMatcher CreateRSDropDataSharePrivilegeMatcher()
        {
            return new RSDropDataSharePrivilegeMatcher();
        }

        /// <summary>
        /// Parameterless; nothing cached.
        /// </summary>
        public virtual IMatcher CreateRSDropLibraryPrivilegeMatcher()
        {
            return new RSDropLibraryPrivilegeMatcher();
        }

        /// <summary>
        /// Parameterless; nothing cached.
        /// </summary>
        public virtual IMatcher CreateRSDropModelPrivilegeMatcher()
        {
            return new RSDropModelPrivilegeMatcher();
        }

        /// <summary>
        /// IfExists and DropBehavior are both OptionMatcher, with the SqlName sequence matcher
        /// between them. A call with the two option matchers swapped still compiles.
        /// </summary>
        public virtual IMatcher CreateRSDropSchemaMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> SchemaNamesPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher)
        {
            return new RSDropSchemaMatcher(IfExistsPropMatcher, SchemaNamesPropMatcher, DropBehaviorPropMatcher);
        }

        /// <summary>
        /// No inputs; new instance per call.
        /// </summary>
        public virtual IMatcher CreateRSDropSchemaPrivilegeMatcher()
        {
            return new RSDropSchemaPrivilegeMatcher();
        }

        /// <summary>
        /// The only input must be an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSEncodeColumnAttributeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EncodingKeywordPropMatcher)
        {
            return new RSEncodeColumnAttributeMatcher(EncodingKeywordPropMatcher);
        }

        /// <summary>
        /// No inputs; a fresh matcher each call.
        /// </summary>
        public virtual IMatcher CreateRSEncodeTableOptionMatcher()
        {
            return new RSEncodeTableOptionMatcher();
        }

        /// <summary>
        /// One keyword matcher in.
        /// </summary>
        public virtual IMatcher CreateRSEncryptedOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
        {
            return new RSEncryptedOptionMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Parameterless factory.
        /// </summary>
        public virtual IMatcher CreateRSExternalFunctionForPrivilegeMatcher()
        {
            return new RSExternalFunctionForPrivilegeMatcher();
        }

        /// <summary>
        /// Single name matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateRSExternalIdRoleOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
        {
            return new RSExternalIdRoleOptionMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Single input, forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreateRSExternalObjectPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableOrSchemaPropMatcher)
        {
            return new RSExternalObjectPrivilegeMatcher(TableOrSchemaPropMatcher);
        }

        /// <summary>
        /// No inputs; new matcher each call.
        /// </summary>
        public virtual IMatcher CreateRSForDataSharesMatcher()
        {
            return new RSForDataSharesMatcher();
        }

        /// <summary>
        /// The privileges slot is a sequence matcher over IRSForPrivilege.
        /// </summary>
        public virtual IMatcher CreateRSForPrivilegeClauseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.IRSForPrivilege> PrivilegesPropMatcher)
        {
            return new RSForPrivilegeClauseMatcher(PrivilegesPropMatcher);
        }

        /// <summary>
        /// Name and CatalogSchema are both IMatcher and can be swapped unnoticed; IamRole is an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSFromARNAttributeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher CatalogSchemaPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IamRolePropMatcher)
        {
            return new RSFromARNAttributeMatcher(NamePropMatcher, CatalogSchemaPropMatcher, IamRolePropMatcher);
        }

        /// <summary>
        /// Six inputs: Name and NamespaceName are IMatcher at either end, and the four slots in
        /// between are OptionMatcher. Any reordering of With, Permissions, Account and AccountId
        /// compiles.
        /// </summary>
        public virtual IMatcher CreateRSFromDatashareAttributeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PermissionsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AccountPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AccountIdPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamespaceNamePropMatcher)
        {
            return new RSFromDatashareAttributeMatcher(NamePropMatcher, WithPropMatcher, PermissionsPropMatcher, AccountPropMatcher, AccountIdPropMatcher, NamespaceNamePropMatcher);
        }

        /// <summary>
        /// The literal slot is a sequence matcher over the AnsiSql SqlExpr.
        /// </summary>
        public virtual IMatcher CreateRSGeneratedAsIdentityBodyMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> LiteralPropMatcher)
        {
            return new RSGeneratedAsIdentityBodyMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// The expression slot needs a ChoiceMatcher, not a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateRSIamRoleClauseMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExpressionPropMatcher)
        {
            return new RSIamRoleClauseMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// Single input, passed through.
        /// </summary>
        public virtual IMatcher CreateRSIsolationLevelAttributeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SerializableOrSnapshotPropMatcher)
        {
            return new RSIsolationLevelAttributeMatcher(SerializableOrSnapshotPropMatcher);
        }

        /// <summary>
        /// One keyword matcher in, one matcher out.
        /// </summary>
        public virtual IMatcher CreateRSKeywordForPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
        {
            return new RSKeywordForPrivilegeMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Single name matcher.
        /// </summary>
        public virtual IMatcher CreateRSLambdaClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
        {
            return new RSLambdaClauseMatcher(NamePropMatcher);
        }

        /// <summary>
        /// A sequence matcher over SqlExpr, with the same element type as the generated identity
        /// body factory above.
        /// </summary>
        public virtual IMatcher CreateRSLiteralExprPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ExpressionPropMatcher)
        {
            return new RSLiteralExprPrivilegeMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// The path matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSLocationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PathPropMatcher)
        {
            return new RSLocationMatcher(PathPropMatcher);
        }

        /// <summary>
        /// Set and Equals are both OptionMatcher. CreateRSSetPublicAccessibleClauseMatcher and
        /// CreateRSSetIncludenewClauseMatcher below start with the same two slots.
        /// </summary>
        public virtual IMatcher CreateRSManagedByClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher)
        {
            return new RSManagedByClauseMatcher(SetPropMatcher, EqualsPropMatcher);
        }

        /// <summary>
        /// Single keyword matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateRSManifestOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
        {
            return new RSManifestOptionMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// The count matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSMaxBatchRowsClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CountPropMatcher)
        {
            return new RSMaxBatchRowsClauseMatcher(CountPropMatcher);
        }

        /// <summary>
        /// Size is a plain IMatcher and DataUnit an OptionMatcher; CreateRSQuotaSizeMatcher has the
        /// same shape.
        /// </summary>
        public virtual IMatcher CreateRSMaxBatchSizeClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SizePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DataUnitPropMatcher)
        {
            return new RSMaxBatchSizeClauseMatcher(SizePropMatcher, DataUnitPropMatcher);
        }

        /// <summary>
        /// No inputs; a new matcher per call.
        /// </summary>
        public virtual IMatcher CreateRSMergeRemoveDuplicatesMatcher()
        {
            return new RSMergeRemoveDuplicatesMatcher();
        }

        /// <summary>
        /// Seven inputs in constructor order. Into, AsCorrelationName and OutputClause are
        /// OptionMatcher; Target, MergeUsing and SearchCondition are IMatcher; MergeOperation is a
        /// sequence matcher over the AnsiSql ISqlMergeMatchOperation. Within each same-typed group
        /// a swap would compile.
        /// </summary>
        public virtual IMatcher CreateRSMergeStatementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TargetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher MergeUsingPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SearchConditionPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlMergeMatchOperation> MergeOperationPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OutputClausePropMatcher)
        {
            return new RSMergeStatementMatcher(IntoPropMatcher, TargetPropMatcher, AsCorrelationNamePropMatcher, MergeUsingPropMatcher, SearchConditionPropMatcher, MergeOperationPropMatcher, OutputClausePropMatcher);
        }

        /// <summary>
        /// Parameterless factory.
        /// </summary>
        public virtual IMatcher CreateRSMlFuncLanguageNameMatcher()
        {
            return new RSMlFuncLanguageNameMatcher();
        }

        /// <summary>
        /// Name and Value are both IMatcher and are only told apart by position.
        /// </summary>
        public virtual IMatcher CreateRSModelBindingPropertyMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new RSModelBindingPropertyMatcher(NamePropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// The properties slot is a sequence matcher over RSModelBindingProperty, the node kind
        /// built by CreateRSModelBindingPropertyMatcher above.
        /// </summary>
        public virtual IMatcher CreateRSModelBindingRoutineBodyMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.RSModelBindingProperty> PropertiesPropMatcher)
        {
            return new RSModelBindingRoutineBodyMatcher(PropertiesPropMatcher);
        }

        /// <summary>
        /// Name is required as a plain IMatcher; ParameterList is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSNameAndParametersMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher)
        {
            return new RSNameAndParametersMatcher(NamePropMatcher, ParameterListPropMatcher);
        }

        /// <summary>
        /// Same first two slot types as the account privilege factory at the top, without its third
        /// option.
        /// </summary>
        public virtual IMatcher CreateRSNamespacePrivilegeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
        {
            return new RSNamespacePrivilegeMatcher(ToPropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// No inputs; fresh matcher per call.
        /// </summary>
        public virtual IMatcher CreateRSNonAtomicMatcher()
        {
            return new RSNonAtomicMatcher();
        }

        /// <summary>
        /// The keyword slot is IMatcher and the value slot a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateRSObjectPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher)
        {
            return new RSObjectPrivilegeMatcher(KeywordPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Five inputs that alternate in type: Input is IMatcher, Keep and Set are OptionMatcher,
        /// and KeepValues and SetValues are both sequence matchers over SqlExpr. Swapping the two
        /// sequence matchers would compile.
        /// </summary>
        public virtual IMatcher CreateRSObjectTransformFunctionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher InputPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher KeepPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> KeepValuesPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> SetValuesPropMatcher)
        {
            return new RSObjectTransformFunctionMatcher(InputPropMatcher, KeepPropMatcher, KeepValuesPropMatcher, SetPropMatcher, SetValuesPropMatcher);
        }

        /// <summary>
        /// Both inputs are plain IMatcher; their order is the only thing that tells them apart.
        /// </summary>
        public virtual IMatcher CreateRSParallelOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OnOffOrTrueFalseKeywordPropMatcher)
        {
            return new RSParallelOptionMatcher(KeywordPropMatcher, OnOffOrTrueFalseKeywordPropMatcher);
        }

        /// <summary>
        /// Elements is a sequence matcher over the AnsiSql ISqlPartitionByElement and Include an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSPartitionByMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlPartitionByElement> ElementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IncludePropMatcher)
        {
            return new RSPartitionByMatcher(ElementsPropMatcher, IncludePropMatcher);
        }

        /// <summary>
        /// The columns matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSPartitionedByMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnsPropMatcher)
        {
            return new RSPartitionedByMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// The partition and location expression matchers share the IMatcher type and are kept
        /// apart only by order.
        /// </summary>
        public virtual IMatcher CreateRSPartitionLocationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PartitionExprPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LocationExprPropMatcher)
        {
            return new RSPartitionLocationMatcher(PartitionExprPropMatcher, LocationExprPropMatcher);
        }

        /// <summary>
        /// Single column matcher.
        /// </summary>
        public virtual IMatcher CreateRSPivotingForClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher)
        {
            return new RSPivotingForClauseMatcher(ColumnPropMatcher);
        }

        /// <summary>
        /// The pivot body slot is a sequence matcher over SqlExpr.
        /// </summary>
        public virtual IMatcher CreateRSPivotingInClauseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> PivotBodyPropMatcher)
        {
            return new RSPivotingInClauseMatcher(PivotBodyPropMatcher);
        }

        /// <summary>
        /// All three inputs are IMatcher, so ExpressionAlias, ForClause and InClause must stay in
        /// this order. The last two are meant to be the outputs of the for and in clause factories
        /// above, though the compiler does not enforce this.
        /// </summary>
        public virtual IMatcher CreateRSPivotUnpivotBodyMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExpressionAliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ForClausePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher InClausePropMatcher)
        {
            return new RSPivotUnpivotBodyMatcher(ExpressionAliasPropMatcher, ForClausePropMatcher, InClausePropMatcher);
        }

        /// <summary>
        /// Four inputs: TableOrQuery and PivotUnpivotkeyword are IMatcher, NullInclusion is an
        /// OptionMatcher, and Options is a sequence matcher over the AnsiSql ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateRSPivotUnPivotQueryMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableOrQueryPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher PivotUnpivotkeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NullInclusionPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new RSPivotUnPivotQueryMatcher(TableOrQueryPropMatcher, PivotUnpivotkeywordPropMatcher, NullInclusionPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Single name matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateRSPriorColumnExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
        {
            return new RSPriorColumnExprMatcher(NamePropMatcher);
        }

        /// <summary>
        /// A sequence matcher over the AnsiSql ISqlObjectPrivileges is the only input.
        /// </summary>
        public virtual IMatcher CreateRSPrivilegesMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlObjectPrivileges> PrivilegesNodePropMatcher)
        {
            return new RSPrivilegesMatcher(PrivilegesNodePropMatcher);
        }

        /// <summary>
        /// One quota option matcher in.
        /// </summary>
        public virtual IMatcher CreateRSQuotaClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher QuotaOptionPropMatcher)
        {
            return new RSQuotaClauseMatcher(QuotaOptionPropMatcher);
        }

        /// <summary>
        /// Value is IMatcher and DataUnit is OptionMatcher, the same order as in the max batch size
        /// factory.
        /// </summary>
        public virtual IMatcher CreateRSQuotaSizeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DataUnitPropMatcher)
        {
            return new RSQuotaSizeMatcher(ValuePropMatcher, DataUnitPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreateRSQuotaUnlimitedMatcher()
        {
            return new RSQuotaUnlimitedMatcher();
        }

        /// <summary>
        /// The milliseconds matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSRetryTimeoutClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MillisecondsPropMatcher)
        {
            return new RSRetryTimeoutClauseMatcher(MillisecondsPropMatcher);
        }

        /// <summary>
        /// Single name list matcher.
        /// </summary>
        public virtual IMatcher CreateRSRLSPolicyClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher)
        {
            return new RSRLSPolicyClauseMatcher(NameListPropMatcher);
        }

        /// <summary>
        /// Single input, forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreateRSRLSPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExplainOrIgnorePropMatcher)
        {
            return new RSRLSPrivilegeMatcher(ExplainOrIgnorePropMatcher);
        }

        /// <summary>
        /// The roles slot is a sequence matcher over RSObjectPrivilege, the node kind built by
        /// CreateRSObjectPrivilegeMatcher above.
        /// </summary>
        public virtual IMatcher CreateRSRoleListPrivilegeMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.RSObjectPrivilege> RolesPropMatcher)
        {
            return new RSRoleListPrivilegeMatcher(RolesPropMatcher);
        }

        /// <summary>
        /// Both inputs are IMatcher; LinesOrFields comes before Delimiter.
        /// </summary>
        public virtual IMatcher CreateRSRowFormatDelimitedMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LinesOrFieldsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DelimiterPropMatcher)
        {
            return new RSRowFormatDelimitedMatcher(LinesOrFieldsPropMatcher, DelimiterPropMatcher);
        }

        /// <summary>
        /// Single row format option matcher.
        /// </summary>
        public virtual IMatcher CreateRSRowFormatMatcher(global::Zenletia.Common.Tools.Matching.IMatcher RowFormatOptionPropMatcher)
        {
            return new RSRowFormatMatcher(RowFormatOptionPropMatcher);
        }

        /// <summary>
        /// SerdeName is required as an IMatcher; WithSerdeProperties is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSRowFormatSerdeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SerdeNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithSerdePropertiesPropMatcher)
        {
            return new RSRowFormatSerdeMatcher(SerdeNamePropMatcher, WithSerdePropertiesPropMatcher);
        }

        /// <summary>
        /// Single endpoint matcher.
        /// </summary>
        public virtual IMatcher CreateRSSageMakerClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EndpointPropMatcher)
        {
            return new RSSageMakerClauseMatcher(EndpointPropMatcher);
        }

        /// <summary>
        /// TopClause is an OptionMatcher, followed by three sequence matchers with different
        /// AnsiSql element types (ISqlSelectBodyStartOption, SqlExpr and SqlSelectBodyClause). A
        /// shifted argument among these would fail to compile.
        /// </summary>
        public virtual IMatcher CreateRSSelectBodyMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher TopClausePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> StartOptionsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlSelectBodyClause> SelectBodyClausesPropMatcher)
        {
            return new RSSelectBodyMatcher(TopClausePropMatcher, StartOptionsPropMatcher, ColumnsPropMatcher, SelectBodyClausesPropMatcher);
        }

        /// <summary>
        /// Single name matcher in.
        /// </summary>
        public virtual IMatcher CreateRSSessionTimeoutRoleOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
        {
            return new RSSessionTimeoutRoleOptionMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Same leading Set and Equals option slots as the public accessible factory, plus
        /// IsAccesible and SchemaName, which are both IMatcher and can be swapped unnoticed.
        /// </summary>
        public virtual IMatcher CreateRSSetIncludenewClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher IsAccesiblePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SchemaNamePropMatcher)
        {
            return new RSSetIncludenewClauseMatcher(SetPropMatcher, EqualsPropMatcher, IsAccesiblePropMatcher, SchemaNamePropMatcher);
        }

        /// <summary>
        /// Set and Equals are OptionMatcher; IsAccesible is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateRSSetPublicAccessibleClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher IsAccesiblePropMatcher)
        {
            return new RSSetPublicAccessibleClauseMatcher(SetPropMatcher, EqualsPropMatcher, IsAccesiblePropMatcher);
        }

        /// <summary>
        /// Name and Arguments are both IMatcher; only their position keeps them apart.
        /// </summary>
        public virtual IMatcher CreateRSShowProcedureMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher)
        {
            return new RSShowProcedureMatcher(NamePropMatcher, ArgumentsPropMatcher);
        }

        /// <summary>
        /// No inputs; returns a fresh matcher.
        /// </summary>
        public virtual IMatcher CreateRSSortkeyAutoMatcher()
        {
            return new RSSortkeyAutoMatcher();
        }

        /// <summary>
        /// Parameterless; nothing cached.
        /// </summary>
        public virtual IMatcher CreateRSSortkeyColumnAttributeMatcher()
        {
            return new RSSortkeyColumnAttributeMatcher();
        }

        /// <summary>
        /// CompoundOrInterleaved is an OptionMatcher and ColumnList a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateRSSortkeyColumnsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher CompoundOrInterleavedPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ColumnListPropMatcher)
        {
            return new RSSortkeyColumnsMatcher(CompoundOrInterleavedPropMatcher, ColumnListPropMatcher);
        }

        /// <summary>
        /// The statement slot is required as IMatcher, while the semicolon slot is an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSStatMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SemicolonPropMatcher)
        {
            return new RSStatMatcher(StatPropMatcher, SemicolonPropMatcher);
        }

        /// <summary>
        /// Single file format matcher; CreateRSDataFileTypeFormatMatcher has the same shape but
        /// builds a different class.
        /// </summary>
        public virtual IMatcher CreateRSStoredAsMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FileFormatPropMatcher)
        {
            return new RSStoredAsMatcher(FileFormatPropMatcher);
        }

        /// <summary>
        /// No inputs; new matcher per call.
        /// </summary>
        public virtual IMatcher CreateRSSysdateFunctionMatcher()
        {
            return new RSSysdateFunctionMatcher();
        }

        /// <summary>
        /// Single input, forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreateRSSyslogRoleOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher RestrictedOrUnrestrictedPropMatcher)
        {
            return new RSSyslogRoleOptionMatcher(RestrictedOrUnrestrictedPropMatcher);
        }

        /// <summary>
        /// Both inputs are sequence matchers with different element types (the AnsiSql
        /// ISqlTableElement and RSTrailingTableConstraint), so swapping them would not compile.
        /// </summary>
        public virtual IMatcher CreateRSTableElementListWithTrailingConstraintsMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableElement> TableElementsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.RSTrailingTableConstraint> TrailingConstraintsPropMatcher)
        {
            return new RSTableElementListWithTrailingConstraintsMatcher(TableElementsPropMatcher, TrailingConstraintsPropMatcher);
        }

        /// <summary>
        /// Single parameters matcher.
        /// </summary>
        public virtual IMatcher CreateRSTablePropertiesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ParametersPropMatcher)
        {
            return new RSTablePropertiesMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// The number matcher is the only input.
        /// </summary>
        public virtual IMatcher CreateRSTopClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NumberPropMatcher)
        {
            return new RSTopClauseMatcher(NumberPropMatcher);
        }

        /// <summary>
        /// Single constraint matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateRSTrailingTableConstraintMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConstraintPropMatcher)
        {
            return new RSTrailingTableConstraintMatcher(ConstraintPropMatcher);
        }

        /// <summary>
        /// Parameterless privilege factory.
        /// </summary>
        public virtual IMatcher CreateRSTruncateTablePrivilegeMatcher()
        {
            return new RSTruncateTablePrivilegeMatcher();
        }

        /// <summary>
        /// Format and Aas are both OptionMatcher and FormatType is IMatcher, the same first three
        /// slots as the copy format factory but without the Argument option.
        /// </summary>
        public virtual IMatcher CreateRSUnloadFormatMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher FormatPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FormatTypePropMatcher)
        {
            return new RSUnloadFormatMatcher(FormatPropMatcher, AasPropMatcher, FormatTypePropMatcher);
        }

        /// <summary>
        /// SelectLiteral, ObjectPath and IamRoleClause are all IMatcher and can be permuted without
        /// a compile error; UnloadOptions is a sequence matcher over IRSUnloadOption.
        /// </summary>
        public virtual IMatcher CreateRSUnloadMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SelectLiteralPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ObjectPathPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher IamRoleClausePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.RS.Sql.Ast.IRSUnloadOption> UnloadOptionsPropMatcher)
        {
            return new RSUnloadMatcher(SelectLiteralPropMatcher, ObjectPathPropMatcher, IamRoleClausePropMatcher, UnloadOptionsPropMatcher);
        }

        /// <summary>
        /// Keyword and Value are IMatcher, and Aas and UnitKeyword are OptionMatcher. The types
        /// alternate, so moving an argument by one place would fail to compile.
        /// </summary>
        public virtual IMatcher CreateRSUnloadOptionAsLiteralValueMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UnitKeywordPropMatcher)
        {
            return new RSUnloadOptionAsLiteralValueMatcher(KeywordPropMatcher, AasPropMatcher, ValuePropMatcher, UnitKeywordPropMatcher);
        }

        /// <summary>
        /// Single keyword matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateRSUnloadOptionWithKeywordMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
        {
            return new RSUnloadOptionWithKeywordMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Five inputs: Unpivot and AttributeAlias are OptionMatcher, Expression and AsClause are
        /// IMatcher, and Options is a sequence matcher over the AnsiSql ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateRSUnpivotObjectClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher UnpivotPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AttributeAliasPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new RSUnpivotObjectClauseMatcher(UnpivotPropMatcher, ExpressionPropMatcher, AsClausePropMatcher, AttributeAliasPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The only input must be a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateRSUserPasswordOptionMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher DisableOrLiteralPropMatcher)
        {
            return new RSUserPasswordOptionMatcher(DisableOrLiteralPropMatcher);
        }

        /// <summary>
        /// No inputs; new instance per call.
        /// </summary>
        public virtual IMatcher CreateRSVacuumPrivilegeMatcher()
        {
            return new RSVacuumPrivilegeMatcher();
        }

        /// <summary>
        /// Parameterless; this is a matcher of the kind the account privilege factory takes in its
        /// last slot, which is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateRSViaCatalogOptionMatcher()
        {
            return new RSViaCatalogOptionMatcher();
        }

        /// <summary>
        /// No inputs; a fresh matcher each call.
        /// </summary>
        public virtual IMatcher CreateRSViewWithMatcher()
        {
            return new RSViewWithMatcher();
        }

        /// <summary>
        /// With is an OptionMatcher, UserPassword an IMatcher, and RoleOption a sequence matcher
        /// over the Pg namespace's IPgRoleOption.
        /// </summary>
        public virtual IMatcher CreateRSWithRoleOptionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher UserPasswordPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.Pg.Sql.Ast.IPgRoleOption> RoleOptionPropMatcher)
        {
            return new RSWithRoleOptionMatcher(WithPropMatcher, UserPasswordPropMatcher, RoleOptionPropMatcher);
        }

        /// <summary>
        /// The single properties matcher is forwarded. Like every method above, this can be
        /// overridden in a subclass of this partial class.
        /// </summary>
        public virtual IMatcher CreateRSWithSerdePropertiesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PropertiesPropMatcher)
        {
            return new RSWithSerdePropertiesMatcher(PropertiesPropMatcher);
        }
    }
}
