/*
 * Represents a Spark SQL USING clause as an AST node made of the USING keyword and a data source
 * name. It can be used both as a source of table contents and as a create-table option. The
 * internal constructors reject null members before the protected constructors assign the fields.
 * The error-node constructors leave the members unset. Children are exposed as two ordered slots,
 * and the serializer writes and reads them in that same order. Copy, Replace and the Builder all
 * produce new nodes through SparkEmit, and the Builder exposes only the data source for editing.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[CategoryAttribute("Query", true, false)]
	[GrammarElementAttribute("USING", true, false)]
	public  partial class SparkUsing: SparkCompound, ISqlTableContentsSource, ISqlCreateTableOption
	{
		public  readonly SqlKeyword Using;

		public  readonly SqlName DataSource;


		public const string NodeName = "Using";

		/// <summary>
		/// Validation runs inside the chained constructor call, so a null member throws before any
		/// field is assigned; the ternary always passes using_ on, because MemberValidation either
		/// returns true or throws.
		/// </summary>
		internal	SparkUsing(SqlKeyword using_, SqlName dataSource)
			: this(MemberValidation(using_, dataSource) ? using_ : null, dataSource, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword using_, SqlName dataSource)
		{
			// Members are checked in declaration order, so if both are null the exception names
			// Using.
			var nullmember = (using_ == null) ? "Using" : (
								(dataSource == null) ? "DataSource" : (
								null));
		
			if (nullmember != null) throw new ArgumentNullException (nullmember, "SparkUsing must not contain null members.");
			
			
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one; it assigns
		/// without checks, which the serializer uses when rebuilding a node from stored children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkUsing(SqlKeyword using_, SqlName dataSource, int __filler)
			: base(0)
		{
			 Using = using_;
			 DataSource = dataSource;
		}

		/// <summary>
		/// Same null checks as the plain internal constructor, but the source location is also
		/// passed to the base with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SparkUsing(SqlKeyword using_, SqlName dataSource, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(using_, dataSource) ? using_ : null, dataSource)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SparkUsing(ref LocationInfo locationInfo, SqlKeyword using_, SqlName dataSource)
			: base(ref locationInfo, false)
		{
			 Using = using_;
			 DataSource = dataSource;
		}

		/// <summary>Build an error node.</summary>
		[ExcludeFromCodeCoverage]
		protected	SparkUsing(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>Internal constructor, use Factory to build new nodes.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkUsing(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>Build an error node.</summary>
		[ExcludeFromCodeCoverage]
		protected internal	SparkUsing(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected	SparkUsing(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get {return SparkConstants.Using; }}

		/// <summary>
		/// Index 0 is the keyword and index 1 the data source; any other index throws, so SlotCount
		/// has to stay at 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0 : return slot.Fill(Using);
				case 1 : return slot.Fill(DataSource);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2;} }

		/// <summary>
		/// Created lazily on first access of Factory and reused afterwards.
		/// </summary>
		private static Factory<SparkUsing, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static	Factory<SparkUsing, Builder> Factory {
			get { return factory ?? (factory = new Factory1165()); }
		}

		/// <summary>
		/// A null dataSource keeps the current one, and the USING keyword is always reused; the new
		/// node is registered with the tracker token source through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkUsing Copy(SqlName dataSource = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SparkEmit.Instance.CreateUsing(Using, dataSource ?? DataSource);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child is passed through the replacer context and the node is rebuilt through
		/// SparkEmit, not mutated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateUsing(ctx.Apply(Using), ctx.Apply(DataSource));
		}

		[ExcludeFromCodeCoverage]
		private class Factory1165 : Factory<SparkUsing, Builder>
		{
			protected override SparkUsing CreateErrorNode(ref LocationInfo location)
			{
				return new SparkUsing(ref location);
			}
			protected override SparkUsing CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkUsing(text);
			}
			public override Builder CreateBuilder(SparkUsing node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate, so it is discovered through composition rather than
		/// referenced directly; Key links stored data to this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkUsing>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SparkUsing node, SerializerContext ctx)
			{
				ctx.Write(node.Using);
				ctx.Write(node.DataSource);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and uses the non-validating
			/// constructor.
			/// </summary>
			protected override SparkUsing CreateObject(SerializerContext ctx)
			{
				return new SparkUsing((SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public  class Builder : CompoundBuilder<SparkUsing>
		{
			/// <summary>
			/// When editing an existing node, only the data source is preloaded; the keyword is
			/// taken from Origin again at build time.
			/// </summary>
			public Builder(SparkUsing origin = null) : base(origin)
			{
				if (origin != null)
				{
					dataSource.Value = origin.DataSource;
				}
			}

			public override int TypeId { get { return SparkConstants.Using; } }

			private Member<SqlName> dataSource;

			///<summary> Accessor for builder member dataSource </summary>
			public SqlName DataSource {
				get { return this.dataSource.Value; }
				set {
					// Null is rejected here, so once set the builder's data source is never null.
					this.dataSource.SetValue(value ?? throw new ArgumentNullException("value", "DataSource value can't be null."), this);
					
				}
			}

			public TBuilder GetDataSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.dataSource);
			}

			public void SetDataSourceBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.dataSource.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetDataSourceSlot()
			{
				 return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(v => ref v.dataSource));
			}

			/// <summary>
			/// With an origin, the result is a copy that keeps the origin's keyword. Without one,
			/// SparkEmit builds a new node carrying the builder's comments. An
			/// ArgumentNullException, for example from an unset data source, is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override SparkUsing BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						 dataSource.GetValue(),
						CopyTrackerToken
					);
				}
				try
				{
					return SparkEmit.Instance.Using(
						 dataSource.GetValue(),
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		/// <summary>
		/// Returned as the serializer Key; data written under one value is tied to it.
		/// </summary>
		private const long uniqueKey = 638366774837103950L;
	}
}
