/*
 * Models a Spark SQL SET OWNER TO clause as a syntax node. It extends SqlOwnerTo with a leading
 * Set keyword, so it holds four children in the order Set, Owner, To and NewOwnerName. The
 * internal constructors run MemberValidation and then chain to protected constructors that store
 * the members. The serializer and the error-node paths call protected constructors directly.
 * GetSlot and the serializer both use that same child order, and the nested Builder, Copy and
 * Replace all produce new nodes through SparkEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

using System.Collections.Immutable;

namespace Miberia.Spark.Sql.Ast
{

    public class SparkSetOwnerTo : 
        SqlOwnerTo
    {
        /// <summary>
        /// Leading keyword, exposed at slot 0 ahead of the inherited Owner, To and NewOwnerName.
        /// </summary>
        [FirstAttribute]
        public readonly SqlKeyword Set;

        /// <summary>
        /// Initializing this static field reads SparkLanguageServices.InitToken, so
        /// SparkLanguageServices is initialized before this type's static fields are ready.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;

        #region Constructor
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkSetOwnerTo(SqlKeyword @set, SqlKeyword @owner, SqlKeyword @to, SqlName @newOwnerName)
            : this(MemberValidation(@set, owner, to, newOwnerName) ? @set : null, @owner, @to, @newOwnerName, 0)
        {
        }
            
        /// <summary>
        /// Checks Set, Owner, To and NewOwnerName in that order and reports only the first null
        /// one. For example, with Owner and To both null, the exception names "Owner".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SqlKeyword @owner, SqlKeyword @to, SqlName @newOwnerName)
        {
            var nullProperty =
                @set == null ? "Set" :
                @owner == null ? "Owner" :
                @to == null ? "To" :
                @newOwnerName == null ? "NewOwnerName" :
                null;
            if (nullProperty != null)
            {
                throw new ArgumentNullException(nullProperty, "SparkSetOwnerTo must not contain null members.");
            }

            return true;
        }

            
        /// <summary>
        /// Stores the members without validation. The int parameter only separates this signature
        /// from the four-argument internal constructor, and this is the constructor
        /// Serializer.CreateObject calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(SqlKeyword @set, SqlKeyword @owner, SqlKeyword @to, SqlName @newOwnerName, int __filler)
            : base(@owner, @to, @newOwnerName, 0)
        {
            unchecked
            {
                var tmp = InitToken;

                this.Set = @set;
            }
        }

            
        /// <summary>
        /// Same validation as the four-argument constructor, but the node also takes a source
        /// location by reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkSetOwnerTo(SqlKeyword @set, SqlKeyword @owner, SqlKeyword @to, SqlName @newOwnerName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, owner, to, newOwnerName) ? @set : null, @owner, @to, @newOwnerName) { }

            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword @owner, SqlKeyword @to, SqlName @newOwnerName) : 
            base(ref locationInfo, owner, to, newOwnerName)
        {
            unchecked
            {
                var tmp = InitToken;
                    
                this.Set = @set;
            }
        }
            
        /// <summary>
        /// Receives a location and an error flag but never assigns Set, so Set stays null on nodes
        /// built this way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
            unchecked
            {
                var tmp = InitToken;
            }
        }

        #endregion
            
        #region Parsing Constructors
            
        /// <summary>
        /// Error-node constructor used by NodeFactory: it wraps raw atom text and leaves Set null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkSetOwnerTo(Sequence<PlainAtom> text)
            : base(text)
        {
            unchecked
            {
                var tmp = InitToken;
            }
        }
            
        /// <summary>
        /// Second error-node path: it passes isError true to the base and leaves every member of
        /// this class unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkSetOwnerTo(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            unchecked
            {
                var tmp = InitToken;
            }
        }
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetOwnerTo(PlainAtom node)
            : base(node)
        {
            unchecked
            {
                var tmp = InitToken;
            }
        }

        #endregion

        #region Slot Controlling Members
            
        /// <summary>
        /// Both this and Builder.TypeId read SparkConstants.SetOwnerTo, so a node and its builder
        /// report the same type code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.SetOwnerTo; } }
        
        public const string NodeName = "SetOwnerTo";
            
        /// <summary>
        /// Maps positions to children: 0 to Set, 1 to Owner, 2 to To, 3 to NewOwnerName. Any other
        /// index, for example 4, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.Owner);
                case 2:
                    return slot.Fill(this.To);
                case 3:
                    return slot.Fill(this.NewOwnerName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
            
        /// <summary>
        /// Must match the cases in GetSlot, so the valid indexes run from 0 to 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion
            
        #region Factory
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : 
            Factory<SparkSetOwnerTo, Builder>
        {
            /// <summary>
            /// Error nodes from a location go through the constructor that sets isError true.
            /// </summary>
            protected override SparkSetOwnerTo CreateErrorNode(ref LocationInfo location) { return new SparkSetOwnerTo(ref location); }

            protected override SparkSetOwnerTo CreateErrorNode(Sequence<PlainAtom> text) { return new SparkSetOwnerTo(text); }

            public override Builder CreateBuilder(SparkSetOwnerTo node)
            {
                return new Builder(node);
            }
                
        }
            
        /// <summary>
        /// Left null until Factory is first read; after that the same instance is returned.
        /// </summary>
        private static NodeFactory factory;
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SparkSetOwnerTo, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        #endregion

        #region Serialization
            
        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : 
            CompoundSerializer<SparkSetOwnerTo>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: Set, Owner, To,
            /// NewOwnerName.
            /// </summary>
            protected override void WriteChildren(SparkSetOwnerTo node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Owner);
                ctx.Write(node.To);
                ctx.Write(node.NewOwnerName);
            }

            protected override SparkSetOwnerTo CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so each ctx.Read() call takes the next
                // child in the order WriteChildren wrote them.
                return new SparkSetOwnerTo((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
            
        /// <summary>
        /// Value returned by Serializer.Key; it differs from the key SparkSetRowFilter uses.
        /// </summary>
        private const long uniqueKey = 639276723765208544L;
            
        #endregion

        #region specific Builder class for SparkSetOwnerTo

        /// <summary>
        /// Edits only NewOwnerName. Set, Owner and To come from the origin node, or from SparkEmit
        /// when there is no origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkSetOwnerTo>
        {
            private Member<SqlName> newOwnerName;

            /// <summary>
            /// With an origin, NewOwnerName starts at the origin's value, so building without
            /// changes copies the origin's four children.
            /// </summary>
            public Builder(SparkSetOwnerTo origin = null) : base(origin)
            {
                if (origin != null)
                {
                    newOwnerName.Value = origin.NewOwnerName;
                }
            }
            #region type and children
            public override int TypeId { get { return SparkConstants.SetOwnerTo; } }

            public SqlName NewOwnerName
            {
                get { return newOwnerName.Value; }
                // Null is rejected with an ArgumentNullException for "value" before SetValue runs.
                set { newOwnerName.SetValue(value ?? throw new ArgumentNullException("value", "NewOwnerName value can't be null."), this); }
            }

            public TBuilder GetNewOwnerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so GetBuilder works on this builder's own
                // field and not on a copy.
                return GetBuilder(factory, ref newOwnerName);
            }

            public void SetNewOwnerNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                newOwnerName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNewOwnerNameSlot()
            {
                // The lambda returns the field by reference, so the proxy reaches this builder's
                // newOwnerName directly.
                return CreateMemberProxy(this, m => ref m.newOwnerName);
            }
            #endregion

            /// <summary>
            /// With an origin, the result is Origin.Copy, which keeps the origin's NewOwnerName
            /// when the value passed is null. Without an origin, SparkEmit builds the node from
            /// NewOwnerName and Comments, and any ArgumentNullException it throws is replaced by
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override SparkSetOwnerTo BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(newOwnerName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.SetOwnerTo(newOwnerName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion

        #region Copy

        /// <summary>
        /// Keeps Set, Owner and To and swaps in newOwnerName only when it is non-null. For example,
        /// node.Copy() reproduces all four children, while node.Copy(n) replaces only the last one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SparkSetOwnerTo Copy(SqlName newOwnerName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreateSetOwnerTo(Set, Owner, To, newOwnerName ?? NewOwnerName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer context on each child in slot order and emits a new node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateSetOwnerTo(ctx.Apply(Set), ctx.Apply(Owner), ctx.Apply(To), ctx.Apply(NewOwnerName));
        }

        #endregion Copy

        #region services

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }
        #endregion services
    }
}
