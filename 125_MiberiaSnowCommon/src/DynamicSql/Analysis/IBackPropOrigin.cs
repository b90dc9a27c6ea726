/*
 * Exposes the integer id of the assignment a back-propagated value came from.
 */
namespace Miberia.Snow.Common.DynamicSql.Analysis;

public interface IBackPropOrigin
{
    int OriginAssignmentId { get; }
}
