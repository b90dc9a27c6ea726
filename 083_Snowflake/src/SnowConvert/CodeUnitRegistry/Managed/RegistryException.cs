using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// An error of the managed registry engine. Interop.Managed.cs turns it into the
/// <see cref="ScaiError"/> that the generated bindings return, so callers see it as
/// <see cref="ScaiException"/> with the same <see cref="ErrorCode"/> numbers the native engine used.
/// </summary>
internal sealed class RegistryException : Exception
{
    public RegistryException(ErrorCode code, string message, string? id = null, Exception? inner = null)
        : base(message, inner)
    {
        Code = code;
        Id = id;
    }

    public ErrorCode Code { get; }

    public string? Id { get; }

    public ErrorInfo ToErrorInfo() => new() { Code = (int)Code, Message = Message, Id = Id };
}

public partial class ScaiError
{
    [System.Runtime.InteropServices.Marshalling.CustomMarshaller(typeof(ScaiError), System.Runtime.InteropServices.Marshalling.MarshalMode.Default, typeof(Marshaller))]
    public static class MarshallerMeta
    {
    }

    /// <summary>An error value carrying <paramref name="info"/> as its info JSON (see ErrorInfo).</summary>
    internal static ScaiError From(ErrorInfo info) => new()
    {
        info_json = new Utf8String(JsonSerializer.Serialize(info)),
    };
}

public partial class ResultUtf8StringScaiError
{
    // The generated file of this type has its Marshaller but not the MarshallerMeta its attribute names.
    [System.Runtime.InteropServices.Marshalling.CustomMarshaller(typeof(ResultUtf8StringScaiError), System.Runtime.InteropServices.Marshalling.MarshalMode.Default, typeof(Marshaller))]
    public static class MarshallerMeta
    {
    }
}
