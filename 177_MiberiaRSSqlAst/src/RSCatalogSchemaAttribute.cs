/*
 * Defines an immutable syntax-tree node made of a With keyword, an optional No keyword, Data,
 * Catalog and Schema keywords, and an optional schema name, together with its factory, serializer
 * and builder. The internal constructors check the four required keywords for null and then hand
 * off to protected constructors that only assign fields. The serializer uses one of those
 * protected constructors, and error nodes use the others. GetSlot, WriteChildren and CreateObject
 * all visit the children in the same order, so the three must stay in step. Builder edits a node
 * either by calling Copy on an origin node or by creating a new one through RSEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    [ExcludeFromCodeCoverage]
	public class RSCatalogSchemaAttribute : RSCompound, IPgDatabaseAttribute
    {
		/// <summary>
		/// Created lazily by the Factory property on first access and then reused.
		/// </summary>
		private static NodeFactory factory = null;

		public readonly SqlKeyword With;
		public readonly Option<SqlKeyword> No;
		public readonly SqlKeyword Data;
		public readonly SqlKeyword Catalog;
		public readonly SqlKeyword Schema;
		public readonly Option<SqlName> SchemaName;

		/// <summary>
		/// Given to the serialization framework through Serializer.Key as the identifier for this
		/// node type.
		/// </summary>
		private const long uniqueKey = 639276723832742345L;
		public const string NodeName = "CatalogSchemaAttribute";

		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes `with`
		/// on unchanged; this lets the check run inside the constructor initializer, before any
		/// field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSCatalogSchemaAttribute(SqlKeyword with, Option<SqlKeyword> no, SqlKeyword data, SqlKeyword catalog, SqlKeyword schema, Option<SqlName> schemaName)
			: this(MemberValidation(with, data, catalog, schema) ? with : null, no, data, catalog, schema, schemaName, 0)
		{
		}

		/// <summary>
		/// Only the first null member in the order With, Data, Catalog, Schema is reported: if both
		/// with and data are null, the exception names "With"; the optional No and SchemaName are
		/// not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword with, SqlKeyword data, SqlKeyword catalog, SqlKeyword schema)
		{
			string error = null;
			if (with == null) error = "With";
			else if (data == null) error = "Data";
			else if (catalog == null) error = "Catalog";
			else if (schema == null) error = "Schema";

			if (error != null) throw new System.ArgumentNullException(error, "RSCatalogSchemaAttribute must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused __filler parameter only separates this overload from the validating internal
		/// one; nothing here is checked, and the serializer's CreateObject relies on that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSCatalogSchemaAttribute(SqlKeyword with, Option<SqlKeyword> no, SqlKeyword data, SqlKeyword catalog, SqlKeyword schema, Option<SqlName> schemaName, int __filler)
			: base(/* Fillers */ 0)
		{
			this.With = with;
			this.No = no;
			this.Data = data;
			this.Catalog = catalog;
			this.Schema = schema;
			this.SchemaName = schemaName;
		}

		/// <summary>
		/// Validates the same way as the other internal constructor, but also records the source
		/// location and passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSCatalogSchemaAttribute(SqlKeyword with, Option<SqlKeyword> no, SqlKeyword data, SqlKeyword catalog, SqlKeyword schema, Option<SqlName> schemaName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, data, catalog, schema) ? with : null, no, data, catalog, schema, schemaName)
        {
        }

		[ExcludeFromCodeCoverage]
		protected RSCatalogSchemaAttribute(ref LocationInfo locationInfo, SqlKeyword with, Option<SqlKeyword> no, SqlKeyword data, SqlKeyword catalog, SqlKeyword schema, Option<SqlName> schemaName)
			: base(ref locationInfo, false)
        {
			this.With = with;
			this.No = no;
			this.Data = data;
			this.Catalog = catalog;
			this.Schema = schema;
			this.SchemaName = schemaName;
		}

		[ExcludeFromCodeCoverage]
		protected RSCatalogSchemaAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Builds an error node from raw text; all member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSCatalogSchemaAttribute(Sequence<PlainAtom> text)
			: base(text)
        {
        }

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode to make an error node at a location; isError is true
		/// and all member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSCatalogSchemaAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected RSCatalogSchemaAttribute(PlainAtom node)
			: base(node)
        {
        }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get	{ return RSConstants.CatalogSchemaAttribute; }
		}

		/// <summary>
		/// Index 0 to 5 follows field order; optional members fill the slot through their Option,
		/// and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(With);
				case 1: return No.Fill(ref slot);
				case 2: return slot.Fill(Data);
				case 3: return slot.Fill(Catalog);
				case 4: return slot.Fill(Schema);
				case 5: return SchemaName.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }

		[ExcludeFromCodeCoverage]
		public static Factory<RSCatalogSchemaAttribute, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument keeps the current value; no true gives the No keyword, false gives an
		/// empty option. For example, Copy(no: false) returns a node without No but with the same
		/// keywords and SchemaName. The other four keywords are always reused, and TrackCopy links
		/// the result to the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSCatalogSchemaAttribute Copy(bool? no = null, Nullable<Option<SqlName>> schemaName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			RSCatalogSchemaAttribute result = RSEmit.Instance.CreateCatalogSchemaAttribute(With, no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No : Option.Empty) : No, Data, Catalog, Schema, schemaName.HasValue ? schemaName.Value : SchemaName);

			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node after applying the replacer context to every child, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return RSEmit.Instance.CreateCatalogSchemaAttribute(ctx.Apply(With), ctx.Apply(No), ctx.Apply(Data), ctx.Apply(Catalog), ctx.Apply(Schema), ctx.Apply(SchemaName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSCatalogSchemaAttribute, Builder>
		{
			protected override RSCatalogSchemaAttribute CreateErrorNode(ref LocationInfo location)
			{
				return new RSCatalogSchemaAttribute(ref location);
			}

			protected override RSCatalogSchemaAttribute CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSCatalogSchemaAttribute(text);
			}

			public override Builder CreateBuilder( RSCatalogSchemaAttribute node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets the composition container discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSCatalogSchemaAttribute>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(RSCatalogSchemaAttribute node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				node.No.Serialize(ctx);
				ctx.Write(node.Data);
				ctx.Write(node.Catalog);
				ctx.Write(node.Schema);
				node.SchemaName.Serialize(ctx);
			}

			/// <summary>
			/// Uses the non-validating constructor, so null keywords read from the stream are not
			/// rejected here.
			/// </summary>
			protected override RSCatalogSchemaAttribute CreateObject(SerializerContext ctx)
			{
				return new RSCatalogSchemaAttribute((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSCatalogSchemaAttribute>
		{
			/// <summary>
			/// Null means "keep the origin's setting" when BuildImpl copies; it is set to true only
			/// when the origin has No.
			/// </summary>
			private Nullable<bool> no = null;
			private Member<SqlName> schemaName = new Member<SqlName>();

			/// <summary>
			/// Only the optional members are loaded from the origin; the required keywords come
			/// back later through Origin.Copy.
			/// </summary>
			public Builder(RSCatalogSchemaAttribute origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.No.HasValue) { this.no = origin.No.HasValue; }
					if (origin.SchemaName.HasValue) { this.schemaName.Value = origin.SchemaName.Value; }
				}
			}

			public override int TypeId { get { return RSConstants.CatalogSchemaAttribute; } }

			public Nullable<bool> No
			{
				get { return this.no; }
				set { this.no = value; SetModified(); }
			}

			public SqlName SchemaName
			{
				get { return this.schemaName.Value; }
				set { this.schemaName.SetValue(value, this); }
			}
			public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.schemaName); }
			public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.schemaName.SetBuilder((IAstBuilder<SqlName>)builder, this); }
			public MemberProxy<SqlName> GetSchemaNameSlot() { return CreateMemberProxy(this, builder => ref builder.schemaName); }

			/// <summary>
			/// With an origin, Copy keeps its keywords, and a nested schema-name builder wins over
			/// a plain value. Without one, RSEmit creates the node from the flag and comments, and
			/// an ArgumentNullException is turned into a missing-member error.
			/// </summary>
			protected override RSCatalogSchemaAttribute BuildImpl()
			{
				if (Origin != null) return Origin.Copy(this.no, Option.New<SqlName>(this.schemaName.Builder?.Build() ?? this.schemaName.Value), this.CopyTrackerToken);
				try
				{
					return RSEmit.Instance.CatalogSchemaAttribute(this.no, this.schemaName.Builder?.Build() ?? this.schemaName.Value, this.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
