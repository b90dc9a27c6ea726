/*
 * Defines a syntax-tree node with three keyword children: Create, then Dataset (a TdKeyword), then
 * Schema. The validating internal constructors reject a null child before anything is stored,
 * while the protected constructors only assign, and the error constructors keep a location or raw
 * text with no children. Slot lookup, Copy, Replace and the serializer all use the order Create,
 * Dataset, Schema at indices 0 to 2. Serialization also depends on the mixed types: the reader
 * casts each child to the type expected at its position. A factory created on first use and a
 * nested Builder offer two other ways to get instances.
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
    	/// Grant node holding three read-only keywords, two of type SqlKeyword and one of type
    	/// TdKeyword; the error constructors leave all three null.
    	/// </summary>
    	public class TdCreateDatasetSchemaGrant
		: TdCompound
		, ISqlGrant
	{
		public readonly SqlKeyword Create;
		public readonly TdKeyword Dataset;
		public readonly SqlKeyword Schema;
		public const string NodeName = "CreateDatasetSchemaGrant";

		[ExcludeFromCodeCoverage]
		internal TdCreateDatasetSchemaGrant(SqlKeyword create, TdKeyword dataset, SqlKeyword schema)
			: this(MemberValidation(create, dataset, schema) ? create : default(SqlKeyword), dataset, schema, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, TdKeyword dataset, SqlKeyword schema)
		{
			// The nested conditionals stop at the first null in declaration order: with create set
			// and both dataset and schema null, the exception names Dataset.
			string missingArg = create is null ? nameof(Create) : (dataset is null ? nameof(Dataset) : (schema is null ? nameof(Schema) : null));
			if (missingArg != null)
			{
				throw new ArgumentNullException(missingArg, $"{nameof(TdCreateDatasetSchemaGrant)} must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TdCreateDatasetSchemaGrant(
			SqlKeyword create, TdKeyword dataset, SqlKeyword schema, int __filler): base(0)
		{
			this.Create = create;
			this.Dataset = dataset;
			this.Schema = schema;
		}

		[ExcludeFromCodeCoverage]
		internal TdCreateDatasetSchemaGrant(SqlKeyword create, TdKeyword dataset, SqlKeyword schema, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, dataset, schema) ? create : default(SqlKeyword), dataset, schema)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateDatasetSchemaGrant(ref LocationInfo locationInfo, SqlKeyword create, TdKeyword dataset, SqlKeyword schema): base(ref locationInfo, false)
		{
			this.Create = create;
			this.Dataset = dataset;
			this.Schema = schema;
		}
		[ExcludeFromCodeCoverage]
		protected TdCreateDatasetSchemaGrant(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdCreateDatasetSchemaGrant(Sequence<PlainAtom> text):
			base(text) { }

		/// <summary>
		/// Error-node constructor used by NodeFactory: it passes true as the error flag and leaves
		/// all members unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateDatasetSchemaGrant(ref LocationInfo locationInfo): base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdCreateDatasetSchemaGrant(PlainAtom node):
			base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.CreateDatasetSchemaGrant; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The three indices must stay aligned with SlotCount and with the serializer's order;
			// index 3 or any negative index throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(this.Create);
				case 1: return slot.Fill(this.Dataset);
				case 2: return slot.Fill(this.Schema);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TdCreateDatasetSchemaGrant, Builder>
		{
			protected override TdCreateDatasetSchemaGrant CreateErrorNode(ref LocationInfo location)
			{ return new TdCreateDatasetSchemaGrant(ref location); }
			protected override TdCreateDatasetSchemaGrant CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TdCreateDatasetSchemaGrant(text); }
			public override Builder CreateBuilder(TdCreateDatasetSchemaGrant node)
			{ return new Builder(node); }
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateDatasetSchemaGrant, Builder> Factory
		{
			// Built on the first read and cached in the static field, where later reads pick it
			// up.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdCreateDatasetSchemaGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// TdEmit builds the new node from the current three children, and TrackCopy then
			// associates it with this node through the optional token source.
			var copy = TdEmit.Instance.CreateCreateDatasetSchemaGrant(this.Create, this.Dataset, this.Schema);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to each of the three children in turn, and a new node is
			// built from the results, leaving this node as it was.
			return TdEmit.Instance.CreateCreateDatasetSchemaGrant(ctx.Apply(Create), ctx.Apply(Dataset), ctx.Apply(Schema));
		}

		private const long uniqueKey = 639276723623677797L;

		[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdCreateDatasetSchemaGrant>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(TdCreateDatasetSchemaGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Dataset);
				ctx.Write(node.Schema);
			}
			protected override TdCreateDatasetSchemaGrant CreateObject(SerializerContext ctx)
			{
				// The reads run left to right and are cast SqlKeyword, TdKeyword, SqlKeyword,
				// matching the order WriteChildren wrote them; data in another order would fail a
				// cast. The filler constructor adds no null check.
				return new TdCreateDatasetSchemaGrant((SqlKeyword) ctx.Read(), (TdKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0); 
			}
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateDatasetSchemaGrant>
		{
			public Builder(TdCreateDatasetSchemaGrant origin = null)
				: base(origin) {}
			public override int TypeId
			{
				get
				{
					return TdConstants.CreateDatasetSchemaGrant;
				}
			}
			protected override TdCreateDatasetSchemaGrant BuildImpl()
			{
				// A builder made from an existing node returns a tracked copy of it instead of
				// building anew.
				if (this.Origin != null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}
				try
				{
					// With no origin, construction goes through TdEmit with the builder's
					// Comments, and an ArgumentNullException is turned into the builder's
					// missing-member exception.
					return TdEmit.Instance.CreateDatasetSchemaGrant(this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
