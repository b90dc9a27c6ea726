/*
 * Models a DB2 ARRAY[ full-select ] expression as a syntax-tree node holding an ARRAY keyword,
 * square brackets and an ISqlStatement query, ranked at atomic precedence. The internal
 * constructors reject null members through MemberValidation before assigning. The protected
 * overload taking an int filler assigns without checks and is what the Serializer uses. The nested
 * Builder keeps the query in a Member that can hold a value or a child builder, and BuildImpl
 * either copies an origin node with that query or emits a new one through Db2Emit.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// This type of array is defined by a full-select.
	/// EBNF: "ARRAY" "[" full-select "]"
	/// </summary>
	public class Db2ArrayFullSelect : SqlExpr
	{
		public readonly SqlKeyword Array;
		public readonly SqlPunctuator Lbracket;
		public readonly ISqlStatement FullSelect;
		public readonly SqlPunctuator Rbracket;
		public const string NodeName = "ArrayFullSelect";
		/// <summary>
		/// Initialized from Db2LanguageServices.InitToken. Each constructor reads it only for that
		/// side effect; its value is discarded.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		const long uniqueKey = 639276723740525918L;

		protected override Precedence Precedence
		{
			get { return Precedence.Atomic; }
		}


		#region Constructors

		/// <summary>
		/// All four members are required. MemberValidation throws on the first null or returns
		/// true, so array always reaches the protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ArrayFullSelect(
			SqlKeyword array,
			SqlPunctuator lbracket,
			ISqlStatement fullSelect,
			SqlPunctuator rbracket)
			: this(
				MemberValidation(
					array: array,
					lbracket: lbracket,
					fullSelect: fullSelect,
					rbracket: rbracket) ? array : null,
				lbracket,
				fullSelect,
				rbracket,
				0)
		{
		}

		/// <summary>
		/// Checks in the order Array, Lbracket, FullSelect, Rbracket. For example, a null
		/// fullSelect together with a null rbracket reports "FullSelect".
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			SqlKeyword array,
			SqlPunctuator lbracket,
			ISqlStatement fullSelect,
			SqlPunctuator rbracket)
		{
			string nullMember =
				array == null ? "Array" :
				lbracket == null ? "Lbracket" :
				fullSelect == null ? "FullSelect" :
				rbracket == null ? "Rbracket" :
				 null;

			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "Db2ArrayFullSelect must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int filler only separates this unchecked overload from the internal one, and
		/// Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ArrayFullSelect(
			SqlKeyword array,
			SqlPunctuator lbracket,
			ISqlStatement fullSelect,
			SqlPunctuator rbracket,
			int __filler)
			: base(0)
		{
			// Reading the static field ensures this type's static initializers, including the read
			// of Db2LanguageServices.InitToken, have run before the members are set.
			_ = InitToken;
			// If some member is null let the exception be raised at some
			// point during parse, so we can attach location info to it.
			
			this.Array = array;
			this.Lbracket = lbracket;
			this.FullSelect = fullSelect;
			this.Rbracket = rbracket;
		}

		[ExcludeFromCodeCoverage]
		internal Db2ArrayFullSelect(
			SqlKeyword array,
			SqlPunctuator lbracket,
			ISqlStatement fullSelect,
			SqlPunctuator rbracket,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
			
				MemberValidation(
					array: array,
					lbracket: lbracket,
					fullSelect: fullSelect,
					rbracket: rbracket) ? array : null,
			
				lbracket,
				fullSelect,
				rbracket)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2ArrayFullSelect(
			ref LocationInfo locationInfo,
			SqlKeyword array,
			SqlPunctuator lbracket,
			ISqlStatement fullSelect,
			SqlPunctuator rbracket)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			// If some member is null let the exception be raised at some
			// point during parse, so we can attach location info to it.
			
			this.Array = array;
			this.Lbracket = lbracket;
			this.FullSelect = fullSelect;
			this.Rbracket = rbracket;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ArrayFullSelect(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		#endregion
		#region Implementation of Node interface.

		[ExcludeFromCodeCoverage]
		protected internal Db2ArrayFullSelect(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory; all four member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ArrayFullSelect(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ArrayFullSelect(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType => Db2Constants.ArrayFullSelect;

		/// <summary>
		/// Indexes 0 to 3 map to Array, Lbracket, FullSelect and Rbracket, and any other index
		/// throws. SlotCount must stay 4 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Array);
				case 1: return slot.Fill(this.Lbracket);
				case 2: return slot.Fill(this.FullSelect);
				case 3: return slot.Fill(this.Rbracket);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2ArrayFullSelect, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only the query can be replaced, and the keyword and brackets are reused from this node.
		/// A null fullSelect keeps the current query, so Copy() with no arguments builds a new node
		/// with the same members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ArrayFullSelect Copy(
			ISqlStatement fullSelect = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateArrayFullSelect(
				Array,
				Lbracket,
				fullSelect ?? this.FullSelect,
				Rbracket);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateArrayFullSelect(
				ctx.Apply(this.Array),
				ctx.Apply(this.Lbracket),
				ctx.Apply(this.FullSelect),
				ctx.Apply(this.Rbracket)
			);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;


		#endregion

		#region NodeFactory class

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2ArrayFullSelect, Builder>
		{
			protected override Db2ArrayFullSelect CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ArrayFullSelect(ref location);
			}

			protected override Db2ArrayFullSelect CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ArrayFullSelect(text);
			}

			public override Builder CreateBuilder(Db2ArrayFullSelect node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serializer class

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute( typeof( Zenletia.Common.Serialization.ISerializerDelegate) )]
		internal class Serializer : CompoundSerializer<Db2ArrayFullSelect>
		{
			public override long Key
			{
				get	{	return Db2ArrayFullSelect.uniqueKey;	}
			}

			/// <summary>
			/// Writes the members in slot order; CreateObject reads them positionally in the same
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(Db2ArrayFullSelect node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Array);
				ctx.Write<SqlPunctuator>(node.Lbracket);
				ctx.Write<ISqlStatement>(node.FullSelect);
				ctx.Write<SqlPunctuator>(node.Rbracket);
			}

			protected override Db2ArrayFullSelect CreateObject(SerializerContext ctx)
			{
				return new Db2ArrayFullSelect(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(ISqlStatement)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					0);
			}
		}

		#endregion

		#region Builder class

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ArrayFullSelect>
		{
			#region Member variables
			/// <summary>
			/// Holds either a concrete query or an attached child builder for it.
			/// </summary>
			Member<ISqlStatement> fullSelect;
			#endregion

			#region Constructors
			public Builder(Db2ArrayFullSelect origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeded from the origin so that BuildImpl's Copy keeps the query unless it is
					// changed.
					this.fullSelect.Value = origin.FullSelect;
				}
			}
			#endregion

			#region IBuilder pattern members
			public override Int32 TypeId
			{
				get { return Db2Constants.ArrayFullSelect; }
			}
			/// <summary>
			/// The query
			/// </summary>
			public ISqlStatement FullSelect
			{
				get	{ return fullSelect.Value; }
				// Null is rejected here, when the value is assigned, rather than later at build
				// time.
				set { fullSelect.SetValue(value ?? throw new ArgumentNullException("value", "FullSelect value can't be null."), this); }
			}
			/// <summary>
			/// Lets the query be edited in place through a typed child builder, obtained from
			/// factory and tied to the fullSelect member.
			/// </summary>
			public TBuilder GetFullSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlStatement
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref fullSelect);
			}
			public void SetFullSelectBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : class, ISqlStatement
			{
				fullSelect.SetBuilder(builder, this);
			}
			public MemberProxy<ISqlStatement> GetFullSelectSlot()
			{
				// The static lambda returns a reference to the field, so the proxy works on the
				// builder's own member and not on a copy.
				return CreateMemberProxy<Builder, ISqlStatement>(this,
					static(builder) => ref builder.fullSelect);
			}

			#endregion

			#region Methods for building

			/// <summary>
			/// With an origin, only the query is passed to Copy. Otherwise Db2Emit builds a new
			/// node, and an ArgumentNullException raised there is converted by
			/// GetMissingMemberException.
			/// </summary>
			protected override Db2ArrayFullSelect BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						fullSelect.GetValue(),
						CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.ArrayFullSelect(
						fullSelect.GetValue(),
						this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}

		#endregion
	}
}
