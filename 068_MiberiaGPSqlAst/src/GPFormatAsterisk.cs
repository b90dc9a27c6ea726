/*
 * Defines three immutable syntax-tree node types for external table format options: a lone '*'
 * operator, a FILL/MISSING/FIELDS keyword triple, and a FORCE NOT NULL clause with a column list.
 * Each type follows one pattern. Validating constructors reject null members, while protected
 * constructors assign them unchecked. GetSlot and SlotCount expose the children by index, and
 * Copy, Replace and the nested Builder produce new nodes through GPEmit.Instance. A lazily created
 * NodeFactory makes error nodes and builders, and a nested Serializer writes the children in slot
 * order and reads them back in that same order.
 */
namespace Miberia.GP.Sql.Ast
{
	using System;
	using System.Collections.Immutable;
	using Zenletia.Common.AST;

	using Miberia.AnsiSql.AST;
	using Miberia.Pg.Sql.Ast;
	using static Miberia.Pg.Sql.Ast.PgConstants;

	/// <summary>
	/// FORMAT [ * ]
	/// </summary>
	public partial class GPFormatAsterisk 
	: GPFormatNamesOrAsterisk
		{
			/// <summary>
			/// Name of the node in the AST hierarchy
			/// </summary>
			public new const string NodeName = "FormatAsterisk";
			/// <summary>
			/// Cached factory instance, created on the first read of Factory and reused afterwards.
			/// </summary>
			private static NodeFactory factory;
			/// <summary>
			/// Returned by Serializer.Key to tag this node type in serialized data.
			/// </summary>
			private const long uniqueKey = 639276723827928384L;
			#region Empty Constructor
			#endregion
			#region Standard Constructor
			/// <summary>
			/// MemberValidation runs inside the argument list, so a null multiply throws before the
			/// chained protected constructor stores anything. Because validation returns true or
			/// throws, the default branch of the conditional is never reached.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			internal GPFormatAsterisk(SqlOperator multiply) : this(
				MemberValidation(multiply) ? multiply : default(SqlOperator), 0)
			{
			}
			#endregion
			
			/// <summary>
			/// Returns true or throws ArgumentNullException whose parameter name is the null
			/// member; for this node only Multiply is checked.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			private static bool MemberValidation(SqlOperator multiply)
			{
				var missingProperty = multiply == null ? "Multiply" :
					null;
				if(missingProperty != null)
				{
					throw new System.ArgumentNullException(missingProperty, "GPFormatAsterisk must not contain null members.");
				}
				return true;
			}
			#region Protected Constructor
			/// <summary>
			/// Unchecked constructor. The unused __filler argument only gives it a signature
			/// distinct from the validating one, and Serializer.CreateObject calls it with 0 to
			/// rebuild a node without running MemberValidation.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected GPFormatAsterisk(SqlOperator multiply, int __filler) : base(0)
			{
				this.Multiply = multiply;
			}
			#endregion
		#region Locating Constructor
		/// <summary>
		/// Applies the same validation as the standard constructor, and also records the given
		/// source location on the node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal GPFormatAsterisk(SqlOperator multiply, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(multiply) ? multiply : default(SqlOperator))
		{
		}
		#endregion
		
		#region Protected Locating Constructor
		/// <summary>
		/// Stores the member without checking it and passes isError false to the base, marking the
		/// located node as well formed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected GPFormatAsterisk(ref LocationInfo locationInfo, SqlOperator multiply) : base(ref locationInfo, false)
		{
			this.Multiply = multiply;
		}
		#endregion
		#region Protected Locating Constructor
		/// <summary>
		/// Takes only a location and leaves Multiply null; the caller decides whether the node is
		/// flagged as an error.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected GPFormatAsterisk(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		#endregion

