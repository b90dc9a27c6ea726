/*
 * Names a report entry by its key and supplies a default value for it.
 */
namespace Miberia.Snow.Assessment;
public interface IAssessmentKey
{
    string Key { get; }
    string DefaultValue { get; }
}
