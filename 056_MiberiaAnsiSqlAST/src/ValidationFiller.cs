// Added: the first commit uses this type (in this part and its callers) but does not hold it; written
// from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>
/// Tells apart the constructor overloads of a node: Validated after the members were checked, Filler
/// for callers (serializer, copies) that pass members known to be valid. Constructors that take it hand
/// it on to the base constructors' int filler argument, so it converts to and from int.
/// </summary>
public readonly struct ValidationFiller
{
    private readonly int value;

    private ValidationFiller(int value)
    {
        this.value = value;
    }

    public static ValidationFiller Validated => new ValidationFiller(0);

    public static ValidationFiller Filler => new ValidationFiller(1);

    public static implicit operator int(ValidationFiller filler) => filler.value;

    /// <summary>The int fillers the derived nodes pass (0) read as <see cref="Validated"/>.</summary>
    public static implicit operator ValidationFiller(int value) => new ValidationFiller(value);

    public override string ToString() => value == 0 ? nameof(Validated) : nameof(Filler);
}
