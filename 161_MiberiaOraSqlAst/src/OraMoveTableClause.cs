/*
 * Defines an immutable syntax-tree node for a table move clause, with one required Move keyword
 * and four optional parts (Online, SegmentAttributes, Compression, Parallel) exposed as five
 * ordered slots. The validated constructors reject a null Move, while the filler and error
 * constructors skip that check. Copy and Replace never mutate: they both produce new nodes through
 * OraEmit. The serializer writes and reads the five members in one fixed order. The Builder keeps
 * Online as a nullable flag and the other optional parts as values or nested builders; BuildImpl
 * copies from the origin node when there is one and otherwise asks the emitter for a fresh node.
 */
using System;

namespace Miberia.Ora.Sql.Ast
{
    	public class OraMoveTableClause : OraAlterTableProperties
	{
		/// <summary>
		/// The only required member. The Builder keeps no field for it, so Copy and the
		/// origin-based build path always carry the existing keyword over unchanged.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword @Move;
		/// <summary>
		/// The four Option members may be empty. They go through Option.Fill, Option.Serialize and
		/// Option.Read rather than the plain slot and serializer calls used for Move.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<OraKeyword> @Online;
		public readonly Zenletia.Common.AST.Option<OraSegmentAttributesClause> @SegmentAttributes;
		public readonly Zenletia.Common.AST.Option<OraTableCompression> @Compression;
		public readonly Zenletia.Common.AST.Option<OraParallelClause> @Parallel;
		new public const string NodeName = "MoveTableClause";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778268328L;
		/// <summary>
		/// Only Move is validated; any of the four options may be empty. The null branch of the
		/// conditional is never reached, because validation returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMoveTableClause(Miberia.AnsiSql.AST.SqlKeyword @move, Zenletia.Common.AST.Option<OraKeyword> @online, Zenletia.Common.AST.Option<OraSegmentAttributesClause> @segmentAttributes, Zenletia.Common.AST.Option<OraTableCompression> @compression, Zenletia.Common.AST.Option<OraParallelClause> @parallel)
			: this(MemberValidation(@move) ? @move : null, @online, @segmentAttributes, @compression, @parallel, 0)
		{
		}

