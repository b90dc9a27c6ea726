/*
 * Holds optional ROW and USING keywords plus required INSERT and TIME keywords as one syntax-tree
 * node with read-only members. Validating constructors reject a null INSERT or TIME keyword. Copy,
 * Replace and the Builder get new nodes from Db2Emit instead of changing a node. GetSlot and both
 * serializer directions keep the children in the order ROW, USING, INSERT, TIME. Copy and the
 * Builder expose only the ROW and USING flags, and Copy reuses the existing INSERT and TIME
 * keywords.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;
namespace Miberia.DB2.Sql.Ast {
	public class Db2OrganizeByInsertTime : Db2OrganizeByRowUsing {
		#region Definition
		#region Members
		/// <summary>
		/// Insert and Time are null on error nodes and are not checked on nodes made through the
		/// filler constructor.
		/// </summary>
		public readonly SqlKeyword Insert;
		public readonly SqlKeyword Time;
		#endregion //Members
		#region Other fields
		public const string NodeName = "OrganizeByInsertTime";
		private const long uniqueKey = 639276723740165049L;
		#endregion //Other fields
		#region Constructors & Finalizers and Validation
		[ExcludeFromCodeCoverage]
		public static Factory<Db2OrganizeByInsertTime, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		#region Constructors
		/// <summary>
		/// INSERT is checked before TIME, so when both are null the exception names Insert.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword insert, SqlKeyword time) {
			if (insert is null) throw new ArgumentNullException(nameof(Insert), $"{nameof(Db2OrganizeByInsertTime)} must not contain null members.");
			if (time is null) throw new ArgumentNullException(nameof(Time), $"{nameof(Db2OrganizeByInsertTime)} must not contain null members.");
			return true;
		}
		/// <summary>
		/// The check sits in the constructor initializer so it runs before the base constructor; it
		/// returns true or throws, so row is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2OrganizeByInsertTime(Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword insert, SqlKeyword time) : this(MemberValidation(insert, time) ? row : default, @using, insert, time, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2OrganizeByInsertTime(Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword insert, SqlKeyword time, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insert, time) ? row : default, @using, insert, time) { }

		/// <summary>
		/// The int parameter only keeps this unchecked overload apart from the validating one; the
		/// serializer builds nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByInsertTime(Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword insert, SqlKeyword time, int __filler) : base(row, @using, 0) {
			Insert = insert;
			Time = time;
		}
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByInsertTime(ref LocationInfo locationInfo, Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword insert, SqlKeyword time) : base(ref locationInfo, row, @using) { 
			Insert = insert;
			Time = time;
		}
		#endregion //Constructors
		#region Error constructors
		/// <summary>
		/// Error nodes leave Insert and Time null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByInsertTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal Db2OrganizeByInsertTime(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal Db2OrganizeByInsertTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		#endregion //Error constructors
		#region Copying constructors
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByInsertTime(PlainAtom node) : base(node) { }
		#endregion //Copying constructors
		#endregion //Constructors & Finalizers and Validation
		#region Accessors for I/O
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.OrganizeByInsertTime; } }
		/// <summary>
		/// Slots 0 to 3 are ROW, USING, INSERT and TIME; a negative index or one from 4 up throws,
		/// in line with SlotCount of 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return Row.Fill(ref slot);
				case 1:
					return Using.Fill(ref slot);
				case 2:
					return slot.Fill(Insert);
				case 3:
					return slot.Fill(Time);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		#endregion //Accessors for I/O
		#region Deep copy
		#region Copy Methods
		/// <summary>
		/// Beyond the two flags no member can change, so this forwards straight to Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Db2OrganizeByRowUsing CopyOrganizeByRowUsing(bool? row, bool? @using, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(row, @using, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		public Db2OrganizeByInsertTime Copy(bool? row = default, bool? @using = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateOrganizeByInsertTime(row.HasValue ? row.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Row : Option.Empty : Row, @using.HasValue ? @using.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Using : Option.Empty : Using, Insert, Time);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		#endregion //Copy Methods
		#endregion //Deep copy
		#region Other methods
		#region Replace
		/// <summary>
		/// The replacer is applied to all four children, so a replacement can swap the INSERT and
		/// TIME keywords too, unlike Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateOrganizeByInsertTime(ctx.Apply(Row), ctx.Apply(Using), ctx.Apply(Insert), ctx.Apply(Time));
		}
		#endregion //Replace
		#endregion //Other methods
		#region Builder
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2OrganizeByInsertTime, Builder> {
			#region Overrides of Factory<Db2OrganizeByInsertTime, Builder>
			protected override Db2OrganizeByInsertTime CreateErrorNode(ref LocationInfo location) {
				return new Db2OrganizeByInsertTime(ref location);
			}
			protected override Db2OrganizeByInsertTime CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2OrganizeByInsertTime(text);
			}
			public override Builder CreateBuilder(Db2OrganizeByInsertTime node) {
				return new Builder(node);
			}
			#endregion
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2OrganizeByInsertTime> {
			public override long Key { get { return uniqueKey; } }
			#region Implementation of CompoundSerializer<INode>
			/// <summary>
			/// Order must match CreateObject: the two options first, then INSERT and TIME.
			/// </summary>
			protected override void WriteChildren(Db2OrganizeByInsertTime node, SerializerContext ctx) {
				node.Row.Serialize(ctx);
				node.Using.Serialize(ctx);
				ctx.Write(node.Insert);
				ctx.Write(node.Time);
			}
			/// <summary>
			/// Both keywords are read back by cast, through the unchecked filler constructor.
			/// </summary>
			protected override Db2OrganizeByInsertTime CreateObject(SerializerContext ctx) {
				return new Db2OrganizeByInsertTime(
					Option<SqlKeyword>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					(SqlKeyword) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					 0);
			}
			#endregion
		}
		/// <summary>
		/// Tracks only the ROW and USING flags; INSERT and TIME have no setter here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<Db2OrganizeByInsertTime> {
			private bool? row;
			private bool? @using;
			public Builder(Db2OrganizeByInsertTime origin = null): base(origin) {
				// A present keyword sets its flag to true and an absent one leaves it null, which
				// Copy reads as keeping the origin's option.
				if (origin != null) {
					if (origin.Row.HasValue) {
						row = origin.Row.HasValue;
					}
					if (origin.Using.HasValue) {
						@using = origin.Using.HasValue;
					}
				}
			}
			public override int TypeId { get { return Db2Constants.OrganizeByInsertTime; } }
			public bool? Row { get { return row;} set { row = value; SetModified(); } }
			public bool? Using { get { return @using;} set { @using = value; SetModified(); } }
			/// <summary>
			/// With an Origin, the copy takes INSERT and TIME from the origin. Without one, Db2Emit
			/// receives only the two flags and the collected comments, and any
			/// ArgumentNullException it raises becomes the builder's missing-member exception.
			/// </summary>
			protected override Db2OrganizeByInsertTime BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(row, @using, CopyTrackerToken);
				} try {
					return Db2Emit.Instance.OrganizeByInsertTime(row, @using, Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion //Builder
		#endregion
	}
}
