/*
 * Represents a DCM SELECT node in the Snowflake SQL syntax tree, holding a SELECT keyword, a
 * required select list and an optional FROM clause. The internal constructors check that the
 * keyword and list are non-null before chaining to protected constructors that only assign fields,
 * while the error-node constructors never assign the three members. GetSlot exposes the children
 * by index in the same order that the Serializer writes and reads them, so these two must stay
 * aligned. Builder gathers list and FROM values or sub-builders and produces a node through Copy
 * when editing an existing node, or through SfEmit otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;


namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfDcmSelect: SfCompound
	{
		/// <summary>
		/// Keyword node that Copy and Builder always take from the existing node; only Replace can
		/// substitute it.
		/// </summary>
		public readonly SqlKeyword Select;

		public readonly SfDcmSelectList List;

		/// <summary>
		/// An empty Option means the statement has no FROM clause; slot 2 and serialization pass
		/// the Option itself rather than a node.
		/// </summary>
		public readonly Option<SfDcmFrom> From;

		/// <summary>
		/// Node name.
		/// </summary>
		public new const string NodeName = @"DcmSelect";
		
		/// <summary>
		/// Set on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>
		/// Returned as the serializer Key, which identifies this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639300328274226316L;
		
		/// <summary>
		/// Validation runs inside the chained argument, so a null select or list throws before any
		/// field is set; the trailing 0 picks the overload that assigns fields.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfDcmSelect(SqlKeyword select, SfDcmSelectList list, Option<SfDcmFrom> from):
			this(MemberValidation(select, list) ? select : default(SqlKeyword), list, from, 0)
		{}
		
		/// <summary>
		/// Select is checked before List, so if both are null the exception names Select. From is
		/// not checked because an empty Option is valid. It returns true only so that it can sit
		/// inside a constructor-chain expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword select, SfDcmSelectList list)
		{
			string errMbr = 
				select==null ? "Select" :
				list==null ? "List" :
				default(string);
			if (errMbr!=null)
				throw new ArgumentNullException(errMbr, "SfDcmSelect must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns fields with no null check; the unused int parameter only keeps this signature
		/// apart from the validating overload. The deserializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelect(SqlKeyword select, SfDcmSelectList list, Option<SfDcmFrom> from, int __filler):
			base(0)
		{
			Select = select;
			List = list;
			From = from;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfDcmSelect(SqlKeyword select, SfDcmSelectList list, Option<SfDcmFrom> from, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(select, list) ? select : default(SqlKeyword), list, from)
		{}
		
		/// <summary>
		/// Like the unchecked overload, but it records the source location and passes false so the
		/// node is not marked as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelect(ref LocationInfo locationInfo, SqlKeyword select, SfDcmSelectList list, Option<SfDcmFrom> from):
			base(ref locationInfo, false)
		{
			Select = select;
			List = list;
			From = from;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelect(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfDcmSelect(Sequence<PlainAtom> text): base(text)
		{}
		
		/// <summary>
		/// Error node at a location: the base receives isError true, and Select, List and From are
		/// never assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfDcmSelect(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelect(PlainAtom node):
			base(node)
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.DcmSelect; } }
		
		/// <summary>
		/// Index 0 is Select, 1 is List and 2 is From. SlotCount must equal the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Select);
				case 1: return slot.Fill(List);
				case 2: return From.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfDcmSelect, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Null arguments keep the current List and From. Passing an Option with no value, rather
		/// than null, drops the FROM clause. The copy is recorded through TrackCopy with the given
		/// token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfDcmSelect Copy(SfDcmSelectList list = null, Option<SfDcmFrom>? from = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreateDcmSelect(Select, list ?? List, from ?? From);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Rebuilds the node with each child passed through the replacer context, in slot order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateDcmSelect(ctx.Apply(Select), ctx.Apply(List), ctx.Apply(From));
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SfDcmSelect, Builder>
		{
			protected override SfDcmSelect CreateErrorNode(ref LocationInfo location)
			{
				return new SfDcmSelect(ref location);
			}
			
			protected override SfDcmSelect CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfDcmSelect(text);
			}
			
			public override Builder CreateBuilder(SfDcmSelect node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// The Export attribute makes this class discoverable as an ISerializerDelegate.
		/// WriteChildren and CreateObject must use the same member order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer: CompoundSerializer<SfDcmSelect>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SfDcmSelect node, SerializerContext ctx)
			{
				ctx.Write(node.Select);
				ctx.Write(node.List);
				node.From.Serialize(ctx);
			}
			
			/// <summary>
			/// Reads the members back in write order and uses the filler overload, so no null check
			/// runs on deserialized members.
			/// </summary>
			protected override SfDcmSelect CreateObject(SerializerContext ctx)
			{
				return new SfDcmSelect
				(
					(SqlKeyword)ctx.Read(),
					(SfDcmSelectList)ctx.Read(),
					Option<SfDcmFrom>.Read(ctx),
					0
				);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<SfDcmSelect>
		{
			/// <summary>
			/// Seeds the builder from origin. List is always copied, and From only when it is
			/// present. Select is not held by the builder.
			/// </summary>
			public Builder(SfDcmSelect origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					list.Value = origin.List;
					if (origin.From.HasValue)
						from.Value = origin.From.Value;
				}
			}
			
			public override int TypeId { get { return SfConstants.DcmSelect;} }
			
			public SfDcmSelectList List
			{
				get { return list.Value; }
				// Null is rejected at assignment time, not at build time.
				set { list.SetValue(value ?? throw new ArgumentNullException("value", "List value can't be null."), this); }
			}
			Member<SfDcmSelectList> list;
			
			public TBuilder GetListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SfDcmSelectList
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref list);
			}
			
			public SfDcmSelectList.Builder GetListBuilder()
			{
				return GetListBuilder(SfDcmSelectList.Factory);
			}
			
			public void SetListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SfDcmSelectList
			{
				list.SetBuilder(builder, this);
			}
			
			public MemberProxy<SfDcmSelectList> GetListSlot() { return CreateMemberProxy(this, obj => ref obj.list); }
			
			public SfDcmFrom From {
				get { return from.Value; }
				set { from.SetValue(value, this); }
			}
			Member<SfDcmFrom> from;
			
			public TBuilder GetFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SfDcmFrom
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref from);
			}
			
			public void SetFromBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SfDcmFrom
			{
				from.SetBuilder(builder, this);
			}
			
			public MemberProxy<SfDcmFrom> GetFromSlot() { return CreateMemberProxy(this, obj => ref obj.from); }
			
			/// <summary>
			/// With an origin, the node is built through Copy, so the original Select is kept. Each
			/// member uses its sub-builder's output when one is set, and otherwise the stored
			/// value. Without an origin, SfEmit creates the node with the builder's comments, and
			/// GetMissingMemberException converts any ArgumentNullException it throws.
			/// </summary>
			protected override SfDcmSelect BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy
					(
						list.Builder == null ? list.Value : list.Builder.Build(), 
						Option.New
						(
							from.Builder == null ? from.Value : from.Builder.Build()
						), 
						CopyTrackerToken
					);
				try
				{
					return SfEmit.Instance.DcmSelect
					(
						list.Builder == null ? list.Value : list.Builder.Build(), 
						from.Builder == null ? from.Value : from.Builder.Build(),
						Comments
					);
				}
				catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
			}
		}
	}
}
