/*
 * Represents the FILLFACTOR-free DATA_COMPRESSION index option as an immutable syntax-tree node
 * with one required child, DataCompression, of type TSqlDataCompression. The validating
 * constructors reject a null child. The overloads that take only a location or raw text build
 * error nodes whose child stays null. Tree walkers read the child through GetSlot and SlotCount.
 * Copy and Replace rebuild the node through TSqlEmit, the nested Serializer writes and reads that
 * single child, and the mutable Builder collects the child until BuildImpl hands it to TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;

namespace Miberia.Transact.Sql.Ast
{
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Class = Miberia.Transact.Sql.Ast;

public class TSqlIndexOptionDataCompression : TSqlIndexOption
{
    #region Slots

        /// <summary>
        /// The validating constructors set this and throw if it is null; the error-node
        /// constructors leave it null.
        /// </summary>
        public readonly TSqlDataCompression DataCompression; // (required)

    #endregion

    public const string NodeName = "IndexOptionDataCompression";

    /// <summary>
    /// The nested Serializer returns this as its Key; it differs from the key of
    /// TSqlIndexOptionFillfactor.
    /// </summary>
    private const long uniqueKey = 639276723842176153L;

    #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// dataCompression through. The extra 0 selects the protected int overload instead of
        /// recursing into this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionDataCompression(TSqlDataCompression dataCompression)
            : this(MemberValidation(dataCompression) ? dataCompression : null, 0)
        {
        }

        /// <summary>
        /// A null-coalescing chain, here with one member, yields the name of the first null member.
        /// For a null argument the exception's ParamName is therefore "DataCompression". Returning
        /// true lets the check run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlDataCompression dataCompression)
        {
            string missingMember = null
                ?? (dataCompression == null ? "DataCompression" : null)
                ;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "TSqlIndexOptionDataCompression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checking. The int parameter only separates this signature from the
        /// validating one, and the Serializer calls it directly with the deserialized child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionDataCompression(TSqlDataCompression dataCompression, int __filler)
            : base(0)
        {
            DataCompression = dataCompression;
        }

        /// <summary>
        /// Validates first, then swaps the argument order to reach the protected location overload,
        /// which passes false so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionDataCompression(TSqlDataCompression dataCompression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataCompression) ? dataCompression : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionDataCompression(ref LocationInfo locationInfo, TSqlDataCompression dataCompression)
            : base(ref locationInfo, false)
        {
            DataCompression = dataCompression;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself; DataCompression is left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionDataCompression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text for NodeFactory; DataCompression stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionDataCompression(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node by passing true to the base; NodeFactory uses it when only a
        /// location is known, and DataCompression stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionDataCompression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionDataCompression(PlainAtom node) : base(node)
        {
        }

    #endregion

    #region CompoundBase overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // This is the same constant that Builder.TypeId returns, so the two stay in
                // agreement.
                return TSqlConstants.IndexOptionDataCompression;
            }
        }

            /// <summary>
            /// Exposes the single child as slot 0 to match SlotCount of 1. Any other index,
            /// negative ones included, throws ArgumentException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                if (index == 0)
                {
                    return slot.Fill(DataCompression);
                }
                else
                {
                    throw new ArgumentException("Index out of bounds");
                }
            }
            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get
                {
                    return 1;
                }
            }

    #endregion

    #region Factory

        /// <summary>
        /// The NodeFactory is created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlIndexOptionDataCompression, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

    #endregion

    #region Deep copy

        /// <summary>
        /// Hands keyword, onPartitions and the tracker source to DataCompression.Copy and wraps the
        /// copied child in a new node through TSqlEmit. It then records the pairing with TrackCopy
        /// before returning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexOptionDataCompression Copy(TSqlDataCompressionKeyword keyword = null, Option<TSqlOnPartitions>? onPartitions = default(Option<TSqlOnPartitions>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateIndexOptionDataCompression(DataCompression.Copy(keyword, onPartitions, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    #endregion

    #region Replacer

        /// <summary>
        /// Applies the replacer context to the one child and emits a new node around whatever comes
        /// back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateIndexOptionDataCompression(ctx.Apply<TSqlDataCompression>(DataCompression));
        }

    #endregion

    #region Nested classes

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexOptionDataCompression, Builder>
        {
            protected override TSqlIndexOptionDataCompression CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlIndexOptionDataCompression(ref location);
            }

            protected override TSqlIndexOptionDataCompression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIndexOptionDataCompression(text);
            }

            public override Builder CreateBuilder(TSqlIndexOptionDataCompression node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate through MEF so that a composition container can discover
        /// it. WriteChildren and CreateObject must handle the child in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlIndexOptionDataCompression>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlIndexOptionDataCompression node, SerializerContext ctx)
            {
                ctx.Write<TSqlDataCompression>(node.DataCompression);
            }

            protected override TSqlIndexOptionDataCompression CreateObject(SerializerContext ctx)
            {
                // Reads back the one child that WriteChildren wrote and uses the non-validating
                // overload to build the node.
                return new TSqlIndexOptionDataCompression((TSqlDataCompression)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It holds the child in a Member, can be seeded from an
        /// existing node, and produces a fresh node in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlIndexOptionDataCompression>
        {
            #region Members

                private Member<TSqlDataCompression> dataCompression;

            #endregion

            /// <summary>
            /// With an origin, copies its child, so building without changes yields an equivalent
            /// node; without one, the member starts empty.
            /// </summary>
            public Builder(TSqlIndexOptionDataCompression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    dataCompression.Value = origin.DataCompression;
                }
            }

            public override int TypeId { get { return TSqlConstants.IndexOptionDataCompression; } }

            #region Properties

                public TSqlDataCompression DataCompression
                {
                    get { return dataCompression.Value; }
                    // A null value is rejected here before it reaches the member.
                    set { dataCompression.SetValue(value ?? throw new ArgumentNullException("value", "DataCompression value can't be null."), this); }
                }
                /// <summary>
                /// The member is passed by ref so GetBuilder updates this builder's own field.
                /// </summary>
                public TBuilder GetDataCompressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlDataCompression where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return GetBuilder(factory, ref dataCompression);
                }
                public void SetDataCompressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlDataCompression
                {
                    dataCompression.SetBuilder(builder, this);
                }

                /// <summary>
                /// The ref-returning lambda gives the proxy direct access to this builder's
                /// dataCompression field.
                /// </summary>
                public MemberProxy<TSqlDataCompression> GetDataCompressionSlot() { return CreateMemberProxy(this, (it) => ref it.dataCompression); }

            #endregion

            #region BuildImpl

                /// <summary>
                /// An ArgumentNullException raised by the emit call is rethrown as the builder's
                /// missing-member exception through GetMissingMemberException.
                /// </summary>
                protected override TSqlIndexOptionDataCompression BuildImpl()
                {
                    try
                    {
                        return TSqlEmit.Instance.IndexOptionDataCompression
                        (
                            dataCompression.GetValue()
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }

            #endregion
        }

    #endregion

}
}
