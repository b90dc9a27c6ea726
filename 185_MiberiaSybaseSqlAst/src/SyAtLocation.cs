using static Miberia.Sybase.Sql.Ast.SyConstants;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Sybase.Sql.Ast
{
    /// <summary>
    /// At location statement
    /// </summary>
    public class SyAtLocation 
        : SyCompound
        , global::Miberia.AnsiSql.AST.ISqlCreateTableOption
        , global::Miberia.AnsiSql.AST.ISqlCreateTableProperty
        , global::Miberia.AnsiSql.AST.ISqlDdlOption
    {

        /// <summary>
        /// The At keyword is fixed once the node exists; Copy and the builder cannot change it.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword At;

        public readonly global::Miberia.AnsiSql.AST.SqlExpr Location;

        public const string NodeName = "AtLocation";

        private static NodeFactory factory;

        /// <summary>
        /// Serializer key; must remain unique and stable for stored trees to deserialize.
        /// </summary>
        const long uniqueKey = 639276723919622074L;


        #region Constructors
        /// <summary>
        /// Validation runs inside the constructor chain so null members throw before any base
        /// construction with bad data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyAtLocation(
            global::Miberia.AnsiSql.AST.   SqlKeyword   at,
            global::Miberia.AnsiSql.AST.SqlExpr   location)
            : this(
                 MemberValidation(at, location) ? at : null,
                 location, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            global::Miberia.AnsiSql.AST.   SqlKeyword    at,
            global::Miberia.AnsiSql.AST.SqlExpr   location)
        {
            // Checks members in declaration order, so when both are null the reported parameter is
            // At.
            var paramName = 
                at == null ? "At" :
                location == null ? "Location" :
                null;

            if (paramName != null)
            {
                throw new ArgumentNullException(
                    paramName,
                    "SyAtLocation must not contain null members.");
            }//if

            return true;
        }

        /// <summary>
        /// The extra int only separates this unvalidated overload from the public one; the
        /// serializer uses it and so skips null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyAtLocation(
            global::Miberia.AnsiSql.AST.   SqlKeyword    at,
            global::Miberia.AnsiSql.AST.SqlExpr   location,
            int __filler)
            : base (0)//ensures that this constructor will not be automatically generated.
        {
            this.At = at;
            this.Location = location;
            
        }//Constructor

        [ExcludeFromCodeCoverage]
        internal SyAtLocation(
            global::Miberia.AnsiSql.AST.   SqlKeyword    at,
            global::Miberia.AnsiSql.AST.SqlExpr   location,
            ref LocationInfo locationInfo) 
            : this(
                 ref locationInfo,
                 MemberValidation(at, location) ? at : null,
                 location)
        { }

        /// <summary>
        /// Same assignment as the filler constructor but keeps source location and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyAtLocation(
             ref LocationInfo locationInfo,
            global::Miberia.AnsiSql.AST.   SqlKeyword    at,
            global::Miberia.AnsiSql.AST.SqlExpr   location)
            : base(ref locationInfo, /*isError*/ false)
        {
            this.At = at;
            this.Location = location;
            
        }//Constructor

        [ExcludeFromCodeCoverage]
        protected SyAtLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// This constructor must be used by the Parser to create an error compound when the input text is invalid syntactically,
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyAtLocation(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error node built from a location only; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyAtLocation(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected SyAtLocation(PlainAtom node)
                : base(node)
        { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.AtLocation; } }

        /// <summary>
        /// Slot order must match SlotCount and the serializer write order: 0 is At, 1 is Location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.At);
                case 1: return slot.Fill(this.Location);
                default: throw new System.ArgumentException("Index out of bounds"); 
            }//switch
        }//GetSlot


        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #region Builder non-inherited implementation

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SyAtLocation, Builder>
        {
            protected override SyAtLocation CreateErrorNode(ref LocationInfo location) { return new SyAtLocation(ref location); }
            protected override SyAtLocation CreateErrorNode(Sequence<PlainAtom> text) { return new SyAtLocation(text); }

            public override Builder CreateBuilder(SyAtLocation node) { return new Builder(node); }
        }//NodeFactory

        /// <summary>
        /// Gets the factory for creating builders that reference this node. 
        /// A unique instance is created if doesn't exist already (singleton pattern).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SyAtLocation, Builder> Factory
        {
            // Lazy creation is not synchronized; concurrent first calls may each create a factory,
            // and the last assignment wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>Copy this <see cref="SyAtLocation"/> with changed members</summary>
        [ExcludeFromCodeCoverage]
        public SyAtLocation Copy(
            global::Miberia.AnsiSql.AST.SqlExpr location = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Always reuses this node's At keyword; only Location can be replaced, and null keeps
            // the current one.
            var newNode = SyEmit.Instance.CreateAtLocation(
this.At,
            location ?? this.Location);

            // Records the copy relation so trackers can map the new node back to this one.
            base.TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }//Copy

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replacer's results for each child, in slot order.
            return SyEmit.Instance.CreateAtLocation(
ctx.Apply(this.At),
ctx.Apply(this.Location));
        }
        #endregion Builder non-inherited implementation


        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal new class Serializer : CompoundSerializer<SyAtLocation>
        {
            public override long Key
            {
                get { return SyAtLocation.uniqueKey; }
            }

            /// <summary>
            /// Write order defines the stream format; CreateObject must read in the same order.
            /// </summary>
            protected override void WriteChildren(SyAtLocation node, SerializerContext ctx)
            {
                ctx.Write(node.At);
                ctx.Write(node.Location);
            }
            
            protected override SyAtLocation CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a stream with null children yields a node
                // with null members.
                return new SyAtLocation(
                    (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                        0);
            }//CreateObject
        }//Serializer
        #endregion

        #region Builder
        //Builder

        /// <summary>The builder for the AST <see cref="SyAtLocation" />. The factory for this builder is <see cref="SyAtLocation.Factory"/>.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyAtLocation>
        {
            #region Constructors and builder factory implementation
            ///<summary>Default constructor</summary>
            public Builder(SyAtLocation origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only Location is carried over because the builder has no At member.
                    this.location.Value = origin.Location;
                    
                }//if
            }//Constructor

            public override int TypeId { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.AtLocation; } }
            #endregion
            
            BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> location = new BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr>();

            /// <summary>Gets or sets the member <see cref="SyAtLocation.Location"/> value for this builder.</summary>
            public global::Miberia.AnsiSql.AST.SqlExpr Location
            {
                get { return this.location.Value; }
                set { this.location.SetValue(
                    value ?? throw new System.ArgumentNullException("value", "Location value can't be null."),
                            this);
                }//set
            }//Location

            /// <summary>Gets the builder to the child <see cref="SyAtLocation.Location"/> member.
            /// <para>To create the child builder if it doesn't exist already, call the <see cref="IBuilderFactory.CreateInstance"/> method.</para></summary>
            public TBuilder GetLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.location);
            }//LocationBuilder

            /// <summary>Sets the builder of the <see cref="SyAtLocation.Location"/> member for this builder.</summary>
            public void SetLocationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                this.location.SetBuilder(builder, this);
            }//LocationBuilder

            
            /// <summary>Gets an auxiliary object that can be used for hooking the member <see cref="Location"/> 
            /// to an out parameter or local variable of a parsing method.
            /// It automatically updates with the <see cref="Build"/> method.</summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetLocationSlot()
            {
                // The proxy refers to the field by ref, so later writes through the proxy reach
                // this builder.
                return CreateMemberProxy<SyAtLocation.Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.location);
            }//GetLocationSlot

            /// <summary>Builds and returns an instance of <see cref="SyAtLocation"/> using the data that has been setup in this <see cref="Builder"/> object.</summary>
            protected override SyAtLocation BuildImpl()
            {
                // With an origin the builder copies it, keeping the origin's At and, for a null
                // location, its Location.
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
location.GetValue(),
trackerTokenSource: this.CopyTrackerToken);
                }

                // Without an origin, SyEmit supplies the At keyword and builder comments are
                // passed on; a null Location becomes a missing-member error.
                try
                {
                return SyEmit.Instance.AtLocation(
                    location.GetValue(), 
this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }//BuildImpl
        }//Builder

        #endregion Builder
    }//SyAtLocation
}//namespace
