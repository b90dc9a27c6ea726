/*
 * Represents the item list of a DCM SELECT: an optional pointer punctuator followed by a
 * comma-separated sequence of SQL expressions. Only Items is checked for null, so Pointer may be
 * empty. Slots, serialization and Replace all handle Pointer first and Items second. The Builder
 * stores Pointer as a nullable bool rather than a node, and Copy turns that flag back into a
 * pointer punctuator or an empty Option.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfDcmSelectList: SfCompound
	{
		/// <summary>
		/// When Copy or the Builder creates this value, it is built from Punctuator.Pointer.
		/// </summary>
		public readonly Option<SqlPunctuator> Pointer;

		/// <summary>
		/// The expressions and the commas that separate them. It must not be null.
		/// </summary>
		public readonly Sequence<SqlExpr, SqlComma> Items;

		/// <summary>
		/// Node name.
		/// </summary>
		public new const string NodeName = @"DcmSelectList";
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const long uniqueKey = 639300328274229772L;
		
		/// <summary>
		/// Items is the only member checked; it returns true so the check can run inside
		/// constructor chaining.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Sequence<SqlExpr, SqlComma> items)
		{
			string errMbr = 
				items==null ? "Items" :
				default(string);
			if (errMbr!=null)
				throw new ArgumentNullException(errMbr, "SfDcmSelectList must not contain null members.");
			return true;
		}

		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes pointer
		/// through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfDcmSelectList(Option<SqlPunctuator> pointer, Sequence<SqlExpr, SqlComma> items) : this(MemberValidation(items) ? pointer : default, items, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfDcmSelectList(Option<SqlPunctuator> pointer, Sequence<SqlExpr, SqlComma> items, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(items) ? pointer : default, items) { }

		/// <summary>
		/// Assigns fields with no null check; the int parameter only separates this overload. It is
		/// used by the deserializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelectList(Option<SqlPunctuator> pointer, Sequence<SqlExpr, SqlComma> items, int __filler):
			base(0)
		{
			Pointer = pointer;
			Items = items;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelectList(ref LocationInfo locationInfo, Option<SqlPunctuator> pointer, Sequence<SqlExpr, SqlComma> items)
			: base(ref locationInfo, false)
		{
			Pointer = pointer;
			Items = items;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelectList(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfDcmSelectList(Sequence<PlainAtom> text): base(text)
		{}
		
		/// <summary>
		/// Error node: the base receives isError true, and neither member is assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfDcmSelectList(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfDcmSelectList(PlainAtom node):
			base(node)
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.DcmSelectList; } }
		
		/// <summary>
		/// Index 0 is Pointer and index 1 is Items; SlotCount must match the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Pointer.Fill(ref slot);
				case 1: return Items.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfDcmSelectList, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// The pointer argument has three states: null keeps the current Pointer, true creates a
		/// new pointer punctuator, and false gives an empty Option. For example, Copy(false) on a
		/// node that has a pointer returns a node with the same Items and no pointer. Null items
		/// keeps Items.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfDcmSelectList Copy(bool? pointer = null, Sequence<SqlExpr, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreateDcmSelectList(pointer == null ? Pointer : pointer.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Pointer : Option.Empty, items ?? Items);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Applies the replacer context to both children in slot order, then recreates the node
		/// through SfEmit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateDcmSelectList(ctx.Apply(Pointer), ctx.Apply<SqlExpr, SqlComma>(Items));
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SfDcmSelectList, Builder>
		{
			protected override SfDcmSelectList CreateErrorNode(ref LocationInfo location)
			{
				return new SfDcmSelectList(ref location);
			}
			
			protected override SfDcmSelectList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfDcmSelectList(text);
			}
			
			public override Builder CreateBuilder(SfDcmSelectList node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer: CompoundSerializer<SfDcmSelectList>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Must write in the same order that CreateObject reads.
			/// </summary>
			protected override void WriteChildren(SfDcmSelectList node, SerializerContext ctx)
			{
				node.Pointer.Serialize(ctx);
				node.Items.Serialize(ctx);
			}
			
			protected override SfDcmSelectList CreateObject(SerializerContext ctx)
			{
				return new SfDcmSelectList
				(
					Option<SqlPunctuator>.Read(ctx),
					Sequence<SqlExpr, SqlComma>.Read(ctx),
					0
				);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<SfDcmSelectList>
		{
			/// <summary>
			/// The pointer flag becomes true only when origin has a pointer; otherwise it stays
			/// null, which Copy treats as keeping the existing value. Items is copied as a
			/// sequence, not as a builder.
			/// </summary>
			public Builder(SfDcmSelectList origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Pointer.HasValue)
						pointer = origin.Pointer.HasValue;
					items = origin.Items;
				}
			}
			
			public override int TypeId { get { return SfConstants.DcmSelectList;} }
			
			public bool? Pointer
			{
				get { return pointer; }
				// SetModified marks the builder as changed whenever the flag is assigned.
				set { pointer = value; SetModified(); }
			}
			bool? pointer;
			
			/// <summary>
			/// Created on first access from the current items; once it exists, BuildImpl uses its
			/// output in place of Items.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> ItemsBuilder
			{ get { return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items)); } }
			
			public Sequence<SqlExpr, SqlComma> Items
			{
				get { return items; }
				// Discards any existing sequence builder, so the new value is not masked at build
				// time by an earlier ItemsBuilder.
				set { items = value; SetModified(); itemsBuilder = null; }
			}
			Sequence<SqlExpr, SqlComma> items;
			
			SequenceBuilder<SqlExpr, SqlComma> itemsBuilder;
			
			/// <summary>
			/// With an origin, the node is built through Copy, so a null pointer flag keeps the
			/// origin's Pointer. Without an origin, SfEmit builds the node with the builder's
			/// comments, and GetMissingMemberException converts any ArgumentNullException.
			/// </summary>
			protected override SfDcmSelectList BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(pointer, (itemsBuilder == null ? items : itemsBuilder.Build()), CopyTrackerToken);
				try
				{
					return SfEmit.Instance.DcmSelectList(pointer, (itemsBuilder == null ? items : itemsBuilder.Build()), Comments);
				}
				catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
			}
		}
	}
}
