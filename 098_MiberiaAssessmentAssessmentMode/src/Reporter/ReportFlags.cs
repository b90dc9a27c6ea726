using System;

namespace Miberia.Assessment.AssessmentMode.Reporter;

/// <summary>
/// Values combine bitwise, so one run can select several reports.
/// </summary>
[Flags]
public enum ReportFlags
{
	/// <summary>
	/// No reports will be generated.
	/// </summary>
	None = 0,

	/// <summary>
	/// Only notifications reports will be generated.
	/// </summary>
	Notifications = 1 << 0,

	/// <summary>
	/// Only conversion rate reports will be generated.
	/// </summary>
	ConversionRate = 1 << 1,

	/// <summary>
	/// Only summary reports will be generated.
	/// </summary>
	Summary = 1 << 2,

	/// <summary>
	/// Only inventory of elements reports will be generated.
	/// </summary>
	Elements = 1 << 3,

	/// <summary>
	/// Only customs reports will be generated if any was provided.
	/// </summary>
	Customs = 1 << 4,

	/// <summary>
	/// All reports available will be generated.
	/// </summary>
	All = Notifications | ConversionRate | Summary | Elements | Customs
}
