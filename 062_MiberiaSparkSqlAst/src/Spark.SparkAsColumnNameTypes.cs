/*
 * Represents, as an immutable syntax-tree node, a keyword, an opening punctuator, a
 * comma-separated list of column name and data type items, and a closing punctuator. The public
 * constructors reject null members. The protected ones take values as given, or build error nodes
 * from a location or raw text. Tree walkers read the four members through GetSlot in a fixed
 * order, and the serializer writes and reads them in that same order. Copy, Replace and the nested
 * Builder produce new nodes through SparkEmit rather than changing this one.
 */
namespace Miberia.Spark.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Immutable;	
	using System.ComponentModel.Design;
	using AnsiSql.AST;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	
	public class SparkAsColumnNameTypes : SparkCompound
	{
		public readonly AnsiSql.AST.SqlKeyword Aas;
		public readonly AnsiSql.AST.SqlPunctuator Lpar;
		/// <summary>
		/// Holds the list items together with their separating commas; Fill and Serialize receive
		/// it as one unit rather than item by item.
		/// </summary>
		public readonly Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> Columns;
		public readonly AnsiSql.AST.SqlPunctuator Rpar;
	
		public const string NodeName = "AsColumnNameTypes";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key so serialized data can be matched back to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723765265766L;
	
		/// <summary>
		/// The null check has to run inside the constructor initializer, where statements are not
		/// allowed, so MemberValidation either throws or returns true. The conditional therefore
		/// always passes aas through to the unchecked constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkAsColumnNameTypes(AnsiSql.AST.SqlKeyword aas, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columns, AnsiSql.AST.SqlPunctuator rpar)
		: this(MemberValidation(aas, lpar, columns, rpar) ? aas : null, lpar, columns, rpar, 0)
		{
		}
	
		/// <summary>
		/// Members are checked in declaration order and only the first null one is reported; with
		/// lpar and rpar both null, for example, the exception names Lpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(AnsiSql.AST.SqlKeyword aas, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columns, AnsiSql.AST.SqlPunctuator rpar)
		{
			var paramName = aas is null ? "Aas" :
			lpar is null ? "Lpar" :
			columns is null ? "Columns" :
			rpar is null ? "Rpar" :
            null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SparkAsColumnNameTypes must not contain null members.");
	
			return true;
		}
	
		/// <summary>
		/// This unchecked constructor is reached after validation and from the serializer, so
		/// deserialized nodes are not null-checked here; the unused int only gives it a signature
		/// distinct from the public overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkAsColumnNameTypes(AnsiSql.AST.SqlKeyword aas, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columns, AnsiSql.AST.SqlPunctuator rpar, int __filler)
		: base(0)
		{
			Aas = aas;
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
		}
	
		/// <summary>
		/// Applies the same validation as the first constructor, but chains through the constructor
		/// that records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkAsColumnNameTypes(AnsiSql.AST.SqlKeyword aas, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columns, AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(aas, lpar, columns, rpar) ? aas : null, lpar, columns, rpar) { }
	
		[ExcludeFromCodeCoverage]
		protected SparkAsColumnNameTypes(ref LocationInfo locationInfo, AnsiSql.AST.SqlKeyword aas, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columns, AnsiSql.AST.SqlPunctuator rpar)
		: base(ref locationInfo, false)
		{
			Aas = aas;
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
		}
	
		/// <summary>
		/// Leaves all four members null; the isError flag is handed to the base unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkAsColumnNameTypes(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected internal SparkAsColumnNameTypes(Sequence<PlainAtom> text)
		: base(text)
		{
		}
	
		/// <summary>
		/// Builds an error node for a location: it passes true as the error flag and leaves every
		/// member null, so code reading Aas or Columns on such a node must expect null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkAsColumnNameTypes(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SparkAsColumnNameTypes(PlainAtom node)
		: base(node)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.AsColumnNameTypes; } }
	
		/// <summary>
		/// Children by position are 0 keyword, 1 opening punctuator, 2 the column list (which fills
		/// the slot itself) and 3 closing punctuator; any other index throws, matching SlotCount of
		/// 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(Aas);
			case 1: return slot.Fill(Lpar);
			case 2: return Columns.Fill(ref slot);
			case 3: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
	
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
	
		/// <summary>
		/// The factory is created on first access and cached in the static field, so later calls
		/// return the same instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkAsColumnNameTypes, SparkAsColumnNameTypes.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		/// <summary>
		/// Only the column list can be swapped in; passing null keeps the current Columns. The
		/// keyword and both punctuators are always taken from this node, and the result is passed
		/// with the tracker source to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkAsColumnNameTypes Copy(Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SparkEmit.Instance.CreateAsColumnNameTypes(Aas, Lpar, columns ?? Columns, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
	
		/// <summary>
		/// Every member is passed through the replacer context, and a new node is created from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateAsColumnNameTypes(ctx.Apply<AnsiSql.AST.SqlKeyword>(Aas), ctx.Apply<AnsiSql.AST.SqlPunctuator>(Lpar), ctx.Apply<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma>(Columns), ctx.Apply<AnsiSql.AST.SqlPunctuator>(Rpar));
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkAsColumnNameTypes, SparkAsColumnNameTypes.Builder>
		{
		
			protected override SparkAsColumnNameTypes CreateErrorNode(ref LocationInfo location)
			{
				return new SparkAsColumnNameTypes(ref location);
			}
		
			protected override SparkAsColumnNameTypes CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkAsColumnNameTypes(text);
			}
		
			public override SparkAsColumnNameTypes.Builder CreateBuilder(SparkAsColumnNameTypes node)
			{
				return new SparkAsColumnNameTypes.Builder(node);
			}
		}
	
		/// <summary>
		/// CreateObject must read members in exactly the order WriteChildren writes them;
		/// reordering either side would apply each cast to the wrong value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SparkAsColumnNameTypes>
		{
			public override long Key { get { return uniqueKey; } }
	
			protected override void WriteChildren(SparkAsColumnNameTypes node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				ctx.Write(node.Lpar);
				node.Columns.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
	
			protected override SparkAsColumnNameTypes CreateObject(SerializerContext ctx)
			{
				return new SparkAsColumnNameTypes((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}
	
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkAsColumnNameTypes>
		{
			public Builder(SparkAsColumnNameTypes origin = null) : base(origin)
			{
				// Only the column list is editable, so it is the only member copied from the
				// origin.
				if (origin != null)
				{
					this.columns = origin.Columns;
				}
			}
	
			public override int TypeId { get { return SparkConstants.AsColumnNameTypes; } }
	
			private SequenceBuilder<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columnsBuilder;
			/// <summary>
			/// Created lazily from the current columns on first access; once it exists, BuildImpl
			/// uses its result instead of the columns field.
			/// </summary>
			public SequenceBuilder<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> ColumnsBuilder { get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)); } }
	
			private Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> columns;
			public Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma> Columns
			{
				get { return this.columns; }
				// Assigning a list marks the builder modified and discards any sequence builder,
				// so the assigned value wins over edits made through ColumnsBuilder before it.
				set
				{
					this.columns = value;
					SetModified();
					this.columnsBuilder = null;
				}
			}
	
			/// <summary>
			/// With an origin, Copy keeps its keyword and punctuators and takes the built or
			/// assigned columns. Without one, SparkEmit creates the node from the columns and
			/// comments, and a null-argument failure is rethrown as GetMissingMemberException's
			/// error.
			/// </summary>
			protected override SparkAsColumnNameTypes BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(((BaseBuilder<Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma>>)columnsBuilder)?.Build() ?? columns, CopyTrackerToken);
	
				try
				{
					return SparkEmit.Instance.AsColumnNameTypes(((BaseBuilder<Sequence<AnsiSql.AST.SqlColumnNameDataType, AnsiSql.AST.SqlComma>>)columnsBuilder)?.Build() ?? columns, Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}
	}
}
