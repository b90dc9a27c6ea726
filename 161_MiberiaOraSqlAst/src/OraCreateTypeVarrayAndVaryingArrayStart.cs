/*
 * Defines two immutable syntax-tree node types for the start of an Oracle CREATE TYPE varray
 * clause. The outer node holds either a keyword or the inner node, then a left parenthesis, a size
 * literal and a right parenthesis; the inner node holds an optional keyword followed by a required
 * keyword. Both node types reject null members in their internal constructors, expose their
 * children by slot index, and make altered copies through OraEmit.Instance. Each serializes its
 * children in a fixed order and reads them back in that order. Each also offers a Builder that
 * copies an origin node when it has one and otherwise creates a fresh node through OraEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node with four children in the fixed order VarrayStart, Lpar, SizeLimit, Rpar; GetSlot,
    /// Replace and the serializer all walk them in this same order.
    /// </summary>
    public class OraCreateTypeVarrayStart
        : OraCompound {
        /// <summary>
        /// Holds one of the two alternatives; a choice whose Value is null counts as missing and is
        /// rejected by MemberValidation.
        /// </summary>
        public readonly Choice<OraKeyword,
            OraCreateTypeVaryingArrayStart> VarrayStart;

        public readonly SqlPunctuator Lpar;

        public readonly SqlLiteral SizeLimit;

        public readonly SqlPunctuator Rpar;

        public const string NodeName = "CreateTypeVarrayStart";


        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so it identifies this node type in serialized data and must
        /// differ from the inner node's key.
        /// </summary>
        const long uniqueKey = 639276723779073600L;

        /// <summary>
        /// Checks members in declaration order and names only the first null one; for example, with
        /// lpar and rpar both null the exception names "Lpar". It returns true so that it can run
        /// inside a constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Choice<OraKeyword,
            OraCreateTypeVaryingArrayStart> varrayStart,    SqlPunctuator lpar,    SqlLiteral sizeLimit,    SqlPunctuator rpar) {
            var memberName =
                varrayStart.Value == null ? "VarrayStart" :
                lpar == null ? "Lpar" :
                sizeLimit == null ? "SizeLimit" :
                rpar == null ? "Rpar" :
                null;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "OraCreateTypeVarrayStart must not contain null members.");

            return true;
        }

        /// <summary>
        /// The ternary only forces validation to run before chaining; MemberValidation either
        /// returns true or throws, so the default branch is never taken, and the trailing 0 selects
        /// the overload that only assigns fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeVarrayStart(Choice<OraKeyword,
            OraCreateTypeVaryingArrayStart> varrayStart, SqlPunctuator lpar, SqlLiteral sizeLimit, SqlPunctuator rpar) : this(MemberValidation(varrayStart, lpar, sizeLimit, rpar) ? varrayStart : default, lpar, sizeLimit, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraCreateTypeVarrayStart(Choice<OraKeyword,
            OraCreateTypeVaryingArrayStart> varrayStart, SqlPunctuator lpar, SqlLiteral sizeLimit, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(varrayStart, lpar, sizeLimit, rpar) ? varrayStart : default, lpar, sizeLimit, rpar) { }

        /// <summary>
        /// The __filler parameter only tells this overload apart from the others; it assigns
        /// without validating, which is also how Serializer.CreateObject builds nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVarrayStart(Choice<OraKeyword,
            OraCreateTypeVaryingArrayStart> varrayStart,    SqlPunctuator lpar,    SqlLiteral sizeLimit,    SqlPunctuator rpar, int __filler): base(0) {
            this.VarrayStart = varrayStart;
            this.Lpar = lpar;
            this.SizeLimit = sizeLimit;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same assignment as the filler overload, but it records source location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVarrayStart(ref LocationInfo locationInfo, Choice<OraKeyword,
            OraCreateTypeVaryingArrayStart> varrayStart,    SqlPunctuator lpar,    SqlLiteral sizeLimit,    SqlPunctuator rpar)
            : base(ref locationInfo, false) {
            this.VarrayStart = varrayStart;
            this.Lpar = lpar;
            this.SizeLimit = sizeLimit;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVarrayStart(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage()]
        protected internal OraCreateTypeVarrayStart(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Location-only constructor that marks the node as an error; NodeFactory.CreateErrorNode
        /// uses it when no members are available.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraCreateTypeVarrayStart(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVarrayStart(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType { get { return OraConstants.CreateTypeVarrayStart; } }

        /// <summary>
        /// Maps index 0 to 3 onto the children; slot 0 is filled by the choice itself, since only
        /// the choice knows which alternative it holds. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return VarrayStart.Fill(ref slot);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(SizeLimit);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// The shared NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<OraCreateTypeVarrayStart, OraCreateTypeVarrayStart.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// An empty choice (Kind Empty, the default) or a null sizeLimit means "keep the current
        /// value", so Copy cannot clear a member; Lpar and Rpar are always reused. For example,
        /// Copy(sizeLimit: x) keeps VarrayStart, Lpar and Rpar and replaces only the literal.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraCreateTypeVarrayStart Copy(Choice<OraKeyword,
            OraCreateTypeVaryingArrayStart> varrayStart = default,    SqlLiteral sizeLimit = null,
            ICopyTrackerTokenSource? trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateCreateTypeVarrayStart(varrayStart.Kind == ChoiceKind.Empty ? VarrayStart : varrayStart, Lpar, sizeLimit == null ? SizeLimit : sizeLimit, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node by passing each child through the replacer context in slot order and
        /// creating a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateCreateTypeVarrayStart(
                ctx.Apply<OraKeyword,
                OraCreateTypeVaryingArrayStart>(VarrayStart),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlLiteral>(SizeLimit),
                ctx.Apply<SqlPunctuator>(Rpar)
            );
        }

        [ExcludeFromCodeCoverage()]
        class NodeFactory : Factory<OraCreateTypeVarrayStart, Builder> {
            protected override OraCreateTypeVarrayStart CreateErrorNode(ref LocationInfo location) { return new OraCreateTypeVarrayStart(ref location); }

            protected override OraCreateTypeVarrayStart CreateErrorNode(Sequence<PlainAtom> text) { return new OraCreateTypeVarrayStart(text); }

            public override Builder CreateBuilder(OraCreateTypeVarrayStart node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeVarrayStart> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraCreateTypeVarrayStart node, SerializerContext ctx) {
                node.VarrayStart.Serialize(ctx);
                ctx.Write(node.Lpar);
                ctx.Write(node.SizeLimit);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the children back in write order and uses the filler constructor, so
            /// deserialized members are not null-checked.
            /// </summary>
            protected override OraCreateTypeVarrayStart CreateObject(SerializerContext ctx) {
                return new OraCreateTypeVarrayStart(
                    Choice<OraKeyword,
                        OraCreateTypeVaryingArrayStart>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                0);
            }
        }

        /// <summary>
        /// Only VarrayStart and SizeLimit are editable; the parentheses come from the origin on
        /// copy, and on fresh creation they are not passed to OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder
            : CompoundBuilder<OraCreateTypeVarrayStart> {

            Choice<OraKeyword,
                OraCreateTypeVaryingArrayStart> varrayStart;
            /// <summary>
            /// Created lazily from the current choice; the VarrayStart setter discards it so that
            /// edits made through it cannot override a newly set value.
            /// </summary>
            ChoiceBuilder<OraKeyword,
                OraCreateTypeVaryingArrayStart> varrayStartBuilder;
            SqlLiteral sizeLimit;

            public Builder(OraCreateTypeVarrayStart? origin = null)
                : base(origin) {
                if (origin != null) {
                    this.varrayStart = origin.VarrayStart;
                    this.sizeLimit = origin.SizeLimit;
                }
            }

            public override int TypeId { get { return OraConstants.CreateTypeVarrayStart; } }

            public ChoiceBuilder<OraKeyword,
                OraCreateTypeVaryingArrayStart> VarrayStartBuilder {
                get { return varrayStartBuilder ?? (varrayStartBuilder = CreateChoiceBuilder(varrayStart)); }
            }

            public Choice<OraKeyword,
                OraCreateTypeVaryingArrayStart> VarrayStart {
                get { return this.varrayStart; }
                set {
                    // Null is rejected only when building from scratch; with an Origin, an empty
                    // value is allowed and Copy then keeps the origin's member.
                    if (Origin == null && value.Value == null) throw new ArgumentNullException("value", "VarrayStart value can't be null.");
                    this.varrayStart = value; SetModified();
                    this.varrayStartBuilder = null;
                }
            }

            public SqlLiteral SizeLimit {
                get { return this.sizeLimit; }
                set {
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "SizeLimit value can't be null.");
                    this.sizeLimit = value; this.SetModified();
                }
            }

            /// <summary>
            /// When the choice builder was used, its result is built and stored back into
            /// varrayStart before use. With an Origin the node is copied; otherwise it is created
            /// through OraEmit, and a missing member surfaces as an ArgumentNullException that
            /// GetMissingMemberException converts.
            /// </summary>
            protected override OraCreateTypeVarrayStart BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(varrayStartBuilder != null ? (varrayStart = varrayStartBuilder.Build()) : varrayStart,
                                       sizeLimit,
                                       CopyTrackerToken);

                try {
                    return OraEmit.Instance.CreateTypeVarrayStart(
                        varrayStartBuilder != null ? (varrayStart = varrayStartBuilder.Build()) : varrayStart,
                        sizeLimit,
                        Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Node with two children: an optional keyword in slot 0 and a required keyword in slot 1.
    /// </summary>
    public class OraCreateTypeVaryingArrayStart
        : OraCompound {
        /// <summary>
        /// May be empty; MemberValidation does not check it.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlKeyword> Varying;

        public readonly SqlKeyword Array;

        public const string NodeName = "CreateTypeVaryingArrayStart";


        private static NodeFactory factory;
        const long uniqueKey = 639276723779075561L;

        /// <summary>
        /// Only Array is required, so this is the only member checked.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword array) {
            var memberName =
                array == null ? "Array" :
                null;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "OraCreateTypeVaryingArrayStart must not contain null members.");

            return true;
        }

        /// <summary>
        /// The ternary exists only to run validation before chaining; the trailing 0 selects the
        /// overload that only assigns fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeVaryingArrayStart(Zenletia.Common.AST.Option<SqlKeyword> varying, SqlKeyword array) : this(MemberValidation(array) ? varying : default, array, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraCreateTypeVaryingArrayStart(Zenletia.Common.AST.Option<SqlKeyword> varying, SqlKeyword array, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(array) ? varying : default, array) { }

        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVaryingArrayStart(Zenletia.Common.AST.Option<SqlKeyword> varying,    SqlKeyword array, int __filler): base(0) {
            this.Varying = varying;
            this.Array = array;
        }

        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVaryingArrayStart(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlKeyword> varying,    SqlKeyword array)
            : base(ref locationInfo, false) {
            this.Varying = varying;
            this.Array = array;
        }

        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVaryingArrayStart(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage()]
        protected internal OraCreateTypeVaryingArrayStart(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage()]
        protected internal OraCreateTypeVaryingArrayStart(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage()]
        protected OraCreateTypeVaryingArrayStart(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType { get { return OraConstants.CreateTypeVaryingArrayStart; } }

        /// <summary>
        /// Slot 0 is filled by the Option itself, which handles the empty case; slot 1 holds Array,
        /// and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return Varying.Fill(ref slot);
                case 1: return slot.Fill(Array);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage()]
        public static Factory<OraCreateTypeVaryingArrayStart, OraCreateTypeVaryingArrayStart.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// varying is three-state: null keeps the current Varying, true sets the shared
        /// Keyword.Varying keyword, and false empties it. Array is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraCreateTypeVaryingArrayStart Copy(bool? varying = null,
            ICopyTrackerTokenSource? trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateCreateTypeVaryingArrayStart(varying.HasValue ? (varying.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Varying : (Zenletia.Common.AST.Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty) : Varying, Array);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer context to both children in slot order and creates a new node
            // from the results.
            return OraEmit.Instance.CreateCreateTypeVaryingArrayStart(
                ctx.Apply<SqlKeyword>(Varying),
                ctx.Apply<SqlKeyword>(Array)
            );
        }

        [ExcludeFromCodeCoverage()]
        class NodeFactory : Factory<OraCreateTypeVaryingArrayStart, Builder> {
            protected override OraCreateTypeVaryingArrayStart CreateErrorNode(ref LocationInfo location) { return new OraCreateTypeVaryingArrayStart(ref location); }

            protected override OraCreateTypeVaryingArrayStart CreateErrorNode(Sequence<PlainAtom> text) { return new OraCreateTypeVaryingArrayStart(text); }

            public override Builder CreateBuilder(OraCreateTypeVaryingArrayStart node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeVaryingArrayStart> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Varying through Option.Serialize so that an empty option is recorded as well;
            /// the order must match CreateObject.
            /// </summary>
            protected override void WriteChildren(OraCreateTypeVaryingArrayStart node, SerializerContext ctx) {
                node.Varying.Serialize(ctx);
                ctx.Write(node.Array);
            }

            /// <summary>
            /// Reads the children back in write order into the filler constructor, which skips the
            /// Array null check.
            /// </summary>
            protected override OraCreateTypeVaryingArrayStart CreateObject(SerializerContext ctx) {
                return new OraCreateTypeVaryingArrayStart(
                    Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                0);
            }
        }

        /// <summary>
        /// Exposes only the presence of Varying as a bool?; Array is not editable and always comes
        /// from the origin on copy.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder
            : CompoundBuilder<OraCreateTypeVaryingArrayStart> {

            bool? varying;

            public Builder(OraCreateTypeVaryingArrayStart? origin = null)
                : base(origin) {
                if (origin != null) {
                    // Stores HasValue, so varying becomes true when the origin has the keyword and
                    // stays null otherwise, never false; either way Copy ends up with the origin's
                    // state unless the property is set.
                    if (origin.Varying.HasValue) this.varying = origin.Varying.HasValue;
                }
            }

            public override int TypeId { get { return OraConstants.CreateTypeVaryingArrayStart; } }

            /// <summary>
            /// Setting null means "unchanged" when copying an origin; any value marks the builder
            /// as modified.
            /// </summary>
            public bool? Varying {
                get { return this.varying; }
                set {
                    this.varying = value; SetModified();
                }
            }

            /// <summary>
            /// With an Origin the node is copied with the three-state varying. Otherwise varying
            /// and the comments go to OraEmit, and a missing member surfaces as an
            /// ArgumentNullException that GetMissingMemberException converts.
            /// </summary>
            protected override OraCreateTypeVaryingArrayStart BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(varying,
                                       CopyTrackerToken);

                try {
                    return OraEmit.Instance.CreateTypeVaryingArrayStart(
                        varying,
                        Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
