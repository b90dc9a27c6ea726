using System.Text;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// One translated file read by <see cref="SsisTaskGraphParser"/>: its tasks, each with the text
/// before it, and the text after the last task. Rendering puts the file back together, so text
/// outside the tasks is kept byte for byte.
/// </summary>
/// <param name="Path">The file's path.</param>
/// <param name="Tasks">The tasks in file order.</param>
/// <param name="Trailer">The text after the last task (the whole text when there are no tasks).</param>
/// <param name="ConfigNormalized">Whether parsing rewrote a CONFIG literal, so the file must be written again.</param>
internal sealed record SsisTaskGraphFile(
    string Path,
    List<SsisTaskNode> Tasks,
    string Trailer,
    bool ConfigNormalized = false)
{
    /// <summary>A file without tasks, kept as it is.</summary>
    public static SsisTaskGraphFile Unparsed(string path, string sql) => new(path, new List<SsisTaskNode>(), sql);

    /// <summary>Whether the file's text changes when it is rendered.</summary>
    public bool Dirty => ConfigNormalized || Tasks.Any(task => task.Dirty);

    public string Render()
    {
        var builder = new StringBuilder();
        foreach (var task in Tasks)
        {
            builder.Append(task.Preamble);
            builder.Append(task.Render());
        }
        return builder.Append(Trailer).ToString();
    }
}
