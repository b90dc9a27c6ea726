using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Represents a Db2DataInitiallyDeferred AST node.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1295:OverrideValueTypeEqualsOnFieldTypesThatDontOverrideEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Maintainability", "CA1204:WarnOnTypesThatDontOverrideOpEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Maintainability", "CA1097:OverrideGetHashCode", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2218:OverrideGetHashCodeOnOverridingEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2231:OverrideOperatorEqualsOnOverridingValueTypeEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2226:OperatorsShouldHaveSymmetricalOverloads", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Design", "CA1066:ImplementIEquatableWhenOverridingObjectEquals", Justification = "Explicitly overriden by the programmer")]
    public partial class Db2DataInitiallyDeferred : Db2RefreshableTableOption
    {
        #region Children

        /// <summary>
        /// Data child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Data;

        /// <summary>
        /// Initially child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Initially;

        /// <summary>
        /// Deferred child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Deferred;

        #endregion

        #region Private fields and constants

        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "DataInitiallyDeferred";

        /// <summary>
        /// Serializer key for this node type. The exported serializer returns it as its Key, so it
        /// must stay distinct from every other node's key and stay fixed once nodes have been
        /// serialized with it.
        /// </summary>
        private const long uniqueKey = 639276723740220624L;

        /// <summary>
        /// Created lazily by the Factory getter. Without a lock, two threads may each create a
        /// NodeFactory and one is discarded; the instances hold no state.
        /// </summary>
        private static NodeFactory factory;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Db2DataInitiallyDeferred"/> class.
        /// </summary>
        /// <param name="data">Data child.</param>
        /// <param name="initially">Initially child.</param>
        /// <param name="deferred">Deferred child.</param>
        /// <exception cref="System.ArgumentNullException">Any parameter is null</exception>
        [ExcludeFromCodeCoverage]
        internal Db2DataInitiallyDeferred(Miberia.AnsiSql.AST.SqlKeyword data, Miberia.AnsiSql.AST.SqlKeyword initially, Miberia.AnsiSql.AST.SqlKeyword deferred)
            : this(MemberValidation(data, initially, deferred) ? data : null, initially, deferred, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor chaining expression, so a null child is rejected before any
        /// base constructor runs. It either throws or returns true, so the conditional in the
        /// caller always passes data through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword data, Miberia.AnsiSql.AST.SqlKeyword initially, Miberia.AnsiSql.AST.SqlKeyword deferred)
        {
            // Only the first null member in declaration order is reported. For example, if both
            // Initially and Deferred are null, the message names "Initially".
            string message = data == null ? "Data" : initially == null ? "Initially" : deferred == null ? "Deferred" : null;
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "Db2DataInitiallyDeferred must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without checking them for null. The int parameter only keeps this
        /// signature apart from the internal validating constructor. The serializer calls it
        /// directly, so deserialized children are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DataInitiallyDeferred(Miberia.AnsiSql.AST.SqlKeyword data, Miberia.AnsiSql.AST.SqlKeyword initially, Miberia.AnsiSql.AST.SqlKeyword deferred, int __filler)
            : base(0)
        {
            this.Data = data;
            this.Initially = initially;
            this.Deferred = deferred;
        }

        /// <summary>
        /// To be used for the construction of synthesized (no location info nor comments) nodes.
        /// </summary>
        /// <param name="data">Data child.</param>
        /// <param name="initially">Initially child.</param>
        /// <param name="deferred">Deferred child.</param>
        /// <param name="locationInfo">Location info associated with this node.</param>
        /// <exception cref="System.ArgumentNullException">Any parameter is null</exception>
        /// <exception cref="System.ArgumentException"><paramref name="locationInfo"/> is not synthesized</exception>
        [ExcludeFromCodeCoverage]
        internal Db2DataInitiallyDeferred(Miberia.AnsiSql.AST.SqlKeyword data, Miberia.AnsiSql.AST.SqlKeyword initially, Miberia.AnsiSql.AST.SqlKeyword deferred, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(data, initially, deferred) ? data : null, initially, deferred)
        {
        }

        /// <summary>
        /// Non-validating counterpart of the located constructor. The false argument marks the node
        /// as not being an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DataInitiallyDeferred(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword data, Miberia.AnsiSql.AST.SqlKeyword initially, Miberia.AnsiSql.AST.SqlKeyword deferred)
            : base(ref locationInfo, false)
        {

            this.Data = data;
            this.Initially = initially;
            this.Deferred = deferred;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="Db2DataInitiallyDeferred"/> class, preserving only location information.
        /// </summary>
        /// <param name="locationInfo">Location information to be preserved.</param>
        /// <param name="isError">True if this will be an error node, false otherwise.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="locationInfo"/> is null</exception>
        /// <exception cref="System.ArgumentException"><paramref name="locationInfo"/> is synthesized</exception>
        [ExcludeFromCodeCoverage]
        protected Db2DataInitiallyDeferred(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Db2DataInitiallyDeferred"/> class, preserving only location information.
        /// Useful for syntax error tolerance.
        /// </summary>
        /// <param name="text">Recovered text in the place the node would have been created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="text"/> is null</exception>
        [ExcludeFromCodeCoverage]
        protected internal Db2DataInitiallyDeferred(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node that has location info but no children. Data, Initially and
        /// Deferred stay null here, so code reading them must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DataInitiallyDeferred(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom and leaves all three keyword children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DataInitiallyDeferred(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        /// <summary>
        /// AST type of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must equal the Builder's TypeId so that builders and nodes agree on the node
                // type.
                return Db2Constants.DataInitiallyDeferred;
            }
        }

        /// <summary>
        /// Returns requested child node.
        /// </summary>
        /// <param name="index">Node child index.</param>
        /// <param name="slot">Holder for the resulting node.</param>
        /// <returns>Node array index.</returns>
        /// <exception cref="System.ArgumentException"><paramref name="index"/> is out of bounds</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Data, Initially, Deferred. It has to match SlotCount, the order of the
            // serializer writes and the argument order of the Emit calls.
            switch (index)
            {
                case 0:
                    return slot.Fill(Data);
                case 1:
                    return slot.Fill(Initially);
                case 2:
                    return slot.Fill(Deferred);
            }

            // Reached for any index outside 0..2, including negative indexes.
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Number of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 3;
            }
        }

        /// <summary>
        /// Factory to use when building something that may include Db2DataInitiallyDeferred nodes. 
        /// Depending on the use made, may or may not include location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2DataInitiallyDeferred, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Create a copy of this node.
        /// </summary>
	    /// <param name="trackerTokenSource">Object that should be used to perform copy tracking.</param>
        /// <returns>New node that is equal to this node.</returns>
        [ExcludeFromCodeCoverage]
        public Db2DataInitiallyDeferred Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Passes the same child instances to the new node rather than cloning them. It goes
            // through Emit, and the validating path rejects null children, so copying an error
            // node may throw.
            Db2DataInitiallyDeferred newNode = Db2Emit.Instance.CreateDataInitiallyDeferred(Data, Initially, Deferred);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Construct a copy of this node with any inner nodes replaced according to the given context.
        /// </summary>
        /// <param name="ctx">Context that defines how to replace inner nodes.</param>
        /// <returns>New instance of this node with possibly new inner nodes.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is replaced in slot order. Emit receives whatever ctx.Apply returns.
            return Db2Emit.Instance.CreateDataInitiallyDeferred(ctx.Apply(Data), ctx.Apply(Initially), ctx.Apply(Deferred));
        }
    }

    // Inner NodeFactory.
    public partial class Db2DataInitiallyDeferred
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DataInitiallyDeferred, Db2DataInitiallyDeferred.Builder>
        {
            /// <summary>
            /// Error nodes made through the factory always take the childless constructors.
            /// </summary>
            protected override Db2DataInitiallyDeferred CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DataInitiallyDeferred(ref location);
            }

            protected override Db2DataInitiallyDeferred CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DataInitiallyDeferred(text);
            }

            public override Builder CreateBuilder(Db2DataInitiallyDeferred node)
            {
                return new Db2DataInitiallyDeferred.Builder(node);
            }
        }
    }

    // Inner Serializer.
    public partial class Db2DataInitiallyDeferred
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DataInitiallyDeferred>
        {
            /// <summary>
            /// Identifies this node type in serialized data.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject. Swapping two writes would
            /// silently exchange keywords on read, because every child has the same type.
            /// </summary>
            protected override void WriteChildren(Db2DataInitiallyDeferred node, SerializerContext ctx)
            {
                ctx.Write(node.Data);
                ctx.Write(node.Initially);
                ctx.Write(node.Deferred);
            }

            protected override Db2DataInitiallyDeferred CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads fill Data, Initially
                // and Deferred in the order they were written.
                return new Db2DataInitiallyDeferred((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }
    }

    // Inner Builder.
    public partial class Db2DataInitiallyDeferred
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DataInitiallyDeferred>
        {
            /// <summary>
            /// A null origin means a new node is built from scratch. A non-null origin means an
            /// existing node is being rebuilt.
            /// </summary>
            public Builder(Db2DataInitiallyDeferred origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return Db2Constants.DataInitiallyDeferred; }
            }

            protected override Db2DataInitiallyDeferred BuildImpl()
            {
                //Preserve the untouched original node
                if (this.Origin != null)
                {
                    // When an origin exists, the builder returns a copy of it and ignores any
                    // pending changes, because this node has no settable members.
                    return this.Origin.Copy(CopyTrackerToken);
                }

                // Without an origin, the node's keywords come from Emit and only the comments come
                // from the builder.
                try
                {
                    return Db2Emit.Instance.DataInitiallyDeferred(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
