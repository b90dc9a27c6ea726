/*
 * Defines the immutable syntax-tree node for COLLECT [detailed clause] STATISTICS, usable as a
 * create-index option. Collect and Statistics are required keywords, and DetailedClause is an
 * Option that may be empty. The node exposes three slots in source order, and the serializer
 * writes and reads in that same order. The nested Builder holds the detailed clause either as a
 * finished node or as a child builder. When building, the child builder wins over the stored
 * value, and the result is either a copy of an origin node or a new node from Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2CollectStatistics : Db2Compound, ISqlCreateIndexOption
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Collect;

		/// <summary>
		/// Empty when the statement has no detailed clause.
		/// </summary>
		public readonly Option< Db2Detailed > DetailedClause;

		public readonly Miberia.AnsiSql.AST.SqlKeyword Statistics;

        public const string NodeName = "CollectStatistics";

		static NodeFactory factory;

		private const long uniqueKey = 639276723740041521L;

		//-----------------------------------------------------
		// Constructors
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		internal Db2CollectStatistics(Miberia.AnsiSql.AST.SqlKeyword collect, Option< Db2Detailed > detailedClause, Miberia.AnsiSql.AST.SqlKeyword statistics) : this(MemberValidation(collect, statistics) ? collect : null, detailedClause, statistics, 0) {}

		[ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword collect, Miberia.AnsiSql.AST.SqlKeyword statistics)
		{
			// Collect is checked before Statistics, so the exception names the first null one
			// found; DetailedClause is not checked because it may be empty.
			var message = collect == null ? "Collect" : statistics == null ? "Statistics" : null;
			if (message != null) {
				throw new ArgumentNullException(message, "Db2CollectStatistics must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler only separates this unchecked overload from the validating one; the
		/// serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected Db2CollectStatistics(Miberia.AnsiSql.AST.SqlKeyword collect, Option< Db2Detailed > detailedClause, Miberia.AnsiSql.AST.SqlKeyword statistics, int __filler) : base(0)
		{
			this.Collect = collect;
			this.DetailedClause = detailedClause;
			this.Statistics = statistics;
		}

		[ExcludeFromCodeCoverage]
		internal Db2CollectStatistics(Miberia.AnsiSql.AST.SqlKeyword collect, Option< Db2Detailed > detailedClause, Miberia.AnsiSql.AST.SqlKeyword statistics, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(collect, statistics) ? collect : null, detailedClause, statistics) { }

		[ExcludeFromCodeCoverage]
		protected Db2CollectStatistics(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword collect, Option< Db2Detailed > detailedClause, Miberia.AnsiSql.AST.SqlKeyword statistics) : base(ref locationInfo, false)
		{
			this.Collect = collect;
			this.DetailedClause = detailedClause;
			this.Statistics = statistics;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CollectStatistics(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2CollectStatistics(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2CollectStatistics(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

		[ExcludeFromCodeCoverage]
		protected Db2CollectStatistics(PlainAtom node) : base(node) {}

		//-----------------------------------------------------
		// Mandatory AST members
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.CollectStatistics; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) {
				case 0: return slot.Fill(Collect);
				// The Option fills slot 1 even when empty, so Statistics stays at index 2.
				case 1: return DetailedClause.Fill(ref slot);
				case 2: return slot.Fill(Statistics);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		//-----------------------------------------------------
		// Public factory object
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		public static Factory<Db2CollectStatistics, Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// The outer nullable means "leave unchanged" when null, so Copy() keeps DetailedClause.
        /// Passing an empty Option is a real value and replaces the current clause with an empty
        /// one. Collect and Statistics are carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CollectStatistics Copy(Option< Db2Detailed >? detailedClause = default(Option< Db2Detailed >?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Db2Emit.Instance.CreateCollectStatistics(
				Collect,
				detailedClause.HasValue ? detailedClause.Value : DetailedClause,
				Statistics
			);
			// Records the copy against this node through the optional token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		//-----------------------------------------------------
		// Transformation methods
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All three children, including the optional clause, are passed through the replacer
			// context before the node is rebuilt.
			return Db2Emit.Instance.CreateCollectStatistics(
				ctx.Apply(Collect),
				ctx.Apply(DetailedClause),
				ctx.Apply(Statistics)
			);
		}

		//-----------------------------------------------------
		// Factory class for node constructions
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2CollectStatistics, Builder>
		{
			protected override Db2CollectStatistics CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CollectStatistics(ref location);
			}

			protected override Db2CollectStatistics CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CollectStatistics(text);
			}

			//-------------------------------------------------
			// Builder factory
			//-------------------------------------------------

			public override Builder CreateBuilder(Db2CollectStatistics node)
			{
				return new Builder(node);
			}
		}

		//-----------------------------------------------------
		// Serialization class
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CollectStatistics>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2CollectStatistics node,SerializerContext ctx)
			{
				// Write the children for the CollectStatistics node
				ctx.Write(node.Collect);
				// Order is Collect, DetailedClause, Statistics; CreateObject reads in the same
				// sequence.
				node.DetailedClause.Serialize(ctx);
				ctx.Write(node.Statistics);
			}

			protected override Db2CollectStatistics CreateObject(SerializerContext ctx)
			{
				// Uses the __filler constructor, so keywords read back are not null-checked.
				return new Db2CollectStatistics(
					(Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
					Option< Db2Detailed >.Read(ctx),
					(Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
					0
				);
			}
		}

		//-----------------------------------------------------
		// Builder class
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CollectStatistics>
		{
			//-------------------------------------------------
			// Constructors
			//-------------------------------------------------

            public Builder(Db2CollectStatistics origin = null) : base(origin)
            {
                if (origin != null) {
					// Only a present clause is copied in; otherwise the member keeps its default
					// state.
					if(origin.DetailedClause.HasValue) {
						detailedClause.Value = origin.DetailedClause.Value;
					}
                }
            }

			//-------------------------------------------------
			// AST Builder members
			//-------------------------------------------------

            public override int TypeId
            {
                get { return Db2Constants.CollectStatistics; }
            }

			/// <summary>
			/// Holds either a finished Db2Detailed value or a child builder for one; the builder
			/// accessors below work on this same field.
			/// </summary>
			Member< Db2Detailed > detailedClause;

			public Db2Detailed DetailedClause
			{
				get { return detailedClause.Value; }
				set {
					// Passes the builder itself along with the value, so the member can act on its
					// owner.
					detailedClause.SetValue(value, this);
				}
			}


            protected override Db2CollectStatistics BuildImpl()
            {
                if(Origin != null) {
                    // A child builder, when set, is built and takes priority over the stored
                    // value, and the result is wrapped in an Option for Copy. Copy then always
                    // receives an explicit Option, never the "leave unchanged" null.
                    return Origin.Copy(
						detailedClause: Option.New(detailedClause.Builder?.Build() ?? detailedClause.Value), 
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                try
                {
                    // Without an origin a new node is emitted from the clause and the comments. A
                    // missing required member surfaces as ArgumentNullException and is reported
                    // through GetMissingMemberException.
                    return Db2Emit.Instance.CollectStatistics(
						detailedClause: detailedClause.Builder?.Build() ?? detailedClause.Value, 
                        comments: Comments
                    );
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }

			//-------------------------------------------------
			// AST Builder members (children builder versions)
			//-------------------------------------------------

			public TBuilder GetDetailedClauseBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2Detailed where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets or creates a child builder of the requested type through the factory. It
				// goes through the field by reference so the builder is stored in this member.
				return GetBuilder(factory, ref detailedClause);
			}

			public void SetDetailedClauseBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : Db2Detailed
			{
				// Installs an externally made child builder for the clause, which BuildImpl will
				// then prefer over any stored value.
				detailedClause.SetBuilder(builder, this);
			}

			public MemberProxy<Db2Detailed> GetDetailedClauseSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes the builder's own member in place without capturing state.
				return BaseBuilder.CreateMemberProxy<Db2CollectStatistics.Builder, Db2Detailed>(this, static (Db2CollectStatistics.Builder builder) => ref builder.detailedClause);
			}
		}
	}
}
