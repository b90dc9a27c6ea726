using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Comma = Miberia.AnsiSql.AST.SqlComma;
using Dot = Miberia.AnsiSql.AST.SqlDot;
using static Zenletia.Common.AST.EmitFactory;

namespace Miberia.RS.Sql.Ast;

public partial class RSEmit : Emit
{
    /// <summary>
    /// The single shared instance; its static initialization is what installs the comma hook, so
    /// the hook is not in place until RSEmit is first used.
    /// </summary>
    public static readonly RSEmit Instance = new();

    /// <summary>
    /// The constructor is private, so Instance is the only way to get an emitter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    RSEmit()
    {
        // The constructor sets a process-wide static hook, so any comma separator built through
        // SeparatorFactory<Comma> after Instance is first touched comes from the ANSI SQL emitter,
        // not from this dialect. Creating a second RSEmit would overwrite the hook again.
        SeparatorFactory<Comma>.NewSeparator = () => Miberia.AnsiSql.AST.SqlEmit.Instance.Comma();
    }

    /// <summary>
    /// Every factory here follows one pattern: the node gets its kind plus metadata built from the
    /// current EmitContext and the given comments, which default to none.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSLinesOrFieldsKeyword LinesOrFieldsKeyword(RSLinesOrFieldsKeywords kind, Comments comments = default) => new RSLinesOrFieldsKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSObjectPrivilegeKeyword ObjectPrivilegeKeyword(RSObjectPrivilegeKeywords kind, Comments comments = default) => new RSObjectPrivilegeKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSOnOffOrTrueFalseKeyword OnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeywords kind, Comments comments = default) => new RSOnOffOrTrueFalseKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    /// <summary>
    /// Operators and punctuators take the shared Operator and Punctuator kinds rather than
    /// dialect-specific enums, but are still wrapped in dialect node types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSOperator Operator(Operator kind, Comments comments = default) => new RSOperator(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSPunctuator Punctuator(Punctuator kind, Comments comments = default) => new RSPunctuator(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSRestrictedOrUnrestrictedKeyword RestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeywords kind, Comments comments = default) => new RSRestrictedOrUnrestrictedKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSSensitiveOrInsensitiveKeyword SensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeywords kind, Comments comments = default) => new RSSensitiveOrInsensitiveKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSSerializableOrSnapshotKeyword SerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeywords kind, Comments comments = default) => new RSSerializableOrSnapshotKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSTableOrSchemaKeyword TableOrSchemaKeyword(RSTableOrSchemaKeywords kind, Comments comments = default) => new RSTableOrSchemaKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSTableOrTablesKeyword TableOrTablesKeyword(RSTableOrTables kind, Comments comments = default) => new RSTableOrTablesKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSTypeAliasKeyword TypeAliasKeyword(RSTypeAlias kind, Comments comments = default) => new RSTypeAliasKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSUnloadOptionKeyword UnloadOptionKeyword(RSUnloadOptionKeywords kind, Comments comments = default) => new RSUnloadOptionKeyword(kind, CreateEmitMetadata(EmitContext, comments));

    [ExcludeFromCodeCoverage]
    public RSYesOrNoKeyword YesOrNoKeyword(RSYesOrNoKeywords kind, Comments comments = default) => new RSYesOrNoKeyword(kind, CreateEmitMetadata(EmitContext, comments));
}
