/*
 * Models the NATIONAL CHARACTER LARGE OBJECT [size] data type as an immutable AST node whose four
 * keyword children are all required and whose size is optional. Internal constructors run
 * MemberValidation before delegating to protected constructors that only assign fields. Error
 * constructors back the nested NodeFactory. GetSlot, Replace, Copy and the serializer all visit
 * the children in one fixed order: National, Character, Large, Object, Size. The nested Builder
 * can change only the size, so the keywords come either from the origin node or from SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;

    ///  <summary> SqlNationalCharacterLargeObjectType ::= N C L O SqlDataTypeSize? </summary>
    public class SqlNationalCharacterLargeObjectType : SqlDataType
    {/// <summary> N </summary>
        /// <summary>
        /// These four keywords spell out the type name, so only Size varies between instances.
        /// </summary>
        public readonly SqlKeyword National;
        /// <summary> C </summary>
        public readonly SqlKeyword Character;
        /// <summary> L </summary>
        public readonly SqlKeyword Large;
        /// <summary> O </summary>
        public readonly SqlKeyword Object;
        /// <summary> SqlDataTypeSize? </summary>
        public readonly Option<SqlDataTypeSize> Size;

        /// <summary> Name of the production == "NationalCharacterLargeObjectType" </summary>
        public const string NodeName = "NationalCharacterLargeObjectType";

        /// <summary>
        /// Serializer.Key returns this to tag the node type in serialized data, so it must not
        /// collide with other nodes' keys.
        /// </summary>
        private const long uniqueKey = 639276723486546517L;

        /// <summary>
        /// Fixed, since the grammar leaves no variant of this type beyond its size.
        /// </summary>
        public override SqlType Value => SqlType.NationalCharacterLargeObject;
        
        public override ITypeSize GetSize() 
        {
            // Returns the optional size's wrapped value unchanged.
            return Size.Value;
        }
                
        public override string GetName(NameFormat format) 
        {
            // Constant text regardless of the format or how the keywords were written. For
            // example, lower-case keywords in the source still give the upper-case name.
            return "NATIONAL CHARACTER LARGE OBJECT";
        }

        /// <summary>
        /// Yields exactly one element, an empty string.
        /// </summary>
        public override IEnumerable<string> Names 
        { 
            get 
            {
                yield return string.Empty;                
            } 
        }

        /// <summary>
        /// MemberValidation runs in the chaining expression, so a null keyword throws before any
        /// field is assigned. Otherwise it returns true and national passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNationalCharacterLargeObjectType(SqlKeyword national, SqlKeyword character, SqlKeyword large, SqlKeyword object_, Option<SqlDataTypeSize> size)
            : this(
                    MemberValidation(national, character, large, object_) ? national : default,
                    character,
                    large,
                    object_,
                    size,
                    0)
        {
        }
        
        /// <summary>
        /// Checks the keywords in the order National, Character, Large, Object. When several are
        /// null, the first one in that order is reported, by member name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword national, SqlKeyword character, SqlKeyword large, SqlKeyword object_)
        {
            if (national is null) throw new ArgumentNullException(nameof(National), "SqlNationalCharacterLargeObjectType must not contain null members.");
            if (character is null) throw new ArgumentNullException(nameof(Character), "SqlNationalCharacterLargeObjectType must not contain null members.");
            if (large is null) throw new ArgumentNullException(nameof(Large), "SqlNationalCharacterLargeObjectType must not contain null members.");
            if (object_ is null) throw new ArgumentNullException(nameof(Object), "SqlNationalCharacterLargeObjectType must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns fields without checks. The unused int exists only to differ in signature from
        /// the validating internal constructor, and the serializer relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharacterLargeObjectType(SqlKeyword national, SqlKeyword character, SqlKeyword large, SqlKeyword object_, Option<SqlDataTypeSize> size, int __filler)
         : base(0)
        {
            this.National = national;
            this.Character = character;
            this.Large = large;
            this.Object = object_;
            this.Size = size;
        }
        
        /// <summary>
        /// Location-carrying variant of the validating path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNationalCharacterLargeObjectType(SqlKeyword national, SqlKeyword character, SqlKeyword large, SqlKeyword object_, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo)
            : this(
                    ref locationInfo,
                    MemberValidation(national, character, large, object_) ? national : default,
                    character,
                    large,
                    object_,
                    size)
        {
        }
        
        /// <summary>
        /// Assigns fields with location and no checks. It is reached after validation or from
        /// derived types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharacterLargeObjectType(ref LocationInfo locationInfo, SqlKeyword national, SqlKeyword character, SqlKeyword large, SqlKeyword object_, Option<SqlDataTypeSize> size)
         : base(ref locationInfo)
        {
            this.National = national;
            this.Character = character;
            this.Large = large;
            this.Object = object_;
            this.Size = size;
        }
        
        /// <summary>
        /// Lets derived types create a childless node at a location, flagged as an error or not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharacterLargeObjectType(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw atoms. NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNationalCharacterLargeObjectType(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Location-only error node with isError always true. NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNationalCharacterLargeObjectType(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharacterLargeObjectType(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.NationalCharacterLargeObjectType;
        
        /// <summary>
        /// Child positions 0 to 4 follow declaration order. Size fills through its Option to allow
        /// absence, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(National);
                case 1: return slot.Fill(Character);
                case 2: return slot.Fill(Large);
                case 3: return slot.Fill(Object);
                case 4: return Size.Fill(ref slot);
                        default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must match the five cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        
        /// <summary>
        /// Created on first access of Factory and cached here.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlNationalCharacterLargeObjectType, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Makes a copy of this node overriding given provided values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNationalCharacterLargeObjectType Copy(System.Nullable<Option<SqlDataTypeSize>> size = default(System.Nullable<Option<SqlDataTypeSize>>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keywords are always reused from this node. A null size argument keeps the
            // current Size, while any Option, including an empty one, replaces it.
            var newNode = SqlEmit.Instance.CreateNationalCharacterLargeObjectType(National, Character, Large, Object, size == null ? Size : size.Value);
            // Records the link to the copy through the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Replace all child nodes throught provided context
        /// </summary>
        /// <param name="ctx">Context to manage the replacement</param>
        /// <returns>Returns a compound with all nodes replaced</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through the context and always emits a new node.
            return SqlEmit.Instance.CreateNationalCharacterLargeObjectType(
                national: ctx.Apply(National),
                character: ctx.Apply(Character),
                large: ctx.Apply(Large),
                @object: ctx.Apply(Object),
                size: ctx.Apply(Size));
        }
        
        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlNationalCharacterLargeObjectType, Builder>
        {
            protected override SqlNationalCharacterLargeObjectType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNationalCharacterLargeObjectType(ref location);
            }

            protected override SqlNationalCharacterLargeObjectType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNationalCharacterLargeObjectType(text);
            }

            public override Builder CreateBuilder(SqlNationalCharacterLargeObjectType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlNationalCharacterLargeObjectType>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlNationalCharacterLargeObjectType node, SerializerContext ctx)
            {
                ctx.Write(node.National);
                ctx.Write(node.Character);
                ctx.Write(node.Large);
                ctx.Write(node.Object);
                node.Size.Serialize(ctx);
            }

            protected override SqlNationalCharacterLargeObjectType CreateObject(SerializerContext ctx)
            {
                // Reads the four keywords and then the size, in the order WriteChildren wrote
                // them, using the non-validating constructor.
                return new SqlNationalCharacterLargeObjectType((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder class for SqlNationalCharacterLargeObjectType node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNationalCharacterLargeObjectType>
        {
            /// <summary>
            /// The only state this builder tracks; the keywords have no builder members.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlDataTypeSize> size;

            public Builder(SqlNationalCharacterLargeObjectType origin = null)
                : base(origin)
            {
                // Copies only the size, and only when present, so a builder made from a sizeless
                // node starts without a size.
                if (origin is object)
                {
                    if (origin.Size.HasValue)
                    {
                        this.size.Value = origin.Size.Value;
                    }
                }
            }
            
            /// <summary>
            /// This property represents astType of the node built with
            /// itGetsGiven builder is only valid for. This property is
            /// a AST specific and it is generated.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.NationalCharacterLargeObjectType;
                }
            }

            /// <summary>
            /// Builder for/with given type : <see cref="SqlDataTypeSize"/>
            /// </summary>
            public SqlDataTypeSize Size
            {
                get { return this.size.Value; }
                // Stored through the member helper, which is given this builder, rather than
                // assigned directly.
                set { this.size.SetValue(value, this); }
            }

            public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The size member is passed by reference so a nested builder can be kept on it.
                // BuildImpl uses that builder's result in preference to a plain value.
                return GetBuilder(factory, ref this.size);
            }

            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize
            {
                this.size.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlDataTypeSize> GetSizeSlot()
            {
                // The static lambda returns a reference to the builder's own size field, letting
                // the proxy read and write it.
                return CreateMemberProxy<SqlNationalCharacterLargeObjectType.Builder, SqlDataTypeSize>(this, static (SqlNationalCharacterLargeObjectType.Builder builder) => ref builder.size);
            }

            /// <summary>
            /// Implementation for abstract member on the real builder
            /// </summary>
            protected override SqlNationalCharacterLargeObjectType BuildImpl()
            {
                // With an origin the node is copied, so its keywords carry over unchanged.
                if (this.Origin != null)
                {
                    // Always passes a size wrapped in Option, built from the nested builder if one
                    // is set, otherwise from the stored value.
                    return this.Origin.Copy(size: Option.New(this.size.Builder?.Build() ?? this.size.Value), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin only the size and comments are given, because the builder
                    // has no keyword members to supply.
                    return SqlEmit.Instance.NationalCharacterLargeObjectType(size: (this.size.Builder?.Build() ?? this.size.Value), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Rethrows SqlEmit's ArgumentNullException as the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
