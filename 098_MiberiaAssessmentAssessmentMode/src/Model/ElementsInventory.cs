/*
 * Key-part flags start at bit 1, so Category is 2 and Category|FileId is 34; NotificationFilter
 * tests one notification report entry.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Assessment.AssessmentMode.Model;

[Flags]
public enum ElementsEntryKeyParts
{
	None = 0,
	Category = 1 << 1,
	GrammarElement = 1 << 2,
	TopLevelObject = 1 << 3,
	FileType = 1 << 4,
	FileId = 1 << 5,
}

public delegate bool NotificationFilter(Common.AssessmentModel.Report.NotificationReportEntry reportEntry);
