/*
 * An immutable syntax-tree node for a DROP PERIOD FOR option inside an ALTER TABLE statement, with
 * two children: a DROP keyword and a period specification. The internal constructors check both
 * children for null before assigning them, while the serializer uses the protected
 * int-discriminated constructor and skips that check. Slot access, Copy, Replace and the
 * Serializer all handle the children in the same order, Drop then PeriodSpecification. The nested
 * Builder edits only the period specification and either copies its origin node or asks TdEmit to
 * emit a new node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAlterOptionsDropPeriodFor : TdAlterTableAlterOptions
    {
    
        public readonly SqlKeyword Drop;
        public readonly SqlPeriodSpecification PeriodSpecification;
    
        /// <summary>
        /// The validation call sits inside the constructor chain so that it runs before any field
        /// is assigned. MemberValidation either returns true or throws, so the null branch of the
        /// conditional is never taken.
        /// </summary>
        internal TdAlterOptionsDropPeriodFor(SqlKeyword drop, SqlPeriodSpecification periodSpecification)
            :this(MemberValidation(drop, periodSpecification) ? drop : null , periodSpecification, 0)
        {
        }
        /// <summary>
        /// Reports only the first null child it finds, checking Drop before PeriodSpecification.
        /// For example, if both are null the exception names "Drop".
        /// </summary>
        private static bool MemberValidation(SqlKeyword drop, SqlPeriodSpecification periodSpecification)
        {
            var missingMemberName =
                drop is null ? "Drop" :
                (periodSpecification is null ? "PeriodSpecification" : null);
            if (missingMemberName is not null)
                throw new ArgumentNullException(missingMemberName, "TdAlterOptionsDropPeriodFor must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only tells this overload apart from the validating one.
        /// Serializer.CreateObject calls it with children read back from the stream, without
        /// checking them for null.
        /// </summary>
        protected TdAlterOptionsDropPeriodFor(SqlKeyword drop, SqlPeriodSpecification periodSpecification, int _) : base(0)
        {
            this.Drop = drop;
            this.PeriodSpecification = periodSpecification;
        }
        /// <summary>
        /// Same validation as the location-less overload, but the node also records its source
        /// location and is marked as not being an error.
        /// </summary>
        internal TdAlterOptionsDropPeriodFor(SqlKeyword drop, SqlPeriodSpecification periodSpecification, ref LocationInfo locationInfo)
            : this( ref locationInfo, MemberValidation(drop, periodSpecification) ? drop : null , periodSpecification)
        {
        }
    
        protected TdAlterOptionsDropPeriodFor(ref LocationInfo locationInfo, SqlKeyword drop, SqlPeriodSpecification periodSpecification)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.PeriodSpecification = periodSpecification;
        }
    
        /// <summary>
        /// The error constructors leave both children unassigned, so Drop and PeriodSpecification
        /// stay null on error nodes.
        /// </summary>
        protected TdAlterOptionsDropPeriodFor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        protected internal TdAlterOptionsDropPeriodFor(Sequence<PlainAtom> text)
            : base(text) {       
        }
    
        protected internal TdAlterOptionsDropPeriodFor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        protected TdAlterOptionsDropPeriodFor(PlainAtom node) : base(node) {    
        }
        
        public const string NodeName = "AlterOptionsDropPeriodFor";

        /// <summary>
        /// Returned as the Serializer's Key. It must stay distinct from the keys of other node
        /// types, such as the one in TdAlterOptionsDropSequenceNameConstraint.
        /// </summary>
        private const long uniqueKey = 639276723623400979L;
    
        protected override int AstType { get { return TdConstants.AlterOptionsDropPeriodFor; } }
        
        /// <summary>
        /// Slot 0 is Drop and slot 1 is PeriodSpecification, which matches SlotCount 2. Any other
        /// index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Drop);
            else if (index == 1)
                return slot.Fill(this.PeriodSpecification);

            throw new System.ArgumentException("Index out of bounds");
        }    
        
        protected override int SlotCount { get { return 2; } }
        
        private static NodeFactory factory;
        /// <summary>
        /// The NodeFactory is created on first access and then reused for later calls.
        /// </summary>
        public static Factory<TdAlterOptionsDropPeriodFor, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        private class NodeFactory : Factory<TdAlterOptionsDropPeriodFor, Builder>
        {
            protected override TdAlterOptionsDropPeriodFor CreateErrorNode(ref LocationInfo location) {
                return new TdAlterOptionsDropPeriodFor(ref location);
            }
    
            protected override TdAlterOptionsDropPeriodFor CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdAlterOptionsDropPeriodFor(text);
            }
    
            public override Builder CreateBuilder(TdAlterOptionsDropPeriodFor node) {
                return new Builder(node);
            }
        }
    
        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <param name="periodSpecification">Optional parameter to replace the existing child.</param>
        /// <param name="trackerTokenSource">Token source used for copy tracking.</param>
        /// <returns>Deep copy of this object.</returns>
        public TdAlterOptionsDropPeriodFor Copy(SqlPeriodSpecification periodSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Drop is always carried over. A null periodSpecification argument keeps the current
            // child, so Copy() with no arguments duplicates both children through the emitter.
            var copiedNode = TdEmit.Instance.CreateAlterOptionsDropPeriodFor(this.Drop, periodSpecification ?? this.PeriodSpecification );
            this.TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }
        /// <summary>
        /// Creates a replaced copy of this object.
        /// </summary>
        /// <param name="ctx">The context used to replace the internal members.</param>
        /// <returns>Replaced copy of this object.</returns>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, both children go through the replacer context, and no copy tracking is
            // recorded.
            var copiedNode = TdEmit.Instance.CreateAlterOptionsDropPeriodFor(ctx.Apply(this.Drop), ctx.Apply(this.PeriodSpecification) );
            return copiedNode;
        }
    
        /// <summary>
        /// The MEF export lets a composition container find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterOptionsDropPeriodFor> {
            public override long Key { get { return uniqueKey; } }
    
            protected override void WriteChildren(TdAlterOptionsDropPeriodFor node, SerializerContext ctx) {
                // The write order must match the read order in CreateObject. Swapping these two
                // lines would cast the wrong child on read.
                ctx.Write(node.Drop);
                ctx.Write(node.PeriodSpecification);
            }
    
            protected override TdAlterOptionsDropPeriodFor CreateObject(SerializerContext ctx) {
                return new TdAlterOptionsDropPeriodFor((SqlKeyword)ctx.Read(), (SqlPeriodSpecification)ctx.Read(), 0);
            }
        }
        public class Builder: CompoundBuilder<TdAlterOptionsDropPeriodFor>
        {    
            /// <summary>
            /// Only PeriodSpecification is taken from the origin. Drop is not exposed on the
            /// builder and reaches the result only through Origin.Copy.
            /// </summary>
            public Builder(TdAlterOptionsDropPeriodFor origin = null)
                :base(origin)
            {
                if (origin is not null)
                {
                    this.periodSpecification.Value = origin.PeriodSpecification;
                }
            }
            
            public override int TypeId { get { return TdConstants.AlterOptionsDropPeriodFor ; } }
            
            private BaseBuilder.Member<SqlPeriodSpecification> periodSpecification;
            public SqlPeriodSpecification PeriodSpecification 
            { 
                get { return this.periodSpecification.Value; } 
                set
                {
                    // Null is rejected at once here, rather than when Build is called.
                    this.periodSpecification.SetValue(value ?? throw new ArgumentNullException("value", "PeriodSpecification value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for PeriodSpecification member.
            /// </summary>
            public TBuilder GetPeriodSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlPeriodSpecification
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.periodSpecification);
            /// <summary>
            /// Sets a builder for PeriodSpecification member.
            /// </summary>
            public void SetPeriodSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlPeriodSpecification
                => this.periodSpecification.SetBuilder(builder, this);
            /// <summary>
            /// Get slot for PeriodSpecification member.
            /// </summary>
            public MemberProxy<SqlPeriodSpecification> GetPeriodSpecificationSlot()
                => BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.periodSpecification);
            /// <summary>
            /// With an origin, the result is a copy of it that uses the builder's current period
            /// specification. Without one, the emitter is given only the period specification and
            /// the comments. Any ArgumentNullException it throws is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdAlterOptionsDropPeriodFor BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.periodSpecification.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.AlterOptionsDropPeriodFor(this.periodSpecification.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }    
}
