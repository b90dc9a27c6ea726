/*
 * Defines an immutable syntax-tree node with three children: the Force keyword, the Quote keyword
 * and ColumnList, which is a choice between an SqlOperator and an SqlNameList. The file also holds
 * the node's factory, serializer and builder. Internal constructors reject null children before
 * storing them, while the serializer rebuilds nodes through a protected constructor that skips
 * that check. Tree walkers reach the children by slot index 0 to 2 in that fixed order, and the
 * serializer writes and reads them in the same order. The builder edits only ColumnList: with an
 * origin node it produces a copy through Copy, and otherwise it asks PgEmit for a fresh node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools;
namespace Miberia.Pg.Sql.Ast
{	
	[ExcludeFromCodeCoverage]
	#nullable enable
	public class PgCopyCsvForceQuote: PgCompound,IPgCopyCsvOption
	#nullable restore
	{
		
		#region Public Members
		public readonly SqlKeyword Force;
		public readonly PgKeyword Quote;
		public readonly Choice<SqlOperator,SqlNameList> ColumnList;
		public const string NodeName = "CopyCsvForceQuote";
		#endregion
		
		#region Constructors
		/// <summary>
		/// The validation call sits inside the constructor initializer so that it runs before
		/// chaining. It returns true or throws, so the null branch of the conditional is never
		/// taken.
		/// </summary>
		internal PgCopyCsvForceQuote (SqlKeyword force,PgKeyword quote,Choice<SqlOperator,SqlNameList> columnList)
			:this(MemberValidation(force, quote, columnList) ? force : null, quote, columnList, 0)
		{}
		
		private static bool MemberValidation(SqlKeyword force,PgKeyword quote,Choice<SqlOperator,SqlNameList> columnList)
		{
#pragma warning disable 0162
			// Checks the children in declaration order and names only the first null one. For
			// ColumnList the choice's Value is tested, so a choice holding no value counts as
			// null.
			var memberName = force == null ? "Force" : quote == null ? "Quote" : columnList.Value == null ? "ColumnList" : null;
#pragma warning restore 0162
			if(memberName != null) throw new ArgumentNullException(memberName, $"{nameof(PgCopyCsvForceQuote)} must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The unused int parameter only keeps this signature apart from the internal one. This
		/// overload stores the children unchecked, and the serializer's CreateObject calls it.
		/// </summary>
		protected PgCopyCsvForceQuote (SqlKeyword force,PgKeyword quote,Choice<SqlOperator,SqlNameList> columnList,int __filler)
			:base(0)
		{
			Force = force;
			Quote = quote;
			ColumnList = columnList;
		}
		
		internal PgCopyCsvForceQuote (SqlKeyword force,PgKeyword quote,Choice<SqlOperator,SqlNameList> columnList,ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(force, quote, columnList) ? force : null, quote, columnList)
		{}
		
		protected PgCopyCsvForceQuote (ref LocationInfo locationInfo,SqlKeyword force,PgKeyword quote,Choice<SqlOperator,SqlNameList> columnList)
			:base(ref locationInfo, false)
		{
			Force = force;
			Quote = quote;
			ColumnList = columnList;
		}
		
	
		
		protected PgCopyCsvForceQuote (ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
		}
		
		protected internal PgCopyCsvForceQuote(Sequence<PlainAtom> text)
			:base(text)
		{
				
		}
		
		/// <summary>
		/// Error-node constructor: it passes isError true and leaves all three children unset, and
		/// the factory's CreateErrorNode uses it.
		/// </summary>
		protected internal PgCopyCsvForceQuote(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}
		
		protected PgCopyCsvForceQuote(PlainAtom node)
			:base(node)
		{
		}
		#endregion
		
		
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.CopyCsvForceQuote; } }
		
		
#nullable enable
		/// <summary>
		/// Maps slot 0, 1 and 2 to Force, Quote and ColumnList, and ColumnList fills the slot
		/// itself because it may hold either of two node types. Any other index throws, so this
		/// switch and SlotCount must change together.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(Force);
			case 1: return slot.Fill(Quote);
			case 2: return ColumnList.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
#nullable restore
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3;  } }
		
		#region Factory
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgCopyCsvForceQuote, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgCopyCsvForceQuote, Builder>
		{
			protected override PgCopyCsvForceQuote CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyCsvForceQuote(ref location);  
			}
			
			protected override PgCopyCsvForceQuote CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyCsvForceQuote(text);  
			}
			
			public override Builder CreateBuilder(PgCopyCsvForceQuote node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory = null;
		#endregion
		/// <summary>
		/// Force and Quote are always reused. A columnList whose Kind is None keeps the current
		/// ColumnList, and any other choice replaces it. The new node is then registered through
		/// TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgCopyCsvForceQuote Copy(Choice<SqlOperator,SqlNameList> columnList = default, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateCopyCsvForceQuote(Force, Quote, columnList.Kind == ChoiceKind.None ? ColumnList : columnList);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from each child after the context's Apply, in slot order.
			return PgEmit.Instance.CreateCopyCsvForceQuote(ctx.Apply(Force),
				ctx.Apply(Quote),
				ctx.Apply(ColumnList));
		}

		
		#region Serialization
		private const long uniqueKey = 639276723731597314L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<PgCopyCsvForceQuote>
		{
			public override long Key { get { return PgCopyCsvForceQuote.uniqueKey; } }


			/// <summary>
			/// Write order is Force, Quote, ColumnList and must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren (PgCopyCsvForceQuote node, SerializerContext ctx)
			{
			
					ctx.Write(node.Force);
					ctx.Write(node.Quote);
					node.ColumnList.Serialize(ctx);
			}
			
			protected override PgCopyCsvForceQuote CreateObject (SerializerContext ctx)
			{
				// Reads the three children back in write order through the filler constructor, so
				// no null check runs here.
				return new PgCopyCsvForceQuote((SqlKeyword)ctx.Read(),(PgKeyword)ctx.Read(),Choice<SqlOperator,SqlNameList>.Read(ctx),0);
			}
			
			
		}
		#endregion
		
		
		
		#region Builder
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCopyCsvForceQuote>
		{
			#region Constructors
			/// <summary>
			/// Seeds only the column list from the origin, because Force and Quote are not held by
			/// the builder.
			/// </summary>
			public Builder(PgCopyCsvForceQuote? origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.columnList = origin.ColumnList;
				}
			}
			#endregion
			
			#region Base Implementation
			public override int TypeId { get { return PgConstants.CopyCsvForceQuote; } }
			#endregion

            #region Child property
			public ChoiceBuilder<SqlOperator,SqlNameList> ColumnListBuilder
			{
				// Created on first access from the current column list and cached until ColumnList
				// is set again.
				get { return columnListBuilder ?? (columnListBuilder = CreateChoiceBuilder(columnList)); }
			}
			public Choice<SqlOperator,SqlNameList> ColumnList
			{
				get { return columnList; }
				set
				{
					// Null is refused only when there is no origin node; with an origin the value
					// is stored as given.
					if(Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "ColumnList value can't be null.");
					}
					columnList = value;
					SetModified();
					// Drops any cached choice builder so that BuildImpl uses the value just set
					// instead of older builder state.
					columnListBuilder = null;
				}
			}
			private Choice<SqlOperator,SqlNameList> columnList;
			private ChoiceBuilder<SqlOperator,SqlNameList>? columnListBuilder;
			#endregion
			
			#region Protected Methods

			protected override PgCopyCsvForceQuote BuildImpl()
			{
				if(Origin != null)
				{
					var origin = Origin;
					// A pending choice builder wins over the field, and its result is also written
					// back into the field.
					var columnList = columnListBuilder != null ? this.columnList = columnListBuilder.Build() : this.columnList;
                    return origin.Copy(columnList, CopyTrackerToken);
				}

				try
				{
					var emitter = PgEmit.Instance;

					var columnList = columnListBuilder != null ? this.columnList = columnListBuilder.Build() : this.columnList;
					// Only the column list and Comments are passed to the emitter.
					return emitter.CopyCsvForceQuote(columnList, Comments);
				}
				catch(ArgumentNullException e)
				{
					// A null child reported during emission is rethrown as a missing-member error.
					throw GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
}
