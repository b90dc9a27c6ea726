namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of a JointConstraint's kind (TABLE.md jointConstraints rows). Wire
/// form is the snake_case string (repo convention for enum-like constant
/// records).
/// </summary>
public static class TestbedJointConstraintKinds
{
    /// <summary>
    /// Snake_case tokens; a new kind needs a matching value on every side that reads these rows.
    /// </summary>
    public const string ProductMagnitude = "product_magnitude";
    public const string DateSpan = "date_span";
}
