/*
 * Defines a syntax-tree node for a grant that holds two keyword children, Create then Database.
 * The validating internal constructors reject null children and then hand off to protected
 * constructors that just assign them, while the error constructors keep only a location or raw
 * text. GetSlot, Copy, Replace, WriteChildren and CreateObject share one child order, Create at
 * index 0 and Database at index 1, and must stay in step when the members change. Nodes can also
 * be made through the cached NodeFactory or through the Builder, which either copies an origin
 * node or delegates to TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    	/// <summary>
    	/// Grant node with two read-only keyword members; the error-node constructors leave both of
    	/// them null.
    	/// </summary>
    	public class TdCreateDatabaseGrant
		: TdCompound
		, ISqlGrant
	{
		public readonly SqlKeyword Create;
		public readonly SqlKeyword Database;
		public const string NodeName = "CreateDatabaseGrant";

		[ExcludeFromCodeCoverage]
		internal TdCreateDatabaseGrant(SqlKeyword create, SqlKeyword database)
			: this(MemberValidation(create, database) ? create : default(SqlKeyword), database, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword database)
		{
			// Only the first null member, in declaration order, is named: with create present and
			// database null, the exception reports Database.
			string missingArg = create is null ? nameof(Create) : (database is null ? nameof(Database) : null);
			if (missingArg != null)
			{
				throw new ArgumentNullException(missingArg, $"{nameof(TdCreateDatabaseGrant)} must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TdCreateDatabaseGrant(
			SqlKeyword create, SqlKeyword database, int __filler): base(0)
		{
			this.Create = create;
			this.Database = database;
		}

		[ExcludeFromCodeCoverage]
		internal TdCreateDatabaseGrant(SqlKeyword create, SqlKeyword database, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, database) ? create : default(SqlKeyword), database)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateDatabaseGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword database): base(ref locationInfo, false)
		{
			this.Create = create;
			this.Database = database;
		}
		[ExcludeFromCodeCoverage]
		protected TdCreateDatabaseGrant(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdCreateDatabaseGrant(Sequence<PlainAtom> text):
			base(text) { }

		/// <summary>
		/// Called by NodeFactory.CreateErrorNode; the true passed to the base marks the node as an
		/// error, and no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateDatabaseGrant(ref LocationInfo locationInfo): base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdCreateDatabaseGrant(PlainAtom node):
			base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.CreateDatabaseGrant; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot indices must match SlotCount's value of 2 and the serializer's order; any
			// other index throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(this.Create);
				case 1: return slot.Fill(this.Database);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TdCreateDatabaseGrant, Builder>
		{
			protected override TdCreateDatabaseGrant CreateErrorNode(ref LocationInfo location)
			{ return new TdCreateDatabaseGrant(ref location); }
			protected override TdCreateDatabaseGrant CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TdCreateDatabaseGrant(text); }
			public override Builder CreateBuilder(TdCreateDatabaseGrant node)
			{ return new Builder(node); }
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateDatabaseGrant, Builder> Factory
		{
			// Built on the first read and then kept in the static field for reuse.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdCreateDatabaseGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// TdEmit builds the copy from the current children, and TrackCopy links it back to
			// this node through the optional token source.
			var copy = TdEmit.Instance.CreateCreateDatabaseGrant(this.Create, this.Database);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a replacement node from each child after the context has been applied to it;
			// this node stays unchanged.
			return TdEmit.Instance.CreateCreateDatabaseGrant(ctx.Apply(Create), ctx.Apply(Database));
		}

		private const long uniqueKey = 639276723623676638L;

		[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdCreateDatabaseGrant>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(TdCreateDatabaseGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Database);
			}
			protected override TdCreateDatabaseGrant CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads fill Create and then
				// Database, in the order WriteChildren wrote them; this constructor does not
				// validate.
				return new TdCreateDatabaseGrant((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0); 
			}
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateDatabaseGrant>
		{
			public Builder(TdCreateDatabaseGrant origin = null)
				: base(origin) {}
			public override int TypeId
			{
				get
				{
					return TdConstants.CreateDatabaseGrant;
				}
			}
			protected override TdCreateDatabaseGrant BuildImpl()
			{
				// An origin node short-circuits the build and returns a copy tracked with the
				// builder's token.
				if (this.Origin != null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}
				try
				{
					// With no origin, TdEmit builds the node from the accumulated Comments, and an
					// ArgumentNullException from it is rethrown as the builder's missing-member
					// error.
					return TdEmit.Instance.CreateDatabaseGrant(this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
