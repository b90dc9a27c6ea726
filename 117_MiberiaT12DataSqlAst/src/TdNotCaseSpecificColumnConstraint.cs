/*
 * An immutable syntax-tree node for a NOT CASESPECIFIC column constraint. It holds an optional
 * constraint name and a required case-specific phrase, and comes with a lazily created factory, a
 * serializer and a mutable builder. New instances come from TdEmit, reached directly, through
 * Copy, through Replace or through the Builder's BuildImpl. The internal constructors validate the
 * phrase before chaining, while the serializer's read path uses the unvalidated filler
 * constructor. Children are exposed and serialized in a fixed order: the name definition first,
 * then the phrase.
 */
using System;
using System.CodeDom.Compiler;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    #region definition

    
    /// <summary>
    /// TdNotCaseSpecificColumnConstraint
    /// </summary>
    ///
    /// <remarks>
    /// .strict {s_option} NOT .CASESPECIFIC
    /// .
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public partial class TdNotCaseSpecificColumnConstraint : TdCaseSpecificColumnConstraintBase
    {
        #region Shared members 
        public const string NodeName = "NotCaseSpecificColumnConstraint";

        /// <summary>
        /// Shared by all instances and left null until the Factory getter first reads it, which
        /// then creates and stores a NodeFactory.
        /// </summary>
        static NodeFactory factory = null;
        #endregion

        #region uniqueKey 
        /// <summary>
        /// Returned by the serializer's Key property, so it ties serialized data to this node type
        /// and must not change once data has been written with it.
        /// </summary>
        const long uniqueKey = 639276723623441122L;
        #endregion

        #region properties 
//PropertyGroup: properties
        public readonly TdCaseSpecificPhrase NotCaseSpecificPhrase;

        #endregion

        #region Validation
        /// <summary>
        /// Returns bool instead of void so it can run inside a constructor initializer's
        /// conditional expression, before the chained constructor runs. It either throws or returns
        /// true, so the conditional always passes nameDefinition through unchanged.
        /// </summary>
        private static bool MemberValidation(TdCaseSpecificPhrase notCaseSpecificPhrase)
        {
            string missingMember = notCaseSpecificPhrase == null ? "NotCaseSpecificPhrase" : null;
            if (missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember, "TdNotCaseSpecificColumnConstraint must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Validates the phrase, then chains to the protected constructor; the trailing 0 only
        /// selects that overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdNotCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase notCaseSpecificPhrase) : this(MemberValidation(notCaseSpecificPhrase) ? nameDefinition : default, notCaseSpecificPhrase, 0) { }

        /// <summary>
        /// Same validation as the overload above, but chains to the location-aware constructor so
        /// the node records its source position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdNotCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase notCaseSpecificPhrase, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(notCaseSpecificPhrase) ? nameDefinition : default, notCaseSpecificPhrase) { }

        /// <summary>
        /// Assigns the phrase without validation; __filler is never read and only separates this
        /// signature from the validating overloads.
        /// </summary>
        protected TdNotCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition , TdCaseSpecificPhrase notCaseSpecificPhrase, int __filler) : base(nameDefinition , 0) 
        {
            this.NotCaseSpecificPhrase = notCaseSpecificPhrase;
        }

        protected TdNotCaseSpecificColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition , TdCaseSpecificPhrase notCaseSpecificPhrase) : base(ref locationInfo , nameDefinition)
        {
            this.NotCaseSpecificPhrase = notCaseSpecificPhrase;
        }

        /// <summary>
        /// Creates a node that carries only location and an error flag; NotCaseSpecificPhrase stays
        /// null.
        /// </summary>
        protected TdNotCaseSpecificColumnConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo , isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; no members are assigned.
        /// </summary>
        protected internal TdNotCaseSpecificColumnConstraint(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: always passes true as the error flag to the base.
        /// </summary>
        protected internal TdNotCaseSpecificColumnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo ,true)
        {
        }

        protected TdNotCaseSpecificColumnConstraint(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region Readonly properties 
        protected override int AstType { get { return TdConstants.NotCaseSpecificColumnConstraint; } }

        /// <summary>
        /// Maps child index to member, with 0 for the optional name and 1 for the phrase; it must
        /// agree with SlotCount and with the serializer's write order. The name is filled through
        /// the Option itself, so an absent name still occupies slot 0.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return NameDefinition.Fill(ref slot);
                case 1:
                    return slot.Fill(this.NotCaseSpecificPhrase);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Kept at 2 to match the cases handled in GetSlot; any other index throws there.
        /// </summary>
        protected override int SlotCount { get { return 2; } }

        public static Factory<TdNotCaseSpecificColumnConstraint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes null as the phrase so Copy keeps this node's phrase and only the name may change.
        /// </summary>
        protected override TdCaseSpecificColumnConstraintBase CopyCaseSpecificColumnConstraintBase(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(nameDefinition, null, trackerTokenSource);
        }

        /// <summary>
        /// Same delegation as the base-specific copy above, reached through the column-constraint
        /// level.
        /// </summary>
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(nameDefinition, null, trackerTokenSource);
        }

        #endregion

        #region Copy methods
        /// <summary>
        /// A null nameDefinition keeps the current name, while any supplied Option replaces it,
        /// even one holding no name, which clears it. For example, Copy() keeps both members, and
        /// Copy(notCaseSpecificPhrase: p) swaps only the phrase. The new node is then passed to
        /// TrackCopy with the token source.
        /// </summary>
        public TdNotCaseSpecificColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = default(Option<SqlConstraintNameDefinition>?), TdCaseSpecificPhrase notCaseSpecificPhrase = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateNotCaseSpecificColumnConstraint(nameDefinition.HasValue ? nameDefinition.Value : NameDefinition, notCaseSpecificPhrase ?? this.NotCaseSpecificPhrase);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, name first and
        /// phrase second.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateNotCaseSpecificColumnConstraint(ctx.Apply(this.NameDefinition), ctx.Apply(this.NotCaseSpecificPhrase));
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private partial class NodeFactory :Factory<TdNotCaseSpecificColumnConstraint, Builder>
        {
            /// <summary>
            /// Error nodes made here leave the phrase null, so callers walking slots may meet a
            /// null at index 1.
            /// </summary>
            protected override TdNotCaseSpecificColumnConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new TdNotCaseSpecificColumnConstraint(ref location);
            }
            protected override TdNotCaseSpecificColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNotCaseSpecificColumnConstraint(text);
            }
            /// <summary>
            /// Seeds the builder from an existing node, so building it copies that node.
            /// </summary>
            public override Builder CreateBuilder(TdNotCaseSpecificColumnConstraint node)
            {
                return new Builder(node);
            }
        }
        
        #region Serialization
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal new partial class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer <TdNotCaseSpecificColumnConstraint> {
            public override long Key {
                get { return TdNotCaseSpecificColumnConstraint.uniqueKey; }
            }

            /// <summary>
            /// Write order (name option, then phrase) must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdNotCaseSpecificColumnConstraint node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.NameDefinition.Serialize(ctx);
                ctx.Write(node.NotCaseSpecificPhrase);
            }

            protected override TdNotCaseSpecificColumnConstraint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the name Option then the phrase, and uses the filler constructor, so
                // MemberValidation is not run on deserialized data. If the stored child is some
                // other type, the cast throws InvalidCastException.
                return new TdNotCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition>.Read(ctx), (TdCaseSpecificPhrase)ctx.Read(), 0);
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new partial class Builder : Zenletia.Common.AST.CompoundBuilder<TdNotCaseSpecificColumnConstraint> {
            private Member<SqlConstraintNameDefinition> nameDefinition;
            private Member<TdCaseSpecificPhrase> notCaseSpecificPhrase;

            /// <summary>
            /// When seeded from a node, the name member is set only if the origin has one, leaving
            /// it unset otherwise; the phrase is always copied.
            /// </summary>
            public Builder(TdNotCaseSpecificColumnConstraint origin = null) : base (origin)
            {
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue)
                        this.nameDefinition.Value = origin.NameDefinition.Value;
                    this.notCaseSpecificPhrase.Value = origin.NotCaseSpecificPhrase;
                }
            }

            public override int TypeId { get { return TdConstants.NotCaseSpecificColumnConstraint; } }

            public SqlConstraintNameDefinition NameDefinition
            {
                get
                {
                    return nameDefinition.Value;
                }
                set
                {
                    // The setter accepts null, unlike the phrase setter below, because the name is
                    // optional.
                    nameDefinition.SetValue(value, this);
                }
            }

            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the name member, created through the given factory.
                return GetBuilder(factory, ref this.nameDefinition);
            }

            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition
            {
                this.nameDefinition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's member
                // field in place.
                return CreateMemberProxy(this, _ => ref _.nameDefinition);
            }

            public TdCaseSpecificPhrase NotCaseSpecificPhrase
            {
                get
                {
                    return notCaseSpecificPhrase.Value;
                }
                set
                {
                    // Rejects null at assignment time rather than waiting for BuildImpl.
                    notCaseSpecificPhrase.SetValue(value ?? throw new System.ArgumentNullException("value", "NotCaseSpecificPhrase value can't be null."), this);
                }
            }

            public TBuilder GetNotCaseSpecificPhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdCaseSpecificPhrase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the phrase member, created through the given
                // factory.
                return GetBuilder(factory, ref this.notCaseSpecificPhrase);
            }

            public void SetNotCaseSpecificPhraseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCaseSpecificPhrase
            {
                this.notCaseSpecificPhrase.SetBuilder(builder, this);
            }

            public MemberProxy<TdCaseSpecificPhrase> GetNotCaseSpecificPhraseSlot()
            {
                return CreateMemberProxy(this, _ => ref _.notCaseSpecificPhrase);
            }

            /// <summary>
            /// With an origin, the name comes from a nested builder if one was set, otherwise from
            /// the stored value. It is wrapped in Option.New, so Copy treats it as supplied and
            /// replaces the origin's name. Without an origin, the node comes straight from TdEmit.
            /// </summary>
            protected override TdNotCaseSpecificColumnConstraint BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(Option.New(nameDefinition.Builder?.Build() ?? nameDefinition.Value), notCaseSpecificPhrase.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // TdEmit takes the phrase before the name here, the reverse of the Create call
                    // used by Copy. A missing member surfaces as ArgumentNullException and is
                    // rethrown through GetMissingMemberException.
                    return TdEmit.Instance.NotCaseSpecificColumnConstraint(notCaseSpecificPhrase.GetValue(),  nameDefinition.Builder?.Build() ?? nameDefinition.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    #endregion
}
