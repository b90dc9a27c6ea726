/*
 * Models a MAXSIZE clause as an immutable syntax node with three parts: the MAXSIZE keyword, a
 * size that is either an expression or a keyword, and an optional size-kind keyword. Internal
 * constructors check the required members before chaining to protected constructors that only
 * assign fields. The other constructors build error nodes from a location or from raw text.
 * GetSlot exposes the three children by index for generic traversal, and the serializer writes and
 * reads them in that same order. Copy, Replace and the Builder all produce new nodes through
 * Db2Emit and never change this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2Maxsize : Db2Compound
	{
		public readonly Db2Keyword MAXSIZE;
		/// <summary>
		/// Required: MemberValidation rejects a Choice whose Value is null, so either alternative
		/// may be held but not neither.
		/// </summary>
		public readonly Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> Size;
		/// <summary>
		/// Optional member; the Builder reads it only when HasValue is true.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Db2SizeKindKeyword> SizeKind;

		public const string NodeName = "Maxsize";

		/// <summary>
		/// MemberValidation runs inside the chained argument list, so the null check happens before
		/// the protected constructor assigns anything. The ternary always yields mAXSIZE, because
		/// validation either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2Maxsize(
			Db2Keyword mAXSIZE,
			Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> size,
			Zenletia.Common.AST.Option<Db2SizeKindKeyword> sizeKind)
		: this(
			MemberValidation(mAXSIZE, size) ? mAXSIZE : null,
			size,
			sizeKind,
			0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Db2Keyword mAXSIZE,
			Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> size)
		{
			// Members are checked in declaration order, so when both are null the exception names
			// MAXSIZE. SizeKind is not checked because it is optional.
			var memberWithError =
				(mAXSIZE == null) ? "MAXSIZE" :
				(size.Value == null) ? "Size" :
				null;
			if (memberWithError != null)
				throw new System.ArgumentNullException(memberWithError, "Db2Maxsize must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int only separates this unchecked overload from the validating one with the
		/// same member types; the serializer calls it to skip validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2Maxsize(
			Db2Keyword mAXSIZE,
			Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> size,
			Zenletia.Common.AST.Option<Db2SizeKindKeyword> sizeKind,
			int __filler)
		: base(0)
		{
			MAXSIZE = mAXSIZE;
			Size = size;
			SizeKind = sizeKind;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2Maxsize(
			Db2Keyword mAXSIZE,
			Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> size,
			Zenletia.Common.AST.Option<Db2SizeKindKeyword> sizeKind,
			ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(mAXSIZE, size) ? mAXSIZE : null,
			size,
			sizeKind)
		{
		}
		/// <summary>
		/// Passes isError false, marking a well-formed node that carries source location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2Maxsize(
			ref Zenletia.Common.AST.LocationInfo locationInfo,
			Db2Keyword mAXSIZE,
			Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> size,
			Zenletia.Common.AST.Option<Db2SizeKindKeyword> sizeKind)
		: base(ref locationInfo, false)
		{
			MAXSIZE = mAXSIZE;
			Size = size;
			SizeKind = sizeKind;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2Maxsize(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2Maxsize(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node: passes isError true and leaves every member unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2Maxsize(ref Zenletia.Common.AST.LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2Maxsize(Zenletia.Common.AST.PlainAtom node)
		: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.Maxsize; } }

		/// <summary>
		/// Indexes 0 to 2 map to MAXSIZE, Size and SizeKind, matching SlotCount of 3; any other
		/// index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.MAXSIZE);
				case 1: return this.Size.Fill(ref slot);
				case 2: return this.SizeKind.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		private static NodeFactory factory = null;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Db2Maxsize, Builder>
		{
			protected override Db2Maxsize CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new Db2Maxsize(ref location);
			}

			protected override Db2Maxsize CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Db2Maxsize(text);
			}

			public override Builder CreateBuilder(Db2Maxsize node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Creates the NodeFactory on first access and reuses it afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<Db2Maxsize, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#region Copy

		/// <summary>
		/// Each argument left at its default keeps the current value: an undefined Choice keeps
		/// Size, and a null sizeKind keeps SizeKind. MAXSIZE is always carried over. For example,
		/// Copy(sizeKind: k) keeps Size and MAXSIZE and replaces only SizeKind.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2Maxsize Copy(
			Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> size = default(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword>),
			Zenletia.Common.AST.Option<Db2SizeKindKeyword>? sizeKind = default(Zenletia.Common.AST.Option<Db2SizeKindKeyword>?),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateMaxsize(
				MAXSIZE,
				size.Kind == Zenletia.Common.AST.ChoiceKind.Undefined ? Size : size,
				sizeKind ?? SizeKind);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2Maxsize>
		{
			public override long Key { get { return uniqueKey; } }
			private const long uniqueKey = 639276723740798370L;

			/// <summary>
			/// The order here must match CreateObject, which reads positionally: keyword, then
			/// Size, then SizeKind.
			/// </summary>
			protected override void WriteChildren(Db2Maxsize node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Db2Keyword>(node.MAXSIZE);
				node.Size.Serialize(ctx);
				node.SizeKind.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized members are not null-checked.
			/// </summary>
			protected override Db2Maxsize CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new Db2Maxsize(
					(Db2Keyword)ctx.Read(),
					Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
					Zenletia.Common.AST.Option<Db2SizeKindKeyword>.Read(ctx),
					0);
			}
		}
		/// <summary>
		/// Applies the replacer context to each child and rebuilds the node through Db2Emit,
		/// leaving this node unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateMaxsize(
				ctx.Apply(MAXSIZE),
				ctx.Apply(Size),
				ctx.Apply(SizeKind));
		}

		/// <summary>
		/// Collects edits to Size and SizeKind; MAXSIZE has no setter here, and Copy takes it from
		/// the origin.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2Maxsize>
		{
			private Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> size;
			/// <summary>
			/// Lazily created editor for Size; when it exists, BuildImpl uses its result instead of
			/// the size field.
			/// </summary>
			private Zenletia.Common.AST.ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> sizeBuilder;

			private Db2SizeKindKeyword sizeKind;

			public Builder(Db2Maxsize origin = null) : base(origin)
			{
				if (origin != null)
				{
					size = origin.Size;
					// With no value in the origin, the field stays null.
					if (origin.SizeKind.HasValue)
						sizeKind = origin.SizeKind.Value;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.Maxsize; }
			}

			public Zenletia.Common.AST.ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> SizeBuilder
			{
				get
				{
					// Seeds the choice builder from the current size on first access.
					return sizeBuilder ?? (sizeBuilder = CreateChoiceBuilder(size));
				}
			}

			public Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlKeyword> Size
			{
				get { return size; }
				set
				{
					// A null value is accepted only when editing an existing node; a builder
					// without an origin must always get a real Size.
					if (Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "Size value can't be null.");
					size = value;
					SetModified();
					// Drops any choice builder, so a stale one cannot override the value just set.
					sizeBuilder = null;
				}
			}

			public Db2SizeKindKeyword SizeKind
			{
				get { return sizeKind; }
				set { sizeKind = value; SetModified(); }
			}

			/// <summary>
			/// With an origin, the node is copied with the edited members. Otherwise Db2Emit builds
			/// a new node with the builder's comments, and a missing required member surfaces
			/// through GetMissingMemberException. When sizeBuilder is used, its result is also
			/// written back into size.
			/// </summary>
			protected override Db2Maxsize BuildImpl()
			{
				if (Origin != null) return Origin.Copy(
					sizeBuilder == null ? size : (size = sizeBuilder.Build()),
					sizeKind,
					CopyTrackerToken);

				try
				{
					var kw = Db2Emit.Instance;
					return
						kw.Maxsize(
							sizeBuilder == null ? size : (size = sizeBuilder.Build()),
							sizeKind,
							Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
#pragma warning restore 1591
