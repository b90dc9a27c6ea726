/*
 * Represents a change-retention option as an immutable syntax node with four children: a keyword,
 * an operator, a literal retention period and a retention-period keyword. The public constructors
 * check for null members through MemberValidation and then chain to protected constructors that
 * only assign fields. The error-node constructors leave the members unset. GetSlot, Replace and
 * the nested Serializer all visit the children in the same fixed order. The Builder tracks only
 * RetentionPeriod and Keyword, and it either copies its origin node (reusing the origin's
 * Change_Retention and Equal) or asks TSqlEmit.Instance.ChangeRetention to create a new node.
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
    public class TSqlChangeRetention : TSqlCompound, ITSqlChangeTrackingOptionList, ITSqlChangeTrackingOption
    {
        /// <summary>
        /// Child order used everywhere in this class: 0 Change_Retention, 1 Equal, 2
        /// RetentionPeriod, 3 Keyword.
        /// </summary>
        public readonly TSqlKeyword Change_Retention;
        public readonly SqlOperator Equal;
        public readonly SqlLiteralExpr RetentionPeriod;
        public readonly TSqlRetentionPeriodKeyword Keyword;
        public const string NodeName = "ChangeRetention";
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723841932821L;

        ///<summary>
        ///The constructor.
        ///</summary>
        ///<exception cref="System.ArgumentNullException">An argument was null.</exception>
        [ExcludeFromCodeCoverage]
        internal TSqlChangeRetention(TSqlKeyword change_Retention, SqlOperator equal, SqlLiteralExpr retentionPeriod, TSqlRetentionPeriodKeyword keyword)
            :this(MemberValidation(change_Retention, equal, retentionPeriod, keyword) ? change_Retention : null, equal, retentionPeriod, keyword, 0)
        {
        }
        
        /// <summary>
        /// Checks the members in field order and throws for the first null one, so null Equal and
        /// null Keyword together report "Equal". It returns true so it can run inside a this(...)
        /// initializer, where no statement may come before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword change_Retention, SqlOperator equal, SqlLiteralExpr retentionPeriod, TSqlRetentionPeriodKeyword keyword)
        {
             string parameterName = change_Retention is null ? "Change_Retention" : equal is null ? "Equal" : retentionPeriod is null ? "RetentionPeriod" : keyword is null ? "Keyword" :null;
             
             if (parameterName != null)
                throw new ArgumentNullException(parameterName, "TSqlChangeRetention must not contain null members.");
             
             return true;
        }
        
        /// <summary>
        /// The unused int only tells this overload apart from the validating internal one with the
        /// same four members. It assigns without any null checks, and Serializer.CreateObject
        /// relies on this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlChangeRetention(TSqlKeyword change_Retention, SqlOperator equal, SqlLiteralExpr retentionPeriod, TSqlRetentionPeriodKeyword keyword,  int __filler) : base(0)
        {
            this.Change_Retention = change_Retention;
            this.Equal = equal;
            this.RetentionPeriod = retentionPeriod;
            this.Keyword = keyword;
        }
        /// <summary>
        /// Validates first, then chains to the location-aware constructor below, which passes false
        /// in the base argument that the error constructor fills with isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlChangeRetention(TSqlKeyword change_Retention, SqlOperator equal, SqlLiteralExpr retentionPeriod, TSqlRetentionPeriodKeyword keyword, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(change_Retention, equal, retentionPeriod, keyword) ? change_Retention : null, equal, retentionPeriod, keyword)
        {
            // Validation is made before calling base constructor because argument nullability is not preserved in the call. 
        }
        [ExcludeFromCodeCoverage]
        protected TSqlChangeRetention(ref LocationInfo locationInfo, TSqlKeyword change_Retention, SqlOperator equal, SqlLiteralExpr retentionPeriod, TSqlRetentionPeriodKeyword keyword) : base(ref locationInfo, false)
        {
            this.Change_Retention = change_Retention;
            this.Equal = equal;
            this.RetentionPeriod = retentionPeriod;
            this.Keyword = keyword;
        }
        /// <summary>
        /// Error constructors such as this one set no members, so Change_Retention, Equal,
        /// RetentionPeriod and Keyword stay null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlChangeRetention(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlChangeRetention(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the base's error flag; NodeFactory.CreateErrorNode uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlChangeRetention(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlChangeRetention(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage] 
        protected override int AstType => TSqlConstants.ChangeRetention;
        [ExcludeFromCodeCoverage]        
        protected override int GetSlot(int index, ref Slot slot)
        {
            // An index from 0 to 3 selects a child in the fixed order; any other index, including
            // 4, throws. SlotCount must stay equal to the number of cases.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Change_Retention);
                case 1:
                    return slot.Fill(this.Equal);
                case 2:
                    return slot.Fill(this.RetentionPeriod);
                case 3:
                    return slot.Fill(this.Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlChangeRetention, TSqlChangeRetention.Builder> Factory => TSqlChangeRetention.factory ?? (TSqlChangeRetention.factory = new NodeFactory());

        /// <summary>
        /// Only RetentionPeriod and Keyword can be replaced. A null argument keeps the current
        /// value, so Copy cannot clear a member, and Change_Retention and Equal are always reused
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlChangeRetention Copy(SqlLiteralExpr retentionPeriod = null, TSqlRetentionPeriodKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlChangeRetention copy = TSqlEmit.Instance.CreateChangeRetention(this.Change_Retention, this.Equal, retentionPeriod ?? this.RetentionPeriod, keyword is null ? this.Keyword : keyword);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and builds a new node from the
            // results.
            return TSqlEmit.Instance.CreateChangeRetention(ctx.Apply<TSqlKeyword>(this.Change_Retention), ctx.Apply<SqlOperator>(this.Equal), ctx.Apply<SqlLiteralExpr>(this.RetentionPeriod), ctx.Apply<TSqlRetentionPeriodKeyword>(this.Keyword));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlChangeRetention, TSqlChangeRetention.Builder>
        {
            /// <summary>
            /// Both overloads build error nodes with no children set.
            /// </summary>
            protected override TSqlChangeRetention CreateErrorNode(ref LocationInfo location) { return new TSqlChangeRetention(ref location); }
            protected override TSqlChangeRetention CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlChangeRetention(text); }
            public override Builder CreateBuilder(TSqlChangeRetention node) { return new Builder(node); }
        }

        ///<summary>
        ///A serializer object for TSqlChangeRetention.
        ///</summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlChangeRetention>
        {
            /// <summary>
            /// Serialization key for TSqlChangeRetention.
            /// </summary>
            public override long Key => TSqlChangeRetention.uniqueKey;
            
            /// <summary>
            /// Writes the children of the given TSqlChangeRetention node.
            /// </summary>
            protected override void WriteChildren(TSqlChangeRetention node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject.
                ctx.Write(node.Change_Retention);
                ctx.Write(node.Equal);
                ctx.Write(node.RetentionPeriod);
                ctx.Write(node.Keyword);
            }
            
            /// <summary>
            /// Reads the four children in the order they were written and uses the filler
            /// constructor, so no null validation runs here.
            /// </summary>
            protected override TSqlChangeRetention CreateObject(SerializerContext ctx) => 
                new TSqlChangeRetention((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (TSqlRetentionPeriodKeyword)ctx.Read(), 0);
        }
        
        ///<summary>
        ///A builder for TSqlChangeRetention nodes.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlChangeRetention>
        {
            /// <summary>
            /// Only these two members are kept; when building without an origin, TSqlEmit supplies
            /// the keyword and operator. retentionPeriod is a Member that can hold either a value
            /// or a nested builder.
            /// </summary>
            private Member<SqlLiteralExpr> retentionPeriod;
            private TSqlRetentionPeriodKeyword keyword;
            /// <summary>
            /// Builder constructor.
            /// </summary>
            /// <param name="origin">The origin node to populate initially, if any.</param>
            public Builder(TSqlChangeRetention origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.retentionPeriod.Value = origin.RetentionPeriod;
                    this.keyword = origin.Keyword;
                }
            }
            
            /// <summary>
            /// The type id that corresponds this kind of syntax tree.
            /// </summary>
            public override int TypeId => TSqlConstants.ChangeRetention;
            
            /// <summary>
            /// RetentionPeriod builder member.
            /// </summary>
            public SqlLiteralExpr RetentionPeriod
            {
                get { return this.retentionPeriod.Value; }
                set
                {
                    // Null is always rejected here, even when an origin exists.
                    this.retentionPeriod.SetValue((value != null ? value : throw new System.ArgumentNullException("value", "RetentionPeriod value can't be null.")), this);
                }
            }

           
            
            /// <summary>
            /// Returns the builder assigned to the RetentionPeriod member.
            /// If no builder has been previously assigned it is created using the 
            /// factory object the pattern [NodeName]Factory.
            /// </summary>
            /// <returns>The member builder.</returns>
            public TBuilder GetRetentionPeriodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> 
            {
                // Returns the builder already assigned to RetentionPeriod or creates one through
                // the given factory.
                return GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.retentionPeriod);
            }
            /// <summary>
            /// Sets the given builder for the RetentionPeriod member. If null, the builder is reset.
            /// </summary>
            public void SetRetentionPeriodBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr
            {
                this.retentionPeriod.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlLiteralExpr> GetRetentionPeriodSlot()
            {
                // Exposes the retentionPeriod member by reference, so a proxy can read and write
                // it in place.
                return CreateMemberProxy(this, b => ref b.retentionPeriod);
            }
            /// <summary>
            /// Keyword builder member.
            /// </summary>
            public TSqlRetentionPeriodKeyword Keyword
            {
                get { return this.keyword; }
                set
                { 
                    // Null is accepted only when an origin exists. BuildImpl then passes null to
                    // Copy, which keeps the origin's Keyword.
                    if (this.Origin is null && value is null) 
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    
                    this.keyword = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// Build the object specified by the builder.
            /// </summary>
            protected override TSqlChangeRetention BuildImpl()
            {
                // With an origin, unset or null members fall back to the origin's values through
                // Copy's null handling.
                if (this.Origin != null)
                    return this.Origin.Copy(this.retentionPeriod.GetValue<SqlLiteralExpr>(), this.keyword, CopyTrackerToken);
                
                try
                {
                    // Without an origin, any member left null makes the emitter throw
                    // ArgumentNullException. That exception is turned into the builder's
                    // missing-member exception.
                    return TSqlEmit.Instance.ChangeRetention(this.retentionPeriod.GetValue<SqlLiteralExpr>(), this.keyword, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }

}
