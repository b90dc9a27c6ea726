/*
 * Defines the syntax-tree node for an ADD ATTRIBUTE action of an ALTER statement. It holds four
 * required children (two keywords, a name and a data type) and three optional ones (default,
 * collate, cascade/restrict). The public constructors check the required children for null, then
 * hand off to protected constructors that only store fields. Tree walkers read the children
 * through seven numbered slots, and the nested Serializer writes and reads them in that same
 * order. The Builder edits a node either by calling Copy on an existing one or by building a fresh
 * one through SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlAddAttributeElement : SqlCompound, ISqlAlterStatementAction
	{
		public readonly SqlKeyword Add;
		public readonly SqlKeyword Attribute;
		public readonly SqlName Name;
		public readonly SqlDataType Type;
		public readonly Option<SqlDefaultClause> Default;
		public readonly Option<SqlCollate> Collate;
		public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;
		public const string NodeName = "AddAttributeElement";
		private const long uniqueKey = 639276723485133813L;


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAddAttributeElement(SqlKeyword @add, SqlKeyword attribute, SqlName name, SqlDataType type, Option<SqlDefaultClause> @default, Option<SqlCollate> collate, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict) : this(MemberValidation(@add, attribute, name, type) ? @add : null, attribute, name, type, @default, collate, cascadeOrRestrict, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @add, SqlKeyword attribute, SqlName name, SqlDataType type)
		{
			// Only the first null member in declaration order is reported. For example, if both
			// name and type are null, the exception names "Name".
			string memberName = null;
			if(@add == null) memberName = "Add";
			else if(attribute == null) memberName = "Attribute";
			else if(name == null) memberName = "Name";
			else if(type == null) memberName = "Type";
			if(memberName != null)
			{
				throw new ArgumentNullException(memberName, "SqlAddAttributeElement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this unchecked overload from the internal one
		/// with the same member list. Serializer.CreateObject relies on it to skip the null
		/// validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAddAttributeElement(SqlKeyword @add, SqlKeyword attribute, SqlName name, SqlDataType type, Option<SqlDefaultClause> @default, Option<SqlCollate> collate, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler) : base(0)
		{
			Add = @add;
			Attribute = attribute;
			Name = name;
			Type = type;
			Default = @default;
			Collate = collate;
			CascadeOrRestrict = cascadeOrRestrict;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAddAttributeElement(SqlKeyword @add, SqlKeyword attribute, SqlName name, SqlDataType type, Option<SqlDefaultClause> @default, Option<SqlCollate> collate, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@add, attribute, name, type) ? @add : null, attribute, name, type, @default, collate, cascadeOrRestrict)
		{
		}

		/// <summary>
		/// Stores the same seven members as the filler overload, but passes source location to the
		/// base and marks the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAddAttributeElement(ref LocationInfo locationInfo, SqlKeyword @add, SqlKeyword attribute, SqlName name, SqlDataType type, Option<SqlDefaultClause> @default, Option<SqlCollate> collate, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict) : base(ref locationInfo, false)
		{
			Add = @add;
			Attribute = attribute;
			Name = name;
			Type = type;
			Default = @default;
			Collate = collate;
			CascadeOrRestrict = cascadeOrRestrict;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAddAttributeElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text, with no members set. NodeFactory uses it when
		/// parsing fails.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlAddAttributeElement(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node that carries only a location, with isError set to true. It is the
		/// other error path used by NodeFactory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlAddAttributeElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAddAttributeElement(PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.AddAttributeElement;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order (keywords, name, type, then the three optionals) must match SlotCount
			// and stay in step with the Serializer's write order. The optional members fill the
			// slot through their Option wrapper.
			switch(index)
			{
				case 0: return slot.Fill(Add);
				case 1: return slot.Fill(Attribute);
				case 2: return slot.Fill(Name);
				case 3: return slot.Fill(Type);
				case 4: return Default.Fill(ref slot);
				case 5: return Collate.Fill(ref slot);
				case 6: return CascadeOrRestrict.Fill(ref slot);
				// Any index outside 0–6 throws, matching SlotCount of 7.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlAddAttributeElement, SqlAddAttributeElement.Builder>
		{
			protected override SqlAddAttributeElement CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAddAttributeElement(ref location);
			}

			protected override SqlAddAttributeElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAddAttributeElement(text);
			}

			public override Builder CreateBuilder(SqlAddAttributeElement node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlAddAttributeElement, Builder> Factory => factory ?? (factory = new NodeFactory());

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlAddAttributeElement Copy(SqlName name = null, SqlDataType type = null, Option<SqlDefaultClause>? @default = null, Option<SqlCollate>? collate = null, CascadeRestrictKeyword? cascadeOrRestrict = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Add and Attribute keywords always come from this node. A null argument keeps the
			// current member. The nullable Option parameters let a caller tell "keep" (null) apart
			// from "set to a specific Option". For example, Copy(type: t) keeps the name, default,
			// collate and cascade and swaps only the type. The cascade enum is turned into a
			// keyword node through the cast.
			var instance = SqlEmit.Instance.CreateAddAttributeElement(Add, Attribute, name ?? Name, type ?? Type, (@default.HasValue ? @default.Value : Default), (collate.HasValue ? collate.Value : Collate), (cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)(SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : CascadeOrRestrict));
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, the keywords included, passes through the replacer context, and the
			// node is rebuilt through SqlEmit. Any child can therefore be substituted.
			return SqlEmit.Instance.CreateAddAttributeElement(ctx.Apply(Add), ctx.Apply(Attribute), ctx.Apply(Name), ctx.Apply(Type), ctx.Apply(Default), ctx.Apply(Collate), ctx.Apply(CascadeOrRestrict));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlAddAttributeElement>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlAddAttributeElement node, SerializerContext ctx)
			{
				// The read order in CreateObject must mirror this write order exactly, or the
				// children will be cast to the wrong types.
				ctx.Write(node.Add);
				ctx.Write(node.Attribute);
				ctx.Write(node.Name);
				ctx.Write(node.Type);
				node.Default.Serialize(ctx);
				node.Collate.Serialize(ctx);
				node.CascadeOrRestrict.Serialize(ctx);
			}

			protected override SqlAddAttributeElement CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes skip the null validation.
				return new SqlAddAttributeElement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlDataType)ctx.Read(), Option<SqlDefaultClause>.Read(ctx), Option<SqlCollate>.Read(ctx), Option<SqlCascadeRestrictKeyword>.Read(ctx), 0);
			}

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlAddAttributeElement>
		{
			/// <summary>
			/// Each Member holds either a finished child node or a nested builder.
			/// CascadeOrRestrict is kept as a plain enum instead.
			/// </summary>
			Member<SqlName> name;
			Member<SqlDataType> type;
			Member<SqlDefaultClause> @default;
			Member<SqlCollate> collate;
			CascadeRestrictKeyword? cascadeOrRestrict;

			public Builder(SqlAddAttributeElement origin = null) : base(origin)
			{
				// Optional members are copied only when present, so absent ones stay in their
				// default, empty state.
				if(origin != null)
				{
					name.Value = origin.Name;
					type.Value = origin.Type;
					if(origin.Default.HasValue) @default.Value = origin.Default.Value;
					if(origin.Collate.HasValue) collate.Value = origin.Collate.Value;
					// The keyword node's Kind is cast back to the enum that the Builder exposes.
					if(origin.CascadeOrRestrict.HasValue) cascadeOrRestrict = (CascadeRestrictKeyword)origin.CascadeOrRestrict.Value.Kind;
				}
			}

			public override int TypeId => SqlConstants.AddAttributeElement;

			public SqlName Name
			{
				get => name.Value;
				// Name is required, so the setter refuses null. Default and Collate further down
				// accept null because they are optional.
				set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes the builder's own Member directly.
				return CreateMemberProxy(this, static builder => ref builder.name);
			}

			public SqlDataType Type
			{
				get => type.Value;
				set => type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
			}

			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDataType where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref type);
			}

			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDataType
			{
				type.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetTypeSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.type);
			}

			public SqlDefaultClause Default
			{
				get => @default.Value;
				set => @default.SetValue(value, this);
			}

			public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDefaultClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref @default);
			}

			public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDefaultClause
			{
				@default.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDefaultClause> GetDefaultSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.@default);
			}

			public SqlCollate Collate
			{
				get => collate.Value;
				set => collate.SetValue(value, this);
			}

			public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlCollate where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref collate);
			}

			public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlCollate
			{
				collate.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCollate> GetCollateSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.collate);
			}

			public CascadeRestrictKeyword? CascadeOrRestrict
			{
				get => cascadeOrRestrict;
				set
				{
					cascadeOrRestrict = value;
					// The plain field bypasses Member tracking, so the builder has to be marked
					// modified by hand.
					SetModified();
				}
			}

			protected override SqlAddAttributeElement BuildImpl()
			{
				if(Origin != null)
				{
					// When editing an existing node, a pending nested builder takes precedence
					// over the stored value for default and collate. Because these are passed as
					// non-null Options, Copy uses the builder's values instead of the origin's. A
					// null cascadeOrRestrict keeps the origin's keyword.
					return Origin.Copy(name.GetValue(), type.GetValue(), (Option.New(@default.Builder?.Build() ?? @default.Value)), (Option.New(collate.Builder?.Build() ?? collate.Value)), cascadeOrRestrict, CopyTrackerToken);
				}

				try
				{
					// Without an origin, a fresh node is emitted along with the builder's
					// comments. A missing required member surfaces as an ArgumentNullException and
					// is converted into the builder's missing-member exception.
					return SqlEmit.Instance.AddAttributeElement(name.GetValue(), type.GetValue(), @default.Builder?.Build() ?? @default.Value, collate.Builder?.Build() ?? collate.Value, cascadeOrRestrict, Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
