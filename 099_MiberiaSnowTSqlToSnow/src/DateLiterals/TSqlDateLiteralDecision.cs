/*
 * Holds one immutable outcome for a date literal: an action, a replacement text and three flags.
 * Equality and hashing use all five fields. The positional constructor, init accessors and
 * Deconstruct copy the shape of a positional record by hand, so object initializers and
 * with-expressions write through the init setters into the readonly fields. IsActionable looks
 * only at the action, so a decision with action Leave is not actionable whatever its flags say.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Miberia.Snow.Common;
using TParser =  Miberia.Transact.Parser;
using System.Linq;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

public readonly struct TSqlDateLiteralDecision
    : IEquatable<TSqlDateLiteralDecision>
{
	private readonly TSqlDateLiteralAction action;
	private readonly string text;
	private readonly bool usesTwoDigitYearCutoff;
	private readonly bool breaks;
	private readonly bool dependsOnDateOrder;

	/// <summary>
	/// Only the action and text are required. The three flags default to false, so new(action,
	/// text) gives a decision with no cutoff, break or date-order dependence.
	/// </summary>
	public TSqlDateLiteralDecision(
		TSqlDateLiteralAction Action
		, string Text
		, bool UsesTwoDigitYearCutoff = false
		, bool Breaks = false
		, bool DependsOnDateOrder = false
	)
	{
		action = Action;
		text = Text;
		usesTwoDigitYearCutoff = UsesTwoDigitYearCutoff;
		breaks = Breaks;
		dependsOnDateOrder = DependsOnDateOrder;
	}

	public TSqlDateLiteralAction Action
	{
		get => action;
		init => action = value;
	}

	public string Text
	{
		get => text;
		init => text = value;
	}

	public bool UsesTwoDigitYearCutoff
	{
		get => usesTwoDigitYearCutoff;
		init => usesTwoDigitYearCutoff = value;
	}

	public bool Breaks
	{
		get => breaks;
		init => breaks = value;
	}

	public bool DependsOnDateOrder
	{
		get => dependsOnDateOrder;
		init => dependsOnDateOrder = value;
	}

	/// <summary>
	/// Text is empty rather than null here, so default(TSqlDateLiteralDecision), whose text is
	/// null, never equals NoAction under Equals.
	/// </summary>
	internal static readonly TSqlDateLiteralDecision NoAction =
		new(TSqlDateLiteralAction.Leave, string.Empty);

	internal bool IsActionable => Action != TSqlDateLiteralAction.Leave;

	/// <summary>
	/// For NoAction this produces TSqlDateLiteralDecision { Action = Leave, Text = ,
	/// UsesTwoDigitYearCutoff = False, Breaks = False, DependsOnDateOrder = False }. PrintMembers
	/// always returns true, so the space before the closing brace is always written.
	/// </summary>
	public override string ToString()
	{
		var builder = new StringBuilder();
		builder.Append(nameof(TSqlDateLiteralDecision));
		builder.Append(" { ");
		if (PrintMembers(builder))
		{
			builder.Append(' ');
		}
		builder.Append('}');
		return builder.ToString();
	}

	private bool PrintMembers(StringBuilder builder)
	{
		builder.Append("Action = ").Append(Action.ToString());
		// A null text is written as nothing, so it prints the same as an empty text.
		builder.Append(", Text = ").Append((object)Text);
		builder.Append(", UsesTwoDigitYearCutoff = ").Append(UsesTwoDigitYearCutoff.ToString());
		builder.Append(", Breaks = ").Append(Breaks.ToString());
		builder.Append(", DependsOnDateOrder = ").Append(DependsOnDateOrder.ToString());
		return true;
	}

	public static bool operator !=(TSqlDateLiteralDecision left, TSqlDateLiteralDecision right) => !(left == right);

	public static bool operator ==(TSqlDateLiteralDecision left, TSqlDateLiteralDecision right) => left.Equals(right);

	public override int GetHashCode()
	{
		// Folds each field's hash in declaration order by multiply-and-add with this constant, and
		// int overflow wraps. A null text hashes as 0, so the hash stays consistent with Equals.
		const int factor = -1521134295;
		int hash = EqualityComparer<TSqlDateLiteralAction>.Default.GetHashCode(action);
		hash = hash * factor + EqualityComparer<string>.Default.GetHashCode(text);
		hash = hash * factor + EqualityComparer<bool>.Default.GetHashCode(usesTwoDigitYearCutoff);
		hash = hash * factor + EqualityComparer<bool>.Default.GetHashCode(breaks);
		hash = hash * factor + EqualityComparer<bool>.Default.GetHashCode(dependsOnDateOrder);
		return hash;
	}

	public override bool Equals(object obj) => obj is TSqlDateLiteralDecision other && Equals(other);

	/// <summary>
	/// Text uses the default string comparer, which is ordinal and case-sensitive, so two decisions
	/// whose texts differ only in case are unequal.
	/// </summary>
	public bool Equals(TSqlDateLiteralDecision other) =>
		EqualityComparer<TSqlDateLiteralAction>.Default.Equals(action, other.action)
		&& EqualityComparer<string>.Default.Equals(text, other.text)
		&& EqualityComparer<bool>.Default.Equals(usesTwoDigitYearCutoff, other.usesTwoDigitYearCutoff)
		&& EqualityComparer<bool>.Default.Equals(breaks, other.breaks)
		&& EqualityComparer<bool>.Default.Equals(dependsOnDateOrder, other.dependsOnDateOrder);

	public void Deconstruct(
		out TSqlDateLiteralAction Action
		, out string Text
		, out bool UsesTwoDigitYearCutoff
		, out bool Breaks
		, out bool DependsOnDateOrder
	)
	{
		Action = this.Action;
		Text = this.Text;
		UsesTwoDigitYearCutoff = this.UsesTwoDigitYearCutoff;
		Breaks = this.Breaks;
		DependsOnDateOrder = this.DependsOnDateOrder;
	}
}
