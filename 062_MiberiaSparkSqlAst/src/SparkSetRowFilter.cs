/*
 * Models a Spark SQL SET row-filter action for ALTER TABLE as a node with two children, a Set
 * keyword and a SparkRowFilterStatement. Both are fields of this class, and the base constructor
 * receives neither. The internal constructors validate both children before chaining to protected
 * constructors that store them. Serializer.CreateObject and the error paths call protected
 * constructors directly. GetSlot and the serializer use the order Set then RowFilterStatement, and
 * the Builder, Copy and Replace all produce new nodes through SparkEmit.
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
    public class SparkSetRowFilter :
        SqlAlterTableAction,
        ISparkAst
    {
        /// <summary>
        /// Both children live here and are stored by the protected constructors. The error-node
        /// constructors leave them null.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SparkRowFilterStatement RowFilterStatement;

        /// <summary>
        /// Initializing this static field reads SparkLanguageServices.InitToken, so
        /// SparkLanguageServices is initialized first.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;

        #region Constructor
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkSetRowFilter(SqlKeyword @set, SparkRowFilterStatement @rowFilterStatement)
            : this(MemberValidation(@set, rowFilterStatement) ? @set : null, @rowFilterStatement, 0)
        {
        }
            
        /// <summary>
        /// Set is checked before RowFilterStatement, so if both are null the exception names "Set".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SparkRowFilterStatement @rowFilterStatement)
        {
            var nullProperty =
                @set == null ? "Set" :
                @rowFilterStatement == null ? "RowFilterStatement" :
                null;
            if (nullProperty != null)
            {
                throw new ArgumentNullException(nullProperty, "SparkSetRowFilter must not contain null members.");
            }

            return true;
        }

            
        /// <summary>
        /// Stores both members without validation. The int parameter only separates this signature
        /// from the internal one, and Serializer.CreateObject relies on this constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(SqlKeyword @set, SparkRowFilterStatement @rowFilterStatement, int __filler)
            : base(0)
        {
            unchecked
            {
                var tmp = InitToken;

                this.Set = @set;
                this.RowFilterStatement = @rowFilterStatement;
            }
        }

            
        /// <summary>
        /// Validates like the two-argument constructor and also passes the source location by
        /// reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkSetRowFilter(SqlKeyword @set, SparkRowFilterStatement @rowFilterStatement, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, rowFilterStatement) ? @set : null, @rowFilterStatement) { }

            
        /// <summary>
        /// Passes isError false to the base, which marks this as the normal located node, unlike
        /// the error constructor below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(ref LocationInfo locationInfo, SqlKeyword @set, SparkRowFilterStatement @rowFilterStatement) : 
            base(ref locationInfo, false)
        {
            unchecked
            {
                var tmp = InitToken;
                    
                this.Set = @set;
                this.RowFilterStatement = @rowFilterStatement;
            }
        }
            
        /// <summary>
        /// Leaves Set and RowFilterStatement unassigned, so both are null whatever isError is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(ref LocationInfo locationInfo, bool isError) : 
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
        /// Error-node constructor for raw atom text, used by NodeFactory. Neither child is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkSetRowFilter(Sequence<PlainAtom> text)
            : base(text)
        {
            unchecked
            {
                var tmp = InitToken;
            }
        }
            
        /// <summary>
        /// Error-node constructor for a location: it always passes isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkSetRowFilter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            unchecked
            {
                var tmp = InitToken;
            }
        }
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkSetRowFilter(PlainAtom node)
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
        /// Matches Builder.TypeId, since both read SparkConstants.SetRowFilter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.SetRowFilter; } }
        
        public const string NodeName = "SetRowFilter";
            
        /// <summary>
        /// Index 0 yields Set and index 1 yields RowFilterStatement. Any other index, for example
        /// 2, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.RowFilterStatement);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
            
        /// <summary>
        /// Must stay equal to the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #endregion
            
        #region Factory
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : 
            Factory<SparkSetRowFilter, Builder>
        {
            protected override SparkSetRowFilter CreateErrorNode(ref LocationInfo location) { return new SparkSetRowFilter(ref location); }

            protected override SparkSetRowFilter CreateErrorNode(Sequence<PlainAtom> text) { return new SparkSetRowFilter(text); }

            public override Builder CreateBuilder(SparkSetRowFilter node)
            {
                return new Builder(node);
            }
                
        }
            
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
            
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SparkSetRowFilter, Builder> Factory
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
            CompoundSerializer<SparkSetRowFilter>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Set first and RowFilterStatement second. CreateObject has to read them back
            /// in the same order.
            /// </summary>
            protected override void WriteChildren(SparkSetRowFilter node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.RowFilterStatement);
            }

            protected override SparkSetRowFilter CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read returns Set and the
                // second returns RowFilterStatement.
                return new SparkSetRowFilter((SqlKeyword)ctx.Read(), (SparkRowFilterStatement)ctx.Read(), 0);
            }
        }
            
        /// <summary>
        /// Value returned by Serializer.Key; it differs from the SparkSetOwnerTo key.
        /// </summary>
        private const long uniqueKey = 639276723765209989L;
            
        #endregion

        #region specific Builder class for SparkSetRowFilter

        /// <summary>
        /// Tracks only RowFilterStatement. Set is taken from the origin, or left to SparkEmit when
        /// there is no origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkSetRowFilter>
        {
            private Member<SparkRowFilterStatement> rowFilterStatement;

            /// <summary>
            /// Seeds RowFilterStatement from the origin, so building without changes copies both of
            /// its children.
            /// </summary>
            public Builder(SparkSetRowFilter origin = null) : base(origin)
            {
                if (origin != null)
                {
                    rowFilterStatement.Value = origin.RowFilterStatement;
                }
            }
            #region type and children
            public override int TypeId { get { return SparkConstants.SetRowFilter; } }

            public SparkRowFilterStatement RowFilterStatement
            {
                get { return rowFilterStatement.Value; }
                // Null throws an ArgumentNullException for "value" before the member changes.
                set { rowFilterStatement.SetValue(value ?? throw new ArgumentNullException("value", "RowFilterStatement value can't be null."), this); }
            }

            public TBuilder GetRowFilterStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkRowFilterStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so GetBuilder acts on this builder's own
                // field.
                return GetBuilder(factory, ref rowFilterStatement);
            }

            /// <summary>
            /// Shortcut that uses SparkRowFilterStatement.Factory, so callers get the statement's
            /// own Builder type without naming a factory.
            /// </summary>
            public SparkRowFilterStatement.Builder GetRowFilterStatementBuilder()
            {
                return GetRowFilterStatementBuilder(SparkRowFilterStatement.Factory);
            }

            public void SetRowFilterStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkRowFilterStatement
            {
                rowFilterStatement.SetBuilder(builder, this);
            }

            public MemberProxy<SparkRowFilterStatement> GetRowFilterStatementSlot()
            {
                // The lambda returns the field by reference, so the proxy reaches this builder's
                // rowFilterStatement directly.
                return CreateMemberProxy(this, m => ref m.rowFilterStatement);
            }
            #endregion

            /// <summary>
            /// With an origin, Copy keeps the origin's Set and keeps its RowFilterStatement when
            /// the value passed is null. Without an origin, SparkEmit builds the node from the
            /// statement and Comments, and an ArgumentNullException is replaced by the exception
            /// from GetMissingMemberException.
            /// </summary>
            protected override SparkSetRowFilter BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(rowFilterStatement.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.SetRowFilter(rowFilterStatement.GetValue(), Comments);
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
        /// Set is always kept. A non-null rowFilterStatement replaces the current one, so
        /// node.Copy() reproduces both children and node.Copy(s) changes only the second.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SparkSetRowFilter Copy(SparkRowFilterStatement rowFilterStatement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreateSetRowFilter(Set, rowFilterStatement ?? RowFilterStatement);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to Set and then RowFilterStatement, and emits a new node
        /// from both results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateSetRowFilter(ctx.Apply(Set), ctx.Apply(RowFilterStatement));
        }

        #endregion Copy

        #region services

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }
        #endregion services
    }
}
