/*
 * Models a clause made of two keywords followed by a comma-separated list of names, as an
 * immutable syntax node. Construction, error nodes, slot traversal, copying, replacement and
 * serialization follow the same pattern as the other Vt compounds. Here, though, the list is the
 * only part a caller can change. Copy and the Builder both carry the two keywords over from the
 * existing node. The Builder can either set the list whole or edit it through a lazily made
 * SequenceBuilder.
 */
namespace Miberia.Vt.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using Miberia.AnsiSql.AST;

/// <summary>Representation of VtEncodedByClause.</summary>
public class VtEncodedByClause : VtCompound {
	public readonly VtKeyword Encoded;
	public readonly Miberia.AnsiSql.AST.SqlKeyword By;
	/// <summary>
	/// Names separated by commas, held as a Sequence that fills its own slot and serializes itself.
	/// </summary>
	public readonly Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ColumnList;

	public const string NodeName = "EncodedByClause";
	private static NodeFactory factory;
	private const long uniqueKey = 639276723730766143L;

	/// <summary>
	/// MemberValidation throws for the first null member, checking Encoded, then By, then
	/// ColumnList; otherwise it returns true, so encoded is always forwarded unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal VtEncodedByClause(VtKeyword encoded, Miberia.AnsiSql.AST.SqlKeyword by, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnList) : this(MemberValidation(encoded, by, columnList) ? encoded: default, by, columnList, 0 ) {
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(VtKeyword encoded, Miberia.AnsiSql.AST.SqlKeyword by, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnList) {
		if(encoded == null) {
			throw new ArgumentNullException("Encoded", "VtEncodedByClause must not contain null members.");
		}
		if(by == null) {
			throw new ArgumentNullException("By", "VtEncodedByClause must not contain null members.");
		}
		if(columnList == null) {
			throw new ArgumentNullException("ColumnList", "VtEncodedByClause must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The filler int only separates this unchecked overload from the validating one; the
	/// serializer builds nodes through it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected VtEncodedByClause(VtKeyword encoded, Miberia.AnsiSql.AST.SqlKeyword by, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnList, int __filler) : base( 0 ) {
		this.Encoded = encoded;
		this.By = by;
		this.ColumnList = columnList;
	}

	[ExcludeFromCodeCoverage]
	internal VtEncodedByClause(VtKeyword encoded, Miberia.AnsiSql.AST.SqlKeyword by, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(encoded, by, columnList) ? encoded : default, by, columnList) {
	}

	[ExcludeFromCodeCoverage]
	protected VtEncodedByClause(ref LocationInfo locationInfo, VtKeyword encoded, Miberia.AnsiSql.AST.SqlKeyword by, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnList) : base(ref locationInfo, false) {
		this.Encoded = encoded;
		this.By = by;
		this.ColumnList = columnList;
	}

	[ExcludeFromCodeCoverage]
	protected VtEncodedByClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	}

	[ExcludeFromCodeCoverage]
	protected internal VtEncodedByClause(Sequence<PlainAtom> text) : base(text) {
	}

	[ExcludeFromCodeCoverage]
	protected internal VtEncodedByClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected VtEncodedByClause(PlainAtom node) : base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => VtConstants.EncodedByClause;

	/// <summary>
	/// Slots 0 and 1 are the keywords. Slot 2 is handed to ColumnList.Fill, so the sequence decides
	/// how its items fill the slot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch(index) {
			case 0: return slot.Fill(this.Encoded);
			case 1: return slot.Fill(this.By);
			case 2: return this.ColumnList.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	[ExcludeFromCodeCoverage]
	public static Factory<VtEncodedByClause, VtEncodedByClause.Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// Only the list can be replaced; Encoded and By always come from this node. A null list keeps
	/// the current one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEncodedByClause Copy(Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
	var result = VtEmit.Instance.CreateEncodedByClause(this.Encoded, this.By, (columnList ?? this.ColumnList));
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// All three children pass through ctx.Apply, so a replacer may also substitute the keywords,
	/// which Copy cannot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
	return VtEmit.Instance.CreateEncodedByClause(
			ctx.Apply(this.Encoded),
			ctx.Apply(this.By),
			ctx.Apply(this.ColumnList)
		);
	}

	/// <summary>A factory to create instances of VtEncodedByClause.</summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<VtEncodedByClause, VtEncodedByClause.Builder> {
		protected override VtEncodedByClause CreateErrorNode(ref LocationInfo location) {
			return new VtEncodedByClause(ref location);
		}

		protected override VtEncodedByClause CreateErrorNode(Sequence<PlainAtom> text) {
			return new VtEncodedByClause(text);
		}

		public override VtEncodedByClause.Builder CreateBuilder(VtEncodedByClause node) {
			return new VtEncodedByClause.Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<VtEncodedByClause> {
		public override long Key => VtEncodedByClause.uniqueKey;

		/// <summary>
		/// The write order is Encoded, By, ColumnList, and CreateObject reads in that same order.
		/// Reordering either side would misassign children when reading.
		/// </summary>
		protected override void WriteChildren(VtEncodedByClause node, SerializerContext ctx) {
			ctx.Write(node.Encoded);
			ctx.Write(node.By);
			node.ColumnList.Serialize(ctx);
		}

		protected override VtEncodedByClause CreateObject(SerializerContext ctx) {
			return new VtEncodedByClause((VtKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<VtEncodedByClause> {
		private Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnList;
		/// <summary>
		/// Created only when ColumnListBuilder is first read; while it exists, BuildImpl prefers
		/// its result over columnList.
		/// </summary>
		private SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnListBuilder;
		public Builder(VtEncodedByClause origin = default) : base(origin) {
			if(origin != null) {
				this.columnList = origin.ColumnList;
			}
		}
		public override int TypeId => VtConstants.EncodedByClause;

		/// <summary>
		/// Seeds the builder from whatever list is current at first access, then reuses it on later
		/// reads.
		/// </summary>
		public SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ColumnListBuilder => this.columnListBuilder ??= this.CreateSequenceBuilder(this.columnList);
		public Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ColumnList {
			get => this.columnList;
			// Dropping the builder makes this assignment win. Without that, edits made earlier
			// through ColumnListBuilder would override the new list in BuildImpl. No null check is
			// made here.
			set {
				this.columnList = value;
				this.SetModified();
				this.columnListBuilder = null;
			}
		}
		/// <summary>
		/// Builds the pending sequence builder if one exists, otherwise takes columnList. With an
		/// Origin, Copy keeps both keywords. Without one, only the list and Comments are handed to
		/// VtEmit.
		/// </summary>
		protected override VtEncodedByClause BuildImpl() {
			if(this.Origin != null) {
				return this.Origin.Copy(columnList: ((BaseBuilder<Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>>)this.columnListBuilder)?.Build() ?? this.columnList, this.CopyTrackerToken);
			}
			// An ArgumentNullException from VtEmit, such as one raised because no list was ever
			// supplied, is rethrown via GetMissingMemberException.
			try {
				return VtEmit.Instance.EncodedByClause(((BaseBuilder<Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>>)this.columnListBuilder)?.Build() ?? this.columnList, this.Comments);
			} catch(System.ArgumentNullException ane) {
				throw GetMissingMemberException(ane);
			}
		}
	}
} /* VtEncodedByClause */
