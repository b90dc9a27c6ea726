/*
 * Holds one FEFEProperty element of a DTSX package as an immutable AST node with four optional
 * string literals: Folder, FileSpec, FileNameRetrievalType and Recurse. ReadFrom turns the
 * element's attributes into literals through DtsxEmit, and WriteTo writes the present ones back as
 * attributes of an element with the same name. The constructors, serializer, slots, Copy, Replace
 * and Builder all handle the four members in that same fixed order. Changes never edit fields;
 * Copy, Replace and the nested Builder each produce a new node through DtsxEmit.
 */
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST 
{
    public class DtsxFEFEProperty : DtsxCompound
    {
        /// <summary>
        /// Each member stays empty when the matching XML attribute was absent, so a round trip does
        /// not invent attributes.
        /// </summary>
        public readonly Option<DtsxLiteral> Folder;
        public readonly Option<DtsxLiteral> FileSpec;
        public readonly Option<DtsxLiteral> FileNameRetrievalType;
        public readonly Option<DtsxLiteral> Recurse;
        /// <summary>
        /// Used as the element name by WriteTo; ReadFrom reads only attributes and accepts whatever
        /// element it is handed.
        /// </summary>
        public const string NodeName = "FEFEProperty";

        /// <summary>
        /// Values are kept as raw strings, so Recurse="True" becomes a string literal holding True
        /// rather than a boolean. For a missing attribute, Attribute returns null and the ?. chain
        /// skips Let, so null is passed for that argument.
        /// </summary>
        public static DtsxFEFEProperty ReadFrom(XElement element)
        {
            return DtsxEmit.Instance.FEFEProperty(
                folder: element.Attribute("Folder")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)),
                fileSpec: element.Attribute("FileSpec")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)),
                fileNameRetrievalType: element.Attribute("FileNameRetrievalType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)),
                recurse: element.Attribute("Recurse")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)));
        }

        /// <summary>
        /// Each attribute must be written between WriteStartElement and WriteEndElement. A node
        /// with all four members absent writes an empty FEFEProperty element.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement(NodeName);
            
            // Only present members produce attributes, written in the order Folder, FileSpec,
            // FileNameRetrievalType, Recurse.
            Folder.IfSome(folder => writer.WriteAttributeString("Folder", folder.Value.AsString()));
            FileSpec.IfSome(fileSpec => writer.WriteAttributeString("FileSpec", fileSpec.Value.AsString()));
            FileNameRetrievalType.IfSome(fileNameRetrievalType => writer.WriteAttributeString("FileNameRetrievalType", fileNameRetrievalType.Value.AsString()));
            Recurse.IfSome(recurse => writer.WriteAttributeString("Recurse", recurse.Value.AsString()));

            writer.WriteEndElement();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation() 
        {
            string nullMember = null;

            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "DtsxFEFEProperty must not contain null members.");
            return true;
        }

        #region Generated Constructors

        /// <summary>
        /// __filler only tells this overload apart from the others. Its value is ignored.
        /// </summary>
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxFEFEProperty(Option<DtsxLiteral> folder, Option<DtsxLiteral> fileSpec, Option<DtsxLiteral> fileNameRetrievalType, Option<DtsxLiteral> recurse) : this(folder, fileSpec, fileNameRetrievalType, recurse, 0) { }
        /// <summary>
        /// Moves the location to the front of the argument list to reach the protected constructor
        /// that keeps source location.
        /// </summary>
        internal DtsxFEFEProperty(Option<DtsxLiteral> folder, Option<DtsxLiteral> fileSpec, Option<DtsxLiteral> fileNameRetrievalType, Option<DtsxLiteral> recurse, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, folder, fileSpec, fileNameRetrievalType, recurse) { }

        [ExcludeFromCodeCoverage]
        protected DtsxFEFEProperty(Option<DtsxLiteral> folder, Option<DtsxLiteral> fileSpec, Option<DtsxLiteral> fileNameRetrievalType, Option<DtsxLiteral> recurse, int __filler): base(0)
        {
            this.Folder = folder; this.FileSpec = fileSpec; this.FileNameRetrievalType = fileNameRetrievalType; this.Recurse = recurse; }

        /// <summary>
        /// Passes false as the error flag, so a node built this way is a normal node carrying its
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFEFEProperty(ref LocationInfo locationInfo, Option<DtsxLiteral> folder, Option<DtsxLiteral> fileSpec, Option<DtsxLiteral> fileNameRetrievalType, Option<DtsxLiteral> recurse)
            : base(ref locationInfo, false)
        {
            this.Folder = folder; this.FileSpec = fileSpec; this.FileNameRetrievalType = fileNameRetrievalType; this.Recurse = recurse; }

        /// <summary>
        /// Lets the caller choose the error flag and sets no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFEFEProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error form built from raw text atoms; NodeFactory uses it for CreateErrorNode(text).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxFEFEProperty(Sequence<PlainAtom> text): base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses it for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxFEFEProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected DtsxFEFEProperty(PlainAtom node) : base(node) { }

        #endregion

        #region Serializer
        /// <summary>
        /// Returned as the serializer Key, so stored data can be matched back to this type.
        /// Changing it stops data written earlier from mapping here.
        /// </summary>
        private const long uniqueKey = 639276723910259860L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition discovers it rather than
        /// direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxFEFEProperty>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject. Swapping entries on
            /// either side would load values into the wrong members.
            /// </summary>
            protected override void WriteChildren(DtsxFEFEProperty node, SerializerContext ctx)
            {
                node.Folder.Serialize(ctx);
                node.FileSpec.Serialize(ctx);
                node.FileNameRetrievalType.Serialize(ctx);
                node.Recurse.Serialize(ctx);
            }

            protected override DtsxFEFEProperty CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four Read calls consume the stream
                // in the order WriteChildren wrote it. The trailing 0 selects the __filler
                // constructor.
                return new DtsxFEFEProperty(Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), 0);
            }
        }
        #endregion

        #region Factory
        /// <summary>
        /// Created on first access to Factory and reused afterwards; the ?? check takes no lock.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxFEFEProperty, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxFEFEProperty, Builder> {
            /// <summary>
            /// Error nodes at a location come from the constructor that passes true as the error
            /// flag.
            /// </summary>
            protected override DtsxFEFEProperty CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxFEFEProperty(ref location);
            }
            protected override DtsxFEFEProperty CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxFEFEProperty(text);
            }
            public override Builder CreateBuilder(DtsxFEFEProperty node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Accessors

        #region Children
        #endregion

        #region Slots
        /// <summary>
        /// Same id that Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return DtsxConstants.FEFEProperty; }
        }

        /// <summary>
        /// Indexes 0 to 3 follow member order, and each Fill result is returned unchanged. Any
        /// other index throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
          switch(index) {
            case 0: return Folder.Fill(ref slot);
            case 1: return FileSpec.Fill(ref slot);
            case 2: return FileNameRetrievalType.Fill(ref slot);
            case 3: return Recurse.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds"); }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            // Must equal the number of cases GetSlot handles.
            get { return 4; }
        }
        #endregion

        #endregion

        #region Model
        #region Copy
        /// <summary>
        /// Copy(folder, fileSpec, fileNameRetrievalType, recurse, trackerTokenSource) Creates a copy of this node optionally with any of the set of specified child members replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFEFEProperty Copy(Option<DtsxLiteral>? folder =null, Option<DtsxLiteral>? fileSpec =null, Option<DtsxLiteral>? fileNameRetrievalType =null, Option<DtsxLiteral>? recurse =null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member, and a supplied Option replaces it whatever
            // it holds. For example, Copy(recurse: x) keeps Folder, FileSpec and
            // FileNameRetrievalType from this node and takes Recurse from x.
            var result = DtsxEmit.Instance.CreateFEFEProperty(folder != null? folder.Value : this.Folder, fileSpec != null? fileSpec.Value : this.FileSpec, fileNameRetrievalType != null? fileNameRetrievalType.Value : this.FileNameRetrievalType, recurse != null? recurse.Value : this.Recurse);
            // Tracking runs on the finished copy, with the optional token source, before the copy
            // is returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to every member in slot order and builds a new node through
            // CreateFEFEProperty, as Copy does.
            return DtsxEmit.Instance.CreateFEFEProperty(ctx.Apply(this.Folder), ctx.Apply(this.FileSpec), ctx.Apply(this.FileNameRetrievalType), ctx.Apply(this.Recurse));
        }
        

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxFEFEProperty>
        {
            /// <summary>
            /// Each member holds either a plain value or a child builder; BuildImpl uses the child
            /// builder's result when there is one.
            /// </summary>
            private Member<DtsxLiteral> folder;
            private Member<DtsxLiteral> fileSpec;
            private Member<DtsxLiteral> fileNameRetrievalType;
            private Member<DtsxLiteral> recurse;

            public Builder(DtsxFEFEProperty origin = null) :
                base(origin) 
            {
                
                // Only members present on the origin are copied in; absent ones leave the builder
                // member at its default.
                if (origin != null)
                {
                    if (origin.Folder.HasValue)
                        this.folder.Value = origin.Folder.Value;
                    if (origin.FileSpec.HasValue)
                        this.fileSpec.Value = origin.FileSpec.Value;
                    if (origin.FileNameRetrievalType.HasValue)
                        this.fileNameRetrievalType.Value = origin.FileNameRetrievalType.Value;
                    if (origin.Recurse.HasValue)
                        this.recurse.Value = origin.Recurse.Value;
                }
            }
            
            public override int TypeId
            {
                get {
                    return DtsxConstants.FEFEProperty;
                }
            }
            #region Children Properties
            public DtsxLiteral Folder {
                get { return this.folder.Value; }
                set { folder.SetValue(value, this); }
            }
            /// <summary>
            /// The factory's builder is bound by ref to the folder member, so BuildImpl later
            /// builds whatever is edited through it.
            /// </summary>
            public TBuilder GetFolderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                { return (this as IBaseBuilder).GetBuilder(factory, ref this.folder); }
            public void SetFolderBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                { this.folder.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetFolderSlot() {
                
            // The ref-returning lambda gives the proxy direct access to the folder field of
            // whichever builder it is given.
            return CreateMemberProxy<Builder, DtsxLiteral>(this, new MemberAccessor<DtsxLiteral, Builder>(@this => ref @this.folder)); }
            
            public DtsxLiteral FileSpec {
                get { return this.fileSpec.Value; }
                set { fileSpec.SetValue(value, this); }
            }
            /// <summary>
            /// FileSpec follows the same value, child-builder and slot pattern as Folder.
            /// </summary>
            public TBuilder GetFileSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                { return (this as IBaseBuilder).GetBuilder(factory, ref this.fileSpec); }
            public void SetFileSpecBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                { this.fileSpec.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetFileSpecSlot() {
                
            return CreateMemberProxy<Builder, DtsxLiteral>(this, new MemberAccessor<DtsxLiteral, Builder>(@this => ref @this.fileSpec)); }
            
            public DtsxLiteral FileNameRetrievalType {
                get { return this.fileNameRetrievalType.Value; }
                set { fileNameRetrievalType.SetValue(value, this); }
            }
            /// <summary>
            /// FileNameRetrievalType follows the same value, child-builder and slot pattern as
            /// Folder.
            /// </summary>
            public TBuilder GetFileNameRetrievalTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                { return (this as IBaseBuilder).GetBuilder(factory, ref this.fileNameRetrievalType); }
            public void SetFileNameRetrievalTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                { this.fileNameRetrievalType.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetFileNameRetrievalTypeSlot() {
                
            return CreateMemberProxy<Builder, DtsxLiteral>(this, new MemberAccessor<DtsxLiteral, Builder>(@this => ref @this.fileNameRetrievalType)); }
            
            public DtsxLiteral Recurse {
                get { return this.recurse.Value; }
                set { recurse.SetValue(value, this); }
            }
            /// <summary>
            /// Recurse follows the same value, child-builder and slot pattern as Folder.
            /// </summary>
            public TBuilder GetRecurseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                { return (this as IBaseBuilder).GetBuilder(factory, ref this.recurse); }
            public void SetRecurseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                { this.recurse.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetRecurseSlot() {
                
            return CreateMemberProxy<Builder, DtsxLiteral>(this, new MemberAccessor<DtsxLiteral, Builder>(@this => ref @this.recurse)); }
            #endregion


            protected override DtsxFEFEProperty BuildImpl()
            {
                
                // With an origin, the build goes through Copy so the CopyTrackerToken links the
                // old and new nodes. Each member is wrapped in Option.New, so all four are passed
                // as supplied and replaced by the builder's current result.
                if (Origin != null)
                    return Origin.Copy(Zenletia.Common.AST.Option.New<DtsxLiteral>(this.folder.Builder?.Build() ?? this.folder.Value), Zenletia.Common.AST.Option.New<DtsxLiteral>(this.fileSpec.Builder?.Build() ?? this.fileSpec.Value), Zenletia.Common.AST.Option.New<DtsxLiteral>(this.fileNameRetrievalType.Builder?.Build() ?? this.fileNameRetrievalType.Value), Zenletia.Common.AST.Option.New<DtsxLiteral>(this.recurse.Builder?.Build() ?? this.recurse.Value), CopyTrackerToken);
                // Without an origin a fresh node is emitted. An ArgumentNullException raised while
                // building is rethrown as this builder's missing-member exception.
                try {
                return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.FEFEProperty(this.folder.Builder?.Build() ?? this.folder.Value, this.fileSpec.Builder?.Build() ?? this.fileSpec.Value, this.fileNameRetrievalType.Builder?.Build() ?? this.fileNameRetrievalType.Value, this.recurse.Builder?.Build() ?? this.recurse.Value); }
            catch(System.ArgumentNullException e) { throw this.GetMissingMemberException(e); } }
        }
        #endregion
        #endregion
    }
}
