/*
 * Turns a calculator's data into report fields. Calculate is an iterator, so nothing runs until
 * its result is enumerated. When it runs, SummarizeInformation goes first, then whatever
 * EnumerateFields yields. Unless DisableFieldGeneration is set, it then reflects over public
 * members marked with AssessmentFieldAttribute, methods before properties, and fills each
 * attribute's key and text value.
 */
namespace Miberia.Snow.Assessment;

using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using global::Miberia.Assessment.AssessmentMode.Interfaces;
using System.Reflection;

/// <summary>
/// The report calculator base class.
/// </summary>
public abstract class AssessmentCalculator : IAssessmentCalculator
{
    /// <summary>
    /// Text used in place of a field whose method or property returned null.
    /// </summary>
    private const string ErrorMessage = "Field could not be calculated";

    /// <inheritdoc cref="IAssessmentComponent.Index"/>
    public virtual int Index => 1;
    /// <summary>
    /// Gets a value indicating whether [disable field generation].
    /// </summary>
    /// <value>
    /// <c>true</c> if [disable field generation]; otherwise, <c>false</c>.
    /// </value>
    protected virtual bool DisableFieldGeneration => false;

    /// <inheritdoc cref="IAssessmentCalculator.Calculate"/>
    public IEnumerable<IAssessmentField> Calculate(IAssessmentSummary summary)
    {
        SummarizeInformation(summary);

        foreach (var field in EnumerateFields(summary))
        {
            yield return field;
        }

        // When a subclass turns this on, only the EnumerateFields output is returned and no
        // reflection is done.
        if (this.DisableFieldGeneration)
        {
            yield break;
        }

        // Public methods, inherited ones included, come in the order reflection gives, which .NET
        // does not fix. A method that throws ends the enumeration with the exception wrapped by
        // Invoke.
        foreach (var method in this.GetType().GetMethods())
        {
            if (TryGetAssessmentField(method, summary, out var field))
            {
                yield return field;
            }
        }

        foreach (var property in this.GetType().GetProperties())
        {
            if (TryGetAssessmentField(property, out var field))
            {
                yield return field;
            }
        }
    }

    /// <inheritdoc cref="IAssessmentCalculator.Clear"/>
    public virtual void Clear()
    {

    }

    /// <summary>
    /// Enumerates the fields.
    /// </summary>
    /// <param name="summary">The summary.</param>
    protected virtual IEnumerable<IAssessmentField> EnumerateFields(IAssessmentSummary summary)
    {
        yield break;
    }

    /// <summary>
    /// Calculates the fields.
    /// </summary>
    /// <param name="summary">The summary.</param>
    protected virtual void SummarizeInformation(IAssessmentSummary summary)
    {
    }

    private bool TryGetAssessmentField(PropertyInfo property,
                                       out AssessmentFieldAttribute? field)
    {
        field = property.GetCustomAttribute(typeof(AssessmentFieldAttribute)) as AssessmentFieldAttribute;
        if (field == null)
        {
            return false;
        }

        // A key already set on the attribute is kept; otherwise the property name becomes the key.
        field.Key ??= property.Name;

        var value = property.GetValue(this);

        field.Value = ValueToString(value);

        return true;
    }

    private bool TryGetAssessmentField(MethodInfo method,
                                       IAssessmentSummary summary,
                                       out AssessmentFieldAttribute? field)
    {
        var parameters = method.GetParameters();
        field = method.GetCustomAttribute(
            typeof(AssessmentFieldAttribute)) as AssessmentFieldAttribute;

        // Only a method with exactly one parameter whose type accepts the runtime summary is
        // called. A null summary therefore matches no method.
        if (field == null || parameters.Length != 1 ||
            !parameters[0].ParameterType.IsInstanceOfType(summary))
        {
            return false;
        }

        var arguments = new object[] { summary };
        field.Key ??= method.Name;

        var value = method.Invoke(this, arguments);

        field.Value = ValueToString(value);

        return true;
    }

    private string ValueToString(object? value)
    {
        // Doubles use the invariant culture, so 1.5 prints as "1.5" under any locale. Other values
        // use their own ToString, or an empty string when that returns null.
        return value switch
        {
            null => ErrorMessage,
            double number => number.ToString(CultureInfo.InvariantCulture),
            _ => value.ToString() ?? string.Empty
        };
    }
}
