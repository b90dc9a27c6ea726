/*
 * Immutable syntax-tree node with two keyword children, On and Segment, usable wherever an
 * IPgCopyOption is expected. The public constructors validate both children before chaining to
 * protected constructors that store them, while the error constructors build nodes with no
 * children from a location or raw text. GetSlot, the Serializer and Replace all use the same child
 * order, On then Segment. Copy and Replace rebuild the node through GPEmit.Instance, and the
 * nested Builder copies its origin when it has one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPCopyOnSegmentOption : GPCompound, IPgCopyOption
	{
		public readonly SqlKeyword On;
		public readonly GPKeyword Segment;
		public const string NodeName = "CopyOnSegmentOption";
		private static GPCopyOnSegmentOption.NodeFactory factory = null;
		/// <summary>
		/// Value reported by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723827881536L;

		/// <summary>
		/// MemberValidation runs inside the chained constructor's argument list, so it executes
		/// before any field is set. It either throws or returns true, so the ternary passes on
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPCopyOnSegmentOption(Miberia.AnsiSql.AST.SqlKeyword on, GPKeyword segment)
			: this(GPCopyOnSegmentOption.MemberValidation(on, segment) ? on : null, segment, 0)
		{
		}

		/// <summary>
		/// Checks the children in declaration order and names only the first null one. For example,
		/// if both are null, the ArgumentNullException has ParamName "On".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword on, GPKeyword segment)
		{
			var memberName = (on == null) ? "On" : (segment == null) ? "Segment" : null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "GPCopyOnSegmentOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only separates this signature from the validating internal one. This
		/// constructor stores the children with no null check, and Serializer.CreateObject relies
		/// on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPCopyOnSegmentOption(Miberia.AnsiSql.AST.SqlKeyword on, GPKeyword segment, int __filler)
			: base(0)
		{
			this.On = on;
			this.Segment = segment;
		}

		/// <summary>
		/// Same validate-then-chain pattern as the first constructor, but it also passes source
		/// location information to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPCopyOnSegmentOption(Miberia.AnsiSql.AST.SqlKeyword on, GPKeyword segment, ref LocationInfo locationInfo)
			: this(ref locationInfo, (GPCopyOnSegmentOption.MemberValidation(on, segment) ? on : null), segment)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPCopyOnSegmentOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword on, GPKeyword segment)
			: base(ref locationInfo, false)
		{
			this.On = on;
			this.Segment = segment;
		}

		[ExcludeFromCodeCoverage]
		protected GPCopyOnSegmentOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal GPCopyOnSegmentOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes isError true and leaves On and Segment null. NodeFactory uses this constructor to
		/// create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPCopyOnSegmentOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
        [ExcludeFromCodeCoverage]
		protected GPCopyOnSegmentOption(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return GPConstants.CopyOnSegmentOption;
			}
		}

		/// <summary>
		/// Slot 0 is On and slot 1 is Segment. This order must match SlotCount, WriteChildren and
		/// CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.On);
				case 1:
					return slot.Fill(this.Segment);
			}
			// Any index other than 0 or 1 ends up here.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<GPCopyOnSegmentOption, GPCopyOnSegmentOption.Builder> Factory
		{
			get
			{
				// The factory is created on the first access and then cached in the static field.
				return GPCopyOnSegmentOption.factory ?? (GPCopyOnSegmentOption.factory = new GPCopyOnSegmentOption.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public GPCopyOnSegmentOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds a node with the same child references through GPEmit, then records the copy
			// against this node with the optional token source.
			GPCopyOnSegmentOption gPCopyOnSegmentOption = GPEmit.Instance.CreateCopyOnSegmentOption(this.On, this.Segment);
			base.TrackCopy(gPCopyOnSegmentOption, trackerTokenSource);
			return gPCopyOnSegmentOption;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through ctx.Apply before a new node is built, so a replacement
			// can substitute either keyword.
			return GPEmit.Instance.CreateCopyOnSegmentOption(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.On), ctx.Apply<GPKeyword>(this.Segment));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPCopyOnSegmentOption, GPCopyOnSegmentOption.Builder>
		{
			protected override GPCopyOnSegmentOption CreateErrorNode(ref LocationInfo location)
			{
				return new GPCopyOnSegmentOption(ref location);
			}

			protected override GPCopyOnSegmentOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPCopyOnSegmentOption(text);
			}

			public override GPCopyOnSegmentOption.Builder CreateBuilder(GPCopyOnSegmentOption node)
			{
				return new GPCopyOnSegmentOption.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPCopyOnSegmentOption>
		{
			public override long Key
			{
				get
				{
					return GPCopyOnSegmentOption.uniqueKey;
				}
			}

			/// <summary>
			/// Children are written in slot order, and CreateObject reads them back in that same
			/// order. Reordering one side without the other would give the wrong cast at load.
			/// </summary>
			protected override void WriteChildren(GPCopyOnSegmentOption node, SerializerContext ctx)
			{
				ctx.Write(node.On);
				ctx.Write(node.Segment);
			}

			protected override GPCopyOnSegmentOption CreateObject(SerializerContext ctx)
			{
				// Goes through the unvalidated constructor, so a null read from the stream becomes
				// a null child here rather than an exception.
				return new GPCopyOnSegmentOption
				(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(GPKeyword)ctx.Read(),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPCopyOnSegmentOption>
		{
			public Builder(GPCopyOnSegmentOption origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return GPConstants.CopyOnSegmentOption;
				}
			}

			protected override GPCopyOnSegmentOption BuildImpl()
			{
				// When the builder was created from an existing node, building returns a tracked
				// copy of that node.
				if (base.Origin != null)
				{
					return base.Origin.Copy(base.CopyTrackerToken);
				}
				try
				{
					// Only the builder's comments are passed. An ArgumentNullException raised
					// during creation is rethrown as the base builder's missing-member exception.
					return GPEmit.Instance.CopyOnSegmentOption(base.Comments);
				}
				catch (System.ArgumentNullException innerException)
				{
					throw base.GetMissingMemberException(innerException);
				}
			}
		}
	}
}
