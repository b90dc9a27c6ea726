/*
 * Represents the Greenplum ALTER COLUMN ... SET ENCODING action as an immutable AST node with
 * three members: a required Set keyword, an optional Default keyword and a required GPEncoding.
 * The internal constructors null-check Set and Encoding before assigning. The protected
 * constructor with the filler argument assigns without checks, and the serializer uses it. The
 * error constructors assign no members. The members are exposed to tree walkers as slots 0 to 2
 * and written in the same order by the nested Serializer. Copy and Replace build new nodes through
 * GPEmit. The nested Builder holds a tri-state Default flag and an encoding member, and builds
 * either by copying its origin node or by emitting a fresh node.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System;
using System.Text;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// <h4>GreenplumSyntax</h4>
    ///
    /// <pre><code>ALTER TABLE [ ONLY ] <em>name</em> [ * ]
    ///     ALTER [ COLUMN ] <em>column</em> SET ENCODING ( <em>storage_directive</em> [, ...] ) ;
    /// 
    /// where <em>storage_directive</em> is:
    /// 
    ///   COMPRESSTYPE={ZLIB | ZSTD | RLE_TYPE | NONE} 
    ///   | COMPRESSLEVEL={0-19} 
    ///   | BLOCKSIZE={<em>8192</em>-<em>2097152</em>} </code></pre>
    /// </summary>
    /// <AUTOGENERATEIGNORE/>
    public class GPAlterTableSetEncoding : SqlAlterColumnAction, ISqlAlterStatementAction, IGPAst
    {
         /// <summary>
         /// Checks Set and Encoding before chaining to the assigning constructor. The check sits
         /// inside the initializer expression because a constructor initializer can't hold
         /// statements. MemberValidation throws instead of returning false, so the null branch of
         /// the ternary is never reached. Default is not checked.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterTableSetEncoding(
            SqlKeyword @set, 
            Option<SqlKeyword> @default, 
            GPEncoding encoding)
            : this(MemberValidation(@set, encoding) ? @set : null, 
            @default, 
            encoding, 
            0)
        { }

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @set, 
            GPEncoding encoding)
        {
            // Takes the first null member in declaration order, so when both Set and Encoding are
            // null the exception names "Set".
            var argName = 
                @set == null ? "Set" :               
                encoding == null ? "Encoding" :               
                null;
            if (argName != null)
                throw new ArgumentNullException(argName, "GPAlterTableSetEncoding must not contain null members.");
            // Returning true lets the call sit in the ternary of a constructor initializer.
            return true;
        }
         /// <summary>
         /// Assigns members with no null check. The unused __filler argument only gives this
         /// overload a signature distinct from the internal three-argument one.
         /// Serializer.CreateObject comes through here, so members read from a stream are not
         /// validated.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetEncoding(
            SqlKeyword @set, 
            Option<SqlKeyword> @default, 
            GPEncoding encoding, 
            Int32 __filler)
            : base(0)
        {                                    
                        
            
            // Only reads the static field. The explicit static constructor has run before any
            // instance constructor body, so GPLanguageServices.InitToken has already been read by
            // this point.
            _ = InitToken;
            this.Set = @set;            
            this.Default = @default;            
            this.Encoding = encoding;            
        }
        
         /// <summary>
         /// Same validation as the other internal constructor, but it keeps the source location by
         /// chaining to the location-aware protected constructor.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterTableSetEncoding(SqlKeyword @set, Option<SqlKeyword> @default, GPEncoding encoding, ref LocationInfo locationInfo)
            : this(ref locationInfo,  MemberValidation(@set, encoding) ? @set : null, 
            @default, 
            encoding) {}

         /// <summary>
         /// Passes false as the base error flag, because a node given its members is a normal node.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetEncoding(
            ref LocationInfo locationInfo, 
            SqlKeyword @set, 
            Option<SqlKeyword> @default, 
            GPEncoding encoding)
            : base(ref locationInfo, false)
        {                                    
                        
            
            _ = InitToken;
            this.Set = @set;            
            this.Default = @default;            
            this.Encoding = encoding;            
        }
        
         /// <summary>
         /// The caller chooses the error flag. No members are assigned, so Set and Encoding stay
         /// null and Default keeps its default value.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetEncoding(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            
            _ = InitToken;
        }

         /// <summary>
         /// Builds an error node from raw atoms. NodeFactory uses it when only the text of the
         /// action is known.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterTableSetEncoding(Sequence<PlainAtom> text)
            : base(text)
        {
            
            _ = InitToken;
        }

         /// <summary>
         /// Builds an error node at a location by passing true as the error flag, with every member
         /// left unassigned.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterTableSetEncoding(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
            _ = InitToken;
        }

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetEncoding(PlainAtom node)
            : base(node) 
        { 
            
            _ = InitToken;
        }

         /// <summary>
         /// Builder.TypeId returns the same constant, so a node and its builder report the same
         /// type.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return GPConstants.AlterTableSetEncoding; } }

        public const String NodeName = "AlterTableSetEncoding";

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {            
            // Maps child indexes 0, 1 and 2 to Set, Default and Encoding, and throws on any other
            // index. SlotCount must stay 3 to match. Default is an Option, so it fills the slot
            // itself, which covers the case where it is absent.
            switch (index)
            {
                case 0: return slot.Fill(Set);
                
                case 1: return Default.Fill(ref slot);
                
                case 2: return slot.Fill(Encoding);
                
                default: throw new ArgumentException("Index out of bounds");
            }
        }

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 3; } }
        

        /// <summary>
        /// Turns the two error shapes into error nodes, and wraps an existing node in a Builder so
        /// that edits start from that node's values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPAlterTableSetEncoding, Builder>
        {
            protected override GPAlterTableSetEncoding CreateErrorNode(ref LocationInfo location)
            {
                return new GPAlterTableSetEncoding(ref location);
            }

            protected override GPAlterTableSetEncoding CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPAlterTableSetEncoding(text);
            }

            public override Builder CreateBuilder(GPAlterTableSetEncoding node) { return new Builder(node); }
        }

        private static NodeFactory factory;

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<GPAlterTableSetEncoding, Builder> Factory
        { 
            // Created on first access and then kept in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key links stream entries to this node
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPAlterTableSetEncoding>
        {
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes in the order Set, Default, Encoding. CreateObject reads in the same order;
            /// changing one without the other misreads the stream.
            /// </summary>
            protected override void WriteChildren(GPAlterTableSetEncoding node, SerializerContext ctx)
            {
                ctx.Write(node.Set);                
                node.Default.Serialize(ctx);                
                ctx.Write(node.Encoding);                
            }

            protected override GPAlterTableSetEncoding CreateObject(SerializerContext ctx)
            {
                return new GPAlterTableSetEncoding(
                (SqlKeyword)ctx.Read(),                
                Option<SqlKeyword>.Read(ctx),                
                (GPEncoding)ctx.Read(),                
                0);
            }
        }

        /// <summary>
        /// Set is always reused. Default is tri-state: null keeps the current Default, true gives
        /// Keyword.Set wrapped in an Option, and false gives an empty Option. A null encoding keeps
        /// the current one. Example: Copy(false) on a node that has a Default returns a node
        /// without it and with the same encoding. The copy is then registered through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GPAlterTableSetEncoding Copy(
            Boolean? @default = default,
            GPEncoding encoding = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = GPEmit.Instance.CreateAlterTableSetEncoding(
                Set,
                !@default.HasValue ? Default : @default.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Set : (Option<SqlKeyword>)Option.Empty,
                encoding ?? Encoding);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each member in slot order and emits a new node from the
            // results.
            return GPEmit.Instance.CreateAlterTableSetEncoding(
                ctx.Apply(Set),
                ctx.Apply(Default),
                ctx.Apply(Encoding));
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's entries in a serialized stream.
        /// </summary>
        private const Int64 uniqueKey = 639276723827838660L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAlterTableSetEncoding>
        {            
            /// <summary>
            /// Given an origin, the builder records true for Default only when the origin has one.
            /// Otherwise the flag stays null, and BuildImpl passes null to Copy, which keeps the
            /// origin's Default. The origin's Encoding is copied into the encoding member.
            /// </summary>
            public Builder(GPAlterTableSetEncoding origin = null)
                :base(origin)
            {
                if (origin != null )
                {                    
                    if (origin.Default.HasValue)
                    {                        
                        @default = new Boolean?(origin.Default.HasValue);
                    }                    
                    this.encoding.Value = origin.Encoding;
                                    
                }                
            }
            public override int TypeId { get { return GPConstants.AlterTableSetEncoding; } }
                        
            /// <summary>
            /// null means unspecified rather than absent. Setting the flag marks the builder as
            /// modified.
            /// </summary>
            public Boolean? Default
            {
                get
                {
                    return @default;
                }

                set
                {
                    this.@default = value;
                    SetModified();
                }
            }            

            /// <summary>
            /// The getter returns the stored value, not the result of a pending child builder. The
            /// setter rejects null and passes this builder along to SetValue.
            /// </summary>
            public GPEncoding Encoding
            {
                get
                {
                    return encoding.Value;
                }

                set
                {
                    encoding.SetValue(
                        value ?? throw new ArgumentNullException("value", "Encoding value can't be null."),
                        this);
                }
            }

            
            /// <summary>
            /// Gets or creates a child builder kept in the encoding member, so that BuildImpl later
            /// builds it in place of the stored value.
            /// </summary>
            public TBuilder GetEncodingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : GPEncoding
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref encoding);
            }            

            public GPEncoding.Builder GetEncodingBuilder()
            {
                return GetEncodingBuilder(GPEncoding.Factory);
            }
            
            /// <summary>
            /// Attaches an existing builder for the encoding. Its result takes priority over
            /// encoding.Value at build time.
            /// </summary>
            public void SetEncodingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPEncoding
            {
                encoding.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the encoding field by ref, so reads and writes through it act on
            /// this builder's own member.
            /// </summary>
            public MemberProxy<GPEncoding> GetEncodingSlot()
            {
                return CreateMemberProxy(this, b => ref b.encoding);
            }
            
            protected override GPAlterTableSetEncoding BuildImpl()
            {
                // The result of a child builder takes priority over a stored value. With an
                // origin, the node is built through Copy, so a null Default or a null encoding
                // keeps the origin's member.
                if (Origin != null)
                {
                    return Origin.Copy(
                        @default,                
                        encoding.Builder?.Build() ?? encoding.Value,
                        CopyTrackerToken);
                }
                else
                {
                    // Without an origin, a fresh node is emitted with the builder's comments. An
                    // ArgumentNullException, such as one caused by an encoding that was never set,
                    // is turned into the builder's missing-member exception.
                    try
                    {
                        return GPEmit.Instance.AlterTableSetEncoding(
                            @default,                
                            encoding.Builder?.Build() ?? encoding.Value,
                            Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }

            /// <summary>
            /// null: keep the origin's Default; true: add the keyword; false: drop it.
            /// </summary>
            private Boolean? @default;            
            private Member<GPEncoding> encoding;
        }        

        /// <summary>
        /// Set carries no choice. The builder exposes no Set, and Copy always reuses it.
        /// </summary>
        public readonly SqlKeyword Set;        
        public readonly Option<SqlKeyword> Default;        
        public readonly GPEncoding Encoding;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return GPLanguageServices.Instance; } }

         static readonly Zenletia.Common.Nil InitToken;         
static GPAlterTableSetEncoding()
{ 
  InitToken = GPLanguageServices.InitToken;
}
    }
}
