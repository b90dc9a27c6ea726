/*
 * Defines two immutable syntax-tree nodes for a SQL dialect. The first is a bracketed complex type
 * made of an element data type, an optional comma and an optional maximum element count. The
 * second is a date type that adds a time precision size to the inherited date keyword. The public
 * validating constructors run a static null check before chaining to protected constructors that
 * assign the fields, and error nodes can also be made from a location or raw text. Children are
 * exposed in a fixed slot order, written and read back in that same order by a nested serializer,
 * and rebuilt through VtEmit by Copy, Replace and each node's mutable Builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// Node whose five children are, in order, the left bracket, the element data type, an optional
	/// comma, an optional maximum element count and the right bracket.
	/// </summary>
	public class VtComplexTypeDefinition :
		SqlCompound
	{
		public readonly SqlPunctuator Lbracket;
		public readonly SqlDataType DataType;
		/// <summary>
		/// Comma and MaxElements are Option values that may be empty, so no null check applies to
		/// them; only the three other members are required.
		/// </summary>
		public readonly Option<SqlPunctuator> Comma;
		public readonly Option<SqlSignedNumericLiteral> MaxElements;
		public readonly SqlPunctuator Rbracket;
		public const string NodeName = "ComplexTypeDefinition";
		/// <summary>
		/// Every constructor reads this field with a discard, which forces this class's static
		/// initializer, and so the read of VtLanguageServices.InitToken, to run before any instance
		/// exists.
		/// </summary>
		private static readonly Nil InitToken = VtLanguageServices.InitToken;

		/// <summary>
		/// The validation call sits inside the constructor initializer because that is the only
		/// place code can run before chaining; it throws or returns true, so lbracket passes
		/// through unchanged, and the trailing 0 selects the protected assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtComplexTypeDefinition(SqlPunctuator lbracket, SqlDataType dataType, Option<SqlPunctuator> comma, Option<SqlSignedNumericLiteral> maxElements, SqlPunctuator rbracket)
			: this(MemberValidation(lbracket, dataType, rbracket) ? lbracket : null, dataType, comma, maxElements, rbracket, 0)
		{}

		/// <summary>
		/// Throws ArgumentNullException, naming the member, for the first of the three required
		/// members that is null, and otherwise returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlPunctuator lbracket, SqlDataType dataType, SqlPunctuator rbracket)
		{
				if (lbracket == null) throw new System.ArgumentNullException("Lbracket", "VtComplexTypeDefinition must not contain null members.");
				if (dataType == null) throw new System.ArgumentNullException("DataType", "VtComplexTypeDefinition must not contain null members.");
				if (rbracket == null) throw new System.ArgumentNullException("Rbracket", "VtComplexTypeDefinition must not contain null members.");
				return true;
		}

		#pragma warning disable 414, 3001, 3002, 3003, 3004, 3005, 3006, 3007, 3008, 3009, 1591
		/// <summary>
		/// The unused int only separates this signature from the validating one; nothing is checked
		/// here, and the serializer's CreateObject builds nodes through this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtComplexTypeDefinition(SqlPunctuator lbracket, SqlDataType dataType, Option<SqlPunctuator> comma, Option<SqlSignedNumericLiteral> maxElements, SqlPunctuator rbracket, int __filler) : 
				base(0)
		{
			_ = VtComplexTypeDefinition.InitToken;
			this.Lbracket = lbracket;
			this.DataType = dataType;
			this.Comma = comma;
			this.MaxElements = maxElements;
			this.Rbracket = rbracket;
		}

		/// <summary>
		/// Same as the validating constructor above, but it also records a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtComplexTypeDefinition(SqlPunctuator lbracket, SqlDataType dataType, Option<SqlPunctuator> comma, Option<SqlSignedNumericLiteral> maxElements, SqlPunctuator rbracket, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lbracket, dataType, rbracket) ? lbracket : null, dataType, comma, maxElements, rbracket)
		{}

		/// <summary>
		/// Passes false as the base error flag, so nodes built through here are not error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtComplexTypeDefinition(ref LocationInfo locationInfo, SqlPunctuator lbracket, SqlDataType dataType, Option<SqlPunctuator> comma, Option<SqlSignedNumericLiteral> maxElements, SqlPunctuator rbracket) : 
				base(ref locationInfo, false)
		{
			_ = VtComplexTypeDefinition.InitToken;
			this.Lbracket = lbracket;
			this.DataType = dataType;
			this.Comma = comma;
			this.MaxElements = maxElements;
			this.Rbracket = rbracket;
		}
		#pragma warning restore 414, 3001, 3002, 3003, 3004, 3005, 3006, 3007, 3008, 3009, 1591

		/// <summary>
		/// Leaves every member null; the flag decides whether the base treats the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtComplexTypeDefinition(
			ref LocationInfo locationInfo,
			bool isError) :
				base(ref locationInfo, isError)
		{
			_ = VtComplexTypeDefinition.InitToken;
		}

		/// <summary>
		/// Error node built from raw text; NodeFactory.CreateErrorNode(text) uses it, and all
		/// members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal VtComplexTypeDefinition(
			Sequence<PlainAtom> text) :
				base(text)
		{
			_ = VtComplexTypeDefinition.InitToken;
		}

		/// <summary>
		/// Error node at a location with all members null; NodeFactory.CreateErrorNode(location)
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal VtComplexTypeDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = VtComplexTypeDefinition.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected VtComplexTypeDefinition(PlainAtom node) : base(node)
		{
			_ = VtComplexTypeDefinition.InitToken;
		}

		/// <summary>
		/// Same value as Builder.TypeId, so a node and its builder share one type identifier.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return VtConstants.ComplexTypeDefinition; }
		}

		#pragma warning disable 1591
		/// <summary>
		/// The indexes 0 to 4 must match SlotCount and the serializer's write order; the optional
		/// members fill the slot through Option.Fill, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.Lbracket);
			if (index == 1) return slot.Fill(this.DataType);
			if (index == 2) return this.Comma.Fill(ref slot);
			if (index == 3) return this.MaxElements.Fill(ref slot);
			if (index == 4) return slot.Fill(this.Rbracket);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}
		#pragma warning restore 1591

		#pragma warning disable 1591
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<VtComplexTypeDefinition, VtComplexTypeDefinition.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#pragma warning restore 1591

		/// <summary>
		/// Supplies error nodes through the location or text constructors, and builders seeded from
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtComplexTypeDefinition, VtComplexTypeDefinition.Builder>
		{
			protected override VtComplexTypeDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new VtComplexTypeDefinition(ref location);
			}

			protected override VtComplexTypeDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtComplexTypeDefinition(text);
			}

			public override VtComplexTypeDefinition.Builder CreateBuilder(VtComplexTypeDefinition node)
			{
				return new VtComplexTypeDefinition.Builder(node);
			}
		}

		#pragma warning disable 1591
		/// <summary>
		/// Returned as the serializer's Key; VtDate uses a different constant.
		/// </summary>
		private const long uniqueKey = 639276723730645011L;

		/// <summary>
		/// Exported as an ISerializerDelegate so that composition can discover it.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer :
			Compound.CompoundSerializer<VtComplexTypeDefinition>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(VtComplexTypeDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.Lbracket);
				ctx.Write(node.DataType);
				node.Comma.Serialize(ctx);
				node.MaxElements.Serialize(ctx);
				ctx.Write(node.Rbracket);
			}

			/// <summary>
			/// Uses the unvalidated overload, so a stream holding null required members does not
			/// throw here.
			/// </summary>
			protected override VtComplexTypeDefinition CreateObject(SerializerContext ctx)
			{
				return new VtComplexTypeDefinition(
					(SqlPunctuator)ctx.Read(),
					(SqlDataType)ctx.Read(),
					Option<SqlPunctuator>.Read(ctx),
					Option<SqlSignedNumericLiteral>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					0);
			}
		}
		#pragma warning restore 1591

		#region Factory methods

		/// <summary>
		/// Creates a copy of this node of type ComplexTypeDefinition with the given members replaced.
		/// </summary>
		/// <returns>The node instance that was requested.</returns>
		[ExcludeFromCodeCoverage]
		public VtComplexTypeDefinition Copy(
			SqlDataType dataType = null,
			bool? comma = null,
			Option<SqlSignedNumericLiteral>? maxElements = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// dataType null keeps the current one; comma null keeps the current Comma, true
			// inserts the standard comma punctuator and false empties it; maxElements null keeps
			// the current value, while a supplied empty Option clears it. The brackets are always
			// kept, so Copy(comma: false) yields the same node without its comma.
			var result = VtEmit.Instance.CreateComplexTypeDefinition(this.Lbracket, dataType ?? this.DataType, comma.HasValue ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty) : this.Comma, maxElements.HasValue ? maxElements.Value : this.MaxElements, this.Rbracket);
			// Links the new node to this one using the optional token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion

		#region AstTransformations support
		/// <summary>
		/// Replaces the members of this node and returns the result.
		/// </summary>
		/// <param name="ctx">The node context to do make the replacements.</param>
		/// <returns>The node with it's members replaced.</returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			// Passes every member, optional ones included, through the replacer context and
			// rebuilds the node from the results.
			return VtEmit.Instance.CreateComplexTypeDefinition(
				ctx.Apply(this.Lbracket),
				ctx.Apply(this.DataType),
				ctx.Apply(this.Comma),
				ctx.Apply(this.MaxElements),
				ctx.Apply(this.Rbracket));
		}
		#endregion

		#region Language Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => VtLanguageServices.Instance;
		#endregion

		#region Builder
		/// <summary>
		/// Mutable builder for a node of type ComplexTypeDefinition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder :
			CompoundBuilder<VtComplexTypeDefinition>
		{
			/// <summary>
			/// The builder holds only these three members; the brackets cannot be set and come from
			/// the origin node or from VtEmit.
			/// </summary>
			private Member<SqlDataType> dataType;
			private bool? comma;
			private Member<SqlSignedNumericLiteral> maxElements;

			/// <summary>
			/// Initializes a new instance of the <see cref="Builder"/> class.
			/// </summary>
			/// <param name="origin">An optional node that will server as a template for creating new
			/// instances using the builder semantic. If the origin is null, then the builder is
			/// created for production, which means all members of the new instance must be set
			/// in order to build the new instance; otherwise, all members take the values of the origin.</param>
			public Builder(VtComplexTypeDefinition origin = null) : base(origin)
			{
				// With no origin, every member stays unset and must be supplied before building.
				if (origin == null) return;

				this.dataType.Value = origin.DataType;
				// Comma stays null unless the origin has one, and a null flag makes Copy keep the
				// origin's Comma.
				if (origin.Comma.HasValue) this.comma = true;
				if (origin.MaxElements.HasValue) this.maxElements.Value = origin.MaxElements.Value;
			}

			/// <summary>
			/// Gets the identifier that classifies the type of node created by this builder.
			/// </summary>
			public override int TypeId
			{
				get { return VtConstants.ComplexTypeDefinition; }
			}

			public SqlDataType DataType
			{
				get { return this.dataType.Value; }
				// Rejects null because DataType is a required member.
				set { this.dataType.SetValue(value ?? throw new System.ArgumentNullException("value", "DataType value can't be null."), this); }
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				this.dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, m=>ref m.dataType);
			}

			public bool? Comma
			{
				get { return this.comma; }
				// Comma is a plain nullable flag rather than a Member, so the builder has to be
				// marked modified explicitly.
				set { this.comma = value; this.SetModified(); }
			}

			public SqlSignedNumericLiteral MaxElements
			{
				get { return this.maxElements.Value; }
				// Unlike DataType, null is accepted here because MaxElements is optional.
				set { this.maxElements.SetValue(value, this); }
			}

			public TBuilder GetMaxElementsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSignedNumericLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.maxElements);
			}

			public void SetMaxElementsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSignedNumericLiteral
			{
				this.maxElements.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSignedNumericLiteral> GetMaxElementsSlot()
			{
				return CreateMemberProxy(this, m=>ref m.maxElements);
			}


			/// <summary>
			/// Builds an instance of <see cref="VtComplexTypeDefinition"/> for the information
			/// provided in the current state of the builder instance.
			/// </summary>
			/// <returns>A node that meets the state provided with the current builder instance.</returns>
			protected override VtComplexTypeDefinition BuildImpl()
			{
				if (this.Origin != null)
				{
					// The maximum element count is always passed as an Option, so Copy never falls
					// back to the origin's value; a nested builder's result wins over the stored
					// value, which the constructor seeded from the origin.
					return this.Origin.Copy(this.dataType.GetValue(), this.comma, Option.New(this.maxElements.Builder?.Build() ?? this.maxElements.Value), this.CopyTrackerToken);
				}

				try
				{
					// Without an origin, the node is produced fresh together with the builder's
					// comments; any ArgumentNullException from the call is rethrown as the
					// builder's missing-member exception.
					return VtEmit.Instance.ComplexTypeDefinition(this.dataType.GetValue(), this.comma, this.maxElements.Builder?.Build() ?? this.maxElements.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Date type node that keeps the inherited Date keyword and adds a time precision size.
	/// </summary>
	public class VtDate :
		SqlDate,
		IVtAst
	{
		public readonly SqlDataTypeSize TimePrecision;
		new public const string NodeName = "Date";
		private static readonly Nil InitToken = VtLanguageServices.InitToken;

		/// <summary>
		/// Reports the time precision as the size of this date type.
		/// </summary>
		public override SqlDataTypeSize GetSize()
		{
			return TimePrecision;
		}

		[ExcludeFromCodeCoverage]
		internal VtDate(SqlKeyword date, SqlDataTypeSize timePrecision)
			: this(MemberValidation(date, timePrecision) ? date : null, timePrecision, 0)
		{}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword date, SqlDataTypeSize timePrecision)
		{
				// A null keyword is reported under NodeName ("Date"), which matches the inherited
				// member it fills.
				if (date == null) throw new System.ArgumentNullException(NodeName, "VtDate must not contain null members.");
				if (timePrecision == null) throw new System.ArgumentNullException("TimePrecision", "VtDate must not contain null members.");
				return true;
		}

		#pragma warning disable 414, 3001, 3002, 3003, 3004, 3005, 3006, 3007, 3008, 3009, 1591
		/// <summary>
		/// The keyword goes to the base constructor, and only TimePrecision is assigned here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtDate(SqlKeyword date, SqlDataTypeSize timePrecision, int __filler) : 
				base(date, 0)
		{
			_ = VtDate.InitToken;
			this.TimePrecision = timePrecision;
		}

		[ExcludeFromCodeCoverage]
		internal VtDate(SqlKeyword date, SqlDataTypeSize timePrecision, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(date, timePrecision) ? date : null, timePrecision)
		{}

		[ExcludeFromCodeCoverage]
		protected VtDate(ref LocationInfo locationInfo, SqlKeyword date, SqlDataTypeSize timePrecision) : 
				base(ref locationInfo, date)
		{
			_ = VtDate.InitToken;
			this.TimePrecision = timePrecision;
		}
		#pragma warning restore 414, 3001, 3002, 3003, 3004, 3005, 3006, 3007, 3008, 3009, 1591

		[ExcludeFromCodeCoverage]
		protected VtDate(
			ref LocationInfo locationInfo,
			bool isError) :
				base(ref locationInfo, isError)
		{
			_ = VtDate.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal VtDate(
			Sequence<PlainAtom> text) :
				base(text)
		{
			_ = VtDate.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal VtDate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = VtDate.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected VtDate(PlainAtom node) : base(node)
		{
			_ = VtDate.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return VtConstants.Date; }
		}

		#pragma warning disable 1591
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the inherited Date keyword and slot 1 the precision, the same order the
			// serializer writes.
			if (index == 0) return slot.Fill(this.Date);
			if (index == 1) return slot.Fill(this.TimePrecision);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		#pragma warning restore 1591

		#pragma warning disable 1591
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<VtDate, VtDate.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#pragma warning restore 1591

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtDate, VtDate.Builder>
		{
			protected override VtDate CreateErrorNode(ref LocationInfo location)
			{
				return new VtDate(ref location);
			}

			protected override VtDate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtDate(text);
			}

			public override VtDate.Builder CreateBuilder(VtDate node)
			{
				return new VtDate.Builder(node);
			}
		}

		#pragma warning disable 1591
		/// <summary>
		/// Returned as this serializer's Key, distinct from the complex type's key.
		/// </summary>
		private const long uniqueKey = 639276723730647141L;

		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer :
			Compound.CompoundSerializer<VtDate>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The keyword is written first, then the precision; CreateObject reads them in that
			/// order.
			/// </summary>
			protected override void WriteChildren(VtDate node, SerializerContext ctx)
			{
				ctx.Write(node.Date);
				ctx.Write(node.TimePrecision);
			}

			protected override VtDate CreateObject(SerializerContext ctx)
			{
				return new VtDate(
					(SqlKeyword)ctx.Read(),
					(SqlDataTypeSize)ctx.Read(),
					0);
			}
		}
		#pragma warning restore 1591

		#region Factory methods

		/// <summary>
		/// Creates a copy of this node of type Date with the given members replaced.
		/// </summary>
		/// <returns>The node instance that was requested.</returns>
		[ExcludeFromCodeCoverage]
		public VtDate Copy(
			SqlDataTypeSize timePrecision = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Date keyword is always kept, and a null timePrecision keeps the current one.
			var result = VtEmit.Instance.CreateDate(this.Date, timePrecision ?? this.TimePrecision);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion

		#region AstTransformations support
		/// <summary>
		/// Replaces the members of this node and returns the result.
		/// </summary>
		/// <param name="ctx">The node context to do make the replacements.</param>
		/// <returns>The node with it's members replaced.</returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			return VtEmit.Instance.CreateDate(
				ctx.Apply(this.Date),
				ctx.Apply(this.TimePrecision));
		}
		#endregion

		#region Language Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => VtLanguageServices.Instance;
		#endregion

		#region Builder
		/// <summary>
		/// Mutable builder for a node of type Date.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new public class Builder :
			CompoundBuilder<VtDate>
		{
			private Member<SqlDataTypeSize> timePrecision;

			/// <summary>
			/// Initializes a new instance of the <see cref="Builder"/> class.
			/// </summary>
			/// <param name="origin">An optional node that will server as a template for creating new
			/// instances using the builder semantic. If the origin is null, then the builder is
			/// created for production, which means all members of the new instance must be set
			/// in order to build the new instance; otherwise, all members take the values of the origin.</param>
			public Builder(VtDate origin = null) : base(origin)
			{
				if (origin == null) return;

				// Only the precision is copied from the origin; the keyword is reused by Copy at
				// build time.
				this.timePrecision.Value = origin.TimePrecision;
			}

			/// <summary>
			/// Gets the identifier that classifies the type of node created by this builder.
			/// </summary>
			public override int TypeId
			{
				get { return VtConstants.Date; }
			}

			public SqlDataTypeSize TimePrecision
			{
				get { return this.timePrecision.Value; }
				// Rejects null because TimePrecision is a required member.
				set { this.timePrecision.SetValue(value ?? throw new System.ArgumentNullException("value", "TimePrecision value can't be null."), this); }
			}

			public TBuilder GetTimePrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataTypeSize
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.timePrecision);
			}

			public void SetTimePrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
			{
				this.timePrecision.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataTypeSize> GetTimePrecisionSlot()
			{
				return CreateMemberProxy(this, m=>ref m.timePrecision);
			}


			/// <summary>
			/// Builds an instance of <see cref="VtDate"/> for the information
			/// provided in the current state of the builder instance.
			/// </summary>
			/// <returns>A node that meets the state provided with the current builder instance.</returns>
			protected override VtDate BuildImpl()
			{
				if (this.Origin != null)
				{
					// A nested precision builder's result is preferred over the stored value; if
					// both are null, Copy keeps the origin's precision.
					return this.Origin.Copy(this.timePrecision.Builder?.Build() ?? this.timePrecision.Value, this.CopyTrackerToken);
				}

				try
				{
					// Without an origin, the node is produced fresh; an unset precision surfaces
					// as an ArgumentNullException and is rethrown as the missing-member exception.
					return VtEmit.Instance.Date(this.timePrecision.Builder?.Build() ?? this.timePrecision.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
