/*
 * Defines an immutable syntax-tree node for an inline PRIMARY KEY constraint on a view. The
 * optional CONSTRAINT keyword and name are held by the base class, and this class adds the PRIMARY
 * and KEY keywords and optional properties. Internal constructors check the two keywords before
 * chaining to protected constructors that assign the fields. The nested Serializer writes the five
 * members in the same order that GetSlot exposes them and that CreateObject reads them back. Copy
 * and Replace rebuild the node through SfEmit, and the mutable Builder gathers the optional
 * members and then either copies its origin or calls SfEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Slot = Zenletia.Common.AST.Slot;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfInlineViewPrimaryKeyConstraint : SfInlineViewConstraint
    {
        /// <summary>
        /// Each After attribute names the member before it, giving the chain ConstraintName,
        /// Primary, Key, Properties. This is the same order that GetSlot, WriteChildren and
        /// CreateObject use.
        /// </summary>
        [Compound.After("ConstraintName")]
        public readonly @SqlKeyword Primary;
        [Compound.After("Primary")]
        public readonly @SqlKeyword Key;
        [Compound.After("Key")]
        public readonly Option<SfViewConstraintProperties> Properties;

        public const string NodeName = "InlineViewPrimaryKeyConstraint";
        /// <summary>
        /// Created lazily on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        #region Constructors
        
        /// <summary>
        /// Either returns true or throws, so callers can put it inside a constructor initializer
        /// and have it run before the base constructor. Primary is checked first: if both are null,
        /// the exception names "Primary"; if only key is null, it names "Key".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(@SqlKeyword primary, @SqlKeyword key)
        {
            var parameterName 
                = (primary == null) ? "Primary" 
                : (key == null) ? "Key" 
                : null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, "SfInlineViewPrimaryKeyConstraint must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The conditional exists only to run MemberValidation in the initializer; since that call
        /// returns true or throws, constraint is always passed on unchanged. The trailing 0 selects
        /// the protected overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfInlineViewPrimaryKeyConstraint(Option<@SqlKeyword> constraint, Option<@SqlName> constraintName, @SqlKeyword primary, @SqlKeyword key, Option<SfViewConstraintProperties> properties) : this(MemberValidation(primary, key) ? constraint : default, constraintName, primary, key, properties, 0) { }

        /// <summary>
        /// Same validation as the constructor above, but it forwards the source location to the
        /// location-aware protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfInlineViewPrimaryKeyConstraint(Option<@SqlKeyword> constraint, Option<@SqlName> constraintName, @SqlKeyword primary, @SqlKeyword key, Option<SfViewConstraintProperties> properties, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(primary, key) ? constraint : default, constraintName, primary, key, properties) { }

        /// <summary>
        /// __filler only gives this overload a signature distinct from the internal one with the
        /// same leading parameters. No null check happens here, so callers such as
        /// Serializer.CreateObject skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfInlineViewPrimaryKeyConstraint
        (
            Option<@SqlKeyword> constraint
            , Option<@SqlName> constraintName
            , @SqlKeyword primary
            , @SqlKeyword key
            , Option<SfViewConstraintProperties> properties
            , int __filler
        ) :
            base
            (
                constraint
                , constraintName
                , 0
            )
        {
            Primary = primary;
            Key = key;
            Properties = properties;
        }

        /// <summary>
        /// Assigns the same three fields as the filler overload, but passes the location by
        /// reference to the base class instead of the literal 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfInlineViewPrimaryKeyConstraint
        (
            ref LocationInfo locationInfo
            , Option<@SqlKeyword> constraint
            , Option<@SqlName> constraintName
            , @SqlKeyword primary
            , @SqlKeyword key, 
            Option<SfViewConstraintProperties> properties
        ) :
            base
            (
                ref locationInfo
                , constraint
                , constraintName
            )
        {
            Primary = primary;
            Key = key;
            Properties = properties;
        }

        /// <summary>
        /// Builds a node that carries only a location, with isError passed straight through to the
        /// base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfInlineViewPrimaryKeyConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from the raw text atoms; NodeFactory uses it when a constraint
        /// could not be parsed into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected SfInlineViewPrimaryKeyConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true as isError, so every node made this way is an error node carrying
        /// only its location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected SfInlineViewPrimaryKeyConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfInlineViewPrimaryKeyConstraint(PlainAtom node)
            : base(node) { }

        #endregion
        
        #region MutabilitySubsystem
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfInlineViewPrimaryKeyConstraint>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;
        
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfInlineViewPrimaryKeyConstraint node, SerializerContext ctx)
            {
                // The write order must stay identical to the read order in CreateObject.
                // Reordering either side alone would make each value be read into the wrong
                // member.
                node.Constraint.Serialize(ctx);
                node.ConstraintName.Serialize(ctx);
                ctx.Write(node.Primary);
                ctx.Write(node.Key);
                node.Properties.Serialize(ctx);
            }
        
            [ExcludeFromCodeCoverage]
            protected override SfInlineViewPrimaryKeyConstraint CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized keywords are not checked for null.
                return new SfInlineViewPrimaryKeyConstraint(
                    Option<SqlKeyword>.Read(ctx)
                    , Option<SqlName>.Read(ctx)
                    , (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read(), 
                    Option<SfViewConstraintProperties>.Read(ctx)
                , 0);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const Int64 uniqueKey = 639276724022845762;


        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.InlineViewPrimaryKeyConstraint;

        /// <summary>
        /// Maps indexes 0 to 4 to members in declaration order. Optional members fill the slot
        /// through their Option, while the two keywords are filled directly. Any other index
        /// throws, so SlotCount must stay at 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Constraint.Fill(ref slot);
                case 1: return this.ConstraintName.Fill(ref slot);
                case 2: return slot.Fill(this.Primary);
                case 3: return slot.Fill(this.Key);
                case 4: return this.Properties.Fill(ref slot);
            }
            throw new global::System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        
        /// <summary>
        /// The null-coalescing assignment creates one NodeFactory on first access and returns the
        /// cached one afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfInlineViewPrimaryKeyConstraint, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfInlineViewPrimaryKeyConstraint, Builder>
        {
            protected override SfInlineViewPrimaryKeyConstraint CreateErrorNode(ref LocationInfo location)
                => new SfInlineViewPrimaryKeyConstraint(ref location);

            protected override SfInlineViewPrimaryKeyConstraint CreateErrorNode(Sequence<PlainAtom> text)
                => new SfInlineViewPrimaryKeyConstraint(text);

            public override Builder CreateBuilder(SfInlineViewPrimaryKeyConstraint node) => new Builder(node);
        }

        #endregion
        
        #region PublicCopyImplementation
        
        /// <summary>
        /// Base-class copy hook: it passes default for properties, so Copy keeps this node's
        /// current Properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SfInlineViewConstraint CopyInlineViewConstraint
        (
            bool? constraint
            , Option<@SqlName>? constraintName
            , ICopyTrackerTokenSource trackerTokenSource
        )
        {
            return Copy
            (
                constraint
                , constraintName
                , default
                , trackerTokenSource
            );
        }
        /// <summary>
        /// A null argument keeps the current value. For constraint, true creates a fresh CONSTRAINT
        /// keyword and false drops it. Example: Copy(constraint: false) yields an empty Constraint
        /// with the name, keywords and properties unchanged. Primary and Key are always reused from
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfInlineViewPrimaryKeyConstraint Copy
        (
            bool? constraint = default
            , Option<@SqlName>? constraintName = default
            , Option<SfViewConstraintProperties>? properties = default
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = SfEmit.Instance.CreateInlineViewPrimaryKeyConstraint(
                (constraint == null) ? Constraint : constraint.Value ? (Option<@SqlKeyword>)(@SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Constraint : (Option<@SqlKeyword>)Option.Empty
                , (constraintName == null) ? ConstraintName : constraintName.Value
                , this.Primary
                , this.Key
                , (properties == null) ? Properties : properties.Value
            );
            // Records the copy against the optional token source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion
        
        /// <summary>
        /// Applies the replacer context to each of the five members in slot order and builds a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateInlineViewPrimaryKeyConstraint(
                ctx.Apply(this.Constraint)
                , ctx.Apply(this.ConstraintName)
                , ctx.Apply(this.Primary)
                , ctx.Apply(this.Key)
                , ctx.Apply(this.Properties)
            );
        }


        #region Builder
        /// <summary>
        ///     Builds instances of <see cref="SfInlineViewPrimaryKeyConstraint" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfInlineViewPrimaryKeyConstraint>
        {
            /// <summary>
            /// Nullable so that the three states stay distinct: unset (null), keyword present
            /// (true) and keyword absent (false).
            /// </summary>
            private bool? constraint;
            private Member<SqlName> constraintName;
            private Member<SfViewConstraintProperties> properties;

            [ExcludeFromCodeCoverage]
            public Builder(SfInlineViewPrimaryKeyConstraint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The condition already guarantees HasValue is true here, so constraint
                    // becomes true when the origin had the keyword. Otherwise it stays null, which
                    // Copy treats as "keep the origin's value".
                    if (origin.Constraint.HasValue) this.constraint = (origin.Constraint.HasValue);
                    if (origin.ConstraintName.HasValue) this.constraintName.Value = origin.ConstraintName.Value;
                    if (origin.Properties.HasValue) this.properties.Value = origin.Properties.Value;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => SfConstants.InlineViewPrimaryKeyConstraint;
            
            /// <summary>
            ///     Gets or sets the value of the <see cref="Constraint" /> (CONSTRAINT keyword) member.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public bool? Constraint
            {
                get { return constraint; }
                // Unlike the member-backed properties below, this one marks the builder modified
                // itself.
                set { this.constraint = value; this.SetModified(); }
            }

            /// <summary>
            ///     Gets or sets the value of the <see cref="ConstraintName" /> member.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SqlName ConstraintName
            {
                get { return constraintName.Value; }
                set { this.constraintName.SetValue(value, this); }
            }
            
            [ExcludeFromCodeCoverage]
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the name, created through the given factory and
                // stored in the constraintName member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.constraintName);
            }
            
            [ExcludeFromCodeCoverage]
            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }
            
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetConstraintNameSlot()
            {
                // The proxy reads and writes the constraintName field by reference, so changes
                // made through it reach this builder.
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.constraintName);
            }

            /// <summary>
            ///     Gets or sets the value of the <see cref="Properties" /> member.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SfViewConstraintProperties Properties
            {
                get { return properties.Value; }
                set { this.properties.SetValue(value, this); }
            }
            
            [ExcludeFromCodeCoverage]
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfViewConstraintProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfViewConstraintProperties, TNode, TBuilder>(factory, ref this.properties);
            }
            
            [ExcludeFromCodeCoverage]
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfViewConstraintProperties
            {
                this.properties.SetBuilder(builder, this);
            }
            
            [ExcludeFromCodeCoverage]
            public MemberProxy<SfViewConstraintProperties> GetPropertiesSlot()
            {
                // Like GetConstraintNameSlot, but for the properties member.
                return CreateMemberProxy<Builder, SfViewConstraintProperties>(this, b => ref b.properties);
            }


            /// <summary>
            ///     Attempts to build a SfInlineViewPrimaryKeyConstraint node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SfInlineViewPrimaryKeyConstraint BuildImpl()
            {
                // With an origin, the node is produced through Copy. ConstraintName and Properties
                // are always passed as non-null wrappers, so Copy takes the builder's values
                // rather than keeping the origin's. Because the constructor seeds those members
                // from the origin, members left untouched still carry over.
                if (Origin != null)
                {
                    return Origin.Copy(
                        constraint 
                        , Option.New(constraintName.Builder?.Build() ?? constraintName.Value)
                        , Option.New(properties.Builder?.Build() ?? properties.Value)
                        , CopyTrackerToken
                    );
                }
                else
                {
                    // Without an origin, the node comes from SfEmit along with the builder's
                    // comments.
                    try
                    {
                        return SfEmit.Instance.InlineViewPrimaryKeyConstraint(
                            constraint
                            , constraintName.Builder?.Build() ?? constraintName.Value
                            , properties.Builder?.Build() ?? properties.Value
                            , this.Comments
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException from SfEmit is turned into a missing-member
                        // exception raised by this builder.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
