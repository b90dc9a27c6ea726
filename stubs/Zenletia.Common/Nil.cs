// Replaces Zenletia.Common.Nil of the maker's framework (not in the first commit): the unit value
// that static initialisers return ("InitToken") to force a type's static constructor to run.
namespace Zenletia.Common;

/// <summary>A value that carries no information.</summary>
public readonly struct Nil : IEquatable<Nil>
{
    /// <summary>The one value.</summary>
    public static Nil Value => default;

    /// <summary>Same as <see cref="Value"/>; read where the result is not important.</summary>
    public static Nil NotImportant => default;

    public bool Equals(Nil other) => true;
    public override bool Equals(object obj) => obj is Nil;
    public override int GetHashCode() => 0;
    public override string ToString() => "Nil";
}
