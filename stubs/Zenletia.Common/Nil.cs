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

    /// <summary>
    /// Called on a type's InitToken in its constructors (143): reading the static field has already run the
    /// type's static constructor, which is all the call asks for.
    /// </summary>
    public void AssertReady()
    {
    }

    /// <summary>Does nothing: callers read their InitToken through it only to touch it (141 DbxPrettyPrinter).</summary>
    public void Noop()
    {
    }

    public bool Equals(Nil other) => true;
    /// <summary>Every Nil equals every other; node classes compare their InitToken (e.g. with null, which a Nil never is) only to touch it.</summary>
    public static bool operator ==(Nil left, Nil right) => true;
    public static bool operator !=(Nil left, Nil right) => false;
    public override bool Equals(object obj) => obj is Nil;
    public override int GetHashCode() => 0;
    public override string ToString() => "Nil";
}
