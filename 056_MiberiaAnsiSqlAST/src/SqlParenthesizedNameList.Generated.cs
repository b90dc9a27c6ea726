/*
 * Models a parenthesized name list as an immutable syntax-tree node whose children are an opening
 * punctuator, a SqlNameList and a closing punctuator. Construction follows the same pattern as the
 * other nodes. Internal constructors validate the children, unchecked constructors serve
 * deserialization and error nodes, and public creation goes through Factory, Copy, Replace or the
 * Builder via SqlEmit.Instance. The Builder tracks the name list as a member that holds either a
 * finished node or a nested builder. Callers can edit the list in place, attach their own builder,
 * or reach the list through a member proxy. At build time, a nested builder's result takes
 * precedence over the stored value.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>SYNTAX: ParenthesizedNameList: lpar NameList rpar</summary>
	///<remarks><para>Lpar: SqlPunctuator</para><para>NameList: SqlNameList</para><para>Rpar: SqlPunctuator</para></remarks>
	public class SqlParenthesizedNameList: SqlCompound
	{
		/// <summary>
		/// All three fields are null in error nodes, which never assign them.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		public readonly SqlNameList NameList;
		public readonly SqlPunctuator Rpar;

		static NodeFactory factory;
		
		new public const string NodeName = "ParenthesizedNameList";
		
		/// <summary> Do not use to create new instances.</summary>
		 [ExcludeFromCodeCoverage]
		internal SqlParenthesizedNameList(SqlPunctuator lpar, SqlNameList nameList, SqlPunctuator rpar) : this(MemberValidation(lpar, nameList, rpar) ? lpar : null, nameList, rpar, 0)
		{
		}
		
		/// <summary>
		/// This is evaluated in the constructor initializer so that the null checks run before the
		/// base constructor. It throws for the first null child in the order Lpar, NameList, Rpar,
		/// or else returns true so lpar passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lpar, SqlNameList nameList, SqlPunctuator rpar) 
		{
			if (lpar == null)
				throw new ArgumentNullException("Lpar", "SqlParenthesizedNameList must not contain null members.");
			if (nameList == null)
				throw new ArgumentNullException("NameList", "SqlParenthesizedNameList must not contain null members.");
			if (rpar == null)
				throw new ArgumentNullException("Rpar", "SqlParenthesizedNameList must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// __filler only distinguishes this unchecked overload from the validating internal one;
		/// the serializer's CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedNameList(SqlPunctuator lpar, SqlNameList nameList, SqlPunctuator rpar, int __filler) : base(0)
		{
			this.Lpar = lpar;
			this.NameList = nameList;
			this.Rpar = rpar;
		}
		
		/// <summary> Do not use to create new instances.</summary>
		[ExcludeFromCodeCoverage]
		internal SqlParenthesizedNameList(SqlPunctuator lpar, SqlNameList nameList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, nameList, rpar) ? lpar : null, nameList, rpar)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedNameList(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlNameList nameList, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.NameList = nameList;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedNameList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlParenthesizedNameList(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error-node constructor: isError is true and no child is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlParenthesizedNameList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedNameList(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ParenthesizedNameList; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Lpar, 1 is NameList and 2 is Rpar, matching a SlotCount of 3; any other
			// index throws.
			switch(index)
			{
			case 0: return slot.Fill(Lpar);
			case 1: return slot.Fill(NameList);
			case 2: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlParenthesizedNameList, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[ExcludeFromCodeCoverage]
		public SqlParenthesizedNameList Copy(SqlNameList nameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only NameList can be swapped, and both punctuators are always reused. A null
			// argument keeps the current NameList.
			var result = SqlEmit.Instance.CreateParenthesizedNameList(Lpar, nameList ?? NameList, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateParenthesizedNameList(ctx.Apply(Lpar), ctx.Apply(NameList), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory: Factory<SqlParenthesizedNameList, Builder>
		{
		    protected override SqlParenthesizedNameList CreateErrorNode(ref LocationInfo location)
			{
				return new SqlParenthesizedNameList(ref location);
			}
		
			protected override SqlParenthesizedNameList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlParenthesizedNameList(text);
			}
			
			public override Builder CreateBuilder(SqlParenthesizedNameList node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<SqlParenthesizedNameList>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlParenthesizedNameList node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.NameList);
				ctx.Write(node.Rpar);
			}
			
			protected override SqlParenthesizedNameList CreateObject(SerializerContext ctx)
			{
				// Reads the three children in the order WriteChildren wrote them, so changing one
				// side without the other breaks round-tripping.
				return new SqlParenthesizedNameList((SqlPunctuator)ctx.Read(), (SqlNameList)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		
		const long uniqueKey = 639276723486335835;
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlParenthesizedNameList>
		{
			/// <summary>
			/// Holds either a name-list value or a nested builder. It is passed by ref so that
			/// helpers update this field in place.
			/// </summary>
			BaseBuilder.Member<SqlNameList> nameList;
			
			public Builder(SqlParenthesizedNameList origin = null): base(origin)
			{
				if (origin != null)
				{
                    // The origin's list is written straight into Value, bypassing the setter's
                    // null check and SetValue.
                    nameList.Value = origin.NameList;
                           
                 }
			}
			
			public override int TypeId { get { return SqlConstants.ParenthesizedNameList; } }
			public SqlNameList NameList
			{
				get
				{
					return nameList.Value;
				}
				set
				{
					// Null is rejected before SetValue is called, and SetValue is given this
					// builder along with the value.
					nameList.SetValue(value ?? throw new ArgumentNullException("value", "NameList value can't be null."), this);
				}
			}
			/// <summary>
			/// Obtains the member's nested builder through the given factory. nameList is passed by
			/// ref so that the builder is recorded in this field.
			/// </summary>
			public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlNameList where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref nameList);
			}
			
			/// <summary>
			/// Convenience overload that uses SqlNameList.Factory and its Builder type.
			/// </summary>
			public SqlNameList.Builder GetNameListBuilder()
			{
				  return GetNameListBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
			}
			
			/// <summary>
			/// Attaches an externally created builder as the source of the name list.
			/// </summary>
			public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlNameList
			{
				nameList.SetBuilder(builder, this);
			}
			/// <summary>
			/// The proxy reaches nameList through a ref-returning lambda, so reads and writes go to
			/// this builder's field rather than to a copy.
			/// </summary>
			public MemberProxy<SqlNameList> GetNameListSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.nameList);
				
			}
			protected override SqlParenthesizedNameList BuildImpl()
			{
				// When a nested builder is present, it is built and its result wins over Value.
				// With an origin, Copy keeps the origin's punctuators.
				if (Origin != null) 
					return Origin.Copy(
						nameList.Builder?.Build() ?? nameList.Value,
						CopyTrackerToken);
				try 
				{
					// Without an origin, only the name list and Comments are passed. Any
					// ArgumentNullException raised is rethrown through GetMissingMemberException.
					return SqlEmit.Instance.ParenthesizedNameList(
					    nameList.Builder?.Build() ?? nameList.Value,
						Comments);
				}
				catch (ArgumentNullException argumentNull)
				{
					throw GetMissingMemberException(argumentNull);
				}
			}
		}
	}
}
