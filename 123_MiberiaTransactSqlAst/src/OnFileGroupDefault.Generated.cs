/*
 * Models a node with two required children: an On keyword, which is handed to the base class, and
 * a FileGroupOrDefault expression, which is stored here. Public constructors reject null children
 * through MemberValidation and then chain to protected constructors that do the assignment. Error
 * constructors take a location or raw text instead. The Serializer writes the two children in a
 * fixed order and reads them back in that same order. The nested Builder collects a replacement
 * expression and produces a node either by copying its origin or by emitting a fresh node through
 * TSqlEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
namespace Miberia.Transact.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;

    
    
    /// <summary>
    /// OnFileGroupDefault
    /// </summary>
    public class TSqlOnFileGroupDefault: TSqlOnPartitionOrExpr
    {
        /// <summary>
        /// Backs the static Factory property, creating error nodes from a location or from raw
        /// text, and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlOnFileGroupDefault, TSqlOnFileGroupDefault.Builder> 
        {
            protected override TSqlOnFileGroupDefault CreateErrorNode(ref LocationInfo location) 
                => new TSqlOnFileGroupDefault(ref location);
            protected override TSqlOnFileGroupDefault CreateErrorNode(Sequence<PlainAtom> text) 
                => new TSqlOnFileGroupDefault(text);
            public override TSqlOnFileGroupDefault.Builder CreateBuilder(TSqlOnFileGroupDefault node) 
                => new TSqlOnFileGroupDefault.Builder(node);
        }

        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and identified by the uniqueKey constant
        /// at the end of the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlOnFileGroupDefault>
        {
            public override Int64 Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Writes On first and FileGroupOrDefault second; CreateObject reads positionally, so
            /// both methods must keep the same order.
            /// </summary>
            protected override void WriteChildren(TSqlOnFileGroupDefault node, SerializerContext ctx) 
            {
                ctx.Write ((AnsiSql.SqlKeyword)(node.On));
                ctx.Write ((AnsiSql.SqlExpr)(node.FileGroupOrDefault));
            }
            protected override TSqlOnFileGroupDefault CreateObject(SerializerContext ctx) 
            {
                var child0 = ctx.Read();
                var child1 = ctx.Read();
                // The trailing 0 selects the protected constructor that skips MemberValidation, so
                // deserialized children are not null-checked here.
                return new TSqlOnFileGroupDefault((AnsiSql.SqlKeyword)child0, (AnsiSql.SqlExpr)child1, 0);
            }
        }
        
        
        /// <summary>
        /// FileGroupOrDefault
        /// </summary>
        public readonly AnsiSql.SqlExpr FileGroupOrDefault;

        
        
        
        /// <summary>
        /// Node text for OnFileGroupDefault
        /// </summary>
        public const string NodeName = "OnFileGroupDefault";
        
        #region Constructor
        /// <summary>
        /// Validation runs inside the constructor initializer so it happens before chaining; since
        /// MemberValidation throws instead of returning false, the conditional always passes on
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOnFileGroupDefault(AnsiSql.SqlKeyword on, AnsiSql.SqlExpr fileGroupOrDefault)
            : this(MemberValidation(on, fileGroupOrDefault) ? on : default, fileGroupOrDefault, 0) 
        { }
        /// <summary>
        /// Reports only the first null child, checking On before FileGroupOrDefault, so with both
        /// null the exception names "On".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(AnsiSql.SqlKeyword on, AnsiSql.SqlExpr fileGroupOrDefault) 
        {
            string parameter = null;
            if (on == null)
                parameter = "On";
            else if (fileGroupOrDefault == null)
                parameter = "FileGroupOrDefault";
            if (parameter != null)
                throw new ArgumentNullException (parameter, "TSqlOnFileGroupDefault must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused __filler parameter only distinguishes this unvalidated overload from the
        /// internal one with the same two children; On is stored by the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnFileGroupDefault(AnsiSql.SqlKeyword on, AnsiSql.SqlExpr fileGroupOrDefault, Int32 __filler)
            : base (on, 0)
        {
            
            this.FileGroupOrDefault = fileGroupOrDefault;
        }
        /// <summary>
        /// Same validation as the plain internal constructor, but also attaches source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOnFileGroupDefault(AnsiSql.SqlKeyword on, AnsiSql.SqlExpr fileGroupOrDefault, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, fileGroupOrDefault) ? on : default, fileGroupOrDefault)
        { }
        [ExcludeFromCodeCoverage]
        protected TSqlOnFileGroupDefault(ref LocationInfo locationInfo, AnsiSql.SqlKeyword on, AnsiSql.SqlExpr fileGroupOrDefault)
            : base (ref locationInfo, on)
        {
            this.FileGroupOrDefault = fileGroupOrDefault;
        }
        /// <summary>
        /// Lets the caller choose the error flag, while the location-only constructor below always
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnFileGroupDefault(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds a node from raw text, which NodeFactory uses for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOnFileGroupDefault(Sequence<PlainAtom> text)
            : base (text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal TSqlOnFileGroupDefault(ref LocationInfo locationInfo)
            : base (ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TSqlOnFileGroupDefault(PlainAtom node)
            : base (node)
        {
        }
        #endregion
        
        #region Slotted Members
        /// <summary>
        /// The type of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get
            {
                return TSqlConstants.OnFileGroupDefault;
            }
        }
        
        /// <summary>
        /// Index 0 is On and index 1 is FileGroupOrDefault; any other index throws, so this must
        /// stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.On);
            case 1: return slot.Fill(this.FileGroupOrDefault);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 2; } }
        #endregion
        
    	
        #region Factory
        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
    	[ExcludeFromCodeCoverage]
        public static Factory<TSqlOnFileGroupDefault, TSqlOnFileGroupDefault.Builder> Factory
        {
            get
            {
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }
        #endregion
        
        #region Copies
        /// <summary>
        /// Passes no replacement expression, so the copy keeps both current children and only
        /// records tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlOnPartitionOrExpr CopyOnPartitionOrExpr(ICopyTrackerTokenSource trackerTokenSource)
        	=> Copy(null, trackerTokenSource);
        /// <summary>
        /// On is always carried over; a null fileGroupOrDefault keeps the current expression.
        /// TrackCopy then links the new node to the tracker token source when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Copy constructor for OnFileGroupDefault
        /// </summary>
        public TSqlOnFileGroupDefault Copy(
                AnsiSql.SqlExpr fileGroupOrDefault = default(AnsiSql.SqlExpr), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateOnFileGroupDefault(
                this.On,
                fileGroupOrDefault ?? this.FileGroupOrDefault);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Runs each child through the replacer context and rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var result = TSqlEmit.Instance.CreateOnFileGroupDefault(ctx.Apply(this.On),
                ctx.Apply(this.FileGroupOrDefault));
        	return result;
        }
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TSqlOnFileGroupDefault>
        {
            #region Constructor
            /// <summary>
            /// Seeds the builder from origin's expression, so an unchanged builder reproduces the
            /// origin's child.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(TSqlOnFileGroupDefault origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.fileGroupOrDefault.Value = origin.FileGroupOrDefault;
                }
            }
            #endregion
            
            #region Children
            	[ExcludeFromCodeCoverage]
            public  override Int32 TypeId { get { return TSqlConstants.OnFileGroupDefault; } }
            
            /// <summary>
            /// Holds either a finished expression or a child builder for it, as the GetBuilder and
            /// SetBuilder helpers below show.
            /// </summary>
            private Member<AnsiSql.SqlExpr> fileGroupOrDefault;
            
            /// <summary>
            /// Property for child FileGroupOrDefault
            /// </summary>
            [ExcludeFromCodeCoverage]
            public AnsiSql.SqlExpr FileGroupOrDefault
            {
                get
                {
                    return fileGroupOrDefault.Value;
                }
                set
                {
                    // Rejects null here, so an unset child can only come from never assigning it.
                    if (value == null) throw new ArgumentNullException("value", "FileGroupOrDefault value can't be null.");
                    fileGroupOrDefault.SetValue(value, this);
                }
            }
            
            [ExcludeFromCodeCoverage]
            public TBuilder GetFileGroupOrDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref fileGroupOrDefault);
            
            [ExcludeFromCodeCoverage]
            public void SetFileGroupOrDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.SqlExpr
                => this.fileGroupOrDefault.SetBuilder(builder, this);
            
            /// <summary>
            /// Returns a proxy over the field by reference, so writes through the proxy land in
            /// this builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<AnsiSql.SqlExpr> GetFileGroupOrDefaultSlot()
                => CreateMemberProxy<Builder, AnsiSql.SqlExpr>(this, accesor => ref accesor.fileGroupOrDefault);
            #endregion
            
            #region Build
            /// <summary>
            /// With an origin, copies it with the builder's expression. Otherwise emits a fresh
            /// node, and a missing child, raised as ArgumentNullException, is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlOnFileGroupDefault BuildImpl() {
                if (Origin != null)
                {
                    return Origin.Copy(fileGroupOrDefault.GetValue(), CopyTrackerToken);
                }
                
                try {
                    return TSqlEmit.Instance.OnFileGroupDefault(fileGroupOrDefault.GetValue(), Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
        
        #region uniqueKey
        // unique serialization key
        private const Int64 uniqueKey = 639276723842185812L;
        #endregion
    }

}
