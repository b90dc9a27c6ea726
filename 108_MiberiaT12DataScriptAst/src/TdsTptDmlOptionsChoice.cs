/*
 * Models a syntax-tree node with two required children: a two-way choice between TdsTptMarkIgnore
 * and TdsTptInsertFor, then a TdsKeyword held in Rows. The internal constructors check both
 * children through MemberValidation before storing them. The protected constructor with an int
 * filler stores them unchecked, and deserialization uses that one. Both fields are readonly, so
 * Copy, Replace and the Builder each produce a new node through TdsEmit.Instance. The nested
 * Serializer writes the children in a fixed order, choice then keyword, and reads them back in
 * that same order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	[ExcludeFromCodeCoverage]
	public class TdsTptDmlOptionsChoice : TdsCompound, ITptAst
	{
		/// <summary>
		/// First child, exposed as slot 0; the validating constructors reject it when its Value is
		/// null.
		/// </summary>
		public readonly Choice<TdsTptMarkIgnore, TdsTptInsertFor> MarkIgnoreOrInsertFor;
		/// <summary>
		/// Second child, exposed as slot 1; Copy always carries this node's value over unchanged.
		/// </summary>
		public readonly TdsKeyword Rows;
		public const string NodeName = "TptDmlOptionsChoice";
		private static NodeFactory factory;
		/// <summary>
		/// Returned by the nested Serializer as its Key.
		/// </summary>
		private const long uniqueKey = 639276723739184027;
		/// <summary>
		/// Tests the choice first, so when both members are null the exception names
		/// MarkIgnoreOrInsertFor. It returns true only so it can sit inside a constructor
		/// initializer's conditional; any null member throws ArgumentNullException instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor, TdsKeyword rows)
		{
			string argName = ((markIgnoreOrInsertFor.Value == null) ? "MarkIgnoreOrInsertFor" : ((rows == null) ? "Rows" : null));
			if (argName != null)
			{
				throw new ArgumentNullException(argName, "TdsTptDmlOptionsChoice must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The check runs while the chained arguments are evaluated, so a null member throws before
		/// the base constructor runs. The conditional always passes the given choice on, because
		/// MemberValidation never returns false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlOptionsChoice(Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor, TdsKeyword rows) : this(MemberValidation(markIgnoreOrInsertFor, rows) ? markIgnoreOrInsertFor : default, rows, 0) { }

		/// <summary>
		/// Same check as above, then keeps the supplied source location and marks the node as not
		/// an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlOptionsChoice(Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor, TdsKeyword rows, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(markIgnoreOrInsertFor, rows) ? markIgnoreOrInsertFor : default, rows) { }

		/// <summary>
		/// Stores the children without any check; the trailing int only selects this overload, and
		/// the Serializer calls it, so deserialized nodes are not re-validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlOptionsChoice(Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor, TdsKeyword rows, int __filler)
				: base(0)
		{
			MarkIgnoreOrInsertFor = markIgnoreOrInsertFor;
			Rows = rows;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlOptionsChoice(ref LocationInfo locationInfo, Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor, TdsKeyword rows)
				: base(ref locationInfo, isError: false)
		{
			MarkIgnoreOrInsertFor = markIgnoreOrInsertFor;
			Rows = rows;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlOptionsChoice(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlOptionsChoice(Sequence<PlainAtom> text)
				: base(text)
		{
		}
		/// <summary>
		/// Error node at a location with no children assigned, so MarkIgnoreOrInsertFor keeps its
		/// default and Rows stays null; NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlOptionsChoice(ref LocationInfo locationInfo)
				: base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlOptionsChoice(PlainAtom node)
				: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDmlOptionsChoice;
		/// <summary>
		/// Index 0 lets the choice fill the slot itself, and index 1 fills it with Rows. Any other
		/// index throws, which keeps this in step with a SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return MarkIgnoreOrInsertFor.Fill(ref slot);
			}
			if (index == 1)
			{
				return slot.Fill(Rows);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDmlOptionsChoice, Builder> Factory => factory ?? (factory = new NodeFactory());
		/// <summary>
		/// A passed choice whose Kind is 0 counts as absent, so this node's own choice is reused;
		/// Rows always comes from this node. TrackCopy then links the new node to the optional
		/// tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDmlOptionsChoice Copy(Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor = default(Choice<TdsTptMarkIgnore, TdsTptInsertFor>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptDmlOptionsChoice tdsTptDmlOptionsChoice = TdsEmit.Instance.CreateTptDmlOptionsChoice((markIgnoreOrInsertFor.Kind == 0) ? MarkIgnoreOrInsertFor : markIgnoreOrInsertFor, Rows);
			TrackCopy(tdsTptDmlOptionsChoice, trackerTokenSource);
			return tdsTptDmlOptionsChoice;
		}
		/// <summary>
		/// Each child goes through the replacer context, and a fresh node is built from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptDmlOptionsChoice(ctx.Apply(MarkIgnoreOrInsertFor), ctx.Apply(Rows));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDmlOptionsChoice, Builder>
		{
			protected override TdsTptDmlOptionsChoice CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDmlOptionsChoice(ref location);
			}
			protected override TdsTptDmlOptionsChoice CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDmlOptionsChoice(text);
			}
			public override Builder CreateBuilder(TdsTptDmlOptionsChoice node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptDmlOptionsChoice>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// This order, choice then Rows, must match the order CreateObject reads them in.
			/// </summary>
			protected override void WriteChildren(TdsTptDmlOptionsChoice node, SerializerContext ctx)
			{
				node.MarkIgnoreOrInsertFor.Serialize(ctx);
				ctx.Write(node.Rows);
			}
			protected override TdsTptDmlOptionsChoice CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked filler constructor, so null children read from the stream are
				// not rejected here.
				return new TdsTptDmlOptionsChoice(Choice<TdsTptMarkIgnore, TdsTptInsertFor>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptDmlOptionsChoice>
		{
			private Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor;
			private ChoiceBuilder<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertForBuilder;
			/// <summary>
			/// With an origin, the builder starts from the origin's choice, so building without
			/// changes reproduces it through Copy.
			/// </summary>
			public Builder(TdsTptDmlOptionsChoice origin = null)
					: base(origin)
			{
				if (origin != null)
				{
					markIgnoreOrInsertFor = origin.MarkIgnoreOrInsertFor;
				}
			}
			public override int TypeId => TdsConstants.TptDmlOptionsChoice;
			/// <summary>
			/// Created lazily from the current choice; once it exists, BuildImpl builds it and
			/// prefers its result over the field.
			/// </summary>
			public ChoiceBuilder<TdsTptMarkIgnore, TdsTptInsertFor> MarkIgnoreOrInsertForBuilder => markIgnoreOrInsertForBuilder ?? (markIgnoreOrInsertForBuilder = CreateChoiceBuilder(markIgnoreOrInsertFor));
			public Choice<TdsTptMarkIgnore, TdsTptInsertFor> MarkIgnoreOrInsertFor
			{
				get
				{
					return markIgnoreOrInsertFor;
				}
				set
				{
					// Null content is refused only for a fresh builder; with an origin, such a
					// value is accepted and handed to Copy later.
					if (base.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "MarkIgnoreOrInsertFor value can't be null.");
					}
					markIgnoreOrInsertFor = value;
					SetModified();
					// Clearing the sub-builder stops a stale one from overriding the value just
					// set when BuildImpl runs.
					markIgnoreOrInsertForBuilder = null;
				}
			}
			protected override TdsTptDmlOptionsChoice BuildImpl()
			{
				if (base.Origin != null)
				{
					TdsTptDmlOptionsChoice origin = base.Origin;
					// A built sub-builder result is written back to the field, so the
					// MarkIgnoreOrInsertFor getter then returns what was built.
					Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor = ((markIgnoreOrInsertForBuilder == null) ? this.markIgnoreOrInsertFor : (this.markIgnoreOrInsertFor = markIgnoreOrInsertForBuilder.Build()));
					return origin.Copy(markIgnoreOrInsertFor, base.CopyTrackerToken);
				}
				try
				{
					TdsEmit instance = TdsEmit.Instance;
					// Without an origin, the choice and the base builder's Comments go to TdsEmit.
					// An ArgumentNullException from there is rewrapped by
					// GetMissingMemberException as a missing-member error.
					Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor2 = ((markIgnoreOrInsertForBuilder == null) ? this.markIgnoreOrInsertFor : (this.markIgnoreOrInsertFor = markIgnoreOrInsertForBuilder.Build()));
					return instance.TptDmlOptionsChoice(markIgnoreOrInsertFor2, base.Comments);
				}
				catch (ArgumentNullException innerException)
				{
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
