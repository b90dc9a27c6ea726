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
    /// OraHierParentExpression node
    /// </summary>
    /// <summary>
    /// Defines the node that represents a hier_navigation_expression
    /// as seen on: https://docs.oracle.com/en/database/oracle/oracle-database/21/sqlrf/SELECT.html
    /// </summary>
    public class OraHierParentExpression : OraHierNavigationExpression
    {
        /// <summary>
        /// The name of this node
        /// </summary>
        public new const string NodeName = "HierParentExpression";
        
        /// <summary>
        /// The Hier_Parent_ (HIERARCHY|SIBLINGS) token.
        /// </summary>
        public readonly OraKeyword Hier_Parent;
        
        /// <summary>
        /// The Lpar_ (| symbol token.
        /// </summary>
        public readonly AstSql.SqlPunctuator Lpar;
        
        /// <summary>
        /// The MemberExpression_ OraMemberExpression Node.
        /// </summary>
        public readonly OraMemberExpression MemberExpression;
        
        /// <summary>
        /// The Rpar_ ) symbol token.
        /// </summary>
        public readonly AstSql.SqlPunctuator Rpar;
        /// <summary>
        /// Created lazily on first read of Factory; two threads reading it at once may each build
        /// one, and the last write is kept.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in serialized data; a stored tree can only be read back if
        /// this value stays the same, so it must not change or be shared with another node type.
        /// </summary>
        private const long uniqueKey = 639276723780109467L;
        /// <summary>
        /// Initializes a new instance of the OraHierParentExpression class.
        /// </summary>
        /// <param name="hier_Parent">The Hier_Parent_ (HIERARCHY|SIBLINGS) to use.</param>
        /// <param name="lpar">The Lpar_ (| symbol to use.</param>
        /// <param name="memberExpression">The MemberExpression_ OraMemberExpression Node to use.</param>
        /// <param name="rpar">The Rpar_ ) symbol to use.</param>
        [ExcludeFromCodeCoverage]
        internal OraHierParentExpression(OraKeyword hier_Parent, AstSql.SqlPunctuator lpar, OraMemberExpression memberExpression, AstSql.SqlPunctuator rpar) : 
                this(MemberValidation(hier_Parent, lpar, memberExpression, rpar) ? hier_Parent : null, lpar, memberExpression, rpar, 0)
        {
        }
        
        /// <summary>
        /// Checks the four children in slot order and names the first null one, so the exception
        /// reports the earliest missing child. It never returns false; the true result only lets
        /// the check run inside a constructor initializer before the fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword hier_Parent, AstSql.SqlPunctuator lpar, OraMemberExpression memberExpression, AstSql.SqlPunctuator rpar)
        {
            // Example: when both lpar and rpar are null, only "Lpar" is reported, because the
            // chain stops at the first null.
            string missingMemberName = hier_Parent == null ? "Hier_Parent" : lpar == null ? "Lpar" : memberExpression == null ? "MemberExpression" : rpar == null ? "Rpar" : null;
            if ((missingMemberName != null))
            {
                throw new System.ArgumentNullException(missingMemberName, "OraHierParentExpression must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Initializes a new instance of the OraHierParentExpression class.
        /// </summary>
        /// <param name="hier_Parent">The Hier_Parent_ (HIERARCHY|SIBLINGS) to use.</param>
        /// <param name="lpar">The Lpar_ (| symbol to use.</param>
        /// <param name="memberExpression">The MemberExpression_ OraMemberExpression Node to use.</param>
        /// <param name="rpar">The Rpar_ ) symbol to use.</param>
        /// <param name="__filler">A filler parameter.</param>
        [ExcludeFromCodeCoverage]
        protected OraHierParentExpression(OraKeyword hier_Parent, AstSql.SqlPunctuator lpar, OraMemberExpression memberExpression, AstSql.SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            // Stores the children without checking them; the serializer and the public
            // constructors call this path, and only the public ones validate first.
            this.Hier_Parent = hier_Parent;
            this.Lpar = lpar;
            this.MemberExpression = memberExpression;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Initializes a new instance of the OraHierParentExpression class.
        /// </summary>
        /// <param name="hier_Parent">The Hier_Parent_ (HIERARCHY|SIBLINGS) to use.</param>
        /// <param name="lpar">The Lpar_ (| symbol to use.</param>
        /// <param name="memberExpression">The MemberExpression_ OraMemberExpression Node to use.</param>
        /// <param name="rpar">The Rpar_ ) symbol to use.</param>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        internal OraHierParentExpression(OraKeyword hier_Parent, AstSql.SqlPunctuator lpar, OraMemberExpression memberExpression, AstSql.SqlPunctuator rpar, ref ArtAST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(hier_Parent, lpar, memberExpression, rpar) ? hier_Parent : null, lpar, memberExpression, rpar)
        {
        }
        
        /// <summary>
        /// Passing false marks a well-formed node with a location. The isError constructors, which
        /// take no children, build error nodes instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierParentExpression(ref ArtAST.LocationInfo locationInfo, OraKeyword hier_Parent, AstSql.SqlPunctuator lpar, OraMemberExpression memberExpression, AstSql.SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            // The children are stored unchecked here; the internal constructor that takes a
            // location validates before it delegates.
            this.Hier_Parent = hier_Parent;
            this.Lpar = lpar;
            this.MemberExpression = memberExpression;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Initializes a new Error Node OraHierParentExpression.
        /// </summary>
        /// <param name="locationInfo">LocationInfo for the Node definition.</param>
        /// <param name="isError">Propagates the error property.</param>
        [ExcludeFromCodeCoverage]
        protected OraHierParentExpression(ref ArtAST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the OraHierParentExpression class when
        /// the text for the nodes responsible to recognize a valid OraHierParentExpression
        /// is unrecognized.
        /// </summary>
        /// <param name="text">The text contained by the error node.</param>
        /// <remarks>This constructor is used for error handling and
        /// in deserialization. It will create an error node
        /// that contains the specifed children.</remarks>
        [ExcludeFromCodeCoverage]
        protected internal OraHierParentExpression(ArtAST.Sequence<ArtAST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the OraHierParentExpression class
        /// with contextual information.
        /// </summary>
        /// <param name="locationInfo">The location in the source where the nodes were found.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraHierParentExpression(ref ArtAST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Initializes a OraHierParentExpression instance with the Node class information
        /// and text from a plain atom.
        /// </summary>
        /// <param name="node">The plain atom that contains all the information about the OraHierParentExpression.</param>
        [ExcludeFromCodeCoverage]
        protected OraHierParentExpression(ArtAST.PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Must agree with Builder.TypeId, which returns the same constant, so that a node and its
        /// builder are identified as the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.HierParentExpression;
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
            // The slot order keyword, "(", member expression, ")" follows the source text and must
            // match SlotCount and the order used by WriteChildren.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Hier_Parent);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.MemberExpression);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    // Valid indexes run from 0 to 3; any other index is rejected rather than
                    // returning an empty slot.
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Equals the number of cases in GetSlot; changing one without the other breaks
                // child enumeration.
                return 4;
            }
        }
        
        /// <summary>
        /// Gets the OraHierParentExpression factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static ArtAST.Factory<OraHierParentExpression,OraHierParentExpression.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Copy the current OraHierParentExpression node
        /// </summary>
        /// <param name="memberExpression">The MemberExpression_ OraMemberExpression Node to use. Pass null to use the copied references.</param>
        /// <param name="trackerTokenSource">A token acquirer to track the copy result.</param>
        /// <returns>The copied OraHierParentExpression</returns>
        [ExcludeFromCodeCoverage]
        public OraHierParentExpression Copy(OraMemberExpression memberExpression = null, ArtTools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the member expression can be replaced; the keyword and both punctuators are
            // always reused from this node. A null argument keeps the current member expression.
            OraHierParentExpression newNode = OraEmit.Instance.CreateHierParentExpression(this.Hier_Parent, this.Lpar, (memberExpression ?? this.MemberExpression), this.Rpar);
            // Records the new node against this one so that a caller can trace a copy back to its
            // source through the token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override ArtAST.Compound Replace(ArtTools.ReplacerContext ctx)
        {
            // Every child, including the tokens, passes through the replacer context, so a
            // replacement can reach any of the four slots. This differs from Copy, which reuses
            // the tokens.
            return OraEmit.Instance.CreateHierParentExpression(ctx.Apply<OraKeyword>(this.Hier_Parent), ctx.Apply<AstSql.SqlPunctuator>(this.Lpar), ctx.Apply<OraMemberExpression>(this.MemberExpression), ctx.Apply<AstSql.SqlPunctuator>(this.Rpar));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : ArtAST.Factory<OraHierParentExpression, OraHierParentExpression.Builder>
        {
            
            /// <summary>
            /// Both overloads produce error nodes: one from a location only, the other from raw
            /// unrecognized text.
            /// </summary>
            protected override OraHierParentExpression CreateErrorNode(ref ArtAST.LocationInfo location)
            {
                return new OraHierParentExpression(ref location);
            }
            
            protected override OraHierParentExpression CreateErrorNode(ArtAST.Sequence<ArtAST.PlainAtom> text)
            {
                return new OraHierParentExpression(text);
            }
            
            public override OraHierParentExpression.Builder CreateBuilder(OraHierParentExpression node)
            {
                return new OraHierParentExpression.Builder(node);
            }
        }
        
        /// <summary>
        /// The serializer for nodes of type OraHierParentExpression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ArtSerializer.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraHierParentExpression>
        {
            
            /// <summary>
            /// Returns the type's fixed key, which the serialization framework uses to pick this
            /// serializer when reading.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in the same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraHierParentExpression node, ArtSerializer.SerializerContext ctx)
            {
                ctx.Write(node.Hier_Parent);
                ctx.Write(node.Lpar);
                ctx.Write(node.MemberExpression);
                ctx.Write(node.Rpar);
            }
            
            protected override OraHierParentExpression CreateObject(ArtSerializer.SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the stored children are restored as read,
                // without a null check.
                return new OraHierParentExpression(((OraKeyword)(ctx.Read())), ((AstSql.SqlPunctuator)(ctx.Read())), ((OraMemberExpression)(ctx.Read())), ((AstSql.SqlPunctuator)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// The builder for nodes of type OraHierParentExpression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraHierParentExpression>
        {
            
            /// <summary>
            /// Only the member expression can be set through the builder. A new node gets its other
            /// tokens from OraEmit, and a copy keeps those of the origin.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<OraMemberExpression> memberExpression;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The node to modify, or null to create a new one.</param>
            public Builder(OraHierParentExpression origin = null) : 
                    base(origin)
            {
                // Without an origin the member stays unset, and building a new node then depends
                // on a value being supplied.
                if ((origin != null))
                {
                    this.memberExpression.Value = origin.MemberExpression;
                }
            }
            
            /// <inheritdoc/>
            public override int TypeId
            {
                get
                {
                    return OraConstants.HierParentExpression;
                }
            }
            
            /// <summary>
            /// Gets or sets the OraMemberExpression Node.
            /// </summary>
            public OraMemberExpression MemberExpression
            {
                get
                {
                    return this.memberExpression.Value;
                }
                set
                {
                    // Rejects null so that an unset member can only come from never assigning it,
                    // not from assigning null.
                    this.memberExpression.SetValue(value ?? throw new System.ArgumentNullException("value", "MemberExpression value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets the builder for the OraMemberExpression Node.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of builder for the node.</typeparam>
            /// <param name="factory">The factory to produce the builder.</param>
            /// <returns>The builder.</returns>
            public TBuilder GetMemberExpressionBuilder<TNode,TBuilder>(ArtAST.IBuilderFactory<TNode,TBuilder> factory) where TNode : OraMemberExpression where TBuilder : ArtAST.BaseBuilder, ArtAST.IAstBuilder<TNode>
            {
                return this.GetBuilder<OraMemberExpression, TNode, TBuilder>(factory, ref this.memberExpression);
            }
            
            /// <summary>
            /// Sets the builder for the OraMemberExpression Node.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder to use.</param>
            public void SetMemberExpressionBuilder<TNode>(ArtAST.IAstBuilder<TNode> builder) where TNode : OraMemberExpression
            {
                this.memberExpression.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a member proxy for the OraMemberExpression Node.
            /// </summary>
            /// <returns>The member proxy.</returns>
            public ArtAST.MemberProxy<OraMemberExpression> GetMemberExpressionSlot()
            {
                // The accessor returns a reference to the field, so the proxy reads and writes the
                // builder's own member rather than a copy of it.
                return ArtAST.BaseBuilder.CreateMemberProxy<OraHierParentExpression.Builder, OraMemberExpression>(this, (Builder nv) => ref nv.memberExpression);
            }
            
            protected override OraHierParentExpression BuildImpl()
            {
                // With an origin, the origin is copied, keeping its tokens and replacing only the
                // member expression, and the copy is tracked through the builder's token.
                if ((this.Origin != null))
                {
                    return base.Origin.Copy(this.memberExpression.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // A new node is given the builder's comments, which a copy of an origin does
                    // not receive.
                    return OraEmit.Instance.HierParentExpression(this.memberExpression.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the null-argument failure from construction into the builder's
                    // missing-member error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
