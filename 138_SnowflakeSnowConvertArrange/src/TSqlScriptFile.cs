namespace Snowflake.SnowConvert.Arrange;

/*
Detecting a .script.sql file by its name.
*/
public static class TSqlScriptFile
{
  public static bool IsScriptFile(string? path)
  {
    if (string.IsNullOrEmpty(path))
    {
      return false;
    }

    // Compared without regard to case, so ".SCRIPT.SQL" also counts.
    return path.EndsWith(".script.sql", StringComparison.OrdinalIgnoreCase);
  }
}