		/// <summary>
		/// Returning a bool lets the null check run inside an expression in a constructor
		/// initializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @move)
		{
			string name = @move == null ? "Move" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "OraMoveTableClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated path used by the serializer. The int parameter only separates this signature
		/// from the internal validated one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMoveTableClause(Miberia.AnsiSql.AST.SqlKeyword @move, Zenletia.Common.AST.Option<OraKeyword> @online, Zenletia.Common.AST.Option<OraSegmentAttributesClause> @segmentAttributes, Zenletia.Common.AST.Option<OraTableCompression> @compression, Zenletia.Common.AST.Option<OraParallelClause> @parallel, int __filler)
			: base(0)
		{

			this.@Move = @move;
			this.@Online = @online;
			this.@SegmentAttributes = @segmentAttributes;
			this.@Compression = @compression;
			this.@Parallel = @parallel;
		}
		/// <summary>
		/// Validated constructor that also records the source location; the base is told the node
		/// is not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMoveTableClause(Miberia.AnsiSql.AST.SqlKeyword @move, Zenletia.Common.AST.Option<OraKeyword> @online, Zenletia.Common.AST.Option<OraSegmentAttributesClause> @segmentAttributes, Zenletia.Common.AST.Option<OraTableCompression> @compression, Zenletia.Common.AST.Option<OraParallelClause> @parallel, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@move) ? @move : null, @online, @segmentAttributes, @compression, @parallel)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMoveTableClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @move, Zenletia.Common.AST.Option<OraKeyword> @online, Zenletia.Common.AST.Option<OraSegmentAttributesClause> @segmentAttributes, Zenletia.Common.AST.Option<OraTableCompression> @compression, Zenletia.Common.AST.Option<OraParallelClause> @parallel)
			: base(ref locationInfo, false)
		{

			this.@Move = @move;
			this.@Online = @online;
			this.@SegmentAttributes = @segmentAttributes;
			this.@Compression = @compression;
			this.@Parallel = @parallel;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMoveTableClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node from raw plain atoms, created by NodeFactory. Every member keeps its default
		/// value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMoveTableClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error node with only a location: the base receives isError true, and all five members
		/// stay at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMoveTableClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected  OraMoveTableClause(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int AstType
		{
			get { return OraConstants.MoveTableClause; }
		}


		/// <summary>
		/// Slot indexes 0 to 4 are Move, Online, SegmentAttributes, Compression and Parallel,
		/// matching SlotCount of 5. The optional members delegate to Option.Fill, and any other
		/// index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{


			case 0:
				return slot.Fill(@Move);


			case 1:
				return @Online.Fill(ref slot);


			case 2:
				return @SegmentAttributes.Fill(ref slot);


			case 3:
				return @Compression.Fill(ref slot);


			case 4:
				return @Parallel.Fill(ref slot);

			default:
				throw new ArgumentException("Index out of bounds");
			}
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int SlotCount
		{
			get { return 5; }
		}

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new public static Zenletia.Common.AST.Factory<OraMoveTableClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps this node's member. The online flag has three states: null keeps
		/// Online, true inserts the Online keyword, and false clears it to an empty option. For
		/// example, Copy(online: false) on a node with ONLINE returns one without it, with every
		/// other member kept. A supplied Option replaces its member outright, even when the option
		/// is empty.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraMoveTableClause Copy(bool? online = default(bool?), Zenletia.Common.AST.Option<OraSegmentAttributesClause>? segmentAttributes = default(Zenletia.Common.AST.Option<OraSegmentAttributesClause>?), Zenletia.Common.AST.Option<OraTableCompression>? compression = default(Zenletia.Common.AST.Option<OraTableCompression>?), Zenletia.Common.AST.Option<OraParallelClause>? parallel = default(Zenletia.Common.AST.Option<OraParallelClause>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraMoveTableClause result = OraEmit.Instance.CreateMoveTableClause(
				this.@Move,
				online == null ? this.@Online : online == true ? (OraKeyword)Keyword.Online : Zenletia.Common.AST.Option.Empty,

				segmentAttributes == null ? this.@SegmentAttributes : (Zenletia.Common.AST.Option<OraSegmentAttributesClause>)segmentAttributes,

				compression == null ? this.@Compression : (Zenletia.Common.AST.Option<OraTableCompression>)compression,

				parallel == null ? this.@Parallel : (Zenletia.Common.AST.Option<OraParallelClause>)parallel);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each member, optional ones included, is passed through the replacer context, and a new
		/// node is built from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateMoveTableClause(
			/* @Move: Miberia.AnsiSql.AST.SqlKeyword */ ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(@Move),
			/* @Online: Miberia.Ora.Sql.Ast.OraKeyword */ ctx.Apply<OraKeyword>(@Online),
			/* @SegmentAttributes: Miberia.Ora.Sql.Ast.OraSegmentAttributesClause */ ctx.Apply<OraSegmentAttributesClause>(@SegmentAttributes),
			/* @Compression: Miberia.Ora.Sql.Ast.OraTableCompression */ ctx.Apply<OraTableCompression>(@Compression),
			/* @Parallel: Miberia.Ora.Sql.Ast.OraParallelClause */ ctx.Apply<OraParallelClause>(@Parallel));
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraMoveTableClause, Builder>
		{

			protected override OraMoveTableClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraMoveTableClause(ref location);
			}
			protected override OraMoveTableClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraMoveTableClause(text);
			}
			public override Builder CreateBuilder(OraMoveTableClause node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraMoveTableClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// This write order is the contract CreateObject reads back: Move first, then the four
			/// options in slot order.
			/// </summary>
			protected override void WriteChildren(OraMoveTableClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.@Move);
				node.@Online.Serialize(ctx);
				node.@SegmentAttributes.Serialize(ctx);
				node.@Compression.Serialize(ctx);
				node.@Parallel.Serialize(ctx);
			}

			/// <summary>
			/// Reads through the filler constructor, so a deserialized Move is not checked for
			/// null.
			/// </summary>
			protected override OraMoveTableClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraMoveTableClause(
					(Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
					Zenletia.Common.AST.Option<OraKeyword>.Read(ctx),
					Zenletia.Common.AST.Option<OraSegmentAttributesClause>.Read(ctx),
					Zenletia.Common.AST.Option<OraTableCompression>.Read(ctx),
					Zenletia.Common.AST.Option<OraParallelClause>.Read(ctx),
					0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraMoveTableClause>
		{
			/// <summary>
			/// Null means not set. The constructor only ever sets it to true, because it assigns
			/// HasValue inside the branch where HasValue is already true.
			/// </summary>
			bool? online;
			Zenletia.Common.AST.BaseBuilder.Member<OraSegmentAttributesClause> segmentAttributes;
			Zenletia.Common.AST.BaseBuilder.Member<OraTableCompression> compression;
			Zenletia.Common.AST.BaseBuilder.Member<OraParallelClause> parallel;

			/// <summary>
			/// Seeds only those optional members that have a value in the origin; the rest keep
			/// their defaults.
			/// </summary>
			public Builder(OraMoveTableClause origin = null)
				: base(origin)
			{			
				if (origin != null)
				{

					if (origin.@Online.HasValue)
					{
						this.online = origin.@Online.HasValue;
					}
					if (origin.@SegmentAttributes.HasValue)
					{
						this.segmentAttributes.Value = origin.@SegmentAttributes.Value;
					}
					if (origin.@Compression.HasValue)
					{
						this.compression.Value = origin.@Compression.Value;
					}
					if (origin.@Parallel.HasValue)
					{
						this.parallel.Value = origin.@Parallel.Value;
					}

				}
 			}

			public override int TypeId
			{
				get { return OraConstants.MoveTableClause; }
			}

			/// <summary>
			/// Unlike the Member-backed properties, which pass the builder to SetValue, this plain
			/// field needs an explicit SetModified after assignment.
			/// </summary>
			public bool? Online
			{
				get { return online; }
				set
				{
					this.online = value;
					SetModified();
				}
			}

			/// <summary>
			/// No null check here, since the member is optional.
			/// </summary>
			public OraSegmentAttributesClause SegmentAttributes
			{
				get { return segmentAttributes.Value; }
				set
				{
					segmentAttributes.SetValue(value, this);
				}
			}

			/// <summary>
			/// Obtains or creates a nested builder for SegmentAttributes through the given factory,
			/// working on the member field by reference.
			/// </summary>
			public TBuilder GetSegmentAttributesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : OraSegmentAttributesClause
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraSegmentAttributesClause, TNode, TBuilder>(factory, ref segmentAttributes);
			}

			/// <summary>
			/// Uses OraSegmentAttributesClause.Factory as the nested builder's factory.
			/// </summary>
			public OraSegmentAttributesClause.Builder GetSegmentAttributesBuilder()
			{
				return GetSegmentAttributesBuilder(OraSegmentAttributesClause.Factory);
			}

			public void SetSegmentAttributesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraSegmentAttributesClause
			{
				segmentAttributes.SetBuilder(builder, this);
			}


			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the builder's own field
			/// rather than a copy of the struct.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<OraSegmentAttributesClause> GetSegmentAttributesSlot()
			{
				return CreateMemberProxy<Builder, OraSegmentAttributesClause>(
					this,
					(Builder builder) => ref builder.segmentAttributes);
			}

			public OraTableCompression Compression
			{
				get { return compression.Value; }
				set
				{
					compression.SetValue(value, this);
				}
			}

			public TBuilder GetCompressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : OraTableCompression
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraTableCompression, TNode, TBuilder>(factory, ref compression);
			}

			public OraTableCompression.Builder GetCompressionBuilder()
			{
				return GetCompressionBuilder(OraTableCompression.Factory);
			}

			public void SetCompressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraTableCompression
			{
				compression.SetBuilder(builder, this);
			}


			public Zenletia.Common.AST.MemberProxy<OraTableCompression> GetCompressionSlot()
			{
				return CreateMemberProxy<Builder, OraTableCompression>(
					this,
					(Builder builder) => ref builder.compression);
			}

			public OraParallelClause Parallel
			{
				get { return parallel.Value; }
				set
				{
					parallel.SetValue(value, this);
				}
			}

			public TBuilder GetParallelBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : OraParallelClause
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraParallelClause, TNode, TBuilder>(factory, ref parallel);
			}


			public void SetParallelBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraParallelClause
			{
				parallel.SetBuilder(builder, this);
			}


			public Zenletia.Common.AST.MemberProxy<OraParallelClause> GetParallelSlot()
			{
				return CreateMemberProxy<Builder, OraParallelClause>(
					this,
					(Builder builder) => ref builder.parallel);
			}

			/// <summary>
			/// With an origin, each optional part goes to Copy as an explicit Option, so the
			/// builder's current value replaces the origin's; because the builder was seeded from
			/// the origin, untouched parts keep their origin values. The online flag is passed as
			/// is, so null keeps the origin's Online. This path is outside the try block, so its
			/// exceptions are not translated.
			/// </summary>
			protected override OraMoveTableClause BuildImpl()
			{
				if (this.Origin != null)
				{

					return this.Origin.Copy(
						this.online,


						Zenletia.Common.AST.Option.New(this.segmentAttributes.Builder?.Build() ?? this.segmentAttributes.Value),

						Zenletia.Common.AST.Option.New(this.compression.Builder?.Build() ?? this.compression.Value),

						Zenletia.Common.AST.Option.New(this.parallel.Builder?.Build() ?? this.parallel.Value),
						this.CopyTrackerToken);
				}

				// Without an origin, the emitter receives the flag, the three optional parts (a
				// nested builder's result preferred over the stored value) and the builder's
				// Comments. Move is not passed here.
				try
				{
					return OraEmit.Instance.MoveTableClause(
						this.online,


						this.segmentAttributes.Builder?.Build() ?? this.segmentAttributes.Value,

						this.compression.Builder?.Build() ?? this.compression.Value,

						this.parallel.Builder?.Build() ?? this.parallel.Value, 
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Translates a null-argument failure from the emitter into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
