/*
 * Represents a parsed ALTER LOGIN statement as an immutable syntax-tree node with four children in
 * a fixed order: the ALTER keyword, the LOGIN keyword, the login name and the body. Nodes are
 * created by the validating constructors, the nested NodeFactory (error nodes and builders), the
 * Serializer, or by Copy and Replace, which rebuild through TSqlEmit.Instance instead of changing
 * this node. The Builder holds only the name and the body. When a builder starts from an existing
 * node it builds through Copy, so the two keywords come from that origin. GetSlot, WriteChildren
 * and CreateObject all use the same child order, so a change to one must be made in all three.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The boolean arguments of these two attributes are passed as they stand. CodeUnitCategory,
    /// GetName and GetElementKind below are the members this class adds for the interfaces listed
    /// after its base class.
    /// </summary>
    [GrammarElement( "ALTER LOGIN" , true , false )]
    [Category( "DDL" , true , false )]
    
public class TSqlAlterLoginStatement : SqlDataDefinitionLanguage , ITSqlAst , ISqlOutOfScopeTopLevelCodeUnit    , IScriptTopLevelElement {
        #pragma warning disable CA1822 // Mark members as static. They can not be made static because of backward compatibility.

        #region Factory

        /// <summary>
        /// Gives the generic Factory two ways to make an error node: the location overload goes
        /// through the constructor that passes isError true to the base, and the text overload
        /// keeps only the raw atoms. CreateBuilder returns a Builder seeded from the given node, so
        /// building it goes through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterLoginStatement, Builder>
        {
            protected override TSqlAlterLoginStatement
                CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterLoginStatement(ref location);
            }

            protected override TSqlAlterLoginStatement
                CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterLoginStatement(text);
            }

            public override Builder CreateBuilder(TSqlAlterLoginStatement node)
            {
                return new Builder(node);
            }
        }

        #endregion

        public const string NodeName = "AlterLoginStatement";
        /// <summary>
        /// The four child fields are assigned only by the member constructors. Error nodes built
        /// from a location, from text or from a single atom leave all four null, so code that reads
        /// them from an arbitrary instance must allow for null.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly TSqlKeyword Login;
        public readonly SqlName LoginName;
        public readonly ISqlAlterLoginBody Body;
        /// <summary>
        /// Returns the same fixed category string for every instance, whatever the login name or
        /// body holds.
        /// </summary>
        public string CodeUnitCategory => "OUT OF SCOPE";

        /// <summary>
        /// Returns the login name node itself. On an error node this is null because LoginName was
        /// never assigned.
        /// </summary>
        public ISqlName GetName() => LoginName;

        public ElementKind GetElementKind() => ElementKind.AlterLogin;


        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor or any field assignment runs. It either returns true or throws, so
        /// the conditional always forwards alter unchanged. The call then reaches the unchecked
        /// overload through the trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterLoginStatement
            (SqlKeyword alter, TSqlKeyword login, SqlName loginName, ISqlAlterLoginBody body)
            : this(MemberValidation(alter, login, loginName, body) ? alter : null, login, loginName, body, 0)
        {
        }
#pragma warning disable CS8824 // Parameter 'alter' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'login' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'loginName' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'body' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CA1062 // Validate arguments of public methods. Ignore: emitter methods are expected to receive non-null arguments, and return non-null values.
        /// <summary>
        /// Checks the children in declaration order and reports only the first null one as the
        /// exception's ParamName. For example, if login and body are both null, the exception names
        /// "Login" and the later null body is not mentioned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, TSqlKeyword login, SqlName loginName, ISqlAlterLoginBody body)
        {
            var nullMember =
                alter == null ? "Alter" :
                login == null ? "Login" :
                loginName == null ? "LoginName" :
                body == null ? "Body" :
                default(string);
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(TSqlAlterLoginStatement)} must not contain null members.");

            return true;
        }
#pragma warning restore CA1062 // Validate arguments of public methods
#pragma warning restore CS8824 // Parameter 'body' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'loginName' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'login' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'alter' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).

        /// <summary>
        /// This overload skips null checks. Its int parameter only keeps it apart from the
        /// validating internal constructor, which has the same other parameters.
        /// Serializer.CreateObject uses it, so deserialized children are not null-checked here. The
        /// node is created with base(0) and no source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterLoginStatement
            (SqlKeyword alter, TSqlKeyword login, SqlName loginName, ISqlAlterLoginBody body, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure the static constructor has run, which copied
            // TSqlLanguageServices.InitToken into this class.
            var dummy = InitToken;
                        this.Alter = alter;
            this.Login = login;
            this.LoginName = loginName;
            this.Body = body;
        
        }

        /// <summary>
        /// Validates the four children the same way as the location-free overload, then passes the
        /// location on to the unchecked constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterLoginStatement
            (SqlKeyword alter, TSqlKeyword login, SqlName loginName, ISqlAlterLoginBody body,
             ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, login, loginName, body) ? alter : null, login, loginName, body)
        {
        }
#pragma warning disable CS8824 // Parameter 'alter' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'login' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'loginName' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'body' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
        /// <summary>
        /// Passes the location to the base with isError false, marking a well-formed node whose
        /// children are assigned as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterLoginStatement(ref LocationInfo locationInfo,
                                          SqlKeyword alter, TSqlKeyword login, SqlName loginName, ISqlAlterLoginBody body)
            : base( ref locationInfo , false  )
        {
            var dummy = InitToken;
            this.Alter = alter;
            this.Login = login;
            this.LoginName = loginName;
            this.Body = body;
        
        }
#pragma warning restore CS8824 // Parameter 'body' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'loginName' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'login' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'alter' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlAlterLoginStatement to give the parameter a nullable type annotation to get more accurate warnings).
        /// <summary>
        /// Lets a derived type choose the error flag itself. No children are assigned, so all four
        /// fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterLoginStatement( ref LocationInfo locationInfo , bool isError ) : base( ref locationInfo , isError )
        {
            var dummy = InitToken;
        }

        /// <summary>
        /// Builds a node from raw atom text without any children. NodeFactory uses it for its
        /// text-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
            internal TSqlAlterLoginStatement(Sequence<PlainAtom> text)
            : base(text)
        {
                        var dummy = InitToken;
        }        

        /// <summary>
        /// Passes isError true with the location and assigns no children. NodeFactory uses it for
        /// its location-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
            internal TSqlAlterLoginStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo , true)
        {
                        var dummy = InitToken;
        }

        /// <summary>
        /// Wraps a single plain atom in the node, again with all four children left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterLoginStatement(PlainAtom node)
            : base(node)
        {
                        var dummy = InitToken;
        }

        #endregion

        /// <summary>
        /// Uses the same constant as Builder.TypeId, so nodes and their builders report the same
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AlterLoginStatement;

        /// <summary>
        /// Exposes the children by position, 0 to 3 in the order Alter, Login, LoginName, Body.
        /// This matches the Serializer order and the order in which Replace applies its context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Login);
                case 2: return slot.Fill(this.LoginName);
                case 3: return slot.Fill(this.Body);
                // Any index outside 0 to 3, including a negative one, throws instead of returning
                // an empty slot.
                default: throw new ArgumentException( "Index out of bounds" );
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot. Walking indexes 0 to SlotCount-1 reaches each
        /// child exactly once.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// The NodeFactory is created on first access and then reused for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterLoginStatement, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        #region Copy

        /// <summary>
        /// A null argument keeps this node's value, and Alter and Login are always reused. For
        /// example, Copy(body: newBody) yields a node with the same keywords and login name but
        /// newBody. A node is passed for every parameter, so the emitter's own null checks decide
        /// what happens with an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterLoginStatement Copy(SqlName loginName = default , ISqlAlterLoginBody body = default , ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var copy = TSqlEmit.Instance.CreateAlterLoginStatement
                ( this.Alter , this.Login , loginName ?? this.LoginName , body ?? this.Body );
            // Records the link between this node and its copy through the optional tracker token
            // source. The new node is returned whether or not a source was given.
            TrackCopy( copy , trackerTokenSource );
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the context's result for each child, in slot order, instead of
        /// changing this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateAlterLoginStatement
                ( ctx.Apply(this.Alter) , ctx.Apply(this.Login) , ctx.Apply(this.LoginName) , ctx.Apply(this.Body) );
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Collects a new login name and body for a statement. Alter and Login have no builder
        /// members: with an origin they come from it through Copy, and without one they are left to
        /// the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterLoginStatement>
        {
            #region Construction

            /// <summary>
            /// With an origin, the current name and body are preloaded, so setting only one member
            /// still builds a complete copy.
            /// </summary>
            public Builder(TSqlAlterLoginStatement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    loginName.Value = origin.LoginName;
                    body.Value = origin.Body;
                }
            }

            #endregion

            public override int TypeId => TSqlConstants.AlterLoginStatement;

            #region LoginName

            /// <summary>
            /// Member wraps either a finished node value or a nested builder for the login name.
            /// The Get, Set and Slot accessors below all work on this one field.
            /// </summary>
            Member<SqlName> loginName;

            #region Builder

            /// <summary>
            /// Returns a child builder made by the given factory for the login name, through the
            /// base class's GetBuilder on this member.
            /// </summary>
            public TBuilder GetLoginNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref loginName);
            }

            /// <summary>
            /// Attaches an existing builder to the login name member, passing this builder as its
            /// owner.
            /// </summary>
            public void SetLoginNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                loginName.SetBuilder(builder, this);
            }

            #endregion

            #region Slot

            /// <summary>
            /// The static lambda returns the member by reference, so writes through the proxy
            /// change this builder's loginName field directly.
            /// </summary>
            public MemberProxy<SqlName> GetLoginNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.loginName);
            }

            #endregion

            #region Value

            public SqlName LoginName
            {
                get => this.loginName.Value;
                // Null is rejected here. An unset name is reported only when BuildImpl runs.
                set => this.loginName.SetValue(value ?? throw new ArgumentNullException
                    (nameof(value), nameof(LoginName) + " value can't be null."), this);
            }

            #endregion

            #endregion

            #region Body

            /// <summary>
            /// Holds the body value or its nested builder, in the same way loginName does.
            /// </summary>
            Member<ISqlAlterLoginBody> body;

            #region Builder

            /// <summary>
            /// Returns a child builder for the body, limited to reference types that implement
            /// ISqlAlterLoginBody.
            /// </summary>
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlAlterLoginBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref body);
            }

            /// <summary>
            /// Attaches an existing body builder, passing this builder as its owner.
            /// </summary>
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlAlterLoginBody
            {
                body.SetBuilder(builder, this);
            }

            #endregion

            #region Slot

            /// <summary>
            /// Gives reference access to the body member through the same static-lambda pattern as
            /// GetLoginNameSlot.
            /// </summary>
            public MemberProxy<ISqlAlterLoginBody> GetBodySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.body);
            }

            #endregion

            #region Value

            public ISqlAlterLoginBody Body
            {
                get => this.body.Value;
                // Null is rejected here. A missing body is reported only when BuildImpl runs.
                set => this.body.SetValue(value ?? throw new ArgumentNullException
                    (nameof(value), nameof(Body) + " value can't be null."), this);
            }

            #endregion

            #endregion

            /// <summary>
            /// With an origin, the current member values go to Copy together with the copy tracker
            /// token, so the keywords and anything left unchanged come from the origin.
            /// </summary>
            protected override TSqlAlterLoginStatement BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy
                    ( this.loginName.GetValue() , this.body.GetValue() , this.CopyTrackerToken );
                // Without an origin, only the name, the body and the collected comments reach the
                // emitter. An ArgumentNullException from an unset member is turned into the base
                // class's missing-member exception.
                try { return TSqlEmit.Instance.AlterLoginStatement
                    ( this.loginName.GetValue() , this.body.GetValue() , this.Comments ); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        #region Serializer

        /// <summary>
        /// The Export attribute makes this serializer available to the composition catalog as an
        /// ISerializerDelegate, which is how it is found.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterLoginStatement>
        {
            /// <summary>
            /// Returns the uniqueKey constant declared at the end of this class.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in this same order,
            /// so reordering either side would make its casts fail.
            /// </summary>
            protected override void WriteChildren(TSqlAlterLoginStatement node , SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Login);
                ctx.Write(node.LoginName);
                ctx.Write(node.Body);
            }

            protected override TSqlAlterLoginStatement CreateObject(SerializerContext ctx)
            {
                // Each Read is cast in write order, and the trailing 0 picks the unchecked
                // constructor, so no null validation runs.
                return new TSqlAlterLoginStatement
                ( ( SqlKeyword ) ctx.Read() , ( TSqlKeyword ) ctx.Read() , ( SqlName ) ctx.Read() , ( ISqlAlterLoginBody ) ctx.Read() , 0 );
            }
        }

        #endregion

        /// <summary>
        /// Serializer.Key returns this value.
        /// </summary>
        const long uniqueKey = 639276723842005161;
        /// <summary>
        /// Holds the token copied from TSqlLanguageServices in the static constructor. Each
        /// instance constructor reads it.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        #pragma warning restore CA1822 // Mark members as static
/// <summary>
/// Runs once before first use of the type. Reading TSqlLanguageServices.InitToken here also
/// triggers that class's static initialization.
/// </summary>
static TSqlAlterLoginStatement() {
            InitToken = TSqlLanguageServices.InitToken;
        }
    }
}
