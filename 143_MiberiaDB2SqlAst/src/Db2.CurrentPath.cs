/*
 * Provides the DB2 SQL expression node with two keyword slots, Current and Path, plus its factory,
 * serializer and builder. The internal constructors check both slots for null before forwarding to
 * protected constructors that only assign them. Error constructors leave both slots null. Slot
 * lookup, copy, replace and serialization all process Current first and Path second, and
 * deserialization depends on that order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Db2CurrentPath
    /// </summary>
    public class Db2CurrentPath : SqlExpr, IDb2Ast
    {
        /// <summary>
        /// Gets the value of the <c>Current</c> slot.
        /// </summary>
        public readonly SqlKeyword Current;

        /// <summary>
        /// Gets the value of the <c>Path</c> slot.
        /// </summary>
        public readonly SqlKeyword Path;


        /// <summary>
        /// The node name for this kind of node.
        /// </summary>
        public const string NodeName = "CurrentPath";

        /// <summary>
        /// Present so that constructors can read it, which guarantees the static read of
        /// Db2LanguageServices.InitToken has run.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Set by the Factory getter on first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// This node is treated as a primary expression.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }

        /// <summary>
        /// Because the initializer cannot hold statements, MemberValidation runs inside the
        /// argument. Since it throws or returns true, current is always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentPath(SqlKeyword current, SqlKeyword path) : this(
            MemberValidation(current, path) ? current : null, path, 0)
        {
        }

        /// <summary>
        /// Checks Current before Path and names the first null one. For example, with both
        /// arguments null it throws ArgumentNullException for "Current", not "Path". It returns
        /// true when both are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, SqlKeyword path)
        {
            var paramName =
                current is null ? "Current" :
                path is null ? "Path" :
                null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "Db2CurrentPath must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of<see cref="Db2CurrentPath"/>.
        /// </summary>
        /// <param name="current">A <see cref="SqlKeyword"/> for the <c>Current</c> slot.</param>
        /// <param name="path">A <see cref="SqlKeyword"/> for the <c>Path</c> slot.</param>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPath(SqlKeyword current, SqlKeyword path, int __filler) : base(0)
        {
             // The discard read triggers static initialization before the fields are set. This
             // overload does not validate; its int argument only distinguishes it from the
             // two-argument constructor, and the serializer uses it.
             _ = InitToken;
            Current = current;
            Path = path;
        }

        /// <summary>
        /// Validates, then forwards to the location-aware constructor, which builds a non-error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentPath(SqlKeyword current, SqlKeyword path, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(current, path) ? current : null, path)
        {
        }

        /// <summary>
        /// Assigns both slots and passes isError false to the base with the location. It has no
        /// null check of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPath(ref LocationInfo locationInfo, SqlKeyword current, SqlKeyword path)
                        : base(ref locationInfo, false)
        {
             _ = InitToken;
            Current = current;
            Path = path;
        }

        /// <summary>
        /// The caller supplies the error flag; Current and Path stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
             _ = InitToken;
        }

        /// <summary>
        /// Initializes an error <see cref="Db2CurrentPath"/>.
        /// </summary> 
        /// <param name="text">The sentence that generate this node.</param>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentPath(Sequence<PlainAtom> text) : base(text)
        {
             // An error node from text, with both slots left null.
             _ = InitToken;
        }

        /// <summary>
        /// Initializes an error <see cref="Db2CurrentPath"/>.
        /// </summary> 
        /// <param name="locationInfo">The <see cref="LocationInfo"/>.</param>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentPath(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
             // Sets the error flag to true through the base call, and neither slot is assigned.
             _ = InitToken;
        }

        /// <summary>
        /// Initializes a future <see cref="Db2CurrentPath"/>.
        /// </summary> 
        /// <param name="node">The first node in a sequence of untokenized monomorphic parse-tree nodes.</param>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPath(PlainAtom node) : base(node)
        {
             _ = InitToken;
        }

        /// <summary>
        /// The node type of this instance. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.CurrentPath; } }
        /// <summary>
        /// Index 0 returns Current and index 1 returns Path. Any other index, including 2, throws
        /// ArgumentException, which matches SlotCount being 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Current);
                case 1: return slot.Fill(Path);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is built on first access and cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentPath, Db2CurrentPath.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Makes a new node from the same two child references through Db2Emit and records it with
        /// TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentPath Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2CurrentPath node = Db2Emit.Instance.CreateCurrentPath(Current, Path);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Applies ctx to Current and then Path, and builds a replacement node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentPath(
                    ctx.Apply(Current),
                    ctx.Apply(Path));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }


        /// <summary>
        /// Supplies error nodes from either a location or text, and creates a Builder seeded with a
        /// given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentPath, Db2CurrentPath.Builder>
        {
            protected override Db2CurrentPath CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentPath(ref location);
            }

            protected override Db2CurrentPath CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentPath(text);
            }

            public override Builder CreateBuilder(Db2CurrentPath node)
            {
                return new Builder(node);
            }
        }

        
        /// <summary>
        /// Registered as an ISerializerDelegate through the MEF Export attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CurrentPath>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
            Db2CurrentPath node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.Path);
            }
            /// <summary>
            /// Left-to-right argument evaluation makes the first Read return Current and the second
            /// return Path, mirroring WriteChildren. Nulls pass straight through because this
            /// constructor does not validate.
            /// </summary>
            protected override Db2CurrentPath CreateObject(SerializerContext ctx)
            {
                return new Db2CurrentPath((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// The constant Serializer.Key returns for this node type's serializer.
        /// </summary>
        const long uniqueKey = 639276723740625952L;


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CurrentPath>
        {
            public Builder(Db2CurrentPath origin = null)
                        : base(origin)
            {
            }
            public override int TypeId { get { return Db2Constants.CurrentPath; } }

            /// <summary>
            /// Returns a tracked copy of Origin when one is set. Otherwise it builds through
            /// Db2Emit with the collected Comments and converts an ArgumentNullException into the
            /// exception GetMissingMemberException supplies.
            /// </summary>
            protected override Db2CurrentPath BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.CurrentPath(Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
