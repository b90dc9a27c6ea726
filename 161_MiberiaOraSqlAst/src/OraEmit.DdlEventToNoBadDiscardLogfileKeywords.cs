/*
 * Builds Oracle keyword and function-name leaf nodes, one factory method per node type. Each
 * method takes a kind value and optional comments. Every method repeats the same two steps. It
 * declares a default EmitMetadata local, then passes that local by reference to CreateEmitMetadata
 * together with OraLanguageServices.Instance and the comments. The reference that call returns
 * goes straight into the node's constructor along with the kind. No field or other shared state is
 * touched, so the methods can be called in any order and need no setup call first.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        /// <summary>
        /// Builds the leaf for a DdlEvents kind. The attribute only tells coverage tools to skip
        /// this method; it changes nothing at run time. Every factory below carries the same
        /// attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDdlEventKeyword DdlEventKeyword(DdlEvents kind, Comments comments = default)
        {
            // The local starts at its type's default value and belongs to this call's frame alone,
            // so two calls, nested or concurrent, never share the variable. It is passed by
            // reference so that CreateEmitMetadata can work on it in place.
            EmitMetadata metadata = default;
            // Passing the call's result with ref is legal only because CreateEmitMetadata returns
            // by reference. Arguments are evaluated left to right, so kind is read before the
            // metadata is built. The comments reach the node only through CreateEmitMetadata; the
            // constructor itself receives just kind and the metadata reference.
            return new Miberia.Ora.Sql.Ast.OraDdlEventKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// No check is made on kind in this factory or any other here. Whatever value of the kind
        /// type arrives is handed to the constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDeduplicateOrKeepDuplicatesKeyword DeduplicateOrKeepDuplicatesKeyword(DeduplicateOrKeepDuplicates kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The language services come from OraLanguageServices.Instance on every call. A caller
            // cannot pick a different services object through these factories.
            return new Miberia.Ora.Sql.Ast.OraDeduplicateOrKeepDuplicatesKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// When the second argument is left out, as in DegreeOrInstancesKeyword(k),
        /// default(Comments) is passed on to CreateEmitMetadata. This method puts no other value in
        /// its place.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDegreeOrInstancesKeyword DegreeOrInstancesKeyword(DegreeOrInstances kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The return type is spelled with the full Miberia.Ora.Sql.Ast namespace. The result
            // is therefore the Ora node type by name, even though the using directives also bring
            // the AnsiSql and common AST namespaces into scope.
            return new Miberia.Ora.Sql.Ast.OraDegreeOrInstancesKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDeleteDisableEnableAllKeyword DeleteDisableEnableAllKeyword(DeleteDisableEnableAll kind, Comments comments = default)
        {
            // Same shape as the factories above. Only the constructor called and the kind type
            // differ; the metadata steps do not change.
            EmitMetadata metadata = default;
            // A new node is created on every call and nothing is cached. Two calls with the same
            // kind and comments give two distinct objects.
            return new Miberia.Ora.Sql.Ast.OraDeleteDisableEnableAllKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDeleteDisableEnableKeyword DeleteDisableEnableKeyword(DeleteDisableEnable kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // If CreateEmitMetadata or the constructor throws, nothing here catches it. No node is
            // returned, and the exception passes straight to the caller.
            return new Miberia.Ora.Sql.Ast.OraDeleteDisableEnableKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDirectNodirectIOKeyword DirectNodirectIOKeyword(DirectNodirectIO kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a DirectNodirectIO kind. The metadata is created freshly for
            // this node and not reused from an earlier call.
            return new Miberia.Ora.Sql.Ast.OraDirectNodirectIOKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDmlDdlQueryKeyword DmlDdlQueryKeyword(DmlDdlQuery kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a DmlDdlQuery kind. As elsewhere, the kind is forwarded as is
            // and not mapped to another value.
            return new Miberia.Ora.Sql.Ast.OraDmlDdlQueryKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDNFSDisableDirectoryKeyword DNFSDisableDirectoryKeyword(DNFSDisableDirectory kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // Note the casing differs between this factory's DNFS names and the Dnfs names of the
            // next two. Each name is used exactly as declared, so callers must match it.
            return new Miberia.Ora.Sql.Ast.OraDNFSDisableDirectoryKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDnfsSkipDateCacheKeyword DnfsSkipDateCacheKeyword(DnfsSkipDateCache kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraDnfsSkipDateCacheKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDnfsSkipDateCacheReadsizeKeyword DnfsSkipDateCacheReadsizeKeyword(DnfsSkipDateCacheReadsize kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The Readsize variant has its own kind type and its own node type. Its input is not
            // shared with the DnfsSkipDateCache factory above.
            return new Miberia.Ora.Sql.Ast.OraDnfsSkipDateCacheReadsizeKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraDropPreserveKeyword DropPreserveKeyword(DropPreserve kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a DropPreserve kind, using the same two-step metadata pattern
            // as every other method here.
            return new Miberia.Ora.Sql.Ast.OraDropPreserveKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraEditioningOrNonEditionableKeyword EditioningOrNonEditionableKeyword(EditioningOrNonEditionable kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraEditioningOrNonEditionableKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraEnableDisableForceKeyword EnableDisableForceKeyword(EnableDisableForce kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for an EnableDisableForce kind. This is a separate type from the
            // DeleteDisableEnable kinds used earlier, and values of one cannot be passed to the
            // other's factory without a conversion.
            return new Miberia.Ora.Sql.Ast.OraEnableDisableForceKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraEnforcedTrustedKeyword EnforcedTrustedKeyword(EnforcedTrusted kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for an EnforcedTrusted kind. The optional comments are attached
            // through the metadata, not set on the node afterwards.
            return new Miberia.Ora.Sql.Ast.OraEnforcedTrustedKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraErrorCodeErrorIndexKeyword ErrorCodeErrorIndexKeyword(ErrorCodeErrorIndex kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraErrorCodeErrorIndexKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The parameter type is written with its full AnsiSql namespace. This picks the
        /// ErrorNullDefault enum from Miberia.AnsiSql.AST, because both AST namespaces are in
        /// scope. The Ora leaf is still built with the Oracle language service.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword ErrorNullDefaultKeyword(ErrorNullDefault kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraExtendNoExtendKeyword ExtendNoExtendKeyword(ExtendNoExtend kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for an ExtendNoExtend kind. No comments argument means
            // default(Comments) flows into the metadata.
            return new Miberia.Ora.Sql.Ast.OraExtendNoExtendKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraFirstAllKeyword FirstAllKeyword(FirstAll kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraFirstAllKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraFirstOrLastKeyword FirstOrLastKeyword(FirstOrLast kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // FirstOrLast and the FirstAll kind above are distinct types, each with its own
            // factory and its own node type.
            return new Miberia.Ora.Sql.Ast.OraFirstOrLastKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraFollowsPrecedesKeyword FollowsPrecedesKeyword(FollowsPrecedes kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraFollowsPrecedesKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraForceValidateKeyword ForceValidateKeyword(ForceValidate kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a ForceValidate kind. The local metadata is not read again
            // after the constructor call.
            return new Miberia.Ora.Sql.Ast.OraForceValidateKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The parameter type has the same simple name as this method. In a type position C# looks
        /// up types only, so the name resolves to a type and not to this method group.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraForCompressKeyword ForCompressKeyword(ForCompressKeyword kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The constructed node is OraForCompressKeyword, named with its full namespace. It is
            // not the parameter's type, even though the simple names overlap.
            return new Miberia.Ora.Sql.Ast.OraForCompressKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraForwardReverseKeyword ForwardReverseKeyword(ForwardReverse kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraForwardReverseKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraFullLeftRightKeyword FullLeftRightKeyword(FullLeftRight kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a FullLeftRight kind. The value passes through unmodified.
            return new Miberia.Ora.Sql.Ast.OraFullLeftRightKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraGlobalOrLocalKeyword GlobalOrLocalKeyword(GlobalOrLocal kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a GlobalOrLocal kind, using the same metadata steps as the
            // rest of the file.
            return new Miberia.Ora.Sql.Ast.OraGlobalOrLocalKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The kind type lists its words in the reverse order of the method and node names,
        /// RangeListHash versus HashListRange. The value is still forwarded as is; nothing here
        /// reorders or translates it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraHashListRangeKeyword HashListRangeKeyword(RangeListHash kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraHashListRangeKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The method and its kind type share the name HierFunctionName. The return type is
        /// qualified as OraHierFunctionName, and the parameter resolves through type lookup, which
        /// skips methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraHierFunctionName HierFunctionName(HierFunctionName kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraHierFunctionName(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraHierLeadLagKeyword HierLeadLagKeyword(HierLeadLag kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a HierLeadLag kind. This is separate from the
            // LeadLagFunctionName factory further down, which has its own kind and node types.
            return new Miberia.Ora.Sql.Ast.OraHierLeadLagKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraHighOrLowKeyword HighOrLowKeyword(HighOrLow kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraHighOrLowKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraIdentifierOrIdKeyword IdentifierOrIdKeyword(IdentifierOrId kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for an IdentifierOrId kind. Like every factory here, it returns
            // the node directly, never null.
            return new Miberia.Ora.Sql.Ast.OraIdentifierOrIdKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword IgnoreErrorNullKeyword(IgnoreErrorNull kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // IgnoreErrorNull here and the ErrorNullDefault kind above are separate types, each
            // with its own node type.
            return new Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraIgnoreKeepKeyword IgnoreKeepKeyword(IgnoreKeep kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraIgnoreKeepKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The kind type is named ImmediateOrDeffered while the node and method use
        /// ImmediateOrDeferred. Callers must use the kind type's name as declared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraImmediateOrDeferredKeyword ImmediateOrDeferredKeyword(ImmediateOrDeffered kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraImmediateOrDeferredKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraIncludeOrExcludeKeyword IncludeOrExcludeKeyword(IncludeOrExclude kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraIncludeOrExcludeKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraIncrementDecrementKeyword IncrementDecrementKeyword(IncrementDecrement kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for an IncrementDecrement kind. No arithmetic or mapping is
            // applied to the kind.
            return new Miberia.Ora.Sql.Ast.OraIncrementDecrementKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraInsertingDeletingUpdatingKeyword InsertingDeletingUpdatingKeyword(InsertingDeletingUpdating kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraInsertingDeletingUpdatingKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraInternalExternalKeyword InternalExternalKeyword(InternalExternal kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraInternalExternalKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraIsAsKeyword IsAsKeyword(IsAs kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for an IsAs kind. The metadata carries the Oracle language
            // services and the comments for this node.
            return new Miberia.Ora.Sql.Ast.OraIsAsKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraKeepDropKeyword KeepDropKeyword(KeepDrop kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraKeepDropKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraKeepNoneDefaultKeyword KeepNoneDefaultKeyword(KeepNoneDefault kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraKeepNoneDefaultKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraKeepRecycleDefaultKeyword KeepRecycleDefaultKeyword(KeepRecycleDefault kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraKeepRecycleDefaultKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// This is the general keyword factory. Its name matches the Keyword kind type, while the
        /// node it builds is OraKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraKeyword Keyword(Keyword kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // A new OraKeyword is built for any Keyword value. Unlike the paired factories above,
            // the kind type is not limited to two or three words by its name.
            return new Miberia.Ora.Sql.Ast.OraKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLeadLagFunctionName LeadLagFunctionName(LeadLagFunctionName kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLeadLagFunctionName(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The method name says LengthSemantic while its kind type is LengthSemantics. The value is
        /// forwarded unchanged to OraLengthSemanticKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLengthSemanticKeyword LengthSemanticKeyword(LengthSemantics kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLengthSemanticKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLevelDepthKeyword LevelDepthKeyword(LevelDepth kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLevelDepthKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLevelParentKeyword LevelParentKeyword(LevelParent kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLevelParentKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLittleBigKeyword LittleBigKeyword(LittleBig kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLittleBigKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLobsTablesKeyword LobsTablesKeyword(LobsTables kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLobsTablesKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLocatorOrValueKeyword LocatorOrValueKeyword(LocatorOrValue kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLocatorOrValueKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The kind type here is the plural LockModeKeywords, while the node built is the singular
        /// OraLockModeKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLockModeKeyword LockModeKeyword(LockModeKeywords kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLockModeKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLogfileNologfileKeyword LogfileNologfileKeyword(LogfileNologfile kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLogfileNologfileKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// The method, its kind type and the node's simple name suffix coincide, as with
        /// ForCompressKeyword. The parameter type again resolves through type-only lookup.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraLoggingClauseKeyword LoggingClauseKeyword(LoggingClauseKeyword kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraLoggingClauseKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraMapOrOrderKeyword MapOrOrderKeyword(MapOrOrder kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a MapOrOrder kind. The pattern is unchanged: a default local,
            // then CreateEmitMetadata by reference, then the constructor.
            return new Miberia.Ora.Sql.Ast.OraMapOrOrderKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraMasterLocalKeyword MasterLocalKeyword(MasterLocal kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraMasterLocalKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraMemberOrStaticKeyword MemberOrStaticKeyword(MemberOrStatic kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraMemberOrStaticKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraMetadataNoneKeyword MetadataNoneKeyword(MetadataNone kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a MetadataNone kind. The node's own EmitMetadata is distinct
            // from that kind value.
            return new Miberia.Ora.Sql.Ast.OraMetadataNoneKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraMonitoringNoMonitoringKeyword MonitoringNoMonitoringKeyword(MonitoringNoMonitoring kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            return new Miberia.Ora.Sql.Ast.OraMonitoringNoMonitoringKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraMutableImmutableKeyword MutableImmutableKeyword(MutableImmutable kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // The node is built for a MutableImmutable kind. Each call yields its own object.
            return new Miberia.Ora.Sql.Ast.OraMutableImmutableKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }

        /// <summary>
        /// This is the last factory in the file. It builds the NoBadDiscardLogfile node the same
        /// way as the others, with no extra checks or steps.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Ora.Sql.Ast.OraNoBadDiscardLogfileKeyword NoBadDiscardLogfileKeyword(NoBadDiscardLogfile kind, Comments comments = default)
        {
            EmitMetadata metadata = default;
            // As with every method here, the comments and OraLanguageServices.Instance go into the
            // metadata, and the kind goes directly to the constructor.
            return new Miberia.Ora.Sql.Ast.OraNoBadDiscardLogfileKeyword(kind, ref CreateEmitMetadata(OraLanguageServices.Instance, comments, ref metadata));
        }
    }
}
