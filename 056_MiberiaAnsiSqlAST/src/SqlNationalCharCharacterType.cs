/*
 * Models the NATIONAL CHAR/CHARACTER [VARYING] [size] data type as an immutable AST node with two
 * required keyword children and two optional ones. Internal constructors check the required
 * members first and then delegate to protected constructors that only assign fields. Error and
 * raw-text constructors create placeholder nodes for the factory. The slot methods, Replace, Copy
 * and the serializer all walk the four children in the same order: National, CharCharacter,
 * Varying, Size. A nested Builder collects changes and then either copies an existing node or asks
 * SqlEmit for a new one.
 */
namespace Miberia.AnsiSql.AST
{
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;

    ///  <summary> SqlNationalCharCharacterType ::= N SqlDataTypeTypeAliasCharOrCharacter? V? SqlDataTypeSize? </summary>
    [Category("Data Type", true, false)]
    [GrammarElement("NATIONAL CHARACTER", true, false)]
    public class SqlNationalCharCharacterType : SqlDataType
    {/// <summary> N </summary>
        /// <summary>
        /// National and CharCharacter are required, while Varying and Size are wrapped in Option
        /// because the grammar marks them optional.
        /// </summary>
        public readonly SqlKeyword National;
        /// <summary> SqlDataTypeTypeAliasCharOrCharacter? </summary>
        public readonly SqlTypeAliasKeywordBase CharCharacter;
        /// <summary> V? </summary>
        public readonly Option<SqlKeyword> Varying;
        /// <summary> SqlDataTypeSize? </summary>
        public readonly Option<SqlDataTypeSize> Size;

        /// <summary> Name of the production == "NationalCharCharacterType" </summary>
        public const string NodeName = "NationalCharCharacterType";

        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized data, so it
        /// must stay distinct from other nodes' keys.
        /// </summary>
        private const long uniqueKey = 639276723486548007L;
        
        /// <summary>
        /// Only the presence of the VARYING keyword decides the type: with it the node reports
        /// NationalCharacterVarying, and without it NationalCharacter. The size plays no part.
        /// </summary>
        public override SqlType Value => Varying.HasValue ? SqlType.NationalCharacterVarying : SqlType.NationalCharacter;
        
        public override ITypeSize GetSize() 
        {
            // Hands back whatever the optional Size wraps, with no defaulting here.
            return Size.Value;
        }
        
        public override string GetName(NameFormat format) 
        {
            // Built from the text of the CharCharacter kind, upper-cased with the invariant
            // culture, so a kind whose text is char yields NATIONAL CHAR. Neither the format
            // argument nor the VARYING keyword affects the result.
            return $"NATIONAL {EnumValues.ToText(CharCharacter.Kind).ToUpperInvariant()}";
        }

