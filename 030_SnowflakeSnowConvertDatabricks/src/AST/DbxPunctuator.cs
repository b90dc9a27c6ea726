/*
 * A punctuation token that stores its Punctuator enum value as a 16-bit kind and derives its text
 * from that kind through EnumValues.ToText. It can be made implicitly from the enum through
 * DbxEmit. Structural equality compares only the kind. The exported serializer rebuilds instances
 * through a private empty constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Punctuator token
/// </summary>
public class DbxPunctuator : DbxAtom
{
    /// <summary>
    /// The text is never passed in separately; it always comes from the kind.
    /// </summary>
    internal DbxPunctuator(Punctuator kind, ref EmitMetadata md) :
        base(EnumValues.ToText(kind), (int)kind, ref md)
    { }

    internal DbxPunctuator(Punctuator kind, ref AtomMetadata md) :
        base(EnumValues.ToText(kind), (int)kind, ref md)
    { }

    private DbxPunctuator()
    { }

    /// <inheritdoc />
    protected override Atom.Flag Flags => Atom.Flag.Unfixed;

    /// <summary>
    /// Implicit casting from <see cref="Punctuator"/> to <see cref="DbxPunctuator"/>.
    /// Calls <see cref="DbxEmit.Punctuator"/>.
    /// </summary>
    public static implicit operator DbxPunctuator(Punctuator value)
    {
        return DbxEmit.Instance.Punctuator(value, default);
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override int AstType => DbxConstants.Punctuator;

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    private static readonly int nodeIndex = GetNodeIndex();

    /// <summary>
    /// The kind of punctuator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Snowflake.SnowConvert.Databricks.AST.Punctuator Kind => (Snowflake.SnowConvert.Databricks.AST.Punctuator)kind;

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override int IntKind =>
        kind;

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // The value is narrowed to ushort, so values above 65535 wrap. Text is computed only when
        // getText is true; otherwise the method returns null.
        kind = (ushort)value;
        return getText ? EnumValues.ToText((Snowflake.SnowConvert.Databricks.AST.Punctuator)kind) : null;
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        // Compares kinds, not text, so two punctuators of the same kind are equal whatever their
        // metadata.
        return other is DbxPunctuator punctuator && punctuator.kind == kind;
    }

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<DbxPunctuator>
    {
        protected override DbxPunctuator CreateObject(SerializerContext ctx) => new DbxPunctuator();

        public override long Key => uniqueKey;
    }
    /// <summary>
    /// Backing store for Kind and IntKind; it is written by SetKind.
    /// </summary>
    private ushort kind;
    private const long uniqueKey = 638309937992766770L;
}
