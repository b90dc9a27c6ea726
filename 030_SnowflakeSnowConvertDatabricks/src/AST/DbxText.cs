/*
 * A free-text token whose value is its text. It can be made implicitly from a string through
 * DbxEmit, and it compares structurally by exact text. The exported serializer rebuilds it through
 * a private empty constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Free text token
/// </summary>
public class DbxText : DbxAtom, IUnfixedAtom
{
    internal DbxText(
        string value,
        ref AtomMetadata md)
        : base(value, ref md)
    {
    }

    internal DbxText(
        string value,
        ref EmitMetadata md)
        : base(value, ref md)
    {
    }

    /// <summary>
    /// Private empty constructor; within this class it is used only by Serializer.CreateObject.
    /// </summary>
    private DbxText()
    {
    }

    /// <inheritdoc />
    protected override Atom.Flag Flags => Atom.Flag.Unfixed;

    /// <summary>
    /// Implicit casting from <see cref="string"/> to <see cref="DbxText"/>.
    /// Calls <see cref="DbxEmit.Text"/>.
    /// </summary>
    public static implicit operator DbxText(string name) => CreateFrom(name);

    /// <inheritdoc />
    public override string GetName()
    {
        return Text;
    }

    /// <inheritdoc />
    public override bool SEquals(IAst other)
    {
        // Ordinal, case-sensitive comparison limited to other DbxText nodes; a DbxName with the
        // same text does not match.
        return other is DbxText text && text.Text == Text;
    }

    private static DbxText CreateFrom(string name)
    {
        // Passes default metadata, so text cast from a string carries no source position
        // information.
        return DbxEmit.Instance.Text(name, default);
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override int AstType => DbxConstants.Text;

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Computed once per type, during static initialization.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Atom.Serializer<DbxText>
    {
        protected override DbxText CreateObject(SerializerContext ctx) => new DbxText();

        public override long Key => uniqueKey;
    }
    private const long uniqueKey = 638309937992766900L;
}
