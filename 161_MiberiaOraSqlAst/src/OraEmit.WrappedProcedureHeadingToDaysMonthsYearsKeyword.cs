/*
 * Builds Oracle SQL syntax-tree nodes as one part of the OraEmit factory class. The wrapped
 * heading builders take a name plus optional flags and turn each flag into either a built token or
 * an empty Option. They then hand all pieces, in a fixed order, to an internal Create method that
 * calls the node constructor. Heading tokens come from the ANSI SQL emitter for Create, Or,
 * REPLACE and Procedure, and from the Oracle Keyword enum for Type and Body. The Comments helpers
 * assemble a Comments value from up to four comment sequences, and each keyword factory wraps one
 * kind value together with metadata from CreateEmitMetadata.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : global::Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Passes already built tokens straight to the OraWrappedPackageHeading constructor in the
        /// order create, or, rEPLACE, editionable keyword, package, name. The package token must be
        /// an OraKeyword, while create is an ANSI SqlKeyword. ExcludeFromCodeCoverage, as on every
        /// member here, keeps coverage tools from counting this member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal	OraWrappedPackageHeading CreateWrappedPackageHeading(global::Miberia.AnsiSql.AST.SqlKeyword create, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> @or, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, global::Zenletia.Common.AST.Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, global::Miberia.AnsiSql.AST.SqlName name) => new	OraWrappedPackageHeading(create, @or, rEPLACE, editionableKeyword, package, name);

        [ExcludeFromCodeCoverage]
        public OraWrappedProcedureHeading WrappedProcedureHeading(global::Miberia.AnsiSql.AST.SqlName name, bool? @or= null, bool? rEPLACE= null, OraNonEditionableKeyword editionableKeyword= null, Comments comments = default(Comments)) => CreateWrappedProcedureHeading(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Create, comments), (@or.HasValue? @or.Value : wrappedProcedureHeadingOrDefaultValue)? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Or, comments) : Option<global::Miberia.AnsiSql.AST.SqlOperator>.Empty, (rEPLACE.HasValue? rEPLACE.Value : wrappedProcedureHeadingREPLACEDefaultValue)? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.REPLACE, comments) : Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Empty, Option.New(editionableKeyword), global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Procedure, comments), name);

        /// <summary>
        /// Takes tokens that are already built, so an internal caller can give each token its own
        /// comments instead of the one shared value WrappedProcedureHeading uses. Arguments reach
        /// the constructor unchanged and in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal	OraWrappedProcedureHeading CreateWrappedProcedureHeading(global::Miberia.AnsiSql.AST.SqlKeyword create, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> @or, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, global::Zenletia.Common.AST.Option<OraNonEditionableKeyword> editionableKeyword, global::Miberia.AnsiSql.AST.SqlKeyword procedure, global::Miberia.AnsiSql.AST.SqlName name) => new	OraWrappedProcedureHeading(create, @or, rEPLACE, editionableKeyword, procedure, name);

        /// <summary>
        /// Uses the same flag resolution as WrappedProcedureHeading, with fallbacks from the
        /// wrappedTypeBodyHeading default fields. It emits two object keywords, Type then Body,
        /// from the Oracle Keyword enum through Instance.Keyword, instead of one ANSI keyword. That
        /// order matches the type and body parameters of CreateWrappedTypeBodyHeading.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraWrappedTypeBodyHeading WrappedTypeBodyHeading(global::Miberia.AnsiSql.AST.SqlName name, bool? @or= null, bool? rEPLACE= null, OraNonEditionableKeyword editionableKeyword= null, Comments comments = default(Comments)) => CreateWrappedTypeBodyHeading(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Create, comments), (@or.HasValue? @or.Value : wrappedTypeBodyHeadingOrDefaultValue)? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Or, comments) : Option<global::Miberia.AnsiSql.AST.SqlOperator>.Empty, (rEPLACE.HasValue? rEPLACE.Value : wrappedTypeBodyHeadingREPLACEDefaultValue)? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.REPLACE, comments) : Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Empty, Option.New(editionableKeyword), Instance.Keyword(global::Miberia.Ora.Sql.Ast.Keyword.Type, comments), Instance.Keyword(global::Miberia.Ora.Sql.Ast.Keyword.Body, comments), name);

        /// <summary>
        /// Type and body are separate OraKeyword parameters between the editionable keyword and the
        /// name. Swapping them would still compile because both share one type, so only the caller
        /// keeps the order right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal	OraWrappedTypeBodyHeading CreateWrappedTypeBodyHeading(global::Miberia.AnsiSql.AST.SqlKeyword create, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> @or, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, global::Zenletia.Common.AST.Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, OraKeyword body, global::Miberia.AnsiSql.AST.SqlName name) => new	OraWrappedTypeBodyHeading(create, @or, rEPLACE, editionableKeyword, type, body, name);

        /// <summary>
        /// Works like WrappedTypeBodyHeading without the Body keyword, with fallbacks from the
        /// wrappedTypeHeading default fields. Example: WrappedTypeHeading(n, rEPLACE: true) builds
        /// Create, an Or token only if wrappedTypeHeadingOrDefaultValue is true, REPLACE, the
        /// editionableKeyword wrapped by Option.New, Type, then n.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraWrappedTypeHeading WrappedTypeHeading(global::Miberia.AnsiSql.AST.SqlName name, bool? @or= null, bool? rEPLACE= null, OraNonEditionableKeyword editionableKeyword= null, Comments comments = default(Comments)) => CreateWrappedTypeHeading(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Create, comments), (@or.HasValue? @or.Value : wrappedTypeHeadingOrDefaultValue)? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Or, comments) : Option<global::Miberia.AnsiSql.AST.SqlOperator>.Empty, (rEPLACE.HasValue? rEPLACE.Value : wrappedTypeHeadingREPLACEDefaultValue)? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.REPLACE, comments) : Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Empty, Option.New(editionableKeyword), Instance.Keyword(global::Miberia.Ora.Sql.Ast.Keyword.Type, comments), name);

        /// <summary>
        /// Passes the parts through to the OraWrappedTypeHeading constructor. The type keyword is
        /// an OraKeyword while create is an ANSI SqlKeyword, matching how WrappedTypeHeading builds
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal	OraWrappedTypeHeading CreateWrappedTypeHeading(global::Miberia.AnsiSql.AST.SqlKeyword create, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> @or, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, global::Zenletia.Common.AST.Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, global::Miberia.AnsiSql.AST.SqlName name) => new	OraWrappedTypeHeading(create, @or, rEPLACE, editionableKeyword, type, name);

        /// <summary>
        /// Starts from default(Comments) and adds the four position sequences in the order above,
        /// left, right, below. Each sequence is optional and defaults to null, so a call with no
        /// arguments hands four nulls to Add.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> above= null, global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> left= null, global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> right= null, global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> below= null) => default(global::Zenletia.Common.AST.Comments).Add(above, left, right, below);

        /// <summary>
        /// Same as the overload above, but passes atomText to Add ahead of the four position
        /// sequences.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(System.String atomText, global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> above= null, global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> left= null, global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> right= null, global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.IComment> below= null) => default(global::Zenletia.Common.AST.Comments).Add(atomText, above, left, right, below);

#region Keywords
        /// <summary>
        /// Every factory in this region has this shape: the kind value picks the word the node
        /// holds, and CreateEmitMetadata receives OraLanguageServices.Instance and the comments. It
        /// must assign the out variable md, which is a fresh local for each call, and its
        /// by-reference result goes straight into the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public	OraAbsentOrNullKeyword AbsentOrNullKeyword(AbsentNull kind, Comments comments = default(Comments)) => new	OraAbsentOrNullKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        /// <summary>
        /// Omitting comments uses default(Comments), the same value the Comments helpers start from
        /// before adding sequences, so passing the result of Comments() and passing nothing differ
        /// only by what Add does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public	OraAccessCreationModificationKeyword AccessCreationModificationKeyword(AccessCreationModification kind, Comments comments = default(Comments)) => new	OraAccessCreationModificationKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        /// <summary>
        /// This factory does not check kind, so any value, named or not, is passed on to the
        /// constructor as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public	OraAccessDriverTypesKeyword AccessDriverTypesKeyword(AccessDriverTypes kind, Comments comments = default(Comments)) => new	OraAccessDriverTypesKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAdvancedOrBasicKeyword AdvancedOrBasicKeyword(AdvancedOrBasic kind, Comments comments = default(Comments)) => new	OraAdvancedOrBasicKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAggregateFuncKeyword AggregateFuncKeyword(AggregateFuncKeywords kind, Comments comments = default(Comments)) => new	OraAggregateFuncKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAllCurrentKeyword AllCurrentKeyword(AllCurrent kind, Comments comments = default(Comments)) => new	OraAllCurrentKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAllDefaultNoneKeyword AllDefaultNoneKeyword(AllDefaultNone kind, Comments comments = default(Comments)) => new	OraAllDefaultNoneKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAllowDisallowKeyword AllowDisallowKeyword(AllowDisallow kind, Comments comments = default(Comments)) => new	OraAllowDisallowKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAnyTypesKeyword AnyTypesKeyword(AnyTypes kind, Comments comments = default(Comments)) => new	OraAnyTypesKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAssociateDisassociateKeyword AssociateDisassociateKeyword(AssociateDisassociate kind, Comments comments = default(Comments)) => new	OraAssociateDisassociateKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAutomaticSequentialKeyword AutomaticSequentialKeyword(AutomaticSequential kind, Comments comments = default(Comments)) => new	OraAutomaticSequentialKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraAutoMaxNoneKeyword AutoMaxNoneKeyword(AutoMaxNone kind, Comments comments = default(Comments)) => new	OraAutoMaxNoneKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraBadDiscardLogfileKeyword BadDiscardLogfileKeyword(BadDiscardLogfile kind, Comments comments = default(Comments)) => new	OraBadDiscardLogfileKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraBeginningEndKeyword BeginningEndKeyword(BeginningEnd kind, Comments comments = default(Comments)) => new	OraBeginningEndKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraBlobClobKeyword BlobClobKeyword(BlobClob kind, Comments comments = default(Comments)) => new	OraBlobClobKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraBytesCharactersKeyword BytesCharactersKeyword(BytesCharacters kind, Comments comments = default(Comments)) => new	OraBytesCharactersKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCacheNoCacheKeyword CacheNoCacheKeyword(CacheNoCache kind, Comments comments = default(Comments)) => new	OraCacheNoCacheKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCDeclarationPropertyKeyword CDeclarationPropertyKeyword(CDeclarationProperty kind, Comments comments = default(Comments)) => new	OraCDeclarationPropertyKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCharactersetLanguageTerritoryKeyword CharactersetLanguageTerritoryKeyword(CharactersetLanguageTerritory kind, Comments comments = default(Comments)) => new	OraCharactersetLanguageTerritoryKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCheckNocheckKeyword CheckNocheckKeyword(CheckNocheck kind, Comments comments = default(Comments)) => new	OraCheckNocheckKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraChunkPctversionFreepoolsKeyword ChunkPctversionFreepoolsKeyword(ChunckPctversionFreepools kind, Comments comments = default(Comments)) => new	OraChunkPctversionFreepoolsKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCollectionMethodNoParamKeyword CollectionMethodNoParamKeyword(CollectionMethodNoParam kind, Comments comments = default(Comments)) => new	OraCollectionMethodNoParamKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCollectionMethodOptionalParamKeyword CollectionMethodOptionalParamKeyword(CollectionMethodOptionalParam kind, Comments comments = default(Comments)) => new	OraCollectionMethodOptionalParamKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCollectionMethodParamKeyword CollectionMethodParamKeyword(CollectionMethodParam kind, Comments comments = default(Comments)) => new	OraCollectionMethodParamKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCollectionSubExprKeyword CollectionSubExprKeyword(CollectionSubExpr kind, Comments comments = default(Comments)) => new	OraCollectionSubExprKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCommitWriteOptionKeyword CommitWriteOptionKeyword(CommitWriteOption kind, Comments comments = default(Comments)) => new	OraCommitWriteOptionKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        /// <summary>
        /// The method and its parameter type share the name CommonSequenceKeyword. In the parameter
        /// list the name is in a type position, where C# lookup finds only types, so it names the
        /// kind type and not this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public	OraCommonSequenceKeyword CommonSequenceKeyword(CommonSequenceKeyword kind, Comments comments = default(Comments)) => new	OraCommonSequenceKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        /// <summary>
        /// Produces an operator node rather than a keyword node, yet uses the same metadata path
        /// with OraLanguageServices.Instance. Comparison operators therefore carry comments the
        /// same way the keyword nodes do.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public	OraComparisonOperator ComparisonOperator(ComparisonOperators kind, Comments comments = default(Comments)) => new	OraComparisonOperator(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCompatibleLatestKeyword CompatibleLatestKeyword(CompatibleLatest kind, Comments comments = default(Comments)) => new	OraCompatibleLatestKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCompileSpecificationKeyword CompileSpecificationKeyword(CompileSpecification kind, Comments comments = default(Comments)) => new	OraCompileSpecificationKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCompressNoCompressKeyword CompressNoCompressKeyword(CompressNoCompress kind, Comments comments = default(Comments)) => new	OraCompressNoCompressKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraContainerMapDefaultKeyword ContainerMapDefaultKeyword(ContainerMapDefault kind, Comments comments = default(Comments)) => new	OraContainerMapDefaultKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCreateTypeOptionKeywords CreateTypeOptionKeywords(CreateTypeOptionsKeywords kind, Comments comments = default(Comments)) => new	OraCreateTypeOptionKeywords(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCriticalHighLowMediumNoneKeyword CriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNone kind, Comments comments = default(Comments)) => new	OraCriticalHighLowMediumNoneKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCurrentUserDefinerKeyword CurrentUserDefinerKeyword(CurrentUserDefiner kind, Comments comments = default(Comments)) => new	OraCurrentUserDefinerKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraCurrvalNextValKeyword CurrvalNextValKeyword(CurrValNextVal kind, Comments comments = default(Comments)) => new	OraCurrvalNextValKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraDatabaseEventKeyword DatabaseEventKeyword(DatabaseEvents kind, Comments comments = default(Comments)) => new	OraDatabaseEventKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraDataNoneMetadataKeyword DataNoneMetadataKeyword(DataNoneMetadata kind, Comments comments = default(Comments)) => new	OraDataNoneMetadataKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraDatapumpAccessParameterKeyword DatapumpAccessParameterKeyword(DatapumpAccessParameters kind, Comments comments = default(Comments)) => new	OraDatapumpAccessParameterKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public	OraDateTimestampKeyword DateTimestampKeyword(DateTimestamp kind, Comments comments = default(Comments)) => new	OraDateTimestampKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

        /// <summary>
        /// Last factory in the region. A new factory added here would take the same
        /// kind-plus-comments form and pass OraLanguageServices.Instance, as every factory in this
        /// region does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public	OraDaysMonthsYearsKeyword DaysMonthsYearsKeyword(DaysMonthsYears kind, Comments comments = default(Comments)) => new	OraDaysMonthsYearsKeyword(kind, ref CreateEmitMetadata(global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance, comments, out EmitMetadata md));

#endregion
    }
}
