/*
 * Represents the ST_GEOMETRY data type in the syntax tree as an immutable node with one required
 * keyword and three optional children: a qualifier prefix, a length and an inline length.
 * Validating constructors check the keyword through MemberValidation. The filler and location
 * constructors assign fields directly, and error and unclosed nodes carry no members. GetSlot, the
 * serializer and Replace all visit the children in one fixed order (prefix, keyword, length,
 * inline length), so that order must stay aligned across them. Changes go through Copy, Replace or
 * the nested Builder, which produce new nodes through TdEmit rather than altering an existing one.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;


namespace Miberia.T12Data.Sql.Ast
{    
    // #start_generated : <ST_GEOMETRY>
    /// <summary> Class definition for ST_GEOMETRY nodes. </summary>
    [Category("Data Type", true, false)]
    [GrammarElement("ST GEOMETRY", true, false)]
    public partial class TdSTGeometry : SqlDataType
    {
        #region Members
        /// <summary>
        /// Optional qualifier; when present, GetName puts its keyword text and dot text in front of
        /// the type keyword.
        /// </summary>
        public readonly Option<TdSysubtlib> Syssubtlib;
        /// <summary>
        /// Required keyword; each validating constructor throws if it is null, and Copy always
        /// carries it over unchanged.
        /// </summary>
        public readonly TdKeyword St_geometry;
        /// <summary>
        /// Optional length child, held in slot index 2.
        /// </summary>
        public readonly Option<SqlDataTypeSize> GeometryLength;
        /// <summary>
        /// Optional inline length child, held in slot index 3.
        /// </summary>
        public readonly Option<TdInLineLength> InLineLength;
        public const string NodeName = "STGeometry";
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        #endregion
        /// <summary>
        /// Reports the data type by casting TdType.STGeometry to SqlType.
        /// </summary>
        public override SqlType Value => (SqlType)TdType.STGeometry;
        /// <summary>
        /// Yields exactly one name, the empty string, so a caller enumerating names gets one blank
        /// entry rather than none.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Names {get { yield return string.Empty; } }

        public override string GetName(NameFormat format)
        {
            // Without a qualifier the result is the keyword's text alone. With one, the qualifier
            // keyword text, the dot text and the type keyword text are joined without spaces, so
            // parts A, "." and B give "A.B". The format argument is not used.
            return Syssubtlib.Value is null ? St_geometry.Kind.ToText() : $"{Syssubtlib.Value.Sysudtlib.Kind.ToText()}{Syssubtlib.Value.Dot.Text}{St_geometry.Kind.ToText()}";
        }

        static TdSTGeometry()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        #region constructors
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usability", "CA1801:ReviewUnusedParameters")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword st_geometry)
        {
            // Only the keyword is required; the Option members may be empty and are not checked
            // here.
            var memberName = st_geometry is null ? "St_geometry" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdSTGeometry must not contain null members.");
            }
            // Returning true lets constructor chains call this inside a ternary, so validation
            // runs before this(...) forwards the arguments; the false branch is never reached
            // because failure throws instead.
            return true;
        }
        /// <summary> Creates a child element of the TdSTGeometry syntax node. </summary>
        [ExcludeFromCodeCoverage]
        internal TdSTGeometry(Option<TdSysubtlib> syssubtlib, TdKeyword st_geometry, Option<SqlDataTypeSize> geometryLength, Option<TdInLineLength> inLineLength) : this(MemberValidation(st_geometry) ? syssubtlib : default, st_geometry, geometryLength, inLineLength, 0) { }

        /// <summary>
        /// Validates the keyword, then forwards to the location-aware protected constructor with
        /// every argument unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSTGeometry(Option<TdSysubtlib> syssubtlib, TdKeyword st_geometry, Option<SqlDataTypeSize> geometryLength, Option<TdInLineLength> inLineLength, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(st_geometry) ? syssubtlib : default, st_geometry, geometryLength, inLineLength) { }

        /// <summary>
        /// Assigns members without validation; the unused int parameter only separates this
        /// overload from the validating one with the same leading parameters. Both the validating
        /// constructor and the serializer's CreateObject end here.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSTGeometry(Option<TdSysubtlib> syssubtlib, TdKeyword st_geometry, Option<SqlDataTypeSize> geometryLength, Option<TdInLineLength> inLineLength, int __filler)
        : base(0)
        {
            // Discarding a read of InitToken makes each instance constructor touch the static
            // field without storing it.
            _ = InitToken;
            Syssubtlib = syssubtlib;
            this.St_geometry = st_geometry;
            GeometryLength = geometryLength;
            InLineLength = inLineLength;
        }
        /// <summary> Creates a child element of the TdSTGeometry syntax node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSTGeometry(ref LocationInfo locationInfo, Option<TdSysubtlib> syssubtlib, TdKeyword st_geometry, Option<SqlDataTypeSize> geometryLength, Option<TdInLineLength> inLineLength)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            Syssubtlib = syssubtlib;
            this.St_geometry = st_geometry;
            GeometryLength = geometryLength;
            InLineLength = inLineLength;
        }
        /// <summary> Creates an unclosed TdSTGeometry node .</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSTGeometry(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Assigns no members, so an unclosed or error node has no keyword and default optional
            // children.
            _ = InitToken;
        }
        /// <summary> Creates an error TdSTGeometry node .</summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSTGeometry(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary> Creates an error TdSTGeometry node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal TdSTGeometry(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary> Creates a new TdSTGeometry node.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSTGeometry(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion
        #region properties
        /// <summary> Gets the node type. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.STGeometry; } }
        /// <summary> Gets a slot in the node, may return null if the slot is empty. const ref Slot slot </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 3 match SlotCount and the serializer's write order. Optional children
            // fill the slot through their Option wrapper, the required keyword fills it directly,
            // and any other index throws ArgumentException.
            switch (index)
            {
                case 0:
                    return Syssubtlib.Fill( ref slot);
                case 1:
                    return slot.Fill(St_geometry);
                case 2:
                    return GeometryLength.Fill( ref slot);
                case 3:
                    return InLineLength.Fill( ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary> Gets the number of children in this node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        /// <summary> Gets the language services of this node. </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        #endregion
        #region factory
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized form; TdSysubtlib uses its
        /// own distinct constant.
        /// </summary>
        private const long uniqueKey = 639276723624390152L;
        /// <summary> Gets the factory associated with this class. </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdSTGeometry, Builder> Factory { get {return factory ?? (factory = new NodeFactory());} }

        /// <summary> Node factory for TdSTGeometry  </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSTGeometry, Builder>
        {
            /// <summary>
            /// Error nodes made by the factory go through the constructors that mark the node as an
            /// error.
            /// </summary>
            protected override TdSTGeometry CreateErrorNode(ref LocationInfo location) { return new TdSTGeometry(ref location); }
            protected override TdSTGeometry CreateErrorNode(Sequence<PlainAtom> text) { return new TdSTGeometry(text); }
            public override Builder CreateBuilder(TdSTGeometry node) { return new Builder(node); }
        }
        #endregion
        #region copy
        /// <summary> Returns a copy of the TdSTGeometry node syntax node. </summary>
        [ExcludeFromCodeCoverage]
        public TdSTGeometry Copy(Option<TdSysubtlib>? syssubtlib = default, Option<SqlDataTypeSize>? geometryLength = default, Option<TdInLineLength>? inLineLength = default, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            // Each nullable argument left null keeps the current child, while a supplied Option
            // replaces it, even an empty one, which clears that child. The keyword cannot be
            // changed here. For example, Copy(geometryLength: an empty Option) keeps the prefix
            // and inline length but drops the length.
            var result = TdEmit.Instance.CreateSTGeometry(syssubtlib: syssubtlib.HasValue ? syssubtlib.Value  : this.Syssubtlib, st_geometry: this.St_geometry, geometryLength: geometryLength.HasValue ? geometryLength.Value  : this.GeometryLength, inLineLength: inLineLength.HasValue ? inLineLength.Value  : this.InLineLength);
            // Records the link from this node to its copy, using the given tracker source if one
            // is passed.
            TrackCopy(result, trackerTokenSource: trackerTokenSource);

            return result;
        }
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes all four children through the replacer context and rebuilds the node from the
            // results in slot order.
            return TdEmit.Instance.CreateSTGeometry(
                syssubtlib: ctx.Apply(this.Syssubtlib),
                st_geometry: ctx.Apply(this.St_geometry),
                geometryLength: ctx.Apply(this.GeometryLength),
                inLineLength: ctx.Apply(this.InLineLength));
        }
        #endregion
        #region serialization
        [Export(typeof(ISerializerDelegate))][SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdSTGeometry>
        {
            public override long Key { get { return TdSTGeometry.uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(TdSTGeometry node, SerializerContext ctx)
            {
                node.Syssubtlib.Serialize(ctx);
                ctx.Write(node.St_geometry);
                node.GeometryLength.Serialize(ctx);
                node.InLineLength.Serialize(ctx);

            }
            protected override TdSTGeometry CreateObject(SerializerContext ctx)
            {
                // Reads prefix, keyword, length and inline length in write order and uses the
                // filler constructor, so no null check runs on the keyword read back.
                return new TdSTGeometry(
                Option<TdSysubtlib>.Read(ctx),
                (TdKeyword)ctx.Read(),
                Option<SqlDataTypeSize>.Read(ctx),
                Option<TdInLineLength>.Read(ctx),
                0);
            }
        }
        #endregion
        #region builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSTGeometry>
        {
            /// <summary>
            /// Seeds the member fields from the origin node, copying only the optional children
            /// that are present; the keyword stays on the origin and is reused later by Copy.
            /// </summary>
            public Builder(TdSTGeometry origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Syssubtlib.HasValue) { syssubtlib.Value = origin.Syssubtlib.Value ; }
                        if (origin.GeometryLength.HasValue) { geometryLength.Value = origin.GeometryLength.Value ; }
                            if (origin.InLineLength.HasValue) { inLineLength.Value = origin.InLineLength.Value ; }
}
}
            #region node identity
            public override int TypeId { get { return TdConstants.STGeometry; } }
            #endregion

            #region builders and slots

            /// <summary>
            /// Holds either a set value or a child builder for the prefix; BuildImpl prefers the
            /// child builder's output over the stored value.
            /// </summary>
            Member<TdSysubtlib> syssubtlib;
            
            public TdSysubtlib Syssubtlib { get { return syssubtlib.Value; } set {syssubtlib.SetValue(value, this); } }
            /// <summary>
            /// Obtains a child builder for the prefix from the given factory through the base
            /// builder, bound to this member field by reference.
            /// </summary>
            public TBuilder GetSyssubtlibBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdSysubtlib where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<TdSysubtlib, TNode, TBuilder>(factory, ref syssubtlib); }

            public void SetSyssubtlibBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdSysubtlib
            { syssubtlib.SetBuilder((IAstBuilder<TdSysubtlib>)builder,this); }

            /// <summary>
            /// Exposes the prefix member as a proxy that reads and writes the field by reference.
            /// </summary>
            public MemberProxy<TdSysubtlib> GetSyssubtlibSlot()
            { return CreateMemberProxy(this, b => ref b.syssubtlib); }

            Member<SqlDataTypeSize> geometryLength;
            
            public SqlDataTypeSize GeometryLength { get { return geometryLength.Value; } set {geometryLength.SetValue(value, this); } }
            public TBuilder GetGeometryLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref geometryLength); }

            public void SetGeometryLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            { geometryLength.SetBuilder((IAstBuilder<SqlDataTypeSize>)builder,this); }

            public MemberProxy<SqlDataTypeSize> GetGeometryLengthSlot()
            { return CreateMemberProxy(this, b => ref b.geometryLength); }

            Member<TdInLineLength> inLineLength;
            
            public TdInLineLength InLineLength { get { return inLineLength.Value; } set {inLineLength.SetValue(value, this); } }
            public TBuilder GetInLineLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdInLineLength where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<TdInLineLength, TNode, TBuilder>(factory, ref inLineLength); }

            public void SetInLineLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdInLineLength
            { inLineLength.SetBuilder((IAstBuilder<TdInLineLength>)builder,this); }

            public MemberProxy<TdInLineLength> GetInLineLengthSlot()
            { return CreateMemberProxy(this, b => ref b.inLineLength); }
            #endregion

            protected override TdSTGeometry BuildImpl()
            {
                // With an origin, each optional child comes from its child builder if one was set,
                // otherwise from the stored value. Each is wrapped with Option.New and passed to
                // Copy, so the origin's keyword is kept.
                if (Origin != null) { return Origin.Copy(syssubtlib: Option.New(syssubtlib.Builder?.Build() ?? this.syssubtlib.Value), geometryLength: Option.New(geometryLength.Builder?.Build() ?? this.geometryLength.Value), inLineLength: Option.New(inLineLength.Builder?.Build() ?? this.inLineLength.Value), trackerTokenSource:CopyTrackerToken);}
                try
                {
                    // Without an origin, a fresh node is made from the same member choices plus
                    // any collected comments.
                    return TdEmit.Instance.STGeometry(syssubtlib: syssubtlib.Builder?.Build() ?? this.syssubtlib.Value, geometryLength: geometryLength.Builder?.Build() ?? this.geometryLength.Value, inLineLength: inLineLength.Builder?.Build() ?? this.inLineLength.Value, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing required member surfaces as ArgumentNullException and is rethrown
                    // in the builder's missing-member form.
                    throw GetMissingMemberException(e); 
                }
            }
} 
#endregion
    }
    // #end_generated
}
