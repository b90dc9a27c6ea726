namespace Snowflake.SnowConvert.Databases.Utils;
public static class SnowflakeMessagesInterpreter
{
    /// <summary>
    /// Determines whether an object-creation statement result reports the object
    /// now exists: the result mentions "created", or, when <c>allowAlreadyExists</c>
    /// is set, "already exists" for a statement that met a pre-existing object.
    /// </summary>
    public static bool ObjectCreationResultIndicatesSuccess(string? result, bool allowAlreadyExists = true)
    {
        if (result == null)
        {
            return false;
        }

        return result.Contains("created")
               || (allowAlreadyExists && result.Contains("already exists"));
    }
}
