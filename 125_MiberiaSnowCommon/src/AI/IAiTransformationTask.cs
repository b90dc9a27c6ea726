/*
 * Declares one operation that tries an AI transformation and returns nothing.
 */
namespace Miberia.Snow.Common.AI;

public interface IAiTransformationTask
{
    void TryTransformWithAi();
}
