/*
 * InfPcRepository is an immutable AST node for a repository element. It holds a required name
 * literal, four optional literal attributes and an ordered sequence of folders. ReadFrom parses
 * the node from an XmlReader, and WriteTo writes it back as a REPOSITORY element with the same
 * attribute and child names. GetSlot, Replace, the Serializer and Copy all visit the six members
 * in one fixed order: name, database type, code page, version, parent repository, folders. The
 * nested Builder is the mutable counterpart: it edits members and then rebuilds a node, through
 * Copy when it started from an existing node and through InfPcEmit otherwise.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// All member fields are readonly, so changing a node means making a new one through Copy,
    /// Replace or Builder.
    /// </summary>
    public class InfPcRepository : InfPcCompound
    {
        /// <summary>
        /// Required member: the validating constructors throw ArgumentNullException when it is
        /// null, and WriteTo dereferences it without a check.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// Optional attributes are wrapped in Option, and WriteTo emits each one only when it holds
        /// a value.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> DatabaseType;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> CodePage;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> Version;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> ParentRepository;
        /// <summary>
        /// Holds folders in the order their FOLDER child elements appeared in the source.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<InfPcFolder> Folders;
        
        public const string NodeName = "Repository";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        #region Reader nodes from data source

        /// <summary>
        /// Expects the reader to be on the element's start tag. It consumes the whole element,
        /// including its end tag, and leaves the reader on the node that follows it.
        /// </summary>
        public static InfPcRepository ReadFrom(XmlReader reader)
        {
            var emit = InfPcEmit.Instance;
                    // Any attribute missing from the element leaves its local null when it reaches
                    // emit.Repository.
                    InfPcLiteral Name = default;
        InfPcLiteral DatabaseType = default;
        InfPcLiteral CodePage = default;
        InfPcLiteral Version = default;
        InfPcLiteral ParentRepository = default;
        var folders = new List<InfPcFolder>();
            // Each attribute is matched by name, so the order in which the attributes appear in
            // the source does not matter.
            while (reader.MoveToNextAttribute())
            {
                // The literal is built before the name is checked, so it is also built for an
                // unknown attribute just before that attribute throws.
                var nodeBuilder = emit.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        Name = nodeBuilder;
                        break;
                    case "DATABASETYPE":
                        DatabaseType = nodeBuilder;
                        break;
                    case "CODEPAGE":
                        CodePage = nodeBuilder;
                        break;
                    case "VERSION":
                        Version = nodeBuilder;
                        break;
                    case "PARENTREPOSITORY":
                        ParentRepository = nodeBuilder;
                        break;
                    default:
                        // A single unrecognised attribute aborts the whole read instead of being
                        // ignored.
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                };
            };
            // Returns the reader from the last attribute to the element node, so that
            // IsEmptyElement and Read act on the element itself.
            reader.MoveToElement();
            // A self-closing element has no end tag, so one Read moves past it and the node gets
            // an empty folder list.
            if (reader.IsEmptyElement) { reader.Read(); }
            else
            {
                // Steps from the start tag onto the first child node.
                reader.Read();
                // The loop only advances itself for non-element nodes, so InfPcFolder.ReadFrom
                // must leave the reader past the folder it reads; the loop stops at this element's
                // end tag.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Whitespace, text and comment nodes between folders are skipped one Read at a
                    // time.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                                                if (reader.Name == "FOLDER")
                        {
                            folders.Add(InfPcFolder.ReadFrom(reader));
                        }  else 
                        {
                            // Any child element other than FOLDER aborts the read.
                            throw new InvalidOperationException("Unexpected element "+reader.Name);
                        }  
                    }  else 
                    {
                        reader.Read();
                    }
                }
                // Consumes this element's end tag so the caller continues with the next sibling.
                reader.Read();
            }
            // For example, an element with NAME="R1" and two FOLDER children yields a name literal
            // "R1", four null optionals and an array of two folders.
            return emit.Repository(Name, DatabaseType, CodePage, Version, ParentRepository, folders.ToArray());
        }

        #endregion Reader nodes from data source

        #region Serialize node as a language would do

        /// <summary>
        /// Writes the attributes in a fixed order (NAME, DATABASETYPE, CODEPAGE, VERSION,
        /// PARENTREPOSITORY) and then the folders. The attribute and child names are the ones
        /// ReadFrom accepts, so the output can be read back.
        /// </summary>
        public override void WriteTo(XmlWriter writer) 
        {
            writer.WriteStartElement("REPOSITORY");
            // The literal's value is written through AsString.
            writer.WriteAttributeString("NAME",Name.Value.AsString());
            DatabaseType.IfSome(v => writer.WriteAttributeString("DATABASETYPE",v.Value.AsString()));
            CodePage.IfSome(v => writer.WriteAttributeString("CODEPAGE",v.Value.AsString()));
            Version.IfSome(v => writer.WriteAttributeString("VERSION",v.Value.AsString()));
            ParentRepository.IfSome(v => writer.WriteAttributeString("PARENTREPOSITORY",v.Value.AsString()));
            // Each folder writes its own element, and the folders keep their sequence order.
            foreach (var child in Folders)
            {
                child.WriteTo(writer);
            };
            // With no folders, XmlWriter closes the element in its short, self-closing form.
            writer.WriteEndElement();
        }
    
        #endregion Serialize node as a language would do

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so null checks happen before
        /// any field is set; the trailing 0 selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcRepository(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> databaseType, Zenletia.Common.AST.Option<InfPcLiteral> codePage, Zenletia.Common.AST.Option<InfPcLiteral> version, Zenletia.Common.AST.Option<InfPcLiteral> parentRepository, Zenletia.Common.AST.Sequence<InfPcFolder> folders) 
            : this(MemberValidation(name, folders) ? name : default, databaseType, codePage, version, parentRepository, folders, 0) 
        { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, Zenletia.Common.AST.Sequence<InfPcFolder> folders) 
        {
            // Name is checked first, so when both members are null the exception reports "Name".
            string __memberName = name is null ? "Name" : (folders is null) ? "Folders" : default;
            
            if (__memberName is not null)
            {
                // The member name becomes the exception's parameter name; Builder.BuildImpl
                // catches this ArgumentNullException and converts it with
                // GetMissingMemberException.
                throw new ArgumentNullException(__memberName, $"InfPcRepository must not contain null members.");
            };
            return true;
        }

        /// <summary>
        /// Unvalidated path: the int parameter only tells this overload apart from the validated
        /// one, and Serializer.CreateObject uses it, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcRepository(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> databaseType, Zenletia.Common.AST.Option<InfPcLiteral> codePage, Zenletia.Common.AST.Option<InfPcLiteral> version, Zenletia.Common.AST.Option<InfPcLiteral> parentRepository, Zenletia.Common.AST.Sequence<InfPcFolder> folders, int __filler) 
            : base(0)
        {
            this.Name = name;
            this.DatabaseType = databaseType;
            this.CodePage = codePage;
            this.Version = version;
            this.ParentRepository = parentRepository;
            this.Folders = folders;
        }

        /// <summary>
        /// Same validation as the first constructor, for callers that also supply source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcRepository(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> databaseType, Zenletia.Common.AST.Option<InfPcLiteral> codePage, Zenletia.Common.AST.Option<InfPcLiteral> version, Zenletia.Common.AST.Option<InfPcLiteral> parentRepository, Zenletia.Common.AST.Sequence<InfPcFolder> folders, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(name, folders) ? name : default, databaseType, codePage, version, parentRepository, folders) 
        { }

        /// <summary>
        /// Passes false to the base class, so a node built with a location is marked as not being
        /// an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcRepository(ref LocationInfo locationInfo, InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> databaseType, Zenletia.Common.AST.Option<InfPcLiteral> codePage, Zenletia.Common.AST.Option<InfPcLiteral> version, Zenletia.Common.AST.Option<InfPcLiteral> parentRepository, Zenletia.Common.AST.Sequence<InfPcFolder> folders) 
            : base(ref locationInfo, false)
        {
            this.Name = name;
            this.DatabaseType = databaseType;
            this.CodePage = codePage;
            this.Version = version;
            this.ParentRepository = parentRepository;
            this.Folders = folders;
        }

        /// <summary>
        /// Leaves every member at its default value; the caller chooses through isError whether the
        /// node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcRepository(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node made from raw text atoms; Name and Folders stay null and the options stay at
        /// their default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcRepository(Zenletia.Common.AST.Sequence<PlainAtom> text) 
            : base(text)
        { }

        /// <summary>
        /// Error node carrying only a location, always flagged as an error;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcRepository(ref LocationInfo locationInfo ) 
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Builds the node from a single plain atom, and the members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcRepository(PlainAtom node) 
            : base(node)
        { }

        #endregion Constructors

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so nodes and builders of this type share
        /// one identifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get
            {
                return InfPcConstants.Repository;
            }
        }
        
        /// <summary>
        /// Maps slot indexes 0 to 5 onto the members in declaration order; for example, index 3
        /// fills the slot from Version. The Option and Sequence members fill the slot themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    return this.DatabaseType.Fill(ref slot);
                case 2:
                    return this.CodePage.Fill(ref slot);
                case 3:
                    return this.Version.Fill(ref slot);
                case 4:
                    return this.ParentRepository.Fill(ref slot);
                case 5:
                    return this.Folders.Fill(ref slot);
            }
            // Any index outside 0 to 5 throws.
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        #region node builder and creation

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<InfPcRepository, InfPcRepository.Builder> Factory
        {
            get
            {
                // Lazy initialisation of the shared factory field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Each omitted argument keeps the current member. The options are nullable Options, so
        /// passing a present but empty Option clears an attribute, while null keeps it. Name and
        /// folders use ??, so Copy cannot set them to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcRepository Copy(InfPcLiteral name = null, Option<InfPcLiteral>? databaseType = default, Option<InfPcLiteral>? codePage = default, Option<InfPcLiteral>? version = default, Option<InfPcLiteral>? parentRepository = default, Zenletia.Common.AST.Sequence<InfPcFolder> folders = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var newNode = InfPcEmit.Instance.CreateRepository(name ?? this.Name, databaseType.HasValue ? databaseType.Value : this.DatabaseType, codePage.HasValue ? codePage.Value : this.CodePage, version.HasValue ? version.Value : this.Version, parentRepository.HasValue ? parentRepository.Value : this.ParentRepository, folders ?? this.Folders);
            // Records the new node as a copy of this one, using the optional token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to every member in slot order and builds a new node;
            // unlike Copy, it records no copy tracking.
            var newNode = InfPcEmit.Instance.CreateRepository(ctx.Apply(this.Name), ctx.Apply(this.DatabaseType), ctx.Apply(this.CodePage), ctx.Apply(this.Version), ctx.Apply(this.ParentRepository), ctx.Apply(this.Folders));
            return newNode;
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<InfPcRepository, InfPcRepository.Builder>
        {
            protected override InfPcRepository CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcRepository(ref location);
            }

            protected override InfPcRepository CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new InfPcRepository(text);
            }

            public override InfPcRepository.Builder CreateBuilder(InfPcRepository node)
            {
                return new InfPcRepository.Builder(node);
            }
        }

        #endregion node builder and creation
        
        /// <summary>
        /// Exported as an ISerializerDelegate; its Key tags this node type in the serialized
        /// stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcRepository>
        {            
            public override long Key 
            { 
                get { return uniqueKey; }  
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject: name, the four options,
            /// then the folders.
            /// </summary>
            protected override void WriteChildren(InfPcRepository node, SerializerContext ctx) 
            {
                ctx.Write(node.Name);
                node.DatabaseType.Serialize(ctx);
                node.CodePage.Serialize(ctx);
                node.Version.Serialize(ctx);
                node.ParentRepository.Serialize(ctx);
                node.Folders.Serialize(ctx);
            }
            
            protected override InfPcRepository CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a stream holding a null name is not
                // rejected here.
                return new InfPcRepository((InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Sequence<InfPcFolder>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723730829917L;
        
        #region AST builder
        /// <summary>
        /// Mutable builder: each literal member is a Member wrapper that holds either a value or a
        /// nested builder for that value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcRepository>
        {
            BaseBuilder.Member<InfPcLiteral> name;

            BaseBuilder.Member<InfPcLiteral> databaseType;

            BaseBuilder.Member<InfPcLiteral> codePage;

            BaseBuilder.Member<InfPcLiteral> version;

            BaseBuilder.Member<InfPcLiteral> parentRepository;

            /// <summary>
            /// The plain folder sequence; foldersBuilder, once it has been created, takes priority
            /// over it at build time.
            /// </summary>
            Zenletia.Common.AST.Sequence<InfPcFolder> folders;
            Zenletia.Common.AST.SequenceBuilder<InfPcFolder> foldersBuilder;

            /// <summary>
            /// Copies only the options that hold a value, so absent attributes leave their members
            /// unset.
            /// </summary>
            public Builder(InfPcRepository origin = null) :base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    if (origin.DatabaseType.HasValue ) databaseType.Value = origin.DatabaseType.Value;
                    if (origin.CodePage.HasValue ) codePage.Value = origin.CodePage.Value;
                    if (origin.Version.HasValue ) version.Value = origin.Version.Value;
                    if (origin.ParentRepository.HasValue ) parentRepository.Value = origin.ParentRepository.Value;
                    folders = origin.Folders;
                }
            }

            public override int TypeId
            {
                get
                {
                    return InfPcConstants.Repository;
                }
            }

            public InfPcLiteral Name 
            {
                get 
                {
                    return name.Value;
                }

                set 
                {
                    // Only Name rejects null; the other literal setters accept null to mark the
                    // attribute as absent.
                    name.SetValue(value ?? throw new ArgumentNullException("value", $"Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                // Returns a nested builder for the name member, made through the given factory; a
                // pending nested builder takes priority over a stored value in BuildImpl.
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode :InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy can read and write
                // the member without capturing this builder.
                return CreateMemberProxy(this, static (builder) => ref builder.name);
            }

            public InfPcLiteral DatabaseType 
            {
                get 
                {
                    return databaseType.Value;
                }

                set 
                {
                    // Accepts null, which leaves the database type absent in the built node.
                    databaseType.SetValue(value, this);
                }
            }

            public TBuilder GetDatabaseTypeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref databaseType);
            }

            public void SetDatabaseTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode :InfPcLiteral
            {
                databaseType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDatabaseTypeSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.databaseType);
            }

            public InfPcLiteral CodePage 
            {
                get 
                {
                    return codePage.Value;
                }

                set 
                {
                    codePage.SetValue(value, this);
                }
            }

            public TBuilder GetCodePageBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref codePage);
            }

            public void SetCodePageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode :InfPcLiteral
            {
                codePage.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetCodePageSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.codePage);
            }

            public InfPcLiteral Version 
            {
                get 
                {
                    return version.Value;
                }

                set 
                {
                    version.SetValue(value, this);
                }
            }

            public TBuilder GetVersionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref version);
            }

            public void SetVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode :InfPcLiteral
            {
                version.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetVersionSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.version);
            }

            public InfPcLiteral ParentRepository 
            {
                get 
                {
                    return parentRepository.Value;
                }

                set 
                {
                    parentRepository.SetValue(value, this);
                }
            }

            public TBuilder GetParentRepositoryBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref parentRepository);
            }

            public void SetParentRepositoryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode :InfPcLiteral
            {
                parentRepository.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetParentRepositorySlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.parentRepository);
            }

            public Zenletia.Common.AST.SequenceBuilder<InfPcFolder> FoldersBuilder 
            {
                get
                {
                    // Created on first access from the current folder sequence, so edits made
                    // through it start from the existing folders.
                    return foldersBuilder ?? (foldersBuilder = CreateSequenceBuilder(folders));
                }
            }

            public Zenletia.Common.AST.Sequence<InfPcFolder> Folders
            {
                get
                {
                    return this.folders;
                }

                // Setting the sequence drops any folders builder, so pending edits made through an
                // earlier FoldersBuilder are discarded.
                set
                {
                    folders = value;
                    SetModified();
                    foldersBuilder = default;
                }
            }

            /// <summary>
            /// For each literal member, a nested builder's result is preferred over the stored
            /// value.
            /// </summary>
            protected override InfPcRepository BuildImpl()
            {
                // With an origin node, the result comes from Copy so copy tracking is kept; the
                // options are always wrapped in a present Option, so Copy replaces each one rather
                // than keeping the origin's value.
                if (Origin != null) 
                {
                    return Origin.Copy(
                        name: name.GetValue(),
                        databaseType: Option.New(databaseType.Builder?.Build() ?? databaseType.Value),
                        codePage: Option.New(codePage.Builder?.Build() ?? codePage.Value),
                        version: Option.New(version.Builder?.Build() ?? version.Value),
                        parentRepository: Option.New(parentRepository.Builder?.Build() ?? parentRepository.Value),
                        folders: foldersBuilder?.Build() ?? folders,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                // Without an origin, the node is created fresh, and the null checks on Name and
                // Folders apply.
                try 
                {
                    return InfPcEmit.Instance.Repository(
                        name: name.GetValue(),
                        databaseType: databaseType.Builder?.Build() ?? databaseType.Value,
                        codePage: codePage.Builder?.Build() ?? codePage.Value,
                        version: version.Builder?.Build() ?? version.Value,
                        parentRepository: parentRepository.Builder?.Build() ?? parentRepository.Value,
                        folders: foldersBuilder?.Build() ?? folders
                    );
                } catch (ArgumentNullException cause) {
                    // Turns the validation's ArgumentNullException into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(cause); ;
                };
            }
        }

        #endregion AST builder
    }
}
