/*
 * An immutable AST node for an END partition element, with an optional partition name, a required
 * end body and an optional EVERY body. The internal constructors validate EndBody, while the
 * protected ones either assign members directly or build error and text nodes through the base
 * class. Children are exposed by index through GetSlot in the order name, end, every. The same
 * order is used by the serializer when writing and reading. New instances from Copy and Replace
 * are made through GPEmit, and NodeFactory supplies error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
	public partial class GPEndPartitionElement : GPPartitionElementBody // GENERATOR
	{
		/// <summary>
		/// Option fields may be empty; EndBody is expected to be non-null on nodes built through
		/// the validating constructors.
		/// </summary>
		public readonly Option<GPPartitionName> PartitionName;

		public readonly GPStartOrEndPartitionElement EndBody;

		public readonly Option<GPEveryPartitionElement> EveryBody;

		/// <summary>
		/// Returns true so that it can run inside a constructor-chaining expression; it throws
		/// before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(GPStartOrEndPartitionElement endBody)
		{
			if (endBody is null) throw new ArgumentNullException("EndBody", "GPEndPartitionElement must not contain null members.");
			return true;
		}

		/// <summary>
		/// The ternary forces validation before delegating. The trailing 0 only selects the
		/// protected overload that takes __filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPEndPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement endBody, Option<GPEveryPartitionElement> everyBody) : this(MemberValidation(endBody) ? partitionName : default, endBody, everyBody, 0) { }

		[ExcludeFromCodeCoverage]
		internal GPEndPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement endBody, Option<GPEveryPartitionElement> everyBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(endBody) ? partitionName : default, endBody, everyBody) { }

		/// <summary>
		/// __filler exists only to keep this overload's signature distinct; its value is ignored.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPEndPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement endBody, Option<GPEveryPartitionElement> everyBody, int __filler)
			: base(0)
		{
			PartitionName = partitionName;
			EndBody = endBody;
			EveryBody = everyBody;
		}
		
		[ExcludeFromCodeCoverage]
		protected GPEndPartitionElement(ref LocationInfo locationInfo, Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement endBody, Option<GPEveryPartitionElement> everyBody)
			: base(ref locationInfo, false)
		{
			PartitionName = partitionName;
			EndBody = endBody;
			EveryBody = everyBody;
		}
		
		/// <summary>
		/// The members stay at their defaults, so an empty Option and a null EndBody are possible
		/// on error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPEndPartitionElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal GPEndPartitionElement(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal GPEndPartitionElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected GPEndPartitionElement(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => GPConstants.EndPartitionElement;

		/// <summary>
		/// Indices 0, 1 and 2 match SlotCount 3; any other index, such as 3, throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return PartitionName.Fill(ref slot);
				case 1:
					return slot.Fill(EndBody);
				case 2:
					return EveryBody.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPEndPartitionElement, GPEndPartitionElement.Builder>
		{
			protected override GPEndPartitionElement CreateErrorNode(ref LocationInfo location)
			{
				return new GPEndPartitionElement(ref location);
			}
			
			protected override GPEndPartitionElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPEndPartitionElement(text);
			}

			public override GPEndPartitionElement.Builder CreateBuilder(GPEndPartitionElement node)
			{
				return new GPEndPartitionElement.Builder(node);
			}
		}

		public const string NodeName = "EndPartitionElement";
		
		private static GPEndPartitionElement.NodeFactory factory;

		private const long uniqueKey = 639276723827972571L;
		
		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<GPEndPartitionElement, GPEndPartitionElement.Builder> Factory => factory ?? (factory = new GPEndPartitionElement.NodeFactory());

		/// <summary>
		/// A null argument means "keep this node's value". Because the Option parameters are
		/// nullable, passing an explicit empty Option clears that member. For example,
		/// Copy(endBody: x) keeps the name and the EVERY body and swaps only EndBody. EndBody
		/// itself cannot be cleared this way, since null falls back to the current value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPEndPartitionElement Copy(Option<GPPartitionName>? partitionName = null, GPStartOrEndPartitionElement endBody = null, Option<GPEveryPartitionElement>? everyBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateEndPartitionElement((partitionName.HasValue ? partitionName.Value : PartitionName), (endBody ?? EndBody), (everyBody.HasValue ? everyBody.Value : EveryBody));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The context is applied to each child in turn, and the results are passed to GPEmit to
		/// form the new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return (GPEmit.Instance).CreateEndPartitionElement(ctx.Apply(PartitionName), ctx.Apply(EndBody), ctx.Apply(EveryBody));
		}

		/// <summary>
		/// Export lets MEF discover this class as an ISerializerDelegate, and Key ties stored data
		/// to this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPEndPartitionElement>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// The write order must match the read order in CreateObject, or the children would be
			/// read into the wrong members.
			/// </summary>
			protected override void WriteChildren(GPEndPartitionElement node, SerializerContext ctx)
			{
				node.PartitionName.Serialize(ctx);
				ctx.Write(node.EndBody);
				node.EveryBody.Serialize(ctx);
			}
			
			protected override GPEndPartitionElement CreateObject(SerializerContext ctx)
			{
				// Uses the __filler constructor, so MemberValidation does not run on deserialized
				// data.
				return new GPEndPartitionElement(Option<GPPartitionName>.Read(ctx), (GPStartOrEndPartitionElement)ctx.Read(), Option<GPEveryPartitionElement>.Read(ctx), 0);
			}
		}
	}
}
