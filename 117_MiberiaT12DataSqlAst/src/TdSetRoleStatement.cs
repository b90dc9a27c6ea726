/*
 * Defines the two concrete option nodes of a SET ROLE syntax tree, one holding a keyword child and
 * one holding a name child, over an abstract base whose constructors only forward to TdCompound.
 * Each node is immutable: validating internal constructors reject a null child and then chain to a
 * filler-tagged constructor that stores it, while error constructors build placeholder nodes from
 * a location or raw text with no child. Tree walkers read the child through GetSlot and SlotCount.
 * Replace and Copy rebuild nodes through TdEmit, and a MEF-exported Serializer writes the child
 * and reads it back. A nested Builder collects a child value and builds a node, either by copying
 * an origin node or by calling TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [SuppressMessage("Microsoft.MaintainabilityRules", "SA1401", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405", Justification = "Generated Code.")]
    public partial class TdSetRoleKeyword : TdSetRoleOption
    {
        /// <summary>
        /// Hides the inherited NodeName so this node type reports its own name.
        /// </summary>
        public new const string NodeName = "SetRoleKeyword";

        /// <summary>
        /// The single child. It is non-null whenever a validating constructor built the node;
        /// error-node constructors leave it null.
        /// </summary>
        public readonly TdSetRoleValuesKeyword Keyword;

        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Validation runs inside the constructor-chain argument, so a null keyword throws before
        /// any base constructor executes. The conditional never yields null, because
        /// MemberValidation either throws or returns true. The trailing 0 selects the storing
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetRoleKeyword(TdSetRoleValuesKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null,
                   0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdSetRoleValuesKeyword keyword) {
            // Holds the parameter name to report, or null when the member is present, so the
            // exception names the missing member.
            string argumentException;
            if (keyword == null) argumentException = "Keyword";
            else argumentException = null;
            if (argumentException != null)
                throw new ArgumentNullException(argumentException, "TdSetRoleKeyword must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the child without validation; the unused int parameter only keeps this overload
        /// apart from the validating one that takes the same child type. The Serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetRoleKeyword(TdSetRoleValuesKeyword keyword,
                                   int __filler)
            : base(0) {
            this.Keyword = keyword;
        }

        /// <summary>
        /// Same validation as the plain validating constructor, but the node also carries the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetRoleKeyword(TdSetRoleValuesKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        /// <summary>
        /// Passes isError false to the base, so nodes built here are not error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetRoleKeyword(ref LocationInfo locationInfo, TdSetRoleValuesKeyword keyword)
            : base(ref locationInfo, false) {
            this.Keyword = keyword;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself; Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetRoleKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Error node built from raw text atoms; Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetRoleKeyword(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Error node for a location only: the true flag marks it as an error, and Keyword stays
        /// null. NodeFactory uses this overload and the text one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetRoleKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetRoleKeyword(PlainAtom node)
            : base(node) {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType {
            // Same type id as the Builder's TypeId, so parsed and built nodes report the same
            // kind.
            get { return TdConstants.SetRoleKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is the only child and any other index throws, so SlotCount must stay at 1
            // while this switch has one case.
            switch (index) {
                case 0: return slot.Fill(this.Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdSetRoleKeyword, Builder> Factory {
            // The null-coalescing assignment creates the NodeFactory on the first call and returns
            // the cached one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a new node through TdEmit rather than a constructor. A null argument keeps the
        /// current Keyword, so Copy() with no arguments yields a node with the same child, which
        /// TrackCopy then links to this one using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetRoleKeyword Copy(
               TdSetRoleValuesKeyword keyword = null,
               ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var node = TdEmit.Instance.CreateSetRoleKeyword(keyword ?? (TdSetRoleValuesKeyword)this.Keyword);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Rebuilds the node from the replacer's result for the child, so a substitution under
            // Keyword produces a new parent instead of changing this one.
            return TdEmit.Instance.CreateSetRoleKeyword(
                ctx.Apply(this.Keyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetRoleKeyword, Builder> {
            /// <summary>
            /// Both overrides return error nodes with no child, built through the protected
            /// internal constructors.
            /// </summary>
            protected override TdSetRoleKeyword CreateErrorNode(ref LocationInfo location) {
                return new TdSetRoleKeyword(ref location);
            }

            protected override TdSetRoleKeyword CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdSetRoleKeyword(text);
            }

            /// <summary>
            /// Wraps an existing node in a Builder whose Origin is that node, so building copies
            /// it.
            /// </summary>
            public override Builder CreateBuilder(TdSetRoleKeyword node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSetRoleKeyword> {
            /// <summary>
            /// Fixed key returned by Key to identify this node type to the serialization framework.
            /// </summary>
            private const long uniqueKey = 639276723624439846;

            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdSetRoleKeyword node, SerializerContext ctx) {
                // Writes the single child; CreateObject reads it back with one Read call.
                ctx.Write(node.Keyword);
            }

            protected override TdSetRoleKeyword CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so MemberValidation does not run on the value read,
                // and the node is built without LocationInfo.
                return new TdSetRoleKeyword(
                       (TdSetRoleValuesKeyword)ctx.Read(), 0);
            }
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405", Justification = "Generated Code.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSetRoleKeyword> {
            /// <summary>
            /// A plain field rather than BaseBuilder.Member, so this builder offers no
            /// nested-builder access for the keyword.
            /// </summary>
            TdSetRoleValuesKeyword keyword;

            public Builder(TdSetRoleKeyword origin = null)
                : base(origin)
            {
                // Without an origin the keyword starts null.
                if (origin == null)
                    return;
                this.keyword = origin.Keyword;
            }
            public override int TypeId {
                get { return TdConstants.SetRoleKeyword; }
            }

            public TdSetRoleValuesKeyword Keyword {
                get { return this.keyword; }
                set
                {
                    // Null is rejected only when the builder has no origin. With an origin a null
                    // value is accepted, and Copy in BuildImpl then falls back to the origin's
                    // Keyword.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    this.keyword = value;
                    // Marks the builder as modified on every assignment, including one that stores
                    // the same value.
                    this.SetModified();
                }
            }

            protected override TdSetRoleKeyword BuildImpl()
            {

                // With an origin, building is a Copy that keeps the origin's Keyword when none is
                // set and records the copy under this builder's tracker token.
                if (this.Origin != null)
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);

                // An ArgumentNullException from TdEmit is rethrown as the builder's missing-member
                // exception built by GetMissingMemberException.
                try
                {

                    return TdEmit.Instance.SetRoleKeyword(this.keyword);

                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }

    [SuppressMessage("Microsoft.MaintainabilityRules", "SA1401", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405", Justification = "Generated Code.")]
    public partial class TdSetRoleName : TdSetRoleOption
    {
        public new const string NodeName = "SetRoleName";

        /// <summary>
        /// The single child. It is null only in nodes built by the error constructors.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName Name;

        private static NodeFactory factory;

        /// <summary>
        /// Same validate-then-chain pattern as TdSetRoleKeyword: a null name throws before the base
        /// constructor runs, and the trailing 0 picks the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetRoleName(Miberia.AnsiSql.AST.SqlName name)
            : this(MemberValidation(name) ? name : null,
                   0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName name) {
            string argumentException;
            if (name == null) argumentException = "Name";
            else argumentException = null;
            if (argumentException != null)
                throw new ArgumentNullException(argumentException, "TdSetRoleName must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the name without validation; the Serializer relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetRoleName(Miberia.AnsiSql.AST.SqlName name,
                                int __filler)
            : base(0) {
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal TdSetRoleName(Miberia.AnsiSql.AST.SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        /// <summary>
        /// isError false: a located, valid node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetRoleName(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName name)
            : base(ref locationInfo, false) {
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdSetRoleName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSetRoleName(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Location-only error node; Name stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetRoleName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetRoleName(PlainAtom node)
            : base(node) {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TdConstants.SetRoleName; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                // The only slot; keep in step with SlotCount.
                case 0: return slot.Fill(this.Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdSetRoleName, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TdSetRoleName Copy(
               Miberia.AnsiSql.AST.SqlName name = null,
               ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            // A null argument keeps the current Name, so the Builder can pass its member value
            // unchanged when it builds from an origin.
            var node = TdEmit.Instance.CreateSetRoleName(name ?? this.Name);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to Name and emits a fresh node.
            return TdEmit.Instance.CreateSetRoleName(
                ctx.Apply(this.Name));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetRoleName, Builder> {
            protected override TdSetRoleName CreateErrorNode(ref LocationInfo location) {
                return new TdSetRoleName(ref location);
            }

            protected override TdSetRoleName CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdSetRoleName(text);
            }

            public override Builder CreateBuilder(TdSetRoleName node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSetRoleName> {
            private const long uniqueKey = 639276723624440773;

            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdSetRoleName node, SerializerContext ctx) {
                // One child written, matched by one Read in CreateObject.
                ctx.Write(node.Name);
            }

            protected override TdSetRoleName CreateObject(SerializerContext ctx) {
                // The filler constructor skips MemberValidation for the value read.
                return new TdSetRoleName(
                       (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118", Justification = "Generated Code.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405", Justification = "Generated Code.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSetRoleName> {
            /// <summary>
            /// A Member wrapper that accepts either a value or a nested builder for the name,
            /// unlike the plain field in the keyword builder.
            /// </summary>
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;

            public Builder(TdSetRoleName origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                // Seeds the member from the origin so an untouched builder rebuilds the same name.
                this.name.Value = origin.Name;
            }
            public override int TypeId {
                get { return TdConstants.SetRoleName; }
            }

            public Miberia.AnsiSql.AST.SqlName Name {
                get { return this.name.Value; }
                // Throws on null whether or not an origin exists, so unlike
                // TdSetRoleKeyword.Builder the name cannot be cleared through this setter.
                // SetValue also receives this builder.
                set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// Passes the member by reference, so GetBuilder can update what the member holds.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                // Stores the given builder in the name member in place of a plain value.
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                // The proxy reaches the member through a ref-returning lambda, so reads and writes
                // act on this builder's field itself.
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.name);
            }
            protected override TdSetRoleName BuildImpl()
            {

                // With an origin, the member's value goes to Copy, which keeps the origin's Name
                // if that value is null.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);

                try
                {

                    // Without an origin the node comes from TdEmit, and an ArgumentNullException
                    // from it is converted below.
                    return TdEmit.Instance.SetRoleName(this.name.GetValue());

                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }

    [SuppressMessage("Microsoft.MaintainabilityRules", "SA1401", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118", Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405", Justification = "Generated Code.")]
    public abstract partial class TdSetRoleOption : TdCompound
    {
        /// <summary>
        /// Abstract base for both option nodes. It has no members, and each constructor forwards
        /// its arguments to TdCompound.
        /// </summary>
        public new const string NodeName = "SetRoleOption";

        /// <summary>
        /// Filler-tagged constructor that the concrete nodes' storing constructors chain to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetRoleOption(int __filler)
            : base(0) {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetRoleOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetRoleOption(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// The location-only constructor always passes true, marking an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetRoleOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetRoleOption(PlainAtom node)
            : base(node) {
        }
    }
}
