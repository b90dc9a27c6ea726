using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
#pragma warning disable 219
using SqlAst = Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    [ExcludeFromCodeCoverage]
    public class OraTerminatedBy : OraCompound
    {
        #region Named members

        public const string NodeName = "TerminatedBy";

        public readonly OraKeyword Terminated;

        public readonly SqlAst.SqlKeyword By;

        public readonly Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> Value;

        #endregion Named members

        #region Creator

        internal OraTerminatedBy(Miberia.Ora.Sql.Ast.OraKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value)
            : this((MemberValidation(terminated, by, value) ? terminated : null), by, value, 0)
        {
        }

        private static bool MemberValidation(Miberia.Ora.Sql.Ast.OraKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value)
        {
            // Only the first null member found is reported, checked in the order Terminated, By,
            // Value. Value counts as null when the Choice holds no node, so a default Choice fails
            // here.
            string nullMemberName = terminated == null ? "Terminated" : by == null ? "By" : value.Value == null ? "Value" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "OraTerminatedBy must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating
        /// internal one. The deserializer calls it, so read members are not null-checked.
        /// </summary>
        protected OraTerminatedBy(Miberia.Ora.Sql.Ast.OraKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value, int __filler)
            : base(0)
        {
            this.Terminated = terminated;
            this.By = by;
            this.Value = value;
        }

        internal OraTerminatedBy(Miberia.Ora.Sql.Ast.OraKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(terminated, by, value) ? terminated : null, by, value)
        {
        }

        protected OraTerminatedBy(ref LocationInfo locationInfo, Miberia.Ora.Sql.Ast.OraKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value) : base(ref locationInfo, false)
        {
            this.Terminated = terminated;
            this.By = by;
            this.Value = value;
        }

        /// <summary>
        /// This constructor leaves all three members null. It is used only through the error-node
        /// paths, where isError marks the node as invalid.
        /// </summary>
        protected OraTerminatedBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion Creator

        #region Construction Helpers

        protected internal OraTerminatedBy(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// An error node built from location only, with isError set to true. Its members stay null.
        /// </summary>
        protected internal OraTerminatedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected OraTerminatedBy(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        #endregion Construction Helpers

        #region Node members

        protected override int AstType
        {
            get { return OraConstants.TerminatedBy; }
        }

        /// <summary>
        /// Slot indexes follow the declared member order: 0 for Terminated, 1 for By, 2 for Value.
        /// Any index outside 0..2 throws, and SlotCount must stay in line with these cases.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Terminated);
                case 1: return slot.Fill(this.By);
                // Value is a Choice, so it fills the slot itself from whichever of the three
                // alternatives it holds.
                case 2: return this.Value.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 3; } }
        #endregion Node members

        #region Token and child management members
        /// <summary>
        /// Serializer.Key returns this constant to identify the node type. It must stay distinct
        /// from every other serializer key.
        /// </summary>
        const long uniqueKey = 639276723778580095L;
        #endregion Token and child management members

        #region Factory

        private static NodeFactory factory;

        private class NodeFactory : Factory<OraTerminatedBy, Builder>
        {
            /// <summary>
            /// Both error-node factories give nodes without members, for input that could not be
            /// parsed into this clause.
            /// </summary>
            protected override OraTerminatedBy CreateErrorNode(ref LocationInfo location)
            {
                return new OraTerminatedBy(ref location);
            }

            protected override OraTerminatedBy CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraTerminatedBy(text);
            }

            public override Builder CreateBuilder(OraTerminatedBy node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Gets a <see cref="Factory&lt;OraTerminatedBy, Builder&gt;"/> to be used as a prototype for creating <see cref="OraTerminatedBy"/> objects.
        /// </summary>
        /// <value>
        /// A <see cref="Factory&lt;OraTerminatedBy, Builder&gt;"/>.
        /// </value>
        public static Factory<OraTerminatedBy, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion Factory

        #region Copy members
        /// <summary>
        /// Creates a new <see cref="OraTerminatedBy"/> node that is a copy of this one, except for the specified changes.
        /// </summary>
        /// <param name="value">If not null, this value will populate the <see cref="OraTerminatedBy.Value"/> property of the new node.</param>
        /// <param name="trackerTokenSource">Used to track this copy and its copied children in the original program.</param>
        /// <returns>
        /// A <see cref="OraTerminatedBy"/>.
        /// </returns>
        public OraTerminatedBy Copy(Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value = default(Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline>), Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A default Choice, whose Kind equals default, means "keep the current Value". Any
            // other Choice replaces it. Terminated and By are always carried over unchanged.
            OraTerminatedBy res = OraEmit.Instance.CreateTerminatedBy(this.Terminated, this.By, value.Kind != default ? value : this.Value);
            TrackCopy(res, trackerTokenSource);
            return res;
        }


        /// <summary>
        /// Used in tree copying operations, when an inner structure of this node may have been replaced.
        /// </summary>
        /// <param name="ctx">A <see cref="ReplacerContext"/> instance that replaces all required nodes.</param>
        /// <returns>A copy of this node if one or more children nodes are not equal to those returned by the replacer, or 'this' if no updates are required.</returns>
        /// <remarks>This method is generally invoked through the <see cref="Zenletia.Common.CoreAST.Visitor.Concrete.TreeCopier"/>.</remarks>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer first, and the emitter then builds the node
            // from the results.
            return OraEmit.Instance.CreateTerminatedBy(ctx.Apply(this.Terminated), ctx.Apply(this.By), ctx.Apply(this.Value));
        }
        #endregion Copy members

        #region Serialization
        /// <summary>
        /// The MEF Export lets the serializer infrastructure find this class by composition.
        /// Removing the attribute leaves the node type without a serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTerminatedBy>
        {
            public override long Key
            {
                get { return OraTerminatedBy.uniqueKey; }
            }

            protected override void WriteChildren(OraTerminatedBy node, SerializerContext ctx)
            {
                ctx.Write(node.Terminated);
                ctx.Write(node.By);
                node.Value.Serialize(ctx);
            }

            protected override OraTerminatedBy CreateObject(SerializerContext ctx)
            {
                // The three reads must match the order WriteChildren writes them: Terminated, By,
                // then Value. Reordering either side makes the casts fail or mix up children.
                return new OraTerminatedBy((OraKeyword)ctx.Read(), (SqlAst.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline>.Read(ctx), 0);
            }
        }
        #endregion Serialization

        #region Builder Members

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTerminatedBy>
        {
            private Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> value;
            private Zenletia.Common.AST.ChoiceBuilder<OraKeyword, OraHexadecimalString, OraDetectedNewline> valueBuilder;
            public Builder(OraTerminatedBy? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only Value needs copying, because Terminated and By are always taken from
                    // Origin when Copy runs.
                    this.value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.TerminatedBy; }
            }

            #region Builder setters and getters
            /// <summary>
            /// Gets the <see cref="ChoiceBuilder{OraKeyword, OraHexadecimalString, OraDetectedNewline}"/> for the owned node in the <see cref="Value"/> property.
            /// </summary>
            public Zenletia.Common.AST.ChoiceBuilder<OraKeyword, OraHexadecimalString, OraDetectedNewline> ValueBuilder
            {
                // On first access the choice builder is made from the current value. It is cached
                // until Value is set again.
                get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value)); }
            }
            /// <summary>
            /// Gets and sets the node corresponding to this builder's <see cref="OraTerminatedBy.Value"/>.
            /// </summary>
            public Zenletia.Common.AST.Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline> Value
            {
                get { return this.value; }
                set
                {
                    // The null check applies only without an Origin. With an Origin, a default
                    // Choice reaches Copy, which treats it as "keep the origin's Value".
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), "Value value can't be null.");
                    this.value = value;
                    SetModified();
                    // This drops any ValueBuilder made from the earlier value. Otherwise BuildImpl
                    // would build the stale choice and overwrite what was just set.
                    this.valueBuilder = null;
                }
            }
            #endregion Builder setters and getters

            protected override OraTerminatedBy BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(valueBuilder != null ? this.value = valueBuilder.Build() : this.value, CopyTrackerToken);

                try { return OraEmit.Instance.TerminatedBy(valueBuilder != null ? this.value = valueBuilder.Build() : this.value, Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        #endregion Builder Members
    }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    [ExcludeFromCodeCoverage]
    public class OraVersionClause : OraCompound, IOraOpaqueFormat
    {
        #region Named members

        public const string NodeName = "VersionClause";

        public readonly SqlAst.SqlKeyword Version;

        public readonly Zenletia.Common.AST.Option<SqlAst.SqlOperator> Equal;

        public readonly IOraVersionOption VersionOption;

        #endregion Named members

        #region Creator

        internal OraVersionClause(SqlAst.SqlKeyword version, Zenletia.Common.AST.Option<SqlAst.SqlOperator> equal, IOraVersionOption versionOption)
            : this((MemberValidation(version, versionOption) ? version : null), equal, versionOption, 0)
        {
        }

        private static bool MemberValidation(SqlAst.SqlKeyword version, IOraVersionOption versionOption)
        {
            // Equal is not checked because an empty Option is legal; the equals sign is optional.
            // Version is reported before VersionOption.
            string nullMemberName = version == null ? "Version" : versionOption == null ? "VersionOption" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "OraVersionClause must not contain null members.");
            return true;
        }

        protected OraVersionClause(SqlAst.SqlKeyword version, Zenletia.Common.AST.Option<SqlAst.SqlOperator> equal, IOraVersionOption versionOption, int __filler)
            : base(0)
        {
            this.Version = version;
            this.Equal = equal;
            this.VersionOption = versionOption;
        }

        internal OraVersionClause(SqlAst.SqlKeyword version, Zenletia.Common.AST.Option<SqlAst.SqlOperator> equal, IOraVersionOption versionOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(version, versionOption) ? version : null, equal, versionOption)
        {
        }

        protected OraVersionClause(ref LocationInfo locationInfo, SqlAst.SqlKeyword version, Zenletia.Common.AST.Option<SqlAst.SqlOperator> equal, IOraVersionOption versionOption) : base(ref locationInfo, false)
        {
            this.Version = version;
            this.Equal = equal;
            this.VersionOption = versionOption;
        }

        protected OraVersionClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion Creator

        #region Construction Helpers

        protected internal OraVersionClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        protected internal OraVersionClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected OraVersionClause(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        #endregion Construction Helpers

        #region Node members

        protected override int AstType
        {
            get { return OraConstants.VersionClause; }
        }

        /// <summary>
        /// The slot order is Version, Equal, VersionOption. The optional Equal fills its own slot,
        /// whether it is empty or present.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Version);
                case 1: return this.Equal.Fill(ref slot);
                case 2: return slot.Fill(this.VersionOption);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 3; } }
        #endregion Node members

        #region Token and child management members
        /// <summary>
        /// Serializer.Key returns this constant. It must stay distinct from every other serializer
        /// key, including OraTerminatedBy's.
        /// </summary>
        const long uniqueKey = 639276723778581477L;
        #endregion Token and child management members

        #region Factory

        private static NodeFactory factory;

        private class NodeFactory : Factory<OraVersionClause, Builder>
        {
            protected override OraVersionClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraVersionClause(ref location);
            }

            protected override OraVersionClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraVersionClause(text);
            }

            public override Builder CreateBuilder(OraVersionClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Gets a <see cref="Factory&lt;OraVersionClause, Builder&gt;"/> to be used as a prototype for creating <see cref="OraVersionClause"/> objects.
        /// </summary>
        /// <value>
        /// A <see cref="Factory&lt;OraVersionClause, Builder&gt;"/>.
        /// </value>
        public static Factory<OraVersionClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion Factory

        #region Copy members
        /// <summary>
        /// Creates a new <see cref="OraVersionClause"/> node that is a copy of this one, except for the specified changes.
        /// </summary>
        /// <param name="equal">If not null, this value will populate the <see cref="OraVersionClause.Equal"/> property of the new node.</param>
        /// <param name="versionOption">If not null, this value will populate the <see cref="OraVersionClause.VersionOption"/> property of the new node.</param>
        /// <param name="trackerTokenSource">Used to track this copy and its copied children in the original program.</param>
        /// <returns>
        /// A <see cref="OraVersionClause"/>.
        /// </returns>
        public OraVersionClause Copy(bool? equal = null, IOraVersionOption? versionOption = null, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Three-way Equal: null keeps this.Equal, true creates an Equal operator option, and
            // false gives an empty option. A caller can remove the equals sign only by passing
            // false.
            OraVersionClause res = OraEmit.Instance.CreateVersionClause(this.Version, equal.HasValue ? (equal.Value ? (Zenletia.Common.AST.Option<SqlAst.SqlOperator>)(SqlAst.SqlOperator)SqlAst.Operator.Equal : Zenletia.Common.AST.Option.Empty) : this.Equal, versionOption ?? this.VersionOption);
            TrackCopy(res, trackerTokenSource);
            return res;
        }


        /// <summary>
        /// Used in tree copying operations, when an inner structure of this node may have been replaced.
        /// </summary>
        /// <param name="ctx">A <see cref="ReplacerContext"/> instance that replaces all required nodes.</param>
        /// <returns>A copy of this node if one or more children nodes are not equal to those returned by the replacer, or 'this' if no updates are required.</returns>
        /// <remarks>This method is generally invoked through the <see cref="Zenletia.Common.CoreAST.Visitor.Concrete.TreeCopier"/>.</remarks>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to each member with its static type. An empty Equal option
            // passes through as an Option.
            return OraEmit.Instance.CreateVersionClause(ctx.Apply<SqlAst.SqlKeyword>(this.Version), ctx.Apply<SqlAst.SqlOperator>(this.Equal), ctx.Apply<IOraVersionOption>(this.VersionOption));
        }
        #endregion Copy members

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraVersionClause>
        {
            public override long Key
            {
                get { return OraVersionClause.uniqueKey; }
            }

            protected override void WriteChildren(OraVersionClause node, SerializerContext ctx)
            {
                ctx.Write(node.Version);
                node.Equal.Serialize(ctx);
                ctx.Write(node.VersionOption);
            }

            protected override OraVersionClause CreateObject(SerializerContext ctx)
            {
                // The read order must match WriteChildren: Version, the Equal option, then
                // VersionOption. This uses the unchecked overload, so null members are not
                // rejected on read.
                return new OraVersionClause((SqlAst.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlAst.SqlOperator>.Read(ctx), (IOraVersionOption)ctx.Read(), 0);
            }
        }
        #endregion Serialization

        #region Builder Members

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraVersionClause>
        {
            private bool? equal;
            private Zenletia.Common.AST.BaseBuilder.Member<IOraVersionOption> versionOption;
            public Builder(OraVersionClause? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Equal.HasValue)
                        this.equal = origin.Equal.HasValue;
                    versionOption.Value = origin.VersionOption;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.VersionClause; }
            }
            public bool? Equal
            {
                get { return this.equal; }
                // Setting Equal to null marks the builder as modified, but it leaves an origin's
                // equals sign unchanged at build.
                set { this.equal = value; SetModified(); }
            }

            #region Builder setters and getters
            /// <summary>
            /// Gets and sets the node corresponding to this builder's <see cref="OraVersionClause.VersionOption"/>.
            /// </summary>
            public IOraVersionOption VersionOption
            {
                get { return this.versionOption.Value; }
                // Null is rejected at once, so a builder cannot hold a null VersionOption.
                set { this.versionOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "VersionOption value can't be null."), this); }
            }

            /// <summary>
            /// Gets a <see cref="IBuilder&lt;IOraVersionOption&gt;"/> that can be used to modify the node corresponding to this builder's <see cref="VersionOption"/>.
            /// If the owned node's current kind does not have the type <typeparamref name="TNode"/>, the result builder will be reset to contain <paramref name="factory"/>.CreateErrorNode().
            /// </summary>
            /// <typeparam name="TNode">The specified node kind, which must be a derived type of the owned node's static type.</typeparam>
            /// <typeparam name="TBuilder">The builder that is associated with <typeparamref name="TNode"/>.</typeparam>
            /// <param name="factory">If the owned node's current kind does not have the type <typeparamref name="TNode"/>, the result builder is created using this <see cref="IBuilderFactory{TNode, TBuilder}"/>.</param>
            /// <returns>
            /// A <see cref="IBuilder&lt;IOraVersionOption&gt;"/>.
            /// </returns>
            public TBuilder GetVersionOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, IOraVersionOption where TBuilder : BaseBuilder,IAstBuilder<TNode>
            {
                return GetBuilder<IOraVersionOption, TNode, TBuilder>(factory, ref this.versionOption);
            }
            /// <summary>
            /// Sets the node corresponding to this builder's <see cref="VersionOption"/>, from an existing <see cref="IAstBuilder&lt;TNode&gt;"/>.
            /// </summary>
            /// <typeparam name="TNode">The specified node kind, which must be a derived type of the owned node's static type.</typeparam>
            /// <param name="builder">A <see cref="IAstBuilder&lt;TNode&gt;"/> to assign to the <see cref="OraVersionClause.VersionOption"/> property.</param>
            public void SetVersionOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, IOraVersionOption
            {
                 this.versionOption.SetBuilder(builder, this);
            }
            public MemberProxy<IOraVersionOption> GetVersionOptionSlot()
            {
                // The static lambda returns a ref to the versionOption field. The proxy reads and
                // writes the builder's own member directly.
                return CreateMemberProxy<Builder, IOraVersionOption>(this, static builder => ref builder.versionOption);
            }
            #endregion Builder setters and getters

            protected override OraVersionClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(equal, this.versionOption.GetValue(), CopyTrackerToken);

                // Without an Origin, VersionOption must already be set. Otherwise the emitter's
                // ArgumentNullException becomes a missing-member error.
                try { return OraEmit.Instance.VersionClause(this.versionOption.GetValue(), equal, Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        #endregion Builder Members
    }
}
#pragma warning restore 219
