/*
 * Defines two immutable syntax-tree node types for Oracle SQL: a parenthesized LOB subpartition
 * entry and an access-parameters clause. Both follow the same pattern. Each node keeps its child
 * tokens and sequences in readonly fields and checks them for null before construction. It exposes
 * them to generic traversal through numbered slots, and rebuilds itself through OraEmit when
 * copied or when a replacer rewrites its children. A nested serializer writes the children in slot
 * order and reads them back in that order. A nested Builder changes only the editable members,
 * using Copy when it has an origin node and the emitter when it builds from scratch.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node for one subpartition entry: opening punctuator, keyword, name, a sequence of property
    /// items, and closing punctuator. This member order is repeated in the slots, the serializer,
    /// Copy and the replacer, so a change to one must be made in all of them.
    /// </summary>
    public class OraLobSubpartition : OraCompound
    {
        #region Constructors
        /// <summary>
        /// Runs MemberValidation inside the constructor initializer because a chained constructor
        /// call cannot be preceded by statements. When every member is set, the conditional passes
        /// lpar through. Otherwise the throw fires first, so the null branch is never reached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLobSubpartition(SqlPunctuator lpar, OraKeyword subpartition, SqlName subpartitionName, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items, SqlPunctuator rpar)
            : this(MemberValidation(lpar, subpartition, subpartitionName, items, rpar) ? lpar : null, subpartition, subpartitionName, items, rpar, 0)
        {
        }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one. For example, if
        /// both Subpartition and Items are null, the exception names "Subpartition". It returns
        /// true only so that it can sit inside the conditional in the initializers.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, OraKeyword subpartition, SqlName subpartitionName, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items, SqlPunctuator rpar)
        {
            var invalidMember = lpar == null ? "Lpar" : subpartition == null ? "Subpartition" : subpartitionName == null ? "SubpartitionName" : items == null ? "Items" : rpar == null ? "Rpar" :  null;
            if (invalidMember != null)
            {
                // The member name becomes the exception's parameter name. BuildImpl catches
                // ArgumentNullException raised while it builds a node and passes it to
                // GetMissingMemberException.
                throw new ArgumentNullException(invalidMember, "OraLobSubpartition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The trailing int only separates this overload from the internal
        /// one with the same node parameters. It assigns the fields without null checks, and it is
        /// the constructor the serializer uses when reading a node back.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobSubpartition(SqlPunctuator lpar, OraKeyword subpartition, SqlName subpartitionName, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.Subpartition = subpartition;
            this.SubpartitionName = subpartitionName;
            this.Items = items;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Checked variant that also carries a source location. It goes through the same
        /// MemberValidation before reaching the protected location-taking constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLobSubpartition(SqlPunctuator lpar, OraKeyword subpartition, SqlName subpartitionName, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, subpartition, subpartitionName, items, rpar) ? lpar : null, subpartition, subpartitionName, items, rpar)
        {
        }

        /// <summary>
        /// Assigns the children after base(ref locationInfo, false), which passes false as the
        /// error flag for a regular node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobSubpartition(ref LocationInfo locationInfo, SqlPunctuator lpar, OraKeyword subpartition, SqlName subpartitionName, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Subpartition = subpartition;
            this.SubpartitionName = subpartitionName;
            this.Items = items;
            this.Rpar = rpar;
        }

        #endregion

        #region Error nodes constructors
        /// <summary>
        /// Lets a subclass pass the error flag itself. No child field is assigned here, so all five
        /// keep their default null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobSubpartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms and used by NodeFactory's text overload. All child
        /// fields stay null, so code reading Lpar or Items on such a node must expect null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLobSubpartition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location. It passes true as the error flag, and NodeFactory's
        /// location overload uses it. Every child field stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLobSubpartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom through the base constructor. Child fields remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobSubpartition(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Overriden members of SqlNode
        /// <summary>
        /// Node type id taken from OraConstants. Builder.TypeId returns the same constant, so a
        /// builder and the nodes it produces report the same kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.LobSubpartition;
            }
        }
        #endregion

        #region Overriden members of Node
        /// <summary>
        /// Maps a slot index to a child in source order: 0 opening punctuator, 1 keyword, 2 name, 3
        /// item sequence, 4 closing punctuator. Any other index throws, so this switch and
        /// SlotCount must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return slot.Fill(Subpartition);
                case 2:
                    return slot.Fill(SubpartitionName);
                case 3:
                    // The item sequence fills the slot itself instead of being handed to slot.Fill
                    // as one child, so the sequence's own Fill decides how its items are exposed.
                    return Items.Fill(ref slot);
                case 4:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot, here five.
                return 5;
            }
        }
        #endregion

        #region Public Members

        #region Factory
        /// <summary>
        /// Cached factory instance. It is created on the first read of Factory and returned on
        /// every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the <see cref="Factory{TNode, TBuilder}"/> instance that allows the building or modification of
        /// <see cref="OraLobSubpartition"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraLobSubpartition, Builder> Factory
        {
            get
            {
                // The null-coalescing assignment builds the NodeFactory only while the cache is
                // still empty.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes for failures known by location or by raw text, and builders seeded
        /// from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobSubpartition, Builder>
        {

            /// <inheritdoc />
            protected override OraLobSubpartition CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobSubpartition(ref location);
            }

            /// <inheritdoc />
            protected override OraLobSubpartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobSubpartition(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(OraLobSubpartition node)
            {
                return new Builder(node);
            }
        }
        #endregion Factory

        #region Members
        /// <summary>
        /// Gets the SqlPunctuator node representing the value of the <see cref="Lpar"/> member.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Gets the OraKeyword node representing the value of the <see cref="Subpartition"/> member.
        /// </summary>
        public readonly OraKeyword Subpartition;

        /// <summary>
        /// Gets the SqlName node representing the value of the <see cref="SubpartitionName"/> member.
        /// </summary>
        public readonly SqlName SubpartitionName;

        /// <summary>
        /// Gets the Sequence&lt;OraLobPartitioningStorageOrVarrayColProperties&gt; node representing the value of the <see cref="Items"/> member.
        /// </summary>
        public readonly Sequence<OraLobPartitioningStorageOrVarrayColProperties> Items;

        /// <summary>
        /// Gets the SqlPunctuator node representing the value of the <see cref="Rpar"/> member.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        #endregion
        #endregion

        #region NodeName
        /// <summary>
        /// The name of the node type when used in a KSL rule.
        /// </summary>
        public const string NodeName = "LobSubpartition";
        #endregion

        #region Default node emiter
        /// <summary>
        /// Key returned by this node's serializer. OraAccessParameters uses a different constant,
        /// so the two serializers have distinct keys.
        /// </summary>
        private const long uniqueKey = 639276723778617028L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can find it
        /// by that contract type without a direct reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraLobSubpartition>
        {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the tokens with ctx.Write and the item sequence with its own Serialize, in
            /// slot order. CreateObject must read in exactly this order or the casts there will
            /// receive the wrong values.
            /// </summary>
            protected override void WriteChildren(OraLobSubpartition node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);                
                ctx.Write(node.Subpartition);                
                ctx.Write(node.SubpartitionName);                
                node.Items.Serialize(ctx);                
                ctx.Write(node.Rpar);                
            }

            protected override OraLobSubpartition CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads consume values in the order
                // WriteChildren wrote them. The trailing 0 selects the unchecked constructor, so
                // loading applies no null validation and no location info.
                return new OraLobSubpartition((SqlPunctuator)ctx.Read(), (OraKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<OraLobPartitioningStorageOrVarrayColProperties>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

        #region Copy and Replace

        /// <summary>
        /// Only the name and items can be replaced, and both punctuators and the keyword are reused
        /// from this node. A null argument keeps the current value, so Copy cannot clear a member.
        /// The result comes from the emitter, and TrackCopy then records it against the optional
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraLobSubpartition Copy(SqlName subpartitionName = null, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateLobSubpartition(Lpar, Subpartition, subpartitionName ?? SubpartitionName, items ?? Items, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child, fixed tokens included, in slot order, and
            // rebuilds the node through the emitter instead of mutating this one.
            return OraEmit.Instance.CreateLobSubpartition(ctx.Apply(Lpar), ctx.Apply(Subpartition), ctx.Apply(SubpartitionName), ctx.Apply(Items), ctx.Apply(Rpar));
        }
        #endregion

        #region Builder

        /// <summary>
        /// Provides support for building or modifying <see cref="OraLobSubpartition"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraLobSubpartition>
        {
            #region Modification members
            /// <summary>
            /// Holds the name either as a plain value or as a nested builder, reached through
            /// Value, SetValue, SetBuilder and GetValue.
            /// </summary>
            Member<SqlName> subpartitionName;

            /// <summary>
            /// Plain item sequence. Edits made through ItemsBuilder are kept separately in
            /// itemsBuilder and take precedence when the builder is built.
            /// </summary>
            Sequence<OraLobPartitioningStorageOrVarrayColProperties> items;
            #endregion

            #region Constructors
            /// <summary>
            /// Creates a new instance of OraLobSubpartition.Builder.
            /// </summary>
            /// <param name="origin">[Optional] A node that is used as starting point for the building process. The
            /// values of all optional members are copied over from the origin.</param>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(OraLobSubpartition origin = null)
                : base(origin)
            {
                // With an origin, the editable members start from its values, so an unchanged
                // builder yields the origin's name and items.
                if (origin != null)
                {
                    this.subpartitionName.Value = origin.SubpartitionName;
                    this.items = origin.Items;
                }                
            }
            #endregion

            #region Overriden members of BaseBuilder
            /// <inheritdoc />
            public override int TypeId
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return OraConstants.LobSubpartition;
                }
            }
            #endregion

            #region Public Members

            /// <summary>
            /// Gets or sets the value of the SubpartitionName builder. See the corresponding node member for more information.
            /// </summary>
            public SqlName SubpartitionName
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return this.subpartitionName.Value;
                }
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set
                {
                    // Null is rejected with ArgumentNullException, so through this setter the name
                    // can be replaced but never cleared. SetValue also receives the builder
                    // itself.
                    this.subpartitionName.SetValue(value ?? throw new ArgumentNullException(
                        nameof(value), "SubpartitionName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for the SubpartitionName builder. See the corresponding node member for more information.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetSubpartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member field by reference, so GetBuilder can store a nested builder
                // for the name in this builder's own field.
                return GetBuilder(factory, ref this.subpartitionName);
            }

            /// <summary>
            /// Sets the SubpartitionName builder. See the corresponding node member for more information.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetSubpartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.subpartitionName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the builder slot for the SubpartitionName builder. See the corresponding node member for more information.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetSubpartitionNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy works on this
                // builder's own subpartitionName member rather than on a captured value.
                return CreateMemberProxy(this, static (builder) => ref builder.subpartitionName);
            }

            /// <summary>
            /// Gets the builder for the Items builder. See the corresponding node member for more information.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SequenceBuilder<OraLobPartitioningStorageOrVarrayColProperties> ItemsBuilder
            {
                get
                {
                    // Created lazily from whatever the items field holds at first access. Once it
                    // exists, BuildImpl builds from it and no longer reads the items field.
                    return this.itemsBuilder ?? (this.itemsBuilder = CreateSequenceBuilder(this.items));
                }
            }
            private SequenceBuilder<OraLobPartitioningStorageOrVarrayColProperties> itemsBuilder;

            /// <summary>
            /// Gets or sets the value of the Items builder. See the corresponding node member for more information.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Sequence<OraLobPartitioningStorageOrVarrayColProperties> Items
            {
                get
                {
                    return this.items;
                }
                set
                {
                    this.items = value;
                    this.SetModified();
                    // Drops any existing sequence builder so that the value just assigned is the
                    // one BuildImpl uses. Without this reset, BuildImpl would still prefer the old
                    // builder's output over the new sequence.
                    this.itemsBuilder = null;                    
                }
            }
            #endregion

            #region Overriden members of AstBuilder<TNode>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraLobSubpartition BuildImpl()
            {
                // With an origin, the origin's punctuators and keyword are kept and only the name
                // and items are substituted. If GetValue yields null, Copy's null-coalescing falls
                // back to the origin's name.
                if (Origin != null)
                {
                    return Origin.Copy(this.subpartitionName.GetValue(), itemsBuilder?.Build() ?? this.items, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter receives only the name, the items and the
                    // builder's comments, with no punctuator or keyword arguments. An
                    // ArgumentNullException from it is turned into the builder's missing-member
                    // exception.
                    return OraEmit.Instance.LobSubpartition(this.subpartitionName.GetValue(), itemsBuilder?.Build() ?? this.items, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion Builder
    }

    /// <summary>
    /// Node for an access-parameters clause: two keywords followed by a sequence of options. This
    /// order is the same in slots, serialization, Copy and replacement.
    /// </summary>
    public class OraAccessParameters : OraCompound
    {
        #region Constructors
        /// <summary>
        /// As in the other node, the validation inside the initializer throws on the first null
        /// member and otherwise passes access through unchanged to the unchecked constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAccessParameters(SqlKeyword access, SqlKeyword parameters, Sequence<IOraAccessParametersOption> accessOption)
            : this(MemberValidation(access, parameters, accessOption) ? access : null, parameters, accessOption, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword access, SqlKeyword parameters, Sequence<IOraAccessParametersOption> accessOption)
        {
            // Checks Access, then Parameters, then AccessOption, and names only the first null
            // one. For example, if both keywords are null, the exception names "Access".
            var invalidMember = access == null ? "Access" : parameters == null ? "Parameters" : accessOption == null ? "AccessOption" :  null;
            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "OraAccessParameters must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor chosen by the dummy int. The serializer's CreateObject calls it,
        /// and so do the checked overloads after validation succeeds.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAccessParameters(SqlKeyword access, SqlKeyword parameters, Sequence<IOraAccessParametersOption> accessOption, int __filler)
            : base(0)
        {
            this.Access = access;
            this.Parameters = parameters;
            this.AccessOption = accessOption;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAccessParameters(SqlKeyword access, SqlKeyword parameters, Sequence<IOraAccessParametersOption> accessOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(access, parameters, accessOption) ? access : null, parameters, accessOption)
        {
        }

        /// <summary>
        /// Location-bearing constructor. Passing false as the base error flag marks a regular node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAccessParameters(ref LocationInfo locationInfo, SqlKeyword access, SqlKeyword parameters, Sequence<IOraAccessParametersOption> accessOption)
            : base(ref locationInfo, false)
        {
            this.Access = access;
            this.Parameters = parameters;
            this.AccessOption = accessOption;
        }

        #endregion

        #region Error nodes constructors
        /// <summary>
        /// Lets a subclass supply the error flag. All three child fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAccessParameters(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text atoms, created by NodeFactory's text overload. It has no
        /// children set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAccessParameters(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node created by NodeFactory. It passes true as the error flag and
        /// leaves all three children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAccessParameters(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAccessParameters(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Overriden members of SqlNode
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.AccessParameters;
            }
        }
        #endregion

        #region Overriden members of Node
        /// <summary>
        /// Slots 0 and 1 are the keywords, and slot 2 delegates to the option sequence's own Fill.
        /// Any other index throws, which keeps this switch in step with a SlotCount of 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Access);
                case 1:
                    return slot.Fill(Parameters);
                case 2:
                    return AccessOption.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        #endregion

        #region Public Members

        #region Factory
        /// <summary>
        /// Factory cached after the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the <see cref="Factory{TNode, TBuilder}"/> instance that allows the building or modification of
        /// <see cref="OraAccessParameters"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraAccessParameters, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAccessParameters, Builder>
        {

            /// <inheritdoc />
            protected override OraAccessParameters CreateErrorNode(ref LocationInfo location)
            {
                return new OraAccessParameters(ref location);
            }

            /// <inheritdoc />
            protected override OraAccessParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAccessParameters(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(OraAccessParameters node)
            {
                return new Builder(node);
            }
        }
        #endregion Factory

        #region NodeName
        /// <summary>
        /// The name of the node type when used in a KSL rule.
        /// </summary>
        public const string NodeName = "AccessParameters";
        #endregion

        #region Members
        /// <summary>
        /// Gets the SqlKeyword node representing the value of the <see cref="Access"/> member.
        /// </summary>
        public readonly SqlKeyword Access;

        /// <summary>
        /// Gets the SqlKeyword node representing the value of the <see cref="Parameters"/> member.
        /// </summary>
        public readonly SqlKeyword Parameters;

        /// <summary>
        /// Gets the Sequence&lt;IOraAccessParametersOption&gt; node representing the value of the <see cref="AccessOption"/> member.
        /// </summary>
        public readonly Sequence<IOraAccessParametersOption> AccessOption;
        #endregion

        #region Copy and Replace

        /// <summary>
        /// Only the option sequence can change, and both keywords are reused. A null argument keeps
        /// the current options, and TrackCopy records the new node against the optional token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAccessParameters Copy(Sequence<IOraAccessParametersOption> accessOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateAccessParameters(Access, Parameters, accessOption ?? AccessOption);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both keywords and the options, then rebuilds through the
            // emitter.
            return OraEmit.Instance.CreateAccessParameters(ctx.Apply(Access), ctx.Apply(Parameters), ctx.Apply(AccessOption));
        }
        #endregion
        #endregion

        #region Default node emiter
        /// <summary>
        /// Serializer key for this node kind, distinct from the one used for OraLobSubpartition.
        /// </summary>
        private const long uniqueKey = 639276723778618332L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAccessParameters>
        {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the two keywords and then the options sequence. CreateObject reads them back
            /// in this same order.
            /// </summary>
            protected override void WriteChildren(OraAccessParameters node, SerializerContext ctx)
            {
                ctx.Write(node.Access);                
                ctx.Write(node.Parameters);                
                node.AccessOption.Serialize(ctx);                
            }

            protected override OraAccessParameters CreateObject(SerializerContext ctx)
            {
                // Arguments are read left to right to match WriteChildren. The trailing 0 selects
                // the unchecked constructor, so no validation or location is applied.
                return new OraAccessParameters((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<IOraAccessParametersOption>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Provides support for building or modifying <see cref="OraAccessParameters"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraAccessParameters>
        {
            #region Modification members
            /// <summary>
            /// Options value, either assigned directly or copied from the origin. If
            /// accessOptionBuilder exists, BuildImpl uses it instead.
            /// </summary>
            Sequence<IOraAccessParametersOption> accessOption;
            #endregion

            #region Constructors
            /// <summary>
            /// Creates a new instance of OraAccessParameters.Builder.
            /// </summary>
            /// <param name="origin">[Optional] A node that is used as starting point for the building process. The
            /// values of all optional members are copied over from the origin.</param>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(OraAccessParameters origin = null)
                : base(origin)
            {
                // With an origin, the options start from the origin's sequence, so an unchanged
                // builder reproduces it.
                if (origin != null)
                {
                    this.accessOption = origin.AccessOption;
                }                
            }
            #endregion

            #region Overriden members of BaseBuilder
            /// <inheritdoc />
            public override int TypeId
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return OraConstants.AccessParameters;
                }
            }
            #endregion

            #region Public Members

            /// <summary>
            /// Gets the builder for the AccessOption builder. See the corresponding node member for more information.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SequenceBuilder<IOraAccessParametersOption> AccessOptionBuilder
            {
                get
                {
                    // Created lazily from the current options. After the first access, BuildImpl
                    // builds from this builder instead of the options field.
                    return this.accessOptionBuilder ?? (this.accessOptionBuilder = CreateSequenceBuilder(this.accessOption));
                }
            }
            private SequenceBuilder<IOraAccessParametersOption> accessOptionBuilder;

            /// <summary>
            /// Gets or sets the value of the AccessOption builder. See the corresponding node member for more information.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Sequence<IOraAccessParametersOption> AccessOption
            {
                get
                {
                    return this.accessOption;
                }
                set
                {
                    this.accessOption = value;
                    this.SetModified();
                    // Clears the sequence builder so that the newly assigned options are used. A
                    // leftover builder would otherwise win in BuildImpl.
                    this.accessOptionBuilder = null;                    
                }
            }
            #endregion

            #region Overriden members of AstBuilder<TNode>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraAccessParameters BuildImpl()
            {
                // With an origin, its keywords are kept and only the options are substituted,
                // falling back to the origin's options when the value passed is null.
                if (Origin != null)
                {
                    return Origin.Copy(accessOptionBuilder?.Build() ?? this.accessOption, this.CopyTrackerToken);
                }
                try
                {
                    // From scratch, only the options and the builder's comments reach the emitter.
                    // An ArgumentNullException raised there is rethrown as the builder's
                    // missing-member exception.
                    return OraEmit.Instance.AccessParameters(accessOptionBuilder?.Build() ?? this.accessOption, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion Builder
    }
}
