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
    /// Represents the ViewConstraintSequence rule.
    /// </summary>
    [GeneratedCodeAttribute("Factories.tt", "1.0")]
    public class OraViewConstraintSequence : OraCompound
    {
        
        /// <summary>
        /// The name of the current node type.
        /// </summary>
        public new const string NodeName = "ViewConstraintSequence";
        /// <summary>
        /// The value the uniquely identifies this node type.
        /// </summary>
        private const long uniqueKey = 639276723779099191;
        
        /// <summary>
        /// The object that contains the node factory methods
        /// </summary>
        private static NodeFactory factory;
        
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<OraViewOutOfLineOrAliasInline, SqlComma> Constraints;
        public readonly SqlPunctuator Rpar;
        
        /// <summary>
        /// Creates a new instance of the node
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
        internal OraViewConstraintSequence(SqlPunctuator lpar, Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints, SqlPunctuator rpar) : 
                this((MemberValidation(lpar, constraints, rpar)? lpar : null), constraints, rpar, 0)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints, SqlPunctuator rpar)
        {
            string nullName = lpar is null ? nameof(Lpar) :
                constraints is null ? nameof(Constraints) :
                rpar is null ? nameof(Rpar) :
                null;
            if (nullName is not null)
			{
				throw new ArgumentNullException(nullName, $"{nameof(OraViewConstraintSequence)} must not contain null members.");
			}
            return true;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected OraViewConstraintSequence(
                    SqlPunctuator lpar, 
                    Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints, 
                    SqlPunctuator rpar, 
                    //Used to make this constructor different from the other its not likely to be used
                    int __filler) : 
                base(0)
        {
			this.Lpar = lpar;
			this.Constraints = constraints;
			this.Rpar = rpar;
        }
        
        /// <summary>
        /// Creates a new instance of the node
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
        internal OraViewConstraintSequence(SqlPunctuator lpar, Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(lpar, constraints, rpar)? lpar : null), constraints, rpar)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected OraViewConstraintSequence(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints, SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
			this.Lpar = lpar;
			this.Constraints = constraints;
			this.Rpar = rpar;
        }
		
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraViewConstraintSequence(ref LocationInfo locationInfo, bool isError) :
                base(ref locationInfo, isError)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected internal OraViewConstraintSequence(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected internal OraViewConstraintSequence(ref LocationInfo locationInfo) :
                base(ref locationInfo, true)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This constructor is never called
        protected OraViewConstraintSequence(PlainAtom node) : 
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
                return OraConstants.ViewConstraintSequence;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return this.Constraints.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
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
        new public static Factory<OraViewConstraintSequence, Builder> Factory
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
        new public OraViewConstraintSequence Copy(Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateViewConstraintSequence(this.Lpar, (constraints ?? this.Constraints), this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateViewConstraintSequence(
                        ctx.Apply(this.Lpar), 
                        ctx.Apply(this.Constraints), 
                        ctx.Apply(this.Rpar));
        }
        
        /// <summary>
        /// A collection of utility methods to create parsed <see cref="OraViewConstraintSequence"/> objects.
        /// </summary>
        [GeneratedCodeAttribute("Factories.tt", "1.0")]
        private class NodeFactory : Factory<OraViewConstraintSequence, Builder>
        {
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            protected override OraViewConstraintSequence CreateErrorNode(ref LocationInfo location)
            {
                return new OraViewConstraintSequence(ref location);
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            protected override OraViewConstraintSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraViewConstraintSequence(text);
            }
            
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            public override OraViewConstraintSequence.Builder CreateBuilder(OraViewConstraintSequence node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// An object that serializes instances of <see cref="OraViewConstraintSequence"/>.
        /// </summary>
        [GeneratedCodeAttribute("Factories.tt", "1.0")]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//DO NOT COVER: Serialization methods are quotidian
        internal class Serializer : Compound.CompoundSerializer<OraViewConstraintSequence>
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
            protected override void WriteChildren(OraViewConstraintSequence node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Constraints.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            
            /// <summary>
            /// Deserializes the compounds children into a new instance of <see cref="OraViewConstraintSequence"/>.
            /// </summary>
            protected override OraViewConstraintSequence CreateObject(SerializerContext ctx)
            {
                return new OraViewConstraintSequence(((SqlPunctuator)ctx.Read()), Sequence<OraViewOutOfLineOrAliasInline, SqlComma>.Read(ctx), ((SqlPunctuator)ctx.Read()), 0);
            }
        }
        
        [GeneratedCodeAttribute("Factories.tt", "1.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<OraViewConstraintSequence>
        {
            /// <summary>
            /// Internal value for the Constraints member.
            /// </summary>
            private Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints;
            /// <summary>
            /// The builder for the constraints sequence.
            /// </summary>
            private SequenceBuilder<OraViewOutOfLineOrAliasInline, SqlComma> constraintsBuilder;
            
            /// <summary>
            /// Creates a new instance of <see cref="OraViewConstraintSequence"/> as a modifiable file.
            /// </summary>
            /// <param name="origin">if is <see langword="null"/> then creates a new tree; otherwise, copies the origin tree.</param>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//With this simple call this class is covered
            public Builder(OraViewConstraintSequence origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.constraints = origin.Constraints;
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
                    return OraConstants.ViewConstraintSequence;
                }
            }

            /// <summary>
            /// Gets a builder for the constraints sequence.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This getter is never called
            public SequenceBuilder<OraViewOutOfLineOrAliasInline, SqlComma> ConstraintsBuilder
            {
                get
                {
                    return this.constraintsBuilder != null ? this.constraintsBuilder : this.constraintsBuilder = this.CreateSequenceBuilder(this.constraints);
                }
            }

            /// <summary>
            /// Gets the value of the Constraints member.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This property setter is never called
            public Sequence<OraViewOutOfLineOrAliasInline, SqlComma> Constraints
            {
                get
                {
                    return this.constraints;
                }
                set
                {
                    this.constraints = value;
                    this.SetModified();
                    this.constraintsBuilder = null;
                }
            }
            
            /// <summary>
            /// Gets an immutable <see cref="OraViewConstraintSequence"/> object with the values defined in the builder.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]//This method is never called
            protected override OraViewConstraintSequence BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.constraintsBuilder?.Build() ?? this.constraints, this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ViewConstraintSequence(this.constraintsBuilder?.Build() ?? this.constraints, this.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
