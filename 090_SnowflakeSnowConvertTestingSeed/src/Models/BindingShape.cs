namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>Shape of a shell variable binding.</summary>
internal enum BindingShape
{
    /// <summary>
    /// Names are persisted or matched by value, so renaming a member changes behavior.
    /// </summary>
    Scalar,
    Block,
    Eval,
}
