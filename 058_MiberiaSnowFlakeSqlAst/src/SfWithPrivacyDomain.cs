/*
 * Models a Snowflake column-level clause as an immutable syntax-tree node: an optional WITH
 * keyword, a Snowflake PRIVACY keyword, the DOMAIN keyword, and a property expression. Valid nodes
 * are created through SfEmit or the validating internal constructors, and the Serializer rebuilds
 * them without validation. The nested factory produces error nodes with no members. GetSlot,
 * Replace and the Serializer all handle the children in the same fixed order. The nested Builder
 * edits only the WITH flag and the property; building from an existing node runs Copy, which keeps
 * the original PRIVACY and DOMAIN keywords.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    #nullable enable
    
    /// <summary>
    /// Usable as a column definition option and as an order-sensitive option.
    /// </summary>
    public class SfWithPrivacyDomain : SfCompound
        , ISqlCompound
        , ISqlColumnDefinitionOption
        , ISqlOrderSensitiveOption
    {
        public const string NodeName = "WithPrivacyDomain";
        private static NodeFactory? factory;
        /// <summary>
        /// Empty when WITH is absent; this is the only member a valid node may leave out.
        /// </summary>
        public readonly Option<SqlKeyword> With;
        /// <summary>
        /// Privacy, Domain and Property are nullable only because the error-node constructors leave
        /// them unset.
        /// </summary>
        public readonly SfKeyword? Privacy;
        public readonly SqlKeyword? Domain;
        public readonly SqlExpr? Property;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724022759166L;
        
        /// <summary>
        /// The true result lets the check run inside constructor chaining before any field is set.
        /// It tests Privacy, then Domain, then Property and names the first null one; for example,
        /// a null domain and a null property produce an ArgumentNullException naming "Domain". An
        /// empty With is allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword? privacy, SqlKeyword? domain, SqlExpr? property)
        {
            var name =
                privacy is null ? "Privacy"
                : domain is null ? "Domain"
                : property is null ? "Property"
                : null;
            
            if (!(name is null)) {
                throw new System.ArgumentNullException(name, "SfWithPrivacyDomain must not contain null members.");
            }
            
            return true;
        }
        
        // Constructors
        [ExcludeFromCodeCoverage]
        internal SfWithPrivacyDomain(Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword domain, SqlExpr property) : this(MemberValidation(privacy, domain, property) ? with : default, privacy, domain, property, 0) { }

        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes with on.
        /// This overload records the location and passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithPrivacyDomain(Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword domain, SqlExpr property, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(privacy, domain, property) ? with : default, privacy, domain, property) { }

        /// <summary>
        /// The unused __filler only distinguishes this overload; it skips validation and is the
        /// path the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfWithPrivacyDomain(Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword domain, SqlExpr property, int __filler)
            : base(0)
        {
            this.With = with;
            this.Privacy = privacy;
            this.Domain = domain;
            this.Property = property;
        }
        
        /// <summary>
        /// Assigns the same members as the filler overload, but with a source location and isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfWithPrivacyDomain(ref LocationInfo locationInfo, Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword domain, SqlExpr property)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.Privacy = privacy;
            this.Domain = domain;
            this.Property = property;
        }
        
        /// <summary>
        /// This and the next three constructors set no members, leaving Privacy, Domain and
        /// Property null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfWithPrivacyDomain(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfWithPrivacyDomain(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// The factory builds located error nodes with this one, and it always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfWithPrivacyDomain(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfWithPrivacyDomain(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.WithPrivacyDomain;
        
        /// <summary>
        /// Slots 0 to 3 are With, Privacy, Domain and Property; the mapping must stay consistent
        /// with SlotCount, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // As an Option, With fills the slot itself, which allows slot 0 to represent a
                // missing WITH.
                case 0: return With.Fill(ref slot);
                case 1: return slot.Fill(Privacy);
                case 2: return slot.Fill(Domain);
                case 3: return slot.Fill(Property);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        
        /// <summary>
        /// Lazily creates the NodeFactory and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfWithPrivacyDomain, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep current values: with true adds the WITH keyword, false removes it,
        /// and null keeps this.With; a null property keeps Property. Privacy and Domain are reused
        /// unchanged. For instance, Copy(property: e) changes only the expression. TrackCopy then
        /// associates the copy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWithPrivacyDomain Copy(bool? with = default, SqlExpr? property = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var copy = SfEmit.Instance.CreateWithPrivacyDomain(with is true ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : (with is false ? (Option<SqlKeyword>)Option.Empty : this.With), Privacy!, Domain!, property ?? Property!);
            
            TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }
        
        /// <summary>
        /// Creates a new node from the results of ctx.Apply on every child; this node's readonly
        /// fields stay as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateWithPrivacyDomain(
                with: ctx.Apply(With),
                privacy: ctx.Apply(Privacy),
                domain: ctx.Apply(Domain),
                property: ctx.Apply(Property));
        }
        
        // Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfWithPrivacyDomain, Builder>
        {
            protected override SfWithPrivacyDomain CreateErrorNode(ref LocationInfo location)
            {
                return new SfWithPrivacyDomain(ref location);
            }
            
            protected override SfWithPrivacyDomain CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfWithPrivacyDomain(text);
            }
            
            public override Builder CreateBuilder(SfWithPrivacyDomain node)
            {
                return new Builder(node);
            }
        }
        
        // Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfWithPrivacyDomain>
        {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// The write order here is the read order CreateObject depends on.
            /// </summary>
            protected override void WriteChildren(SfWithPrivacyDomain node, SerializerContext ctx)
            {
                node.With.Serialize(ctx);
                ctx.Write(node.Privacy);
                ctx.Write(node.Domain);
                ctx.Write(node.Property);
            }
            
            /// <summary>
            /// Builds through the filler constructor without validation; a mismatched child type in
            /// the stream causes an InvalidCastException on the cast.
            /// </summary>
            protected override SfWithPrivacyDomain CreateObject(SerializerContext ctx)
            {
                return new SfWithPrivacyDomain(
                    with: Option<SqlKeyword>.Read(ctx),
                    privacy: (SfKeyword)ctx.Read(),
                    domain: (SqlKeyword)ctx.Read(),
                    property: (SqlExpr)ctx.Read(),
                    0);
            }
        }
        
        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfWithPrivacyDomain>
        {
            /// <summary>
            /// Same three states as Copy: null keeps the origin's WITH, true forces it, false drops
            /// it.
            /// </summary>
            private bool? with;
            public SqlExpr? Property
            {
                get
                {
                    return property.Value;
                }
                
                set
                {
                    // Null is refused here, so the property member cannot be cleared through this
                    // setter.
                    property.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Property value can't be null."), this);
                }
            }
            private Member<SqlExpr> property;
            
            public Builder(SfWithPrivacyDomain? origin = default)
                : base(origin)
            {
                // WITH is recorded as true only if the origin has it, and null otherwise, which
                // Copy treats as keeping the origin's empty With. The origin's property is written
                // straight into the member, bypassing the setter.
                if (origin is not null)
                {
                    if (origin.With.HasValue)
                        with = origin.With.HasValue;
                    this.property.Value = origin.Property!;
                }
            }
            
            public override int TypeId => SfConstants.WithPrivacyDomain;
            public bool? With
            {
                get
                {
                    return with;
                }
                
                set
                {
                    with = value;
                    SetModified();
                }
            }
            public TBuilder GetPropertyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref property);
            }
            
            public void SetPropertyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                property.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetPropertySlot()
            {
                // The lambda returns a ref to the field, so the proxy works on the builder's
                // member directly.
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.property);
            }
            
            /// <summary>
            /// When an origin exists, the result is Origin.Copy, which reuses its PRIVACY and
            /// DOMAIN keywords and tracks the copy with CopyTrackerToken. Otherwise SfEmit builds
            /// the node from the property, the WITH flag and the comments, and an
            /// ArgumentNullException raised there is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfWithPrivacyDomain BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        with,
                        property.GetValue()!,
                        CopyTrackerToken);
                }
                
                try
                {
                    return SfEmit.Instance.WithPrivacyDomain(
                        property.GetValue()!,
                        with,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
