/*
 * Answers assessment key lookups from one inventory of fields that the imported calculators
 * contribute. The inventory is built on the first lookup and then cached, so the summary passed on
 * that first call decides every later value until IAssessmentComponent.Clear runs. Clear resets
 * the cache, the dynamic model and each calculator. Calculators run in ascending Index order, and
 * the first field seen for a key wins, with keys compared case-insensitively.
 * TryEnumerateInventory is simply forwarded to the dynamic model provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Assessment writer model
/// </summary>
[Export(typeof(IAssessmentWriterModel))]
public class AssessmentWriterModel : IAssessmentWriterModel, IAssessmentComponent
{
	private readonly IAssessmentDynamicWriterModel dynamicModelProvider;
	private readonly IEnumerable<IAssessmentCalculator> calculators;
	/// <summary>
	/// Null until the first lookup builds it; while it is set, any summary passed later is ignored.
	/// </summary>
	private Dictionary<string, IAssessmentField> inventory;

	[ImportingConstructor]
	public AssessmentWriterModel([ImportMany] IEnumerable<IAssessmentCalculator> calculators,
		IAssessmentDynamicWriterModel dynamicWriterModel)
    {
    	this.calculators = calculators;
    	this.dynamicModelProvider = dynamicWriterModel;
    	this.inventory = null;
    }

    /// <inheritdoc/>
    public IEnumerable<AssessmentReportItem> EnumerateInventory(IAssessmentSummary summary,
    	IEnumerable<IAssessmentKey> keys)
        => from key in keys
    		let value = this.Get(key, summary)
    		select new AssessmentReportItem(key.Key, value);

    /// <inheritdoc/>
    public void EnumerateInventory<T>(IAssessmentSummary summary, IEnumerable<T> keys, Action<T, string> predicate)
    	where T : IAssessmentKey
    {
    	foreach (var key in keys)
    	{
    		var value = this.Get(key, summary);
    		predicate(key, value);
    	}
    }

    /// <inheritdoc/>
    public bool TryEnumerateInventory<T>(ReportKind reportKind, IAssessmentModeModel model, out IEnumerable<T> fields)
    	where T : class, IReportField
    	=> this.dynamicModelProvider.TryGetFields<T>(reportKind, model, out fields);

    /// <inheritdoc/>
    public bool TryGetCalculator<T>(out T calculator)
    	where T : class, IAssessmentCalculator
    {
    	try
    	{
    		// First throws when no calculator is of type T, or when the sequence is empty, and the
    		// catch turns that into a false result.
    		calculator = this.calculators.First(item => item is T) as T;
    		return true;
    	}
    	catch (Exception)
    	{
    		calculator = default;
    		return false;
    	}
    }

    /// <inheritdoc/>
    public string Get(IAssessmentKey key, IAssessmentSummary summary)
    {
    	// The key's DefaultValue is returned when no calculator produced a field for it.
    	var value = key.DefaultValue;
    	if (GetInventory(summary).TryGetValue(key.Key, out var field))
    	{
    		value = field.Value;
    	}

    	return value;
    }

    /// <inheritdoc/>
    public string Get(string key, IAssessmentSummary summary)
    {
    	// Unlike the overload above, a missing key yields an empty string.
    	return GetInventory(summary).TryGetValue(key, out var field) ? field.Value : string.Empty;
    }

    void IAssessmentComponent.Clear()
    {
    	// Setting this back to null makes the next lookup recompute from whatever summary it is
    	// given.
    	this.inventory = null;
    	this.dynamicModelProvider.Clear();
    	foreach (var calculator in calculators)
    	{
    		calculator.Clear();
    	}
    }

    private Dictionary<string, IAssessmentField> GetInventory(IAssessmentSummary summary)
    {
    	return this.inventory ??= CreateInventory(summary);
    }

    private Dictionary<string, IAssessmentField> CreateInventory(IAssessmentSummary summary)
    {
    	var results = new Dictionary<string, IAssessmentField>(StringComparer.OrdinalIgnoreCase);
    	// With TryAdd, a lower-Index calculator's field shadows later ones, so "Total" from Index
    	// 1 beats "TOTAL" from Index 2.
    	foreach (var calculator in this.calculators.OrderBy(calculator => calculator.Index))
    	{
    		foreach (var field in calculator.Calculate(summary))
    		{
    			results.TryAdd(field.Key, field);
    		}
    	}

    	return results;
    }
}
