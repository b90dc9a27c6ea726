/*
 * Represents a change-tracking option spec as an immutable syntax node with two children: a
 * keyword and a value that is some change-tracking option node, such as TSqlChangeRetention. The
 * public constructors reject null members through MemberValidation before chaining to protected
 * constructors that assign fields. The error-node constructors leave both members null. GetSlot,
 * Replace and the nested Serializer all use the same child order: keyword first, then value. The
 * Builder tracks only Value and builds either by copying its origin, which reuses the origin's
 * keyword, or through TSqlEmit.Instance.ChangeTracking.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlChangeTracking : TSqlCompound, ITSqlOptionSpec
    {
        /// <summary>
        /// Slot 0; Value below is slot 1.
        /// </summary>
        public readonly SqlKeyword Change_Tracking;
        public readonly ITSqlChangeTrackingOption Value;
        public const string NodeName = "ChangeTracking";
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723841933980L;

        ///<summary>
        ///The constructor.
        ///</summary>
        ///<exception cref="System.ArgumentNullException">An argument was null.</exception>
        [ExcludeFromCodeCoverage]
        internal TSqlChangeTracking(SqlKeyword change_Tracking, ITSqlChangeTrackingOption value)
            :this(MemberValidation(change_Tracking, value) ? change_Tracking : null, value, 0)
        {
        }
        
        /// <summary>
        /// Reports the first null member, with Change_Tracking checked before Value. It returns
        /// true so the check can sit inside the this(...) initializer ahead of the field
        /// assignments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword change_Tracking, ITSqlChangeTrackingOption value)
        {
             string parameterName = change_Tracking is null ? "Change_Tracking" : value is null ? "Value" :null;
             
             if (parameterName != null)
                throw new ArgumentNullException(parameterName, "TSqlChangeTracking must not contain null members.");
             
             return true;
        }
        
        /// <summary>
        /// The unused int only distinguishes this non-validating overload from the internal one
        /// with the same members. Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlChangeTracking(SqlKeyword change_Tracking, ITSqlChangeTrackingOption value,  int __filler) : base(0)
        {
            this.Change_Tracking = change_Tracking;
            this.Value = value;
        }
        /// <summary>
        /// Validates, then chains to the location-aware constructor, which passes false as the
        /// base's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlChangeTracking(SqlKeyword change_Tracking, ITSqlChangeTrackingOption value, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(change_Tracking, value) ? change_Tracking : null, value)
        {
            // Validation is made before calling base constructor because argument nullability is not preserved in the call. 
        }
        [ExcludeFromCodeCoverage]
        protected TSqlChangeTracking(ref LocationInfo locationInfo, SqlKeyword change_Tracking, ITSqlChangeTrackingOption value) : base(ref locationInfo, false)
        {
            this.Change_Tracking = change_Tracking;
            this.Value = value;
        }
        /// <summary>
        /// Error constructors such as this one leave Change_Tracking and Value null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlChangeTracking(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlChangeTracking(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the base's error flag; NodeFactory.CreateErrorNode uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlChangeTracking(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlChangeTracking(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage] 
        protected override int AstType => TSqlConstants.ChangeTracking;
        [ExcludeFromCodeCoverage]        
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and index 1 is the value; any other index throws. SlotCount
            // must match the number of cases.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Change_Tracking);
                case 1:
                    return slot.Fill(this.Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlChangeTracking, TSqlChangeTracking.Builder> Factory => TSqlChangeTracking.factory ?? (TSqlChangeTracking.factory = new NodeFactory());

        /// <summary>
        /// A null value keeps the current Value, so Copy can replace but never clear it.
        /// Change_Tracking is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlChangeTracking Copy(ITSqlChangeTrackingOption value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlChangeTracking copy = TSqlEmit.Instance.CreateChangeTracking(this.Change_Tracking, value ?? this.Value);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children in slot order and builds a new node from the
            // results.
            return TSqlEmit.Instance.CreateChangeTracking(ctx.Apply<SqlKeyword>(this.Change_Tracking), ctx.Apply<ITSqlChangeTrackingOption>(this.Value));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlChangeTracking, TSqlChangeTracking.Builder>
        {
            /// <summary>
            /// Both overloads build error nodes with no children set.
            /// </summary>
            protected override TSqlChangeTracking CreateErrorNode(ref LocationInfo location) { return new TSqlChangeTracking(ref location); }
            protected override TSqlChangeTracking CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlChangeTracking(text); }
            public override Builder CreateBuilder(TSqlChangeTracking node) { return new Builder(node); }
        }

        ///<summary>
        ///A serializer object for TSqlChangeTracking.
        ///</summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlChangeTracking>
        {
            /// <summary>
            /// Serialization key for TSqlChangeTracking.
            /// </summary>
            public override long Key => TSqlChangeTracking.uniqueKey;
            
            /// <summary>
            /// Writes the children of the given TSqlChangeTracking node.
            /// </summary>
            protected override void WriteChildren(TSqlChangeTracking node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order must match the reads in CreateObject.
                ctx.Write(node.Change_Tracking);
                ctx.Write(node.Value);
            }
            
            /// <summary>
            /// Reads the two children in written order through the filler constructor, so no null
            /// validation runs.
            /// </summary>
            protected override TSqlChangeTracking CreateObject(SerializerContext ctx) => 
                new TSqlChangeTracking((SqlKeyword)ctx.Read(), (ITSqlChangeTrackingOption)ctx.Read(), 0);
        }
        
        ///<summary>
        ///A builder for TSqlChangeTracking nodes.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlChangeTracking>
        {
            /// <summary>
            /// A Member can hold either a finished value or a nested builder for it. The keyword is
            /// not tracked, because it comes from the origin or from TSqlEmit.
            /// </summary>
            private Member<ITSqlChangeTrackingOption> value;
            /// <summary>
            /// Builder constructor.
            /// </summary>
            /// <param name="origin">The origin node to populate initially, if any.</param>
            public Builder(TSqlChangeTracking origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                }
            }
            
            /// <summary>
            /// The type id that corresponds this kind of syntax tree.
            /// </summary>
            public override int TypeId => TSqlConstants.ChangeTracking;
            
            /// <summary>
            /// Value builder member.
            /// </summary>
            public ITSqlChangeTrackingOption Value
            {
                get { return this.value.Value; }
                set
                {
                    // Null is always rejected, whether or not an origin exists.
                    this.value.SetValue((value != null ? value : throw new System.ArgumentNullException("value", "Value value can't be null.")), this);
                }
            }

           
            
            /// <summary>
            /// Returns the builder assigned to the Value member.
            /// If no builder has been previously assigned it is created using the 
            /// factory object the pattern [NodeName]Factory.
            /// </summary>
            /// <returns>The member builder.</returns>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, ITSqlChangeTrackingOption where TBuilder: BaseBuilder, IAstBuilder<TNode> 
            {
                // Returns the builder already assigned to Value or creates one through the given
                // factory.
                return GetBuilder<ITSqlChangeTrackingOption, TNode, TBuilder>(factory, ref this.value);
            }
            /// <summary>
            /// Sets the given builder for the Value member. If null, the builder is reset.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, ITSqlChangeTrackingOption
            {
                this.value.SetBuilder(builder, this);
            }
            
            public MemberProxy<ITSqlChangeTrackingOption> GetValueSlot()
            {
                // Exposes the value member by reference, so a proxy can read and write it in
                // place.
                return CreateMemberProxy(this, b => ref b.value);
            }
            /// <summary>
            /// Build the object specified by the builder.
            /// </summary>
            protected override TSqlChangeTracking BuildImpl()
            {
                // With an origin, an unset value reaches Copy as null and the origin's Value is
                // kept.
                if (this.Origin != null)
                    return this.Origin.Copy(this.value.GetValue<ITSqlChangeTrackingOption>(), CopyTrackerToken);
                
                try
                {
                    // Without an origin, an unset value makes the emitter throw
                    // ArgumentNullException. That exception is rethrown as the builder's
                    // missing-member exception.
                    return TSqlEmit.Instance.ChangeTracking(this.value.GetValue<ITSqlChangeTrackingOption>(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }

}
