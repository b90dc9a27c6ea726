/*
 * Models a syntax node with three children, a Source statement, a Pipe punctuator and a Consumer
 * statement, as an immutable compound whose fields are fixed at construction. The internal
 * constructors check all three children for null and then chain into protected constructors that
 * only assign; error and placeholder constructors leave the children unset. Tree walkers reach
 * children through GetSlot by index 0 to 2, and the serializer writes and reads them in that same
 * order. Copy and Replace build new nodes through SfEmit rather than changing this one, and the
 * nested Builder edits only Source and Consumer, rebuilding from an origin node by copying it.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    /// <include file='Doc.xml' path='Ast/Element[@name="Class" and @fullname="SfPipeStatement"]/*' />
    public class SfPipeStatement:SqlStat,ISfAst
    {
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Fields"]/*' />
        /// <summary>Represents the '<c>Source</c>' child.</summary>
        public readonly Miberia.AnsiSql.AST.SqlStat Source;
        
        /// <summary>Represents the '<c>Pipe</c>' child.</summary>
        public readonly SfPunctuator Pipe;
        
        /// <summary>Represents the '<c>Consumer</c>' child.</summary>
        public readonly Miberia.AnsiSql.AST.SqlStat Consumer;
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Constructors" and not(@overload)]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfPipeStatement(Miberia.AnsiSql.AST.SqlStat source, SfPunctuator pipe, Miberia.AnsiSql.AST.SqlStat consumer) : 
                this(MemberValidation(source, pipe, consumer) ? source : null, pipe, consumer, 0)
        {
        }
        
        /// <summary>
        /// Finds the first null child in the order Source, Pipe, Consumer and throws
        /// ArgumentNullException with that child's name as the parameter name; with all three set
        /// it returns true. Calling it inside the constructor initializer runs the check before the
        /// chained constructor assigns anything, which is why its result is wrapped in a
        /// conditional expression. Example: with source and consumer both null the reported name is
        /// Source, since only the first missing member is named.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlStat source, SfPunctuator pipe, Miberia.AnsiSql.AST.SqlStat consumer)
        {
            string missingMember = (source == null ? "Source" :
                                    (pipe == null ? "Pipe" :
                                    (consumer == null ? "Consumer" :
                                     null)));
            
            if ((missingMember != null)) {
                throw new System.ArgumentNullException(missingMember, "SfPipeStatement must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Assigns the children without any null check and passes 0 to the base. The unused int
        /// parameter only separates this overload from the validating one with the same three node
        /// parameters. Serializer.CreateObject goes through this constructor, so restored children
        /// are not checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfPipeStatement(Miberia.AnsiSql.AST.SqlStat source, SfPunctuator pipe, Miberia.AnsiSql.AST.SqlStat consumer, int __filler) : 
                base(0)
        {
            // Reads the static token and discards it; the static constructor that sets it copies
            // SfLanguageServices.InitToken, so that type is touched before any node field is
            // assigned.
            _ = InitToken;
            this.Source = source;
            this.Pipe = pipe;
            this.Consumer = consumer;
        }
        
        /// <summary>
        /// Runs the same null check as the location-free constructor, but hands the validated
        /// children to the protected constructor that also passes the location to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfPipeStatement(Miberia.AnsiSql.AST.SqlStat source, SfPunctuator pipe, Miberia.AnsiSql.AST.SqlStat consumer, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(source, pipe, consumer) ? source : null, pipe, consumer)
        {
        }
        
        /// <summary>
        /// Passes false as the error flag, so a node built here with its children is not an error
        /// node, unlike the single-location constructor further down, which passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfPipeStatement(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlStat source, SfPunctuator pipe, Miberia.AnsiSql.AST.SqlStat consumer) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Source = source;
            this.Pipe = pipe;
            this.Consumer = consumer;
        }
        
        /// <summary>Special constructor used to create referential nodes during tree construction.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfPipeStatement(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>Special constructor that allows a compound node to have a token as its lexical location.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfPipeStatement(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>Special constructor used to create error nodes from scratch.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfPipeStatement(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Hands a single plain atom to the base; the three child fields stay null for a node made
        /// this way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfPipeStatement(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        /// <include file='Doc.xml' path='Ast/Features/Feature[@name="base.AstType"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.PipeStatement;
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Features/Feature[@name="base(int index, ref Slot slot).GetSlot"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps the fixed child order used throughout this class: 0 is Source as a compound, 1
            // is Pipe as an atom, 2 is Consumer as a compound. Any other index, for example 3,
            // throws ArgumentException, in line with SlotCount returning 3.
            switch (index) {
                case 0:
                    return slot.Fill((ICompound)Source);
                case 1:
                    return slot.Fill((Atom)Pipe);
                case 2:
                    return slot.Fill((ICompound)Consumer);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Features/Feature[@name="base.SlotCount"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Factory"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SfPipeStatement, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and caches it in the static field; later
                // reads return that same instance.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Supplies error nodes for this type, either from a location through the constructor that
        /// flags the node as an error or from a token sequence, and wraps an existing node in a
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfPipeStatement, Builder>
        {
            protected override SfPipeStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SfPipeStatement(ref location);
            }
            
            protected override SfPipeStatement CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SfPipeStatement(text);
            }
            
            public override Builder CreateBuilder(SfPipeStatement node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfPipeStatement Copy(Miberia.AnsiSql.AST.SqlStat source = null, Miberia.AnsiSql.AST.SqlStat consumer = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current children, so Copy cannot clear a child, and Pipe is
            // always taken from this node. Example: Copy(consumer: other) yields a node with this
            // Source, this Pipe and other as Consumer.
            var newNode = SfEmit.Instance.CreatePipeStatement((source ?? Source), Pipe, (consumer ?? Consumer));
            // Hands the new node and the optional token source to TrackCopy before the copy is
            // returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, every child, Pipe included, goes through the replacer context before a
            // new node is created through SfEmit.
            return SfEmit.Instance.CreatePipeStatement(ctx.Apply(Source), ctx.Apply(Pipe), ctx.Apply(Consumer));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Class" and @fullname="SfPipeStatement.Serializer"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfPipeStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order Source, Pipe, Consumer; CreateObject must read
            /// them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SfPipeStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Source);
                ctx.Write(node.Pipe);
                ctx.Write(node.Consumer);
            }
            
            protected override SfPipeStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls take Source, Pipe
                // and Consumer in the order WriteChildren wrote them; the trailing 0 selects the
                // constructor that skips the null check.
                return new SfPipeStatement(((Miberia.AnsiSql.AST.SqlStat)(ctx.Read())), ((SfPunctuator)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlStat)(ctx.Read())), 0);
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Class" and @fullname="SfPipeStatement-Builder"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<SfPipeStatement>
        {
            /// <summary>
            /// The builder holds only Source and Consumer; Pipe has no member here, so a builder
            /// cannot change it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlStat> source;
            
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlStat> consumer;
            
            /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder.constructors"]/*' />
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SfPipeStatement origin = null) : 
                    base(origin)
            {
                // With an origin, the builder starts from that node's Source and Consumer; without
                // one, both members start empty.
                if ((origin != null)) {
                    
                    this.source.Value = origin.Source;
                    this.consumer.Value = origin.Consumer;
                }
            }
            
            public override int TypeId 
            {
                get
                {
                    return SfConstants.PipeStatement;
                }
            }
            
            /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder-setter-Source"]/*' />
            /// <summary> <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder-setter-Source"]/node()'/> </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Miberia.AnsiSql.AST.SqlStat Source
            {
                get
                {
                    return this.source.Value;
                }
                set
                {
                    // Null is rejected at once with ArgumentNullException, so this setter cannot
                    // clear Source.
                    this.source.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Source value can't be null."), this);
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetSourceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlStat where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes the source member by reference so the shared base helper can create a
                // nested builder through the factory and store it in this builder's own field
                // rather than in a copy.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlStat, TNode, TBuilder>(factory, ref source);
            }
            
            /// <summary> <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder.setBuilderSource"]/node()'/> </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetSourceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlStat
            {
                this.source.SetBuilder(builder, this);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlStat> GetSourceSlot()
            {
                // The accessor lambda returns a ref to the field, so the proxy reads and writes
                // this builder's source member directly.
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlStat, SfPipeStatement.Builder>(builder => ref builder.source));
            }
            
            /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder-setter-Consumer"]/*' />
            /// <summary> <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder-setter-Consumer"]/node()'/> </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Miberia.AnsiSql.AST.SqlStat Consumer
            {
                get
                {
                    return this.consumer.Value;
                }
                set
                {
                    this.consumer.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Consumer value can't be null."), this);
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetConsumerBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlStat where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlStat, TNode, TBuilder>(factory, ref consumer);
            }
            
            /// <summary> <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder.setBuilderConsumer"]/node()'/> </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetConsumerBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlStat
            {
                this.consumer.SetBuilder(builder, this);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlStat> GetConsumerSlot()
            {
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlStat, SfPipeStatement.Builder>(builder => ref builder.consumer));
            }
            
            /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.Builder.build"]/*' />
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfPipeStatement BuildImpl()
            {
                if ((this.Origin != null)) {

                    // An origin-based build copies the origin, so Pipe comes from the origin node
                    // while Source and Consumer come from this builder; the builder's copy tracker
                    // token is passed along to the copy.
                    return this.Origin.Copy(source.GetValue(), consumer.GetValue(), CopyTrackerToken);
                }
                
                try {
                
                    // Without an origin the node is created from Source, Consumer and the
                    // builder's comments only.
                    return SfEmit.Instance.PipeStatement(this.source.GetValue(), this.consumer.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException ex) {
                    
                    // A null child surfaces as ArgumentNullException during creation and is
                    // replaced by the exception built by GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfPipeStatement.NodeName"]/*' />
        public const string NodeName = "PipeStatement";
        /// <summary>
        /// Set once by the static constructor and read by every instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639280693885819239L;
        
        static SfPipeStatement()
        {
            InitToken = SfLanguageServices.InitToken;
        }
    }
}
