/*
 * Defines the immutable DB2 syntax node for an array data type: an element type, the ARRAY
 * keyword, two bracket punctuators and an optional size expression and second data type.
 * Validating constructors chain to field-setting ones, while error and missing nodes leave the
 * members unset. The node exposes its members as six ordered slots for tree walking, and Copy and
 * Replace build new nodes through Db2Emit instead of mutating this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a Array type: <br/>
	/// ArrayDataType: DataType <strong>ARRAY</strong> <strong>[</strong> Expr <strong>]</strong>
	/// | DataType2 <strong>ARRAY</strong> /* PostgreSQL */
	/// | DataType2 <strong>ARRAY[</strong> Expr <strong>]</strong> /* PostgreSQL */
	/// </summary>
	public partial class Db2ArrayDataType : SqlDataType
	{
		/// <summary/>
		public const string NodeName = "ArrayDataType";
		/// <summary/>
		public readonly SqlDataType DataType;
		/// <summary/>
		public readonly SqlKeyword Array;
		/// <summary/>
		public readonly SqlPunctuator Lbracket;
		/// <summary/>
		public readonly Option<SqlExpr> Expr;
		/// <summary/>
		public readonly Option<SqlDataType> DataType2;
		/// <summary/>
		public readonly SqlPunctuator Rbracket;

		/// <summary>
		/// Set from Db2LanguageServices in the static constructor. Every instance constructor reads
		/// it, which ties node creation to that type's initialization.
		/// </summary>
		private static readonly Nil InitToken;

		static Db2ArrayDataType()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>Nodes SqlType enum value.</summary>
		public override SqlType Value
		{
			get { return SqlType.Array; }
		}

		/// <summary>Adds to <paramref name="format"/> the nodes name and attributes.
		/// <para>If format is null a default format will be set.</para>
		/// </summary>
		public override string GetName(NameFormat format)
		{
			// The format argument is ignored, and only the element type's plain name is used, so
			// an element named INTEGER gives "Array INTEGER".
			return "Array " + DataType.GetName(NameFormat.Name);
		}

		/// <summary>
		/// Creates a new Db2ArrayDataType. 
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// If not nullable member is null.</exception>
		[ExcludeFromCodeCoverage]
		internal Db2ArrayDataType(SqlDataType dataType, SqlKeyword array, SqlPunctuator lbracket, Option<SqlExpr> expr, Option<SqlDataType> dataType2, SqlPunctuator rbracket) : this(MemberValidation(dataType, array, lbracket, rbracket) ? dataType : null, array, lbracket, expr, dataType2, rbracket, 0) 
		{}

		/// <summary>
		/// Returns true or throws, which lets constructors run it inside a conditional expression
		/// before chaining. It reports only the first null in the order DataType, Array, Lbracket,
		/// Rbracket, and it leaves the optional Expr and DataType2 unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlDataType dataType, SqlKeyword array, SqlPunctuator lbracket, SqlPunctuator rbracket)
		{
			string paramName =
				dataType == null ? "DataType" : 
				array == null ? "Array" : 
				lbracket == null ? "Lbracket" : 
				rbracket == null ? "Rbracket" : 
				null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "Db2ArrayDataType must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused __filler parameter only separates this unchecked overload from the validating
		/// one with the same members; the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ArrayDataType(SqlDataType dataType, SqlKeyword array, SqlPunctuator lbracket, Option<SqlExpr> expr, Option<SqlDataType> dataType2, SqlPunctuator rbracket, int __filler) : base(0) 
		{
			_ = InitToken;
			this.DataType = dataType;
			this.Array = array;
			this.Lbracket = lbracket;
			this.Expr = expr;
			this.DataType2 = dataType2;
			this.Rbracket = rbracket;
		}
		
		[ExcludeFromCodeCoverage]
		internal Db2ArrayDataType(SqlDataType dataType, SqlKeyword array, SqlPunctuator lbracket, Option<SqlExpr> expr, Option<SqlDataType> dataType2, SqlPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType, array, lbracket, rbracket) ? dataType : null, array, lbracket, expr, dataType2, rbracket)
		{
		}

		/// <summary>
		/// Works like the unchecked overload but also records the source location, and it tells the
		/// base that the node is not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ArrayDataType(ref LocationInfo locationInfo, SqlDataType dataType, SqlKeyword array, SqlPunctuator lbracket, Option<SqlExpr> expr, Option<SqlDataType> dataType2, SqlPunctuator rbracket) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.DataType = dataType;
			this.Array = array;
			this.Lbracket = lbracket;
			this.Expr = expr;
			this.DataType2 = dataType2;
			this.Rbracket = rbracket;
		}

		/// <summary>
		/// Creates an Error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ArrayDataType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		

		/// <summary>
		/// Creates an Error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ArrayDataType(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Creates a missing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ArrayDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2ArrayDataType(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary/>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.ArrayDataType; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes follow source order, from 0 for DataType to 5 for Rbracket, and stay fixed
			// whether or not Expr or DataType2 is present; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.DataType);
				case 1: return slot.Fill(this.Array);
				case 2: return slot.Fill(this.Lbracket);
				case 3: return Expr.Fill(ref slot);
				case 4: return DataType2.Fill(ref slot);
				case 5: return slot.Fill(this.Rbracket);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases GetSlot handles.
			get { return 6; }
		}

		/// <summary/>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ArrayDataType, Builder> Factory
		{
			// Created on first access and cached in the static factory field declared alongside
			// the serializer.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary/>
		[ExcludeFromCodeCoverage]
		public Db2ArrayDataType Copy(
			SqlDataType dataType = null,
			Option<SqlExpr>? expr = null,
			Option<SqlDataType>? dataType2 = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null argument keeps this node's member, so Copy() with no arguments duplicates it.
			// The ARRAY keyword and brackets are always reused, and TrackCopy records the copy
			// against this node through the token source.
			var copy = Db2Emit.Instance.CreateArrayDataType(
				dataType ?? this.DataType,
				this.Array,
				this.Lbracket,
				expr ?? this.Expr,
				dataType2 ?? this.DataType2,
				this.Rbracket);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the six members is passed through the replacer context, Expr and DataType2
			// as options, and a new node is emitted from the results.
			return Db2Emit.Instance.CreateArrayDataType(
				ctx.Apply<SqlDataType>(this.DataType), 
				ctx.Apply<SqlKeyword>(this.Array), 
				ctx.Apply<SqlPunctuator>(this.Lbracket), 
				ctx.Apply<SqlExpr>(this.Expr), 
				ctx.Apply<SqlDataType>(this.DataType2), 
				ctx.Apply<SqlPunctuator>(this.Rbracket));	
		}

		/// <summary/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
	}
}
