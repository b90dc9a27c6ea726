/*
 * Turns assessment results into report categories. For each compound node it reads the saved
 * assessment status and falls back to the setup default when there is none. It then moves the
 * status to its with-warnings variant when warnings were recorded, and uses the enum value as the
 * category index. For each line it builds a bitmask of the categories present and picks one: the
 * error summary category first, then statuses in precedence order, and otherwise Migrated.
 */
using System;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Decorations;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Categorizers;

public class LanguageNodeCategorizer : INodeCategorizer
{
	/// <summary>
	/// AssessmentStatus has 16 values, so this is 16 and TotalCategoryCount is 18; the summary
	/// indexes below are offset past these.
	/// </summary>
	public static byte AssessmentModeCategoryCount => (byte)Enum.GetValues(typeof(AssessmentStatus)).Length;

	public static int CommonSummaryAddedCategoryCount => 2;

	public static int TotalCategoryCount => AssessmentModeCategoryCount + CommonSummaryAddedCategoryCount;

	public CategoryDefinition CategoryDefinition =>
		new CategoryDefinition.Builder(AssessmentModeCategoryCount, 0, CategoryDefinitionOptions.CategorizeCompound);

	/// <summary>
	/// Both decorations stay null when the categorizer is built without a context; GetNodeWarnings
	/// then reports 0 for every node.
	/// </summary>
	private readonly Decoration<AssessmentStatus>? assessmentDecoration;
	/// <summary>
	/// Read under WarningKey, the same key RegisterWarning increments, so counts saved there drive
	/// the with-warnings step in Categorize.
	/// </summary>
	private readonly WritableDecoration<int>? warningDecoration;
	internal readonly AssessmentSetup assessmentSetup;

	public static int ErrorCategoryIndex => TotalCategoryCount + Summary.ErrorCategoryIndex;
	public static int CommentCategoryIndex => TotalCategoryCount + Summary.CommentCategoryIndex;

	public LanguageNodeCategorizer(IAssessmentContext? context, AssessmentSetup assessmentSetup)
	{
		assessmentDecoration = context?.CurrentItem.SourceBuilder.GetDecoration<AssessmentStatus>(8176725760532571836);
		warningDecoration = context?.CurrentItem.SourceBuilder.GetDecoration<int>(WarningDecoration.WarningKey);
		this.assessmentSetup = assessmentSetup;
	}

	public void Categorize(ICompound node, ref CompoundCategory category)
	{
		category = default;
		if (!assessmentDecoration.HasAssessmentDecoration(node, out var assessmentStatus))
		{
			assessmentStatus = assessmentSetup.DefaultNodeStatus;
		}

		if (!node.IsError)
		{

			// Error nodes keep their status; for example, Failed (3) with one warning becomes
			// FailedWithWarnings (13), which is the category index used.
			assessmentStatus = ReviewWarningsAssociated(node, assessmentStatus);
		}

		byte categoryIndex = (byte)assessmentStatus;

		category.CategoryIndex = categoryIndex;
		category.OverrideChildrenCategory = false;

		category.Options = GetCategoryOptions(node);
	}

	public void Categorize(in AmbiguousLineInfo lineInfo, out LineCategory category)
	{
		// The mask starts with the comment category's flag, then bit i is set for each category i
		// whose count on this line is above zero.
		uint statusAsFlag = ((short)(TotalCategoryCount + Summary.CommentCategoryIndex)).ToByteFlagValue();

		category = default;
		for (int i = 0; i < TotalCategoryCount; i++)
		{
			// Only bits below TotalCategoryCount are tested.
			if (lineInfo[(short)i] > 0) statusAsFlag = (uint)(statusAsFlag | (1 << i));
		}

		SetLineCategory(ref category, ref statusAsFlag);
	}

	private CompoundCategoryOptions GetCategoryOptions(ICompound node)
	{
		// ?? binds tighter than ?:, so a null list yields None; a node matches by the simple name
		// of its runtime type.
		var options = assessmentSetup.RequiredObjectDetails?.Contains(node.GetType().Name) ?? false
			? CompoundCategoryOptions.CounterWard
			: CompoundCategoryOptions.None;

		return options;
	}

	public int GetNodeWarnings(ICompound node)
	{
		if (warningDecoration is null || !warningDecoration.TryGetValue(node, out int numberOfWarnings))
		{
			return 0;
		}

		return numberOfWarnings;
	}

	private AssessmentStatus ReviewWarningsAssociated(ICompound node, AssessmentStatus status)
	{
		// Statuses with no variant listed below, such as Ignored, Stubbed or ones that already
		// carry warnings, are returned unchanged.
		if (GetNodeWarnings(node) > 0)
		{
			switch (status)
			{
				case AssessmentStatus.Migrated:
					return AssessmentStatus.MigratedWithWarnings;
				case AssessmentStatus.EmbeddedMigrated:
					return AssessmentStatus.EmbeddedMigratedWithWarnings;
				case AssessmentStatus.NotSupported:
					return AssessmentStatus.NotSupportedWithWarnings;
				case AssessmentStatus.EmbeddedNotSupported:
					return AssessmentStatus.EmbeddedNotSupportedWithWarnings;
				case AssessmentStatus.Failed:
					return AssessmentStatus.FailedWithWarnings;
				case AssessmentStatus.EmbeddedFailed:
					return AssessmentStatus.EmbeddedFailedWithWarnings;
			}
		}

		return status;
	}

	private static void SetLineCategory(ref LineCategory category, ref uint statusAsFlag)
	{
		// The error category wins over every status and is the only one marked as summarized;
		// otherwise the first flagged status in precedence order is used.
		if (!TrySetLineCategory(ref statusAsFlag, (short)ErrorCategoryIndex, ref category, true))
		{
			foreach (var status in AssessmentStatusExtensions.AssessmentStatusesWithPrecedence)
			{
				if (TrySetLineCategory(ref statusAsFlag, (short)status, ref category))
				{
					return;
				}
			}

			// No flagged status matched, so the line falls back to index 1, which is Migrated.
			category = new(1, false);
		}
	}

	private static bool TrySetLineCategory(ref uint assessmentStatusAsFlag, short testingAssessmentStatus, ref LineCategory category, bool summarize = false)
	{
		if ((assessmentStatusAsFlag & testingAssessmentStatus.ToByteFlagValue()) != 0)
		{
			category = new LineCategory(testingAssessmentStatus, summarize);

			return true;
		}

		return false;
	}
}
