/*
 * Supplies the Oracle dialect's shared emitter and its factory methods, each building one keyword,
 * operator, punctuator or string literal node from a single kind or literal value plus optional
 * comments. Every factory takes the same two steps: it declares a zeroed EmitMetadata local and
 * passes it by reference to the ref-returning CreateEmitMetadata, together with
 * OraLanguageServices.Instance and the comments. It then hands that ref result, with the kind or
 * value, to the node's constructor. Creating the singleton runs the private constructor, which
 * points the shared comma separator factory at the ANSI emitter's Comma method, so that hook is in
 * place once Instance is initialized. None of the factory methods here reads or writes a field of
 * the emitter; each call works only on its own locals.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using AA = Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        /// <summary>
        /// The one shared emitter. Because the constructor is private, callers outside the class
        /// reach the emitter through this field. Its static initializer runs the constructor, so
        /// the first access that initializes this field is what installs the comma separator hook.
        /// Being readonly, the reference cannot be swapped after type initialization.
        /// </summary>
        public static readonly OraEmit Instance = new OraEmit();
        /// <summary>
        /// Builds an OraNonEditionableKeyword carrying the EditionableOrNoneditionable kind. This
        /// is the only factory in the file that casts OraLanguageServices.Instance to
        /// LanguageServices before passing it; every other factory passes the instance without the
        /// cast. ExcludeFromCodeCoverage keeps coverage tools from counting these methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNonEditionableKeyword NonEditionableKeyword(
            EditionableOrNoneditionable kind,
            Comments comments = default)
        {
            // Starts as the zeroed default and is passed by ref, so CreateEmitMetadata gets a
            // writable slot in this call's frame; each call makes a new local, so no two calls
            // share it.
            EmitMetadata metadata = default;
            // Writing ref before the CreateEmitMetadata call passes its returned reference to the
            // constructor's ref parameter instead of a value, which the language allows only
            // because that method returns by reference.
            var result =
                new OraNonEditionableKeyword(
                    kind
                  , ref CreateEmitMetadata((LanguageServices)OraLanguageServices.Instance, comments, ref metadata)
                );

            // Nothing caches the node, so two calls with the same kind and comments produce two
            // separate nodes.
            return result;
        }

        /// <summary>
        /// Same pattern for a NullifNoNullifDefaultif kind. When comments is omitted, the default
        /// Comments value flows unchanged into CreateEmitMetadata, which is the only path by which
        /// comment data reaches the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNullifNoNullifDefaultifKeyword NullifNoNullifDefaultifKeyword(
            NullifNoNullifDefaultif kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraNullifNoNullifDefaultifKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Wraps an ObjectNameKeywords value in an OraObjectNameKeyword. No check on the kind
        /// happens in this method; whatever value the caller passes is handed to the constructor as
        /// is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraObjectNameKeyword ObjectNameKeyword(
            ObjectNameKeywords kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraObjectNameKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Produces the node for an OnlyOrWrite kind. The metadata is built fresh for this node,
        /// not taken from any earlier node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnlyOrWriteKeyword OnlyOrWriteKeyword(
            OnlyOrWrite kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraOnlyOrWriteKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Unlike the keyword factories, this one returns an OraOperator. The parameter type and
        /// the method share the name Operator; inside the parameter list the name resolves to the
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOperator Operator(Operator kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraOperator(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraOrderClusterKeyword from an OrderCluster kind, passing the same language
        /// services instance as the other factories.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOrderClusterKeyword OrderClusterKeyword(
            OrderCluster kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraOrderClusterKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// One node per call for an OverridingOrFinalOrInstantiable kind. The kind and the metadata
        /// reference are its only inputs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOverridingOrFinalOrInstantiableKeyword OverridingOrFinalOrInstantiableKeyword(
            OverridingOrFinalOrInstantiable kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraOverridingOrFinalOrInstantiableKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the keyword node for a PartitionSubpartition kind. The call order matters:
        /// CreateEmitMetadata must finish before the constructor runs, since its result is the
        /// constructor's second argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPartitionSubpartitionKeyword PartitionSubpartitionKeyword(
            PartitionSubpartition kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPartitionSubpartitionKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The method and node names use PartialOrFull, while the kind parameter is of type
        /// PartialFull; the value is forwarded without conversion.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPartialOrFullKeyword PartialOrFullKeyword(
            PartialFull kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPartialOrFullKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Wraps a PhysicalAttributeType kind in an OraPhysicalAttributeTypeKeyword, with metadata
        /// created from OraLanguageServices.Instance and the given comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPhysicalAttributeTypeKeyword PhysicalAttributeTypeKeyword(
            PhysicalAttributeType kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPhysicalAttributeTypeKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Produces the node for a PlFunctionDescription kind, built the same way as its
        /// neighbours.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlFunctionDescriptionKeyword PlFunctionDescriptionKeyword(
            PlFunctionDescription kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPlFunctionDescriptionKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind parameter type is named PrechekOrNoPrecheck while the node is
        /// OraPrecheckOrNoPrecheckKeyword; the value passes straight through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPrecheckOrNoPrecheckKeyword PrecheckOrNoPrecheckKeyword(
            PrechekOrNoPrecheck kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPrecheckOrNoPrecheckKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraPreservePurgeKeyword. If CreateEmitMetadata throws, no node is created and
        /// the exception reaches the caller, since nothing here catches it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPreservePurgeKeyword PreservePurgeKeyword(
            PreservePurge kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPreservePurgeKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind type here is PrivilegesKeywords, plural, and its value becomes the node's kind
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPrivilegeKeyword PrivilegeKeyword(
            PrivilegesKeywords kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPrivilegeKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the keyword node for a ProcedureOrFunction kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraProcedureOrFunctionKeyword ProcedureOrFunctionKeyword(
            ProcedureOrFunction kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraProcedureOrFunctionKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Returns an OraPunctuator rather than a keyword node. As with Operator, the method name
        /// matches its parameter type, and inside the signature the name refers to the type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPunctuator Punctuator(Punctuator kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraPunctuator(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraReadWriteKeyword from a ReadWrite kind, with metadata from a fresh zeroed
        /// local.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReadWriteKeyword ReadWriteKeyword(ReadWrite kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraReadWriteKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Node factory for a ReferencingOption kind; comments default when omitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReferencingOptionKeyword ReferencingOptionKeyword(
            ReferencingOption kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraReferencingOptionKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Wraps a RefreshMethod kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRefreshMethodKeyword RefreshMethodKeyword(
            RefreshMethod kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRefreshMethodKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Wraps a RefreshOnOption kind, a separate kind type from RefreshMethod above, each with
        /// its own node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRefreshOnOptionKeyword RefreshOnOptionKeyword(
            RefreshOnOption kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRefreshOnOptionKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a RestrictReferencePragma kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRestrictReferencePragmaKeyword RestrictReferencePragmaKeyword(
            RestrictReferencePragma kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRestrictReferencePragmaKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Produces an OraReturnReturningKeyword from a ReturnReturning kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReturnReturningKeyword ReturnReturningKeyword(
            ReturnReturning kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraReturnReturningKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraRowColumnKeyword from a RowColumn kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowColumnKeyword RowColumnKeyword(RowColumn kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRowColumnKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Node factory for a RowCountBulkRowCount kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowCountBulkRowCountKeyword RowCountBulkRowCountKeyword(
            RowCountBulkRowCount kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRowCountBulkRowCountKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind type is the plural RowIdTypes, while the node is OraRowIdTypeKeyword; the value
        /// is passed without change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowIdTypeKeyword RowIdTypeKeyword(RowIdTypes kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRowIdTypeKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a RowNoRowDependencies kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowNoRowDependenciesKeyword RowNoRowDependenciesKeyword(
            RowNoRowDependencies kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRowNoRowDependenciesKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraRowTableKeyword from a RowTable kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowTableKeyword RowTableKeyword(RowTable kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRowTableKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraRowTypeTypeKeyword from a RowTypeType kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowTypeTypeKeyword RowTypeTypeKeyword(RowTypeType kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraRowTypeTypeKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Node factory for a ScalarTable kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraScalarTableKeyword ScalarTableKeyword(
            ScalarTable kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraScalarTableKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Node factory for a ScaleShard kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraScaleShardKeyword ScaleShardKeyword(ScaleShard kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraScaleShardKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The parameter type is ScnTimestamp while the node is OraScnOrTimestampKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraScnOrTimestampKeyword ScnOrTimestampKeyword(
            ScnTimestamp kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraScnOrTimestampKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a SecureBasicFile kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSecureBasicFileKeyword SecureBasicFileKeyword(
            SecureBasicFile kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraSecureBasicFileKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The parameter type has the same name as this method, SizeClauseKeyword; in the parameter
        /// list that name resolves to the type, not to the method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSizeClauseKeyword SizeClauseKeyword(
            SizeClauseKeyword kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraSizeClauseKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind type is SortNoSort and the node is OraSortOrNoSortKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSortOrNoSortKeyword SortOrNoSortKeyword(SortNoSort kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraSortOrNoSortKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraSpatialTypesKeyword from a SpatialTypes kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSpatialTypesKeyword SpatialTypesKeyword(
            SpatialTypes kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraSpatialTypesKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The method name says SqlPercent, but the kind it takes is a FoundIsOpenNotFound value,
        /// which becomes the node's kind as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSqlPercentKeyword SqlPercentKeyword(
            FoundIsOpenNotFound kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraSqlPercentKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// As with SizeClauseKeyword, the method and its parameter type share the name
        /// StrictLaxKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraStrictLaxKeyword StrictLaxKeyword(StrictLaxKeyword kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraStrictLaxKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Method and parameter type are both named TableScopeKeyword; the name in the parameter
        /// list resolves to the type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTableScopeKeyword TableScopeKeyword(
            TableScopeKeyword kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraTableScopeKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraTdoStructKeyword from a TdoStruct kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTdoStructKeyword TdoStructKeyword(TdoStruct kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraTdoStructKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind type is TimezoneAbbrOrRegion while the node is OraTimezoneAbbrRegionKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTimezoneAbbrRegionKeyword TimezoneAbbrRegionKeyword(
            TimezoneAbbrOrRegion kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraTimezoneAbbrRegionKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a ToTimestamp kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraToTimestampKeyword ToTimestampKeyword(ToTimestamp kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraToTimestampKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraTrimSpecKeyword from a TrimSpec kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTrimSpecKeyword TrimSpecKeyword(TrimSpec kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraTrimSpecKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind here is an OraTypeAlias value, forwarded to an OraTypeAliasKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTypeAliasKeyword TypeAliasKeyword(OraTypeAlias kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraTypeAliasKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind parameter type is named UnirqueOrBitmapOrMultivalue; its value goes to an
        /// OraUniqueBitmapMultivalueKeyword unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUniqueBitmapMultivalueKeyword UniqueBitmapMultivalueKeyword(
            UnirqueOrBitmapOrMultivalue kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraUniqueBitmapMultivalueKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a UnitKind kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUnitKindKeyword UnitKindKeyword(UnitKind kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraUnitKindKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraUpdatedAllKeyword from an UpdatedAll kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUpdatedAllKeyword UpdatedAllKeyword(UpdatedAll kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraUpdatedAllKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a UsableUnusable kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUsableUnusableKeyword UsableUnusableKeyword(
            UsableUnusable kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraUsableUnusableKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraValidateNoValidateKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraValidateNoValidateKeyword ValidateNoValidateKeyword(
            ValidateNoValidate kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraValidateNoValidateKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind type is ValueIs and the node is OraValueOrIsKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraValueOrIsKeyword ValueOrIsKeyword(ValueIs kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraValueOrIsKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a ValuesIndicesPairs kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraValuesIndicesPairsKeyword ValuesIndicesPairsKeyword(
            ValuesIndicesPairs kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraValuesIndicesPairsKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The kind type is VariableOrFixed and the node is OraVariableFixedKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraVariableFixedKeyword VariableFixedKeyword(
            VariableOrFixed kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraVariableFixedKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for a VisibleOrInvisible kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraVisibleOrInvisibleKeyword VisibleOrInvisibleKeyword(
            VisibleOrInvisible kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraVisibleOrInvisibleKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds an OraXmlElementNameFormKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlElementNameFormKeyword XmlElementNameFormKeyword(
            XmlElementNameForm kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraXmlElementNameFormKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Builds the node for an XmlSerializeDocumentContent kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlSerializeDocumentContentKeyword XmlSerializeDocumentContentKeyword(
            XmlSerializeDocumentContent kind,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraXmlSerializeDocumentContentKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// The last keyword factory, for an XmlTypes kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlTypesKeyword XmlTypesKeyword(XmlTypes kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraXmlTypesKeyword(
                    kind
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Literal factories take a value instead of a kind: here a LiteralValue becomes an
        /// OraQStringLiteral. The metadata is built the same way as for keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraQStringLiteral QStringLiteral(LiteralValue value, Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraQStringLiteral(
                    value
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Takes a LiteralUnicodeValue rather than a LiteralValue and wraps it in an
        /// OraUStringLiteral.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUStringLiteral UStringLiteral(
            LiteralUnicodeValue value,
            Comments comments = default)
        {
            EmitMetadata metadata = default;
            var result =
                new OraUStringLiteral(
                    value
                  , ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata)
                );

            return result;
        }

        /// <summary>
        /// Private, so the shared emitter is created inside this class. Its one step replaces the
        /// static NewSeparator delegate on SeparatorFactory&lt;AA.SqlComma&gt;, which all code
        /// using that closed generic type shares. Any separator requested through it afterwards
        /// comes from this delegate, replacing whatever had been assigned before.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private OraEmit()
        {
            // The lambda reads AA.SqlEmit.Instance and calls Comma() on each invocation, not once
            // here, so this constructor itself never touches AA.SqlEmit.Instance, and each
            // separator comes from its own Comma() call.
            Zenletia.Common.AST.SeparatorFactory<AA.SqlComma>.NewSeparator = () => AA.SqlEmit.Instance.Comma();
        }
    }
}
