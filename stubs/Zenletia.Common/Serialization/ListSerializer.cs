// Part of the replacement of Zenletia.Common.Serialization (maker's framework, not in the first commit): the
// delegate of List<T> written as one object through SerializerContext.Write and read back with Read
// (085 SignatureSymbolKey writes its List<string>/List<bool> that way and reads `(List<string>)ctx.Read()`;
// 099, 125 and 211 do the same with lists of strings, ints, keys and nodes). One delegate serves every
// closed List<T>: it writes the element type, the count and each item as an object.
using System.Collections;

namespace Zenletia.Common.Serialization;

internal sealed class ListSerializer : ISerializerDelegate
{
    public long Key => 0x5072696d4c697374L; // "PrimList"

    public Type Type => typeof(List<>);

    public void Write(object value, SerializerContext ctx)
    {
        var list = (IList)value;
        ctx.Writer.Write(value.GetType().GetGenericArguments()[0].AssemblyQualifiedName);
        ctx.WritePacked((uint)list.Count);
        foreach (var item in list)
            ctx.Write(item);
    }

    public object Read(SerializerContext ctx)
    {
        var itemType = System.Type.GetType(ctx.Reader.ReadString(), throwOnError: true);
        int count = (int)ctx.ReadPacked();
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType), count);
        ctx.Created(list);
        for (int i = 0; i < count; i++)
            list.Add(ctx.Read());
        return list;
    }
}
