/*
 * Represents a grant made of a Keep keyword and a Sysguid keyword as a syntax-tree node with
 * readonly members. Keep is an ANSI SqlKeyword, while Sysguid is an OraKeyword, and the serializer
 * casts each value back to its own type. Slots, serialization and replacement all handle the
 * children in Keep, Sysguid order. New nodes come from OraEmit in Copy, Replace and the Builder.
 * Error nodes come from a single NodeFactory that is created lazily and leaves both members null.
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
	
	public class OraKeepSysguidGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Keep;
		
		public readonly OraKeyword Sysguid;

		public const string NodeName = "KeepSysguidGrant";

		[ExcludeFromCodeCoverage]
		internal OraKeepSysguidGrant(SqlKeyword keep, OraKeyword sysguid)
			: this(MemberValidation(keep, sysguid) ? keep : null, sysguid, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword keep, OraKeyword sysguid)
		{
			// Keep is tested first, so when both arguments are null the exception reports "Keep".
			string error = (keep == null) ? "Keep" : (sysguid == null) ? "Sysguid" : null;
			if (error != null)
			{throw new ArgumentNullException(error, "OraKeepSysguidGrant must not contain null members.");}
			return true;
		}
		
		/// <summary>
		/// Reached only by passing the dummy int. It stores the members as given, with no null
		/// check, and the serializer relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraKeepSysguidGrant(SqlKeyword keep, OraKeyword sysguid, int filler) : base(0)
		{
			Keep = keep;
			Sysguid = sysguid;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraKeepSysguidGrant(SqlKeyword keep, OraKeyword sysguid, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keep, sysguid) ? keep : null, sysguid)
		{}
		
		[ExcludeFromCodeCoverage]
		protected OraKeepSysguidGrant(ref LocationInfo locationInfo, SqlKeyword keep, OraKeyword sysguid)
			: base(ref locationInfo, false)
		{
			Keep = keep;
			Sysguid = sysguid;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraKeepSysguidGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}


		[ExcludeFromCodeCoverage]
		protected internal OraKeepSysguidGrant(Sequence<PlainAtom> text)
			: base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal OraKeepSysguidGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected OraKeepSysguidGrant(PlainAtom node)
			: base(node)
		{}

		const long uniqueKey = 639276723779626063L;

		[ExcludeFromCodeCoverage]
		protected override TypeId AstType { get { return OraConstants.@KeepSysguidGrant; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Keep and slot 1 is Sysguid. Any other index throws, so SlotCount must stay
			// 2 while there are two members.
			switch (index)
			{
				case 0: return slot.Fill(Keep);
				case 1: return slot.Fill(Sysguid);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraKeepSysguidGrant, Builder> Factory
		{
			// Created on first access and then reused for every later call.
			get { return (factory == null) ? factory = new NodeFactory() : factory; }
		}

		[ExcludeFromCodeCoverage]
		public new OraKeepSysguidGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses this node's keyword objects in the copy, then records the copy through
			// TrackCopy.
			var result = OraEmit.Instance.CreateKeepSysguidGrant(this.Keep, this.Sysguid);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member is passed through ctx.Apply on its own. A new node is built from both
			// results, even when neither member is replaced.
			return OraEmit.Instance.CreateKeepSysguidGrant(ctx.Apply(Keep), ctx.Apply(Sysguid));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraKeepSysguidGrant>
		{
			public override long Key { get { return OraKeepSysguidGrant.uniqueKey; } }

			protected override void WriteChildren(OraKeepSysguidGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Keep);
				ctx.Write(node.Sysguid);
			}

			protected override OraKeepSysguidGrant CreateObject(SerializerContext ctx)
			{
				// The reads happen left to right, matching WriteChildren. The first value is cast
				// to SqlKeyword and the second to OraKeyword, so swapping the write order would
				// make these casts fail.
				return new OraKeepSysguidGrant((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraKeepSysguidGrant, Builder>
		{
			protected override OraKeepSysguidGrant CreateErrorNode(ref LocationInfo location)
			{ return new OraKeepSysguidGrant(ref location); }

			protected override OraKeepSysguidGrant CreateErrorNode(Sequence<PlainAtom> text)
			{ return new OraKeepSysguidGrant(text); }

			public override OraKeepSysguidGrant.Builder CreateBuilder(OraKeepSysguidGrant node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraKeepSysguidGrant>
		{
			public Builder(OraKeepSysguidGrant origin = null) : base(origin)
			{}

			public override int TypeId { get { return OraConstants.@KeepSysguidGrant; } }

			protected override OraKeepSysguidGrant BuildImpl()
			{
				// A builder created from an existing node returns a tracked copy of that node.
				if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
				try
				{
					// An ArgumentNullException from the emitter is turned into the missing-member
					// exception that GetMissingMemberException builds.
					return OraEmit.Instance.KeepSysguidGrant(Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
