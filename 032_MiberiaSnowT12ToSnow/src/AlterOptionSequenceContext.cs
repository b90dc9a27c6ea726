/*
 * Holds the sequence option that an ALTER statement transformation works on.
 */
namespace Miberia.Snow.T12ToSnow;

public struct AlterOptionSequenceContext
{
    public AlterOptionSequenceTransformations Option { get; set; }
}
