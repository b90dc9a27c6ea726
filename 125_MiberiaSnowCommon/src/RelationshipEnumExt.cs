/*
 * Maps RelationshipEnum to RelationshipKind. Reads and Writes map by name, and every other value,
 * including undefined ones, becomes None.
 */
namespace Miberia.Snow.Common;

using Miberia.Common.Contracts.AssessmentModel.Enums;

public static class RelationshipEnumExt
{
    public static RelationshipKind ToRelationshipKind(this RelationshipEnum relationship)
    {
        return relationship switch
        {
            RelationshipEnum.Reads => RelationshipKind.Reads,
            RelationshipEnum.Writes => RelationshipKind.Writes,
            _ => RelationshipKind.None
        };
    }
}
