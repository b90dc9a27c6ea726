/*
 * Chooses between the plain database name and its bindable form wrapped in <% %>;
 * GetDatabaseName(true) returns "<%AIM_DB%>", and false returns "AIM_DB".
 */
namespace Miberia.Snow.Constants;

public static class UdfHelperConstants
{
    public const string DatabaseName = "AIM_DB";
    public const string BindableDatabaseName = "<%AIM_DB%>";
    public const string HelpersFolderName = "UDF Helpers";

    public static string GetDatabaseName(bool generateBindableFormat)
        => generateBindableFormat
            ? BindableDatabaseName
            : DatabaseName;
}
