namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using ArtSerializer = Zenletia.Common.Serialization;
    using ArtAST = Zenletia.Common.AST;
    using ArtTools = Zenletia.Common.Tools;
    using AstSql = AnsiSql.AST;
    
    /// <inheritdoc cref="Artinsoft.Common.AST.ICompound"/>
    /// <summary>
    /// OraMemberExpressionAll node
    /// </summary>
    /// <summary>
    /// Defines the node that represents a member expression (all).
    /// as seen on: https://docs.oracle.com/en/database/oracle/oracle-database/21/sqlrf/SELECT.html
    /// </summary>
    public class OraMemberExpressionAll : OraMemberExpression
    {
        /// <summary>
        /// The name of this node
        /// </summary>
        public new const string NodeName = "MemberExpressionAll";
        
        /// <summary>
        /// The All_ ALL keyword token.
        /// </summary>
        public readonly AstSql.SqlKeyword All;
        /// <summary>
        /// Created lazily on first read of Factory; two threads reading it at once may each build
        /// one, and the last write is kept.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in serialized data; a stored tree can only be read back if
        /// this value stays the same, so it must not be shared with another node type.
        /// </summary>
        private const long uniqueKey = 639276723780112294L;
        /// <summary>
        /// Initializes a new instance of the OraMemberExpressionAll class.
        /// </summary>
        /// <param name="all">The All_ ALL keyword token to use.</param>
        [ExcludeFromCodeCoverage]
        internal OraMemberExpressionAll(AstSql.SqlKeyword all) : 
                this(MemberValidation(all) ? all : null, 0)
        {
        }
        
        /// <summary>
        /// Throws when the ALL keyword is null. It never returns false; the true result only lets
        /// the check run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AstSql.SqlKeyword all)
        {
            string missingMemberName = all == null ? "All" : null;
            if ((missingMemberName != null))
            {
                throw new System.ArgumentNullException(missingMemberName, "OraMemberExpressionAll must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Initializes a new instance of the OraMemberExpressionAll class.
        /// </summary>
        /// <param name="all">The All_ ALL keyword token to use.</param>
        /// <param name="__filler">A filler parameter.</param>
        [ExcludeFromCodeCoverage]
        protected OraMemberExpressionAll(AstSql.SqlKeyword all, int __filler) : 
                base(0)
        {
            // Stores the keyword without checking it; this path is used by the serializer and,
            // after validation, by the internal constructor.
            this.All = all;
        }
        
        /// <summary>
        /// Initializes a new instance of the OraMemberExpressionAll class.
        /// </summary>
        /// <param name="all">The All_ ALL keyword token to use.</param>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        internal OraMemberExpressionAll(AstSql.SqlKeyword all, ref ArtAST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(all) ? all : null)
        {
        }
        
        /// <summary>
        /// Passing false marks a well-formed node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMemberExpressionAll(ref ArtAST.LocationInfo locationInfo, AstSql.SqlKeyword all) : 
                base(ref locationInfo, false)
        {
            this.All = all;
        }
        
        /// <summary>
        /// Initializes a new Error Node OraMemberExpressionAll.
        /// </summary>
        /// <param name="locationInfo">LocationInfo for the Node definition.</param>
        /// <param name="isError">Propagates the error property.</param>
        [ExcludeFromCodeCoverage]
        protected OraMemberExpressionAll(ref ArtAST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the OraMemberExpressionAll class when
        /// the text for the nodes responsible to recognize a valid OraMemberExpressionAll
        /// is unrecognized.
        /// </summary>
        /// <param name="text">The text contained by the error node.</param>
        /// <remarks>This constructor is used for error handling and
        /// in deserialization. It will create an error node
        /// that contains the specifed children.</remarks>
        [ExcludeFromCodeCoverage]
        protected internal OraMemberExpressionAll(ArtAST.Sequence<ArtAST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the OraMemberExpressionAll class
        /// with contextual information.
        /// </summary>
        /// <param name="locationInfo">The location in the source where the nodes were found.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraMemberExpressionAll(ref ArtAST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Initializes a OraMemberExpressionAll instance with the Node class information
        /// and text from a plain atom.
        /// </summary>
        /// <param name="node">The plain atom that contains all the information about the OraMemberExpressionAll.</param>
        [ExcludeFromCodeCoverage]
        protected OraMemberExpressionAll(ArtAST.PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must agree with Builder.TypeId, which returns the same constant.
                return OraConstants.MemberExpressionAll;
            }
        }
        
        /// <summary>
        /// Returns the child that is associated with the given index.
        /// </summary>
        /// <param name="index">The index of the child to return.</param>
        /// <param name="slot">The now-filled slot.</param>
        /// <returns>The new slot index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref ArtAST.Slot slot)
        {
            // Index 0, the ALL keyword, is the only slot; every other index is rejected.
            if ((index == 0))
            {
                return slot.Fill(this.All);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the single slot handled by GetSlot.
                return 1;
            }
        }
        
        /// <summary>
        /// Gets the OraMemberExpressionAll factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static ArtAST.Factory<OraMemberExpressionAll,OraMemberExpressionAll.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Copy the current OraMemberExpressionAll node
        /// </summary>
        /// <param name="trackerTokenSource">A token acquirer to track the copy result.</param>
        /// <returns>The copied OraMemberExpressionAll</returns>
        [ExcludeFromCodeCoverage]
        public OraMemberExpressionAll Copy(ArtTools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The ALL keyword is reused as it is, since the node has no other child to replace.
            OraMemberExpressionAll newNode = OraEmit.Instance.CreateMemberExpressionAll(this.All);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override ArtAST.Compound Replace(ArtTools.ReplacerContext ctx)
        {
            // The keyword passes through the replacer context, so a replacement can substitute it.
            return OraEmit.Instance.CreateMemberExpressionAll(ctx.Apply<AstSql.SqlKeyword>(this.All));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : ArtAST.Factory<OraMemberExpressionAll, OraMemberExpressionAll.Builder>
        {
            
            /// <summary>
            /// Both overloads produce error nodes: one from a location only, the other from raw
            /// unrecognized text.
            /// </summary>
            protected override OraMemberExpressionAll CreateErrorNode(ref ArtAST.LocationInfo location)
            {
                return new OraMemberExpressionAll(ref location);
            }
            
            protected override OraMemberExpressionAll CreateErrorNode(ArtAST.Sequence<ArtAST.PlainAtom> text)
            {
                return new OraMemberExpressionAll(text);
            }
            
            public override OraMemberExpressionAll.Builder CreateBuilder(OraMemberExpressionAll node)
            {
                return new OraMemberExpressionAll.Builder(node);
            }
        }
        
        /// <summary>
        /// The serializer for nodes of type OraMemberExpressionAll.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ArtSerializer.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraMemberExpressionAll>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the one child; CreateObject reads exactly one value back, so the two methods
            /// must change together.
            /// </summary>
            protected override void WriteChildren(OraMemberExpressionAll node, ArtSerializer.SerializerContext ctx)
            {
                ctx.Write(node.All);
            }
            
            protected override OraMemberExpressionAll CreateObject(ArtSerializer.SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the restored keyword is not checked for
                // null.
                return new OraMemberExpressionAll(((AstSql.SqlKeyword)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// The builder for nodes of type OraMemberExpressionAll.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraMemberExpressionAll>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The node to modify, or null to create a new one.</param>
            public Builder(OraMemberExpressionAll origin = null) : 
                    base(origin)
            {
            }
            
            /// <inheritdoc/>
            public override int TypeId
            {
                get
                {
                    return OraConstants.MemberExpressionAll;
                }
            }
            
            /// <summary>
            /// The builder has no settable members. With an origin it returns a tracked copy;
            /// otherwise OraEmit supplies the keyword and the builder's comments are attached.
            /// </summary>
            protected override OraMemberExpressionAll BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return base.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.MemberExpressionAll(this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns a null-argument failure into the builder's missing-member error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
