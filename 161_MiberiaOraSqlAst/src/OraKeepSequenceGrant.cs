/*
 * Represents a grant made of two keyword children, Keep and Sequence_, as a syntax-tree node with
 * readonly members. A node built through the validating constructors has both members, while error
 * nodes have neither. GetSlot and SlotCount index the children in Keep, Sequence_ order, which is
 * also the order the serializer writes and reads them. Copy, Replace and the Builder return new
 * nodes created by OraEmit, and a single lazily created NodeFactory supplies builders and error
 * nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using TypeId = System.Int32;

namespace Miberia.Ora.Sql.Ast
{
	
	public class OraKeepSequenceGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Keep;
		
		public readonly SqlKeyword Sequence_;

		public const string NodeName = "KeepSequenceGrant";

		[ExcludeFromCodeCoverage]
		internal OraKeepSequenceGrant(SqlKeyword keep, SqlKeyword sequence_)
			: this(MemberValidation(keep, sequence_) ? keep : null, sequence_, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword keep, SqlKeyword sequence_)
		{
			// Keep is checked before Sequence_. If both are null, the exception names only "Keep".
			string error = (keep == null) ? "Keep" : (sequence_ == null) ? "Sequence_" : null;
			if (error != null)
			{throw new ArgumentNullException(error, "OraKeepSequenceGrant must not contain null members.");}
			return true;
		}
		
		/// <summary>
		/// The filler parameter exists only to select this overload. It assigns both members
		/// without checking for null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraKeepSequenceGrant(SqlKeyword keep, SqlKeyword sequence_, int filler) : base(0)
		{
			Keep = keep;
			Sequence_ = sequence_;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraKeepSequenceGrant(SqlKeyword keep, SqlKeyword sequence_, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keep, sequence_) ? keep : null, sequence_)
		{}
		
		[ExcludeFromCodeCoverage]
		protected OraKeepSequenceGrant(ref LocationInfo locationInfo, SqlKeyword keep, SqlKeyword sequence_)
			: base(ref locationInfo, false)
		{
			Keep = keep;
			Sequence_ = sequence_;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraKeepSequenceGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}


		[ExcludeFromCodeCoverage]
		protected internal OraKeepSequenceGrant(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <summary>
		/// This constructor creates an error node whose Keep and Sequence_ both remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraKeepSequenceGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected OraKeepSequenceGrant(PlainAtom node)
			: base(node)
		{}

		const long uniqueKey = 639276723779623427L;

		[ExcludeFromCodeCoverage]
		protected override TypeId AstType { get { return OraConstants.@KeepSequenceGrant; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 holds Keep and slot 1 holds Sequence_. Index 2 or any other value throws
			// ArgumentException, which keeps this switch consistent with SlotCount.
			switch (index)
			{
				case 0: return slot.Fill(Keep);
				case 1: return slot.Fill(Sequence_);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraKeepSequenceGrant, Builder> Factory
		{
			// The first access creates the NodeFactory, and later accesses reuse it.
			get { return (factory == null) ? factory = new NodeFactory() : factory; }
		}

		[ExcludeFromCodeCoverage]
		public new OraKeepSequenceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The copy refers to the same keyword instances, and TrackCopy records its relation to
			// the token source.
			var result = OraEmit.Instance.CreateKeepSequenceGrant(this.Keep, this.Sequence_);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through ctx.Apply, so a replaced member appears only in the
			// returned node.
			return OraEmit.Instance.CreateKeepSequenceGrant(ctx.Apply(Keep), ctx.Apply(Sequence_));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraKeepSequenceGrant>
		{
			public override long Key { get { return OraKeepSequenceGrant.uniqueKey; } }

			protected override void WriteChildren(OraKeepSequenceGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Keep);
				ctx.Write(node.Sequence_);
			}

			protected override OraKeepSequenceGrant CreateObject(SerializerContext ctx)
			{
				// The two reads run left to right and so line up with the Keep-then-Sequence_
				// order in WriteChildren. The filler constructor skips validation of the values
				// read back.
				return new OraKeepSequenceGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraKeepSequenceGrant, Builder>
		{
			protected override OraKeepSequenceGrant CreateErrorNode(ref LocationInfo location)
			{ return new OraKeepSequenceGrant(ref location); }

			protected override OraKeepSequenceGrant CreateErrorNode(Sequence<PlainAtom> text)
			{ return new OraKeepSequenceGrant(text); }

			public override OraKeepSequenceGrant.Builder CreateBuilder(OraKeepSequenceGrant node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraKeepSequenceGrant>
		{
			public Builder(OraKeepSequenceGrant origin = null) : base(origin)
			{}

			public override int TypeId { get { return OraConstants.@KeepSequenceGrant; } }

			protected override OraKeepSequenceGrant BuildImpl()
			{
				// With an origin node, the builder produces a tracked copy of that node rather
				// than a freshly emitted node.
				if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
				try
				{
					// A missing member surfaces from the emitter as ArgumentNullException and is
					// converted by GetMissingMemberException.
					return OraEmit.Instance.KeepSequenceGrant(Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
