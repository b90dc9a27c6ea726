/*
 * Defines three syntax-tree node types: a parenthesized list of column specifications, a statement
 * holding either a define-schema or a define-operator node, and a schema keyword followed by a
 * single-access reference. Each type has validating internal constructors that throw
 * ArgumentNullException before any field is set, and raw protected constructors that only assign
 * fields. Child nodes are exposed to generic traversal through numbered slots. Copy and Replace
 * rebuild nodes through TdsEmit.Instance, and an exported Serializer writes the children in the
 * order its CreateObject reads them back. A nested Builder collects edits and either copies an
 * origin node or emits a new one.
 */
using SouceAstIo = Zenletia.Common.AST; using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node for a parenthesized column list: Lpar, Columns and Rpar are kept in source order, and
	/// that order is also used by GetSlot, the serializer and Replace.
	/// </summary>
	public class TdsTptSchemaElementList : TdsCompound, ITptAst
	{
		public readonly TdsPunctuator Lpar;
		public readonly Sequence<TdsTptSchemaColumnSpecification> Columns;
		public readonly TdsPunctuator Rpar;
		/// <summary>
		/// Visitor rule name of the node. Node class TdsTptSchemaElementList, type TptSchemaElementList.
		/// </summary>
		public new const string NodeName = "TptSchemaElementList";
		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null member throws before
		/// the base constructor or any field assignment runs. It returns true or throws, so the
		/// ternary always passes lpar on. The default for the int parameter picks the non-locating
		/// protected overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptSchemaElementList(TdsPunctuator lpar, Sequence<TdsTptSchemaColumnSpecification> columns, TdsPunctuator rpar) 
			: this(MemberValidation(lpar, columns, rpar)?lpar:null, columns, rpar, default)
		{
	  		          
		}
		/// <summary>
		/// Checks Lpar, then Columns, then Rpar, and reports only the first null as ParamName. For
		/// example, with lpar set and both columns and rpar null, the exception names "Columns".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsPunctuator lpar, Sequence<TdsTptSchemaColumnSpecification> columns, TdsPunctuator rpar)
		{
			string nullNode= lpar == null?"Lpar" :columns == null?"Columns" :rpar == null?"Rpar" :null;
			if(nullNode != null)
			{
				throw new ArgumentNullException(nullNode, "TdsTptSchemaElementList must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The unused int parameter only tells this overload apart from the validating one, and it
		/// does no null checks. The serializer's CreateObject calls it with 0, so a deserialized
		/// node is never checked here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptSchemaElementList(TdsPunctuator lpar, Sequence<TdsTptSchemaColumnSpecification> columns, TdsPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar=lpar;
			Columns=columns;
			Rpar=rpar;
		}

		/// <summary>
		/// Same validation as the plain constructor, but it chains to the overload that records
		/// source location and passes isError false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptSchemaElementList(TdsPunctuator lpar, Sequence<TdsTptSchemaColumnSpecification> columns, TdsPunctuator rpar, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(lpar, columns, rpar)?lpar:null, columns, rpar)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptSchemaElementList(ref LocationInfo locationInfo, TdsPunctuator lpar, Sequence<TdsTptSchemaColumnSpecification> columns, TdsPunctuator rpar) 
			: base(ref locationInfo, false)
		{
			Lpar=lpar;
			Columns=columns;
			Rpar=rpar;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaElementList that represents a parsing error.
		/// </summary>
		 protected TdsTptSchemaElementList(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaElementList that represents a parsing error.
		/// </summary>
		protected internal TdsTptSchemaElementList(Sequence<PlainAtom> text) : base(text)
		{
	  		          
		}
		/// <summary>
		/// Always passes isError true and leaves all three members null.
		/// NodeFactory.CreateErrorNode uses it, so code that reads an error node must expect null
		/// Lpar, Columns and Rpar.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaElementList that represents a parsing error.
		/// </summary>
		protected internal TdsTptSchemaElementList(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		 protected TdsTptSchemaElementList(PlainAtom node) 
			: base(node)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptSchemaElementList; } }
		/// <summary>
		/// Index 0 is Lpar, 1 is Columns and 2 is Rpar. Columns hands the slot to the sequence's
		/// own Fill instead of slot.Fill. Any index outside 0..2 throws, so SlotCount below must
		/// stay 3 if a member is added or removed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return Columns.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsTptSchemaElementList, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptSchemaElementList Copy(Sequence<TdsTptSchemaColumnSpecification> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptSchemaElementList copy = TdsEmit.Instance.CreateTptSchemaElementList(this.Lpar, columns ?? this.Columns, this.Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, Replace runs every child through the context, the punctuators included,
			// so a replacer can swap any of the three.
			return TdsEmit.Instance.CreateTptSchemaElementList(ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsTptSchemaElementList, TdsTptSchemaElementList.Builder>
		{
			protected override TdsTptSchemaElementList CreateErrorNode(ref LocationInfo location) { return new TdsTptSchemaElementList(ref location); }
			protected override TdsTptSchemaElementList CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptSchemaElementList(text); }
			public override TdsTptSchemaElementList.Builder CreateBuilder(TdsTptSchemaElementList node) { return new TdsTptSchemaElementList.Builder(node); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer:Compound.CompoundSerializer<TdsTptSchemaElementList>
		{
			public override long Key { get { return TdsTptSchemaElementList.uniqueKey; } }
			/// <summary>
			/// The write order Lpar, Columns, Rpar must match the read order in CreateObject;
			/// reordering either side would cast the wrong child. CreateObject uses the unvalidated
			/// filler constructor.
			/// </summary>
			protected override void WriteChildren(TdsTptSchemaElementList node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				node.Columns.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			protected override TdsTptSchemaElementList CreateObject(SerializerContext ctx) { return new TdsTptSchemaElementList(((TdsPunctuator)(ctx.Read())), Sequence<TdsTptSchemaColumnSpecification>.Read(ctx), ((TdsPunctuator)(ctx.Read())), 0); }
		}
		/// <summary>
		/// Returned as Serializer.Key to pair serialized data with this type. Each of the three
		/// classes in this file uses a different value.
		/// </summary>
		private const long uniqueKey=639276723739264024;
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptSchemaElementList>
		{
			/// <summary>
			/// The builder holds either a plain sequence or a sequence builder. When both exist,
			/// BuildImpl prefers the builder's output.
			/// </summary>
			Sequence<TdsTptSchemaColumnSpecification> columns;
			SequenceBuilder<TdsTptSchemaColumnSpecification> columnsBuilder;
			public Builder(TdsTptSchemaElementList origin = null) : base(origin)
			{
				if(origin != null)
				{
					columns = origin.Columns;
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.TptSchemaElementList; }
			}
			/// <summary>
			/// Created on first access from whatever columns holds at that moment. Later edits go
			/// through the sequence builder, not through the columns field.
			/// </summary>
			public SequenceBuilder<TdsTptSchemaColumnSpecification> ColumnsBuilder { get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)); } }
			public Sequence<TdsTptSchemaColumnSpecification> Columns
			{
				get { return columns; }
				 // Clearing columnsBuilder makes the assigned sequence win over earlier builder
				 // edits. Without this, BuildImpl would still use the old builder's output. Unlike
				 // the SchemaOrOperator setter, this one does not reject null.
				 set	{ 
					columns = value; 
					SetModified(); 
					columnsBuilder = null;
				}
			}
			/// <summary>
			/// With an origin, the origin is copied, so its Lpar and Rpar are kept. Without one,
			/// TdsEmit builds the node from the columns and the Comments. An ArgumentNullException
			/// from a missing member is rethrown through GetMissingMemberException. The built
			/// sequence is not stored back into columns.
			/// </summary>
			protected override TdsTptSchemaElementList BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(columnsBuilder?.Build() ?? columns, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TptSchemaElementList(columnsBuilder?.Build() ?? columns, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
	/// <summary>
	/// Statement node with one slot that holds either a TdsTptDefineSchema or a
	/// TdsTptDefineOperator. It derives from TdsStat, not TdsCompound.
	/// </summary>
	public class TdsTptSchemaOrOperator : TdsStat, ITptAst
	{
		public readonly Choice<TdsTptDefineSchema, TdsTptDefineOperator> SchemaOrOperator;
		/// <summary>
		/// Visitor rule name of the node. Node class TdsTptSchemaOrOperator, type TptSchemaOrOperator.
		/// </summary>
		public new const string NodeName = "TptSchemaOrOperator";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator)
		{
			// Choice is checked through its Value, so a Choice with no chosen alternative counts
			// as a null member and is rejected with ParamName "SchemaOrOperator".
			string nullNode= schemaOrOperator.Value == null?"SchemaOrOperator" :null;
			if(nullNode != null)
			{
				throw new ArgumentNullException(nullNode, "TdsTptSchemaOrOperator must not contain null members.");
			}
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptSchemaOrOperator(Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator) : this(MemberValidation(schemaOrOperator) ? schemaOrOperator : default, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptSchemaOrOperator(Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(schemaOrOperator) ? schemaOrOperator : default) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptSchemaOrOperator(Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator, int __filler)
			: base(0)
		{
			SchemaOrOperator=schemaOrOperator;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptSchemaOrOperator(ref LocationInfo locationInfo, Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator) 
			: base(ref locationInfo, false)
		{
			SchemaOrOperator=schemaOrOperator;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaOrOperator that represents a parsing error.
		/// </summary>
		 protected TdsTptSchemaOrOperator(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaOrOperator that represents a parsing error.
		/// </summary>
		protected internal TdsTptSchemaOrOperator(Sequence<PlainAtom> text) : base(text)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaOrOperator that represents a parsing error.
		/// </summary>
		protected internal TdsTptSchemaOrOperator(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		 protected TdsTptSchemaOrOperator(PlainAtom node) 
			: base(node)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptSchemaOrOperator; } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// The single slot is filled by the Choice itself, so traversal sees whichever
				// alternative it holds.
				case 0: return SchemaOrOperator.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsTptSchemaOrOperator, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptSchemaOrOperator Copy(Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A Kind of 0 marks the default Choice, meaning no argument was given, so the current
			// value is kept. For example, Copy() has Kind 0 and reuses this.SchemaOrOperator,
			// while Copy(someChoice) with a nonzero Kind uses someChoice.
			TdsTptSchemaOrOperator copy = TdsEmit.Instance.CreateTptSchemaOrOperator(schemaOrOperator.Kind == 0?this.SchemaOrOperator:schemaOrOperator);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptSchemaOrOperator(ctx.Apply(SchemaOrOperator));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsTptSchemaOrOperator, TdsTptSchemaOrOperator.Builder>
		{
			protected override TdsTptSchemaOrOperator CreateErrorNode(ref LocationInfo location) { return new TdsTptSchemaOrOperator(ref location); }
			protected override TdsTptSchemaOrOperator CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptSchemaOrOperator(text); }
			public override TdsTptSchemaOrOperator.Builder CreateBuilder(TdsTptSchemaOrOperator node) { return new TdsTptSchemaOrOperator.Builder(node); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer:Compound.CompoundSerializer<TdsTptSchemaOrOperator>
		{
			public override long Key { get { return TdsTptSchemaOrOperator.uniqueKey; } }
			protected override void WriteChildren(TdsTptSchemaOrOperator node, SerializerContext ctx)
			{
				// Only the Choice is written, and CreateObject reads it back with Choice.Read in
				// the same position.
				node.SchemaOrOperator.Serialize(ctx);
			}
			protected override TdsTptSchemaOrOperator CreateObject(SerializerContext ctx) { return new TdsTptSchemaOrOperator(Choice<TdsTptDefineSchema, TdsTptDefineOperator>.Read(ctx), 0); }
		}
		private const long uniqueKey=639276723739266033;
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptSchemaOrOperator>
		{
			Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator;
			ChoiceBuilder<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperatorBuilder;
			public Builder(TdsTptSchemaOrOperator origin = null) : base(origin)
			{
				if(origin != null)
				{
					schemaOrOperator = origin.SchemaOrOperator;
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.TptSchemaOrOperator; }
			}
			/// <summary>
			/// The choice builder is created on first access from the current Choice and cached
			/// until the setter replaces the value.
			/// </summary>
			public ChoiceBuilder<TdsTptDefineSchema, TdsTptDefineOperator> SchemaOrOperatorBuilder { get { return schemaOrOperatorBuilder ?? (schemaOrOperatorBuilder = CreateChoiceBuilder(schemaOrOperator)); } }
			public Choice<TdsTptDefineSchema, TdsTptDefineOperator> SchemaOrOperator
			{
				get { return schemaOrOperator; }
				 set	{ 
					// A Choice with a null Value is rejected only when there is no Origin. When
					// editing an existing node, such a value is accepted and later passed to
					// Origin.Copy.
					if (Origin == null && value.Value == null) 
						  throw new ArgumentNullException("value", "SchemaOrOperator value can't be null.");
						schemaOrOperator = value; 
					SetModified(); 
					schemaOrOperatorBuilder = null;
				}
			}
			protected override TdsTptSchemaOrOperator BuildImpl()
			{
				if (Origin != null)
				{
					// When a choice builder exists, its result is written back into
					// schemaOrOperator before use, so the SchemaOrOperator getter shows the built
					// value afterwards. The element-list builder does not do this.
					return Origin.Copy(schemaOrOperatorBuilder != null ? (schemaOrOperator = schemaOrOperatorBuilder.Build()) : schemaOrOperator, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TptSchemaOrOperator(schemaOrOperatorBuilder != null ? (schemaOrOperator = schemaOrOperatorBuilder.Build()) : schemaOrOperator);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
	/// <summary>
	/// Node holding the Schema keyword followed by a TdsSingleAccess reference, in that slot and
	/// serialization order.
	/// </summary>
	public class TdsTptSchemaSpecification : TdsCompound, ITptAst
	{
		public readonly TdsKeyword Schema;
		public readonly TdsSingleAccess Reference;
		/// <summary>
		/// Visitor rule name of the node. Node class TdsTptSchemaSpecification, type TptSchemaSpecification.
		/// </summary>
		public new const string NodeName = "TptSchemaSpecification";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptSchemaSpecification(TdsKeyword schema, TdsSingleAccess reference) 
			: this(MemberValidation(schema, reference)?schema:null, reference, default)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword schema, TdsSingleAccess reference)
		{
			// Schema is checked before Reference, so when both are null the exception names
			// "Schema".
			string nullNode= schema == null?"Schema" :reference == null?"Reference" :null;
			if(nullNode != null)
			{
				throw new ArgumentNullException(nullNode, "TdsTptSchemaSpecification must not contain null members.");
			}
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptSchemaSpecification(TdsKeyword schema, TdsSingleAccess reference, int __filler)
			: base(0)
		{
			Schema=schema;
			Reference=reference;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptSchemaSpecification(TdsKeyword schema, TdsSingleAccess reference, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(schema, reference)?schema:null, reference)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptSchemaSpecification(ref LocationInfo locationInfo, TdsKeyword schema, TdsSingleAccess reference) 
			: base(ref locationInfo, false)
		{
			Schema=schema;
			Reference=reference;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaSpecification that represents a parsing error.
		/// </summary>
		 protected TdsTptSchemaSpecification(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaSpecification that represents a parsing error.
		/// </summary>
		protected internal TdsTptSchemaSpecification(Sequence<PlainAtom> text) : base(text)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates an instance of TdsTptSchemaSpecification that represents a parsing error.
		/// </summary>
		protected internal TdsTptSchemaSpecification(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		 protected TdsTptSchemaSpecification(PlainAtom node) 
			: base(node)
		{
	  		          
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptSchemaSpecification; } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Schema);
				case 1: return slot.Fill(Reference);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsTptSchemaSpecification, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptSchemaSpecification Copy(TdsSingleAccess reference = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptSchemaSpecification copy = TdsEmit.Instance.CreateTptSchemaSpecification(this.Schema, reference ?? this.Reference);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer context, so unlike Copy, Replace can also swap
			// the keyword.
			return TdsEmit.Instance.CreateTptSchemaSpecification(ctx.Apply(Schema), ctx.Apply(Reference));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsTptSchemaSpecification, TdsTptSchemaSpecification.Builder>
		{
			protected override TdsTptSchemaSpecification CreateErrorNode(ref LocationInfo location) { return new TdsTptSchemaSpecification(ref location); }
			protected override TdsTptSchemaSpecification CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptSchemaSpecification(text); }
			public override TdsTptSchemaSpecification.Builder CreateBuilder(TdsTptSchemaSpecification node) { return new TdsTptSchemaSpecification.Builder(node); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer:Compound.CompoundSerializer<TdsTptSchemaSpecification>
		{
			public override long Key { get { return TdsTptSchemaSpecification.uniqueKey; } }
			protected override void WriteChildren(TdsTptSchemaSpecification node, SerializerContext ctx)
			{
				// Write order Schema, Reference must match the two casts in CreateObject. Reading
				// them in another order would give an invalid cast.
				ctx.Write(node.Schema);
				ctx.Write(node.Reference);
			}
			protected override TdsTptSchemaSpecification CreateObject(SerializerContext ctx) { return new TdsTptSchemaSpecification(((TdsKeyword)(ctx.Read())), ((TdsSingleAccess)(ctx.Read())), 0); }
		}
		private const long uniqueKey=639276723739268080;
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptSchemaSpecification>
		{
			/// <summary>
			/// A Member slot that BaseBuilder helpers treat as holding either a value or a child
			/// builder. GetValue is used at build time.
			/// </summary>
			Member<TdsSingleAccess> reference;
			public Builder(TdsTptSchemaSpecification origin = null) : base(origin)
			{
				if(origin != null)
				{
					reference.Value = origin.Reference;
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.TptSchemaSpecification; }
			}
			public TdsSingleAccess Reference
			{
				get { return reference.Value; }
				 // A null assignment throws at once through the throw expression, and only a
				 // non-null value reaches SetValue.
				 set { reference.SetValue(value ?? throw new ArgumentNullException("value", "Reference value can't be null."), this); }
			}
			/// <summary>
			/// Returns a typed builder for the reference slot, created by the given factory and
			/// tied to the reference member by ref.
			/// </summary>
			public TBuilder GetReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdsSingleAccess where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref reference); }
			public void SetReferenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsSingleAccess { reference.SetBuilder(builder, this); }
			/// <summary>
			/// The proxy reaches the reference field through a ref-returning lambda, so edits made
			/// through it change this builder's own member.
			/// </summary>
			public MemberProxy<TdsSingleAccess> GetReferenceSlot() { return BaseBuilder.CreateMemberProxy<TdsTptSchemaSpecification.Builder, TdsSingleAccess>(this, builder => ref builder.reference); }
			/// <summary>
			/// The origin path copies the origin with the current reference value, keeping its
			/// Schema. Otherwise TdsEmit builds the node from the reference and the Comments, and
			/// an ArgumentNullException from it is rethrown through GetMissingMemberException.
			/// </summary>
			protected override TdsTptSchemaSpecification BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(reference.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TptSchemaSpecification(reference.GetValue(), Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
