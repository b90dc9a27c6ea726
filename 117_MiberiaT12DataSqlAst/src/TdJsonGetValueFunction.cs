/*
 * Models a JSON_GET_VALUE(object, 'path') AS type call as an AST expression node with seven
 * members: keyword, left parenthesis, object expression, comma, path literal, AS data type and
 * right parenthesis. The internal constructors check every member for null and then chain to
 * protected constructors that only assign fields, while the remaining constructors build error or
 * text nodes with no members set. Slot access, serialization and replacement all walk the members
 * in the same fixed order. The nested Builder edits only the object, path and data type; the
 * keyword and punctuators come from an origin node or from TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.Diagnostics.CodeAnalysis;
			
	/// <summary>
	/// Represents a JSON_GET_VALUE function with an AS data type.
	/// JSON_GET_VALUE(JsonObject, '$.path') AS INTEGER
	/// </summary>
	public class TdJsonGetValueFunction : Miberia.AnsiSql.AST.SqlExpr, IT12DataAst
	{
		/// <summary>
		/// The 'JSON_GET_VALUE' keyword
		/// </summary>
		public readonly TdKeyword JsonGetValue;
			
		/// <summary>
		/// The left parenthesis
		/// </summary>
		public readonly SqlPunctuator Lpar;
			
		/// <summary>
		/// The JSON object expression
		/// </summary>
		public readonly SqlExpr JsonObject;
			
		/// <summary>
		/// The comma separator
		/// </summary>
		public readonly SqlPunctuator Comma;
			
		/// <summary>
		/// The JSON path (as a string literal)
		/// </summary>
		public readonly SqlLiteralExpr JsonPath;
			
		/// <summary>
		/// The AS data type construct
		/// </summary>
		public readonly TdAsDataType AsDataType;
			
		/// <summary>
		/// The right parenthesis
		/// </summary>
		public readonly SqlPunctuator Rpar;
			
		/// <summary>
		/// The AST's node name.
		/// </summary>
		public const string NodeName = "JsonGetValueFunction";
		private static readonly Nil InitToken;

		/// <summary>
		/// Runs once before the first instance or static member is used, caching
		/// TdLanguageServices.InitToken so each instance constructor can read it from this class.
		/// </summary>
		static TdJsonGetValueFunction()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// The precedence of the expression.
		/// </summary>
		protected override Precedence Precedence => Precedence.Primary;

		/// <summary>
		/// MemberValidation runs inside the chained argument list, so nulls are rejected before any
		/// field is assigned; it either returns true or throws, so the ternary always forwards
		/// jsonGetValue. The trailing 0 selects the assigning overload that takes __filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdJsonGetValueFunction(
		TdKeyword jsonGetValue,
		SqlPunctuator lpar,
		SqlExpr jsonObject,
		SqlPunctuator comma,
		SqlLiteralExpr jsonPath,
		TdAsDataType asDataType,
		SqlPunctuator rpar)
			: this(
				MemberValidation(
			jsonGetValue,
			lpar,
			jsonObject,
			comma,
			jsonPath,
			asDataType,
			rpar) ? jsonGetValue : null,
		lpar,
		jsonObject,
		comma,
		jsonPath,
		asDataType,
		rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
				TdKeyword jsonGetValue,
		SqlPunctuator lpar,
		SqlExpr jsonObject,
		SqlPunctuator comma,
		SqlLiteralExpr jsonPath,
		TdAsDataType asDataType,
		SqlPunctuator rpar)
		{
			// The ternary chain reports only the first null member in declaration order; for
			// example, if both lpar and comma are null, the exception names "Lpar".
			string paramName =
			jsonGetValue == null ? "JsonGetValue" :
			lpar == null ? "Lpar" :
			jsonObject == null ? "JsonObject" :
			comma == null ? "Comma" :
			jsonPath == null ? "JsonPath" :
			asDataType == null ? "AsDataType" :
			rpar == null ?  "Rpar" :
				null;

			if (paramName != null)
			{
				throw new System.ArgumentNullException(paramName, $"TdJsonGetValueFunction must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int only makes this signature differ from the validating internal
		/// constructor; it performs no null checks and passes 0 to the base, so callers such as the
		/// serializer must supply valid members themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdJsonGetValueFunction(
		TdKeyword jsonGetValue,
		SqlPunctuator lpar,
		SqlExpr jsonObject,
		SqlPunctuator comma,
		SqlLiteralExpr jsonPath,
		TdAsDataType asDataType,
		SqlPunctuator rpar, int __filler) : base(0)
		{
			var initToken = InitToken;
			this.JsonGetValue = jsonGetValue;
			this.Lpar = lpar;
			this.JsonObject = jsonObject;
			this.Comma = comma;
			this.JsonPath = jsonPath;
			this.AsDataType = asDataType;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but the location is forwarded first
		/// so the call reaches the protected overload that takes location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdJsonGetValueFunction(
		TdKeyword jsonGetValue,
		SqlPunctuator lpar,
		SqlExpr jsonObject,
		SqlPunctuator comma,
		SqlLiteralExpr jsonPath,
		TdAsDataType asDataType,
		SqlPunctuator rpar,
		ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(
		ref locationInfo,
				MemberValidation(
			jsonGetValue,
			lpar,
			jsonObject,
			comma,
			jsonPath,
			asDataType,
			rpar) ? jsonGetValue : null,
		lpar,
		jsonObject,
		comma,
		jsonPath,
		asDataType,
		rpar)
		{
		}

		/// <summary>
		/// Assigns members without validation; it passes false to the base where the location-only
		/// error constructor passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdJsonGetValueFunction(
		ref Zenletia.Common.AST.LocationInfo locationInfo,
		TdKeyword jsonGetValue,
		SqlPunctuator lpar,
		SqlExpr jsonObject,
		SqlPunctuator comma,
		SqlLiteralExpr jsonPath,
		TdAsDataType asDataType,
		SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			var initToken = InitToken;
			this.JsonGetValue = jsonGetValue;
			this.Lpar = lpar;
			this.JsonObject = jsonObject;
			this.Comma = comma;
			this.JsonPath = jsonPath;
			this.AsDataType = asDataType;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Leaves every member null; whether the node counts as an error depends on the isError
		/// value passed through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdJsonGetValueFunction(
			ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var initToken = InitToken;
		}

		/// <summary>
		/// Builds a node from raw text with all seven members null; NodeFactory uses it for error
		/// nodes created from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdJsonGetValueFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
			var initToken = InitToken;
		}

		/// <summary>
		/// Passes true to the base and leaves all members null; NodeFactory uses it for error nodes
		/// created at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdJsonGetValueFunction(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var initToken = InitToken;
		}

		/// <summary>
		/// Wraps a single plain atom with all members left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdJsonGetValueFunction(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
			var initToken = InitToken;
		}

		/// <summary>
		/// The type identifier of the AST.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.JsonGetValueFunction;

		/// <summary>
		/// Indices 0 to 6 follow source order, matching SlotCount, WriteChildren and Replace; any
		/// other index, including negative ones, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.JsonGetValue);
				case 1: return slot.Fill(this.Lpar);
				case 2: return slot.Fill(this.JsonObject);
				case 3: return slot.Fill(this.Comma);
				case 4: return slot.Fill(this.JsonPath);
				case 5: return slot.Fill(this.AsDataType);
				case 6: return slot.Fill(this.Rpar);
			
				default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// The count of slots or members of the AST.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		/// <summary>
		/// Created on first access to Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>
		/// Represents the functionality for building and copying <see cref="TdJsonGetValueFunction"/>
		/// AST instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdJsonGetValueFunction, TdJsonGetValueFunction.Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Returned as Key by the nested Serializer to tie serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723623626482L;

		/// <summary>
		/// Creates a deep copy of the current node.
		/// </summary>
		/// <returns>The copy.</returns>
		[ExcludeFromCodeCoverage]
		public new TdJsonGetValueFunction Copy(
			Miberia.AnsiSql.AST.SqlExpr jsonObject = default,
			Miberia.AnsiSql.AST.SqlLiteralExpr jsonPath = default,
			TdAsDataType asDataType = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A null argument keeps this node's current child, so Copy can swap a child but cannot
			// clear one; the keyword, comma and parentheses are always reused from this node.
			var copy = TdEmit.Instance.CreateJsonGetValueFunction(
					JsonGetValue,
					Lpar,
					jsonObject ?? JsonObject,
					Comma,
					jsonPath ?? JsonPath,
					asDataType ?? AsDataType,
					Rpar);

			// Records the new node against the given tracker token source after it is built.
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}
		
		/// <summary>
		/// This method is intended to use with <see cref="ReplacerVisitor"/>. When
		/// that visitor is visiting a given node, the return value of this method will 
		/// replace that node.
		/// </summary>
		/// <param name="ctx">The context used to obtain replcements for children
		/// nodes.</param>
		/// <returns>The original instance if no replacements were requested
		/// for children nodes; otherwise, a new node with replaced children.</returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, including the keyword and punctuators, goes through ctx.Apply before
			// being handed to the TdEmit factory in slot order.
			return TdEmit.Instance.CreateJsonGetValueFunction(
				ctx.Apply(this.JsonGetValue),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.JsonObject),
				ctx.Apply(this.Comma),
				ctx.Apply(this.JsonPath),
				ctx.Apply(this.AsDataType),
				ctx.Apply(this.Rpar));
		}

		/// <summary>
		/// The language services of the AST.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

		/// <summary>
		/// Links the generic factory to this type: both CreateErrorNode overloads use the
		/// member-less constructors, and CreateBuilder starts a Builder from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdJsonGetValueFunction, TdJsonGetValueFunction.Builder>
		{
			protected override TdJsonGetValueFunction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
				=> new TdJsonGetValueFunction(ref location);

			protected override TdJsonGetValueFunction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
				=> new TdJsonGetValueFunction(text);

			public override TdJsonGetValueFunction.Builder CreateBuilder(TdJsonGetValueFunction node)
				=> new TdJsonGetValueFunction.Builder(node);
		}

		/// <summary>
		/// The <see cref="TdJsonGetValueFunction"/> AST class has serialization support.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer :
			Zenletia.Common.AST.Compound.CompoundSerializer<TdJsonGetValueFunction>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in slot order; CreateObject must read them back in exactly this
			/// order or its casts will fail.
			/// </summary>
			protected override void WriteChildren(
							TdJsonGetValueFunction node,
							Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.JsonGetValue);
				ctx.Write(node.Lpar);
				ctx.Write(node.JsonObject);
				ctx.Write(node.Comma);
				ctx.Write(node.JsonPath);
				ctx.Write(node.AsDataType);
				ctx.Write(node.Rpar);
			
			}

			/// <summary>
			/// Reads the seven children in write order and uses the filler constructor, so
			/// deserialized nodes skip the null checks.
			/// </summary>
			protected override TdJsonGetValueFunction CreateObject(
							Zenletia.Common.Serialization.SerializerContext ctx)
				=> new TdJsonGetValueFunction(
						(TdKeyword)ctx.Read(),
						(SqlPunctuator)ctx.Read(),
						(SqlExpr)ctx.Read(),
						(SqlPunctuator)ctx.Read(),
						(SqlLiteralExpr)ctx.Read(),
						(TdAsDataType)ctx.Read(),
						(SqlPunctuator)ctx.Read(), 0
					);
		}

		/// <summary>
		/// Represents the functionality for building or copying <see cref="TdJsonGetValueFunction"/>
		/// AST instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdJsonGetValueFunction>
		{
			/// <summary>
			/// With an origin, only the three editable members are loaded; the keyword and
			/// punctuators stay with the origin and are used again when Build calls Copy.
			/// </summary>
			public Builder(TdJsonGetValueFunction origin = default) : base(origin)
			{ 
				if (origin != default)
				{
					this.jsonObject.Value = origin.JsonObject;
					this.jsonPath.Value = origin.JsonPath;
					this.asDataType.Value = origin.AsDataType;
				}
			}
			
			public override int TypeId => TdConstants.JsonGetValueFunction;

			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> jsonObject;

			public Miberia.AnsiSql.AST.SqlExpr JsonObject
			{
				get => this.jsonObject.Value;
				// Setting null throws at once rather than leaving the member empty; SetValue also
				// receives this builder.
				set =>
					this.jsonObject.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(JsonObject)} value can't be null."), this);
			}

			/// <summary>
			/// Returns a child builder for the object member made through the given factory, keyed
			/// on the jsonObject field by reference.
			/// </summary>
			public TBuilder GetJsonObjectBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.jsonObject);

			/// <summary>
			/// Stores a child builder in place of a fixed value for the object member.
			/// </summary>
			public void SetJsonObjectBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
					where TNode: Miberia.AnsiSql.AST.SqlExpr => 
						this.jsonObject.SetBuilder(builder, this);

			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the jsonObject field of
			/// whichever builder it is given.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetJsonObjectSlot()
						=> CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (Builder builder) => ref builder.jsonObject);


			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> jsonPath;

			public Miberia.AnsiSql.AST.SqlLiteralExpr JsonPath
			{
				get => this.jsonPath.Value;
				set =>
					this.jsonPath.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(JsonPath)} value can't be null."), this);
			}

			/// <summary>
			/// Returns a child builder for the path member made through the given factory.
			/// </summary>
			public TBuilder GetJsonPathBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.jsonPath);

			public void SetJsonPathBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
					where TNode: Miberia.AnsiSql.AST.SqlLiteralExpr => 
						this.jsonPath.SetBuilder(builder, this);

			/// <summary>
			/// Proxy over the jsonPath field, resolved through the ref-returning lambda.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetJsonPathSlot()
						=> CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this, (Builder builder) => ref builder.jsonPath);


			private Zenletia.Common.AST.BaseBuilder.Member<TdAsDataType> asDataType;

			public TdAsDataType AsDataType
			{
				get => this.asDataType.Value;
				set =>
					this.asDataType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(AsDataType)} value can't be null."), this);
			}

			/// <summary>
			/// Returns a child builder for the data type member made through the given factory.
			/// </summary>
			public TBuilder GetAsDataTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdAsDataType
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.asDataType);

			public void SetAsDataTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
					where TNode: TdAsDataType => 
						this.asDataType.SetBuilder(builder, this);

			/// <summary>
			/// Proxy over the asDataType field, resolved through the ref-returning lambda.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<TdAsDataType> GetAsDataTypeSlot()
						=> CreateMemberProxy<Builder, TdAsDataType>(this, (Builder builder) => ref builder.asDataType);



			protected override TdJsonGetValueFunction BuildImpl()
			{
				// With an origin, Copy keeps any member whose value is null, so unchanged members
				// come from the origin; Comments are passed only on the path without an origin.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.jsonObject.GetValue(),
						this.jsonPath.GetValue(),
						this.asDataType.GetValue(),
						this.CopyTrackerToken);

				try
				{
					// Without an origin, TdEmit supplies the keyword and punctuators, and a
					// missing editable member comes back as ArgumentNullException.
					return TdEmit.Instance.JsonGetValueFunction(
							jsonObject.GetValue(),
							jsonPath.GetValue(),
							asDataType.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// Turns the null-argument failure into the builder's missing-member exception
					// so the caller sees which member was left unset.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
	
}
