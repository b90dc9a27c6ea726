/*
 * Turns one custom issue into a three-column row: code, description and instance count, in that
 * order. DocxRow fills these values into the template cells from left to right.
 */
using System.Collections.Generic;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

public class ConversionRemarkRow : DocxRow
{
    public ConversionRemarkRow(CustomIssueItem customIssueItem)
    {
        CustomIssueItem = customIssueItem;
    }

    protected CustomIssueItem CustomIssueItem { get; }
    public override IList<string> GetAsList()
    {
        return new List<string>
        {
            CustomIssueItem.ErrorCode,
            CustomIssueItem.Description,
            CustomIssueItem.Instances.ToString(),
        };
    }
}
