/*
 * Defines an immutable syntax-tree node for the DROP ROW FILTER action, holding a required row
 * filter plus the optional IF EXISTS clause that is stored in the SparkDropAction base as IfExist.
 * Generic tree code reaches the row filter at slot 0 and the clause at slot 1, and the serializer
 * uses that same order. CopyDropAction lets base-class code change only the clause. The nested
 * Builder copies an origin node or asks SparkEmit for a new one. Validating constructors reject a
 * null row filter, while the serializer path and the error-node constructors do not check it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.Spark.Sql.Ast
{
    [Category("DDL Content", true, false)]
    [GrammarElement("DROP ROW FILTER", true, false)]
    public partial class SparkDropRowFilter : SparkDropAction
    {
/// <summary>
/// Required member. The validating constructors and the Builder setter both reject null.
/// </summary>
[FirstAttribute]
public readonly SparkRowFilter RowFilter;


	    public const string NodeName = "DropRowFilter";
	}

    public partial class SparkDropRowFilter
    {
        protected override int AstType
        {
            get
            {
                return SparkConstants.DropRowFilter;
            }
        }

        /// <summary>
        /// Slot 1 reads IfExist, which is inherited from the base class. SlotCount is 2 to match.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(RowFilter);
                case 1: return IfExist.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount {get { return 2; }}

        public static Factory<SparkDropRowFilter, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes a null row filter so Copy keeps the current one, and only the clause changes.
        /// </summary>
        protected override SparkDropAction CopyDropAction(Option<SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(null, ifExist, trackerTokenSource);
        }

        /// <summary>
        /// A null rowFilter or a null ifExist keeps the current value. An Option with no value
        /// removes the clause. The new node is registered with TrackCopy before it is returned.
        /// </summary>
        public SparkDropRowFilter Copy(SparkRowFilter rowFilter = null, Option<SqlIfNotExists>? ifExist = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var output = SparkEmit.Instance.CreateDropRowFilter(rowFilter ?? RowFilter, ifExist.HasValue? ifExist.Value: IfExist);
            TrackCopy(output, trackerTokenSource);
            return output;
        }

        /// <summary>
        /// Applies the replacer context to the row filter and then the clause, in slot order.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            var output = SparkEmit.Instance.CreateDropRowFilter(
                ctx.Apply<SparkRowFilter>(this.RowFilter)
                , ctx.Apply<SqlIfNotExists>(this.IfExist));

            return output;
        }

        #region Static Constructors


        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key. It is used as-is and never computed.
        /// </summary>
        private const long uniqueKey = 639276723765198226L;

        /// <summary>
        /// Validation runs in the chaining expression, so a null rowFilter throws
        /// ArgumentNullException named "RowFilter" before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropRowFilter(SparkRowFilter rowFilter, Option<SqlIfNotExists> ifExist): this(MemberValidation(rowFilter)? rowFilter: null, ifExist, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkRowFilter rowFilter)
        {
            var argument = rowFilter == null? "RowFilter": null;
            if (argument != null)
            {
                throw new ArgumentNullException(argument, "SparkDropRowFilter must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no null check. The clause is handed to the base constructor, which owns
        /// IfExist.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropRowFilter(SparkRowFilter rowFilter, Option<SqlIfNotExists> ifExist, int __filler) : base(ifExist, 0)
        {
            this.RowFilter = rowFilter;
		}

        /// <summary>
        /// Validating variant that also records source location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropRowFilter(SparkRowFilter rowFilter, Option<SqlIfNotExists> ifExist, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(rowFilter)? rowFilter: null, ifExist)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropRowFilter(ref LocationInfo locationInfo, SparkRowFilter rowFilter, Option<SqlIfNotExists> ifExist) : base(ref locationInfo, ifExist)
        {
            this.RowFilter = rowFilter;
		}

        /// <summary>
        /// Error node: RowFilter is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropRowFilter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
		}

        [ExcludeFromCodeCoverage]
        protected internal SparkDropRowFilter(Sequence<PlainAtom> text) : base(text) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkDropRowFilter(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropRowFilter(PlainAtom node) : base(node) 
        {
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates Builders for existing
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SparkDropRowFilter, Builder>
        {
            protected override SparkDropRowFilter CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDropRowFilter(ref location);
            }

            protected override SparkDropRowFilter CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SparkDropRowFilter(text);
            }

            public override Builder CreateBuilder(SparkDropRowFilter node)
            {
                return new Builder(node);
            }
        }

        #endregion

		#region Serialization
		/// <summary>
		/// The write order (RowFilter, then IfExist) must match the read order in CreateObject.
		/// CreateObject uses the constructor that does not validate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkDropRowFilter>
		{
			public override long Key { get { return uniqueKey; } } 
			protected override void WriteChildren(SparkDropRowFilter node, SerializerContext ctx)
			{
				ctx.Write(node.RowFilter);
				node.IfExist.Serialize(ctx);
			}

			protected override SparkDropRowFilter CreateObject(SerializerContext ctx)
			{
				return new SparkDropRowFilter((SparkRowFilter)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), 0);
			}
		}
		#endregion


        /// <summary>
        /// The constructor copies the origin's row filter and, only when present, its clause. A
        /// Builder without an origin starts with both members empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDropRowFilter>
        {
            private Member<SparkRowFilter> rowFilter;
            private Member<SqlIfNotExists> ifExist;

            public Builder(SparkDropRowFilter origin = null) : base(origin)
            {
                if (origin != null)
                {
                    rowFilter.Value = origin.RowFilter;
                    if (origin.IfExist.HasValue)
                    {
                        this.ifExist.Value = origin.IfExist.Value;
					}
                }
            }

            public override int TypeId { get { return SparkConstants.DropRowFilter; } }

            public SparkRowFilter RowFilter
            {
                get { return rowFilter.Value; }
                // Unlike IfExist, the row filter cannot be cleared through this setter, because
                // null is rejected immediately.
                set { rowFilter.SetValue(value ?? throw new ArgumentNullException("value", "RowFilter value can't be null."), this); }
            }

            public TBuilder GetRowFilterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkRowFilter where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder (factory, ref rowFilter);
            }

            public void SetRowFilterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkRowFilter
            {
                rowFilter.SetBuilder(builder, this);
            }

            public MemberProxy<SparkRowFilter> GetRowFilterSlot()
            {
                return CreateMemberProxy<Builder, SparkRowFilter>(this, (builder) => ref builder.rowFilter);
            }

            public SqlIfNotExists IfExist
            {
                get { return ifExist.Value; }
                set { ifExist.SetValue(value, this); }
            }

            public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder (factory, ref ifExist);
            }

            public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifExist.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, (builder) => ref builder.ifExist);
            }

            /// <summary>
            /// With an origin, a row filter that is still null falls back to the origin's RowFilter
            /// through Copy's null handling. Without an origin, a missing row filter leads to an
            /// ArgumentNullException, which is rethrown as a missing-member exception for this
            /// builder.
            /// </summary>
            protected override SparkDropRowFilter BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.rowFilter.Builder?.Build() ?? rowFilter.Value, Option.New<SqlIfNotExists>(this.ifExist.Builder?.Build() ?? ifExist.Value), CopyTrackerToken);
                }

                try 
                { 
                    return SparkEmit.Instance.DropRowFilter(rowFilter.Builder?.Build() ?? rowFilter.Value, this.ifExist.Builder?.Build() ?? ifExist.Value);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
