/*
 * An immutable syntax-tree node holding two keywords, Create and Zone. They are stored in readonly
 * fields, exposed as slots 0 and 1, and serialized in that order. Node creation from the builder,
 * Copy and Replace all go through TdEmit. NodeFactory supplies error nodes built from a location
 * or raw text, which carry no children.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
	public class TdCreateZoneGrant : TdCompound, ISqlGrant
	{
		public const string NodeName = "CreateZoneGrant";

		public readonly SqlKeyword Create;
		public readonly SqlKeyword Zone;

		[ ExcludeFromCodeCoverage ]
		internal TdCreateZoneGrant(SqlKeyword create, SqlKeyword zone)
			: this(MemberValidation(create, zone) ? create : default(SqlKeyword), zone, 0) {}

		[ ExcludeFromCodeCoverage ]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword zone)
		{
			// The order of checks decides the reported name: for a null zone with create present,
			// the exception names "Zone".
			string nullName = create == null ? "Create" : zone == null ? "Zone" : null;
			if( nullName != null ) throw new ArgumentNullException(nullName, "TdCreateZoneGrant must not contain null members.");
			return true;
		}

		[ ExcludeFromCodeCoverage ]
		protected
		TdCreateZoneGrant(SqlKeyword create, SqlKeyword zone, int __filler)
			: base(0)
		{
			Create = create;
			Zone = zone;
		}

		[ ExcludeFromCodeCoverage ]
		internal TdCreateZoneGrant(SqlKeyword create, SqlKeyword zone, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, zone) ? create : default(SqlKeyword), zone) { }

		[ ExcludeFromCodeCoverage ]
		protected
		TdCreateZoneGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword zone)
			: base(ref locationInfo, false)
		{
			Create = create;
			Zone = zone;
		}

		[ ExcludeFromCodeCoverage ]
		protected TdCreateZoneGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ ExcludeFromCodeCoverage ]
		protected internal TdCreateZoneGrant(Sequence<PlainAtom> text) : base(text) {} 

		/// <summary>
		/// Forwards isError as true, marking a node that stands for text that failed to parse into
		/// its children.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected internal TdCreateZoneGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {} 

		[ ExcludeFromCodeCoverage ]
		protected TdCreateZoneGrant(PlainAtom node) : base(node) {} 

		[ ExcludeFromCodeCoverage ]
		protected override int AstType { get { return TdConstants.CreateZoneGrant; } }

		[ ExcludeFromCodeCoverage ]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Slots follow field order, so 0 is Create and 1 is Zone; the SlotCount of 2 must
				// change together with these cases.
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Zone);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ ExcludeFromCodeCoverage ]
		protected override int SlotCount { get { return 2; } }

		private static NodeFactory factory;

		[ ExcludeFromCodeCoverage ]
		public static Zenletia.Common.AST.Factory<TdCreateZoneGrant, TdCreateZoneGrant.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCreateZoneGrant>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdCreateZoneGrant node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Create);
				ctx.Write<SqlKeyword>(node.Zone);
			}

			protected override TdCreateZoneGrant CreateObject(SerializerContext ctx)
			{
				// Reads must follow WriteChildren's order, and the left-to-right evaluation of
				// arguments guarantees that Create comes back first.
				return new TdCreateZoneGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCreateZoneGrant>
		{
			public Builder(TdCreateZoneGrant origin = null) : base(origin){}

			public override int TypeId { get { return TdConstants.CreateZoneGrant; } }

			protected override TdCreateZoneGrant BuildImpl()
			{
				// An origin node short-circuits the build into a tracked copy.
				if(Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return TdEmit.Instance.CreateZoneGrant(Comments);
				}
				catch(ArgumentNullException e)
				{
					// The missing child named in the ArgumentNullException is reported through
					// GetMissingMemberException.
					throw GetMissingMemberException(e);
				}
			}
		}

		/// <summary>
		/// Serves as this node type's serializer key.
		/// </summary>
		const long uniqueKey = 639276723623684318;
		private static readonly Nil InitToken;

		[ ExcludeFromCodeCoverage ]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdCreateZoneGrant, TdCreateZoneGrant.Builder>
		{

			protected override
			TdCreateZoneGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateZoneGrant(ref location);
			}

			protected override
			TdCreateZoneGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateZoneGrant(text);
			}

			public override TdCreateZoneGrant.Builder CreateBuilder(TdCreateZoneGrant node)
			{
				return new TdCreateZoneGrant.Builder(node);
			}
		}

		[ ExcludeFromCodeCoverage ]
		public TdCreateZoneGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Creates the new node through TdEmit with the current Create and Zone, then registers
			// it as a copy.
			var copy = TdEmit.Instance.CreateCreateZoneGrant(Create, Zone);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ ExcludeFromCodeCoverage ]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through ctx.Apply, Create first, and a new node is returned while
			// this one stays unchanged.
			return TdEmit.Instance.CreateCreateZoneGrant(ctx.Apply(Create), ctx.Apply(Zone));
		}

		static TdCreateZoneGrant() { InitToken = TdLanguageServices.InitToken; }

		[ ExcludeFromCodeCoverage ]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
	}

}
