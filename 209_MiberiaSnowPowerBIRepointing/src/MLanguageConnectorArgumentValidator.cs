namespace Miberia.Snow.PowerBIRepointing;

public class MLanguageConnectorArgumentValidator
{
    /// <summary>
    /// Checks whether the specified arguments are only the server and database name (in that order).
    /// </summary>
    /// <param name="arguments">The list of arguments to check.</param>
    /// <returns>Returns true if the only arguments are the server and database name (in that order). Returns false otherwise.</returns>
    public static bool AreOnlyServerAndDbNamesPresent(params object[] arguments)
    {
        // Expects exactly one params element, which must itself be the argument list.
        if (arguments == null || arguments.Length != 1)
        {
            return false;
        }

        if (arguments[0] is not List<object> argumentValues)
        {
            return false;
        }

        // Needs exactly two entries, server then database; any extra connector option makes this
        // false.
        if (argumentValues.Count != 2)
        {
            return false;
        }

        // Every entry must be a string, so a record or null in either position fails the check.
        foreach (var argumentValue in argumentValues)
        {
            if (argumentValue is not string)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// If the arguments are (in that order): a string signifying the server name and a string signifying the database name, returns true and sets
    /// serverName to the name of the server and dnName to the name of the database.
    /// If the arguments do not follow the above format, returns false and sets serverName and dbName to empty strings.
    /// </summary>
    /// <param name="arguments">A list of object arguments that are expected to be the above mentioned format.</param>
    /// <param name="serverName">When this function succeeds, will be set to the server name.</param>
    /// <param name="dbName">When this function succeeds, will be set to the database name.</param>
    /// <returns>Returns true on success, false on failure.</returns>
    public static bool TryGetServerAndDbNames(List<object> arguments, out string serverName, out string dbName)
    {
        serverName = string.Empty;
        dbName = string.Empty;
        // The list arrives as the single params element, which is the shape the check above
        // expects. The out values stay empty strings on failure.
        if (AreOnlyServerAndDbNamesPresent(arguments))
        {
            // Safe to cast because the check proved both entries are strings.
            serverName = (string) arguments[0];
            dbName = (string) arguments[1];
            return true;
        }
        return false;
    }
}
