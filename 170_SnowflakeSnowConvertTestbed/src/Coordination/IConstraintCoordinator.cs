/*
 * Contract that takes the table states of one cluster and returns the shared-key groups found
 * among them, as single-column and as composite groups.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

internal interface IConstraintCoordinator
{
    IReadOnlyList<SharedKeyGroup> Coordinate(IReadOnlyList<TestbedTableState> clusterMembers);

    IReadOnlyList<CompositeSharedKeyGroup> CoordinateComposite(IReadOnlyList<TestbedTableState> clusterMembers);
}
