/*
 * Defines the T-SQL ALTER INDEX ... ON syntax node, which adds an optional ALL keyword, the ON
 * keyword and the target object name to the ANSI base node's ALTER, INDEX, optional index name and
 * action. Nodes are built by the validating internal constructors, by the serializer, by Copy or
 * Replace through TSqlEmit, or by the nested Builder. Every path stores the same seven members in
 * one fixed order. GetSlot, Replace and the serializer's write and read sequences all follow that
 * order. The static InitToken and uniqueKey values are shared by every instance and by the
 * serializer.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common;
    
    public partial class TSqlAlterIndex 
    {
        /// <summary>
        /// These attributes chain the members after the base IndexName, giving the order Alter,
        /// Index, IndexName, All, On, ObjectName, Action that GetSlot relies on.
        /// </summary>
        [Compound.After("IndexName")]
        public readonly Option<SqlKeyword> All;
        [Compound.After("All")]
        public readonly SqlKeyword On;
        [Compound.After("On")]
        public readonly SqlName ObjectName;
    }
}
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    
    /// <summary>
    /// An Ast node that represents an AlterStatement clause
    /// </summary>
    [GrammarElement("ALTER INDEX")]
    [Category("DDL")]
    public partial class TSqlAlterIndex : SqlAlterIndex, ITSqlAst
    {
        public const string NodeName = "AlterIndex";
        
        /// <summary>
        /// Gets a value indicating if the current node should not be taken into account during lineage analysis
        /// </summary>
        /// <remarks>
        /// There are some Sql statements that could be ignored during the assessment phase, for reference statements and 
        /// direct addition of data.
        /// </remarks>
        public bool ExcludeFromLineage => true;
        
        /// <summary>
        /// Returns the TableName from node
        /// </summary>
        /// <returns>SqlName</returns>
        public override ISqlName GetNameScopeTable()
        {
            // The object after ON is used as the name-scope table, not the index name.
            return ObjectName;
        }
        
        /// <summary>
        /// MemberValidation runs inside the argument list, before the chained constructor, and
        /// either throws or returns true. The conditional therefore always passes alter through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, SqlKeyword on, SqlName objectName, ISqlAlterStatementAction action): this(MemberValidation(alter, index, on, objectName, action) ? alter : null, index, indexName, all, on, objectName, action, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword alter, SqlKeyword index, SqlKeyword on, SqlName objectName, ISqlAlterStatementAction action)
        {
            // Checks only the required members, and reports the first null one in the order Alter,
            // Index, On, ObjectName, Action. For example, if both index and action are null, the
            // exception names "Index". IndexName and All are Options and are not checked.
            var name = alter == null ? "Alter" :
                       index == null ? "Index" :
                       on == null ? "On" :
                       objectName == null ? "ObjectName" :
                       action == null ? "Action" : null;
            if (name != null)
                throw new ArgumentNullException(name, "TSqlAlterIndex must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only gives this unvalidated overload a signature distinct from
        /// the validating internal one. The serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, SqlKeyword on, SqlName objectName, ISqlAlterStatementAction action, int __filler) : base(alter, index, indexName, action, 0)
        {
            // Reads the shared static token and discards the value. The field assignments follow.
            _ = InitToken;
            
            All = all;
            On = on;
            ObjectName = objectName;
        }
        
        /// <summary>
        /// Keeps the source location and applies the same null checks as the constructor above
        /// before delegating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, SqlKeyword on, SqlName objectName, ISqlAlterStatementAction action, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(alter, index, on, objectName, action) ? alter : null, index, indexName, all, on, objectName, action)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterIndex(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, SqlKeyword on, SqlName objectName, ISqlAlterStatementAction action): base(ref locationInfo, alter, index, indexName, action)
        {
            _ = InitToken;
            
            All = all;
            On = on;
            ObjectName = objectName;
        }

        /// <summary>
        /// Builds an error node that holds only a location. All, On and ObjectName stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterIndex(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterIndex(Sequence<PlainAtom> text): base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by the factory for error nodes. It forces isError to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterIndex(ref LocationInfo locationInfo): base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlAlterIndex(PlainAtom node): base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AlterIndex;

        #region Implementation of abstract compound members
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices 0 to 6 must match SlotCount and the serializer order. The two Option
            // members fill through their own Fill, so an empty Option is handled there.
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Index);
                case 2: return IndexName.Fill(ref slot);
                case 3: return All.Fill(ref slot);
                case 4: return slot.Fill(On);
                case 5: return slot.Fill(ObjectName);
                case 6: return slot.Fill(Action);
                // Any index outside 0 to 6 throws instead of returning a slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion
        
        #region Slot and Childs Methods
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;
        #endregion

        #region NodeFactory class.        
        static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterIndex, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterIndex, Builder>
        {
            protected override TSqlAlterIndex CreateErrorNode(ref LocationInfo location) => new(ref location);
            protected override TSqlAlterIndex CreateErrorNode(Sequence<PlainAtom> text) => new(text);
            public override Builder CreateBuilder(TSqlAlterIndex node) => new(node);
        }
        #endregion
        #region Copy method
        #region IAst.Copy.
        /// <summary>
        /// For each parameter, null means keep this node's value. For all, true becomes the ALL
        /// keyword and false becomes Option.Empty. For example, Copy(all: false) on a node with ALL
        /// yields a copy without ALL and with every other member unchanged. Alter, Index and On are
        /// always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterIndex Copy(Option<SqlName>? indexName = null, bool? all = null, SqlName objectName = null, ISqlAlterStatementAction action = null, ICopyTrackerTokenSource trackerTokenSource = null)
        { TSqlAlterIndex copy = TSqlEmit.Instance.CreateAlterIndex(Alter, Index, indexName.HasValue ? indexName.Value : IndexName, all.HasValue ? all.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.All : Option.Empty : All, On, objectName ?? ObjectName, action ?? Action);
            // Registers the copy with the tracker token source so the copy can be related back to
            // this node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replacer method.
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to all seven members in slot order and then rebuilds the node
            // through TSqlEmit.
            return TSqlEmit.Instance.CreateAlterIndex(ctx.Apply(Alter), ctx.Apply(Index), ctx.Apply(IndexName), ctx.Apply(All), ctx.Apply(On), ctx.Apply(ObjectName), ctx.Apply(Action));
        }
        #endregion
        #endregion
        
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterIndex>
        {
            public override long Key
            {
                // Returns the class's constant key, which ties this serializer to TSqlAlterIndex
                // records.
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlAlterIndex node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly. The Options
                // serialize themselves so that empty values round-trip.
                ctx.Write(node.Alter);
                ctx.Write(node.Index);
                node.IndexName.Serialize(ctx);
                node.All.Serialize(ctx);
                ctx.Write(node.On);
                ctx.Write(node.ObjectName);
                ctx.Write(node.Action);
            }

            [ExcludeFromCodeCoverage]
            protected override TSqlAlterIndex CreateObject(SerializerContext ctx)
            {
                // Reads the members back in the order they were written. It uses the filler
                // constructor, so MemberValidation is skipped.
                return new TSqlAlterIndex(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlName>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (ISqlAlterStatementAction)ctx.Read(),
                    0);
            }
        }
        #endregion
        
        #region Node Builder class.

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterIndex>
        {
            /// <summary>
            /// Seeds the builder from an existing node. IndexName is copied only when present, and
            /// All is set to true only when the origin has ALL. Otherwise all stays null, which
            /// Copy treats as keeping the origin's empty value.
            /// </summary>
            public Builder(TSqlAlterIndex origin = null) : base(origin)
            {
                if(origin is not null)
                {
                    if(origin.IndexName.HasValue)
                    {
                        indexName.Value = origin.IndexName.Value;
                    }
                    if(origin.All.HasValue)
                    {
                        all = origin.All.HasValue;
                    }
                    this.objectName.Value = origin.ObjectName;
                    this.action.Value = origin.Action;
                }
            }
            
            public override int TypeId => TSqlConstants.AlterIndex;

            #region Properties...
            #region IndexName

            Member<SqlName> indexName;
            /// <summary>
            /// Setting IndexName goes through SetValue with this builder, unlike All, which marks
            /// itself modified directly.
            /// </summary>
            public SqlName IndexName { get { return indexName.Value; } set { indexName.SetValue(value, this); } }

            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref indexName);
            }

            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName { indexName.SetBuilder(builder, this); }

            /// <summary>
            /// Exposes the indexName member by reference so that callers can read or replace it in
            /// place.
            /// </summary>
            public MemberProxy<SqlName> GetIndexNameSlot() { return CreateMemberProxy(this, (@this)=> ref @this.indexName); }
            #endregion

            bool? all;
            /// <summary>
            /// Tri-state: null keeps the origin's value, true adds ALL and false removes it. Any
            /// assignment marks the builder as modified.
            /// </summary>
            public bool? All { get { return all; } set { all = value; SetModified(); } }

            #region ObjectName

            Member<SqlName> objectName;
            /// <summary>
            /// Rejects null at assignment, because ObjectName is required by the node.
            /// </summary>
            public SqlName ObjectName { get { return objectName.Value; } set { objectName.SetValue(value ?? throw new ArgumentNullException("value", "ObjectName value can't be null."), this); } }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName { objectName.SetBuilder(builder, this); }

            public MemberProxy<SqlName> GetObjectNameSlot() { return CreateMemberProxy(this, (@this)=> ref @this.objectName); }
            #endregion

            #region Action

            Member<ISqlAlterStatementAction> action;
            /// <summary>
            /// Rejects null at assignment for the same reason as ObjectName.
            /// </summary>
            public ISqlAlterStatementAction Action { get { return action.Value; } set { action.SetValue(value ?? throw new ArgumentNullException("value", "Action value can't be null."), this); } }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, ISqlAlterStatementAction where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, ISqlAlterStatementAction { action.SetBuilder(builder, this); }

            public MemberProxy<ISqlAlterStatementAction> GetActionSlot() { return CreateMemberProxy(this, (@this)=> ref @this.action); }
            #endregion
            #endregion
            
            protected override TSqlAlterIndex BuildImpl()
            {
                // With an origin, the builder copies that node. A pending index-name sub-builder
                // takes priority over the stored value.
                if(Origin != null)
                {
                    return Origin.Copy(Option.New(indexName.Builder?.Build() ?? indexName.Value), all, objectName.GetValue(), action.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created from scratch with the builder's
                    // comments. Any null required member surfaces as an ArgumentNullException.
                    return TSqlEmit.Instance.AlterIndex(objectName.GetValue(), action.GetValue(), indexName.Builder?.Build() ?? indexName.Value, all, Comments);
                }
                catch(ArgumentNullException e)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }        
        #endregion
    }
}
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    partial class TSqlAlterIndex
    {
    
        private static readonly Nil InitToken;
        /// <summary>
        /// The constant key returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723841920061L;
        
        static TSqlAlterIndex()
        {
            // Runs once before the first use of the type, so every instance sees the same token.
            InitToken = TSqlLanguageServices.InitToken;
        }
        
        #region AST Services properties.        

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion
    }
}
