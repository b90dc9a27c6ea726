/*
 * An immutable value that carries one member path string as a replacer's local context.
 */
namespace Miberia.Snow.T12ToSnow;

public readonly struct TdCastJsonExtractValueMemberPathLocalContext(string memberPath)
{
    public string MemberPath { get; } = memberPath;
}
