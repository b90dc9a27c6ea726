/*
 * Represents a T-SQL cursor FETCH statement as a syntax-tree node, extending the ANSI fetch node
 * with an optional GLOBAL keyword that sits between the orientation and the fetch target.
 * Well-formed nodes come from the validating internal constructors, the serializer or the nested
 * Builder, and error nodes come from NodeFactory. Tree walkers read the five children through
 * GetSlot in a fixed order, and the serializer writes and reads them in that same order. Copy,
 * Replace and Builder.BuildImpl never change an existing node: each produces a new one through
 * TSqlEmit, and Builder uses Copy whenever it started from an existing node.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    
    
    using System.ComponentModel.Composition;
    
    using System.Diagnostics.CodeAnalysis;
    using AST = Zenletia.Common.AST;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;    
    
    using Zenletia.Common;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using Miberia.Transact.Sql.Ast;
    using Miberia.Assessment.AssessmentMode.Attributes;
    
    /// <summary>
    /// T-SQL FETCH node whose only addition to the inherited members is the optional Global
    /// keyword.
    /// </summary>
    [Category("Statement - Cursors", true)]
    [GrammarElement("FETCH", true)]
    public class TSqlFetchStatement : SqlFetchStatement
    {
        /// <summary>
        /// Holds an empty Option when GLOBAL is absent; Copy fills it with Keyword.Global when
        /// asked for true, and the After attribute keeps it ordered right after OrientationFrom.
        /// </summary>
        [After("OrientationFrom")]
        public readonly AST::Option<SqlKeyword> Global;
    
    
        /// <summary>
        /// Runs MemberValidation inside the argument list so a null Fetch or FetchTarget throws
        /// before the base constructor runs; validation either throws or returns true, so fetch
        /// always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFetchStatement(SqlKeyword fetch, AST::Option<SqlCursorFetchOrientation> orientationFrom, AST::Option<SqlKeyword> global, SqlFetchTarget fetchTarget, AST::Option<SqlFetchStatementAction> action)
            : this(MemberValidation(fetch, fetchTarget) ? fetch : null, orientationFrom, global, fetchTarget, action, 0)
        { }
     
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword fetch, SqlFetchTarget fetchTarget )
        {
            // Reports only the first null member: with both Fetch and FetchTarget null the
            // exception names "Fetch".
            string name = null;
            if (fetch == null) name = "Fetch";
            else if (fetchTarget == null) name = "FetchTarget";
            else return true;
            throw new System.ArgumentNullException(name, typeof(TSqlFetchStatement).Name + " must not contain null members.");
        }
    
        /// <summary>
        /// Takes the same five members without validation; the unused int only sets this signature
        /// apart from the internal one, and the serializer relies on it to rebuild nodes it has
        /// already checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFetchStatement(SqlKeyword fetch, AST::Option<SqlCursorFetchOrientation> orientationFrom, AST::Option<SqlKeyword> global, SqlFetchTarget fetchTarget, AST::Option<SqlFetchStatementAction> action, int __filler)
            : base(fetch, orientationFrom, fetchTarget, action ,0)
        {
            // Reads InitToken, whose value comes from TSqlLanguageServices.InitToken, before
            // storing Global; each constructor does the same.
            _ = InitToken;
            
            this.Global = global;
        }
    
    
        
        /// <summary>
        /// Static value read by every constructor and otherwise unused here.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        public const string NodeName = "FetchStatement";
        
        /// <summary>
        /// Cache behind the Factory property, created on first access.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Constant returned as the serializer's Key; it is not derived from anything else in this
        /// class.
        /// </summary>
        private const long uniqueKey = unchecked(639276723842267152);
        

        /// <summary>
        /// Same validation as the plain internal constructor, but also passes the caller's location
        /// to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFetchStatement(SqlKeyword fetch, AST::Option<SqlCursorFetchOrientation> orientationFrom, AST::Option<SqlKeyword> global, SqlFetchTarget fetchTarget, AST::Option<SqlFetchStatementAction> action, ref AST::LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fetch, fetchTarget) ? fetch : null, orientationFrom, global, fetchTarget, action)
        { }
    
        [ExcludeFromCodeCoverage]
        protected TSqlFetchStatement(ref AST::LocationInfo locationInfo, SqlKeyword fetch, AST::Option<SqlCursorFetchOrientation> orientationFrom, AST::Option<SqlKeyword> global, SqlFetchTarget fetchTarget, AST::Option<SqlFetchStatementAction> action)
            : base(ref locationInfo, fetch, orientationFrom, fetchTarget, action )
        {
            _ = InitToken;
            
            this.Global = global;
        }

        /// <summary>
        /// Error-node constructor: Global keeps its default because no children are known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFetchStatement(ref AST::LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }
    
        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses this one for unparsed input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFetchStatement(AST::Sequence<AST::PlainAtom> text) : base(text)
        {
            _ = InitToken;
            
        }
    
        /// <summary>
        /// Location-only error node; passes isError true to the base, and NodeFactory calls it for
        /// errors known only by position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFetchStatement(ref AST::LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
            
        }
    
        [ExcludeFromCodeCoverage]
        protected TSqlFetchStatement(AST::PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            
        }
    
        /// <summary>
        /// Must return the same constant as Builder.TypeId so that nodes and builders of this
        /// statement agree on their type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.FetchStatement; } }
    
        /// <summary>
        /// Maps slot indices 0 to 4 to Fetch, OrientationFrom, Global, FetchTarget and Action;
        /// optional members fill the slot through their Option, so an empty one still takes its
        /// index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST::Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Fetch);
                case 1: return OrientationFrom.Fill(ref slot);
                case 2: return Global.Fill(ref slot);
                case 3: return slot.Fill(FetchTarget);
                case 4: return Action.Fill(ref slot);
                // Index 5 or any other value outside SlotCount throws instead of returning an
                // empty slot.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
    
        /// <summary>
        /// Hides the base Factory so callers get a factory typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new AST::Factory<TSqlFetchStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// Each null argument keeps the current value; Fetch cannot be replaced and is always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFetchStatement Copy(
            System.Nullable<AST::Option<SqlCursorFetchOrientation>> orientationFrom = default(System.Nullable<AST::Option<SqlCursorFetchOrientation>>) 
            , System.Nullable<bool> global = default(System.Nullable<bool>) 
            , SqlFetchTarget fetchTarget = default (SqlFetchTarget)
            , System.Nullable<AST::Option<SqlFetchStatementAction>> action = default(System.Nullable<AST::Option<SqlFetchStatementAction>>) 
            , ICopyTrackerTokenSource trackerTokenSource = null )
        {
            // For global, true yields the GLOBAL keyword, false an empty Option and null the
            // existing Global; for example Copy(global: false) drops GLOBAL and keeps every other
            // child.
            var result = TSqlEmit.Instance.CreateFetchStatement(
                Fetch
                , orientationFrom.HasValue ? orientationFrom.Value : OrientationFrom
                , global.HasValue ? (global.Value ? (AST::Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Global : (AST::Option<SqlKeyword>)AST::Option.Empty) : Global 
                , fetchTarget ?? FetchTarget 
                , action.HasValue ? action.Value : Action 
            );
            // Links the new node to this one through the tracker source, if one is given, before
            // returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes every child, including the empty Options, through the replacer context and emits
        /// a fresh statement from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override AST::Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateFetchStatement(
                ctx.Apply<SqlKeyword>(this.Fetch)
                , ctx.Apply<SqlCursorFetchOrientation>(this.OrientationFrom)
                , ctx.Apply<SqlKeyword>(this.Global)
                , ctx.Apply<SqlFetchTarget>(this.FetchTarget)
                , ctx.Apply<SqlFetchStatementAction>(this.Action)
            );
        }
        
        
        
        
        /// <summary>
        /// Points the node at the T-SQL language services rather than the ANSI ones of the base
        /// class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override AST::LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
        
        

        /// <summary>
        /// Supplies error nodes and builders for the Factory property; each method forwards to the
        /// matching constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlFetchStatement, Builder>
        {
            protected override TSqlFetchStatement CreateErrorNode(ref AST::LocationInfo location)
            {
                return new TSqlFetchStatement(ref location);
            }
            protected override TSqlFetchStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlFetchStatement(text);
            }
            public override TSqlFetchStatement.Builder CreateBuilder(TSqlFetchStatement node)
            {
                return new TSqlFetchStatement.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported so the serializer can be found as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlFetchStatement>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write order must match the read order in CreateObject exactly: Fetch,
            /// OrientationFrom, Global, FetchTarget, Action.
            /// </summary>
            protected override void WriteChildren(TSqlFetchStatement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>( node.Fetch);
                { var self = node.OrientationFrom; self.Serialize(ctx); }
                { var self = node.Global; self.Serialize(ctx); }
                ctx.Write<SqlFetchTarget>( node.FetchTarget);
                { var self = node.Action; self.Serialize(ctx); }
            }
            /// <summary>
            /// Uses the unvalidated protected constructor, passing 0 for its extra int, so the read
            /// members are stored as they are.
            /// </summary>
            protected override TSqlFetchStatement CreateObject(SerializerContext ctx)
            {
                return new TSqlFetchStatement(
                    (SqlKeyword)ctx.Read()
                    , Zenletia.Common.AST.Option<SqlCursorFetchOrientation>.Read(ctx)
                    , Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx)
                    , (SqlFetchTarget)ctx.Read()
                    , Zenletia.Common.AST.Option<SqlFetchStatementAction>.Read(ctx)
                    , 0);
            }
        }
        
        [ExcludeFromCodeCoverage]

        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlFetchStatement>
        {
            /// <summary>
            /// Copies only the optional members that are present, so unset builder members stay
            /// unset; FetchTarget is required and is always copied.
            /// </summary>
            public Builder(TSqlFetchStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.OrientationFrom.HasValue) orientationFrom.Value = origin.OrientationFrom.Value;
                    // Stores true, not the keyword, because the builder tracks GLOBAL only as a
                    // nullable flag.
                    if (origin.Global.HasValue) @global = origin.Global.HasValue;
                    fetchTarget.Value = origin.FetchTarget;
                    if (origin.Action.HasValue) action.Value = origin.Action.Value;
                }
            }

            public override int TypeId { get { return TSqlConstants.FetchStatement; } }

            Member<SqlCursorFetchOrientation> orientationFrom;
            public SqlCursorFetchOrientation OrientationFrom
             { 
                get { return orientationFrom.Value; }
                set { orientationFrom.SetValue(value, this); }
            }
        
            /// <summary>
            /// Gets or creates a child builder for the orientation through the factory; at build
            /// time a child builder's result wins over a stored Value.
            /// </summary>
            public TBuilder GetOrientationFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlCursorFetchOrientation where TBuilder: Zenletia.Common.AST.BaseBuilder, AST::IAstBuilder<TNode> { return GetBuilder<SqlCursorFetchOrientation, TNode, TBuilder>(factory, ref this.orientationFrom); }
            public void SetOrientationFromBuilder<TNode>(AST::IAstBuilder<TNode> builder) where TNode:SqlCursorFetchOrientation { this.orientationFrom.SetBuilder(builder, this); }
        
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the orientationFrom member
            /// inside this builder directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlCursorFetchOrientation> GetOrientationFromSlot()
            {
                return CreateMemberProxy<TSqlFetchStatement.Builder, SqlCursorFetchOrientation>(
                    this
                    , builder => ref builder.orientationFrom);
            }
        
            /// <summary>
            /// Null means "leave as is": with an origin, Copy keeps the origin's Global, and true
            /// or false add or drop GLOBAL.
            /// </summary>
            System.Nullable<bool> global;
            public System.Nullable<bool> Global
             { 
                get { return this.global; }
                set { this.global = value; SetModified(); }
            }
        
            Member<SqlFetchTarget> fetchTarget;
            public SqlFetchTarget FetchTarget
             { 
                get { return fetchTarget.Value; }
                set 
                {
                    // FetchTarget is required, so null is rejected at assignment rather than at
                    // Build.
                    if (value is null) throw new System.ArgumentNullException(nameof(value), $"{nameof(FetchTarget)} value can't be null.");
                    fetchTarget.SetValue(value, this);
                    
                }
            }
        
            public TBuilder GetFetchTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlFetchTarget where TBuilder: Zenletia.Common.AST.BaseBuilder, AST::IAstBuilder<TNode> { return GetBuilder<SqlFetchTarget, TNode, TBuilder>(factory, ref this.fetchTarget); }
            public void SetFetchTargetBuilder<TNode>(AST::IAstBuilder<TNode> builder) where TNode:SqlFetchTarget { this.fetchTarget.SetBuilder(builder, this); }
        
            public Zenletia.Common.AST.MemberProxy<SqlFetchTarget> GetFetchTargetSlot()
            {
                return CreateMemberProxy<TSqlFetchStatement.Builder, SqlFetchTarget>(
                    this
                    , builder => ref builder.fetchTarget);
            }

            /// <summary>
            /// Optional like orientationFrom; a child builder set through SetActionBuilder takes
            /// precedence over Value when building.
            /// </summary>
            Member<SqlFetchStatementAction> action;
            public SqlFetchStatementAction Action
             { 
                get { return action.Value; }
                set { action.SetValue(value, this); }
            }
        
            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlFetchStatementAction where TBuilder: Zenletia.Common.AST.BaseBuilder, AST::IAstBuilder<TNode> { return GetBuilder<SqlFetchStatementAction, TNode, TBuilder>(factory, ref this.action); }
            public void SetActionBuilder<TNode>(AST::IAstBuilder<TNode> builder) where TNode:SqlFetchStatementAction { this.action.SetBuilder(builder, this); }
        
            public Zenletia.Common.AST.MemberProxy<SqlFetchStatementAction> GetActionSlot()
            {
                return CreateMemberProxy<TSqlFetchStatement.Builder, SqlFetchStatementAction>(
                    this
                    , builder => ref builder.action);
            }

                
            /// <summary>
            /// With an origin, builds through Copy so Fetch is reused and the copy is tracked with
            /// CopyTrackerToken; each optional child comes from its child builder if one exists,
            /// else from its stored value.
            /// </summary>
            protected override TSqlFetchStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<SqlCursorFetchOrientation>)orientationFrom.Builder)?.Build() ?? orientationFrom.Value)
                        , @global
                        , fetchTarget.GetValue()
                        , Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<SqlFetchStatementAction>)action.Builder)?.Build() ?? action.Value)
                        , CopyTrackerToken
                    );
                }
                // Without an origin, passes fetchTarget first, then orientation, global flag,
                // action and the builder's Comments; no Fetch keyword is given here.
                try
                {
                    return TSqlEmit.Instance.FetchStatement(
                        fetchTarget.GetValue()
                        , ((Zenletia.Common.AST.IBuilder<SqlCursorFetchOrientation>)orientationFrom.Builder)?.Build() ?? orientationFrom.Value
                        , this.global
                        , ((Zenletia.Common.AST.IBuilder<SqlFetchStatementAction>)action.Builder)?.Build() ?? action.Value
                        , Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Converts a null-argument failure from the emitter into the base builder's
                    // missing-member exception, for example when FetchTarget was never set.
                    throw base.GetMissingMemberException(ex);
                }
            }
        
        }
    }
}
