/*
 * Defines the syntax-tree node for a VARYING character or binary type: a type keyword, a Varying
 * keyword and an optional size. The type keyword's kind chooses the reported SqlType and the text
 * returned by GetName. The two keywords are null-checked in the internal constructors, but the
 * size may be absent. The node exposes its three children through GetSlot, rebuilds itself through
 * Copy, Replace and SqlEmit, and serializes the children in a fixed order. The nested Builder lets
 * callers change the type keyword and the size before BuildImpl copies the original node or makes
 * a new one.
 */
namespace Miberia.AnsiSql.AST
{
    ///<summary>Represents a SqlCharacterVaryingType compound</summary>
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute(@"Data Type")]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute(@"CHARACTER VARYING")]
    public class SqlCharacterVaryingType : SqlDataType
    {
        /// <summary>
        /// The keyword whose Kind decides both Value and the name text; for example, a Kind of
        /// Nchar makes Value NCharVarying.
        /// </summary>
        public readonly SqlTypeAliasKeywordBase CharacterType;

        public readonly SqlKeyword Varying;

        /// <summary>
        /// Optional child; an empty Option stands for a type written without a size.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlDataTypeSize> Size;

        /// <summary>Name of the SqlCharacterVaryingType node</summary>
        public const string NodeName = "CharacterVaryingType";

        private static SqlCharacterVaryingType.NodeFactory factory;

        /// <summary>
        /// The constant that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723486529223L;

        public override SqlType Value
        {
            get
            {
                SqlType value;

                // Binary, Char and Nchar each map to their own VARYING type. Any other kind falls
                // to CharacterVarying, so a keyword kind with no case here is reported as
                // CharacterVarying.
                switch (this.CharacterType.Kind)
                {
                    case Keyword.Binary:
                        value = SqlType.BinaryVarying;
                        break;
                    case Keyword.Char:
                        value = SqlType.CharVarying;
                        break;
                    case Keyword.Nchar:
                        value = SqlType.NCharVarying;
                        break;
                    default:
                        value = SqlType.CharacterVarying;
                        break;
                }

                return value;
            }
        }

        public override System.Collections.Generic.IEnumerable<string> Names
        {
            get
            {
                // Yields a single empty string, the same as the SqlDataType default.
                yield return  string.Empty;
            }
        }

        public override ITypeSize GetSize()
        {
            // Returns the inner value of the optional Size child.
            return this.Size.Value;
        }

        public override string GetName(NameFormat format)
        {
            // The format argument is not used, so every format gives the same text: the keyword
            // kind's ToText() followed by " VARYING".
            return this.CharacterType.Kind.ToText() + " VARYING";
        }

        /// <summary>
        /// Validates before chaining, as in the other generated nodes. Only the two keywords are
        /// checked; size is passed through unchecked because it is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCharacterVaryingType(SqlTypeAliasKeywordBase characterType, SqlKeyword varying,  Zenletia.Common.AST.Option<SqlDataTypeSize> size)
            : this(MemberValidation(characterType, varying) ? characterType : null, varying, size, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTypeAliasKeywordBase characterType, SqlKeyword varying)
        {
            // CharacterType is checked first, so when both members are null the exception names
            // "CharacterType".
            var paramName = characterType is null? @"CharacterType" : varying is null? @"Varying" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SqlCharacterVaryingType must not contain null members.");
            return true;
        }

        /// <summary>
        /// Filler overload used by the serializer; it assigns all three members with no null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCharacterVaryingType(SqlTypeAliasKeywordBase characterType, SqlKeyword varying,  Zenletia.Common.AST.Option<SqlDataTypeSize> size, int __filler)
            : base(0)
        {
            this.CharacterType = characterType;
            this.Varying = varying;
            this.Size = size;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCharacterVaryingType(SqlTypeAliasKeywordBase characterType, SqlKeyword varying,  Zenletia.Common.AST.Option<SqlDataTypeSize> size, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(characterType, varying) ? characterType : null, varying,  size)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCharacterVaryingType(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlTypeAliasKeywordBase characterType, SqlKeyword varying,  Zenletia.Common.AST.Option<SqlDataTypeSize> size)
            : base(ref locationInfo, false)
        {
            this.CharacterType = characterType;
            this.Varying = varying;
            this.Size = size;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCharacterVaryingType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCharacterVaryingType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCharacterVaryingType(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCharacterVaryingType(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CharacterVaryingType;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.CharacterType);
                case 1:
                    return slot.Fill(this.Varying);
                case 2:
                    // The optional size fills its own slot through Option.Fill, unlike the two
                    // keywords, which are always present.
                    return this.Size.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot accepts (0, 1 and 2).
                return 3;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlCharacterVaryingType, SqlCharacterVaryingType.Builder> Factory
        {
            get
            {
                // Lazily creates the shared NodeFactory on the first read.
                return factory ?? (factory = new SqlCharacterVaryingType.NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCharacterVaryingType Copy(SqlTypeAliasKeywordBase characterType = null,  System.Nullable<Zenletia.Common.AST.Option<SqlDataTypeSize>> size = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Varying is always kept. A null characterType keeps the current keyword. Because size
            // is a Nullable Option, leaving it out (null) keeps the current size, while passing
            // any Option, even an empty one, replaces it.
            var result = SqlEmit.Instance.CreateCharacterVaryingType(characterType is null? this.CharacterType : characterType, this.Varying, size ?? this.Size);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to all three children, including the optional size, and
            // builds a new node from the results.
            return SqlEmit.Instance.CreateCharacterVaryingType(ctx.Apply(this.CharacterType),  ctx.Apply(this.Varying),  ctx.Apply(this.Size));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCharacterVaryingType, SqlCharacterVaryingType.Builder>
        {
            protected override SqlCharacterVaryingType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlCharacterVaryingType(ref location);
            }

            protected override SqlCharacterVaryingType CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlCharacterVaryingType(text);
            }

            public override SqlCharacterVaryingType.Builder CreateBuilder(SqlCharacterVaryingType node)
            {
                return new SqlCharacterVaryingType.Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute lets composition find this class as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCharacterVaryingType>
        {
            public override long Key
            {
                get
                {
                    return SqlCharacterVaryingType.uniqueKey;
                }
            }

            protected override void WriteChildren(SqlCharacterVaryingType node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes CharacterType, Varying and then Size. The Option writes itself, so an
                // empty size is handled by Option's own format. CreateObject reads the three back
                // in the same order.
                ctx.Write(node.CharacterType);
                ctx.Write(node.Varying);
                node.Size.Serialize(ctx);
            }

            protected override SqlCharacterVaryingType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlCharacterVaryingType((SqlTypeAliasKeywordBase)ctx.Read(), (SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCharacterVaryingType>
        {
            /// <summary>
            /// A plain field rather than a builder Member, so the type keyword can be set directly
            /// but not through a nested builder.
            /// </summary>
            private SqlTypeAliasKeywordBase characterType;

            private Zenletia.Common.AST.BaseBuilder.Member<SqlDataTypeSize> size;

            public Builder(SqlCharacterVaryingType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.characterType = origin.CharacterType;
                    // The size is copied only when the origin has one, so a builder made from a
                    // node without a size starts with an empty size member.
                    if (origin.Size.HasValue) this.size.Value = origin.Size.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.CharacterVaryingType;
                }
            }
            public SqlTypeAliasKeywordBase CharacterType
            {
                get
                {
                    return this.characterType;
                }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null is
                    // allowed because BuildImpl passes it to Copy, which then keeps the origin's
                    // keyword.
                    if (this.Origin is null && value is null)
                        throw new System.ArgumentNullException(nameof(value), $"CharacterType value can't be null.");
                    this.characterType = value;
                    // Marks the builder as changed, since this field does not go through a
                    // Member's SetValue.
                    base.SetModified();
                }
            }
            public SqlDataTypeSize Size
            {
                get
                {
                    return this.size.Value;
                }
                set
                {
                    // Unlike CharacterType, no null check is made here.
                    this.size.SetValue(value, this);
                }
            }

            public TBuilder GetSizeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.size);
            }

            public void SetSizeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            {
                this.size.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlDataTypeSize> GetSizeSlot()
            {
                // The static lambda returns the size member by reference, so the proxy works on
                // this builder's own field.
                return CreateMemberProxy<SqlCharacterVaryingType.Builder, SqlDataTypeSize>(this, static (builder) => ref builder.size);
            }

            protected override SqlCharacterVaryingType BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A size builder, if one is set, takes precedence over a plain size value; its
                    // built result is wrapped in Option.New and passed to Copy, which keeps the
                    // origin's Varying.
                    return this.Origin.Copy(this.characterType, Zenletia.Common.AST.Option.New((this.size.Builder as Zenletia.Common.AST.IBuilder<SqlDataTypeSize>)?.Build() ?? this.size.Value),  this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the keyword, the size and the comments go to
                        // SqlEmit; Varying is not supplied by the builder.
                        return SqlEmit.Instance.CharacterVaryingType(this.characterType, (this.size.Builder as Zenletia.Common.AST.IBuilder<SqlDataTypeSize>)?.Build() ?? this.size.Value, this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException from SqlEmit becomes the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }

    }
}
