/*
 * Represents a syntax-tree node for a file entry: a keyword, a required path and an optional
 * ignore clause. It implements IMLoadAst alongside the compound-node plumbing of the Zenletia AST
 * framework. The internal constructors validate only File and FileId, since Ignore is an Option
 * that may be empty. GetSlot, Replace and the serializer handle children in the order File,
 * FileId, Ignore, with the optional child filled and serialized through Option's own methods.
 * Nodes come from TdsEmit, either directly, via Copy and Replace, or via the Builder, whose
 * members hold either a finished node or a nested builder built on demand.
 */
#pragma warning disable 108, 109, 1591
#nullable enable

namespace Miberia.T12Data.Script.Ast
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    
    
    public class TdsMLAcceptFile : TdsCompound, IMLoadAst
    {
        public readonly TdsKeyword File;
        
        public readonly TdsPath FileId;
        
        /// <summary>
        /// Empty when the node has no ignore clause; GetSlot and the serializer go through Option's
        /// Fill, Serialize and Read, so the empty case is handled there.
        /// </summary>
        public readonly Option<TdsIgnore> Ignore;
        
        public const string NodeName = "MLAcceptFile";
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276723738979882L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLAcceptFile(TdsKeyword file, TdsPath fileId, Option<TdsIgnore> ignore) : 
            this(MemberValidation(file, fileId) ? file : null, fileId, ignore, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsKeyword file, TdsPath fileId)
        {
            // File is checked before FileId and only the first null is named; with both null the
            // exception names File.
            string memberName = file is null ? "File" : fileId is null ? "FileId" : null;
            if ((memberName is not null))
            {
                throw new System.ArgumentNullException(memberName, "TdsMLAcceptFile must not contain null members.");
            }
            return true;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptFile(TdsKeyword file, TdsPath fileId, Option<TdsIgnore> ignore, int __filler) : 
                base(0)
        {
            this.File = file;
            this.FileId = fileId;
            this.Ignore = ignore;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLAcceptFile(TdsKeyword file, TdsPath fileId, Option<TdsIgnore> ignore, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(file, fileId) ? file : null, fileId, ignore)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptFile(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsKeyword file, TdsPath fileId, Option<TdsIgnore> ignore) : 
                base(ref locationInfo, false)
        {
            this.File = file;
            this.FileId = fileId;
            this.Ignore = ignore;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptFile(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLAcceptFile(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLAcceptFile(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptFile(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.MLAcceptFile;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot 2 is filled by the Option itself, which decides what goes in the slot when
            // Ignore is empty. Indexes beyond 2 throw, matching SlotCount of 3.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.File);
                case 1:
                    return slot.Fill(this.FileId);
                case 2:
                    return this.Ignore.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<TdsMLAcceptFile, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdsMLAcceptFile Copy(TdsPath fileId = null, System.Nullable<Option<TdsIgnore>> ignore = default(System.Nullable<Option<TdsIgnore>>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLAcceptFile copy = TdsEmit.Instance.CreateMLAcceptFile(this.File, ((fileId is null) 
                        ? this.FileId
                        : fileId), (ignore.HasValue
                        ? ignore.Value
                        : this.Ignore));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with each child, the optional Ignore included, passed through the
            // replacer context.
            return TdsEmit.Instance.CreateMLAcceptFile(ctx.Apply(this.File), ctx.Apply(this.FileId), ctx.Apply(this.Ignore));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsMLAcceptFile, Builder>
        {
            protected override TdsMLAcceptFile CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsMLAcceptFile(ref location);
            }
            protected override TdsMLAcceptFile CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsMLAcceptFile(text);
            }
            public override Builder CreateBuilder(TdsMLAcceptFile node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover this serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLAcceptFile>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdsMLAcceptFile node, SerializerContext ctx)
            {
                // This write order must match CreateObject: File, FileId, then the Option for
                // Ignore.
                ctx.Write<TdsKeyword>(node.File);
                ctx.Write<TdsPath>(node.FileId);
                node.Ignore.Serialize(ctx);
            }
            
            protected override TdsMLAcceptFile CreateObject(SerializerContext ctx)
            {
                // Reads back in write order into the unchecked constructor, so MemberValidation is
                // skipped.
                return new TdsMLAcceptFile(((TdsKeyword)(ctx.Read())), ((TdsPath)(ctx.Read())), Zenletia.Common.AST.Option<TdsIgnore>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsMLAcceptFile>
        {
            /// <summary>
            /// Each Member holds either a value or a nested builder, and BuildImpl prefers the
            /// nested builder's result. The builder has no member for File.
            /// </summary>
            private BaseBuilder.Member<TdsPath> fileId;
            
            private BaseBuilder.Member<TdsIgnore> ignore;
            
            public Builder(TdsMLAcceptFile origin = null) : 
                    base(origin)
            {
                if ((origin is not null))
                {
                    this.fileId.Value = origin.FileId;
                    // Ignore is copied only when the origin has one, so a builder over a node
                    // without an ignore clause starts with no Ignore value.
                    if (origin.Ignore.HasValue)
                    {
                        this.ignore.Value = origin.Ignore.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.MLAcceptFile;
                }
            }
            
            public TdsPath FileId
            {
                get
                {
                    return this.fileId.Value;
                }
                set
                {
                    // Unlike the Ignore setter, this setter rejects null in every case, with or
                    // without an origin.
                    this.fileId.SetValue(value ?? throw new System.ArgumentNullException("value", "FileId value can\'t be null."), this);
                }
            }
            
            public TBuilder GetFileIdBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsPath where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes the member by reference so the base builder's GetBuilder can update this
                // builder's own field in place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsPath, TNode, TBuilder>(factory, ref this.fileId);
            }
            
            public TdsPath.Builder GetFileIdBuilder()
            {
                // Uses TdsPath.Factory as the default factory for the nested builder.
                return this.GetFileIdBuilder(TdsPath.Factory);
            }
            
            public void SetFileIdBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsPath
            {
                // After this, BuildImpl uses the attached builder's result in place of any stored
                // FileId value.
                this.fileId.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<TdsPath> GetFileIdSlot()
            {
                // The delegate returns the field by reference, so the proxy works on this
                // builder's member rather than on a copy of it.
                return CreateMemberProxy(this, delegate (Builder builder)
                {
                    return ref builder.fileId;
                });
            }
            
            public TdsIgnore Ignore
            {
                get
                {
                    return this.ignore.Value;
                }
                set
                {
                    // Null is accepted here, since Ignore is optional.
                    this.ignore.SetValue(value, this);
                }
            }
            
            public TBuilder GetIgnoreBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsIgnore where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsIgnore, TNode, TBuilder>(factory, ref this.ignore);
            }
            
            public TdsIgnore.Builder GetIgnoreBuilder()
            {
                return this.GetIgnoreBuilder(TdsIgnore.Factory);
            }
            
            public void SetIgnoreBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsIgnore
            {
                this.ignore.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<TdsIgnore> GetIgnoreSlot()
            {
                return CreateMemberProxy(this, delegate (Builder builder)
                {
                    return ref builder.ignore;
                });
            }
            
            protected override TdsMLAcceptFile BuildImpl()
            {
                if ((this.Origin is not null))
                {
                    // Ignore is wrapped with Option.New, which gives Copy a nullable that has a
                    // value, so the origin's Ignore is replaced by the builder's current one
                    // rather than kept. File is not passed and comes from the origin.
                    return this.Origin.Copy(this.fileId.Builder?.Build() ?? this.fileId.Value, Zenletia.Common.AST.Option.New(this.ignore.Builder?.Build() ?? this.ignore.Value), this.CopyTrackerToken);
                }
                try
                {
                    // For a fresh builder no File keyword is passed: the emitter call takes only
                    // the path, the ignore value and the builder's Comments.
                    return TdsEmit.Instance.MLAcceptFile(this.fileId.Builder?.Build() ?? this.fileId.Value, this.ignore.Builder?.Build() ?? this.ignore.Value, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A missing member surfaces as ArgumentNullException and is turned into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
