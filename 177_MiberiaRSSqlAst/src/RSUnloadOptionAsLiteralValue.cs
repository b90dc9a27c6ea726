/*
 * Represents an unload option made of an option keyword, an optional As keyword, a literal value
 * and an optional data-unit keyword, as an immutable syntax-tree node derived from the
 * keyword-only option node. Nodes are created in one of three ways: by internal constructors that
 * reject a null keyword or value, by the Builder, which either copies an origin node with changes
 * or emits a fresh one, or by the nested Serializer, which writes and reads the four members in
 * slot order. Copy, Replace and the Builder all create nodes through RSEmit.Instance. The base
 * class's Copy reaches this type through an override, so this type's extra members survive a copy
 * made through the base type.
 */
namespace Miberia.RS.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Text;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    
    #pragma warning disable 1591


	/// <summary>
    /// UnloadOptionAsLiteralValue 
    ///  { Keyword: UnloadOptionKeyword  } 
    ///  [ Aas: [ [ As: 'As' ] ]  ] 
    ///   { Value: Literal  } 
    ///  [ UnitKeyword: DataUnitKeyword  ] 
    /// </summary>
    /// <remarks>
    /// UnloadOptionWithKeyword 
    ///  { Keyword: UnloadOptionKeyword  } 
    /// </remarks>
    public class RSUnloadOptionAsLiteralValue 
        : RSUnloadOptionWithKeyword 
    {
        /// <summary>
        /// The attributes place the members after the inherited Keyword in the order Aas, Value,
        /// then UnitKeyword last, which is the same order GetSlot and the serializer use.
        /// </summary>
        [After("Keyword")]
        public readonly Option<SqlKeyword> Aas;
        [After("Aas")]
        public readonly SqlLiteral Value;
        [Last]
        public readonly Option<RSDataUnitKeyword> UnitKeyword;

		/// <summary>
		/// Validation runs before chaining: MemberValidation either throws or returns true, so the
		/// null branch of the conditional is never taken and the protected constructor receives the
		/// original keyword.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSUnloadOptionAsLiteralValue(RSUnloadOptionKeyword keyword, Option<SqlKeyword> aas, SqlLiteral value, Option<RSDataUnitKeyword> unitKeyword)
			: this(MemberValidation(keyword, value) ? keyword : null, aas, value, unitKeyword, 0)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(RSUnloadOptionKeyword keyword, SqlLiteral value)
		{
			// Keyword is checked first, so when both keyword and value are null the exception
			// names Keyword; Aas and UnitKeyword are Options and are not checked.
			string paramName =
				keyword == null 	? "Keyword" :
				value == null 	? "Value" :
				null;
			if (paramName != null) throw new ArgumentNullException(paramName, "RSUnloadOptionAsLiteralValue must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this unvalidated overload from the internal validated
		/// one with the same leading parameters; the serializer calls it with 0, so deserialized
		/// nodes skip the null check.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionAsLiteralValue(RSUnloadOptionKeyword keyword, Option<SqlKeyword> aas, SqlLiteral value, Option<RSDataUnitKeyword> unitKeyword, int __filler)
			: base(keyword, 0)
		{
			this.Aas = aas;
			this.Value = value;
			this.UnitKeyword = unitKeyword;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSUnloadOptionAsLiteralValue(RSUnloadOptionKeyword keyword, Option<SqlKeyword> aas, SqlLiteral value, Option<RSDataUnitKeyword> unitKeyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword, value) ? keyword : null, aas, value, unitKeyword)
		{ }

		/// <summary>
		/// This is the location-carrying counterpart of the filler constructor; it runs no
		/// validation, and the base marks the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionAsLiteralValue(ref LocationInfo locationInfo, RSUnloadOptionKeyword keyword, Option<SqlKeyword> aas, SqlLiteral value, Option<RSDataUnitKeyword> unitKeyword)
			: base(ref locationInfo, keyword)
		{
			this.Aas = aas;
			this.Value = value;
			this.UnitKeyword = unitKeyword;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionAsLiteralValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSUnloadOptionAsLiteralValue(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node at the given location, because the base receives isError true; Aas,
		/// Value and UnitKeyword keep their default values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSUnloadOptionAsLiteralValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionAsLiteralValue(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.UnloadOptionAsLiteralValue;

		/// <summary>
		/// Maps each slot index to a child in declaration order, and the Option members fill the
		/// slot through their own Fill. Indices outside 0 to 3 throw, so SlotCount must stay 4 to
		/// match the switch.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.Keyword);
			case 1: return this.Aas.Fill(ref slot);
			case 2: return slot.Fill(this.Value);
			case 3: return this.UnitKeyword.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// The factory is created on first access and cached in the static field for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSUnloadOptionAsLiteralValue, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The base Copy calls this override, so copying through the base type with only a new
		/// keyword keeps Aas, Value and UnitKeyword, because the remaining Copy arguments default
		/// to null, which means keep.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override RSUnloadOptionWithKeyword CopyUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
		{
			var keywordTemp = keyword;
			var trackerTokenSourceTemp = trackerTokenSource;
			return this.Copy(keywordTemp, trackerTokenSource:trackerTokenSourceTemp);
		}

		/// <summary> Create a copy of this node.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSUnloadOptionAsLiteralValue Copy(RSUnloadOptionKeyword keyword = null, bool? aas = default(bool?), SqlLiteral value = null, Option<RSDataUnitKeyword>? unitKeyword = default(Option<RSDataUnitKeyword>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument keeps the current member. For aas, null keeps this.Aas, true sets
			// the Aas keyword and false gives an empty Option; for example, Copy(aas: false) on a
			// node that has As yields the same option without As.
			var result =  RSEmit.Instance.CreateUnloadOptionAsLiteralValue(keyword ?? this.Keyword, aas == null ? this.Aas : aas == true ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)((Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas) : Option.Empty, value ?? this.Value, unitKeyword ?? this.UnitKeyword);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Create a new RSUnloadOptionAsLiteralValue node with certain replacement parts.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member passes through the replacer context in slot order, and a new node is
			// emitted from the results.
			return RSEmit.Instance.CreateUnloadOptionAsLiteralValue(ctx.Apply<RSUnloadOptionKeyword>(this.Keyword), ctx.Apply<SqlKeyword>(this.Aas), ctx.Apply<SqlLiteral>(this.Value), ctx.Apply<RSDataUnitKeyword>(this.UnitKeyword));
		}
		//---------------------------------------------------------------------------

		public const string NodeName = "UnloadOptionAsLiteralValue";

		//---------------------------------------------------------------------------


		private static NodeFactory factory = null;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSUnloadOptionAsLiteralValue, Builder>
		{
			protected override RSUnloadOptionAsLiteralValue CreateErrorNode(ref LocationInfo location) { return new RSUnloadOptionAsLiteralValue(ref location); }
			protected override RSUnloadOptionAsLiteralValue CreateErrorNode(Sequence<PlainAtom> text) { return new RSUnloadOptionAsLiteralValue(text); }
			public override RSUnloadOptionAsLiteralValue.Builder CreateBuilder(RSUnloadOptionAsLiteralValue node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export (typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSUnloadOptionAsLiteralValue>
		{
			/// <summary>
			/// This key identifies the node type in serialized data, so it has to stay unchanged
			/// for earlier written data to be read back.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// The children are written in slot order, and CreateObject reads them back in exactly
			/// this order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(RSUnloadOptionAsLiteralValue node, SerializerContext ctx)
			{
				ctx.Write<RSUnloadOptionKeyword>(node.Keyword);
				node.Aas.Serialize(ctx);
				ctx.Write<SqlLiteral>(node.Value);
				node.UnitKeyword.Serialize(ctx);
			}

			/// <summary>
			/// Calls the filler constructor, so no null validation runs on the values that are
			/// read.
			/// </summary>
			protected override RSUnloadOptionAsLiteralValue CreateObject(SerializerContext ctx)
			{
				return 	new RSUnloadOptionAsLiteralValue((RSUnloadOptionKeyword)ctx.Read(), 
			 		Option<SqlKeyword>.Read(ctx), 
						(SqlLiteral)ctx.Read(), 
			 		Option<RSDataUnitKeyword>.Read(ctx), 
				0);
			}
		}

		private const long uniqueKey = 639276723833035336L;


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSUnloadOptionAsLiteralValue>
		{
			/// <summary>
			/// A null field means not set; when there is an origin, BuildImpl treats that as keep
			/// the origin's member.
			/// </summary>
			private RSUnloadOptionKeyword keyword;
			private bool? aas;
			private SqlLiteral value;
			private RSDataUnitKeyword unitKeyword;


			public Builder(RSUnloadOptionAsLiteralValue origin = null) : base(origin)
			{
				if (origin != null) 
				{
					this.keyword = origin.Keyword;
					// aas becomes true only when the origin has As; otherwise it stays null, which
					// Copy treats as keep the origin's empty Aas.
					if (origin.Aas.HasValue) this.aas = origin.Aas.HasValue;
					this.value = origin.Value;
					if (origin.UnitKeyword.HasValue) this.unitKeyword = origin.UnitKeyword.Value;
				}
			}

			public override int TypeId => RSConstants.UnloadOptionAsLiteralValue;

			public RSUnloadOptionKeyword Keyword
			{
				get { return this.keyword; }
				set 
				{ 
					// Null is refused only when there is no origin, because with an origin a null
					// keyword means keep the origin's keyword.
					if (this.Origin == null && value == null)  throw new ArgumentNullException("value", "Keyword value can't be null.");
					this.keyword = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// As in Copy, null keeps the As keyword, true adds it and false removes it.
			/// </summary>
			public bool? Aas
			{
				get { return this.aas; }
				set { this.aas = value; this.SetModified(); }
			}

			public SqlLiteral Value
			{
				get { return this.value; }
				set 
				{ 
					if (this.Origin == null && value == null)  throw new ArgumentNullException("value", "Value value can't be null.");
					this.value = value;
					this.SetModified();
				}
			}

			public RSDataUnitKeyword UnitKeyword
			{
				get { return this.unitKeyword; }
				set { this.unitKeyword = value; this.SetModified(); }
			}

			/// <summary>
			/// With an origin, the node is copied with the pending values and the copy is tracked.
			/// Without one, a new node is emitted along with the collected comments. If that throws
			/// ArgumentNullException for a missing required member, it is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override RSUnloadOptionAsLiteralValue BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.keyword, this.aas, this.value, this.unitKeyword, trackerTokenSource: this.CopyTrackerToken);
				try
				{
					return RSEmit.Instance.UnloadOptionAsLiteralValue(this.keyword, this.value, aas: this.aas, unitKeyword: this.unitKeyword, comments: this.Comments);
				}
				catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
			}
		}
	}

}
