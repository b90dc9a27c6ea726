using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    
    
    /// <summary>
    /// Represents the ViewAliasInlineConstraint rule.
    /// </summary>
    [GeneratedCodeAttribute("Factories.tt", "1.0")]
    public class OraViewAliasInlineConstraint : OraCompound
    {
        
        /// <summary>
        /// The name of the current node type.
        /// </summary>
        public new const string NodeName = "ViewAliasInlineConstraint";
        /// <summary>
        /// The value the uniquely identifies this node type.
        /// </summary>
        private const long uniqueKey = 639276723779097597;
        
        /// <summary>
        /// The object that contains the node factory methods
        /// </summary>
        private static NodeFactory factory;
        
        public readonly SqlName Alias;
        public readonly Option<OraVisibleOrInvisibleKeyword> Attribute;
        public readonly Option<OraColumnConstraintSequence> Constraints;
        
        /// <summary>
        /// Creates a new instance of the node
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
        internal OraViewAliasInlineConstraint(SqlName alias, Option<OraVisibleOrInvisibleKeyword> attribute, Option<OraColumnConstraintSequence> constraints) : 
                this((MemberValidation(alias)? alias : null), attribute, constraints, 0)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
        private static bool MemberValidation(SqlName alias)
        {
            string nullName = alias is null ? nameof(Alias) :
                null;
            if (nullName is not null)
			{
				throw new ArgumentNullException(nullName, $"{nameof(OraViewAliasInlineConstraint)} must not contain null members.");
			}
            return true;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected OraViewAliasInlineConstraint(
                    SqlName alias, 
                    Option<OraVisibleOrInvisibleKeyword> attribute, 
                    Option<OraColumnConstraintSequence> constraints, 
                    //Used to make this constructor different from the other its not likely to be used
                    int __filler) : 
                base(0)
        {
			this.Alias = alias;
			this.Attribute = attribute;
			this.Constraints = constraints;
        }
        
        /// <summary>
        /// Creates a new instance of the node
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
        internal OraViewAliasInlineConstraint(SqlName alias, Option<OraVisibleOrInvisibleKeyword> attribute, Option<OraColumnConstraintSequence> constraints, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(alias)? alias : null), attribute, constraints)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected OraViewAliasInlineConstraint(ref LocationInfo locationInfo, SqlName alias, Option<OraVisibleOrInvisibleKeyword> attribute, Option<OraColumnConstraintSequence> constraints) : 
                base(ref locationInfo, false)
        {
			this.Alias = alias;
			this.Attribute = attribute;
			this.Constraints = constraints;
        }
		
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraViewAliasInlineConstraint(ref LocationInfo locationInfo, bool isError) :
                base(ref locationInfo, isError)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected internal OraViewAliasInlineConstraint(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected internal OraViewAliasInlineConstraint(ref LocationInfo locationInfo) :
                base(ref locationInfo, true)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected OraViewAliasInlineConstraint(PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Gets the ast node type id.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This getter is never called
        protected override int AstType
        {
            get
            {
                return OraConstants.ViewAliasInlineConstraint;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Alias);
                case 1:
                    return this.Attribute.Fill(ref slot);
                case 2:
                    return this.Constraints.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This getter is never called
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// Gets an object providing operations for building the parsed object tree.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This getter is never called
        new public static Factory<OraViewAliasInlineConstraint, Builder> Factory
        {
            get
            {
                if(factory==null) factory = new NodeFactory();
                return factory;
            }
        }
        
        /// <summary>
        /// Creates a copy of the node, replacing the given members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
        new public OraViewAliasInlineConstraint Copy(SqlName alias = null, Option<OraVisibleOrInvisibleKeyword>? attribute = null, Option<OraColumnConstraintSequence>? constraints = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateViewAliasInlineConstraint((alias ?? this.Alias), (attribute.HasValue ? attribute.Value : this.Attribute), (constraints.HasValue ? constraints.Value : this.Constraints));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateViewAliasInlineConstraint(
                        ctx.Apply(this.Alias), 
                        ctx.Apply(this.Attribute), 
                        ctx.Apply(this.Constraints));
        }
        
        /// <summary>
        /// A collection of utility methods to create parsed <see cref="OraViewAliasInlineConstraint"/> objects.
        /// </summary>
        [GeneratedCodeAttribute("Factories.tt", "1.0")]
        private class NodeFactory : Factory<OraViewAliasInlineConstraint, Builder>
        {
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            protected override OraViewAliasInlineConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new OraViewAliasInlineConstraint(ref location);
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            protected override OraViewAliasInlineConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraViewAliasInlineConstraint(text);
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public override OraViewAliasInlineConstraint.Builder CreateBuilder(OraViewAliasInlineConstraint node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// An object that serializes instances of <see cref="OraViewAliasInlineConstraint"/>.
        /// </summary>
        [GeneratedCodeAttribute("Factories.tt", "1.0")]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//DO NOT COVER: Serialization methods are quotidian
        internal class Serializer : Compound.CompoundSerializer<OraViewAliasInlineConstraint>
        {
            /// <summary>
            /// Gets the unique serialization key.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Serializes the compound's children.
            /// </summary>
            protected override void WriteChildren(OraViewAliasInlineConstraint node, SerializerContext ctx)
            {
                ctx.Write(node.Alias);
                node.Attribute.Serialize(ctx);
                node.Constraints.Serialize(ctx);
            }
            
            /// <summary>
            /// Deserializes the compounds children into a new instance of <see cref="OraViewAliasInlineConstraint"/>.
            /// </summary>
            protected override OraViewAliasInlineConstraint CreateObject(SerializerContext ctx)
            {
                return new OraViewAliasInlineConstraint(((SqlName)ctx.Read()), Option<OraVisibleOrInvisibleKeyword>.Read(ctx), Option<OraColumnConstraintSequence>.Read(ctx), 0);
            }
        }
        
        [GeneratedCodeAttribute("Factories.tt", "1.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<OraViewAliasInlineConstraint>
        {
            /// <summary>
            /// Internal value for the Alias member.
            /// </summary>
            private BaseBuilder.Member<SqlName> @alias;
            /// <summary>
            /// Internal value for the Attribute member.
            /// </summary>
            private OraVisibleOrInvisibleKeyword attribute;
            /// <summary>
            /// Internal value for the Constraints member.
            /// </summary>
            private BaseBuilder.Member<OraColumnConstraintSequence> constraints;
            
            /// <summary>
            /// Creates a new instance of <see cref="OraViewAliasInlineConstraint"/> as a modifiable file.
            /// </summary>
            /// <param name="origin">if is <see langword="null"/> then creates a new tree; otherwise, copies the origin tree.</param>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
            public Builder(OraViewAliasInlineConstraint origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.@alias.Value = origin.Alias;
                    if ((origin.Attribute.HasValue))
                    {
                        this.attribute = origin.Attribute.Value;
                    }
                    if ((origin.Constraints.HasValue))
                    {
                        this.constraints.Value = origin.Constraints.Value;
                    }
                }
            }
            
            /// <summary>
            /// Gets the ast node type id.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This getter is never called
            public override int TypeId
            {
                get
                {
                    return OraConstants.ViewAliasInlineConstraint;
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This property setter is never called
            public SqlName Alias
            {
                get
                {
                    return this.@alias.Value;
                }
                set
                {
                    this.@alias.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Alias)} value can't be null."), this);
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.@alias);
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SqlName
            {
                this.@alias.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates a new proxy for the Alias member.
            /// </summary>
            /// <remarks>Allows setting this member's value indirectly when the tree has been commited.</remarks>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public MemberProxy<SqlName> GetAliasSlot()
            {
                return CreateMemberProxy(this, (@Factory=>ref @Factory.@alias));
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This property setter is never called
            public OraVisibleOrInvisibleKeyword Attribute
            {
                get
                {
                    return this.attribute;
                }
                set
                {
                    this.attribute = value;
                    this.SetModified();
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This property setter is never called
            public OraColumnConstraintSequence Constraints
            {
                get
                {
                    return this.constraints.Value;
                }
                set
                {
                    this.constraints.SetValue(value, this);
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public TBuilder GetConstraintsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraColumnConstraintSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.constraints);
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public OraColumnConstraintSequence.Builder GetConstraintsBuilder()
            {
                return GetConstraintsBuilder<OraColumnConstraintSequence, OraColumnConstraintSequence.Builder>(OraColumnConstraintSequence.Factory);
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public void SetConstraintsBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : OraColumnConstraintSequence
            {
                this.constraints.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates a new proxy for the Constraints member.
            /// </summary>
            /// <remarks>Allows setting this member's value indirectly when the tree has been commited.</remarks>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public MemberProxy<OraColumnConstraintSequence> GetConstraintsSlot()
            {
                return CreateMemberProxy(this, (@Factory=>ref @Factory.constraints));
            }
            
            /// <summary>
            /// Gets an immutable <see cref="OraViewAliasInlineConstraint"/> object with the values defined in the builder.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            protected override OraViewAliasInlineConstraint BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.@alias.GetValue(), (Option<OraVisibleOrInvisibleKeyword>)this.attribute, Option.New<OraColumnConstraintSequence>(this.constraints.Builder?.Build() ?? this.constraints.Value), this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ViewAliasInlineConstraint(this.@alias.GetValue(), this.attribute, this.constraints.Builder?.Build() ?? this.constraints.Value);
                }
                catch(ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
