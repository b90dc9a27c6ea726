/*
 * Creates token nodes for the RS SQL tree: each public method pairs a kind value with emit
 * metadata, built from RSLanguageServices.Instance and optional comments, and hands both to the
 * node's constructor. CreateEmitMetadata returns that metadata by ref, and the result is passed on
 * by ref without being copied into a new variable. The private constructor also points the shared
 * comma separator factory at the ANSI SQL emitter.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Comma = Miberia.AnsiSql.AST.SqlComma;
using Dot = Miberia.AnsiSql.AST.SqlDot;

namespace Miberia.RS.Sql.Ast;

public partial class RSEmit : Emit
{

    /// <summary>
    /// With no access modifier this constructor is private, so RSEmit instances can only be created
    /// from inside the class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    RSEmit()
    {
        // NewSeparator is a static delegate shared by all code using SeparatorFactory<Comma>. Each
        // time an RSEmit is constructed it replaces that delegate, so Comma separators requested
        // afterward are made on demand by the ANSI SQL emitter's Comma() rather than by this
        // dialect.
        SeparatorFactory<Comma>.NewSeparator = () => Miberia.AnsiSql.AST.SqlEmit.Instance.Comma();
    }

    /// <summary>
    /// Comments may be omitted; its default value is then passed to CreateEmitMetadata. The same
    /// pattern of kind, metadata and constructor repeats in every factory method below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSLinesOrFieldsKeyword LinesOrFieldsKeyword(RSLinesOrFieldsKeywords kind, Comments comments = default) => new RSLinesOrFieldsKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSObjectPrivilegeKeyword ObjectPrivilegeKeyword(RSObjectPrivilegeKeywords kind, Comments comments = default) => new RSObjectPrivilegeKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSOnOffOrTrueFalseKeyword OnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeywords kind, Comments comments = default) => new RSOnOffOrTrueFalseKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    /// <summary>
    /// Unlike the keyword factories, Operator and Punctuator take the shared Operator and
    /// Punctuator kinds rather than RS-specific enums, but still produce RS nodes with RS language
    /// services attached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSOperator Operator(Operator kind, Comments comments = default) => new RSOperator(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSPunctuator Punctuator(Punctuator kind, Comments comments = default) => new RSPunctuator(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSRestrictedOrUnrestrictedKeyword RestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeywords kind, Comments comments = default) => new RSRestrictedOrUnrestrictedKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSSensitiveOrInsensitiveKeyword SensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeywords kind, Comments comments = default) => new RSSensitiveOrInsensitiveKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSSerializableOrSnapshotKeyword SerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeywords kind, Comments comments = default) => new RSSerializableOrSnapshotKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSTableOrSchemaKeyword TableOrSchemaKeyword(RSTableOrSchemaKeywords kind, Comments comments = default) => new RSTableOrSchemaKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSTableOrTablesKeyword TableOrTablesKeyword(RSTableOrTables kind, Comments comments = default) => new RSTableOrTablesKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSTypeAliasKeyword TypeAliasKeyword(RSTypeAlias kind, Comments comments = default) => new RSTypeAliasKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    [ExcludeFromCodeCoverage]
    public RSUnloadOptionKeyword UnloadOptionKeyword(RSUnloadOptionKeywords kind, Comments comments = default) => new RSUnloadOptionKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));

    /// <summary>
    /// The kind is not checked here, so any value, even one outside the enum's named members, goes
    /// straight to the RSYesOrNoKeyword constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSYesOrNoKeyword YesOrNoKeyword(RSYesOrNoKeywords kind, Comments comments = default) => new RSYesOrNoKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, out EmitMetadata emitMetadata));
}
