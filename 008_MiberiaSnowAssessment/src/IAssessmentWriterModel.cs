/*
 * Reads report data for writers. It can enumerate inventory entries for a set of keys, fetch a
 * single value by key object or by key string, get typed rows for a report kind, and locate a
 * registered calculator of a given class type. The Try methods report through their bool result
 * whether anything was found.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;
using static System.Net.Mime.MediaTypeNames;

namespace Miberia.Snow.Assessment;

public interface IAssessmentWriterModel : IAssessmentComponent
{
    IEnumerable<AssessmentReportItem> EnumerateInventory(IAssessmentSummary summary, IEnumerable<IAssessmentKey> keys);
    void EnumerateInventory<T>(IAssessmentSummary summary, IEnumerable<T> keys, Action<T, string> predicate) where T : IAssessmentKey;

    bool TryEnumerateInventory<T>(ReportKind reportKind, IAssessmentModeModel model, out IEnumerable<T> fields) where T : class, IReportField;
    bool TryGetCalculator<T>(out T calculator) where T : class, IAssessmentCalculator;

    string Get(IAssessmentKey key, IAssessmentSummary summary);
    string Get(string key, IAssessmentSummary summary);
}
