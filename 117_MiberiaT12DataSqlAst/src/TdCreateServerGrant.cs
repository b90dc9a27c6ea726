/*
 * An immutable syntax-tree node with two keyword children, Create and Server. Its constructors,
 * slots, serializer, builder and factory follow the same pattern as the three-child
 * owner-procedure grant, scaled down to two members. Callers that reach it through the internal
 * constructors get an ArgumentNullException for a missing child. Serialization and Copy rebuild it
 * without running that check.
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
	public class TdCreateServerGrant : TdCompound, ISqlGrant
	{
		public const string NodeName = "CreateServerGrant";

		public readonly SqlKeyword Create;
		public readonly SqlKeyword Server;

		[ ExcludeFromCodeCoverage ]
		internal TdCreateServerGrant(SqlKeyword create, SqlKeyword server)
			: this(MemberValidation(create, server) ? create : default(SqlKeyword), server, 0) {}

		[ ExcludeFromCodeCoverage ]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword server)
		{
			// With create present and server null, nullName becomes "Server"; when both are null,
			// only "Create" is reported.
			string nullName = create == null ? "Create" : server == null ? "Server" : null;
			if( nullName != null ) throw new ArgumentNullException(nullName, "TdCreateServerGrant must not contain null members.");
			return true;
		}

		[ ExcludeFromCodeCoverage ]
		protected
		TdCreateServerGrant(SqlKeyword create, SqlKeyword server, int __filler)
			: base(0)
		{
			Create = create;
			Server = server;
		}

		[ ExcludeFromCodeCoverage ]
		internal TdCreateServerGrant(SqlKeyword create, SqlKeyword server, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, server) ? create : default(SqlKeyword), server) { }

		[ ExcludeFromCodeCoverage ]
		protected
		TdCreateServerGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword server)
			: base(ref locationInfo, false)
		{
			Create = create;
			Server = server;
		}

		[ ExcludeFromCodeCoverage ]
		protected TdCreateServerGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ ExcludeFromCodeCoverage ]
		protected internal TdCreateServerGrant(Sequence<PlainAtom> text) : base(text) {} 

		/// <summary>
		/// The error form: isError is true and both children stay null, so slot reads on such a
		/// node return nulls.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected internal TdCreateServerGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {} 

		[ ExcludeFromCodeCoverage ]
		protected TdCreateServerGrant(PlainAtom node) : base(node) {} 

		[ ExcludeFromCodeCoverage ]
		protected override int AstType { get { return TdConstants.CreateServerGrant; } }

		[ ExcludeFromCodeCoverage ]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Index 0 is Create and 1 is Server; SlotCount returns 2 to match, and index 2 or
				// any other value throws.
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Server);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ ExcludeFromCodeCoverage ]
		protected override int SlotCount { get { return 2; } }

		private static NodeFactory factory;

		[ ExcludeFromCodeCoverage ]
		public static Zenletia.Common.AST.Factory<TdCreateServerGrant, TdCreateServerGrant.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCreateServerGrant>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdCreateServerGrant node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Create);
				ctx.Write<SqlKeyword>(node.Server);
			}

			protected override TdCreateServerGrant CreateObject(SerializerContext ctx)
			{
				// Argument order matters here: the first Read yields Create and the second yields
				// Server, mirroring WriteChildren.
				return new TdCreateServerGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCreateServerGrant>
		{
			public Builder(TdCreateServerGrant origin = null) : base(origin){}

			public override int TypeId { get { return TdConstants.CreateServerGrant; } }

			protected override TdCreateServerGrant BuildImpl()
			{
				// Copying the origin takes priority over building from comments.
				if(Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return TdEmit.Instance.CreateServerGrant(Comments);
				}
				catch(ArgumentNullException e)
				{
					// Turns the null-argument failure from TdEmit into the builder's own
					// missing-member error.
					throw GetMissingMemberException(e);
				}
			}
		}

		/// <summary>
		/// Returned from Serializer.Key to identify this node type's serialized form.
		/// </summary>
		const long uniqueKey = 639276723623683207;
		private static readonly Nil InitToken;

		[ ExcludeFromCodeCoverage ]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdCreateServerGrant, TdCreateServerGrant.Builder>
		{

			protected override
			TdCreateServerGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateServerGrant(ref location);
			}

			protected override
			TdCreateServerGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateServerGrant(text);
			}

			public override TdCreateServerGrant.Builder CreateBuilder(TdCreateServerGrant node)
			{
				return new TdCreateServerGrant.Builder(node);
			}
		}

		[ ExcludeFromCodeCoverage ]
		public TdCreateServerGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The new node gets the same two children, and TrackCopy records its relation to this
			// node.
			var copy = TdEmit.Instance.CreateCreateServerGrant(Create, Server);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ ExcludeFromCodeCoverage ]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to Create, then to Server, and builds a fresh node from the
			// results.
			return TdEmit.Instance.CreateCreateServerGrant(ctx.Apply(Create), ctx.Apply(Server));
		}

		/// <summary>
		/// The static constructor ties first use of this type to TdLanguageServices being
		/// initialized.
		/// </summary>
		static TdCreateServerGrant() { InitToken = TdLanguageServices.InitToken; }

		[ ExcludeFromCodeCoverage ]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
	}

}
