/*
 * Builds Markdown table items from the assessment model, and each item renders itself as table
 * rows.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IMarkdownTableCalculator
{
    public IEnumerable<IMarkdownTableItem> GetTableItems(IAssessmentModeModel model);
}
