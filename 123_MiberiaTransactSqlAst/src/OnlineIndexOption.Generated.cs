/*
 * Models a node made of three required children (Online keyword, Equal operator and OnOff keyword)
 * plus three optional children held in Option wrappers: an opening punctuator, a WaitAtLowPriority
 * clause and a closing punctuator. Only the required children are null-checked. The Serializer
 * writes required children directly and lets each Option serialize itself, and CreateObject reads
 * them back in the same six-step order. The Builder keeps OnOff as an enum and each punctuator as
 * a nullable bool, and Copy turns these back into nodes.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
namespace Miberia.Transact.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;

    
    
    /// <summary>
    /// OnlineIndexOption
    /// </summary>
    public class TSqlOnlineIndexOption: TSqlIndexOption
    {
        /// <summary>
        /// Supplies error nodes and builders for the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlOnlineIndexOption, TSqlOnlineIndexOption.Builder> 
        {
            protected override TSqlOnlineIndexOption CreateErrorNode(ref LocationInfo location) 
                => new TSqlOnlineIndexOption(ref location);
            protected override TSqlOnlineIndexOption CreateErrorNode(Sequence<PlainAtom> text) 
                => new TSqlOnlineIndexOption(text);
            public override TSqlOnlineIndexOption.Builder CreateBuilder(TSqlOnlineIndexOption node) 
                => new TSqlOnlineIndexOption.Builder(node);
        }

        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and keyed by the uniqueKey constant at
        /// the end of the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlOnlineIndexOption>
        {
            public override Int64 Key { get { return uniqueKey; } }
            
            /// <summary>
            /// The order Online, Equal, OnOff, Lpar, WaitAtLowPriority, Rpar must match
            /// CreateObject. Optional children serialize through their Option wrapper so that an
            /// empty value is also recorded.
            /// </summary>
            protected override void WriteChildren(TSqlOnlineIndexOption node, SerializerContext ctx) 
            {
                ctx.Write ((TSqlKeyword)(node.Online));
                ctx.Write ((AnsiSql.SqlOperator)(node.Equal));
                ctx.Write ((AnsiSql.SqlOnOffKeyword)(node.OnOff));
                node.Lpar.Serialize(ctx);
                node.WaitAtLowPriority.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }
            /// <summary>
            /// The first three children come back through ctx.Read, and the optional ones through
            /// Option&lt;T&gt;.Read to mirror their Serialize calls. The trailing 0 picks the
            /// constructor that skips MemberValidation.
            /// </summary>
            protected override TSqlOnlineIndexOption CreateObject(SerializerContext ctx) 
            {
                var child0 = ctx.Read();
                var child1 = ctx.Read();
                var child2 = ctx.Read();
                var child3 = Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator>.Read (ctx);
                var child4 = Zenletia.Common.AST.Option<TSqlWaitAtLowPriority>.Read (ctx);
                var child5 = Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator>.Read (ctx);
                return new TSqlOnlineIndexOption((TSqlKeyword)child0, (AnsiSql.SqlOperator)child1, (AnsiSql.SqlOnOffKeyword)child2, child3, child4, child5, 0);
            }
        }
        
        
        /// <summary>
        /// Online
        /// </summary>
        public readonly TSqlKeyword Online;

        
        /// <summary>
        /// Equal
        /// </summary>
        public readonly AnsiSql.SqlOperator Equal;

        
        /// <summary>
        /// OnOff
        /// </summary>
        public readonly AnsiSql.SqlOnOffKeyword OnOff;

        
        /// <summary>
        /// Lpar
        /// </summary>
        public readonly Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> Lpar;

        
        /// <summary>
        /// WaitAtLowPriority
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TSqlWaitAtLowPriority> WaitAtLowPriority;

        
        /// <summary>
        /// Rpar
        /// </summary>
        public readonly Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> Rpar;

        
        
        
        /// <summary>
        /// Node text for OnlineIndexOption
        /// </summary>
        public const string NodeName = "OnlineIndexOption";
        
        #region Constructor
        /// <summary>
        /// Only Online, Equal and OnOff are validated; the three Option children are passed through
        /// as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOnlineIndexOption(TSqlKeyword online, AnsiSql.SqlOperator equal, AnsiSql.SqlOnOffKeyword onOff, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> lpar, Zenletia.Common.AST.Option<TSqlWaitAtLowPriority> waitAtLowPriority, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> rpar)
            : this(MemberValidation(online, equal, onOff) ? online : default, equal, onOff, lpar, waitAtLowPriority, rpar, 0) 
        { }
        /// <summary>
        /// Checks in the order Online, Equal, OnOff and names only the first null it meets.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TSqlKeyword online, AnsiSql.SqlOperator equal, AnsiSql.SqlOnOffKeyword onOff) 
        {
            string parameter = null;
            if (online == null)
                parameter = "Online";
            else if (equal == null)
                parameter = "Equal";
            else if (onOff == null)
                parameter = "OnOff";
            if (parameter != null)
                throw new ArgumentNullException (parameter, "TSqlOnlineIndexOption must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unlike the location overload, this one passes no error flag; __filler only separates it
        /// from the validated internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnlineIndexOption(TSqlKeyword online, AnsiSql.SqlOperator equal, AnsiSql.SqlOnOffKeyword onOff, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> lpar, Zenletia.Common.AST.Option<TSqlWaitAtLowPriority> waitAtLowPriority, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> rpar, Int32 __filler)
            : base (0)
        {
            
            this.Online = online;
            this.Equal = equal;
            this.OnOff = onOff;
            this.Lpar = lpar;
            this.WaitAtLowPriority = waitAtLowPriority;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlOnlineIndexOption(TSqlKeyword online, AnsiSql.SqlOperator equal, AnsiSql.SqlOnOffKeyword onOff, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> lpar, Zenletia.Common.AST.Option<TSqlWaitAtLowPriority> waitAtLowPriority, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(online, equal, onOff) ? online : default, equal, onOff, lpar, waitAtLowPriority, rpar)
        { }
        /// <summary>
        /// Passes false to the base, marking the node as not being an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnlineIndexOption(ref LocationInfo locationInfo, TSqlKeyword online, AnsiSql.SqlOperator equal, AnsiSql.SqlOnOffKeyword onOff, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> lpar, Zenletia.Common.AST.Option<TSqlWaitAtLowPriority> waitAtLowPriority, Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator> rpar)
            : base (ref locationInfo, false)
        {
            this.Online = online;
            this.Equal = equal;
            this.OnOff = onOff;
            this.Lpar = lpar;
            this.WaitAtLowPriority = waitAtLowPriority;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Leaves every child field unset, so it serves only for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnlineIndexOption(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlOnlineIndexOption(Sequence<PlainAtom> text)
            : base (text)
        { }
        /// <summary>
        /// Always marks the node as an error, using the location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOnlineIndexOption(ref LocationInfo locationInfo)
            : base (ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TSqlOnlineIndexOption(PlainAtom node)
            : base (node)
        {
        }
        #endregion
        
        #region Slotted Members
        /// <summary>
        /// The type of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get
            {
                return TSqlConstants.OnlineIndexOption;
            }
        }
        
        /// <summary>
        /// Slots 0 to 2 fill directly from the required fields; slots 3 to 5 delegate to
        /// Option.Fill. Any other index throws, which must match SlotCount of 6.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Online);
            case 1: return slot.Fill(this.Equal);
            case 2: return slot.Fill(this.OnOff);
            case 3: return this.Lpar.Fill(ref slot);
            case 4: return this.WaitAtLowPriority.Fill(ref slot);
            case 5: return this.Rpar.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 6; } }
        #endregion
        
    	
        #region Factory
        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
    	[ExcludeFromCodeCoverage]
        public static Factory<TSqlOnlineIndexOption, TSqlOnlineIndexOption.Builder> Factory
        {
            get
            {
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }
        #endregion
        
        #region Copies
        /// <summary>
        /// Online and Equal are always kept. A null onOff keeps the current keyword; any value
        /// emits a new OnOff keyword with default comments. For each punctuator, true emits a fresh
        /// one, false makes it empty and null keeps the current one, so Copy(lpar: false, rpar:
        /// false) drops both while WaitAtLowPriority stays. The two punctuators are decided
        /// independently of each other and of waitAtLowPriority.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Copy constructor for OnlineIndexOption
        /// </summary>
        public TSqlOnlineIndexOption Copy(
                Miberia.AnsiSql.AST.OnOffKeyword? onOff = default(Miberia.AnsiSql.AST.OnOffKeyword?), bool? lpar = default(bool?), Zenletia.Common.AST.Option<TSqlWaitAtLowPriority>? waitAtLowPriority = default(Zenletia.Common.AST.Option<TSqlWaitAtLowPriority>?), bool? rpar = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateOnlineIndexOption(
                this.Online,
                this.Equal,
                onOff == null ? this.OnOff : (AnsiSql.SqlOnOffKeyword)AnsiSql.SqlEmit.Instance.OnOffKeyword(onOff.Value, default(Comments)),
                lpar == true ? (Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator>)(AnsiSql.SqlPunctuator)(AnsiSql.Punctuator.Lpar) : lpar == false ? (Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator>)Zenletia.Common.AST.Option.Empty : this.Lpar,
                waitAtLowPriority ?? this.WaitAtLowPriority,
                rpar == true ? (Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator>)(AnsiSql.SqlPunctuator)(AnsiSql.Punctuator.Rpar) : rpar == false ? (Zenletia.Common.AST.Option<AnsiSql.SqlPunctuator>)Zenletia.Common.AST.Option.Empty : this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer context to each of the six children, including the Option ones, and
        /// rebuilds from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var result = TSqlEmit.Instance.CreateOnlineIndexOption(ctx.Apply(this.Online),
                ctx.Apply(this.Equal),
                ctx.Apply(this.OnOff),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.WaitAtLowPriority),
                ctx.Apply(this.Rpar));
        	return result;
        }
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TSqlOnlineIndexOption>
        {
            #region Constructor
            /// <summary>
            /// OnOff is reduced to its keyword kind. lpar and rpar become true only when origin has
            /// them and otherwise stay null, which Copy reads as keep-current. WaitAtLowPriority is
            /// copied only when present.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(TSqlOnlineIndexOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Casts to SqlKeyword to read Kind, then to the OnOffKeyword enum that the
                    // builder stores.
                    this.onOff = (AnsiSql.OnOffKeyword)((AnsiSql.SqlKeyword)origin.OnOff).Kind;
                    if(origin.Lpar.HasValue) {
                        this.lpar = origin.Lpar.HasValue;
                    }
                    if(origin.WaitAtLowPriority.HasValue) {
                        this.waitAtLowPriority.Value = origin.WaitAtLowPriority.Value;
                    }
                    if(origin.Rpar.HasValue) {
                        this.rpar = origin.Rpar.HasValue;
                    }
                }
            }
            #endregion
            
            #region Children
            	[ExcludeFromCodeCoverage]
            public  override Int32 TypeId { get { return TSqlConstants.OnlineIndexOption; } }

            /// <summary>
            /// Being a plain enum, it is always passed to Copy as a value, so building from an
            /// origin always re-creates the OnOff keyword with default comments instead of reusing
            /// the origin's node.
            /// </summary>
            private AnsiSql.OnOffKeyword onOff;
            /// <summary>
            /// null means unspecified, true means present and false means absent; the same holds
            /// for rpar.
            /// </summary>
            private bool? lpar;
            private Member<TSqlWaitAtLowPriority> waitAtLowPriority;
            private bool? rpar;

            /// <summary>
            /// Property for child OnOff
            /// </summary>
            [ExcludeFromCodeCoverage]
            public AnsiSql.OnOffKeyword OnOff
            {
                get { return onOff; }
                // SetModified records the change on the builder; the Lpar and Rpar setters do the
                // same.
                set { onOff = value; this.SetModified(); }
            }
            /// <summary>
            /// Property for child Lpar
            /// </summary>
            [ExcludeFromCodeCoverage]
            public bool? Lpar
            {
                get { return lpar; }
                set { lpar = value; this.SetModified(); }
            }
            
            /// <summary>
            /// Property for child WaitAtLowPriority
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TSqlWaitAtLowPriority WaitAtLowPriority
            {
                get
                {
                    return waitAtLowPriority.Value;
                }
                set
                {
                    // There is no null check here, unlike the required child in other builders,
                    // because this child is optional.
                    this.waitAtLowPriority.SetValue(value, this);
                }
            }
            
            [ExcludeFromCodeCoverage]
            public TBuilder GetWaitAtLowPriorityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWaitAtLowPriority where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref waitAtLowPriority);
            
            [ExcludeFromCodeCoverage]
            public void SetWaitAtLowPriorityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWaitAtLowPriority
                => this.waitAtLowPriority.SetBuilder(builder, this);
            
            /// <summary>
            /// Returns a proxy over the field by reference, so writes through the proxy update this
            /// builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlWaitAtLowPriority> GetWaitAtLowPrioritySlot()
                => CreateMemberProxy<Builder, TSqlWaitAtLowPriority>(this, accesor => ref accesor.waitAtLowPriority);
            /// <summary>
            /// Property for child Rpar
            /// </summary>
            [ExcludeFromCodeCoverage]
            public bool? Rpar
            {
                get { return rpar; }
                set { rpar = value; this.SetModified(); }
            }
            #endregion
            
            #region Build
            /// <summary>
            /// A pending child builder takes priority over the stored WaitAtLowPriority value. With
            /// an origin, the result is wrapped in Option.New and passed as a non-null argument, so
            /// Copy uses it instead of keeping the origin's child. Without an origin, a fresh node
            /// is emitted, and ArgumentNullException is mapped to the builder's missing-member
            /// exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlOnlineIndexOption BuildImpl() {
                if (Origin != null)
                {
                    return Origin.Copy(this.onOff, this.lpar, Zenletia.Common.AST.Option.New(waitAtLowPriority.Builder?.Build() ?? this.waitAtLowPriority.Value), this.rpar, CopyTrackerToken);
                }
                
                try {
                    return TSqlEmit.Instance.OnlineIndexOption(this.onOff, this.lpar, waitAtLowPriority.Builder?.Build() ?? this.waitAtLowPriority.Value, this.rpar, Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
        
        #region uniqueKey
        // unique serialization key
        private const Int64 uniqueKey = 639276723842187401L;
        #endregion
    }

}
