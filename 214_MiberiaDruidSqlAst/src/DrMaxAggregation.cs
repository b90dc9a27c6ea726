using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Druid.Sql.Ast
{
    /// <summary>
    /// Syntax node for a maximum aggregation. OutputName is required and FieldName is optional, so
    /// a node always has two slots, and FieldName's slot may be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DrMaxAggregation : DrAggregation
    {
        /// <summary>
        /// MaxAggregation static factory
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// MaxAggregation node name
        /// </summary>
        public const string NodeName = "MaxAggregation";
        /// <summary>
        /// Identifies this node type in serialized data. It must stay distinct from every other
        /// serializer key, including the Min node's, and must never change, or data already saved
        /// can no longer be read back as this type.
        /// </summary>
        private const long uniqueKey = 639276723716764114L;
        
        /// <summary>
        /// Constructs a MaxAggregation
        /// </summary>
        /// <param name="outputName">SqlExpr to be used for OutputName</param>
        /// <param name="fieldName">SqlExpr to be used for FieldName</param>
        /// <returns></returns>
        internal DrMaxAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
            : this(MemberValidation(outputName) ? outputName : null, fieldName, 0)
        {
        }
        
        /// <summary>
        /// Validates that members with non optional not null values, cannot be assigned to null values.
        /// </summary>
        /// <param name="outputName">SqlExpr to be used for OutputName</param>
        /// <returns></returns>
        private static bool MemberValidation(SqlExpr outputName)
        {
            // Collects the name of the first null required member so that one exception can report
            // it. OutputName is the only required member, because FieldName is an Option and may
            // hold no value.
            string param_null_descr = null;
            if (outputName == null) param_null_descr = "OutputName";
            
            // Throws before any base constructor runs, so a node with a null OutputName is never
            // created by the internal constructors.
            if (param_null_descr != null) throw new ArgumentNullException(param_null_descr, "DrMaxAggregation must not contain null members.");
            // Always true when it returns. The ternary that calls it exists only to run the check
            // inside the constructor initializer, and it passes outputName through unchanged.
            return true;
        }
        
        /// <summary>
        /// Constructs a MaxAggregation
        /// </summary>
        /// <param name="outputName">SqlExpr to be used for OutputName</param>
        /// <param name="fieldName">SqlExpr to be used for FieldName</param>
        /// <param name="__filler">An unused parameter used just to make a differente method from public constructor</param>
        /// <returns></returns>
        protected DrMaxAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, int __filler)
            : base(outputName,fieldName,0)
        {
        }
        
        /// <summary>
        /// Constructs a MaxAggregation
        /// </summary>
        /// <param name="outputName">SqlExpr to be used for OutputName</param>
        /// <param name="fieldName">SqlExpr to be used for FieldName</param>
        /// <param name="locationInfo">Location in the source where this expression begins</param>
        /// <returns></returns>
        internal DrMaxAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(outputName) ? outputName : null, fieldName)
        {
        }
        
        /// <summary>
        /// Constructs a MaxAggregation
        /// </summary>
        /// <param name="outputName">SqlExpr to be used for OutputName</param>
        /// <param name="fieldName">SqlExpr to be used for FieldName</param>
        /// <param name="locationInfo">Location in the source where this expression begins</param>
        /// <returns></returns>
        protected DrMaxAggregation(ref LocationInfo locationInfo, SqlExpr outputName, Option<SqlExpr> fieldName)
            : base(ref locationInfo, outputName, fieldName)
        {
        }
        
        /// <summary>
        /// Constructs an error MaxAggregation
        /// </summary>
        /// <param name="locationInfo">Location in the source where this expression begins</param>
        /// <param name="isError">An unused parameter used just to make a different method from public constructor</param>
        /// <returns></returns>
        protected DrMaxAggregation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Creates an error MaxAggregation. The string is not necessarily the complete text.
        /// </summary>
        /// <param name="text">The incomplete text of the expression</param>
        /// <returns></returns>
        protected internal DrMaxAggregation(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Constructs an error MaxAggregation
        /// </summary>
        /// <param name="locationInfo">Location in the source where this expression begins</param>
        /// <returns></returns>
        protected internal DrMaxAggregation(ref LocationInfo locationInfo) : this(ref locationInfo, true) { }
        
        /// <summary>
        /// Constructs a MaxAggregation
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected DrMaxAggregation(PlainAtom node) : base(node)
        {
        }
        
        /// <summary>
        /// Returns the type tag for this node. The builder's TypeId returns the same constant, so a
        /// node and the builder that makes it report the same type.
        /// </summary>
        protected override int AstType
        {
            get
            {
                return DrConstants.MaxAggregation;
            }
        }
        
        /// <summary>
        /// Slot 0 is OutputName and slot 1 is FieldName. This order must match SlotCount and the
        /// order WriteChildren writes the children, or traversal and serialization will disagree.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(OutputName);
                // FieldName fills the slot itself, so an Option with no value can leave the slot
                // empty instead of holding a null node.
                case 1: return FieldName.Fill(ref slot);
                // Any index outside 0 to 1 fails here, so callers must stay below SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// MaxAggregation static factory
        /// </summary>
        public static Factory<DrMaxAggregation, DrMaxAggregation.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// Lets a copy made through the base aggregation type keep the concrete Max type. A null
        /// argument keeps the current value, as Copy does.
        /// </summary>
        protected override DrAggregation CopyAggregation(SqlExpr outputName, Option<SqlExpr>? fieldName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(outputName, fieldName, trackerTokenSource);
        }
        
        /// <summary>
        /// Creates a copy of this node
        /// </summary>
        /// <param name="outputName">The value to be used for OutputName property in the copy</param>
        /// <param name="fieldName">The value to be used for FieldName property in the copy</param>
        /// <param name="trackerTokenSource">The source of the copy tracker tokens to be used by the node copies</param>
        /// <returns></returns>
        public new DrMaxAggregation Copy(SqlExpr outputName = null, Option<SqlExpr>? fieldName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null outputName keeps this node's OutputName. A null fieldName, which is the outer
            // nullable, keeps this node's FieldName, while an Option with no value clears it. That
            // is the only way to drop FieldName in a copy.
            var copy = DrEmit.Instance.CreateMaxAggregation(outputName ?? this.OutputName, fieldName==null?this.FieldName:fieldName.Value);
            // Records the copy against this node, using the given token source or null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from its children after the context has been applied to each one. The
        /// result is always a new node, even when no child changes.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to OutputName first and FieldName second, the same order as
            // the slots.
            return DrEmit.Instance.CreateMaxAggregation(ctx.Apply(OutputName), ctx.Apply(FieldName));
        }
        
        /// <summary>
        /// This class is the factory for the MaxAggregation class.
        /// </summary>
        private class NodeFactory : Factory<DrMaxAggregation, DrMaxAggregation.Builder>
        {
            /// <summary>
            /// Create an error node for the MaxAggregation
            /// </summary>
            /// <param name="location">Location in the source where this expression begins</param>
            /// <returns></returns>
            protected override DrMaxAggregation CreateErrorNode(ref LocationInfo location)
            {
                // An error node keeps only its source location and carries neither member.
                return new DrMaxAggregation(ref location);
            }
            
            /// <summary>
            /// Create an error aggregation
            /// </summary>
            /// <param name="text">Existing aggregation text in the source</param>
            /// <returns></returns>
            protected override DrMaxAggregation CreateErrorNode(Sequence<PlainAtom> text) { return new DrMaxAggregation(text); }
            
            /// <summary>
            /// Creates a new builder for MaxAggregation nodes given an existing node
            /// </summary>
            /// <param name="node">
            /// An existing node as an origin for the builder, to full replication of this node. Use <code>null</code> in order to create an empty node.
            /// </param>
            /// <returns></returns>
            public override Builder CreateBuilder(DrMaxAggregation node)
            {
                // A null node gives an empty builder. In that case Build needs OutputName to be
                // set, or it fails as a missing member.
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Declaration of the (de)serialization class for DrMaxAggregation
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrMaxAggregation>
        {
            /// <summary>
            /// Returns the fixed type key declared on the node class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(DrMaxAggregation node, SerializerContext ctx)
            {
                // OutputName is written first and FieldName second. CreateObject reads them back
                // in that same order, so the two methods must change together.
                ctx.Write(node.OutputName);
                node.FieldName.Serialize(ctx);
            }
            protected override DrMaxAggregation CreateObject(SerializerContext ctx)
            {
                // Uses the constructor that skips the null check, so a stream that yields a null
                // OutputName builds a node without raising ArgumentNullException here.
                return new DrMaxAggregation((SqlExpr)ctx.Read(), Option<SqlExpr>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// MaxAggregation object builder class
        /// </summary>
        public class Builder : CompoundBuilder<DrMaxAggregation>
        {
            /// <summary>
            /// Object builder OutputName property member
            /// </summary>
            private BaseBuilder.Member<SqlExpr> outputName;
            /// <summary>
            /// Object builder FieldName property member
            /// </summary>
            private BaseBuilder.Member<SqlExpr> fieldName;
            
            /// <summary>
            /// Constructs a MaxAggregation builder
            /// </summary>
            /// <param name="origin">The original native node to start building from</param>
            /// <returns></returns>
            public Builder(DrMaxAggregation origin = null)
                : base(origin)
            {
                // Seeds the builder from the origin node. An absent FieldName leaves that member
                // unset rather than storing null in it.
                if (origin != null)
                {
                    this.outputName.Value = origin.OutputName;
                    if(origin.FieldName.HasValue) this.fieldName.Value = origin.FieldName.Value;
                }
            }
            
            /// <summary>
            /// The node type that this builder constructs
            /// </summary>
            public override int TypeId { get { return DrConstants.MaxAggregation; } }
            
            /// <summary>
            /// The value of the object builder OutputName property member
            /// </summary>
            public SqlExpr OutputName
            {
                get { return outputName.Value; }
                set
                {
                    // Refuses null as soon as it is set, rather than waiting until Build.
                    outputName.SetValue(value ?? throw new ArgumentNullException("value", "OutputName value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets a builder for the OutputName property member based on the given builder factory
            /// </summary>
            /// <param name="factory">The builder factory to use to genrate the builder</param>
            /// <returns></returns>
            public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.outputName);
            }
            
            /// <summary>
            /// Sets a builder to for the OutputName property member
            /// </summary>
            /// <param name="builder">The builder to set</param>
            public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.outputName.SetBuilder(builder, this); }
            
            /// <summary>
            /// Creates a new slot from the Builder class for the member OutputName
            /// </summary>
            /// <returns></returns>
            public MemberProxy<SqlExpr> GetOutputNameSlot() { return CreateMemberProxy(this, m => ref m.outputName); }
            
            /// <summary>
            /// The value of the object builder FieldName property member
            /// </summary>
            public SqlExpr FieldName
            {
                get { return fieldName.Value; }
                set
                {
                    // Null is accepted here and stands for an absent FieldName.
                    fieldName.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Gets a builder for the FieldName property member based on the given builder factory
            /// </summary>
            /// <param name="factory">The builder factory to use to genrate the builder</param>
            /// <returns></returns>
            public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.fieldName);
            }
            
            /// <summary>
            /// Sets a builder to for the FieldName property member
            /// </summary>
            /// <param name="builder">The builder to set</param>
            public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.fieldName.SetBuilder(builder, this); }
            
            /// <summary>
            /// Creates a new slot from the Builder class for the member FieldName
            /// </summary>
            /// <returns></returns>
            public MemberProxy<SqlExpr> GetFieldNameSlot() { return CreateMemberProxy(this, m => ref m.fieldName); }
            
            protected override DrMaxAggregation BuildImpl()
            {
                // With an origin, Build copies that node so that copy tracking links the result
                // back to it. A FieldName builder takes precedence over a stored value. Because
                // the argument is always a non-null Option, FieldName is replaced and not kept
                // from the origin.
                if (Origin != null) return Origin.Copy(
                    this.outputName.GetValue(),
                    Option.New<SqlExpr>(((IBuilder<SqlExpr>)this.fieldName.Builder)?.Build() ?? this.fieldName.Value),
                    this.CopyTrackerToken);
                // Without an origin, a null OutputName makes the emitter throw
                // ArgumentNullException. That exception is turned into the builder's
                // missing-member error.
                try
                {
                    return DrEmit.Instance.MaxAggregation(
                    this.outputName.GetValue(),
                    ((IBuilder<SqlExpr>)this.fieldName.Builder)?.Build() ?? this.fieldName.Value);
                }
                catch (ArgumentNullException err)
                {
                    throw GetMissingMemberException(err);
                }
            }
        }
    }
}
