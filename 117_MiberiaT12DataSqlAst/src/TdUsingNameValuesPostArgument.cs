/*
 * Defines a SQL syntax-tree node that pairs a TdUsingNameValues part with a column expression,
 * with ways to construct, copy, rewrite, serialize and build it. The internal constructors reject
 * a null member before chaining into protected constructors that store the pair. The error-node
 * constructors leave both members null. GetSlot, Replace and the serializer all handle
 * UsingNameValues first and ColExpr second. The builder can hold either a finished value or a
 * nested builder for UsingNameValues, and it resolves that choice only when it builds the node.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdUsingNameValuesPostArgument
    /// </summary>
    public class TdUsingNameValuesPostArgument : SqlCompound, ISqlPostArgument
    {
        /// <summary>
        /// Slot 0; it is null only on error nodes or on nodes read through the unchecked serializer
        /// path.
        /// </summary>
        public readonly TdUsingNameValues UsingNameValues;
        public readonly SqlExpr ColExpr;
        public const string NodeName = "UsingNameValuesPostArgument";
        new static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, tying serialized records to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623590704;

        /// <summary>
        /// MemberValidation runs inside the initializer because chaining allows no earlier
        /// statements; it throws or returns true, so usingNameValues always passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUsingNameValuesPostArgument(TdUsingNameValues usingNameValues, SqlExpr colExpr)
            : this(
                MemberValidation(usingNameValues, colExpr)
                    ? usingNameValues
                    : null, colExpr, 0)
        {
        }

        /// <summary>
        /// The check order decides the reported name. For example, MemberValidation(null, null)
        /// throws with parameter name "UsingNameValues", and ColExpr is named only when
        /// UsingNameValues is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdUsingNameValues usingNameValues, SqlExpr colExpr)
        {
            var failedParameter =
                usingNameValues == null ? "UsingNameValues" :
                colExpr == null ? "ColExpr" :
                null;

            if (failedParameter != null)
            {
                throw new ArgumentNullException(failedParameter, "TdUsingNameValuesPostArgument must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. The serializer's
        /// CreateObject calls it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUsingNameValuesPostArgument(TdUsingNameValues usingNameValues, SqlExpr colExpr, int __filler) : base(0)
        {
            // Reading InitToken forces this class's static initializer, and with it the read of
            // TdLanguageServices.InitToken, to run before any node is built.
            GC.KeepAlive(InitToken);
            UsingNameValues = usingNameValues;
            ColExpr = colExpr;
            
        }

        /// <summary>
        /// This is the location-aware version of the validating constructor; validation still
        /// happens before anything is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUsingNameValuesPostArgument(TdUsingNameValues usingNameValues, SqlExpr colExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(usingNameValues, colExpr) ? usingNameValues : null,
                colExpr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdUsingNameValuesPostArgument(ref LocationInfo locationInfo, TdUsingNameValues usingNameValues, SqlExpr colExpr) : base(ref locationInfo, false) 
        {
            GC.KeepAlive(InitToken);
            UsingNameValues = usingNameValues;
            ColExpr = colExpr;
        }

        [ExcludeFromCodeCoverage]
        protected TdUsingNameValuesPostArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal TdUsingNameValuesPostArgument(Sequence<PlainAtom> text)
            : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Always passes true as the error flag; NodeFactory uses this constructor for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUsingNameValuesPostArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected TdUsingNameValuesPostArgument(PlainAtom node) : base(node) 
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.UsingNameValuesPostArgument;

        /// <summary>
        /// Slots 0 and 1 follow the field order, and any other index throws ArgumentException, in
        /// line with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
             case 0 : return slot.Fill(UsingNameValues);
             case 1 : return slot.Fill(ColExpr);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        new private class NodeFactory : Factory<TdUsingNameValuesPostArgument, Builder>
        {
            protected override TdUsingNameValuesPostArgument CreateErrorNode(ref LocationInfo location)
            {
                return new TdUsingNameValuesPostArgument(ref location);
            }

            protected override TdUsingNameValuesPostArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdUsingNameValuesPostArgument(text);
            }

            public override Builder CreateBuilder(TdUsingNameValuesPostArgument node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdUsingNameValuesPostArgument, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each argument left null keeps the node's current member. For example, Copy(colExpr: e)
        /// returns a node with the same UsingNameValues and e as ColExpr, linked to this node
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUsingNameValuesPostArgument Copy
        (
          TdUsingNameValues usingNameValues = default(TdUsingNameValues),
          SqlExpr colExpr = default(SqlExpr),
          ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)
        )
        {
            var copy = TdEmit.Instance.CreateUsingNameValuesPostArgument
            (
              usingNameValues != null ? usingNameValues : UsingNameValues,
              colExpr != null ? colExpr : ColExpr
            );
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to both members and builds a new node through the emitter; this
        /// node is never modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
            TdEmit.Instance.CreateUsingNameValuesPostArgument
            (
              ctx.Apply(this.UsingNameValues) /*TdUsingNameValues*/,
              ctx.Apply(this.ColExpr) /*SqlExpr*/
            );
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for discovery. The read order in CreateObject has to
        /// mirror the write order in WriteChildren, or the casts will fail or the members will be
        /// swapped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<TdUsingNameValuesPostArgument>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdUsingNameValuesPostArgument node, SerializerContext ctx)
            {
                ctx.Write(node.UsingNameValues);
                ctx.Write(node.ColExpr);
            }
            protected override TdUsingNameValuesPostArgument CreateObject(SerializerContext ctx)
            {
                return new TdUsingNameValuesPostArgument(
                  (TdUsingNameValues) ctx.Read()
                , (SqlExpr) ctx.Read()
                , 0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Mutable counterpart of the node. Each member is held as a Member that stores either a
        /// value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdUsingNameValuesPostArgument>
        {
            private Member<TdUsingNameValues> usingNameValues;
            private Member<SqlExpr> colExpr;

            /// <summary>
            /// Seeding from an origin copies both current members, so a builder that is left
            /// unchanged builds an equivalent node.
            /// </summary>
            public Builder(TdUsingNameValuesPostArgument origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    usingNameValues.Value = origin.UsingNameValues;
                    colExpr.Value = origin.ColExpr;
                }
            }

            public override int TypeId => TdConstants.UsingNameValuesPostArgument;

            public TdUsingNameValues UsingNameValues
            {
                get => usingNameValues.Value;
                // Null is refused here; a missing member is only reported later, at build time.
                set => usingNameValues.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UsingNameValues value can't be null."), this);
            }

            public TBuilder GetUsingNameValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdUsingNameValues
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref usingNameValues);
            }

            /// <summary>
            /// Shortcut that creates the nested builder with TdUsingNameValues' own factory.
            /// </summary>
            public TdUsingNameValues.Builder GetUsingNameValuesBuilder()
            {
                return GetUsingNameValuesBuilder(TdUsingNameValues.Factory);
            }

            public void SetUsingNameValuesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdUsingNameValues
            {
                usingNameValues.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the usingNameValues field by reference, so updates through it stay
            /// on this builder.
            /// </summary>
            public MemberProxy<TdUsingNameValues> GetUsingNameValuesSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.usingNameValues);
            }

            public SqlExpr ColExpr
            {
                get => colExpr.Value;
                set => colExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColExpr value can't be null."), this);
            }

            public TBuilder GetColExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref colExpr);
            }

            public void SetColExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                colExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetColExprSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.colExpr);
            }

            /// <summary>
            /// A nested UsingNameValues builder, if one is set, is built first and takes precedence
            /// over the stored value. ColExpr is resolved through GetValue.
            /// </summary>
            protected override TdUsingNameValuesPostArgument BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, this path copies the origin using the resolved members and
                    // this builder's tracker token.
                    return Origin.Copy(usingNameValues.Builder?.Build() ?? usingNameValues.Value, colExpr.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // The emitter takes ColExpr first and UsingNameValues second, the reverse of
                    // the constructor order. An ArgumentNullException from this call becomes the
                    // builder's missing-member exception.
                    return TdEmit.Instance.UsingNameValuesPostArgument(colExpr.GetValue(),  usingNameValues.Builder?.Build() ?? usingNameValues.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
