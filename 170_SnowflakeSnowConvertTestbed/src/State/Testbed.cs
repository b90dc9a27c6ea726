using System.Runtime.CompilerServices;
using MessagePack;
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.State;
#nullable enable
/// <summary>
/// The columns <c>ChildColumns</c> are semantically a foreign key that overwhelmingly references
/// <c>ParentTable</c>. <c>MissFraction</c> is the fraction of distinct child values that had no parent row.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record AntiJoinProbeBindingState
{
	[Key(0)]
	public string ParentTable { get; init; } = string.Empty;

	[Key(1)]
	public IReadOnlyList<string> ChildColumns { get; init; } = Array.Empty<string>();

	[Key(2)]
	public IReadOnlyList<string> ParentColumns { get; init; } = Array.Empty<string>();

	/// <summary>
	/// Lies between 0 and 1, as the share of distinct child values without a parent row.
	/// </summary>
	[Key(3)]
	public double MissFraction { get; init; }

	[Key(4)]
	public bool NullAware { get; init; }
}
[MessagePackObject(AllowPrivate = true)]
internal sealed record AntiJoinState
{
	[Key(0)]
	public string FkColumn { get; init; } = string.Empty;

	[Key(1)]
	public string ParentReference { get; init; } = string.Empty;

	[Key(2)]
	public double AntiJoinFraction { get; init; }
}
internal static class BindingTypeCompatibility{
	private enum Category
	{
		Unknown,
		Boolean,
		Integer,
		Number,
		String,
		Date
	}
	/// <summary>
	/// Whether a value of the child column could be stored in the parent column — every child
	/// value that doesn't fit is a cross-table probe that never matches. A column with no
	/// inferable type matches anything.
	/// </summary>
	internal static bool CanHold(ColumnState child, ColumnState parent)
	{
		var childKind = Of(child);
		var parentKind = Of(parent);
		// A String child and an untyped side never disqualify a reference, so only typed
		// non-string children are checked against the parent.
		if (childKind is Category.Unknown || childKind is Category.String || parentKind is Category.Unknown)
		{
			return true;
		}
		// Boolean and Date children match only the same category; an Integer child fits a Number
		// parent only when that parent cannot hold fractions.
		return childKind switch
		{
			Category.Integer => parentKind is Category.Integer || (parentKind is Category.Number && !CanBeFractional(parent)),
			Category.Number => parentKind is Category.Integer or Category.Number,
			_ => childKind == parentKind,
		};
	}
	/// <summary>
	/// The first foreign-key mismatch in declaration order that disqualifies the
	/// reference; pairs with a missing column are skipped.
	/// </summary>
	internal static (ColumnState Child, ColumnState Parent)? FirstMismatch(TestbedTableState child, IReadOnlyList<string> childColumns, TestbedTableState parent, IReadOnlyList<string> parentColumns)
	{
		// Extra names on the longer list are ignored, so a two-column child against a one-column
		// parent checks only the first pair.
		var pairs = Math.Min(childColumns.Count, parentColumns.Count);
		for (var i = 0; i < pairs; i++)
		{
			var childColumn = child.FindColumn(childColumns[i]);
			if (childColumn is null)
			{
				continue;
			}
			var parentColumn = parent.FindColumn(parentColumns[i]);
			if (parentColumn is null)
			{
				continue;
			}
			if (!CanHold(childColumn, parentColumn))
			{
				return (childColumn, parentColumn);
			}
		}
		return null;
	}
	/// <summary>
	/// Arms are tested in order, so a column flagged both IsInteger and IsNumber counts as Integer.
	/// </summary>
	private static Category Of(ColumnState column) => column switch
	{
		{ IsBoolean: true } => Category.Boolean,
		{ IsInteger: true } => Category.Integer,
		{ IsNumber: true } => Category.Number,
		{ IsString: true } => Category.String,
		{ IsDate: true } => Category.Date,
		_ => Category.Unknown,
	};
	private static bool CanBeFractional(ColumnState column)
	{
		// A missing precision means the declared type is unbounded and may carry fractions; a
		// scale of zero or less (or no scale) with a precision counts as whole-number only.
		return column.Precision is null || column.Scale is > 0;
	}
}
[MessagePackObject(AllowPrivate = true)]
internal sealed record CheckConstraintState
{
	[Key(0)]
	public string Raw { get; init; } = string.Empty;

	[Key(1)]
	public ExprState? Root { get; init; }

	[Key(2)]
	public IReadOnlyList<PredicateDiagnosticState>? Diagnostics { get; init; }
}
[MessagePackObject(AllowPrivate = true)]
internal sealed record ClusterState
{
	[Key(0)]
	public int ClusterId { get; init; }

	[Key(1)]
	public IReadOnlyList<string> Members { get; init; } = Array.Empty<string>();

	[Key(2)]
	public IReadOnlyList<SharedKeyGroup> SharedKeys { get; init; } = Array.Empty<SharedKeyGroup>();

	[Key(3)]
	public IReadOnlyList<ClusterTemporalAlignment> TemporalAlignments { get; init; } = Array.Empty<ClusterTemporalAlignment>();

	[Key(4)]
	public IReadOnlyList<ExclusionConstraintGroup> ExclusionConstraints { get; init; } = Array.Empty<ExclusionConstraintGroup>();

	[Key(5)]
	public IReadOnlyList<CompositeSharedKeyGroup> CompositeSharedKeys { get; init; } = Array.Empty<CompositeSharedKeyGroup>();
}
[MessagePackObject(AllowPrivate = true)]
internal sealed record ClusterTemporalAlignment
{
	[Key(0)]
	public string Table { get; init; } = string.Empty;

	[Key(1)]
	public string ColumnDeb { get; init; } = string.Empty;

	[Key(2)]
	public string ColumnFin { get; init; } = string.Empty;

	/// <summary>
	/// Null when no spanning column applies to this period pair.
	/// </summary>
	[Key(3)]
	public string? MustSpan { get; init; }
}
