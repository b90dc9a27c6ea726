/*
 * Represents a Spark ALTER TABLE action that sets the storage location of one partition, as an
 * immutable tree node with three children: the partition clause, the SET keyword and the location.
 * The public constructors check that no child is null, while the serializer rebuilds nodes through
 * a protected overload that skips that check. GetSlot exposes the children in a fixed order, and
 * the serializer and Replace visit them in that same order. Changes go through Copy or the nested
 * Builder, and both let only the partition and the location be replaced.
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

[GrammarElement("PARTITION SET LOCATION", true, false)]
[Category("DDL Content", true, false)]
public class SparkPartitionSetLocation : SqlAlterTableAction {

	public readonly SparkPartitionClause Partition;
	public readonly SqlKeyword Set;
	public readonly SparkLocation Location;

	public const string NodeName = "PartitionSetLocation";
	private static readonly Nil InitToken = SparkLanguageServices.InitToken;

	#region Construction
	/// <summary>
	/// Validation runs as an argument expression in the constructor chain, so a null child throws
	/// ArgumentNullException before the base constructor runs. MemberValidation either throws or
	/// returns true, so the conditional always passes the given partition on.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SparkPartitionSetLocation(SparkPartitionClause partition, SqlKeyword set, SparkLocation location) : this(MemberValidation(partition, set, location)? partition: default(SparkPartitionClause), set, location, 0) { }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static private bool MemberValidation(SparkPartitionClause partition, SqlKeyword set, SparkLocation location) {
		// Children are checked in declaration order and only the first null one is named; for
		// example, with both Set and Location null, the exception names Set.
		var nullMember =
			(partition == null)? "Partition" :
			(set == null)? "Set" :
			(location == null)? "Location" :
            null;

		if (nullMember != null) throw new ArgumentNullException(nullMember, "SparkPartitionSetLocation must not contain null members.");

		return true;
	}

	/// <summary>
	/// This overload does no validation. Its unused int parameter only separates its signature from
	/// the validating one, and the serializer calls it directly with 0.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkPartitionSetLocation(SparkPartitionClause partition, SqlKeyword set, SparkLocation location, int __filler) : base(0) {
		// Reading the static field makes sure InitToken, taken from
		// SparkLanguageServices.InitToken, is initialized before the instance fields are filled
		// in.
		_ = InitToken;

		this.Partition = partition;
		this.Set = set;
		this.Location = location;
	}

	/// <summary>
	/// Runs the same validation as above, but also records the source position through the
	/// LocationInfo passed by reference and passes false for isError.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SparkPartitionSetLocation(SparkPartitionClause partition, SqlKeyword set, SparkLocation location, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partition, set, location)? partition: default(SparkPartitionClause), set, location) { }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkPartitionSetLocation(ref LocationInfo locationInfo, SparkPartitionClause partition, SqlKeyword set, SparkLocation location) : base(ref locationInfo, false) {
		_ = InitToken;

		this.Partition = partition;
		this.Set = set;
		this.Location = location;
	}

	/// <summary>
	/// The constructors below leave all three children null. The overload taking only a
	/// LocationInfo passes true for isError, and the factory uses it and the text overload to build
	/// error nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkPartitionSetLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal SparkPartitionSetLocation(Sequence<PlainAtom> text) : base(text) {
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal SparkPartitionSetLocation(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SparkPartitionSetLocation(PlainAtom node) : base(node) {
		_ = InitToken;
	}
	#endregion

	#region Structural
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType {
		get { return SparkConstants.PartitionSetLocation; }
	}

	/// <summary>
	/// Index 0 is Partition, 1 is Set and 2 is Location; any other index throws, so callers must
	/// stay below SlotCount.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
		case 0:
			return slot.Fill(this.Partition);
		case 1:
			return slot.Fill(this.Set);
		case 2:
			return slot.Fill(this.Location);
		default:
			throw new ArgumentException("Index out of bounds");
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get { return 3; }
	}
	#endregion

	#region Factory

	/// <summary>
	/// The factory is created on first access and then reused from the static field declared at the
	/// end of the class.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<SparkPartitionSetLocation, Builder> Factory {
		get { return factory ?? (factory = new Factory1105()); }
	}
	#endregion

	#region Copy Constructor

	/// <summary>
	/// A null argument keeps the current child, so Copy(location: newLocation) keeps Partition and
	/// Set and replaces only Location; the SET keyword cannot be replaced here. The new node comes
	/// from SparkEmit and is registered as a copy of this node through TrackCopy.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SparkPartitionSetLocation Copy(SparkPartitionClause partition = default(SparkPartitionClause), SparkLocation location = default(SparkLocation), ICopyTrackerTokenSource trackerTokenSource = null) {
		var result = SparkEmit.Instance.CreatePartitionSetLocation(partition ?? this.Partition, this.Set, location ?? this.Location);
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}
	#endregion

	#region Replacer
	/// <summary>
	/// Rebuilds the node with the context applied to each child in slot order, including the SET
	/// keyword, which Copy never replaces.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		return SparkEmit.Instance.CreatePartitionSetLocation(ctx.Apply(this.Partition), ctx.Apply(this.Set), ctx.Apply(this.Location));
	}
	#endregion

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public override LanguageServices Services {
		get { return SparkLanguageServices.Instance; }
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class Factory1105 : Factory<SparkPartitionSetLocation, Builder> {
		protected override SparkPartitionSetLocation CreateErrorNode(ref LocationInfo location) {
			return new SparkPartitionSetLocation(ref location);
		}
		protected override SparkPartitionSetLocation CreateErrorNode(Sequence<PlainAtom> text) {
			return new SparkPartitionSetLocation(text);
		}
		public override Builder CreateBuilder(SparkPartitionSetLocation node) {
			return new Builder(node);
		}
	}

	/// <summary>
	/// Children are written in slot order and read back in that same order; Key returns uniqueKey
	/// to identify this serializer.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SparkPartitionSetLocation> {
		public override long Key => uniqueKey;
		protected override void WriteChildren(SparkPartitionSetLocation node, SerializerContext ctx) {
			ctx.Write(node.Partition);
			ctx.Write(node.Set);
			ctx.Write(node.Location);
		}
		protected override SparkPartitionSetLocation CreateObject(SerializerContext ctx) {
			// Calls the overload that skips MemberValidation, so the children are stored exactly
			// as read.
			return new SparkPartitionSetLocation((SparkPartitionClause)ctx.Read(), (SqlKeyword)ctx.Read(), (SparkLocation)ctx.Read(), 0);
		}

	}

	/// <summary>
	/// Collects replacements for Partition and Location, starting from an existing node when one is
	/// given; SET has no property here.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SparkPartitionSetLocation> {
		public Builder(SparkPartitionSetLocation origin = default(SparkPartitionSetLocation)) : base(origin) {
			if (origin != null) {
				this.partition.Value = origin.Partition;
				this.location.Value = origin.Location;
			}
		}
		public override int TypeId {
			get {
				return SparkConstants.PartitionSetLocation;
			}
		}
		public SparkPartitionClause Partition {
			get { return this.partition.Value; }
			// Setters reject null with ArgumentNullException, so a member that is never assigned
			// stays unset and is dealt with when the node is built.
			set { this.partition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Partition value can't be null."), this); }
		}
		/// <summary>
		/// Returns a nested builder for the partition child, held in the partition member;
		/// BuildImpl prefers that builder's output over the stored value.
		/// </summary>
		public TBuilder GetPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return ((IBaseBuilder)this).GetBuilder(factory, ref this.partition);
		}
		public SparkPartitionClause.Builder GetPartitionBuilder() {
			return this.GetPartitionBuilder<SparkPartitionClause, SparkPartitionClause.Builder>(SparkPartitionClause.Factory);
		}
		public void SetPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkPartitionClause {
			this.partition.SetBuilder((IAstBuilder<SparkPartitionClause>)builder, this);
		}
		public MemberProxy<SparkPartitionClause> GetPartitionSlot() {
			return CreateMemberProxy(this, builder => ref builder.partition);
		}
		public SparkLocation Location {
			get { return this.location.Value; }
			set { this.location.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Location value can't be null."), this); }
		}
		public TBuilder GetLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkLocation where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return ((IBaseBuilder)this).GetBuilder(factory, ref this.location);
		}
		public void SetLocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkLocation {
			this.location.SetBuilder((IAstBuilder<SparkLocation>)builder, this);
		}
		public MemberProxy<SparkLocation> GetLocationSlot() {
			return CreateMemberProxy(this, builder => ref builder.location);
		}
		protected override SparkPartitionSetLocation BuildImpl() {
			// With an origin, the node is copied: a nested partition builder wins over the stored
			// Partition, and Copy keeps the origin's child wherever the value passed is null.
			if (this.Origin != null) return this.Origin.Copy(this.partition.Builder?.Build() ?? this.partition.Value, this.location.GetValue(), this.CopyTrackerToken);

			// Without an origin, SparkEmit receives the location first and the partition second.
			// An ArgumentNullException for a missing member is rethrown as the exception from
			// GetMissingMemberException.
			try { return SparkEmit.Instance.PartitionSetLocation(this.location.GetValue(), this.partition.Builder?.Build() ?? this.partition.Value, this.Comments); } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
		}
		#region data
		/// <summary>
		/// Each member holds either a value or a nested builder for one child.
		/// </summary>
		private Member<SparkPartitionClause> partition;
		private Member<SparkLocation> location;
		#endregion

	}
	private static Factory1105 factory;
	private const long uniqueKey = 638398054554368480L;
}

#region Serializer

#endregion
#pragma warning restore 1591 //reenable missing doc comment
} // Snowflake.CodeModeling.Spark.Sql.AST
