/*
 * Holds the name of the node whose routine characteristics are being commented.
 */
namespace Miberia.Snow.T12ToSnow;

public struct CommentRoutineCharacteristicsLocalContext
{
    public string NodeName { get; set; }
}
