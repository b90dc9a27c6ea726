/*
 * Defines three syntax-tree node types for grant privileges, each an OraCompound implementing
 * ISqlGrant whose keyword children sit in readonly fields. The Purge DBA_RECYCLEBIN and READ ANY
 * TABLE nodes hold only required keywords, while the QUERY REWRITE node adds an optional Global
 * keyword held in an Option. Checked constructors reject null required keywords, and other
 * constructors build error nodes for the factory. Children are exposed through numbered slots, and
 * that same order is used when copying, when rewriting through a replacer context and when
 * serializing. Each type has a lazily created factory, a serializer exported for discovery, and a
 * Builder that either copies an origin node or asks OraEmit for a new one.
 */
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast {
    #region OraPurgeDbaRecyclebinGrant
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraPurgeDbaRecyclebinGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Purge;
        public readonly OraKeyword Dba_Recyclebin;

        /// <summary>
        /// A constructor initializer cannot run statements, so the null check is placed inside the
        /// argument expression; MemberValidation either throws or returns true, so the null branch
        /// is never taken and purge reaches the filler overload unchanged.
        /// </summary>
        internal OraPurgeDbaRecyclebinGrant(Miberia.AnsiSql.AST.SqlKeyword purge, OraKeyword dba_Recyclebin)
            : this(MemberValidation(purge, dba_Recyclebin) ? purge : null, dba_Recyclebin, 0) { }

        /// <summary>
        /// Only the first null member is reported, in declaration order: with both arguments null
        /// the exception names Purge, and Dba_Recyclebin is named only when Purge is present.
        /// </summary>
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword purge, OraKeyword dba_Recyclebin) {
            string __member =
                purge == null ? "Purge" :
                dba_Recyclebin == null ? "Dba_Recyclebin" :
                null;
            if (__member != null) {
                throw new System.ArgumentNullException(__member, "OraPurgeDbaRecyclebinGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only gives this overload a signature distinct from the internal
        /// checked one; the serializer calls it directly, so deserialized nodes do not pass through
        /// MemberValidation.
        /// </summary>
        protected OraPurgeDbaRecyclebinGrant(Miberia.AnsiSql.AST.SqlKeyword purge, OraKeyword dba_Recyclebin, int __filler) : base(0) {
            Purge = purge;
            Dba_Recyclebin = dba_Recyclebin;
        }

        /// <summary>
        /// Runs the same null check as the location-free constructor, then forwards to the overload
        /// below, which passes false as the error flag.
        /// </summary>
        internal OraPurgeDbaRecyclebinGrant(Miberia.AnsiSql.AST.SqlKeyword purge, OraKeyword dba_Recyclebin, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(purge, dba_Recyclebin) ? purge : null, dba_Recyclebin) { }

        protected OraPurgeDbaRecyclebinGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword purge, OraKeyword dba_Recyclebin) : base(ref locationInfo, false) {
            Purge = purge;
            Dba_Recyclebin = dba_Recyclebin;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself; no children are assigned, so Purge and
        /// Dba_Recyclebin stay null.
        /// </summary>
        protected OraPurgeDbaRecyclebinGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by the factory's text-based CreateErrorNode; both children remain null.
        /// </summary>
        protected internal OraPurgeDbaRecyclebinGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag and leaves both children null; the factory uses it for
        /// error nodes built at a location.
        /// </summary>
        protected internal OraPurgeDbaRecyclebinGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected OraPurgeDbaRecyclebinGrant(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a builder and the node it produces
        /// report one type id.
        /// </summary>
        protected override int AstType { get { return OraConstants.PurgeDbaRecyclebinGrant; } }

        /// <summary>
        /// Slot 0 is Purge and slot 1 is Dba_Recyclebin, matching SlotCount, the serializer's write
        /// order and the argument order in Replace; keep all four aligned when adding a child. Any
        /// index outside 0..1 throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
            case 0: return slot.Fill(Purge);
            case 1: return slot.Fill(Dba_Recyclebin);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 2; } }

        #region Factory
        public const string NodeName = "PurgeDbaRecyclebinGrant";
        /// <summary>
        /// Created on the first read of Factory; the null-coalescing assignment takes no lock, so
        /// concurrent first reads may each build an instance, and the last write is the one kept.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Maps the base factory's error-node hooks onto this type's error constructors and its
        /// builder hook onto the nested Builder.
        /// </summary>
        private class NodeFactory : Zenletia.Common.AST.Factory<OraPurgeDbaRecyclebinGrant, Builder> {
            protected override OraPurgeDbaRecyclebinGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new OraPurgeDbaRecyclebinGrant(ref location);
            }

            protected override OraPurgeDbaRecyclebinGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new OraPurgeDbaRecyclebinGrant(text);
            }

            public override Builder CreateBuilder(OraPurgeDbaRecyclebinGrant node) {
                return new Builder(node);
            }
        }

        public static Zenletia.Common.AST.Factory<OraPurgeDbaRecyclebinGrant, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the node through OraEmit from the same two keyword children and records the
        /// copy against the given token source, which defaults to null; the source node is left as
        /// it was.
        /// </summary>
        public OraPurgeDbaRecyclebinGrant
        Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreatePurgeDbaRecyclebinGrant(Purge, Dba_Recyclebin);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new parent
        /// from the results, so a substituted child always yields a fresh node.
        /// </summary>
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return OraEmit.Instance.CreatePurgeDbaRecyclebinGrant(ctx.Apply(Purge), ctx.Apply(Dba_Recyclebin));
        }

        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraPurgeDbaRecyclebinGrant> {
            /// <summary>
            /// Identifies this node type in serialized data; each of the three serializers here
            /// uses a different value, which keeps their records apart.
            /// </summary>
            private const long uniqueKey = 639276723779643750L;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraPurgeDbaRecyclebinGrant node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Purge);
                ctx.Write(node.Dba_Recyclebin);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the two reads happen in the order
            /// WriteChildren wrote them; the filler constructor is used, so no null check runs on
            /// the values read.
            /// </summary>
            protected override OraPurgeDbaRecyclebinGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new OraPurgeDbaRecyclebinGrant(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    0
                );
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraPurgeDbaRecyclebinGrant> {
            public Builder(OraPurgeDbaRecyclebinGrant origin = null) : base(origin) { }

            public override int TypeId { get { return OraConstants.PurgeDbaRecyclebinGrant; } }

            /// <summary>
            /// With an origin, building means copying it under the builder's tracker token; without
            /// one a new node is requested from OraEmit with the builder's Comments.
            /// </summary>
            protected override OraPurgeDbaRecyclebinGrant BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.PurgeDbaRecyclebinGrant(Comments);
                } catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    #endregion
    #region OraQueryRewriteGrant
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraQueryRewriteGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant {
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Global;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Query;
        public readonly OraKeyword Rewrite;

        /// <summary>
        /// Checks only query and rewrite, and the first null wins: with both null the exception
        /// names Query.
        /// </summary>
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword query, OraKeyword rewrite) {
            string __member =
                query == null ? "Query" :
                rewrite == null ? "Rewrite" :
                null;
            if (__member != null) {
                throw new System.ArgumentNullException(__member, "OraQueryRewriteGrant must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraQueryRewriteGrant(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlKeyword query, OraKeyword rewrite) : this(MemberValidation(query, rewrite) ? @global : default, query, rewrite, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraQueryRewriteGrant(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlKeyword query, OraKeyword rewrite, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(query, rewrite) ? @global : default, query, rewrite) { }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the internal one; the
        /// serializer uses it.
        /// </summary>
        protected OraQueryRewriteGrant(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlKeyword query, OraKeyword rewrite, int __filler) : base(0) {
            Global = @global;
            Query = query;
            Rewrite = rewrite;
        }

        protected OraQueryRewriteGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @global, Miberia.AnsiSql.AST.SqlKeyword query, OraKeyword rewrite) : base(ref locationInfo, false) {
            Global = @global;
            Query = query;
            Rewrite = rewrite;
        }

        /// <summary>
        /// Error-style constructors here and below assign no children: Global keeps its default
        /// Option value and Query and Rewrite stay null.
        /// </summary>
        protected OraQueryRewriteGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal OraQueryRewriteGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

        protected internal OraQueryRewriteGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected OraQueryRewriteGrant(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        protected override int AstType { get { return OraConstants.QueryRewriteGrant; } }

        /// <summary>
        /// Slot 0 is handed to the Option, which fills the slot itself whether or not a keyword is
        /// present; Query and Rewrite take slots 1 and 2, and any index outside 0..2 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
            case 0: return Global.Fill(ref slot);
            case 1: return slot.Fill(Query);
            case 2: return slot.Fill(Rewrite);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 3; } }

        #region Factory
        public const string NodeName = "QueryRewriteGrant";
        private static NodeFactory factory;

        private class NodeFactory : Zenletia.Common.AST.Factory<OraQueryRewriteGrant, Builder> {
            protected override OraQueryRewriteGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new OraQueryRewriteGrant(ref location);
            }

            protected override OraQueryRewriteGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new OraQueryRewriteGrant(text);
            }

            public override Builder CreateBuilder(OraQueryRewriteGrant node) {
                return new Builder(node);
            }
        }

        public static Zenletia.Common.AST.Factory<OraQueryRewriteGrant, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        /// <summary>
        /// The nullable flag chooses Global: null keeps the current Option, true stores the shared
        /// Keyword.Global keyword, and false stores an empty Option. For example, a node without
        /// GLOBAL copied with true gains the keyword, while copied with null it stays without.
        /// Query and Rewrite are reused unchanged.
        /// </summary>
        public OraQueryRewriteGrant
        Copy(bool? @global = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreateQueryRewriteGrant((@global.HasValue ? (@global.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)((Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Global) : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Zenletia.Common.AST.Option.Empty)) : Global), Query, Rewrite);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Global goes through the replacer as an Option, so the replacement may also be empty.
            return OraEmit.Instance.CreateQueryRewriteGrant(ctx.Apply(Global), ctx.Apply(Query), ctx.Apply(Rewrite));
        }

        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraQueryRewriteGrant> {
            private const long uniqueKey = 639276723779646372L;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraQueryRewriteGrant node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // Global is written through its own Serialize call and read back with Option.Read,
                // first in both directions to keep slot order.
                node.Global.Serialize(ctx);
                ctx.Write(node.Query);
                ctx.Write(node.Rewrite);
            }

            protected override OraQueryRewriteGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new OraQueryRewriteGrant(
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    0
                );
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraQueryRewriteGrant> {
            /// <summary>
            /// Three states: null leaves the origin's Global untouched on build, true adds the
            /// keyword and false removes it.
            /// </summary>
            private bool? @global;

            public Builder(OraQueryRewriteGrant origin = null) : base(origin) {
                // Seeds the flag only when the origin has Global, so it starts as true or null and
                // never false; building an untouched builder therefore keeps Global as it was.
                if (origin != null) {
                    if (origin.Global.HasValue) {
                        @global = origin.Global.HasValue;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.QueryRewriteGrant; } }

            public bool? Global {
                get { return @global; }
                // Every set, even to the current value, marks the builder modified.
                set {
                    @global = value;
                    SetModified();
                }
            }

            protected override OraQueryRewriteGrant BuildImpl() {
                if (Origin != null) {
                    // The flag is passed straight to Copy, so a flag set to false drops Global
                    // from the copy while Query and Rewrite come from the origin.
                    return Origin.Copy(@global, CopyTrackerToken);
                }
                try {
                    // Without an origin the flag goes to OraEmit alongside Comments; a missing
                    // member surfaces as the builder's missing-member exception.
                    return OraEmit.Instance.QueryRewriteGrant(Global, Comments);
                } catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    #endregion
    #region OraReadAnyTableGrant
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraReadAnyTableGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Read;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Any;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Table;

        internal OraReadAnyTableGrant(Miberia.AnsiSql.AST.SqlKeyword read, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table)
            : this(MemberValidation(read, any, table) ? read : null, any, table, 0) { }

        /// <summary>
        /// Names the first null in Read, Any, Table order: with any and table both null the
        /// exception names Any.
        /// </summary>
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword read, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table) {
            string __member =
                read == null ? "Read" :
                any == null ? "Any" :
                table == null ? "Table" :
                null;
            if (__member != null) {
                throw new System.ArgumentNullException(__member, "OraReadAnyTableGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the internal checked one;
        /// the serializer calls it.
        /// </summary>
        protected OraReadAnyTableGrant(Miberia.AnsiSql.AST.SqlKeyword read, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table, int __filler) : base(0) {
            Read = read;
            Any = any;
            Table = table;
        }

        internal OraReadAnyTableGrant(Miberia.AnsiSql.AST.SqlKeyword read, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(read, any, table) ? read : null, any, table) { }

        protected OraReadAnyTableGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword read, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table) : base(ref locationInfo, false) {
            Read = read;
            Any = any;
            Table = table;
        }

        /// <summary>
        /// Error-style constructors here and below leave all three children null.
        /// </summary>
        protected OraReadAnyTableGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal OraReadAnyTableGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

        protected internal OraReadAnyTableGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected OraReadAnyTableGrant(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        protected override int AstType { get { return OraConstants.ReadAnyTableGrant; } }

        /// <summary>
        /// Slots 0, 1 and 2 map to Read, Any and Table, in the same order as the serializer and
        /// Replace; indexes outside 0..2 throw ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
            case 0: return slot.Fill(Read);
            case 1: return slot.Fill(Any);
            case 2: return slot.Fill(Table);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 3; } }

        #region Factory
        public const string NodeName = "ReadAnyTableGrant";
        private static NodeFactory factory;

        private class NodeFactory : Zenletia.Common.AST.Factory<OraReadAnyTableGrant, Builder> {
            protected override OraReadAnyTableGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new OraReadAnyTableGrant(ref location);
            }

            protected override OraReadAnyTableGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new OraReadAnyTableGrant(text);
            }

            public override Builder CreateBuilder(OraReadAnyTableGrant node) {
                return new Builder(node);
            }
        }

        public static Zenletia.Common.AST.Factory<OraReadAnyTableGrant, Builder> Factory {
            get {
                // Lazily created, without a lock, on the first read.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        /// <summary>
        /// Builds a new node through OraEmit from the same three keywords and registers the copy
        /// with the optional token source.
        /// </summary>
        public OraReadAnyTableGrant
        Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreateReadAnyTableGrant(Read, Any, Table);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to each keyword in slot order and always returns a newly created
        /// node.
        /// </summary>
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return OraEmit.Instance.CreateReadAnyTableGrant(ctx.Apply(Read), ctx.Apply(Any), ctx.Apply(Table));
        }

        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraReadAnyTableGrant> {
            /// <summary>
            /// Distinct from the other two serializer keys in this file, so records of this type
            /// are told apart on read.
            /// </summary>
            private const long uniqueKey = 639276723779648629L;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraReadAnyTableGrant node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Read);
                ctx.Write(node.Any);
                ctx.Write(node.Table);
            }

            /// <summary>
            /// The three casts rely on the reads arriving in the order WriteChildren wrote them,
            /// which left-to-right argument evaluation ensures; no null check runs here.
            /// </summary>
            protected override OraReadAnyTableGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new OraReadAnyTableGrant(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    0
                );
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraReadAnyTableGrant> {
            public Builder(OraReadAnyTableGrant origin = null) : base(origin) { }

            public override int TypeId { get { return OraConstants.ReadAnyTableGrant; } }

            /// <summary>
            /// Copies the origin when one exists; otherwise requests a new node from OraEmit with
            /// Comments and converts any ArgumentNullException into the missing-member exception.
            /// </summary>
            protected override OraReadAnyTableGrant BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.ReadAnyTableGrant(Comments);
                } catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    #endregion
}
