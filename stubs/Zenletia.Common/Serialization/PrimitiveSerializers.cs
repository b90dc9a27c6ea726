// Part of the replacement of Zenletia.Common.Serialization (maker's framework, not in the first commit): the
// delegates of the plain values serializers write through SerializerContext.Write and read back with Read
// (196/038 Scope writes its name as `ctx.Write(scopeName)` and reads `(string)ctx.Read()`; 196 ScopeRef
// writes a bool). Every Serializer knows them, whatever its MEF container exports.
namespace Zenletia.Common.Serialization;

internal static class PrimitiveSerializers
{
    internal static readonly ISerializerDelegate[] All =
    {
        new ValueSerializer<bool>(0x5072696d426f6f6cL, (v, ctx) => ctx.Writer.Write(v), ctx => ctx.Reader.ReadBoolean()),
        new ValueSerializer<int>(0x5072696d49333220L, (v, ctx) => ctx.Writer.Write(v), ctx => ctx.Reader.ReadInt32()),
        new ValueSerializer<long>(0x5072696d49363420L, (v, ctx) => ctx.Writer.Write(v), ctx => ctx.Reader.ReadInt64()),
        new ValueSerializer<double>(0x5072696d44626c20L, (v, ctx) => ctx.Writer.Write(v), ctx => ctx.Reader.ReadDouble()),
        new ObjectSerializer<string>(0x5072696d53747220L, (v, ctx) => ctx.Writer.Write(v), ctx => ctx.Reader.ReadString()),
        new ListSerializer(),
    };
}
