/*
 * Represents the Spark ALTER TABLE action RECOVER PARTITIONS as an immutable tree node made of two
 * keyword children, RECOVER and PARTITIONS. The public constructors reject null keywords, while
 * the serializer rebuilds nodes through an overload that skips that check. The keywords are
 * exposed as slots 0 and 1, and the serializer and Replace handle them in that same order. The
 * node has no variable content, so Copy takes only a tracker source and the Builder holds no
 * members.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
#pragma warning disable 1591 //missing doc comment

[GrammarElement("RECOVER PARTITIONS", true, false)]
[Category("DDL Content", true, false)]
public class SparkRecoverPartitions : SqlAlterTableAction {

	public readonly SparkKeyword Recover;
	public readonly SqlKeyword Partitions;

	public const string NodeName = "RecoverPartitions";
	private static readonly Nil InitToken = SparkLanguageServices.InitToken;

	#region Construction
	/// <summary>
	/// MemberValidation runs inside the constructor chain, so a null keyword throws before the base
	/// constructor runs. Otherwise it returns true, so recover is always passed on unchanged.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SparkRecoverPartitions(SparkKeyword recover, SqlKeyword partitions) : this(MemberValidation(recover, partitions)? recover: default(SparkKeyword), partitions, 0) { }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static private bool MemberValidation(SparkKeyword recover, SqlKeyword partitions) {
		// Recover is checked first, so when both keywords are null the exception names Recover.
		var nullMember =
			(recover == null)? "Recover" :
			(partitions == null)? "Partitions" :
            null;

		if (nullMember != null) throw new ArgumentNullException(nullMember, "SparkRecoverPartitions must not contain null members.");

		return true;
	}

	/// <summary>
	/// This overload does no validation and is used by the serializer; its int parameter is unused
	/// and only gives it a distinct signature.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkRecoverPartitions(SparkKeyword recover, SqlKeyword partitions, int __filler) : base(0) {
		// Reading the static field makes sure InitToken is initialized before the fields are set.
		_ = InitToken;

		this.Recover = recover;
		this.Partitions = partitions;
	}

	/// <summary>
	/// This validating overload also takes the source position by reference and passes false for
	/// isError.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SparkRecoverPartitions(SparkKeyword recover, SqlKeyword partitions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(recover, partitions)? recover: default(SparkKeyword), partitions) { }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkRecoverPartitions(ref LocationInfo locationInfo, SparkKeyword recover, SqlKeyword partitions) : base(ref locationInfo, false) {
		_ = InitToken;

		this.Recover = recover;
		this.Partitions = partitions;
	}

	/// <summary>
	/// The remaining constructors set no keywords. The overload taking only a LocationInfo marks
	/// the node as an error and backs the factory's CreateErrorNode.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkRecoverPartitions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal SparkRecoverPartitions(Sequence<PlainAtom> text) : base(text) {
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal SparkRecoverPartitions(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkRecoverPartitions(PlainAtom node) : base(node) {
		_ = InitToken;
	}
	#endregion

	#region Structural
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType {
		get { return SparkConstants.RecoverPartitions; }
	}

	/// <summary>
	/// Slot 0 is Recover and slot 1 is Partitions; any other index throws, which matches a
	/// SlotCount of 2.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		if (index == 0) {
			return slot.Fill(this.Recover);
		}
		if (index == 1) {
			return slot.Fill(this.Partitions);
		}
		throw new ArgumentException("Index out of bounds");
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get { return 2; }
	}
	#endregion

	#region Factory

	/// <summary>
	/// The factory is created on first read and then reused from the static field.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<SparkRecoverPartitions, Builder> Factory {
		get { return factory ?? (factory = new Factory1106()); }
	}
	#endregion

	#region Copy Constructor

	/// <summary>
	/// Nothing can be replaced here, so the copy reuses both keyword nodes from this one and is
	/// recorded as a copy through TrackCopy.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SparkRecoverPartitions Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
		var result = SparkEmit.Instance.CreateRecoverPartitions(this.Recover, this.Partitions);
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}
	#endregion

	#region Replacer
	/// <summary>
	/// Unlike Copy, this applies the replacer context to both keywords before building the new
	/// node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		return SparkEmit.Instance.CreateRecoverPartitions(ctx.Apply(this.Recover), ctx.Apply(this.Partitions));
	}
	#endregion

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public override LanguageServices Services {
		get { return SparkLanguageServices.Instance; }
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class Factory1106 : Factory<SparkRecoverPartitions, Builder> {
		protected override SparkRecoverPartitions CreateErrorNode(ref LocationInfo location) {
			return new SparkRecoverPartitions(ref location);
		}
		protected override SparkRecoverPartitions CreateErrorNode(Sequence<PlainAtom> text) {
			return new SparkRecoverPartitions(text);
		}
		public override Builder CreateBuilder(SparkRecoverPartitions node) {
			return new Builder(node);
		}
	}

	/// <summary>
	/// Key returns uniqueKey, and the children are written and read back as Recover and then
	/// Partitions.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SparkRecoverPartitions> {
		public override long Key => uniqueKey;
		protected override void WriteChildren(SparkRecoverPartitions node, SerializerContext ctx) {
			ctx.Write(node.Recover);
			ctx.Write(node.Partitions);
		}
		protected override SparkRecoverPartitions CreateObject(SerializerContext ctx) {
			// Uses the filler overload, which skips MemberValidation and keeps whatever the stream
			// held.
			return new SparkRecoverPartitions((SparkKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}

	}

	/// <summary>
	/// The builder has no members, so it can only copy its origin or create a fresh node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SparkRecoverPartitions> {
		public Builder(SparkRecoverPartitions origin = default(SparkRecoverPartitions)) : base(origin) {
		}
		public override int TypeId {
			get {
				return SparkConstants.RecoverPartitions;
			}
		}
		protected override SparkRecoverPartitions BuildImpl() {
			// With an origin, the result is a copy of it that carries the builder's copy tracker
			// token.
			if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);

			// Without an origin, only the comments are passed, so the SparkEmit call supplies both
			// keywords; an ArgumentNullException is rethrown through GetMissingMemberException.
			try { return SparkEmit.Instance.RecoverPartitions(this.Comments); } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
		}
	}
	private static Factory1106 factory;
	private const long uniqueKey = 638400411983624110L;
}

#region Serializer

#endregion
#pragma warning restore 1591 //reenable missing doc comment
} // Snowflake.CodeModeling.Spark.Sql.AST
