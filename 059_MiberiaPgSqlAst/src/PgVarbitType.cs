/*
 * An AST node for the varbit data type, holding the Varbit keyword and an optional Size; it
 * reports the Bit SQL type under the name "Varbit". Internal constructors reject a null keyword
 * and then hand off to protected constructors that assign the fields, while the error and text
 * constructors serve NodeFactory. GetSlot exposes Varbit then Size, and the serializer writes and
 * reads them in that order through the non-validating constructor. Copy and Replace rebuild
 * through PgEmit.Instance, and the nested Builder edits only Size, producing a copy of its origin
 * or a fresh node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Pg.Sql.Ast
{
    public class PgVarbitType : SqlDataType
    {
        /// <summary>
        /// The keyword is slot 0 and the optional size is slot 1.
        /// </summary>
        public readonly PgKeyword Varbit;
        public readonly Option<SqlDataTypeSize> Size;

        public const string NodeName = "VarbitType";

        #region FactoryRegion
#pragma warning disable 0219
        [NonSerialized]
        private static readonly Nil InitToken = PgLanguageServices.InitToken;

        /// <summary>
        /// The reported type and name are fixed; GetName ignores its format argument, and GetSize
        /// returns the value held in Size.
        /// </summary>
        public override SqlType Value => SqlType.Bit;
        public override ITypeSize GetSize() => Size.Value;
        public override string GetName(NameFormat format) => "Varbit";

        #endregion

        #region CheckNull
        /// <summary>
        /// Only the keyword is validated; Size is an Option and is passed on unchecked.
        /// MemberValidation throws or returns true, so varbit always reaches the filler overload
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgVarbitType(PgKeyword varbit, Option<SqlDataTypeSize> size) : 
                this(MemberValidation(varbit) ? varbit : null, size, 0) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword varbit) {
            string theMember = varbit == null ? "Varbit" : null;
            if (theMember != null) {
                throw new ArgumentNullException(theMember, "PgVarbitType must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Lowlevel constructors
        /// <summary>
        /// The __filler argument only tells this overload apart; no null check happens, which is
        /// how the serializer's CreateObject rebuilds nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgVarbitType(PgKeyword varbit, Option<SqlDataTypeSize> size, int __filler) :
                base(0) {
            {
                _ = PgVarbitType.InitToken;
            }
            Varbit = varbit;
            Size = size;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgVarbitType(PgKeyword varbit, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(varbit) ? varbit : null, size) {
        }
        /// <summary>
        /// Passes false for the error flag, unlike the location-only constructor below, which marks
        /// the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgVarbitType(ref LocationInfo locationInfo, PgKeyword varbit, Option<SqlDataTypeSize> size) : 
                base(ref locationInfo, false) {
            {
                _ = PgVarbitType.InitToken;
            }
            Varbit = varbit;
            Size = size;
        }
        /// <summary>
        /// Leaves Varbit and Size unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgVarbitType(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            {
                _ = PgVarbitType.InitToken;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgVarbitType(Sequence<PlainAtom> text) : 
                base(text) {
            {
                _ = PgVarbitType.InitToken;
            }}
        /// <summary>
        /// NodeFactory uses this for error nodes from a location; the base receives true as the
        /// error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgVarbitType(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            {
                _ = PgVarbitType.InitToken;
            }}
        #endregion

        #region UniversalConstructor

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgVarbitType(PlainAtom node) : 
                base(node) {
            {
                _ = PgVarbitType.InitToken;
            }}
        #endregion

        #region Node contracts
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PgConstants.VarbitType;
            }
        }
        /// <summary>
        /// Index 1 defers to the Option's Fill, so an absent size is handled there; indices outside
        /// 0 to 1 throw, in line with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Varbit);
                case 1: return this.Size.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        #endregion

        #region NodeFactory

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<PgVarbitType, PgVarbitType.Builder> Factory {
            get {
                return factory != null ? factory : (factory = new NodeFactory());
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null argument keeps the current Size, while a supplied Option, even an empty one,
        /// replaces it; the Varbit keyword is always reused, and TrackCopy links the copy to this
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgVarbitType Copy(Option<SqlDataTypeSize>? size = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = PgEmit.Instance.CreateVarbitType(Varbit,
                                               size != null ? size.Value : Size);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Reflector

        #endregion

        #region Replace
        /// <summary>
        /// Both the keyword and the size pass through the replacer context before the new node is
        /// built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return PgEmit.Instance.CreateVarbitType(ctx.Apply(Varbit),
                                               ctx.Apply(Size));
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
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgVarbitType, Builder> {

            protected override PgVarbitType CreateErrorNode(ref LocationInfo location) {
                return new PgVarbitType(ref location);
            }

            protected override PgVarbitType CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgVarbitType(text);
            }

            public override Builder CreateBuilder(PgVarbitType node) {
                return new Builder(node);
            }
        }
        #endregion

        #region PgVarbitTypeSerializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgVarbitType> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order must match CreateObject: keyword first, then the size Option.
            /// </summary>
            protected override void WriteChildren(PgVarbitType node, SerializerContext ctx) {
                ctx.Write(node.Varbit);
                node.Size.Serialize(ctx);
            }
            /// <summary>
            /// Goes through the filler constructor, so a null keyword read back is not rejected
            /// here.
            /// </summary>
            protected override PgVarbitType CreateObject(SerializerContext ctx) {
                return new PgVarbitType((PgKeyword)ctx.Read(),
                                          Option<SqlDataTypeSize>.Read(ctx),
                                          0);
            }
        }
        #endregion

        #region Builder Class
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723732245060L; // The unique key for (public readonly) class PgVarbitType.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgVarbitType> {

            /// <summary>
            /// The only member the builder edits; the keyword is taken from the origin in Copy and
            /// is not passed when building without an origin.
            /// </summary>
            private Member<SqlDataTypeSize> size;

            #region Lowlevel and copy constructors
            /// <summary>
            /// The size is copied from the origin only when its Option has a value.
            /// </summary>
            public Builder(PgVarbitType origin = null) : 
                    base(origin) {
                if (origin != null) {
                    {
                        Option<SqlDataTypeSize> local = origin.Size;
                        if (local.HasValue) {
                            this.size.Value = origin.Size.Value;
                        }
                    }
                }
            }

            #endregion

            #region Public properties
            public override int TypeId {
                get {
                    return PgConstants.VarbitType;
                }
            }
            public SqlDataTypeSize Size {
                get {
                    return size.Value;
                }
                set {
                    this.size.SetValue(value, this);
                }
            }
            #endregion

            #region Subtree accessors
            public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode: SqlDataTypeSize {
                return this.GetBuilder(factory, ref this.size);
            }
            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDataTypeSize {
                this.size.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataTypeSize> GetSizeSlot() {
                return CreateMemberProxy(this, builder => ref builder.size);
            }
            #endregion
            #region BuildImpl
            /// <summary>
            /// With an origin, Copy receives the size wrapped in a non-null nullable Option, so it
            /// always replaces the origin's size, and a child builder's result is used even when it
            /// is null. Without an origin, the ?? falls back to the stored size when there is no
            /// child builder or its Build returns null; an ArgumentNullException from PgEmit is
            /// turned into the builder's missing-member exception.
            /// </summary>
            protected override PgVarbitType BuildImpl() {
                if (this.Origin != null) {
                    var copy = this.Origin.Copy((Option<SqlDataTypeSize>?)Option.New(size.Builder == null ? this.size.Value : size.Builder.Build()),
                                                CopyTrackerToken);
                    return copy;
                }
                try {
                    return PgEmit.Instance.VarbitType((size.Builder?.Build()) ?? this.size.Value,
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
