/*
 * Represents a qualifier made of a hierarchy reference, an equal operator and a member expression
 * as an immutable three-child node; OraQdrExpression holds one as its Qualifier. The internal
 * constructors reject null children, while the unchecked, error and serializer paths do not.
 * GetSlot, Replace and the serializer all handle the children in the same source order. Copy and
 * the nested Builder can replace the hierarchy reference and the member expression. The Equal
 * operator always comes from the existing node or from OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;


using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// A Dimension/Hierarchy=Member expression qualifier for calc_match_rset.
    /// </summary>
    public class OraQualifier : OraCompound
    {
        #region Fields
        public const string NodeName = "Qualifier";
        
        /// <summary>
        /// Cached factory instance, created the first time the Factory property is read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data to this node type. Changing it
        /// would stop this serializer from matching data written with the old key.
        /// </summary>
        private const long uniqueKey = 639276723780081506L;
        
        /// <summary>
        /// Field accessor for the HierarchyRef member of this node.
        /// </summary>
        public readonly SqlName HierarchyRef;
        
        /// <summary>
        /// Field accessor for the Equal member of this node.
        /// </summary>
        public readonly SqlOperator Equal;
        
        /// <summary>
        /// Field accessor for the MemberExpr member of this node.
        /// </summary>
        public readonly OraMemberExpression MemberExpr;
        #endregion
        
        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor runs. It either throws or returns true, so hierarchyRef is passed
        /// on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQualifier(SqlName hierarchyRef, SqlOperator equal, OraMemberExpression memberExpr)
            : this(MemberValidation(hierarchyRef, equal, memberExpr) ? hierarchyRef : null, equal, memberExpr, 0)
        {
        }
        
        /// <summary>
        /// Checks children in declaration order and names only the first null one. For example, if
        /// equal and memberExpr are both null, the exception names Equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName hierarchyRef, SqlOperator equal, OraMemberExpression memberExpr)
        {
            string member =
                hierarchyRef == null ? "HierarchyRef" :
                equal == null ? "Equal" :
                memberExpr == null ? "MemberExpr" : null;
            if (member != null)
            {
                throw new ArgumentNullException(member, "OraQualifier must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor. The unused int parameter only separates its signature from the
        /// validating overload. The serializer calls this one, so deserialized nodes skip the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQualifier(SqlName hierarchyRef, SqlOperator equal, OraMemberExpression memberExpr, int __filler)
            : base(0)
        {
            this.HierarchyRef = hierarchyRef;
            this.Equal = equal;
            this.MemberExpr = memberExpr;
        }
        
        /// <summary>
        /// Validates like the first constructor, then passes the location to the base with false as
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQualifier(SqlName hierarchyRef, SqlOperator equal, OraMemberExpression memberExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(hierarchyRef, equal, memberExpr) ? hierarchyRef : null, equal, memberExpr)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraQualifier(ref LocationInfo locationInfo, SqlName hierarchyRef, SqlOperator equal, OraMemberExpression memberExpr)
            : base(ref locationInfo, false)
        {
            this.HierarchyRef = hierarchyRef;
            this.Equal = equal;
            this.MemberExpr = memberExpr;
        }
        
        /// <summary>
        /// Builds a node with a location and the given error flag but sets none of the three
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQualifier(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory for error nodes made from raw text. HierarchyRef, Equal and
        /// MemberExpr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraQualifier(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location. It passes true as the error flag and leaves the children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraQualifier(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Wraps a single PlainAtom and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQualifier(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        
        #region Nodes/Tokens Overrides
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.Qualifier;
            }
        }
        
        /// <summary>
        /// Maps slot indices in source order: 0 is HierarchyRef, 1 Equal and 2 MemberExpr. Any
        /// other index, negative included, throws ArgumentException, so this must agree with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(HierarchyRef);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return slot.Fill(MemberExpr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of indices GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        #endregion
        
        #region Factory
        /// <summary>
        /// Created on first read and reused on every later read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraQualifier, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Supplies error nodes through the constructors that leave children null, and builders
        /// seeded from an existing qualifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraQualifier, Builder>
        {
            protected override OraQualifier CreateErrorNode(ref LocationInfo location)
            {
                return new OraQualifier(ref location);
            }
            
            protected override OraQualifier CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraQualifier(text);
            }
            
            public override Builder CreateBuilder(OraQualifier node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
        #region Incremental
        
        /// <summary>
        /// Null arguments keep the current children, and Equal is always reused. For example,
        /// Copy(memberExpr: m) keeps this HierarchyRef and Equal with m. The new node is built by
        /// OraEmit and then handed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraQualifier Copy(SqlName hierarchyRef = null, OraMemberExpression memberExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateQualifier((hierarchyRef ?? (HierarchyRef)), (Equal), (memberExpr ?? (MemberExpr)));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node through OraEmit, passing all three children, the operator included,
        /// through the replacer context in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateQualifier(ctx.Apply(HierarchyRef), ctx.Apply(Equal), ctx.Apply(MemberExpr));
        }
        #endregion
        
        #region Serializer
        /// <summary>
        /// Marked with a MEF Export as an ISerializerDelegate, so composition can find it without
        /// manual registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraQualifier>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order. CreateObject depends on reading them back in this
            /// same order.
            /// </summary>
            protected override void WriteChildren(OraQualifier node, SerializerContext ctx)
            {
                ctx.Write(node.HierarchyRef);
                ctx.Write(node.Equal);
                ctx.Write(node.MemberExpr);
            }
            
            /// <summary>
            /// Reads and casts the children in write order, so a stream in a different order fails
            /// at a cast. It uses the unchecked constructor, so null children pass through.
            /// </summary>
            protected override OraQualifier CreateObject(SerializerContext ctx)
            {
                return new OraQualifier((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (OraMemberExpression)ctx.Read(), 0);
            }
        }
        #endregion
        
        #region FluentBuilder
        
        /// <summary>
        /// Mutable builder for the hierarchy reference and the member expression. The Equal
        /// operator is not exposed and comes from OraEmit or from the origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraQualifier>
        {
            private Member<SqlName> hierarchyRef;
            
            private Member<OraMemberExpression> memberExpr;
            
            /// <summary>
            /// With an origin, starts from its two replaceable children. BuildImpl then copies the
            /// origin instead of emitting a new node.
            /// </summary>
            public Builder(OraQualifier origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.hierarchyRef.Value = origin.HierarchyRef;
                    this.memberExpr.Value = origin.MemberExpr;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.Qualifier;
                }
            }
            
            #region HierarchyRef
            
            /// <summary>
            /// Gets or sets the HierarchyRef node.
            /// </summary>
            /// <value>
            /// A <see cref="SqlName"/> instance with the HierarchyRef of this node.
            /// </value>
            public SqlName HierarchyRef
            {
                get
                {
                    return this.hierarchyRef.Value;
                }
                set
                {
                    // Null is rejected when the property is assigned, not later at build time.
                    this.hierarchyRef.SetValue(value ?? throw new ArgumentNullException("value", "HierarchyRef value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a nested builder for HierarchyRef, made through the given factory and tied
            /// to this member's field via GetBuilder.
            /// </summary>
            public TBuilder GetHierarchyRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.hierarchyRef);
            }
            
            /// <summary>
            /// Lets a child builder supply HierarchyRef in place of a finished node.
            /// </summary>
            public void SetHierarchyRefBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.hierarchyRef.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetHierarchyRefSlot()
            {
                // The ref-returning lambda lets the proxy work on this builder's own hierarchyRef
                // field rather than a copy.
                return CreateMemberProxy(this, _ => ref _.hierarchyRef);
            }
            #endregion
            
            #region MemberExpr
            
            /// <summary>
            /// Gets or sets the MemberExpr node.
            /// </summary>
            /// <value>
            /// A <see cref="OraMemberExpression"/> instance with the MemberExpr of this node.
            /// </value>
            public OraMemberExpression MemberExpr
            {
                get
                {
                    return this.memberExpr.Value;
                }
                set
                {
                    this.memberExpr.SetValue(value ?? throw new ArgumentNullException("value", "MemberExpr value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a nested builder for MemberExpr, obtained through GetBuilder on this
            /// member's field.
            /// </summary>
            public TBuilder GetMemberExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraMemberExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.memberExpr);
            }
            
            public void SetMemberExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraMemberExpression
            {
                this.memberExpr.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the memberExpr field by reference, so changes go through to this
            /// builder.
            /// </summary>
            public MemberProxy<OraMemberExpression> GetMemberExprSlot()
            {
                return CreateMemberProxy(this, _ => ref _.memberExpr);
            }
            #endregion
            #region BuildImpl
            /// <summary>
            /// With an origin, Copy keeps the origin's child wherever GetValue yields null. Without
            /// one, OraEmit creates the node, including a fresh Equal operator, with the collected
            /// Comments. An ArgumentNullException for a missing member becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraQualifier BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(hierarchyRef.GetValue(), memberExpr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.Qualifier(hierarchyRef.GetValue(), memberExpr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
