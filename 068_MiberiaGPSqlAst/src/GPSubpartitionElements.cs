/*
 * Models a parenthesised, comma-separated list of subpartition elements in the GP SQL syntax tree:
 * an opening punctuator, a Sequence of GPSubpartitionElement items with SqlComma separators, and a
 * closing punctuator. Construction, slot access, Copy, Replace and serialization follow the same
 * pattern as GPSubpartitionElementBody, except that the Sequence fills its own slot and serializes
 * itself. The nested Builder holds either the raw sequence or a lazily created SequenceBuilder,
 * and BuildImpl prefers the builder's result.
 */
#pragma warning disable 1591
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Convert = System.Convert;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.GP.Sql.Ast
{
	#region Node

	[ExcludeFromCodeCoverage]
	public class GPSubpartitionElements : GPCompound
	{
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		/// <summary>
		/// A required list: the Sequence carries both the elements and the commas between them.
		/// MemberValidation only checks that the Sequence itself is not null, not its length.
		/// </summary>
		public readonly Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> SubElement;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		public const string NodeName = "SubpartitionElements";
		static NodeFactory factory;
		const long uniqueKey = 639276723828048882L;

		/// <summary>
		/// MemberValidation runs inside the initializer's argument list; it returns true or throws,
		/// so lpar passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPSubpartitionElements(SqlPunctuator lpar, Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElement, SqlPunctuator rpar)
		: this(MemberValidation(lpar, subElement, rpar) ? lpar : default, subElement, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lpar, Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElement, SqlPunctuator rpar)
		{
			// The first null member wins, checked in the order Lpar, SubElement, Rpar.
			var emptyMember =
				lpar == null ? "Lpar" :
				(subElement == null) ? "SubElement" :
				(rpar == null) ? "Rpar" : null;
			if (emptyMember != null)
				throw new ArgumentNullException(emptyMember, "GPSubpartitionElements must not contain null members.");
			return true;
		}

		/// <summary>
		/// Skips validation; __filler only distinguishes this overload, which the serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElements(SqlPunctuator lpar, Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElement, SqlPunctuator rpar, int __filler) : base(0) {
			Lpar = lpar;
			SubElement = subElement;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal GPSubpartitionElements(SqlPunctuator lpar, Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElement, SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lpar, subElement, rpar) ? lpar : default, subElement, rpar)
		{ }

		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElements(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElement, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			SubElement = subElement;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElements(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal GPSubpartitionElements(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal GPSubpartitionElements(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected GPSubpartitionElements(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return GPConstants.SubpartitionElements; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill(Lpar);
				// The Sequence fills the slot itself, so one slot covers all elements and commas;
				// any index outside 0..2 throws.
				case 1: return SubElement.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<GPSubpartitionElements, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		class NodeFactory : Factory<GPSubpartitionElements, Builder>
		{
			protected override GPSubpartitionElements CreateErrorNode(ref LocationInfo location) {
				return new GPSubpartitionElements(ref location);
			}

			protected override GPSubpartitionElements CreateErrorNode(Sequence<PlainAtom> text) {
				return new GPSubpartitionElements(text);
			}

			public override Builder CreateBuilder(GPSubpartitionElements node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Lpar and Rpar are kept. A null subElement keeps the current list and any other value
		/// replaces it; the copy is registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPSubpartitionElements Copy(Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElement = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateSubpartitionElements(Lpar, subElement ?? SubElement, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateSubpartitionElements(ctx.Apply(Lpar), ctx.Apply(SubElement), ctx.Apply(Rpar));
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<GPSubpartitionElements>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The order Lpar, SubElement, Rpar must match CreateObject; the Sequence writes its
			/// own contents.
			/// </summary>
			protected override void WriteChildren(GPSubpartitionElements node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				node.SubElement.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			protected override GPSubpartitionElements CreateObject(SerializerContext ctx)
			{
				return new GPSubpartitionElements(
						lpar: (SqlPunctuator)ctx.Read(),
						subElement: Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
						rpar: (SqlPunctuator)ctx.Read(),
						__filler: 0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPSubpartitionElements>
		{
			Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElement;
			/// <summary>
			/// Created lazily from subElement by SubElementBuilder. Once it exists, its result
			/// takes precedence over subElement in BuildImpl.
			/// </summary>
			SequenceBuilder<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> subElementBuilder;

			public Builder(GPSubpartitionElements origin = null) : base(origin)
			{
				if (origin != null) {
					subElement = origin.SubElement;
				}
			}
			public override int TypeId { get { return GPConstants.SubpartitionElements; } }
			public SequenceBuilder<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> SubElementBuilder
			{
				get { return subElementBuilder ?? (subElementBuilder = CreateSequenceBuilder(subElement)); }
			}
			public Sequence<GPSubpartitionElement, Miberia.AnsiSql.AST.SqlComma> SubElement
			{
				get { return subElement; }
				// Dropping the sequence builder stops later SubElementBuilder calls from editing
				// the old list; a new builder is created from the new value on the next access.
				set { subElement = value; SetModified(); subElementBuilder = null; }
			}

			/// <summary>
			/// With an Origin, Copy keeps the origin's punctuators. Without one, an unset
			/// SubElement reaches the emitter as null, and any ArgumentNullException it throws is
			/// rethrown as a missing-member exception.
			/// </summary>
			protected override GPSubpartitionElements BuildImpl()
			{
					if (Origin != null) {
							return Origin.Copy(subElementBuilder?.Build() ?? subElement, CopyTrackerToken);
					}
					try {
							return GPEmit.Instance.SubpartitionElements(subElementBuilder?.Build() ?? subElement, Comments);
					} catch (ArgumentNullException ex) {
							throw GetMissingMemberException(ex);
					}
			}
		}

		#endregion
	}
}
