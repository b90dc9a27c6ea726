/*
 * An AST node for a simple data type written between two bracket punctuators, holding Lbracket,
 * TypeAlias, Rbracket and an optional DataTypeSize; the base SqlSimpleDataType stores TypeAlias
 * and DataTypeSize. The internal constructors reject a null Lbracket, TypeAlias or Rbracket
 * through MemberValidation and then hand off to protected constructors that assign the fields.
 * GetSlot exposes the children in the order Lbracket, TypeAlias, Rbracket, DataTypeSize, and the
 * serializer writes and reads them in that same order. Copy and Replace rebuild the node through
 * PgEmit.Instance, and the nested Builder edits TypeAlias and DataTypeSize before producing either
 * a copy of its origin node or a fresh node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Pg.Sql.Ast
{
    public class PgSimpleDataType : SqlSimpleDataType
    {
        /// <summary>
        /// Opening and closing punctuators around the type alias; GetSlot reports them as slots 0
        /// and 2, with TypeAlias in slot 1 between them.
        /// </summary>
        [FirstAttribute]
        public readonly SqlPunctuator Lbracket;

        [AfterAttribute("TypeAlias")]
        public readonly SqlPunctuator Rbracket;

        public const string NodeName = "SimpleDataType";

        #region FactoryRegion
#pragma warning disable 0219
        /// <summary>
        /// Every constructor reads this field into a discard, so the static initializer, which
        /// reads PgLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        [NonSerialized]
        private static readonly Nil InitToken = PgLanguageServices.InitToken;

        #endregion

        #region CheckNull
        /// <summary>
        /// Validation runs inside the argument list of the chained call, so a null member throws
        /// before any base constructor runs; MemberValidation either throws or returns true, so
        /// lbracket is always passed through unchanged, and the trailing 0 selects the
        /// non-validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgSimpleDataType(SqlPunctuator lbracket, SqlTypeAliasKeywordBase typeAlias, SqlPunctuator rbracket, Option<SqlDataTypeSize> dataTypeSize) : 
                this(MemberValidation(lbracket, typeAlias, rbracket) ? lbracket : null, typeAlias, rbracket, dataTypeSize, 0) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lbracket, SqlTypeAliasKeywordBase typeAlias, SqlPunctuator rbracket) {
            // Members are checked in the order Lbracket, TypeAlias, Rbracket and only the first
            // null is named; with both brackets null the exception names "Lbracket". DataTypeSize
            // is an Option and is not checked.
            string theMember = lbracket == null ? "Lbracket" : typeAlias == null ? "TypeAlias" : rbracket == null ? "Rbracket" : null;
            if (theMember != null) {
                throw new ArgumentNullException(theMember, "PgSimpleDataType must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Lowlevel constructors
        /// <summary>
        /// The __filler argument only tells this overload apart and is never read; no null check
        /// happens here, which lets the serializer's CreateObject rebuild nodes directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSimpleDataType(SqlPunctuator lbracket, SqlTypeAliasKeywordBase typeAlias, SqlPunctuator rbracket, Option<SqlDataTypeSize> dataTypeSize, int __filler) : 
                base(typeAlias, dataTypeSize, 0) {
            {
                _ = PgSimpleDataType.InitToken;
            }
            Lbracket = lbracket;
            Rbracket = rbracket;
        }
        /// <summary>
        /// Same validation as the other internal constructor, but the source location is carried
        /// into the base node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgSimpleDataType(SqlPunctuator lbracket, SqlTypeAliasKeywordBase typeAlias, SqlPunctuator rbracket, Option<SqlDataTypeSize> dataTypeSize, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(lbracket, typeAlias, rbracket) ? lbracket : null, typeAlias, rbracket, dataTypeSize) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSimpleDataType(ref LocationInfo locationInfo, SqlPunctuator lbracket, SqlTypeAliasKeywordBase typeAlias, SqlPunctuator rbracket, Option<SqlDataTypeSize> dataTypeSize) : 
                base(ref locationInfo, typeAlias, dataTypeSize) {
            {
                _ = PgSimpleDataType.InitToken;
            }
            Lbracket = lbracket;
            Rbracket = rbracket;
        }
        /// <summary>
        /// Used for error nodes: Lbracket and Rbracket stay null because no members are supplied.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSimpleDataType(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            {
                _ = PgSimpleDataType.InitToken;
            }
        }
        /// <summary>
        /// NodeFactory builds error nodes from raw text through this constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgSimpleDataType(Sequence<PlainAtom> text) : 
                base(text) {
            {
                _ = PgSimpleDataType.InitToken;
            }}
        /// <summary>
        /// Always passes true for the error flag; NodeFactory uses it for error nodes created from
        /// a location alone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgSimpleDataType(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            {
                _ = PgSimpleDataType.InitToken;
            }}
        #endregion

        #region UniversalConstructor

        /// <summary>
        /// Only the base class handles the atom; the bracket fields are not assigned here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSimpleDataType(PlainAtom node) : 
                base(node) {
            {
                _ = PgSimpleDataType.InitToken;
            }}
        #endregion

        #region Node contracts
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PgConstants.SimpleDataType;
            }
        }
        /// <summary>
        /// Valid indices are 0 to 3, matching SlotCount; slot 3 defers to the Option's own Fill, so
        /// an absent size is handled by the Option, and any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Lbracket);
                case 1: return slot.Fill(TypeAlias);
                case 2: return slot.Fill(Rbracket);
                case 3: { Option<SqlDataTypeSize> local1 = this.DataTypeSize; return local1.Fill(ref slot); }
            }
            throw new ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }
        #endregion

        #region NodeFactory

        /// <summary>
        /// Created on first access to Factory and cached in this field afterwards.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<PgSimpleDataType, PgSimpleDataType.Builder> Factory {
            get {
                return factory != null ? factory : (factory = new NodeFactory());
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null typeAlias keeps the current alias; dataTypeSize is a nullable Option, so null
        /// keeps the current size while a supplied Option, even an empty one, replaces it. The
        /// brackets are always reused from this node, and TrackCopy links the new node to this one
        /// through the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgSimpleDataType Copy(SqlTypeAliasKeywordBase typeAlias = null, Option<SqlDataTypeSize>? dataTypeSize = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = PgEmit.Instance.CreateSimpleDataType(Lbracket,
                                               typeAlias == null ? TypeAlias : typeAlias,
                                               Rbracket,
                                               dataTypeSize != null ? dataTypeSize.Value : DataTypeSize);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Reflector

        #endregion

        #region Replace
        /// <summary>
        /// Each child, brackets included, is passed through the replacer context and a new node is
        /// built from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return PgEmit.Instance.CreateSimpleDataType(ctx.Apply(Lbracket),
                                               ctx.Apply(TypeAlias),
                                               ctx.Apply(Rbracket),
                                               ctx.Apply(DataTypeSize));
        }
        #endregion

        #region Services
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return PgLanguageServices.Instance;
            }
        }

        #endregion

        #region NodeFactoryImpl
        /// <summary>
        /// Supplies error nodes for a location or a text run, and builders seeded from an existing
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgSimpleDataType, Builder> {

            protected override PgSimpleDataType CreateErrorNode(ref LocationInfo location) {
                return new PgSimpleDataType(ref location);
            }

            protected override PgSimpleDataType CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgSimpleDataType(text);
            }

            public override Builder CreateBuilder(PgSimpleDataType node) {
                return new Builder(node);
            }
        }
        #endregion

        #region PgSimpleDataTypeSerializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgSimpleDataType> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// This write order must match the read order in CreateObject: Lbracket, TypeAlias,
            /// Rbracket, then the size Option.
            /// </summary>
            protected override void WriteChildren(PgSimpleDataType node, SerializerContext ctx) {
                ctx.Write(node.Lbracket);
                ctx.Write(node.TypeAlias);
                ctx.Write(node.Rbracket);
                {
                    Option<SqlDataTypeSize> localLocalVar1 = node.DataTypeSize;
                    localLocalVar1.Serialize(ctx);
                }
            }
            /// <summary>
            /// Uses the filler constructor, so deserialized members are not null-checked.
            /// </summary>
            protected override PgSimpleDataType CreateObject(SerializerContext ctx) {
                return new PgSimpleDataType((SqlPunctuator)ctx.Read(),
                                   (SqlTypeAliasKeywordBase)ctx.Read(),
                                   (SqlPunctuator)ctx.Read(),
                                   Option<SqlDataTypeSize>.Read(ctx),
                                   0);
            }
        }
        #endregion

        #region Builder Class
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723732243200L; // The unique key for (public readonly) class PgSimpleDataType.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgSimpleDataType> {

            /// <summary>
            /// The builder holds only the alias and the size; the brackets come from the origin
            /// when copying and are not passed in the fresh-build path.
            /// </summary>
            private SqlTypeAliasKeywordBase typeAlias;
            private Member<SqlDataTypeSize> dataTypeSize;

            #region Lowlevel and copy constructors
            /// <summary>
            /// With an origin, the alias is copied and the size only when the origin's Option has a
            /// value; without one, both members start empty.
            /// </summary>
            public Builder(PgSimpleDataType origin = null) : 
                    base(origin) {
                if (origin != null) {
                    this.typeAlias = origin.TypeAlias;
                    {
                        Option<SqlDataTypeSize> local = origin.DataTypeSize;
                        if (local.HasValue) {
                            this.dataTypeSize.Value = origin.DataTypeSize.Value;
                        }
                    }
                }
            }

            #endregion

            #region Public properties
            public override int TypeId {
                get {
                    return PgConstants.SimpleDataType;
                }
            }
            public SqlTypeAliasKeywordBase TypeAlias {
                get {
                    return this.typeAlias;
                }
                set {
                    // Null is refused only for a builder without an origin; with an origin, a null
                    // alias makes BuildImpl pass null to Copy, which keeps the origin's alias.
                    if (this.Origin == null && value == null) {
                        throw new System.ArgumentNullException("value", "TypeAlias value can't be null.");
                    }
                    this.typeAlias = value;
                    this.SetModified();
                }
            }
            public SqlDataTypeSize DataTypeSize {
                get {
                    return dataTypeSize.Value;
                }
                set {
                    this.dataTypeSize.SetValue(value, this);
                }
            }
            #endregion

            #region Subtree accessors
            public TBuilder GetDataTypeSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode: SqlDataTypeSize {
                return this.GetBuilder(factory, ref this.dataTypeSize);
            }
            public void SetDataTypeSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDataTypeSize {
                this.dataTypeSize.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataTypeSize> GetDataTypeSizeSlot() {
                return CreateMemberProxy(this, builder => ref builder.dataTypeSize);
            }
            #endregion
            #region BuildImpl
            /// <summary>
            /// With an origin, the node is produced by Copy, and the size is always wrapped in a
            /// non-null nullable Option, so Copy takes it in place of the origin's size; a child
            /// builder, if set, wins over the stored value. Without an origin,
            /// PgEmit.Instance.SimpleDataType builds the node with the comments, and an
            /// ArgumentNullException from it is turned into the builder's missing-member exception.
            /// </summary>
            protected override PgSimpleDataType BuildImpl() {
                if (this.Origin != null) {
                    var copy = this.Origin.Copy(typeAlias == null ? null : typeAlias,
                                                (Option<SqlDataTypeSize>?)Option.New(dataTypeSize.Builder == null ? this.dataTypeSize.Value : dataTypeSize.Builder.Build()),
                                                CopyTrackerToken);
                    return copy;
                }
                try {
                    return PgEmit.Instance.SimpleDataType(typeAlias,
                                         dataTypeSize.Builder == null ? this.dataTypeSize.Value : dataTypeSize.Builder.Build(),
                                         Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
