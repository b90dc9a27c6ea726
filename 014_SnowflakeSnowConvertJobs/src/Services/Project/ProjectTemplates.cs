/*
 * Holds the ignore-file text that project creation writes at the project root. It keeps local
 * config, environment, temporary, generated report and OS files out of version control.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Project;

internal static class ProjectTemplates
{
    /// <summary>
    /// A property, so the text is built again on each read. No newline follows the last entry.
    /// </summary>
    public static string GitIgnore => "# Local configuration (not shared with team)\n" +
        ".scai/config/project.local.yml\n" +
        ".scai/config/plugin.local.yml\n" +
        ".scai/config/profiles.local.yaml\n" +
        "\n" +
        "# Local Data Exchange Worker config\n" +
        ".scai/config/dew_configuration.toml\n" +
        "\n" +
        "# Environment files\n" +
        ".env\n" +
        ".env.local\n" +
        "\n" +
        "# Temporary files\n" +
        "*.tmp\n" +
        "*.bak\n" +
        "\n" +
        "# Midway entry review files (scai code adopt)\n" +
        ".midway/\n" +
        "\n" +
        "# Generated assessment report PDF (sibling of assessment/multi_report.html)\n" +
        "assessment/*.pdf\n" +
        "\n" +
        "# OS files\n" +
        ".DS_Store\n" +
        "Thumbs.db";
}
