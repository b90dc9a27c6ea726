/*
 * An immutable node for a FOR VALUES partition-bound clause: the FOR and VALUES keyword tokens
 * plus a partition bound spec, all three required. Nodes come from validating constructors, from
 * PgEmit (through Copy and Replace), from the serializer, or from the nested Builder. The Builder
 * exposes only the bound spec. When it edits an existing node, the keywords come from that node
 * through Copy; otherwise PgEmit.ForValues receives just the bound spec and comments. GetSlot,
 * SlotCount, Replace and the serializer all visit the children in the order For, Values,
 * BoundSpec.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents the grammar:
    ///     ForValues
    ///         : FOR VALUES partition_bound_spec
    ///
    /// AST Sentences that include the node:
    ///     - NewCreateStatement
    /// </summary>
    public class PgForValues : PgForValuesOrDefault
    {
        /// <summary>
        /// All three are required; MemberValidation throws on the first null it meets.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword For;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Values;
        public readonly PgPartitionBoundySpec BoundSpec;

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "ForValues";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Unique, non-sequential identifier used in serialized languages and tree deserialization.
        /// </summary>
        private const long uniqueKey = 639276723731773894L;

        /// <summary>
        /// Validation runs inside the argument list of the chained constructor. It either returns
        /// true or throws, so the null branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgForValues(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword values, PgPartitionBoundySpec boundSpec) : this(MemberValidation(@for, values, boundSpec) ? @for : null, values, boundSpec, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword values, PgPartitionBoundySpec boundSpec)
        {
            // The checks stop at the first null. If both values and boundSpec are null, the
            // exception names only "Values".
            string nullArgName =
                @for == null ? "For" :
                values == null ? "Values" :
                boundSpec == null ? "BoundSpec" :
                null;

            if (nullArgName != null)
            {
                throw new ArgumentNullException(nullArgName, "PgForValues must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgForValues(
            Miberia.AnsiSql.AST.SqlKeyword @for,
            Miberia.AnsiSql.AST.SqlKeyword values,
            PgPartitionBoundySpec boundSpec, int __filler) : base(0)
        {

            // The __filler overload does no validation; the serializer uses it to rebuild nodes.
            this.For = @for;
            this.Values = values;
            this.BoundSpec = boundSpec;
        }

        /// <summary>
        /// Validating overload that also records a source position and marks the node as not an
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgForValues(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword values, PgPartitionBoundySpec boundSpec, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, values, boundSpec) ? @for : null, values, boundSpec)
        {
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgForValues(
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword @for,
            Miberia.AnsiSql.AST.SqlKeyword values,
            PgPartitionBoundySpec boundSpec) : base(ref locationInfo, false)
        {

            this.For = @for;
            this.Values = values;
            this.BoundSpec = boundSpec;
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgForValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgForValues(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgForValues(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgForValues(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int AstType
        {
            get
            {
                return PgConstants.ForValues;
            }
        }

        /// <summary>
        /// Index 0 is For, 1 is Values and 2 is BoundSpec, matching SlotCount and the serializer.
        /// Any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(Values);
                case 2: return slot.Fill(BoundSpec);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<PgForValues, PgForValues.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the bound spec can be replaced; both keywords are always reused from this node.
        /// Passing null keeps the current bound spec.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgForValues Copy(PgPartitionBoundySpec boundSpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateForValues(
                this.For,
                this.Values,
                boundSpec ?? this.BoundSpec
);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, Replace passes all three children, keywords included, through the replacer
        /// context.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateForValues(
                ctx.Apply(this.For),
                ctx.Apply(this.Values),
                ctx.Apply(this.BoundSpec)
);
        }

        /// <summary>
        /// Error nodes come from the location constructor or the raw-text constructor. Builders are
        /// seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgForValues, PgForValues.Builder>
        {
            protected override PgForValues CreateErrorNode(ref LocationInfo location)
            {
                return new PgForValues(ref location);
            }
            protected override PgForValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgForValues(text);
            }

            override public PgForValues.Builder CreateBuilder(PgForValues node)
            {
                return new PgForValues.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgForValues>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the three reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(PgForValues node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.Values);
                ctx.Write(node.BoundSpec);
            }

            /// <summary>
            /// Casts each read object to its expected type in the same order it was written. The
            /// __filler constructor means deserialized nodes skip null validation.
            /// </summary>
            protected override PgForValues CreateObject(SerializerContext ctx)
            {
                return new PgForValues(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (PgPartitionBoundySpec)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgForValues>
        {
            /// <summary>
            /// The only editable member; the keywords are not held by the builder.
            /// </summary>
            private BaseBuilder.Member<PgPartitionBoundySpec> boundSpec;



            public Builder(PgForValues origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member with the origin's bound spec, so an unchanged builder
                    // rebuilds with the same spec.
                    this.boundSpec.Value = origin.BoundSpec;
                }
            }

            public override int TypeId => PgConstants.ForValues;

            public PgPartitionBoundySpec BoundSpec
            {
                get => boundSpec.Value;
                // Rejects null whether or not the builder has an origin.
                set => boundSpec.SetValue(value ?? throw new ArgumentNullException("value", "BoundSpec value can't be null."), this);
            }

            public TBuilder GetBoundSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgPartitionBoundySpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref boundSpec);
            }

            public void SetBoundSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgPartitionBoundySpec
            {
                boundSpec.SetBuilder(builder, this);
            }

            public MemberProxy<PgPartitionBoundySpec> GetBoundSpecSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.boundSpec);
            }

            /// <summary>
            /// The origin path keeps the origin's keywords through Copy; the path without an origin
            /// lets PgEmit supply them.
            /// </summary>
            protected override PgForValues BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes the member's current value from GetValue and the builder's
                    // copy-tracker token, so the result is recorded as a copy.
                    return Origin.Copy(
                        boundSpec.GetValue(),
                                trackerTokenSource: base.CopyTrackerToken
                    );
                }
                try
                {
                    // Only the bound spec and the builder's comments are handed to PgEmit; any
                    // ArgumentNullException is reported as a missing member.
                    return PgEmit.Instance.ForValues(
                        boundSpec.GetValue(),
                                base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
