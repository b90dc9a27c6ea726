/*
 * Defines two immutable syntax-tree nodes for the trailing clauses of Oracle conversion functions.
 * The first holds the keywords and literal of a DEFAULT value ON CONVERSION ERROR clause. The
 * second holds a comma and format expression, then an optional second comma and an optional NLS
 * parameter expression. Each node exposes its children by slot index, rebuilds itself through
 * OraEmit in Copy and Replace, and writes its children in a fixed order that its serializer reads
 * back in the same order. Each has a Builder that either copies an origin node with changed
 * members or emits a new node, plus error-node constructors that leave every member null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast 
{ 
	/* TO_FUNCTION_DEFAULT_SQL : [DEFAULT ]<return_value> ON CONVERSION ERROR*/
	/* TO_FUNCTION_FORMAT_NLS_CLS : [<comma> FORMAT [<comma> NLSPARAM]]*/

	public class OraToFunctionDefault : OraCompound, ISqlPostArgument
	{
		/// <summary>
		/// Fields are kept in source order, and the GetSlot indexes, the AstConstructor name list
		/// and the serializer write and read order all follow it. Reordering one of these without
		/// the others would mismatch children.
		/// </summary>
		public readonly SqlKeyword Default;
		public readonly SqlLiteral ReturnValue;
		public readonly SqlKeyword On;
		public readonly OraKeyword Conversion;
		public readonly SqlKeyword Error;

		public const String NodeName = "ToFunctionDefault";

		 /* Properties */
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType { get { return OraConstants.ToFunctionDefault; } }

		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Indexes 0 to 4 match SlotCount 5. Any other index, including a negative one, throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Default);
				case 1: return slot.Fill(ReturnValue);
				case 2: return slot.Fill(On);
				case 3: return slot.Fill(Conversion);
				case 4: return slot.Fill(Error);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount { get { return 5; } }

		/// <summary>
		/// Created on the first read of Factory and reused by every later read.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraToFunctionDefault, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/* Copy */
		[ExcludeFromCodeCoverage]
		public OraToFunctionDefault Copy(
			SqlLiteral returnValue = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only ReturnValue can be replaced here, and the four keyword nodes are reused from
			// this node. A null returnValue means "keep the current one", so Copy cannot clear it.
			OraToFunctionDefault copy = OraEmit.Instance.CreateToFunctionDefault(
                Default,
                returnValue is null ? ReturnValue : returnValue,
                On,
                Conversion,
                Error
            );
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/* Replace */
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer is applied to every child, including the keywords, so any
			// of the five may change.
			return OraEmit.Instance.CreateToFunctionDefault(
				ctx.Apply(Default),
				ctx.Apply(ReturnValue),
				ctx.Apply(On),
				ctx.Apply(Conversion),
				ctx.Apply(Error)
			);
		}

		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const Int64 uniqueKey = 639276723779827644;

		/* Constructors */
		[ExcludeFromCodeCoverage]
		[AstConstructor(OraConstants._ToFunctionDefault, NodeName,
			new[] { typeof(SqlKeyword), typeof(SqlLiteral), typeof(SqlKeyword), typeof(OraKeyword), typeof(SqlKeyword) },
			new String[] { "Default", "ReturnValue", "On", "Conversion", "Error" })]
		internal OraToFunctionDefault(SqlKeyword @default, SqlLiteral returnValue, SqlKeyword on, OraKeyword conversion, SqlKeyword error)
			: this(
				  MemberValidation(@default, returnValue, on, conversion, error)
				  ? @default
				  : null,
				  returnValue,
				  on,
				  conversion,
				  error,
				  0)
		{ }

		/// <summary>
		/// Checks members in declaration order and names only the first null one. For example, with
		/// On and Error both null, the exception names "On". It returns true so it can run inside
		/// the constructor-chaining expression; the null branch of that ternary is never reached
		/// because a null member throws first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlKeyword @default, SqlLiteral returnValue, SqlKeyword on, OraKeyword conversion, SqlKeyword error)
		{
			String member = @default is null ? "Default"
				: returnValue is null ? "ReturnValue"
				: on is null ? "On"
				: conversion is null ? "Conversion"
				: error is null ? "Error"
				: null;
			if (member != null)
			{
				throw new ArgumentNullException(member, $"OraToFunctionDefault must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns members without validation. The Int32 parameter only separates this signature
		/// from the validating one. Both the validating constructor and the serializer's
		/// CreateObject reach it, so deserialized nodes skip the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraToFunctionDefault(SqlKeyword @default, SqlLiteral returnValue, SqlKeyword on, OraKeyword conversion, SqlKeyword error, Int32 __filler)
			: base(0)
		{
			Default = @default;
			ReturnValue = returnValue;
			On = on;
			Conversion = conversion;
			Error = error;
		}

		/// <summary>
		/// Validates first, then delegates to the location-aware constructor, which marks the node
		/// as not being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraToFunctionDefault(SqlKeyword @default, SqlLiteral returnValue, SqlKeyword on, OraKeyword conversion, SqlKeyword error, ref LocationInfo locationInfo)
			: this(
			      ref locationInfo,
			      MemberValidation(@default, returnValue, on, conversion, error)
				  ? @default
				  : null,
				  returnValue,
				  on,
				  conversion,
				  error)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraToFunctionDefault(ref LocationInfo locationInfo, SqlKeyword @default, SqlLiteral returnValue, SqlKeyword on, OraKeyword conversion, SqlKeyword error)
			: base(ref locationInfo, isError: false)
		{
			Default = @default;
			ReturnValue = returnValue;
			On = on;
			Conversion = conversion;
			Error = error;
		}

		/// <summary>
		/// Lets derived types choose the error flag. No members are assigned, so all five stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraToFunctionDefault(ref LocationInfo locationInfo, Boolean isError) 
			: base(ref locationInfo, isError: isError)
		{}

		/// <summary>
		/// Used by NodeFactory to build an error node from raw text; all members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected OraToFunctionDefault(Sequence<PlainAtom> text)
			: base(text) 
		{ }

		/// <summary>
		/// Used by NodeFactory for an error node at a location; the base is told isError true and
		/// all members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected OraToFunctionDefault(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{}
			/// <summary>
			/// Hands the atom to the base type; no members are assigned.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected OraToFunctionDefault(PlainAtom node)
			: base(node)
		{}

		/* Nested Types */
		/* Nested Type NodeFactory */
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraToFunctionDefault, Builder>
		{
			/// <summary>
			/// Both error paths use constructors that leave every member null, so code reading an
			/// error node's fields must expect nulls.
			/// </summary>
			protected override OraToFunctionDefault CreateErrorNode(ref LocationInfo location) 
			{ 
				return new OraToFunctionDefault(ref location);
			}

			protected override OraToFunctionDefault CreateErrorNode(Sequence<PlainAtom> text) 
			{ 
				return new OraToFunctionDefault(text);
			}

			/// <summary>
			/// The builder keeps the node as its origin, so Build produces a Copy of it.
			/// </summary>
			public override Builder CreateBuilder(OraToFunctionDefault node)
			{
				return new Builder(node);
			}
		}

		/* Nested Type Serilizer */
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraToFunctionDefault>
		{
			public override Int64 Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the Read order in CreateObject. C# evaluates those arguments
			/// left to right, so the five reads pair with these five writes.
			/// </summary>
			protected override void WriteChildren(OraToFunctionDefault node, SerializerContext ctx)
			{
				ctx.Write(node.Default);
				ctx.Write(node.ReturnValue);
				ctx.Write(node.On);
				ctx.Write(node.Conversion);
				ctx.Write(node.Error);
			}

			protected override OraToFunctionDefault CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the non-validating constructor.
				return new OraToFunctionDefault((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			} 
		}

		/* Nested Type Builder */
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraToFunctionDefault>
		{
			/// <summary>
			/// Only the literal is editable; the keywords always come from the origin or from
			/// OraEmit.
			/// </summary>
			private SqlLiteral returnValue;

			public Builder(OraToFunctionDefault origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					returnValue = origin.ReturnValue;
				}
			}

			public override Int32 TypeId { get { return OraConstants.ToFunctionDefault; } }

			public SqlLiteral ReturnValue
			{
				get { return returnValue; }
				set
				{
					// Null is refused only when there is no origin. With an origin, null is
					// allowed because Copy treats it as "keep the origin's value". For example,
					// setting null and building yields the origin's literal unchanged.
					if (this.Origin is null && value is null)
					{
						throw new ArgumentNullException(nameof(value), $"{nameof(ReturnValue)} value can't be null.");
					}
					returnValue = value;
					SetModified();
				}
			}

			protected override OraToFunctionDefault BuildImpl()
			{
				// With an origin, only the literal is handed to Copy along with the copy-tracking
				// token.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						returnValue,
						CopyTrackerToken);
				}

				// Without an origin, OraEmit supplies the keywords. A null that OraEmit reports
				// with ArgumentNullException, such as a literal that was never set, is turned into
				// the base builder's missing-member exception.
				try
				{
					return OraEmit.Instance.ToFunctionDefault(
						returnValue,
						Comments);
				}
				catch (ArgumentNullException e) 
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}


	public class OraToFunctionFormatNLSParam : OraCompound, ISqlPostArgument
	{
		/// <summary>
		/// Comma and Format are required and validated. Comma2 and Nlsparam are Option values that
		/// may be empty, and they are never null-checked.
		/// </summary>
		public readonly SqlPunctuator Comma;
		public readonly SqlExpr Format;
		public readonly Option<SqlPunctuator> Comma2;
		public readonly Option<SqlExpr> Nlsparam;

		public const String NodeName = "ToFunctionFormatNLSParam";

		 /* Properties */
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType { get { return OraConstants.ToFunctionFormatNLSParam; } }

		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Comma);
				case 1: return slot.Fill(Format);
				// Optional children fill the slot themselves through the Option, which receives
				// the slot by ref.
				case 2: return Comma2.Fill(ref slot);
				case 3: return Nlsparam.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount { get { return 4; } }

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraToFunctionFormatNLSParam, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/* Copy */
		[ExcludeFromCodeCoverage]
		public OraToFunctionFormatNLSParam Copy(
			SqlExpr format = null,
			Boolean? comma2 = null,
			Option<SqlExpr>? nlsparam = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each argument left null keeps this node's value. comma2 is three-state: null keeps
			// the current Comma2, true builds a fresh comma from the ANSI Punctuator.Comma, and
			// false makes it empty. A non-null nlsparam always replaces the current one, so
			// passing an empty Option removes the parameter.
			OraToFunctionFormatNLSParam copy = OraEmit.Instance.CreateToFunctionFormatNLSParam(
                Comma,
                format ?? Format,
                comma2.HasValue
                   ? comma2.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Comma
                        : Option.Empty
                   : this.Comma2,
                nlsparam.HasValue ? nlsparam.Value : this.Nlsparam
            );
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/* Replace */
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer is applied to both Options as well as to the required children.
			return OraEmit.Instance.CreateToFunctionFormatNLSParam(
				ctx.Apply(Comma),
				ctx.Apply(Format),
				ctx.Apply(Comma2),
				ctx.Apply(Nlsparam)
			);
		}

		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const Int64 uniqueKey = 639276723779830532;

		/* Constructors */
		[ExcludeFromCodeCoverage]
		[AstConstructor(OraConstants._ToFunctionFormatNLSParam, NodeName,
			new[] { typeof(SqlPunctuator), typeof(SqlExpr), typeof(Option<SqlPunctuator>), typeof(Option<SqlExpr>) },
			new String[] { "Comma", "Format", "Comma2", "Nlsparam" })]
		internal OraToFunctionFormatNLSParam(SqlPunctuator comma, SqlExpr format, Option<SqlPunctuator> comma2, Option<SqlExpr> nlsparam)
			: this(
				  MemberValidation(comma, format)
				  ? comma
				  : null,
				  format,
				  comma2,
				  nlsparam,
				  0)
		{ }

		/// <summary>
		/// Only the required members are checked, in order Comma then Format, and the first null
		/// one is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlPunctuator comma, SqlExpr format)
		{
			String member = comma is null ? "Comma"
				: format is null ? "Format"
				: null;
			if (member != null)
			{
				throw new ArgumentNullException(member, $"OraToFunctionFormatNLSParam must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated assignment. The serializer reaches it by passing 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraToFunctionFormatNLSParam(SqlPunctuator comma, SqlExpr format, Option<SqlPunctuator> comma2, Option<SqlExpr> nlsparam, Int32 __filler)
			: base(0)
		{
			Comma = comma;
			Format = format;
			Comma2 = comma2;
			Nlsparam = nlsparam;
		}

		[ExcludeFromCodeCoverage]
		internal OraToFunctionFormatNLSParam(SqlPunctuator comma, SqlExpr format, Option<SqlPunctuator> comma2, Option<SqlExpr> nlsparam, ref LocationInfo locationInfo)
			: this(
			      ref locationInfo,
			      MemberValidation(comma, format)
				  ? comma
				  : null,
				  format,
				  comma2,
				  nlsparam)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraToFunctionFormatNLSParam(ref LocationInfo locationInfo, SqlPunctuator comma, SqlExpr format, Option<SqlPunctuator> comma2, Option<SqlExpr> nlsparam)
			: base(ref locationInfo, isError: false)
		{
			Comma = comma;
			Format = format;
			Comma2 = comma2;
			Nlsparam = nlsparam;
		}

		[ExcludeFromCodeCoverage]
		protected OraToFunctionFormatNLSParam(ref LocationInfo locationInfo, Boolean isError) 
			: base(ref locationInfo, isError: isError)
		{}

		[ExcludeFromCodeCoverage]
		internal protected OraToFunctionFormatNLSParam(Sequence<PlainAtom> text)
			: base(text) 
		{ }

		[ExcludeFromCodeCoverage]
		internal protected OraToFunctionFormatNLSParam(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{}
			[ExcludeFromCodeCoverage]
			protected OraToFunctionFormatNLSParam(PlainAtom node)
			: base(node)
		{}

		/* Nested Types */
		/* Nested Type NodeFactory */
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraToFunctionFormatNLSParam, Builder>
		{
			protected override OraToFunctionFormatNLSParam CreateErrorNode(ref LocationInfo location) 
			{ 
				return new OraToFunctionFormatNLSParam(ref location);
			}

			protected override OraToFunctionFormatNLSParam CreateErrorNode(Sequence<PlainAtom> text) 
			{ 
				return new OraToFunctionFormatNLSParam(text);
			}

			public override Builder CreateBuilder(OraToFunctionFormatNLSParam node)
			{
				return new Builder(node);
			}
		}

		/* Nested Type Serilizer */
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraToFunctionFormatNLSParam>
		{
			public override Int64 Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraToFunctionFormatNLSParam node, SerializerContext ctx)
			{
				ctx.Write(node.Comma);
				ctx.Write(node.Format);
				// Each Option writes itself, and CreateObject reads it back with Option<T>.Read at
				// the same position.
				node.Comma2.Serialize(ctx);
				node.Nlsparam.Serialize(ctx);
			}

			protected override OraToFunctionFormatNLSParam CreateObject(SerializerContext ctx)
			{
				return new OraToFunctionFormatNLSParam((SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
			} 
		}

		/* Nested Type Builder */
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraToFunctionFormatNLSParam>
		{
			/// <summary>
			/// Member fields hold either a value or a nested builder. comma2 is null when the comma
			/// is not set, and true or false when it is.
			/// </summary>
			private Member<SqlExpr> format;
			private Boolean? comma2;
			private Member<SqlExpr> nlsparam;

			public Builder(OraToFunctionFormatNLSParam origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					format.Value = origin.Format;
					// comma2 becomes true only if the origin has a second comma; otherwise it
					// stays null. On the origin path, Copy turns null into "keep", which keeps the
					// origin's empty Option.
					if (origin.Comma2.HasValue)
					{
						comma2 = origin.Comma2.HasValue;
					}
					// Nlsparam is copied only when present, leaving the member empty otherwise.
					if (origin.Nlsparam.HasValue)
					{
						nlsparam.Value = origin.Nlsparam.Value;
					}
				}
			}

			public override Int32 TypeId { get { return OraConstants.ToFunctionFormatNLSParam; } }

			public SqlExpr Format
			{
				get { return format.Value; }
				set
				{
					// The throw expression rejects null even when editing an origin, unlike
					// Nlsparam, which accepts null.
					format.SetValue(
						value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Format)} value can't be null."),
						this);
				}
			}

			public TBuilder GetFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory ) 
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the field by ref so the base GetBuilder can store a nested builder in
				// this member.
				return GetBuilder(factory, ref format);
			}

			public void SetFormatBuilder<TNode > ( IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				format.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetFormatSlot()
			{
				// The lambda returns the field by reference, so the proxy works on the builder's
				// own member and not on a copy.
				return CreateMemberProxy(
					this,
					builder => ref builder.format);
			}

			public Boolean? Comma2
			{
				get { return comma2; }
				set
				{
					// Marks the builder modified on every set, including a set to null.
					comma2 = value;
					SetModified();
				}
			}

			public SqlExpr Nlsparam
			{
				get { return nlsparam.Value; }
				set
				{
					// Null is accepted because the parameter is optional.
					nlsparam.SetValue(value, this);
				}
			}

			public TBuilder GetNlsparamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory ) 
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref nlsparam);
			}

			public void SetNlsparamBuilder<TNode > ( IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				nlsparam.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetNlsparamSlot()
			{
				return CreateMemberProxy(
					this,
					builder => ref builder.nlsparam);
			}

			protected override OraToFunctionFormatNLSParam BuildImpl()
			{
				if (this.Origin != null)
				{
					// A nested builder for Nlsparam is built first; without one, the stored value
					// is used. The result is always wrapped in an Option and passed as a value, so
					// Copy replaces the origin's Nlsparam with what the builder holds instead of
					// keeping it.
					return this.Origin.Copy(
						format.GetValue(),
						comma2,
						Option.New<SqlExpr>(nlsparam.Builder?.Build() ?? nlsparam.Value),
						CopyTrackerToken);
				}

				try
				{
					// Without an origin, comma2 and Nlsparam go to OraEmit as they are. A missing
					// Format surfaces as ArgumentNullException and is converted into the
					// missing-member exception below.
					return OraEmit.Instance.ToFunctionFormatNLSParam(
						format.GetValue(),
						comma2,
						nlsparam.Builder?.Build() ?? nlsparam.Value,
						Comments);
				}
				catch (ArgumentNullException e) 
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}

}
