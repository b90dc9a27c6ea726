/*
 * Represents a Spark data source clause as an immutable syntax node with two required children, a
 * SparkUsing and a SparkOptions. Constructors that take both children check them through
 * MemberValidation, while the other constructors build error or raw-text nodes that the nested
 * NodeFactory hands out. Generic tree walkers reach the children through GetSlot in a fixed order,
 * Using then Options, and the Serializer writes and reads them in that same order. New nodes come
 * from SparkEmit, either directly, through Copy and Replace, or through the mutable Builder, whose
 * BuildImpl copies an origin node when one exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Spark.Sql.Ast
{
    public class SparkDataSourceOptions : SparkCompound, Miberia.AnsiSql.AST.ISqlViewSpecification, Miberia.AnsiSql.AST.ISqlDdlOption
    {
	    public readonly SparkUsing Using;
	    public readonly SparkOptions Options;		
		public new const string NodeName = "DataSourceOptions";

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkUsing using_, SparkOptions options)
		{
			// Using is checked first, so when both are null the exception names Using.
			string failedMemberName = 
				using_ == null ? "Using" : 
				options == null ? "Options" : 
				null;
			if (failedMemberName != null)
			{
				throw new ArgumentNullException(failedMemberName, "SparkDataSourceOptions must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal SparkDataSourceOptions(SparkUsing using_, SparkOptions options)
		:this(MemberValidation(using_, options) ? using_ : null, options, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkDataSourceOptions(SparkUsing using_, SparkOptions options, int __filler)
		    : base(0)
		{
			Using = using_;
			Options = options;
		}

		[ExcludeFromCodeCoverage]
		internal SparkDataSourceOptions(SparkUsing using_, SparkOptions options, ref LocationInfo locationInfo)
		:this(ref locationInfo, MemberValidation(using_, options) ? using_ : null, options)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkDataSourceOptions(ref LocationInfo locationInfo, SparkUsing using_, SparkOptions options)
		    : base(ref locationInfo, false)
		{
			Using = using_;
			Options = options;
		}

		[ExcludeFromCodeCoverage]
		protected SparkDataSourceOptions(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkDataSourceOptions(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node for a location: the base is told isError is true and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkDataSourceOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkDataSourceOptions(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.DataSourceOptions; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// These indexes must stay in step with SlotCount; any index other than 0 or 1 throws.
			if (index == 0)
			{
				return slot.Fill(Using);
			}
			else if (index == 1)
			{
				return slot.Fill(Options);
			}
			else
			{
				throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SparkDataSourceOptions, Builder> Factory
		{
			// The factory is created on first access and reused after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		 
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public SparkDataSourceOptions Copy(SparkUsing using_ = null, SparkOptions options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means keep this node's current child, so Copy can replace a child
			// but never clear one; for example, Copy(options: o) yields a node with the old Using
			// and o.
			var newNode = SparkEmit.Instance.CreateDataSourceOptions(using_ ?? Using, options ?? Options);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child passes through the context's Apply before a fresh node is emitted from
			// the results.
			return SparkEmit.Instance.CreateDataSourceOptions
				(ctx.Apply(Using),
				 ctx.Apply(Options));
		}
		
		/// <summary>
		/// Identifies this node type to the serialization layer through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723765230860L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkDataSourceOptions, Builder>
		{
			protected override SparkDataSourceOptions CreateErrorNode(ref LocationInfo location)
			{
				return new SparkDataSourceOptions(ref location);
			}

			protected override SparkDataSourceOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkDataSourceOptions(text);
			}

			public override Builder CreateBuilder(SparkDataSourceOptions node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkDataSourceOptions>
		{
		    public override long Key
		    {
				get
				{
					return uniqueKey;
				}
		    }
		    
			protected override void WriteChildren(SparkDataSourceOptions node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Using);
				ctx.Write(node.Options);
			}
			
			protected override SparkDataSourceOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Children are read in the order WriteChildren wrote them; changing the order on
				// either side breaks the casts.
				return new SparkDataSourceOptions
					  ((SparkUsing)ctx.Read(),
					   (SparkOptions)ctx.Read(),
					   0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkDataSourceOptions>
		{
			private Member<SparkUsing> using_;
			private Member<SparkOptions> options;
			
			/// <summary>
			/// Seeding from an origin lets the builder edit an existing node, and BuildImpl then
			/// copies that node instead of emitting a new one.
			/// </summary>
			public Builder(SparkDataSourceOptions origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.using_.Value = origin.Using;
					this.options.Value = origin.Options;
				}
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.DataSourceOptions;
				}
			}
			
			
			public SparkUsing Using
			{
				get {  return using_.Value; }
				set
				{
					// Null is rejected here so that a built node always has a Using.
					using_.SetValue(value ?? throw new ArgumentNullException("value", "Using value can't be null."), this);
				}
			}
			
			
			public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SparkUsing
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SparkUsing, TNode, TBuilder>(factory, ref using_);
			}
			
			
			public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SparkUsing
			{
				using_.SetBuilder(builder, this);
			}
			public MemberProxy<SparkUsing> GetUsingSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes this builder's own member.
				return CreateMemberProxy<Builder, SparkUsing>(this, static (builder) => ref builder.using_);
			}
			
			
			
			public SparkOptions Options
			{
				get {  return options.Value; }
				set
				{
					options.SetValue(value ?? throw new ArgumentNullException("value", "Options value can't be null."), this);
				}
			}
			
			
			public TBuilder GetOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SparkOptions
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SparkOptions, TNode, TBuilder>(factory, ref options);
			}
			
			
			public SparkOptions.Builder GetOptionsBuilder()
			{
				return GetOptionsBuilder(SparkOptions.Factory);
			}
			
			
			public void SetOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SparkOptions
			{
				options.SetBuilder(builder, this);
			}
			public MemberProxy<SparkOptions> GetOptionsSlot()
			{
				return CreateMemberProxy<Builder, SparkOptions>(this, static (builder) => ref builder.options);
			}
			
			

			protected override SparkDataSourceOptions BuildImpl()
			{
				if (Origin != null)
				{
					// A nested options builder, when one is set, takes precedence over the stored
					// Options value.
					return Origin.Copy(using_.GetValue(), options.Builder?.Build() ?? options.Value, CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.DataSourceOptions(using_.GetValue(), options.Builder?.Build() ?? options.Value);
				}
				catch (ArgumentNullException e)
				{
					// A missing member surfaces from SparkEmit as an ArgumentNullException and is
					// rethrown in the builder's missing-member form.
					throw GetMissingMemberException(e);
				}
			}
		}
    }
}
