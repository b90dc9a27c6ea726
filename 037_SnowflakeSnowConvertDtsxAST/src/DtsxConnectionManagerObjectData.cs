/*
 * Models a DTSX ObjectData element that holds at most one connection manager, as an immutable AST
 * node. ReadFrom looks for a DTS-namespaced ConnectionManager child, parses it when present, and
 * passes the optional result to DtsxEmit, which creates the node; WriteTo writes it back inside an
 * ObjectData element. The one child is exposed as slot 0 for generic traversal. The nested
 * NodeFactory creates error nodes and builders, Serializer writes and reads the child, and Builder
 * supports editing. A Builder made from an existing node rebuilds through Copy, so the result is
 * tracked as a copy, while a fresh Builder goes through DtsxEmit.
 */
#pragma warning disable CA1507 // An object or collection initializer is repeating a value that is assigned to a member or collection item. Remove the duplicate value.
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using System.Linq;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Class <see cref="DtsxConnectionManagerObjectData"/> represents a DtsxConnectionManagerObjectData node in the AST.
    /// </summary>
    public class DtsxConnectionManagerObjectData : DtsxCompound
    {
        /// <summary>
        /// The nested Serializer returns this constant as its Key, which pairs serialized data with
        /// this node type.
        /// </summary>
        const long uniqueKey = 639276723910253187L;

        /// <summary>
        /// Initialize instances of <c>DtsxConnectionManagerObjectData</c>.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Member <see cref="ConnectionManager"/> corresponds to the <c>ConnectionManager</c> AST save as <see cref="DtsxConnectionManager"/>
        /// </summary>
        public readonly Option<DtsxConnectionManager> ConnectionManager;

        /// <summary>
        /// ReadFrom parses and DtsxConnectionManagerObjectData node from an XElement.
        /// </summary>
        /// <param name="element">Input XElement to parse.</param>
        public static DtsxConnectionManagerObjectData ReadFrom(System.Xml.Linq.XElement element)
        {
            // XElement.Element returns only the first matching child, so any further
            // ConnectionManager children are ignored; when there is none, the null-conditional
            // skips parsing and leaves connectionManager null.
            var connectionManager = element.Element(Utils.Dts + "ConnectionManager")
                ?.Let(e => DtsxConnectionManager.ReadFrom(e));
            // Creation goes through the shared DtsxEmit instance, the same path BuildImpl takes
            // for a builder that has no origin node.
            return DtsxEmit.Instance.ConnectionManagerObjectData(connectionManager);
        }
        public const string NodeName = "ConnectionManagerObjectData";

        /// <summary>
        /// WriteTo function writes a DtsxConnectionManagerObjectData node object to Xml code.
        /// </summary>
        /// <param name="writer"> XmlWriter where the node will be written.</param>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            // The element is written under the local name ObjectData with no namespace argument,
            // not under NodeName; a present connection manager writes itself as the only child,
            // and an absent one leaves the element empty.
            writer.WriteStartElement("ObjectData");
            ConnectionManager.IfSome(cm => cm.WriteTo(writer));
            writer.WriteEndElement();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string missingMember = null;
    
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"DtsxConnectionManagerObjectData must not contain null members.");
            }
            return true;
        }

        #region AST Constructors and Factory
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxConnectionManagerObjectData(Option<DtsxConnectionManager> connectionManager) : this(connectionManager, 0) { }
        /// <summary>
        /// The location overload forwards with its arguments in swapped order, because argument
        /// order is what tells the two protected constructors apart.
        /// </summary>
        internal DtsxConnectionManagerObjectData(Option<DtsxConnectionManager> connectionManager, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, connectionManager) { }

        /// <summary>
        /// The int argument is never read; it only gives this constructor a different signature
        /// from the internal one-argument form, which passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManagerObjectData(Option<DtsxConnectionManager> connectionManager, int __filler) : base(0)
        {
            ConnectionManager = connectionManager;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManagerObjectData(ref LocationInfo locationInfo, Option<DtsxConnectionManager> connectionManager) : base(ref locationInfo, false)
        {
            ConnectionManager = connectionManager;
        }

        /// <summary>
        /// Error nodes built here leave ConnectionManager at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManagerObjectData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructor that creates an instance that represents a parsing error without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxConnectionManagerObjectData(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Constructor that creates an instance that represents a parsing error with a location.
        /// </summary>
        /// <param name="locationInfo">The location info of the text that caused the error.</param>
        [ExcludeFromCodeCoverage]
        protected internal DtsxConnectionManagerObjectData(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManagerObjectData(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.ConnectionManagerObjectData;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0) return ConnectionManager.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The NodeFactory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxConnectionManagerObjectData, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion

        #region Copy Method
        [ExcludeFromCodeCoverage]
        public DtsxConnectionManagerObjectData Copy(Option<DtsxConnectionManager>? connectionManager = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The parameter is a nullable Option, so leaving it null keeps the current child,
            // while passing any Option, including an empty one, replaces the child; Copy()
            // therefore reproduces this node's child through DtsxEmit.
            var result = DtsxEmit.Instance.CreateConnectionManagerObjectData(connectionManager.HasValue ? connectionManager.Value : ConnectionManager);
            // Records the new node as a copy of this one, using the token source when one is
            // given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace Method
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => DtsxEmit.Instance.CreateConnectionManagerObjectData(ctx.Apply(ConnectionManager));
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxConnectionManagerObjectData, Builder>
        {
            protected override DtsxConnectionManagerObjectData CreateErrorNode(ref LocationInfo location)
                => new DtsxConnectionManagerObjectData(ref location);

            protected override DtsxConnectionManagerObjectData CreateErrorNode(Sequence<PlainAtom> text)
                => new DtsxConnectionManagerObjectData(text);

            public override Builder CreateBuilder(DtsxConnectionManagerObjectData node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxConnectionManagerObjectData>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(DtsxConnectionManagerObjectData node, SerializerContext ctx)
            {
                // Only the optional child is written, so CreateObject has to read exactly one
                // Option back in the same position.
                node.ConnectionManager.Serialize(ctx);
            }

            /// <summary>
            /// The filler constructor is used here, so deserialized nodes skip DtsxEmit and carry
            /// no location.
            /// </summary>
            protected override DtsxConnectionManagerObjectData CreateObject(SerializerContext ctx) 
                => new DtsxConnectionManagerObjectData(Option<DtsxConnectionManager>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxConnectionManagerObjectData>
        {

            Member<DtsxConnectionManager> connectionManager;
            public Builder(DtsxConnectionManagerObjectData origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The builder's member is filled only when the origin has a connection
                    // manager; otherwise it stays at its default value.
                    if (origin.ConnectionManager.HasValue)
                        connectionManager.Value = origin.ConnectionManager.Value;
                }
            }

            public override int TypeId => DtsxConstants.ConnectionManagerObjectData;
            public DtsxConnectionManager ConnectionManager
            {
                get => connectionManager.Value;
                // SetValue receives the builder itself, so the change is recorded against this
                // builder.
                set => connectionManager.SetValue(value, this);
            }
            public TBuilder GetConnectionManagerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxConnectionManager where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxConnectionManager, TNode, TBuilder>(factory, ref connectionManager);
            /// <summary>
            /// Uses the connection manager's own Factory, so callers get a
            /// DtsxConnectionManager.Builder without passing one.
            /// </summary>
            public DtsxConnectionManager.Builder GetConnectionManagerBuilder() => GetConnectionManagerBuilder(DtsxConnectionManager.Factory);
            public void SetConnectionManagerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxConnectionManager => connectionManager.SetBuilder(builder, this);
            public MemberProxy<DtsxConnectionManager> GetConnectionManagerSlot() => CreateMemberProxy<Builder, DtsxConnectionManager>(this, (Builder builder) => ref builder.connectionManager);

            protected override DtsxConnectionManagerObjectData BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, a pending child builder is built and takes precedence over
                    // the stored value, and the result is wrapped with Option.New before Copy
                    // replaces the child.
                    return Origin.Copy(
                        connectionManager: Option.New<DtsxConnectionManager>(connectionManager.Builder?.Build() ?? connectionManager.Value),
                        trackerTokenSource: CopyTrackerToken);
                }
                // With no origin, the node is created through DtsxEmit from the child builder's
                // output or the stored value.
                try {
                    return DtsxEmit.Instance.ConnectionManagerObjectData(
                        connectionManager: connectionManager.Builder?.Build() ?? connectionManager.Value);
                }
                catch(System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised during creation is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
