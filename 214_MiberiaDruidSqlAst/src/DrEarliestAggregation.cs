/*
 * Represents an earliest-value aggregation in the Druid SQL syntax tree: a DrAggregation whose
 * required output name and optional field name are stored by the base class. Validating
 * constructors reject a null output name, the unchecked constructor serves deserialization, and
 * the error constructors build recovery placeholders. The node exposes both members as slots,
 * builds new nodes through DrEmit in Copy and Replace, and answers the base-level CopyAggregation
 * with its typed Copy. The nested Serializer and Builder mirror the two members: the serializer
 * writes and reads them in one order, and the builder gathers values or nested builders before
 * producing a node.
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
    ///<summary>Abstract Syntax Tree type: DrEarliestAggregation</summary>	
    public class DrEarliestAggregation : DrAggregation
    {
        public const string NodeName = @"EarliestAggregation";
        /// <summary>
        /// Cached NodeFactory, filled on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the serializer key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723716736239L;
        
        ///<summary>Creates a <code>DrEarliestAggregation</code>.</summary>
        [ExcludeFromCodeCoverage]
        internal DrEarliestAggregation(SqlExpr outputName, Option<SqlExpr> fieldName) 
            : this(DrEarliestAggregation.MemberValidation(outputName) ? outputName : null, fieldName, 0)
        {
        }
        
        /////<summary>Check that all node members are not null.</summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr outputName)
        {
            // Only OutputName is checked; FieldName is an Option, so its absence is not a null.
            // The method returns true or throws, so the constructors' ternary always forwards the
            // argument unchanged, and ArgumentNullException naming "OutputName" is raised before
            // the base constructor runs.
            string nullMember = null;
            if (outputName == null) nullMember = "OutputName";
            if (nullMember != null) throw new ArgumentNullException(nullMember, "DrEarliestAggregation must not contain null members.");
            return true;
        }
        
        ///<summary>Create a <code>DrEarliestAggregation</code> bypassing some safety checks.
        ///For internal use only.
        ///Use at your own risk, it can break compatibility with the grammar.
        ///</summary>
        [ExcludeFromCodeCoverage]
        protected DrEarliestAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, int __filler)
            : base(outputName, fieldName, 0)
        {
        }
        
        ///<summary>Creates a <code>DrEarliestAggregation</code>.</summary>
        [ExcludeFromCodeCoverage]
        internal DrEarliestAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, ref LocationInfo locationInfo) 
            : this(ref locationInfo, DrEarliestAggregation.MemberValidation(outputName) ? outputName : null, fieldName)
        {
        }
        
        ///<summary>Creates a <code>DrEarliestAggregation</code>.</summary>
        [ExcludeFromCodeCoverage]
        protected DrEarliestAggregation(ref LocationInfo locationInfo, SqlExpr outputName, Option<SqlExpr> fieldName) 
            : base(ref locationInfo, outputName, fieldName)
        {
        }
        
        ///<summary>Create an error <code>DrEarliestAggregation</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrEarliestAggregation(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }
        
        ///<summary>Create an error <code>DrEarliestAggregation</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected internal DrEarliestAggregation(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        ///<summary>Create an error <code>DrEarliestAggregation</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected internal DrEarliestAggregation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        ///<summary>Create an error <code>DrEarliestAggregation</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrEarliestAggregation(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Type tag for the base class; it matches Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get
            {
                // DrConstants.EarliestAggregation distinguishes this node from the other
                // DrAggregation kinds that share the same members.
                return DrConstants.EarliestAggregation;
            }
        }
        ///<summary>Returns a child node or token by index.</summary>
        ///<param name="index">The index of the members, from <code>0</code> to <code>2 - 1</code>.</param>
        ///<param name="slot">A <code>Slot</code> to copy data into.</param>
        ///<exception cref="System.ArgumentException">Invalid index.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the required OutputName and slot 1 is the optional FieldName, filled
            // through its Option. SlotCount must stay at 2 to match, and any other index throws
            // ArgumentException.
            if (index == 0) return slot.Fill(OutputName);
            if (index == 1) return FieldName.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        
        ///<summary>Number of children nodes and tokens.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        ///<summary>Returns a node factory that creates <code>DrEarliestAggregation</code> instances.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DrEarliestAggregation, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on the first access and returns the same instance
                // afterwards.
                return DrEarliestAggregation.factory ?? (DrEarliestAggregation.factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Lets code that only holds a DrAggregation copy this node and still get an
        /// EarliestAggregation back, because the call is routed to the typed Copy with the same
        /// arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override DrAggregation CopyAggregation(SqlExpr outputName, Option<SqlExpr>? fieldName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(outputName, fieldName, trackerTokenSource);
        }
        
        ///<summary>Copy the node, optionally changing some members.</summary>
        [ExcludeFromCodeCoverage]
        public DrEarliestAggregation Copy(SqlExpr outputName = null, Option<SqlExpr>? fieldName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments mean keep the current member, so OutputName cannot be cleared here. A
            // supplied Option for fieldName replaces FieldName even when it holds no value. For
            // example, Copy(fieldName: f) keeps the output name and swaps only the field.
            DrEarliestAggregation copy = DrEmit.Instance.CreateEarliestAggregation(outputName ?? this.OutputName, (fieldName.HasValue ? fieldName.Value : this.FieldName));
            // The copy is tied to this node through TrackCopy with the given token source before
            // it is returned.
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
            // Both members go through the replacer context and a new node is built from the
            // results, leaving this node unchanged.
            return DrEmit.Instance.CreateEarliestAggregation(
                ctx.Apply<SqlExpr>(this.OutputName), 
                ctx.Apply<SqlExpr>(this.FieldName)
            );
        }
        
        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders seeded from an
        /// existing node; it backs the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory 
            : Factory<DrEarliestAggregation, DrEarliestAggregation.Builder>
        {
            protected override DrEarliestAggregation CreateErrorNode(ref LocationInfo location)
            {
                return new DrEarliestAggregation(ref location);
            }
            
            protected override DrEarliestAggregation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrEarliestAggregation(text);
            }
            
            public override DrEarliestAggregation.Builder CreateBuilder(DrEarliestAggregation node)
            {
                return new DrEarliestAggregation.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrEarliestAggregation>
        {
            public override Int64 Key
            {
                get { return DrEarliestAggregation.uniqueKey; }
            }
            
            protected override void WriteChildren(DrEarliestAggregation node, SerializerContext ctx)
            {
                // OutputName is written first and FieldName second; CreateObject must read them in
                // exactly this order.
                ctx.Write(node.OutputName);
                node.FieldName.Serialize(ctx);
            }
            
            protected override DrEarliestAggregation CreateObject(SerializerContext ctx)
            {
                // The unchecked constructor is used, so values read back are not validated again.
                return new DrEarliestAggregation((SqlExpr)ctx.Read(), Option<SqlExpr>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Each member holds either a plain value or a nested builder; BuildImpl turns them into a
        /// node, copying the origin when there is one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrEarliestAggregation>
        {
            private BaseBuilder.Member<SqlExpr> outputName;
            private BaseBuilder.Member<SqlExpr> fieldName;
            
            /// <summary>
            /// When seeded from a node, takes its output name, and takes its field name only when
            /// that Option holds a value; otherwise fieldName stays unset.
            /// </summary>
            public Builder(DrEarliestAggregation origin = null)
                : base(origin)
            {
                if (origin != null) 
                {
                    this.outputName.Value = origin.OutputName;
                    if (origin.FieldName.HasValue) this.fieldName.Value = origin.FieldName.Value;
                }
            }
            
            /// <summary>
            /// Matches the node's AstType, so a builder and the node it produces report the same
            /// type identifier.
            /// </summary>
            public override int TypeId { get { return DrConstants.EarliestAggregation; } }
            
            public SqlExpr OutputName
            {
                get { return this.outputName.Value; }
                set
                {
                    // The required output name rejects null at once, while FieldName below accepts
                    // it.
                    this.outputName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OutputName value can't be null."), this);
                }
            }
            
            public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlExpr 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                // Creates or returns a nested builder for the output-name member through the given
                // factory, working on the member field by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref outputName);
            }
            
            public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // After this, BuildImpl builds the output name from the nested builder instead of
                // from a stored value.
                this.outputName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetOutputNameSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's
                // outputName field.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.outputName);
            }
            
            public SqlExpr FieldName
            {
                get { return this.fieldName.Value; }
                set
                {
                    // Null is accepted and leaves the optional field name unset.
                    this.fieldName.SetValue(value, this);
                }
            }
            
            public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlExpr 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                // Creates or returns a nested builder for the optional field-name member;
                // BuildImpl prefers it over a plain value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref fieldName);
            }
            
            public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.fieldName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetFieldNameSlot()
            {
                // Proxy over the fieldName field, reached through a ref-returning accessor.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.fieldName);
            }
            
            protected override DrEarliestAggregation BuildImpl()
            {
                if (this.Origin != null) 
                {
                    // With an origin, builds by copying it. A nested field-name builder takes
                    // priority over a plain value, and the Option.New wrapper makes the nullable
                    // argument non-null, so the copy's FieldName is always replaced.
                    return (this.Origin).Copy(this.outputName.GetValue(), Option.New(this.fieldName.Builder?.Build() ?? this.fieldName.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the field name reaches DrEmit.EarliestAggregation as a
                    // plain expression that may be null.
                    return DrEmit.Instance.EarliestAggregation(this.outputName.GetValue(), this.fieldName.Builder?.Build() ?? this.fieldName.Value);
                }
                catch(ArgumentNullException exp)
                {
                    // A missing required member surfaces from DrEmit as ArgumentNullException and
                    // is converted into the builder's missing-member exception.
                    throw this.GetMissingMemberException(exp);
                }
            }
        }
    }
}
