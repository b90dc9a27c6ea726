/*
 * Represents a syntax-tree node with one required SqlName child. It also carries a nested Builder
 * for editing, a factory for builders and error nodes, and a serializer. Validated constructors
 * run MemberValidation inside the constructor initializer, so a null name throws before any base
 * constructor runs. Because SatisticsName is readonly, the builder, Copy and Replace produce new
 * nodes through TdEmit.Instance instead of changing this one. GetSlot and SlotCount expose the
 * single child at index 0.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCollectColumnStatistics : TdCollectColumnOptions
    {
        /// <summary>
        /// The validated constructors ensure this is non-null. The error constructors never assign
        /// it, so it stays null on error nodes.
        /// </summary>
        public readonly SqlName SatisticsName;

        public const string NodeName = "CollectColumnStatistics";
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<TdCollectColumnStatistics>
        {
            /// <summary>
            /// Holds the name either as a value set through the property or as a child builder set
            /// through SetSatisticsNameBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            private Member<SqlName> satisticsName;
            /// <summary>
            /// Seeding from origin means a builder left untouched reproduces the origin's name.
            /// With no origin the member starts unset.
            /// </summary>
            public Builder(TdCollectColumnStatistics origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    satisticsName.Value = origin.SatisticsName;
                }
            }

            public override int TypeId => TdConstants.CollectColumnStatistics;
            public SqlName SatisticsName
            {
                get => satisticsName.Value;
                // Null is rejected at assignment rather than at build time because the node
                // requires a name.
                set => satisticsName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SatisticsName value can't be null."), this);
            }

            public TBuilder GetSatisticsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlName
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref so GetBuilder works on this builder's own field
                // rather than on a copy of it.
                return GetBuilder(factory, ref satisticsName);
            }

            public void SetSatisticsNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            {
                satisticsName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSatisticsNameSlot()
            {
                // The ref-returning lambda gives the proxy a reference to this builder's field, so
                // reads and writes through the proxy act on satisticsName itself.
                return CreateMemberProxy(this, (TdCollectColumnStatistics.Builder p) => ref p.satisticsName);
            }

            /// <summary>
            /// With an origin, the result is a copy that passes CopyTrackerToken along. Without
            /// one, a fresh node is emitted.
            /// </summary>
            protected override TdCollectColumnStatistics BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy substitutes only a non-null name, so a null from GetValue here keeps
                    // the origin's name.
                    return Origin.Copy(satisticsName: satisticsName.GetValue(), trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.CollectColumnStatistics(satisticsName.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    // The emitter's ArgumentNullException is replaced by the exception
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(exception);
                }
            }
        }
#line hidden
        /// <summary>
        /// The ternary exists only to run MemberValidation inside the constructor initializer.
        /// Validation either throws or returns true, so the null branch is never taken. The 0
        /// selects the overload that stores the field without a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdCollectColumnStatistics(SqlName satisticsName)
            : this((MemberValidation(satisticsName) ? satisticsName : null), 0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName satisticsName)
        {
            // With a single member, missing is either the parameter name or null, and it becomes
            // the exception's parameter name.
            string missing = (satisticsName is null) ? "SatisticsName" : null;
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "TdCollectColumnStatistics must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectColumnStatistics(SqlName satisticsName, int __filler)
          : base(0)
        {
            SatisticsName = satisticsName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdCollectColumnStatistics(SqlName satisticsName, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(satisticsName) ? satisticsName : null))
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectColumnStatistics(ref LocationInfo locationInfo, SqlName satisticsName)
          : base(ref locationInfo, false)
        {
            SatisticsName = satisticsName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectColumnStatistics(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this overload for error nodes built from text; the name stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdCollectColumnStatistics(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Produces an error node carrying only a location, with the name left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdCollectColumnStatistics(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectColumnStatistics(PlainAtom node)
          : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.CollectColumnStatistics;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.SatisticsName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdCollectColumnStatistics, Builder>
        {
            protected override TdCollectColumnStatistics CreateErrorNode(ref LocationInfo location)
            {
                return new TdCollectColumnStatistics(ref location);
            }

            protected override TdCollectColumnStatistics CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCollectColumnStatistics(text);
            }

            public override Builder CreateBuilder(TdCollectColumnStatistics node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access through Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<TdCollectColumnStatistics, Builder> Factory
        {
            get
            {
                return factory
                  ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdCollectColumnStatistics Copy(SqlName satisticsName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            TdCollectColumnStatistics copy = TdEmit.Instance.CreateCollectColumnStatistics(satisticsName: satisticsName ?? SatisticsName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCollectColumnStatistics(satisticsName: ctx.Apply(this.SatisticsName));
        }


        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723623958129L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCollectColumnStatistics>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the one child; CreateObject must read the same number of values in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(TdCollectColumnStatistics node, SerializerContext ctx)
            {
                ctx.Write(node.SatisticsName);
            }

            protected override TdCollectColumnStatistics CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the value read is stored without
                // MemberValidation's null check.
                return new TdCollectColumnStatistics(((SqlName)(ctx.Read())), 0);
            }
        }
    }
}
