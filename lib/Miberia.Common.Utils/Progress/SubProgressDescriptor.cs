namespace Miberia.Common.Utils.Progress;

/// <summary>
/// One part of a <see cref="CompoundProgressDescriptor"/>: a descriptor and its weight in the
/// whole.
/// </summary>
public class SubProgressDescriptor
{
    public SubProgressDescriptor(float unitWeight, IProgressDescriptor progressDescriptor)
    {
        if (unitWeight < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(unitWeight), "A progress weight cannot be negative.");
        }

        UnitWeight = unitWeight;
        ProgressDescriptor = progressDescriptor ?? throw new ArgumentNullException(nameof(progressDescriptor));
    }

    public float UnitWeight { get; }

    public IProgressDescriptor ProgressDescriptor { get; }
}
