// Replaces Zenletia.Common.AST.CompoundRef and CompoundRef<T> of the maker's framework (not in the first
// commit): a reference to one node of a parsed source kept in a repository. 092 keeps the package
// specification node in the package symbol (`CompoundRef.Create(repository, origin, node)`, `SpecRef.Get()`)
// and writes it with the symbol; 099 keeps the CREATE TABLE / ALTER TABLE nodes it correlates later. A
// reference names the source by its id and the node by its position among the source's compounds in
// document order (the same in a source read back); it holds the node it was made from, and a reference
// read back finds the node again by loading the source from its repository.
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;

namespace Zenletia.Common.AST;

/// <summary>Makes references to nodes of stored sources.</summary>
public static class CompoundRef
{
    /// <summary>
    /// A reference to <paramref name="node"/> of <paramref name="source"/>, which <paramref name="repository"/> holds.
    /// Throws <see cref="InvalidOperationException"/> when the node is not in the source's tree.
    /// </summary>
    public static CompoundRef<T> Create<T>(Repository repository, AstSource source, T node) where T : Compound
    {
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(node);
        int index = 0;
        foreach (var c in source.Root?.DescendentCompounds(includeSelf: true) ?? [])
        {
            if (ReferenceEquals(c, node))
                return new CompoundRef<T>(repository, source.Id, index, node);
            index++;
        }
        throw new InvalidOperationException($"The {typeof(T).Name} node is not in source '{source.Name}'.");
    }

    /// <summary>Writes and reads every <see cref="CompoundRef{T}"/>: the node's type, the source's id, the node's position.</summary>
    [Export(typeof(ISerializerDelegate))]
    internal sealed class Delegate : ISerializerDelegate
    {
        public long Key => 0x436d70645265665fL; // "CmpdRef_"

        public Type Type => typeof(CompoundRef<>);

        public void Write(object value, SerializerContext ctx)
        {
            var r = (ICompoundRef)value;
            ctx.Writer.Write(r.NodeType.AssemblyQualifiedName);
            ctx.Writer.Write(r.SourceId.Value);
            ctx.Writer.Write(r.Index);
        }

        public object Read(SerializerContext ctx)
        {
            var nodeType = Type.GetType(ctx.Reader.ReadString(), throwOnError: true);
            var sourceId = new UniqueId(ctx.Reader.ReadUInt64());
            int index = ctx.Reader.ReadInt32();
            var refType = typeof(CompoundRef<>).MakeGenericType(nodeType);
            var r = (ICompoundRef)Activator.CreateInstance(refType, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                null, [ctx.Repository, sourceId, index, null], null);
            ctx.Created(r);
            return r;
        }
    }
}

/// <summary>What the serializer reads of a reference, whatever its node type.</summary>
internal interface ICompoundRef
{
    Type NodeType { get; }

    UniqueId SourceId { get; }

    int Index { get; }
}

/// <summary>A reference to a node of type <typeparamref name="T"/> of a stored source.</summary>
public sealed class CompoundRef<T> : ICompoundRef where T : Compound
{
    private readonly Repository repository;
    private readonly UniqueId sourceId;
    private readonly int index;
    private T node;

    internal CompoundRef(Repository repository, UniqueId sourceId, int index, T node)
    {
        this.repository = repository;
        this.sourceId = sourceId;
        this.index = index;
        this.node = node;
    }

    Type ICompoundRef.NodeType => typeof(T);

    UniqueId ICompoundRef.SourceId => sourceId;

    int ICompoundRef.Index => index;

    /// <summary>
    /// The node: the one the reference was made from, or (for a reference read back) the node at its
    /// position in the source, loaded from the repository. Throws <see cref="InvalidOperationException"/>
    /// when the reference has no repository or the source is not there.
    /// </summary>
    public T Get()
    {
        if (node != null)
            return node;
        if (repository == null)
            throw new InvalidOperationException($"The reference to a node of source {sourceId} is not bound to a repository.");
        var source = repository.Retrieve(sourceId) as AstSource
            ?? throw new InvalidOperationException($"Source {sourceId} is not in the repository.");
        var found = source.Root?.DescendentCompounds(includeSelf: true).Skip(index).FirstOrDefault() as T
            ?? throw new InvalidOperationException($"Source {sourceId} has no {typeof(T).Name} node at position {index}.");
        node = found;
        return found;
    }
}
