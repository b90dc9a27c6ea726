/*
 * Holds a syntax-tree node whose single child is a choice between an SqlInto and a TdAutoCompress,
 * stored as one Choice value. Validating constructors reject a choice whose wrapped value is null.
 * Protected constructors store the choice as given or build error nodes from a location or raw
 * text. The choice is the only child slot, is serialized through Choice's own Serialize and Read,
 * and is rebuilt through TdEmit by Copy, Replace and the nested Builder. The static constructor
 * reads TdLanguageServices.InitToken, so that type is initialized by the time any node of this
 * type exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdIntoOrAutoCompress : SqlCompound, IT12DataAst
    {
        public const string NodeName = "IntoOrAutoCompress";
        public readonly Choice<SqlInto, TdAutoCompress> NodeValue;
        /// <summary>
        /// Set once by the static constructor; instance constructors only read it.
        /// </summary>
        static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            Choice<SqlInto, TdAutoCompress> nodeValue)
        {
            // Only the wrapped value is checked for null; which alternative is chosen is not
            // checked.
            var failingArg =
                (nodeValue.Value == null) ? nameof(NodeValue) : null;
            if (failingArg != null)
            {
                throw new ArgumentNullException(failingArg, $"{nameof(TdIntoOrAutoCompress)} must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// MemberValidation returns true or throws, so the default branch is never used, and the 0
        /// selects the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIntoOrAutoCompress(Choice<SqlInto, TdAutoCompress> nodeValue) : this(MemberValidation(nodeValue) ? nodeValue : default, 0) { }

        /// <summary>
        /// Runs the same check, but keeps the location and builds a node that is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIntoOrAutoCompress(Choice<SqlInto, TdAutoCompress> nodeValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nodeValue) ? nodeValue : default) { }

        [ExcludeFromCodeCoverage]
        protected TdIntoOrAutoCompress(
            Choice<SqlInto, TdAutoCompress> nodeValue,
            int __filler)
            : base(0)
        {
            // The read result is discarded; the access only ties construction to the static setup
            // of InitToken.
            _ = TdIntoOrAutoCompress.InitToken;
            NodeValue = nodeValue;
        }
        [ExcludeFromCodeCoverage]
        protected TdIntoOrAutoCompress(
            ref LocationInfo locationInfo,
            Choice<SqlInto, TdAutoCompress> nodeValue)
            : base(ref locationInfo, false)
        {
            _ = TdIntoOrAutoCompress.InitToken;
            NodeValue = nodeValue;
        }
        /// <summary>
        /// Builds a location-only node whose error flag is chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIntoOrAutoCompress(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = TdIntoOrAutoCompress.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdIntoOrAutoCompress(Sequence<PlainAtom> text) : base(text)
        {
            _ = TdIntoOrAutoCompress.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIntoOrAutoCompress(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = TdIntoOrAutoCompress.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected TdIntoOrAutoCompress(PlainAtom node) : base(node)
        {
            _ = TdIntoOrAutoCompress.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.IntoOrAutoCompress;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The choice fills slot 0 itself, so whichever alternative it holds becomes the child;
            // any other index throws, matching SlotCount of 1.
            switch (index)
            {
                case 0:
                    return NodeValue.Fill(ref slot);
                default:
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
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdIntoOrAutoCompress, Builder> Factory
        {
            get
            {
                return factory ?? (factory =  new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<TdIntoOrAutoCompress, Builder>
        {
            protected override TdIntoOrAutoCompress CreateErrorNode(ref LocationInfo location)
            {
                return new TdIntoOrAutoCompress(ref location);
            }
            protected override TdIntoOrAutoCompress CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIntoOrAutoCompress(text);
            }
            public override Builder CreateBuilder(
                TdIntoOrAutoCompress node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723624092953;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIntoOrAutoCompress>
        {
            public override long Key
            {
                get
                {
                    return TdIntoOrAutoCompress.uniqueKey;
                }
            }

            protected override void WriteChildren(
                TdIntoOrAutoCompress node,
                SerializerContext ctx)
            {
                // The Choice writes itself, so CreateObject has to read it back with Choice.Read.
                node.NodeValue.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so no null check runs on the choice read back.
            /// </summary>
            protected override TdIntoOrAutoCompress CreateObject(
                SerializerContext ctx)
            {
                return new TdIntoOrAutoCompress(
                    Choice<SqlInto, TdAutoCompress>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// A nodeValue with Kind 0 means keep this node's choice. For example, Copy() rebuilds from
        /// this.NodeValue, while Copy(x) with x holding an alternative uses x. The copy is made
        /// through TdEmit and linked to this node with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdIntoOrAutoCompress Copy(Choice<SqlInto, TdAutoCompress> nodeValue = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateIntoOrAutoCompress(
                nodeValue.Kind == 0 ? this.NodeValue : nodeValue);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the replacer context applied to the current choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateIntoOrAutoCompress(
                ctx.Apply(this.NodeValue));
        }

        /// <summary>
        /// Returns the shared TdLanguageServices instance for every node of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Copying TdLanguageServices.InitToken here makes TdLanguageServices initialize before any
        /// node of this type is constructed.
        /// </summary>
        static TdIntoOrAutoCompress()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIntoOrAutoCompress>
        {
            /// <summary>
            /// Starting from an origin pre-fills nodeValue with the origin's choice, so building
            /// with no changes yields a copy with the same choice.
            /// </summary>
            public Builder(TdIntoOrAutoCompress origin = null) : base(origin)
            {
                if (origin != null)
                {
                    nodeValue = origin.NodeValue;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TdConstants.IntoOrAutoCompress;
                }
            }

            /// <summary>
            /// Created lazily from nodeValue. When present, its built result takes precedence over
            /// nodeValue in BuildImpl.
            /// </summary>
            ChoiceBuilder<SqlInto, TdAutoCompress> nodeValueBuilder;

            public ChoiceBuilder<SqlInto, TdAutoCompress> NodeValueBuilder
            {
                get
                {
                    return nodeValueBuilder ?? (nodeValueBuilder = CreateChoiceBuilder(nodeValue));
                }
            }
            Choice<SqlInto, TdAutoCompress> nodeValue;
            public Choice<SqlInto, TdAutoCompress> NodeValue
            {
                get
                {
                    return nodeValue;
                }
                // A null value is rejected only when there is no origin. Setting a value marks the
                // builder modified and drops any nested choice builder, so that builder cannot
                // override the value just set.
                set
                {
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "NodeValue value can't be null.");
                    }
                    nodeValue = value;
                    SetModified();
                    nodeValueBuilder = null;
                }
            }
            protected override TdIntoOrAutoCompress BuildImpl()
            {
                if (Origin != null)
                {
                    var inst = Origin;
                    // Building the nested builder also writes its result back into nodeValue, so
                    // later reads of NodeValue return it.
                    var newNodeValue = nodeValueBuilder != null ? (nodeValue = nodeValueBuilder.Build()) : nodeValue;
                    return inst.Copy(newNodeValue, CopyTrackerToken);
                }
                // Without an origin the node comes from TdEmit, and a null choice surfaces as an
                // ArgumentNullException that is converted into a missing-member exception.
                try
                {
                    var e = TdEmit.Instance;
                    var newNodeValue = nodeValueBuilder != null ? (nodeValue = nodeValueBuilder.Build()) : nodeValue;
                    return e.IntoOrAutoCompress(newNodeValue);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
