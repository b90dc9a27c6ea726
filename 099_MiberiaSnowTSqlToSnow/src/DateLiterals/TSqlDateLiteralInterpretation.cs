/*
 * Carries one parsed reading of a date literal: its kind, its shape, the separator character, and
 * the date and time text. Like a positional record, it is compared and hashed by value over those
 * five fields. IsoText and AutoReadsItAlike are both computed from the stored fields, and neither
 * one takes part in equality.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Miberia.Snow.Common;
using TParser =  Miberia.Transact.Parser;
using System.Linq;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

public readonly struct TSqlDateLiteralInterpretation
    : IEquatable<TSqlDateLiteralInterpretation>
{
	private readonly TSqlDateLiteralKind kind;
	private readonly TSqlDateLiteralShape shape;
	private readonly char separator;
	private readonly string dateText;
	private readonly string timeText;

	public TSqlDateLiteralInterpretation(
		TSqlDateLiteralKind Kind
		, TSqlDateLiteralShape Shape
		, char Separator
		, string DateText
		, string TimeText
	)
	{
		kind = Kind;
		shape = Shape;
		separator = Separator;
		dateText = DateText;
		timeText = TimeText;
	}

	public TSqlDateLiteralKind Kind
	{
		get => kind;
		init => kind = value;
	}

	public TSqlDateLiteralShape Shape
	{
		get => shape;
		init => shape = value;
	}

	public char Separator
	{
		get => separator;
		init => separator = value;
	}

	public string DateText
	{
		get => dateText;
		init => dateText = value;
	}

	public string TimeText
	{
		get => timeText;
		init => timeText = value;
	}

	/// <summary>
	/// A null DateText gives null whatever TimeText holds. Otherwise the two parts are joined with
	/// nothing between them, and a null TimeText adds nothing. So DateText "d" gives "d" with
	/// TimeText null and "dt" with TimeText "t".
	/// </summary>
	internal string IsoText => DateText == null ? null : DateText + TimeText;

	/// <summary>
	/// True only for YearFirst with '-' or YearLast with '/'. The crossed pairs, YearFirst with '/'
	/// and YearLast with '-', give false, as does every other shape.
	/// </summary>
	internal bool AutoReadsItAlike =>
		(Shape == TSqlDateLiteralShape.YearFirst && Separator == '-')
		|| (Shape == TSqlDateLiteralShape.YearLast && Separator == '/');

	public override string ToString()
	{
		var builder = new StringBuilder();
		builder.Append(nameof(TSqlDateLiteralInterpretation));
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
		builder.Append("Kind = ").Append(Kind.ToString());
		builder.Append(", Shape = ").Append(Shape.ToString());
		// In a default instance the separator is '\0', which is written out as that control
		// character rather than skipped.
		builder.Append(", Separator = ").Append(Separator.ToString());
		builder.Append(", DateText = ").Append((object)DateText);
		builder.Append(", TimeText = ").Append((object)TimeText);
		return true;
	}

	public static bool operator !=(TSqlDateLiteralInterpretation left, TSqlDateLiteralInterpretation right) => !(left == right);

	public static bool operator ==(TSqlDateLiteralInterpretation left, TSqlDateLiteralInterpretation right) => left.Equals(right);

	public override int GetHashCode()
	{
		// Uses the same multiply-and-add fold as the decision struct, over kind, shape, separator
		// and both texts in that order. Null texts hash as 0.
		const int factor = -1521134295;
		int hash = EqualityComparer<TSqlDateLiteralKind>.Default.GetHashCode(kind);
		hash = hash * factor + EqualityComparer<TSqlDateLiteralShape>.Default.GetHashCode(shape);
		hash = hash * factor + EqualityComparer<char>.Default.GetHashCode(separator);
		hash = hash * factor + EqualityComparer<string>.Default.GetHashCode(dateText);
		hash = hash * factor + EqualityComparer<string>.Default.GetHashCode(timeText);
		return hash;
	}

	public override bool Equals(object obj) => obj is TSqlDateLiteralInterpretation other && Equals(other);

	/// <summary>
	/// Both texts are compared ordinally, and a null text does not equal an empty one, even though
	/// IsoText treats a null TimeText like an empty one.
	/// </summary>
	public bool Equals(TSqlDateLiteralInterpretation other) =>
		EqualityComparer<TSqlDateLiteralKind>.Default.Equals(kind, other.kind)
		&& EqualityComparer<TSqlDateLiteralShape>.Default.Equals(shape, other.shape)
		&& EqualityComparer<char>.Default.Equals(separator, other.separator)
		&& EqualityComparer<string>.Default.Equals(dateText, other.dateText)
		&& EqualityComparer<string>.Default.Equals(timeText, other.timeText);

	public void Deconstruct(
		out TSqlDateLiteralKind Kind
		, out TSqlDateLiteralShape Shape
		, out char Separator
		, out string DateText
		, out string TimeText
	)
	{
		Kind = this.Kind;
		Shape = this.Shape;
		Separator = this.Separator;
		DateText = this.DateText;
		TimeText = this.TimeText;
	}
}
