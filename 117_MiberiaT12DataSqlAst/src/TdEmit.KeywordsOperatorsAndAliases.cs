/*
 * Provides one shared emitter, TdEmit.Instance, whose factory methods turn an enum kind (or, for
 * LiteralN, a literal value) plus optional comments into typed keyword, operator and alias nodes.
 * Every factory follows the same two steps. First, a default EmitMetadata local is passed by
 * reference to the inherited CreateEmitMetadata along with TdLanguageServices.Instance. Second,
 * the reference that call returns goes straight into the node's constructor. Building the
 * singleton also installs the separator factories for commas, AND keywords and semicolons so they
 * produce nodes from SqlEmit.Instance, and this happens during type initialization, before
 * Instance can be read.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        /// <summary>
        /// The static initializer runs the private constructor once, no later than the first read
        /// of this field. Code that depends on the three separator factories set below must
        /// therefore touch TdEmit.Instance before asking SeparatorFactory for a separator.
        /// </summary>
        public static readonly TdEmit Instance = new TdEmit();

        /// <summary>
        /// Private, so Instance is the only TdEmit and the separator setup in this body cannot run
        /// a second time through this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private TdEmit()
        {
            // The lambda resolves SqlEmit.Instance each time it runs rather than capturing one
            // node, so each separator request gets whatever SqlEmit.Comma returns at that moment.
            // Assigning NewSeparator replaces any delegate stored there earlier.
            SeparatorFactory<Miberia.AnsiSql.AST.SqlComma>.NewSeparator = () => Miberia.AnsiSql.AST.SqlEmit.Instance.Comma();
            // Separators between AND-joined conditions come from the SqlEmit emitter, not from
            // TdEmit, so this dialect's node types are not used for them.
            SeparatorFactory<Miberia.AnsiSql.AST.SqlAndKeyword>.NewSeparator = () => Miberia.AnsiSql.AST.SqlEmit.Instance.AndKeyword();
            // The three assignments target different type arguments of SeparatorFactory, so their
            // order among themselves does not change the result.
            SeparatorFactory<Miberia.AnsiSql.AST.SqlSemiColon>.NewSeparator = () => Miberia.AnsiSql.AST.SqlEmit.Instance.SemiColon();
        }

        /// <summary>
        /// Coverage tools skip this method; every factory below carries the same attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDotDoubleDotOperator DotDoubleDotOperator(DotDoubleDotOperator kind, Comments comments = null)
        {
            // d starts as the default value and is passed by reference, so CreateEmitMetadata
            // works on this caller's local. It receives TdLanguageServices.Instance and the
            // caller's comments, which are null when the argument is omitted.
            EmitMetadata d = default;
            // CreateEmitMetadata returns by reference, and that reference is handed to the
            // constructor without a copy. The kind argument always comes first and the metadata
            // second.
            return new TdDotDoubleDotOperator(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdFunctionActionsKeyword FunctionActionsKeyword(FunctionActions kind, Comments comments = null)
        {
            // The same metadata recipe as above; only the enum type and the node type change from
            // here to the end of the class.
            EmitMetadata d = default;
            return new TdFunctionActionsKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdFunctionValuesKeyword FunctionValuesKeyword(FunctionValues kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdFunctionValuesKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdInExCludingKeyword InExCludingKeyword(InExCludingKeyword kind, Comments comments = null)
        {
            // Nothing is cached: each call builds a new node, so two calls with the same kind and
            // comments give two separate results.
            EmitMetadata d = default;
            return new TdInExCludingKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdInsInsertKeyword InsInsertKeyword(InsInsertKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdInsInsertKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdIOUnitsKeyword IOUnitsKeyword(IOUnitsKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdIOUnitsKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdKeyword Keyword(Keyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdLanguageNameKeyword LanguageNameKeyword(LanguageNameKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdLanguageNameKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdLoggingOptionKeyword LoggingOptionKeyword(LoggingOptionKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdLoggingOptionKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdNoReadsModifiesKeyword NoReadsModifiesKeyword(NoReadsModifiesKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdNoReadsModifiesKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdNotationValueKeyword NotationValueKeyword(NotationValues kind, Comments comments = null)
        {
            // The parameter type is NotationValues, not a type named after the method, so callers
            // look for that enum when choosing a kind.
            EmitMetadata d = default;
            return new TdNotationValueKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdObjectNameKeyword ObjectNameKeyword(ObjectNameKeywords kind, Comments comments = null)
        {
            // ObjectNameKeyword takes the plural ObjectNameKeywords enum, just as PrivilegeKeyword
            // and UdtGrantKeyword below take plural-named enums.
            EmitMetadata d = default;
            return new TdObjectNameKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdOperator Operator(Operator kind, Comments comments = null)
        {
            // Operator uses the same path as the keyword factories. The operator kind is stored on
            // a TdOperator node, not on a keyword type.
            EmitMetadata d = default;
            return new TdOperator(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdParameterStyleKeyword ParameterStyleKeyword(ParameterStyleKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdParameterStyleKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdPrivilegeKeyword PrivilegeKeyword(PrivilegesKeywords kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdPrivilegeKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdSessionDebugTypeKeyword SessionDebugTypeKeyword(SessionDebugType kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdSessionDebugTypeKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdSetOrResetKeyword SetOrResetKeyword(SetOrResetKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdSetOrResetKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdSetRoleValuesKeyword SetRoleValuesKeyword(SetRoleValues kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdSetRoleValuesKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdShowObjectKeyword ShowObjectKeyword(ShowObjectKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdShowObjectKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdSingleOrMultipleKeyword SingleOrMultipleKeyword(SingleOrMultipleKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdSingleOrMultipleKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdSubstrFunctionSeparatorKeyword SubstrFunctionSeparatorKeyword(FromForKeyword kind, Comments comments = null)
        {
            // The kind here is a FromForKeyword value, and the node built is
            // TdSubstrFunctionSeparatorKeyword.
            EmitMetadata d = default;
            return new TdSubstrFunctionSeparatorKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdSubstrSubstringKeyword SubstrSubstringKeyword(SubstrSubstring kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdSubstrSubstringKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdTemporaryVolatileKeyword TemporaryVolatileKeyword(TemporaryVolatileKeyword kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdTemporaryVolatileKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdTimeZoneKeywordEnum TimeZoneKeywordEnum(TimeZoneKeyword kind, Comments comments = null)
        {
            // The method and node are named TimeZoneKeywordEnum, but the parameter is the
            // TimeZoneKeyword enum.
            EmitMetadata d = default;
            return new TdTimeZoneKeywordEnum(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdTransactionTimeValidTimeKeyword TransactionTimeValidTimeKeyword(TransactionTimeValidTime kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdTransactionTimeValidTimeKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdTypeAliasKeyword TypeAliasKeyword(TdTypeAlias kind, Comments comments = null)
        {
            // The kind is a TdTypeAlias value and is wrapped in a TdTypeAliasKeyword node.
            EmitMetadata d = default;
            return new TdTypeAliasKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdUdtGrantKeyword UdtGrantKeyword(UdtGrantKeywords kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdUdtGrantKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdXmlCommonFunctionsKeywords XmlCommonFunctionsKeywords(XmlCommonFunctionsKeywords kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdXmlCommonFunctionsKeywords(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdXmlOrXmlTypeKeyword XmlOrXmlTypeKeyword(XmlOrXmlType kind, Comments comments = null)
        {
            EmitMetadata d = default;
            return new TdXmlOrXmlTypeKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdLiteralN LiteralN(TdLiteralValue value, Comments comments = null)
        {
            // LiteralN is the only factory here whose first argument is a TdLiteralValue instead
            // of an enum kind. The value is passed unchanged to TdLiteralN together with the
            // metadata.
            EmitMetadata d = default;
            return new TdLiteralN(value, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdComputationalOperationAlias ComputationalOperationAlias(
            T12ComputationalOperationAlias kind, Comments comments = null)
        {
            // From here on the constructor call wraps onto two lines. The steps are the same: a
            // default local, a CreateEmitMetadata call with TdLanguageServices.Instance, and the
            // ref result passed into the constructor.
            EmitMetadata d = default;
            return new TdComputationalOperationAlias(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdJsonAggOrComposeAlias JsonAggOrComposeAlias(
            T12JsonAggOrComposeKind kind, Comments comments = null)
        {
            // Takes a T12JsonAggOrComposeKind and builds a TdJsonAggOrComposeAlias.
            EmitMetadata d = default;
            return new TdJsonAggOrComposeAlias(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdJsonShredBatchAlias JsonShredBatchAlias(
            JsonShredBatchKind kind, Comments comments = null)
        {
            // Takes a JsonShredBatchKind and produces a TdJsonShredBatchAlias.
            EmitMetadata d = default;
            return new TdJsonShredBatchAlias(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }


        [ExcludeFromCodeCoverage]
        public TdHexadecimalLiteralAlias HexadecimalLiteralAlias(
            HexadecimalLiteralTypeKind kind, Comments comments = null)
        {
            // The kind is a HexadecimalLiteralTypeKind only; this factory takes no literal digits
            // or value.
            EmitMetadata d = default;
            return new TdHexadecimalLiteralAlias(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdFlushOptionsKeyword FlushOptionsKeyword(FlushOptions kind, Comments comments = null)
        {
            // Takes a FlushOptions value, and the comments pass through exactly as in the other
            // factories.
            EmitMetadata d = default;
            return new TdFlushOptionsKeyword(kind, ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdCommentOnAlias CommentOnAlias(CommentOnKind kind, Comments comments = null)
        {
            // Takes a CommentOnKind and builds a TdCommentOnAlias. The comments argument is
            // separate metadata for the node and is not the kind.
            EmitMetadata d = default;
            return new TdCommentOnAlias(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdServerCharacterSetKeyword ServerCharacterSetKeyword(
            ServerCharacterSetValue kind, Comments comments = null)
        {
            // Takes a ServerCharacterSetValue and builds a TdServerCharacterSetKeyword through the
            // same metadata path.
            EmitMetadata d = default;
            return new TdServerCharacterSetKeyword(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdAsOrToKeyword AsOrToKeyword(AsOrToKeywordEnum kind, Comments comments = null)
        {
            // The enum here is AsOrToKeywordEnum, whose name differs from the node type
            // TdAsOrToKeyword.
            EmitMetadata d = default;
            return new TdAsOrToKeyword(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }

        [ExcludeFromCodeCoverage]
        public TdTriggerExecutionStatusKeyword TriggerExecutionStatusKeyword(
            TriggerExecutionStatusKeyword kind, Comments comments = null)
        {
            // Last factory in the class: a TriggerExecutionStatusKeyword kind goes into a
            // TdTriggerExecutionStatusKeyword node, following the same metadata steps as every
            // method above.
            EmitMetadata d = default;
            return new TdTriggerExecutionStatusKeyword(kind,
                ref CreateEmitMetadata(TdLanguageServices.Instance, comments, ref d));
        }
    }
}
