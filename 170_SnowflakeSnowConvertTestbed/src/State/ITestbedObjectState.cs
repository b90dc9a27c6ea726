using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// An object the testbed state records in one of its object collections (a table or a constraint
/// source): what it is named, its code unit and artifacts, and the constraints it leaves unsolved.
/// </summary>
internal interface ITestbedObjectState
{
    string Object { get; }

    string ObjectType { get; }

    string CodeUnitId { get; }

    string ArtifactsPath { get; }

    IEnumerable<UnsolvedConstraint> ExtractUnsolvedConstraints();

    /// <summary>Whether this object's type declares constraints that ETL loads inherit.</summary>
    bool IsEtlConstraintSource => SpecDefaults.IsEtlConstraintSource(ObjectType);

    /// <summary>
    /// A branch id unique across the state: the object's code unit id (its name when it has none,
    /// since names repeat across routines) and the object-local branch id, as "object:branch".
    /// </summary>
    string BranchGlobalId(int branchId) =>
        (string.IsNullOrEmpty(CodeUnitId) ? Object : CodeUnitId) + ":" + branchId.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
