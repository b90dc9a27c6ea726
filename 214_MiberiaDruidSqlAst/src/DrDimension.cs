/*
 * Represents one dimension in the Druid SQL syntax tree as an immutable node with a required
 * expression and an optional output name. Validating constructors reject a null expression, the
 * unchecked constructor serves deserialization, and the error constructors build placeholder nodes
 * for recovery. GetSlot and SlotCount expose the two members by index, while Copy and Replace
 * build new nodes through DrEmit. The nested Serializer writes and reads the members in one fixed
 * order. The mutable Builder gathers values or nested builders and then produces a node through
 * Copy or DrEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.Druid.Sql.Ast
{
    ///<summary>Abstract Syntax Tree type: DrDimension</summary>	
    public class DrDimension : DrCompound
    {
        /// <summary>
        /// Required child: the validating constructors guarantee it is non-null, but the error
        /// constructors never assign it, so on error nodes it stays null.
        /// </summary>
        public readonly SqlExpr Expression;
        /// <summary>
        /// Optional child: absence is carried by the Option wrapper rather than by null, so
        /// MemberValidation does not check it.
        /// </summary>
        public readonly Option<SqlExpr> OutputName;
        public const string NodeName = @"Dimension";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        private const long uniqueKey = 639276723716734302L;
        
        ///<summary>Creates a <code>DrDimension</code>.</summary>
        [ExcludeFromCodeCoverage]
        internal DrDimension(SqlExpr expression, Option<SqlExpr> outputName) 
            : this(DrDimension.MemberValidation(expression) ? expression : null, outputName, 0)
        {
        }
        
        /////<summary>Check that all node members are not null.</summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr expression)
        {
            // Returns true or throws, so the ternary in the calling constructors always passes the
            // argument through. Its only effect is to throw ArgumentNullException naming
            // "Expression" before any base constructor runs.
            string nullMember = null;
            if (expression == null) nullMember = "Expression";
            if (nullMember != null) throw new ArgumentNullException(nullMember, "DrDimension must not contain null members.");
            return true;
        }
        
        ///<summary>Create a <code>DrDimension</code> bypassing some safety checks.
        ///For internal use only.
        ///Use at your own risk, it can break compatibility with the grammar.
        ///</summary>
        [ExcludeFromCodeCoverage]
        protected DrDimension(SqlExpr expression, Option<SqlExpr> outputName, int __filler)
            : base(0)
        {
            // Assigns the members without validation. Both the validating two-argument constructor
            // and Serializer.CreateObject end here, so a deserialized node is not re-checked.
            this.Expression = expression;
            this.OutputName = outputName;
        }
        
        ///<summary>Creates a <code>DrDimension</code>.</summary>
        [ExcludeFromCodeCoverage]
        internal DrDimension(SqlExpr expression, Option<SqlExpr> outputName, ref LocationInfo locationInfo) 
            : this(ref locationInfo, DrDimension.MemberValidation(expression) ? expression : null, outputName)
        {
        }
        
        ///<summary>Creates a <code>DrDimension</code>.</summary>
        [ExcludeFromCodeCoverage]
        protected DrDimension(ref LocationInfo locationInfo, SqlExpr expression, Option<SqlExpr> outputName) 
            : base(ref locationInfo, false)
        {
            // Reached from the location-taking internal constructor after validation, with isError
            // passed to the base as false.
            this.Expression = expression;
            this.OutputName = outputName;
        }
        
        ///<summary>Create an error <code>DrDimension</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrDimension(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }
        
        ///<summary>Create an error <code>DrDimension</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected internal DrDimension(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        ///<summary>Create an error <code>DrDimension</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected internal DrDimension(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        ///<summary>Create an error <code>DrDimension</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrDimension(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Type tag for the base class; Builder.TypeId returns the same DrConstants.Dimension
        /// value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get
            {
                return DrConstants.Dimension;
            }
        }
        ///<summary>Returns a child node or token by index.</summary>
        ///<param name="index">The index of the members, from <code>0</code> to <code>2 - 1</code>.</param>
        ///<param name="slot">A <code>Slot</code> to copy data into.</param>
        ///<exception cref="System.ArgumentException">Invalid index.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Expression and index 1 is OutputName, which fills the slot through its
            // Option rather than slot.Fill. SlotCount must stay at 2 to match, and any other
            // index, including a negative one, throws ArgumentException.
            if (index == 0) return slot.Fill(Expression);
            if (index == 1) return OutputName.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        
        ///<summary>Number of children nodes and tokens.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        ///<summary>Returns a node factory that creates <code>DrDimension</code> instances.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DrDimension, Builder> Factory
        {
            get
            {
                // The factory is created on the first read and then reused from the static field.
                return DrDimension.factory ?? (DrDimension.factory = new NodeFactory());
            }
        }
        
        ///<summary>Copy the node, optionally changing some members.</summary>
        [ExcludeFromCodeCoverage]
        public DrDimension Copy(SqlExpr expression = null, Option<SqlExpr>? outputName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expression or a null outputName keeps this node's current member, so Copy
            // cannot clear Expression. A non-null Option replaces OutputName even if that Option
            // holds no value. For example, Copy(outputName: x) keeps Expression and swaps only the
            // output name.
            DrDimension copy = DrEmit.Instance.CreateDimension(expression ?? this.Expression, (outputName.HasValue ? outputName.Value : this.OutputName));
            // The copy is tied to this node through TrackCopy, using the given token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        ///<summary>Replace members with the context provided.
        ///For internal use only.
        ///Use the <code>Compound.Replace</code> method instead.
        ///</summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the context and a fresh node is built from the results;
            // this node's readonly members stay unchanged.
            return DrEmit.Instance.CreateDimension(
                ctx.Apply<SqlExpr>(this.Expression), 
                ctx.Apply<SqlExpr>(this.OutputName)
            );
        }
        
        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders seeded from
        /// an existing node. It is reached through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory 
            : Factory<DrDimension, DrDimension.Builder>
        {
            protected override DrDimension CreateErrorNode(ref LocationInfo location)
            {
                return new DrDimension(ref location);
            }
            
            protected override DrDimension CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrDimension(text);
            }
            
            public override DrDimension.Builder CreateBuilder(DrDimension node)
            {
                return new DrDimension.Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export attribute lets composition discover this as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrDimension>
        {
            public override Int64 Key
            {
                get { return DrDimension.uniqueKey; }
            }
            
            protected override void WriteChildren(DrDimension node, SerializerContext ctx)
            {
                // Writes Expression and then OutputName; CreateObject reads them in the same
                // order, so both methods must change together.
                ctx.Write(node.Expression);
                node.OutputName.Serialize(ctx);
            }
            
            protected override DrDimension CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so what is read is not validated again.
                return new DrDimension((SqlExpr)ctx.Read(), Option<SqlExpr>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Each member holds either a plain value or a nested builder, and BuildImpl resolves them
        /// into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrDimension>
        {
            private BaseBuilder.Member<SqlExpr> expression;
            private BaseBuilder.Member<SqlExpr> outputName;
            
            /// <summary>
            /// When seeded from a node, copies its expression, and copies its output name only if
            /// that Option holds a value; otherwise the member is left unset.
            /// </summary>
            public Builder(DrDimension origin = null)
                : base(origin)
            {
                if (origin != null) 
                {
                    this.expression.Value = origin.Expression;
                    if (origin.OutputName.HasValue) this.outputName.Value = origin.OutputName.Value;
                }
            }
            
            public override int TypeId { get { return DrConstants.Dimension; } }
            
            public SqlExpr Expression
            {
                get { return this.expression.Value; }
                set
                {
                    // Rejects null at once because the expression is required; the OutputName
                    // setter below does not.
                    this.expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this);
                }
            }
            
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlExpr 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
            }
            
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expression.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                // The ref-returning accessor lets the proxy read and write this builder's
                // expression field directly.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);
            }
            
            public SqlExpr OutputName
            {
                get { return this.outputName.Value; }
                set
                {
                    // Null is accepted and leaves the optional output name unset.
                    this.outputName.SetValue(value, this);
                }
            }
            
            public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlExpr 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref outputName);
            }
            
            public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.outputName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetOutputNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.outputName);
            }
            
            protected override DrDimension BuildImpl()
            {
                if (this.Origin != null) 
                {
                    // With an origin, the node is built by copying it. A nested output-name
                    // builder wins over a plain value, and wrapping the result in Option.New makes
                    // the nullable argument non-null, so Copy always replaces OutputName.
                    return (this.Origin).Copy(this.expression.GetValue(), Option.New(this.outputName.Builder?.Build() ?? this.outputName.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the output name goes to DrEmit.Dimension as a plain
                    // expression that may be null.
                    return DrEmit.Instance.Dimension(this.expression.GetValue(), this.outputName.Builder?.Build() ?? this.outputName.Value);
                }
                catch(ArgumentNullException exp)
                {
                    // A missing required member reaches this point as ArgumentNullException from
                    // DrEmit and is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(exp);
                }
            }
        }
    }
}
