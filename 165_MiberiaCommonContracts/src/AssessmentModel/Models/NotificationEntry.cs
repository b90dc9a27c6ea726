/*
 * Carries a notification code with its argument strings and an optional project, file, line and
 * column position. The args are flattened into one separated string for output and for ToString.
 */
using Miberia.Common.AssessmentModel.Models;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

/// <summary>
///     This is a model entry containing Notifications.
/// </summary>
public class NotificationEntry
{
    public const char ArgsSeparator = '¢';

    public NotificationEntry(string code, string[] args, string projectId = null, string fileId = null, int? line = null, int? column = null)
    {
        Code = code;
        Args = args;
        FileId = fileId;
        ProjectId = projectId;
        Line = line;
        Column = column;
    }

    /// <summary>
    /// With no args, an empty array is passed, so NotificationArgs yields an empty string.
    /// </summary>
    public NotificationEntry(string code, string projectId = null, string fileId = null, int? line = null, int? column = null)
        : this(code, new string[] { }, projectId, fileId, line, column)
    {
    }

    public string Code { get; }
    public string[] Args { get; }
    public string FileId { get; }
    public string ProjectId { get; }
    public int? Line { get; }
    public int? Column { get; }

    /// <summary>
    /// Any separator inside an argument becomes '_' so the joined string stays splittable. For
    /// example, args { "a¢b", "c" } give "a_b¢c".
    /// </summary>
    public string NotificationArgs => string.Join(
        ArgsSeparator, Args.Select(x => x.Replace(ArgsSeparator, '_')));

    public override string ToString()
    {
        return $"NotificationEntry=(Code={Code}, Args={NotificationArgs}, FileId={FileId}, ProjectId={ProjectId}, Line={Line}, Column={Column})";
    }
}
