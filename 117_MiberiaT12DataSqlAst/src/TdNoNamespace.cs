/*
 * Represents a syntax-tree node made of two required keyword tokens, No and Namespace. The
 * internal constructors reject a null member, while the protected ones assign without checks and
 * serve deserialization, location-aware creation and error nodes. Tree walkers read the two
 * children through GetSlot in a fixed order. Copy and Replace rebuild the node through
 * TdEmit.Instance, and the nested Serializer writes and reads the children in that same order. The
 * nested Builder either copies an existing node or asks TdEmit.Instance to emit a new one, turning
 * a null-argument failure into a missing-member exception.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
#pragma warning disable 1591

	public class TdNoNamespace : TdNamespaceOrNo {

		public readonly SqlKeyword No;
		public readonly TdKeyword Namespace;

		public const string NodeName = "NoNamespace";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Key of the nested Serializer, tying serialized data back to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723624145168L;

		/// <summary>
		/// Validation runs inside the constructor initializer, before the chained constructor
		/// assigns anything. MemberValidation either returns true or throws, so the conditional
		/// always passes no through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNoNamespace(SqlKeyword no, TdKeyword @namespace)
			: this(MemberValidation(no, @namespace) ? no : null, @namespace, 0)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword no, TdKeyword @namespace)
		{
			// No is tested first, so when both members are null the exception names No.
			var failedParam = no == null ? "No" : @namespace == null ? "Namespace" : null;
			if (failedParam != null)
			{
				throw new ArgumentNullException(failedParam, "TdNoNamespace must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the members without validation. The trailing int only separates this overload
		/// from the validating one, and the Serializer passes 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoNamespace(SqlKeyword no, TdKeyword @namespace, int __filler)
			: base(0)
		{
			No = no;
			Namespace = @namespace;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNoNamespace(SqlKeyword no, TdKeyword @namespace, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(no, @namespace) ? no : null, @namespace)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoNamespace(ref LocationInfo locationInfo, SqlKeyword no, TdKeyword @namespace)
			: base(ref locationInfo, false)
		{
			No = no;
			Namespace = @namespace;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoNamespace(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// Error node built from raw text; NodeFactory uses it for its text-based error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdNoNamespace(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Passes true as isError to the base and sets no members; NodeFactory uses it for error
		/// nodes at a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdNoNamespace(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoNamespace(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.NoNamespace; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is No and slot 1 is Namespace, matching the SlotCount of 2; any other index
			// throws.
			switch (index)
			{
		case 0: return slot.Fill(No);
		case 1: return slot.Fill(Namespace);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// The factory is created on first access and cached in the static field afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdNoNamespace, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdNoNamespace Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The new node is emitted from this node's own children, and TrackCopy then records it
			// against the optional token source.
			var copy = TdEmit.Instance.CreateNoNamespace(No, Namespace);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through ctx.Apply and a new node is emitted from the results;
			// this node's readonly fields stay as they are.
			return TdEmit.Instance.CreateNoNamespace(ctx.Apply(No), ctx.Apply(Namespace));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdNoNamespace, Builder>
		{
			protected override TdNoNamespace CreateErrorNode(ref LocationInfo location)
			{
				return new TdNoNamespace(ref location);
			}
			protected override TdNoNamespace CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNoNamespace(text);
			}
			public override Builder CreateBuilder(TdNoNamespace node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
		internal class Serializer : CompoundSerializer<TdNoNamespace>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdNoNamespace node, SerializerContext ctx)
			{
				// Children are written in slot order; CreateObject must read them back in exactly
				// this order and with these casts.
				ctx.Write(node.No);
				ctx.Write(node.Namespace);
			}
			protected override TdNoNamespace CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so the values read are assigned as they
				// come.
				return new TdNoNamespace(
					(SqlKeyword)ctx.Read(),
					(TdKeyword)ctx.Read(),
					 0);
			}
		}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNoNamespace>
		{
			public Builder(TdNoNamespace origin = null) : base(origin) {}

			public override int TypeId { get { return TdConstants.NoNamespace; } }

			protected override TdNoNamespace BuildImpl()
			{
				// A builder started from an existing node returns a tracked copy of that node.
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return TdEmit.Instance.NoNamespace(
						Comments);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException from emitting is rethrown as the base builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