			#region AST constructors
			/// <summary>
			/// Error-recovery constructors. NodeFactory.CreateErrorNode uses the text form and the
			/// location form, and both leave Multiply null.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected internal GPFormatAsterisk(Sequence<PlainAtom> text) : base(text)
			{
			}
			/// <summary>
			/// Passes isError true, so the node is marked as an error at the given location with no
			/// member set.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected internal GPFormatAsterisk(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
			{
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected GPFormatAsterisk(PlainAtom node) : base(node)
			{
			}
			#endregion

		#region AST properties
		/// <summary>
		/// Type code for this node; Builder.TypeId returns the same constant, so a builder and the
		/// nodes it makes report one type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int AstType { get { return GPConstants.FormatAsterisk; } }
		#endregion

		#region Members
		/// <summary>
		/// Gets '*' token
		/// </summary>
		public readonly SqlOperator Multiply;
		#endregion
		#region Members methods
		#region GetSlot
		/// <summary>
		/// Exposes the single child by position. Index 0 is Multiply and any other index throws,
		/// which matches SlotCount returning 1.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Multiply);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		#endregion
		#region SlotCount
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}
		#endregion
		#endregion

		#region std class implementations
		#region Factory

		/// <summary>
		/// Hides the base Factory with one typed for this node and its Builder. The null-coalescing
		/// assignment creates it on first access and then returns the cached instance.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public static new Factory<GPFormatAsterisk, GPFormatAsterisk.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Maps the generic factory hooks onto this type: error nodes come from the error
		/// constructors, and CreateBuilder seeds a Builder with an existing node as its origin.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private class NodeFactory : Factory<GPFormatAsterisk, GPFormatAsterisk.Builder>
		{
			protected override GPFormatAsterisk CreateErrorNode(ref LocationInfo location)
			{
				return new GPFormatAsterisk(ref location);
			}
			protected override GPFormatAsterisk CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPFormatAsterisk(text);
			}

