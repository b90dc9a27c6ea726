/*
 * Defines the DB2 SQL expression node whose three keyword slots are Current, PACKAGE and Path,
 * along with its factory, serializer and builder. Validating internal constructors refuse null
 * slots and forward to protected constructors that simply assign the fields. Error constructors
 * assign nothing. GetSlot, Copy, Replace and both serializer methods all use the same child order
 * Current, PACKAGE, Path, and deserialization relies on it matching the write order. A Builder
 * copies its origin when it has one and otherwise builds through Db2Emit.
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
    /// Db2CurrentPackagePath
    /// </summary>
    public class Db2CurrentPackagePath : SqlExpr, IDb2Ast
    {
        /// <summary>
        /// Gets the value of the <c>Current</c> slot.
        /// </summary>
        public readonly SqlKeyword Current;

        /// <summary>
        /// Gets the value of the <c>PACKAGE</c> slot.
        /// </summary>
        public readonly Db2Keyword PACKAGE;

        /// <summary>
        /// Gets the value of the <c>Path</c> slot.
        /// </summary>
        public readonly SqlKeyword Path;


        /// <summary>
        /// The node name for this kind of node.
        /// </summary>
        public const string NodeName = "CurrentPackagePath";

        /// <summary>
        /// Read by each constructor purely so that static initialization, including the read of
        /// Db2LanguageServices.InitToken, has happened.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Backing field for Factory, filled on first use.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Ranked at primary precedence.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }

        /// <summary>
        /// Validation runs as part of the delegated argument because an initializer allows no
        /// statements. The call throws or yields true, so current is always forwarded as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentPackagePath(SqlKeyword current, Db2Keyword pACKAGE, SqlKeyword path) : this(
            MemberValidation(current, pACKAGE, path) ? current : null, pACKAGE, path, 0)
        {
        }

        /// <summary>
        /// Reports the first null slot, checked as Current, then PACKAGE, then Path. For example,
        /// current set, pACKAGE set and path null throws ArgumentNullException with parameter name
        /// "Path". Otherwise it returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, Db2Keyword pACKAGE, SqlKeyword path)
        {
            var paramName =
                current is null ? "Current" :
                pACKAGE is null ? "PACKAGE" :
                path is null ? "Path" :
                null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "Db2CurrentPackagePath must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of<see cref="Db2CurrentPackagePath"/>.
        /// </summary>
        /// <param name="current">A <see cref="SqlKeyword"/> for the <c>Current</c> slot.</param>
        /// <param name="pACKAGE">A <see cref="Db2Keyword"/> for the <c>PACKAGE</c> slot.</param>
        /// <param name="path">A <see cref="SqlKeyword"/> for the <c>Path</c> slot.</param>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPackagePath(SqlKeyword current, Db2Keyword pACKAGE, SqlKeyword path, int __filler) : base(0)
        {
             // Forces static initialization before assignment. There is no null check here; the
             // unused int only makes this overload distinct from the validating three-argument
             // one, and the serializer calls it.
             _ = InitToken;
            Current = current;
            PACKAGE = pACKAGE;
            Path = path;
        }

        /// <summary>
        /// Validates the same way, then forwards to the constructor that records the location as a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentPackagePath(SqlKeyword current, Db2Keyword pACKAGE, SqlKeyword path, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(current, pACKAGE, path) ? current : null, pACKAGE, path)
        {
        }

        /// <summary>
        /// Assigns the slots and passes isError false with the location. It does not validate by
        /// itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPackagePath(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword pACKAGE,
            SqlKeyword path)
                        : base(ref locationInfo, false)
        {
             _ = InitToken;
            Current = current;
            PACKAGE = pACKAGE;
            Path = path;
        }

        /// <summary>
        /// The error flag comes from the caller, and no slot is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPackagePath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
             _ = InitToken;
        }

        /// <summary>
        /// Initializes an error <see cref="Db2CurrentPackagePath"/>.
        /// </summary> 
        /// <param name="text">The sentence that generate this node.</param>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentPackagePath(Sequence<PlainAtom> text) : base(text)
        {
             // An error node made from text keeps all three slots null.
             _ = InitToken;
        }

        /// <summary>
        /// Initializes an error <see cref="Db2CurrentPackagePath"/>.
        /// </summary> 
        /// <param name="locationInfo">The <see cref="LocationInfo"/>.</param>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentPackagePath(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
             // Marks the node as an error through base(ref locationInfo, true) and keeps the slots
             // null.
             _ = InitToken;
        }

        /// <summary>
        /// Initializes a future <see cref="Db2CurrentPackagePath"/>.
        /// </summary> 
        /// <param name="node">The first node in a sequence of untokenized monomorphic parse-tree nodes.</param>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentPackagePath(PlainAtom node) : base(node)
        {
             _ = InitToken;
        }

        /// <summary>
        /// The node type of this instance. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.CurrentPackagePath; } }
        /// <summary>
        /// Index 0 yields Current, 1 yields PACKAGE and 2 yields Path. Anything outside 0 to 2, the
        /// range SlotCount reports, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Current);
                case 1: return slot.Fill(PACKAGE);
                case 2: return slot.Fill(Path);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay in step with the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Lazily creates the NodeFactory once and returns the cached instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentPackagePath, Db2CurrentPackagePath.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a node through Db2Emit from the existing child references, then hands it to
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentPackagePath Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2CurrentPackagePath node = Db2Emit.Instance.CreateCurrentPackagePath(Current, PACKAGE, Path);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Each child is mapped through ctx.Apply, in slot order, and a new node is built from the
        /// mapped values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentPackagePath(
                    ctx.Apply(Current),
                    ctx.Apply(PACKAGE),
                    ctx.Apply(Path));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }


        /// <summary>
        /// Connects the generic factory to this type's error constructors and to Builder creation
        /// for an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentPackagePath, Db2CurrentPackagePath.Builder>
        {
            protected override Db2CurrentPackagePath CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentPackagePath(ref location);
            }

            protected override Db2CurrentPackagePath CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentPackagePath(text);
            }

            public override Builder CreateBuilder(Db2CurrentPackagePath node)
            {
                return new Builder(node);
            }
        }

        
        /// <summary>
        /// Made available as an ISerializerDelegate through the MEF Export attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CurrentPackagePath>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
            Db2CurrentPackagePath node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.PACKAGE);
                ctx.Write(node.Path);
            }
            /// <summary>
            /// Arguments are evaluated left to right, so the reads come back as Current, PACKAGE,
            /// Path, the same order WriteChildren used. The constructor chosen skips validation, so
            /// null children read back are kept.
            /// </summary>
            protected override Db2CurrentPackagePath CreateObject(SerializerContext ctx)
            {
                return new Db2CurrentPackagePath((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key and identifies this serializer's key.
        /// </summary>
        const long uniqueKey = 639276723740623957L;


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CurrentPackagePath>
        {
            public Builder(Db2CurrentPackagePath origin = null)
                        : base(origin)
            {
            }
            public override int TypeId { get { return Db2Constants.CurrentPackagePath; } }

            /// <summary>
            /// An origin is copied along with CopyTrackerToken. Without one, Db2Emit builds from
            /// the collected Comments, and any ArgumentNullException it throws is turned into the
            /// exception that GetMissingMemberException returns.
            /// </summary>
            protected override Db2CurrentPackagePath BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.CurrentPackagePath(Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
