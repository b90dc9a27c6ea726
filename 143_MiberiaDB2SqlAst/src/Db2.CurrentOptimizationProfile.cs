/*
 * Builds and manages a DB2 SQL expression node with three keyword slots: Current, PACKAGE-style
 * middle keyword OPTIMIZATION, and Profile. The internal constructors reject null slots and then
 * hand off to protected constructors that only store values. The error constructors leave every
 * slot null. Slot access, copying, replacement and serialization all walk the children in the
 * fixed order Current, OPTIMIZATION, Profile, and the serializer's read side depends on that
 * order. The nested Builder either copies an existing node or builds a new one through Db2Emit,
 * and the lazily created NodeFactory supplies error nodes and builders.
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
    /// Db2CurrentOptimizationProfile
    /// </summary>
    public class Db2CurrentOptimizationProfile : SqlExpr, IDb2Ast
    {
        /// <summary>
        /// Gets the value of the <c>Current</c> slot.
        /// </summary>
        public readonly SqlKeyword Current;

        /// <summary>
        /// Gets the value of the <c>OPTIMIZATION</c> slot.
        /// </summary>
        public readonly Db2Keyword OPTIMIZATION;

        /// <summary>
        /// Gets the value of the <c>Profile</c> slot.
        /// </summary>
        public readonly SqlKeyword Profile;


        /// <summary>
        /// The node name for this kind of node.
        /// </summary>
        public const string NodeName = "CurrentOptimizationProfile";

        /// <summary>
        /// Copy of Db2LanguageServices.InitToken; constructors read it only for the side effect of
        /// static initialization.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property and reused after
        /// that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Nodes of this type are ranked at primary precedence.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }

        /// <summary>
        /// A constructor initializer cannot run statements, so validation is placed inside the
        /// argument list. MemberValidation either throws or returns true, so the conditional always
        /// passes current through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentOptimizationProfile(SqlKeyword current, Db2Keyword oPTIMIZATION, SqlKeyword profile) : this(
            MemberValidation(current, oPTIMIZATION, profile) ? current : null, oPTIMIZATION, profile, 0)
        {
        }

        /// <summary>
        /// Checks the slots in the order Current, OPTIMIZATION, Profile and throws
        /// ArgumentNullException naming the first null one. For example, a non-null current with
        /// both oPTIMIZATION and profile null throws with parameter name "OPTIMIZATION". It returns
        /// true only when all three are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, Db2Keyword oPTIMIZATION, SqlKeyword profile)
        {
            var paramName =
                current is null ? "Current" :
                oPTIMIZATION is null ? "OPTIMIZATION" :
                profile is null ? "Profile" :
                null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "Db2CurrentOptimizationProfile must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of<see cref="Db2CurrentOptimizationProfile"/>.
        /// </summary>
        /// <param name="current">A <see cref="SqlKeyword"/> for the <c>Current</c> slot.</param>
        /// <param name="oPTIMIZATION">A <see cref="Db2Keyword"/> for the <c>OPTIMIZATION</c> slot.</param>
        /// <param name="profile">A <see cref="SqlKeyword"/> for the <c>Profile</c> slot.</param>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentOptimizationProfile(SqlKeyword current, Db2Keyword oPTIMIZATION, SqlKeyword profile, int __filler) : base(0)
        {
             // The discarded read makes sure this type's static initializer, which reads
             // Db2LanguageServices.InitToken, has finished before the fields are set. This
             // constructor does no null check; the int parameter only separates its signature from
             // the validating one, and the serializer calls it directly.
             _ = InitToken;
            Current = current;
            OPTIMIZATION = oPTIMIZATION;
            Profile = profile;
        }

        /// <summary>
        /// Uses the same validate-in-the-argument pattern, but delegates to the location-carrying
        /// constructor, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentOptimizationProfile(SqlKeyword current, Db2Keyword oPTIMIZATION, SqlKeyword profile, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(current, oPTIMIZATION, profile) ? current : null, oPTIMIZATION, profile)
        {
        }

        /// <summary>
        /// Stores all three slots along with the source location and marks the node as not an
        /// error. It performs no null check of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentOptimizationProfile(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword oPTIMIZATION,
            SqlKeyword profile)
                        : base(ref locationInfo, false)
        {
             _ = InitToken;
            Current = current;
            OPTIMIZATION = oPTIMIZATION;
            Profile = profile;
        }

        /// <summary>
        /// Lets a derived type choose the error flag; the three slots stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentOptimizationProfile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
             _ = InitToken;
        }

        /// <summary>
        /// Initializes an error <see cref="Db2CurrentOptimizationProfile"/>.
        /// </summary> 
        /// <param name="text">The sentence that generate this node.</param>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentOptimizationProfile(Sequence<PlainAtom> text) : base(text)
        {
             // The error node built from raw text assigns no slot, so Current, OPTIMIZATION and
             // Profile all remain null.
             _ = InitToken;
        }

        /// <summary>
        /// Initializes an error <see cref="Db2CurrentOptimizationProfile"/>.
        /// </summary> 
        /// <param name="locationInfo">The <see cref="LocationInfo"/>.</param>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentOptimizationProfile(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
             // Passes isError true to the base and leaves every slot null.
             _ = InitToken;
        }

        /// <summary>
        /// Initializes a future <see cref="Db2CurrentOptimizationProfile"/>.
        /// </summary> 
        /// <param name="node">The first node in a sequence of untokenized monomorphic parse-tree nodes.</param>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentOptimizationProfile(PlainAtom node) : base(node)
        {
             _ = InitToken;
        }

        /// <summary>
        /// The node type of this instance. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.CurrentOptimizationProfile; } }
        /// <summary>
        /// Maps an index to a child in declaration order: 0 is Current, 1 is OPTIMIZATION, 2 is
        /// Profile. The valid range 0 to 2 must match SlotCount; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Current);
                case 1: return slot.Fill(OPTIMIZATION);
                case 2: return slot.Fill(Profile);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Creates the NodeFactory on the first read and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentOptimizationProfile, Db2CurrentOptimizationProfile.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a new node through Db2Emit from the same three child references. It then records
        /// the copy with TrackCopy using the given token source, which defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentOptimizationProfile Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2CurrentOptimizationProfile node = Db2Emit.Instance.CreateCurrentOptimizationProfile(Current, OPTIMIZATION, Profile);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Passes each child through ctx.Apply in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentOptimizationProfile(
                    ctx.Apply(Current),
                    ctx.Apply(OPTIMIZATION),
                    ctx.Apply(Profile));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }


        /// <summary>
        /// Routes error-node requests to the matching error constructors and wraps a given node as
        /// the origin of a new Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentOptimizationProfile, Db2CurrentOptimizationProfile.Builder>
        {
            protected override Db2CurrentOptimizationProfile CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentOptimizationProfile(ref location);
            }

            protected override Db2CurrentOptimizationProfile CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentOptimizationProfile(text);
            }

            public override Builder CreateBuilder(Db2CurrentOptimizationProfile node)
            {
                return new Builder(node);
            }
        }

        
        /// <summary>
        /// Exposed through the MEF Export attribute as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CurrentOptimizationProfile>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
            Db2CurrentOptimizationProfile node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.OPTIMIZATION);
                ctx.Write(node.Profile);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls return children in the
            /// order WriteChildren wrote them; reordering either side would cast the wrong child.
            /// The non-validating constructor is used, so null children that are read back are
            /// stored as they are.
            /// </summary>
            protected override Db2CurrentOptimizationProfile CreateObject(SerializerContext ctx)
            {
                return new Db2CurrentOptimizationProfile((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// The value Serializer.Key reports; changing it changes the key under which this
        /// serializer is exposed.
        /// </summary>
        const long uniqueKey = 639276723740621824L;


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CurrentOptimizationProfile>
        {
            public Builder(Db2CurrentOptimizationProfile origin = null)
                        : base(origin)
            {
            }
            public override int TypeId { get { return Db2Constants.CurrentOptimizationProfile; } }

            /// <summary>
            /// When an origin node is set, the builder returns a copy of it carrying
            /// CopyTrackerToken. Otherwise it builds through Db2Emit with the collected Comments.
            /// An ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException produces for it.
            /// </summary>
            protected override Db2CurrentOptimizationProfile BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.CurrentOptimizationProfile(Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
