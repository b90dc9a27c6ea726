/*
 * Defines three immutable two-child Oracle syntax-tree nodes and extension lookups on
 * SqlCreateView. Each node keeps its children in readonly fields and exposes them to tree walkers
 * in a fixed order through GetSlot and SlotCount. A node is never edited in place: Copy, Replace
 * and the nested Builder each produce a new node through OraEmit.Instance. The internal
 * constructors reject null children, while the protected, error and serializer paths skip that
 * check. A nested Serializer, exported through MEF, writes both children and reads them back in
 * the same order, and a lazily cached NodeFactory supplies error nodes and builders.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Node with two children, an OraAllowDisallowKeyword and an OraKeyword held as AnySchema; both
    /// fields are readonly, so any change means building a new node.
    /// </summary>
    public class OraAllowDisallowAnySchema : OraCompound
    {
        public readonly OraAllowDisallowKeyword AllowOrDisallow;
        public readonly OraKeyword AnySchema;
        public const string NodeName = "AllowDisallowAnySchema";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type; it is distinct from the keys of the
        /// other two node types in this namespace and should stay so.
        /// </summary>
        private const long uniqueKey = 639276723779080684L;

        /// <summary>
        /// Because a constructor initializer can only hold expressions, MemberValidation runs
        /// inside a ternary before chaining to the unchecked constructor. It either throws or
        /// returns true, so the null branch is never taken and allowOrDisallow passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAllowDisallowAnySchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword anySchema)
            : this(MemberValidation(allowOrDisallow, anySchema) ? allowOrDisallow : null, anySchema, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraAllowDisallowKeyword allowOrDisallow, OraKeyword anySchema)
        {
            // AllowOrDisallow is tested first, so when both arguments are null the exception names
            // AllowOrDisallow, not AnySchema.
            string missingMember = allowOrDisallow == null ? "AllowOrDisallow" : anySchema == null ? "AnySchema" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraAllowDisallowAnySchema must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor; the unused __filler argument only gives it a signature distinct
        /// from the internal two-argument one. Serializer.CreateObject calls it, so deserialized
        /// nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowAnySchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword anySchema, int __filler)
            : base(0)
        {
            this.AllowOrDisallow = allowOrDisallow;
            this.AnySchema = anySchema;
        }

        /// <summary>
        /// Validating variant that also records where the node came from; the null check runs
        /// before the location-based protected constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAllowDisallowAnySchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword anySchema, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(allowOrDisallow, anySchema) ? allowOrDisallow : null, anySchema)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so the node at this location is marked as well formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowAnySchema(ref LocationInfo locationInfo, OraAllowDisallowKeyword allowOrDisallow, OraKeyword anySchema)
            : base(ref locationInfo, false)
        {
            this.AllowOrDisallow = allowOrDisallow;
            this.AnySchema = anySchema;
        }

        /// <summary>
        /// Lets a derived class set the error flag itself; both children are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowAnySchema(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory; both children stay null, so slot
        /// consumers must expect null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAllowDisallowAnySchema(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, used by NodeFactory: the error flag is fixed to true and both
        /// children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAllowDisallowAnySchema(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowAnySchema(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AllowDisallowAnySchema; } }

        /// <summary>
        /// Maps child positions to fields in declaration order: 0 gives AllowOrDisallow, 1 gives
        /// AnySchema, and any other index, including negatives, throws ArgumentException. The range
        /// must agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.AllowOrDisallow);
            }

            if (index == 1)
            {
                return slot.Fill(this.AnySchema);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field, so later
        /// reads return that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAllowDisallowAnySchema, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null allowOrDisallow means keep the current one, so Copy cannot clear that child.
        /// AnySchema is always carried over unchanged. The new node is passed to TrackCopy with the
        /// optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAllowDisallowAnySchema Copy(OraAllowDisallowKeyword allowOrDisallow = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraAllowDisallowAnySchema copy = OraEmit.Instance.CreateAllowDisallowAnySchema(allowOrDisallow == null ? this.AllowOrDisallow : allowOrDisallow, this.AnySchema);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child on its own, then builds a fresh node from
        /// both results; this node is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAllowDisallowAnySchema(ctx.Apply<OraAllowDisallowKeyword>(this.AllowOrDisallow), ctx.Apply<OraKeyword>(this.AnySchema));
        }

        /// <summary>
        /// Builds error nodes for both failure shapes, a location or a sequence of raw atoms, and
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAllowDisallowAnySchema, Builder>
        {
            protected override OraAllowDisallowAnySchema CreateErrorNode(ref LocationInfo location)
            {
                return new OraAllowDisallowAnySchema(ref location);
            }

            protected override OraAllowDisallowAnySchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAllowDisallowAnySchema(text);
            }

            public override Builder CreateBuilder(OraAllowDisallowAnySchema node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraAllowDisallowAnySchema>
        {
            public override long Key
            {
                get
                {
                    return OraAllowDisallowAnySchema.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in that order, so
            /// the two methods must change together.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cleanup", "RemoveUnusedParameters")]
            protected override void WriteChildren(OraAllowDisallowAnySchema node, SerializerContext ctx)
            {
                ctx.Write(node.AllowOrDisallow);
                ctx.Write(node.AnySchema);
            }

            /// <summary>
            /// The first value read is cast to OraAllowDisallowKeyword and the second to
            /// OraKeyword; a stream holding another type at either position fails the cast. Because
            /// the filler constructor is used, null children are not rejected here.
            /// </summary>
            protected override OraAllowDisallowAnySchema CreateObject(SerializerContext ctx)
            {
                return new OraAllowDisallowAnySchema((OraAllowDisallowKeyword)ctx.Read()
                    , (OraKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder that exposes only AllowOrDisallow for editing; AnySchema is not held here and,
        /// when there is an origin, comes from it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cleanup", "RemoveUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAllowDisallowAnySchema>
        {
            private OraAllowDisallowKeyword allowOrDisallow;

            public Builder(OraAllowDisallowAnySchema origin = null)
                : base(origin)
            {
                // Seeds the editable field from the origin so that building without changes
                // reproduces the origin's keyword.
                if (origin != null)
                {
                    this.allowOrDisallow = origin.AllowOrDisallow;
                }
            }

            public override int TypeId { get { return OraConstants.AllowDisallowAnySchema; } }

            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, null is accepted and
            /// later makes Copy keep the origin's value. Every accepted assignment calls
            /// SetModified.
            /// </summary>
            public OraAllowDisallowKeyword AllowOrDisallow { get { return this.allowOrDisallow; } set { if (this.Origin == null && value == null ) { throw new System.ArgumentNullException("value", "AllowOrDisallow value can't be null."); } this.allowOrDisallow = value; this.SetModified(); } }

            /// <summary>
            /// With an origin, Copy is used, so AnySchema and copy tracking come from it. For
            /// example, an origin holding keyword A with the builder set to B yields a copy holding
            /// B and the origin's AnySchema. Without an origin, only the keyword and Comments go to
            /// OraEmit.
            /// </summary>
            protected override OraAllowDisallowAnySchema BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.allowOrDisallow, this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.AllowDisallowAnySchema(this.allowOrDisallow, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Same shape as OraAllowDisallowAnySchema, but the second child is held as NonSchema; only the
    /// first child can be changed through Copy or the Builder.
    /// </summary>
    public class OraAllowDisallowNonSchema : OraCompound
    {
        public readonly OraAllowDisallowKeyword AllowOrDisallow;
        public readonly OraKeyword NonSchema;
        public const string NodeName = "AllowDisallowNonSchema";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this type; it is distinct from the other two keys in this namespace.
        /// </summary>
        private const long uniqueKey = 639276723779082111L;

        /// <summary>
        /// MemberValidation runs inside the ternary so it executes before chaining; on success the
        /// value passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAllowDisallowNonSchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword nonSchema)
            : this(MemberValidation(allowOrDisallow, nonSchema) ? allowOrDisallow : null, nonSchema, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraAllowDisallowKeyword allowOrDisallow, OraKeyword nonSchema)
        {
            // AllowOrDisallow is tested before NonSchema, so it is the name reported when both are
            // null.
            string missingMember = allowOrDisallow == null ? "AllowOrDisallow" : nonSchema == null ? "NonSchema" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraAllowDisallowNonSchema must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor, kept apart from the validating one only by the __filler argument;
        /// deserialization goes through here without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowNonSchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword nonSchema, int __filler)
            : base(0)
        {
            this.AllowOrDisallow = allowOrDisallow;
            this.NonSchema = nonSchema;
        }

        [ExcludeFromCodeCoverage]
        internal OraAllowDisallowNonSchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword nonSchema, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(allowOrDisallow, nonSchema) ? allowOrDisallow : null, nonSchema)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowNonSchema(ref LocationInfo locationInfo, OraAllowDisallowKeyword allowOrDisallow, OraKeyword nonSchema)
            : base(ref locationInfo, false)
        {
            this.AllowOrDisallow = allowOrDisallow;
            this.NonSchema = nonSchema;
        }

        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowNonSchema(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAllowDisallowNonSchema(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with the error flag forced to true and both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAllowDisallowNonSchema(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAllowDisallowNonSchema(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AllowDisallowNonSchema; } }

        /// <summary>
        /// Index 0 gives AllowOrDisallow and 1 gives NonSchema; any other index throws, matching
        /// the count of 2 in SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.AllowOrDisallow);
            }

            if (index == 1)
            {
                return slot.Fill(this.NonSchema);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAllowDisallowNonSchema, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passing null for allowOrDisallow keeps the existing keyword. NonSchema is always reused,
        /// and the copy is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAllowDisallowNonSchema Copy(OraAllowDisallowKeyword allowOrDisallow = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraAllowDisallowNonSchema copy = OraEmit.Instance.CreateAllowDisallowNonSchema(allowOrDisallow == null ? this.AllowOrDisallow : allowOrDisallow, this.NonSchema);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through the replacer independently before a new node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAllowDisallowNonSchema(ctx.Apply<OraAllowDisallowKeyword>(this.AllowOrDisallow), ctx.Apply<OraKeyword>(this.NonSchema));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAllowDisallowNonSchema, Builder>
        {
            protected override OraAllowDisallowNonSchema CreateErrorNode(ref LocationInfo location)
            {
                return new OraAllowDisallowNonSchema(ref location);
            }

            protected override OraAllowDisallowNonSchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAllowDisallowNonSchema(text);
            }

            public override Builder CreateBuilder(OraAllowDisallowNonSchema node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraAllowDisallowNonSchema>
        {
            public override long Key
            {
                get
                {
                    return OraAllowDisallowNonSchema.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject: AllowOrDisallow
            /// first, then NonSchema.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cleanup", "RemoveUnusedParameters")]
            protected override void WriteChildren(OraAllowDisallowNonSchema node, SerializerContext ctx)
            {
                ctx.Write(node.AllowOrDisallow);
                ctx.Write(node.NonSchema);
            }

            protected override OraAllowDisallowNonSchema CreateObject(SerializerContext ctx)
            {
                return new OraAllowDisallowNonSchema((OraAllowDisallowKeyword)ctx.Read()
                    , (OraKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cleanup", "RemoveUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAllowDisallowNonSchema>
        {
            private OraAllowDisallowKeyword allowOrDisallow;

            public Builder(OraAllowDisallowNonSchema origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.allowOrDisallow = origin.AllowOrDisallow;
                }
            }

            public override int TypeId { get { return OraConstants.AllowDisallowNonSchema; } }

            /// <summary>
            /// The null check applies only to builders with no origin; with an origin, null later
            /// means keep the origin's keyword.
            /// </summary>
            public OraAllowDisallowKeyword AllowOrDisallow { get { return this.allowOrDisallow; } set { if (this.Origin == null && value == null ) { throw new System.ArgumentNullException("value", "AllowOrDisallow value can't be null."); } this.allowOrDisallow = value; this.SetModified(); } }

            /// <summary>
            /// With an origin, Copy supplies NonSchema and tracking. Without one, the emitter gets
            /// only the keyword and Comments, and a missing member is reported through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraAllowDisallowNonSchema BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.allowOrDisallow, this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.AllowDisallowNonSchema(this.allowOrDisallow, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Node whose first child is an OraKeyword held as Bequeath and whose second is an
    /// OraCurrentUserDefinerKeyword held as User. Unlike the two classes above, here the second
    /// child, User, is the one Copy and the Builder can change.
    /// </summary>
    public class OraBequeath : OraCompound
    {
        public readonly OraKeyword Bequeath;
        public readonly OraCurrentUserDefinerKeyword User;
        public const string NodeName = "Bequeath";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, distinct from the other two keys in this namespace.
        /// </summary>
        private const long uniqueKey = 639276723779083495L;

        /// <summary>
        /// The validation call sits in the initializer so it runs before chaining to the unchecked
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraBequeath(OraKeyword bequeath, OraCurrentUserDefinerKeyword user)
            : this(MemberValidation(bequeath, user) ? bequeath : null, user, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword bequeath, OraCurrentUserDefinerKeyword user)
        {
            // Bequeath is tested first, so a call with both arguments null reports Bequeath.
            string missingMember = bequeath == null ? "Bequeath" : user == null ? "User" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraBequeath must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor used by deserialization; __filler only separates its signature
        /// from the validating constructor's.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraBequeath(OraKeyword bequeath, OraCurrentUserDefinerKeyword user, int __filler)
            : base(0)
        {
            this.Bequeath = bequeath;
            this.User = user;
        }

        [ExcludeFromCodeCoverage]
        internal OraBequeath(OraKeyword bequeath, OraCurrentUserDefinerKeyword user, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(bequeath, user) ? bequeath : null, user)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraBequeath(ref LocationInfo locationInfo, OraKeyword bequeath, OraCurrentUserDefinerKeyword user)
            : base(ref locationInfo, false)
        {
            this.Bequeath = bequeath;
            this.User = user;
        }

        [ExcludeFromCodeCoverage]
        protected OraBequeath(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraBequeath(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraBequeath(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraBequeath(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.Bequeath; } }

        /// <summary>
        /// Index 0 gives Bequeath and 1 gives User; anything else throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Bequeath);
            }

            if (index == 1)
            {
                return slot.Fill(this.User);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraBequeath, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null user means keep the current User. Bequeath is always reused, and the new node is
        /// registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBequeath Copy(OraCurrentUserDefinerKeyword user = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraBequeath copy = OraEmit.Instance.CreateBequeath(this.Bequeath, user == null ? this.User : user);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both children are passed through the replacer before a new node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateBequeath(ctx.Apply<OraKeyword>(this.Bequeath), ctx.Apply<OraCurrentUserDefinerKeyword>(this.User));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraBequeath, Builder>
        {
            protected override OraBequeath CreateErrorNode(ref LocationInfo location)
            {
                return new OraBequeath(ref location);
            }

            protected override OraBequeath CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraBequeath(text);
            }

            public override Builder CreateBuilder(OraBequeath node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraBequeath>
        {
            public override long Key
            {
                get
                {
                    return OraBequeath.uniqueKey;
                }
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cleanup", "RemoveUnusedParameters")]
            protected override void WriteChildren(OraBequeath node, SerializerContext ctx)
            {
                ctx.Write(node.Bequeath);
                ctx.Write(node.User);
            }

            /// <summary>
            /// Reads Bequeath and then User, matching WriteChildren; the filler constructor means
            /// no null check happens on this path.
            /// </summary>
            protected override OraBequeath CreateObject(SerializerContext ctx)
            {
                return new OraBequeath((OraKeyword)ctx.Read()
                    , (OraCurrentUserDefinerKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cleanup", "RemoveUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraBequeath>
        {
            private OraCurrentUserDefinerKeyword user;

            /// <summary>
            /// Copies only User from the origin; Bequeath is taken from the origin later, in
            /// BuildImpl through Copy.
            /// </summary>
            public Builder(OraBequeath origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.user = origin.User;
                }
            }

            public override int TypeId { get { return OraConstants.Bequeath; } }

            /// <summary>
            /// Null is refused only when there is no origin. With an origin, a null User makes Copy
            /// keep the origin's User.
            /// </summary>
            public OraCurrentUserDefinerKeyword User { get { return this.user; } set { if (this.Origin == null && value == null ) { throw new System.ArgumentNullException("value", "User value can't be null."); } this.user = value; this.SetModified(); } }

            /// <summary>
            /// With an origin, Copy keeps its Bequeath and applies this builder's User. Without
            /// one, the emitter receives only User and Comments, and an ArgumentNullException is
            /// replaced through GetMissingMemberException.
            /// </summary>
            protected override OraBequeath BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.user, this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.Bequeath(this.user, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Each method scans one SqlCreateView collection and returns its first element of the
    /// requested Oracle type, or null when the collection has no such element; later matches are
    /// ignored.
    /// </summary>
    public static class OraCreateViewExtensions
    {
        public static OraViewSpecification ViewSpecificationClause(this SqlCreateView CreateView)
        {
            return CreateView.ViewSpecification.FirstOrDefault(clause => clause is OraViewSpecification) as OraViewSpecification;
        }

        public static OraViewOptions ViewOptionsClause(this SqlCreateView CreateView)
        {
            return CreateView.ViewOptions.FirstOrDefault(clause => clause is OraViewOptions) as OraViewOptions;
        }

        /// <summary>
        /// Searches the same ViewSpecification collection as ViewSpecificationClause, but for
        /// OraMaterializedViewColumnElementList, and returns the match typed as
        /// ISqlViewSpecification.
        /// </summary>
        public static ISqlViewSpecification MaterializedViewColumnElementList(this SqlCreateView CreateView)
        {
            return CreateView.ViewSpecification.FirstOrDefault(clause => clause is OraMaterializedViewColumnElementList) as OraMaterializedViewColumnElementList;
        }
    }
}