			public override Builder CreateBuilder(GPFormatAsterisk node)
			{
				return new GPFormatAsterisk.Builder(node);
			}
		}
		#endregion
		#region Copy
		/// <summary>
		/// Creates a new node with the same Multiply through GPEmit.Instance. TrackCopy then links
		/// the copy to this node, using the token source when one is given.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public GPFormatAsterisk Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = GPEmit.Instance.CreateFormatAsterisk(multiply: Multiply);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion
		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public new class Builder : CompoundBuilder<GPFormatAsterisk>
		{
			public Builder(GPFormatAsterisk origin = default(GPFormatAsterisk)) : base(origin)
			{
			}
			public override int TypeId
			{
				get { return GPConstants.FormatAsterisk; }
			}
			/// <summary>
			/// With an origin, building returns a copy of it that carries the builder's
			/// CopyTrackerToken. Without one, GPEmit creates the node from the builder's Comments,
			/// and an ArgumentNullException raised there is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override GPFormatAsterisk BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.FormatAsterisk(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
		#endregion
		#region Replacer
		/// <summary>
		/// Builds a new node whose Multiply is whatever the replacer context maps the current one
		/// to.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateFormatAsterisk(
				multiply: ctx.Apply<SqlOperator>(Multiply)
			);
		}
		#endregion
		#region Serializer
		/// <summary>
		/// The Export attribute publishes this class as an ISerializerDelegate for MEF composition,
		/// so a composition container can discover it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<GPFormatAsterisk>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the child in slot order; CreateObject reads it back in the same position.
			/// </summary>
			protected override void WriteChildren(GPFormatAsterisk node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlOperator>(node.Multiply);
			}
			protected override GPFormatAsterisk CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Rebuilds through the unchecked constructor, so MemberValidation is skipped
				// during deserialization.
				return new GPFormatAsterisk((SqlOperator)ctx.Read(), 0);
			}
		}
		#endregion
		#endregion
		}
		/// <summary>
		/// FORMAT FILL=&lt;char||Escape Sequence&gt;[, MISSING=&lt;String or Escape Sequence&gt;] [, FIELDS [=?] [&lt;integer&gt; | &lt;column name&gt; [, ...]]]
		/// </summary>
		public partial class GPFormatFill 
	: GPExternalTableFormatOption
	, ISqlCompound
	, IPgCopyWithOption
		{
			/// <summary>
			/// Name of the node in the AST hierarchy
			/// </summary>
			public new const string NodeName = "FormatFill";
			/// <summary>
			/// Cached factory instance for this type, filled on the first read of Factory.
			/// </summary>
			private static NodeFactory factory;
			/// <summary>
			/// Returned by this type's Serializer.Key to tag its serialized data.
			/// </summary>
			private const long uniqueKey = 639276723827929591L;
			#region Empty Constructor
			#endregion
			#region Standard Constructor
			/// <summary>
			/// Validates all three keywords before chaining. Because MemberValidation throws on the
			/// first null it finds, the conditional always forwards fill.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			internal GPFormatFill(GPKeyword fill, GPKeyword missing, GPKeyword fields) : this(
				MemberValidation(fill, missing, fields) ? fill : default(GPKeyword), missing, fields, 0)
			{
			}
			#endregion
			
			/// <summary>
			/// Checks Fill, then Missing, then Fields, and reports only the first null. For
			/// example, with fill set and missing null the exception names Missing, and Fields is
			/// not examined.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			private static bool MemberValidation(GPKeyword fill, GPKeyword missing, GPKeyword fields)
			{
				var missingProperty = fill == null ? "Fill" :
					missing == null ? "Missing" :
					fields == null ? "Fields" :
					null;
				if(missingProperty != null)
				{
					throw new System.ArgumentNullException(missingProperty, "GPFormatFill must not contain null members.");
				}
				return true;
			}
			#region Protected Constructor
			/// <summary>
			/// Unchecked assignment of all three members, with base(0) in place of a location; the
			/// serializer reaches this constructor through the __filler signature.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected GPFormatFill(GPKeyword fill, GPKeyword missing, GPKeyword fields, int __filler) : base(0)
			{
				this.Fill = fill;
				this.Missing = missing;
				this.Fields = fields;
			}
			#endregion
		#region Locating Constructor
		/// <summary>
		/// Validates the members like the standard constructor and then attaches the source
		/// location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal GPFormatFill(GPKeyword fill, GPKeyword missing, GPKeyword fields, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fill, missing, fields) ? fill : default(GPKeyword), missing, fields)
		{
		}
		#endregion
		
		#region Protected Locating Constructor
		/// <summary>
		/// Assigns the members after passing the location to the base with isError false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected GPFormatFill(ref LocationInfo locationInfo, GPKeyword fill, GPKeyword missing, GPKeyword fields) : base(ref locationInfo, false)
		{
			this.Fill = fill;
			this.Missing = missing;
			this.Fields = fields;
		}
		#endregion
		#region Protected Locating Constructor
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected GPFormatFill(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		#endregion

			#region AST constructors
			/// <summary>
			/// Error constructors used by NodeFactory; all three members stay null.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected internal GPFormatFill(Sequence<PlainAtom> text) : base(text)
			{
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected internal GPFormatFill(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
			{
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected GPFormatFill(PlainAtom node) : base(node)
			{
			}
			#endregion

		#region AST properties
		/// <summary>
		/// Type code, shared with Builder.TypeId.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int AstType { get { return GPConstants.FormatFill; } }
		#endregion

		#region Members
		/// <summary>
		/// Gets FILL keyword
		/// </summary>
		public readonly GPKeyword Fill;
		/// <summary>
		/// Gets MISSING keyword
		/// </summary>
		public readonly GPKeyword Missing;
		/// <summary>
		/// Gets FIELDS keyword
		/// </summary>
		public readonly GPKeyword Fields;
		#endregion
		#region Members methods
		#region GetSlot
		/// <summary>
		/// Slot indexes follow declaration order: 0 is Fill, 1 is Missing and 2 is Fields.
		/// SlotCount returns 3 to match, and index 3 or higher throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Fill);
				case 1: return slot.Fill(Missing);
				case 2: return slot.Fill(Fields);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		#endregion
		#region SlotCount
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		#endregion
		#endregion

		#region std class implementations
		#region Factory

		/// <summary>
		/// Lazily created and cached on first access, like the other node types here.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public static new Factory<GPFormatFill, GPFormatFill.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private class NodeFactory : Factory<GPFormatFill, GPFormatFill.Builder>
		{
			protected override GPFormatFill CreateErrorNode(ref LocationInfo location)
			{
				return new GPFormatFill(ref location);
			}
			protected override GPFormatFill CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPFormatFill(text);
			}

			public override Builder CreateBuilder(GPFormatFill node)
			{
				return new GPFormatFill.Builder(node);
			}
		}
		#endregion
		#region Copy
		/// <summary>
		/// Copies all three keywords into a new node through GPEmit.Instance and records the copy
		/// with TrackCopy.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public GPFormatFill Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = GPEmit.Instance.CreateFormatFill(fill: Fill, missing: Missing, fields: Fields);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion
		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public new class Builder : CompoundBuilder<GPFormatFill>
		{
			public Builder(GPFormatFill origin = default(GPFormatFill)) : base(origin)
			{
			}
			public override int TypeId
			{
				get { return GPConstants.FormatFill; }
			}
			/// <summary>
			/// With an origin, building copies it. Otherwise GPEmit builds the node from Comments
			/// alone, since this builder holds no member values, and a null-argument failure
			/// becomes the builder's missing-member exception.
			/// </summary>
			protected override GPFormatFill BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.FormatFill(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
		#endregion
		#region Replacer
		/// <summary>
		/// Each keyword passes through the replacer context on its own, and the new node is built
		/// from the three results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateFormatFill(
				fill: ctx.Apply<GPKeyword>(Fill), 
				missing: ctx.Apply<GPKeyword>(Missing), 
				fields: ctx.Apply<GPKeyword>(Fields)
			);
		}
		#endregion
		#region Serializer
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<GPFormatFill>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order Fill, Missing, Fields mirrors GetSlot and must match the reads in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(GPFormatFill node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<GPKeyword>(node.Fill);
				ctx.Write<GPKeyword>(node.Missing);
				ctx.Write<GPKeyword>(node.Fields);
			}
			protected override GPFormatFill CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Read calls return Fill,
				// Missing and Fields in the order WriteChildren wrote them.
				return new GPFormatFill((GPKeyword)ctx.Read(), (GPKeyword)ctx.Read(), (GPKeyword)ctx.Read(), 0);
			}
		}
		#endregion
		#endregion
		}
		/// <summary>
		/// FORCE NOT NULL column [, ...]  
		/// </summary>
		public partial class GPFormatForceNotNull 
	: GPExternalTableFormatOption
		{
			/// <summary>
			/// Name of the node in the AST hierarchy
			/// </summary>
			public new const string NodeName = "FormatForceNotNull";
			/// <summary>
			/// Cached factory instance, filled on the first read of Factory.
			/// </summary>
			private static NodeFactory factory;
			/// <summary>
			/// Returned by this type's Serializer.Key to tag its serialized data.
			/// </summary>
			private const long uniqueKey = 639276723827931068L;
			#region Empty Constructor
			#endregion
			#region Standard Constructor
			/// <summary>
			/// Validates force, notNull and columnsNames before chaining to the unchecked
			/// constructor.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			internal GPFormatForceNotNull(SqlKeyword force, SqlNotNullClause notNull, SqlNameList columnsNames) : this(
				MemberValidation(force, notNull, columnsNames) ? force : default(SqlKeyword), notNull, columnsNames, 0)
			{
			}
			#endregion
			
			/// <summary>
			/// Checks Force, then NotNull, then ColumnsNames. Only the first null is reported; for
			/// example, a null notNull names NotNull even when columnsNames is also null.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			private static bool MemberValidation(SqlKeyword force, SqlNotNullClause notNull, SqlNameList columnsNames)
			{
				var missingProperty = force == null ? "Force" :
					notNull == null ? "NotNull" :
					columnsNames == null ? "ColumnsNames" :
					null;
				if(missingProperty != null)
				{
					throw new System.ArgumentNullException(missingProperty, "GPFormatForceNotNull must not contain null members.");
				}
				return true;
			}
			#region Protected Constructor
			/// <summary>
			/// Unchecked assignment; the serializer uses this constructor with 0 as the __filler
			/// argument.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected GPFormatForceNotNull(SqlKeyword force, SqlNotNullClause notNull, SqlNameList columnsNames, int __filler) : base(0)
			{
				this.Force = force;
				this.NotNull = notNull;
				this.ColumnsNames = columnsNames;
			}
			#endregion
		#region Locating Constructor
		/// <summary>
		/// Validates the members and also records the source location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal GPFormatForceNotNull(SqlKeyword force, SqlNotNullClause notNull, SqlNameList columnsNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(force, notNull, columnsNames) ? force : default(SqlKeyword), notNull, columnsNames)
		{
		}
		#endregion
		
		#region Protected Locating Constructor
		/// <summary>
		/// Assigns the members after passing the location to the base with isError false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected GPFormatForceNotNull(ref LocationInfo locationInfo, SqlKeyword force, SqlNotNullClause notNull, SqlNameList columnsNames) : base(ref locationInfo, false)
		{
			this.Force = force;
			this.NotNull = notNull;
			this.ColumnsNames = columnsNames;
		}
		#endregion
		#region Protected Locating Constructor
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected GPFormatForceNotNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		#endregion

			#region AST constructors
			/// <summary>
			/// Error constructors used by NodeFactory; Force, NotNull and ColumnsNames stay null.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected internal GPFormatForceNotNull(Sequence<PlainAtom> text) : base(text)
			{
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected internal GPFormatForceNotNull(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
			{
			}
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			protected GPFormatForceNotNull(PlainAtom node) : base(node)
			{
			}
			#endregion

		#region AST properties
		/// <summary>
		/// Type code, shared with Builder.TypeId.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int AstType { get { return GPConstants.FormatForceNotNull; } }
		#endregion

		#region Members
		/// <summary>
		/// Gets FORCE keyword
		/// </summary>
		public readonly SqlKeyword Force;
		/// <summary>
		/// Gets SqlNotNullClause
		/// </summary>
		public readonly SqlNotNullClause NotNull;
		/// <summary>
		/// Gets SqlNameList
		/// </summary>
		public readonly SqlNameList ColumnsNames;
		#endregion
		#region Members methods
		#region GetSlot
		/// <summary>
		/// Slot 0 is Force, 1 is NotNull and 2 is ColumnsNames. This order matches SlotCount of 3
		/// and the serializer's write order.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Force);
				case 1: return slot.Fill(NotNull);
				case 2: return slot.Fill(ColumnsNames);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		#endregion
		#region SlotCount
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		#endregion
		#endregion

		#region std class implementations
		#region Factory

		/// <summary>
		/// Lazily created and cached on first access.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public static new Factory<GPFormatForceNotNull, GPFormatForceNotNull.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private class NodeFactory : Factory<GPFormatForceNotNull, GPFormatForceNotNull.Builder>
		{
			protected override GPFormatForceNotNull CreateErrorNode(ref LocationInfo location)
			{
				return new GPFormatForceNotNull(ref location);
			}
			protected override GPFormatForceNotNull CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPFormatForceNotNull(text);
			}

			public override Builder CreateBuilder(GPFormatForceNotNull node)
			{
				return new GPFormatForceNotNull.Builder(node);
			}
		}
		#endregion
		#region Copy
		/// <summary>
		/// The optional arguments replace members, and a null argument keeps the current value. For
		/// example, Copy(columnsNames: list) keeps Force and NotNull and swaps only the column
		/// list. Force is always taken from this node, and no member can be cleared to null through
		/// Copy.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public GPFormatForceNotNull Copy(SqlNotNullClause notNull = null, SqlNameList columnsNames = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = GPEmit.Instance.CreateFormatForceNotNull(force: Force, notNull: notNull ?? NotNull, columnsNames: columnsNames ?? ColumnsNames);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion
		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public new class Builder : CompoundBuilder<GPFormatForceNotNull>
		{
			/// <summary>
			/// Each Member holds either a ready value or a pending builder for that child. Force
			/// has no such field, so it cannot be edited through this builder.
			/// </summary>
			private Member<SqlNotNullClause> notNull;
			private Member<SqlNameList> columnsNames;
			/// <summary>
			/// Seeds both members from the origin, so the builder starts from the origin's current
			/// children.
			/// </summary>
			public Builder(GPFormatForceNotNull origin = default(GPFormatForceNotNull)) : base(origin)
			{
				if(origin != null)
				{
					this.notNull.Value = origin.NotNull;
					this.columnsNames.Value = origin.ColumnsNames;
				}
			}
			public override int TypeId
			{
				get { return GPConstants.FormatForceNotNull; }
			}
			/// <summary>
			/// Gets or Sets SqlNotNullClause
			/// </summary>
			public SqlNotNullClause NotNull
			{
				get
				{
					return this.notNull.Value;
				}
				set
				{
					// The throw expression rejects null, so this property can never set the member
					// to null.
					this.notNull.SetValue(value ?? throw new System.ArgumentNullException("value", "NotNull value can't be null."), this);
				}
			}
			/// <summary>
			/// Gets the SqlNotNullClause's builder, if the SqlNotNullClause has not been built yet. Otherwise the factory will be used to create a new builder using the existing SqlNotNullClause as its origin.
			/// </summary>
			public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotNullClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Delegates to the base GetBuilder and passes the field by reference, so the
				// member can be updated in place.
				return this.GetBuilder<SqlNotNullClause, TNode, TBuilder>(factory, ref this.notNull);
			}
			/// <summary>
			/// Sets the SqlNotNullClause's builder.
			/// </summary>
			public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotNullClause
			{
				// Stores a child builder in place of a value; BuildImpl builds it later, when this
				// builder is built.
				this.notNull.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets the slot for the SqlNotNullClause.
			/// </summary>
			public MemberProxy<SqlNotNullClause> GetNotNullSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes this
				// builder's member directly.
				return CreateMemberProxy(this, builder => ref builder.notNull);
			}
			/// <summary>
			/// Gets or Sets SqlNameList
			/// </summary>
			public SqlNameList ColumnsNames
			{
				get
				{
					return this.columnsNames.Value;
				}
				set
				{
					this.columnsNames.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnsNames value can't be null."), this);
				}
			}
			/// <summary>
			/// Gets the SqlNameList's builder, if the SqlNameList has not been built yet. Otherwise the factory will be used to create a new builder using the existing SqlNameList as its origin.
			/// </summary>
			public TBuilder GetColumnsNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.columnsNames);
			}
			/// <summary>
			/// Gets the SqlNameList's builder, if the SqlNameList has not been built yet. Otherwise the factory will be used to create a new builder using the existing SqlNameList as its origin.
			/// </summary>
			public SqlNameList.Builder GetColumnsNamesBuilder()
			{
				// Convenience overload that uses SqlNameList's own factory and builder types.
				return this.GetColumnsNamesBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
			}
			/// <summary>
			/// Sets the SqlNameList's builder.
			/// </summary>
			public void SetColumnsNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				this.columnsNames.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets the slot for the SqlNameList.
			/// </summary>
			public MemberProxy<SqlNameList> GetColumnsNamesSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.columnsNames);
			}
			/// <summary>
			/// For each child, a pending builder takes priority: its Build result is used, and the
			/// stored value applies only when no builder is set. With an origin, the result goes
			/// through Copy, which keeps the origin's Force. Without one,
			/// GPEmit.Instance.FormatForceNotNull receives the two children and Comments, and a
			/// null-argument failure becomes the builder's missing-member exception.
			/// </summary>
			protected override GPFormatForceNotNull BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(notNull: notNull.Builder?.Build() ?? notNull.Value, columnsNames: columnsNames.Builder?.Build() ?? columnsNames.Value, CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.FormatForceNotNull(notNull: notNull.Builder?.Build() ?? notNull.Value, columnsNames: columnsNames.Builder?.Build() ?? columnsNames.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
		#endregion
		#region Replacer
		/// <summary>
		/// Maps all three children through the replacer context, including Force, and builds a new
		/// node from the results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateFormatForceNotNull(
				force: ctx.Apply<SqlKeyword>(Force), 
				notNull: ctx.Apply<SqlNotNullClause>(NotNull), 
				columnsNames: ctx.Apply<SqlNameList>(ColumnsNames)
			);
		}
		#endregion
		#region Serializer
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<GPFormatForceNotNull>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order: Force, NotNull, then ColumnsNames.
			/// </summary>
			protected override void WriteChildren(GPFormatForceNotNull node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Force);
				ctx.Write<SqlNotNullClause>(node.NotNull);
				ctx.Write<SqlNameList>(node.ColumnsNames);
			}
			protected override GPFormatForceNotNull CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the three Read calls yield Force,
				// NotNull and ColumnsNames in the order WriteChildren wrote them.
				return new GPFormatForceNotNull((SqlKeyword)ctx.Read(), (SqlNotNullClause)ctx.Read(), (SqlNameList)ctx.Read(), 0);
			}
		}
		#endregion
		#endregion
		}
}
