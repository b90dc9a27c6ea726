/*
 * A name token whose value is its text. It can be made implicitly from a string through DbxEmit,
 * and it counts as structurally equal to another name with identical text. The exported serializer
 * rebuilds it through a private empty constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Database object name token
/// </summary>
public class DbxName : DbxAtom, IUnfixedAtom
{
    internal DbxName(
        string value,
        ref AtomMetadata md)
        : base(value, ref md)
    {
    }

    internal DbxName(
        string value,
        ref EmitMetadata md)
        : base(value, ref md)
    {
    }

    /// <summary>
    /// Private empty constructor; within this class it is used only by Serializer.CreateObject.
    /// </summary>
    private DbxName()
    {
    }

    /// <inheritdoc />
    protected override Atom.Flag Flags => Atom.Flag.Unfixed;

    /// <summary>
    /// Implicit casting from <see cref="string"/> to <see cref="DbxName"/>.
    /// Calls <see cref="DbxEmit.Name"/>.
    /// </summary>
    public static implicit operator DbxName(string name)
    {
        // Passes default metadata, so names cast from strings carry no source position
        // information.
        return DbxEmit.Instance.Name(name, default);
    }

    /// <inheritdoc />
    public override string GetName()
    {
        return Text;
    }

    /// <inheritdoc />
    public override bool SEquals(IAst other)
    {
        // Uses ordinal, case-sensitive string comparison: "Tbl" and "tbl" are not equal, and a
        // DbxText with the same text is not equal either.
        return other is DbxName name && name.Text == Text;
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override int AstType => DbxConstants.Name;

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Computed once per type, during static initialization.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Atom.Serializer<DbxName>
    {
        protected override DbxName CreateObject(SerializerContext ctx) => new DbxName();

        public override long Key => uniqueKey;
    }
    private const long uniqueKey = 638309937992766610L;
}