        /// <summary>
        /// MemberValidation runs inside the chaining expression, so the null checks happen before
        /// any field is assigned. It either throws or returns true, so national always passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNationalCharCharacterType(SqlKeyword national, SqlTypeAliasKeywordBase charCharacter, Option<SqlKeyword> varying, Option<SqlDataTypeSize> size)
            : this(
                    MemberValidation(national, charCharacter) ? national : default,
                    charCharacter,
                    varying,
                    size,
                    0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming the member, not the parameter, when National or
        /// CharCharacter is null. The optional members aren't checked because Option already
        /// carries absence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword national, SqlTypeAliasKeywordBase charCharacter)
        {
            if (national is null) throw new ArgumentNullException(nameof(National), "SqlNationalCharCharacterType must not contain null members.");
            if (charCharacter is null) throw new ArgumentNullException(nameof(CharCharacter), "SqlNationalCharCharacterType must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns fields without checks. The unused trailing int only separates this signature
        /// from the internal validating one, and the serializer uses this constructor to rebuild
        /// nodes it has read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharCharacterType(SqlKeyword national, SqlTypeAliasKeywordBase charCharacter, Option<SqlKeyword> varying, Option<SqlDataTypeSize> size, int __filler)
         : base(0)
        {
            this.National = national;
            this.CharCharacter = charCharacter;
            this.Varying = varying;
            this.Size = size;
        }
        
        /// <summary>
        /// Same validation path as the constructor above, but for nodes that carry source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNationalCharCharacterType(SqlKeyword national, SqlTypeAliasKeywordBase charCharacter, Option<SqlKeyword> varying, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo)
            : this(
                    ref locationInfo,
                    MemberValidation(national, charCharacter) ? national : default,
                    charCharacter,
                    varying,
                    size)
        {
        }
        
        /// <summary>
        /// Assigns fields with location and no validation. It is reached after MemberValidation in
        /// the internal overload, or from derived types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharCharacterType(ref LocationInfo locationInfo, SqlKeyword national, SqlTypeAliasKeywordBase charCharacter, Option<SqlKeyword> varying, Option<SqlDataTypeSize> size)
         : base(ref locationInfo)
        {
            this.National = national;
            this.CharCharacter = charCharacter;
            this.Varying = varying;
            this.Size = size;
        }
        
        /// <summary>
        /// Lets derived types create a childless node at a location, flagged as an error or not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharCharacterType(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node that keeps the raw atoms it was parsed from. NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNationalCharCharacterType(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Always marks the node as an error. NodeFactory uses it when only a location is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNationalCharCharacterType(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlNationalCharCharacterType(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.NationalCharCharacterType;
        
        /// <summary>
        /// Maps child positions to members in declaration order. Optional children fill through
        /// their Option, so an absent value is handled there. The indices must agree with
        /// SlotCount, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(National);
                case 1: return slot.Fill(CharCharacter);
                case 2: return Varying.Fill(ref slot);
                case 3: return Size.Fill(ref slot);
                        default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        
        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlNationalCharCharacterType, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Makes a copy of this node overriding given provided values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNationalCharCharacterType Copy(SqlTypeAliasKeywordBase charCharacter = null, System.Nullable<bool> varying = default(System.Nullable<bool>), System.Nullable<Option<SqlDataTypeSize>> size = default(System.Nullable<Option<SqlDataTypeSize>>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // National is always taken from this node. For varying, null keeps the current
            // Varying, true makes a fresh VARYING keyword and false drops it. For example,
            // Copy(varying: false) on NATIONAL CHAR VARYING(10) gives NATIONAL CHAR(10). A null
            // charCharacter or size likewise keeps the existing child.
            var newNode = SqlEmit.Instance.CreateNationalCharCharacterType(National, charCharacter == null ? CharCharacter : charCharacter, varying == null ? Varying : varying.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Varying : (Option<SqlKeyword>)Option.Empty, size == null ? Size : size.Value);
            // Records the link between this node and its copy through the optional token source.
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
            // Every child, optional ones included, goes through the context, and a new node is
            // emitted even when nothing changed.
            return SqlEmit.Instance.CreateNationalCharCharacterType(
                national: ctx.Apply(National),
                charCharacter: ctx.Apply(CharCharacter),
                varying: ctx.Apply(Varying),
                size: ctx.Apply(Size));
        }
        
        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlNationalCharCharacterType, Builder>
        {
            protected override SqlNationalCharCharacterType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNationalCharCharacterType(ref location);
            }

            protected override SqlNationalCharCharacterType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNationalCharCharacterType(text);
            }

            public override Builder CreateBuilder(SqlNationalCharCharacterType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlNationalCharCharacterType>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly.
            /// </summary>
            protected override void WriteChildren(SqlNationalCharCharacterType node, SerializerContext ctx)
            {
                ctx.Write(node.National);
                ctx.Write(node.CharCharacter);
                node.Varying.Serialize(ctx);
                node.Size.Serialize(ctx);
            }

            protected override SqlNationalCharCharacterType CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and uses the
                // non-validating constructor.
                return new SqlNationalCharCharacterType((SqlKeyword)ctx.Read(), (SqlTypeAliasKeywordBase)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder class for SqlNationalCharCharacterType node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNationalCharCharacterType>
        {
            /// <summary>
            /// Nullable so the builder can tell "not set" (null) from an explicit true or false.
            /// Copy reads these as keep, add or remove VARYING.
            /// </summary>
            private SqlTypeAliasKeywordBase charCharacter;
            private System.Nullable<bool> varying;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlDataTypeSize> size;

            public Builder(SqlNationalCharCharacterType origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    this.charCharacter = origin.CharCharacter;
                    if (origin.Varying.HasValue)
                    {
                        // Inside this branch HasValue is true, so varying becomes true. When the
                        // origin has no VARYING, varying stays null, meaning unchanged.
                        this.varying = origin.Varying.HasValue;
                    }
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
                    return SqlConstants.NationalCharCharacterType;
                }
            }

            /// <summary>
            /// Builder for/with given type : <see cref="SqlTypeAliasKeywordBase"/>
            /// </summary>
            public SqlTypeAliasKeywordBase CharCharacter
            {
                get { return this.charCharacter; }
                set
                {
                    // Null is rejected only for a fresh builder. With an origin, null means keep
                    // the origin's CharCharacter when BuildImpl calls Copy.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "CharCharacter value can't be null.");
                    }
                    this.charCharacter = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Builder for/with given type : <see cref="SqlKeyword"/>, which is true or false.
            /// </summary>
            public System.Nullable<bool> Varying
            {
                get { return this.varying; }
                set { this.varying = value; this.SetModified(); }
            }

            /// <summary>
            /// Builder for/with given type : <see cref="SqlDataTypeSize"/>
            /// </summary>
            public SqlDataTypeSize Size
            {
                get { return this.size.Value; }
                // Stored through the member helper, which is given this builder, rather than
                // assigned directly like the other properties.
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
                // The static lambda returns a reference to the builder's own size field, so the
                // proxy reads and writes that member directly.
                return CreateMemberProxy<SqlNationalCharCharacterType.Builder, SqlDataTypeSize>(this, static (SqlNationalCharCharacterType.Builder builder) => ref builder.size);
            }

            /// <summary>
            /// Implementation for abstract member on the real builder
            /// </summary>
            protected override SqlNationalCharCharacterType BuildImpl()
            {
                // A builder made from an existing node copies it, so members left unset fall back
                // to that node's values.
                if (this.Origin != null)
                {
                    // Size comes from a nested builder if one is set, otherwise from the stored
                    // value. It is passed wrapped in Option, so this path always gives Copy a size
                    // rather than null.
                    return this.Origin.Copy(charCharacter: this.charCharacter, varying: this.varying, size: Option.New(this.size.Builder?.Build() ?? this.size.Value), this.CopyTrackerToken);
                }

                try
                {
                    // A fresh builder has no node to fall back on, so every member comes from the
                    // builder along with its comments. National isn't passed here.
                    return SqlEmit.Instance.NationalCharCharacterType(charCharacter: this.charCharacter, varying: this.varying, size: (this.size.Builder?.Build() ?? this.size.Value), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing required member surfaces from SqlEmit as ArgumentNullException and
                    // is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
