/*
 * Defines the syntax-tree node for a Teradata-style MODIFY USER statement: the MODIFY and USER
 * keywords, a user name, a keyword held as Aas, and three optional trailing parts (first options,
 * a comma and last options). Nodes are immutable; changes go through Copy, Replace or the nested
 * Builder, and each of these produces a new node through TdEmit. The node exposes its seven
 * children through numbered slots. A MEF-exported serializer writes those children and reads them
 * back in the same order. NodeFactory builds error nodes and builders for the shared Factory
 * property.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;

    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    using System.ComponentModel.Composition;

    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [CategoryAttribute("DDL")]
    [GrammarElementAttribute("MODIFY USER")]
    public class TdModifyUser : SqlDataDefinitionLanguage, IT12DataAst
    {
        #region Fields

        /// <summary>
        /// Required keyword; it is reused unchanged by Copy and is not settable on the Builder.
        /// </summary>
        public readonly SqlKeyword Modify;
        public readonly SqlKeyword User;
        public readonly SqlName UserName;
        /// <summary>
        /// Required keyword kept under the name Aas; like Modify and User, Copy reuses it and the
        /// Builder cannot change it.
        /// </summary>
        public readonly SqlKeyword Aas;
        /// <summary>
        /// Optional parts are wrapped in Option, so an absent part is an empty Option rather than
        /// null and still occupies its slot.
        /// </summary>
        public readonly Option<TdModifyUserFirstOptions> FirstOptions;
        public readonly Option<SqlPunctuator> Comma;
        public readonly Option<TdModifyUserLastOptions> LastOptions;
        #endregion

        #region Helping static members and functions

        public const string NodeName = "ModifyUser";

        #region Initialization

        /// <summary>
        /// Reading this static field in each constructor makes sure the class's static
        /// initialization, and with it TdLanguageServices.InitToken, has run before any instance is
        /// filled in.
        /// </summary>
        new private static readonly Nil InitToken = TdLanguageServices.InitToken;
        #endregion

        #region Factory

        new private static NodeFactory factory;
        #endregion

        /// <summary>
        /// Serializer key for this node type; Serializer.Key returns it so that stored data can be
        /// matched back to this class.
        /// </summary>
        private const long uniqueKey = 639276723624427236L;
        #endregion

        #region Constructors/Factories

        #region User given new node constructors

        [ExcludeFromCodeCoverage]
        internal TdModifyUser(SqlKeyword modify, SqlKeyword user, SqlName userName, SqlKeyword aas, Option<TdModifyUserFirstOptions> firstOptions, Option<SqlPunctuator> comma, Option<TdModifyUserLastOptions> lastOptions)
            : this((MemberValidation(modify, user, userName, aas)) ? modify : null, user, userName, aas, firstOptions, comma, lastOptions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword modify, SqlKeyword user, SqlName userName, SqlKeyword aas)
        {
            // Checks in field order and reports only the first null: if both user and aas are
            // null, the exception names User. The optional members are not checked.
            var param = modify == null ? nameof(Modify)
                      : user == null ? nameof(User)
                      : userName == null ? nameof(UserName)
                      : aas == null ? nameof(Aas)
                      : null;
            
            if (param != null)
                throw new ArgumentNullException(param, "TdModifyUser must not contain null members.");
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdModifyUser(SqlKeyword modify, SqlKeyword user, SqlName userName, SqlKeyword aas, Option<TdModifyUserFirstOptions> firstOptions, Option<SqlPunctuator> comma, Option<TdModifyUserLastOptions> lastOptions, int __filler)
            : base(0)
        {
            var init = InitToken;
            this.Modify = modify;
            this.User = user;
            this.UserName = userName;
            this.Aas = aas;
            this.FirstOptions = firstOptions;
            this.Comma = comma;
            this.LastOptions = lastOptions;
        }
        
        #endregion

        #region Full initialization constructors/factories

        [ExcludeFromCodeCoverage]
        internal TdModifyUser(SqlKeyword modify, SqlKeyword user, SqlName userName, SqlKeyword aas, Option<TdModifyUserFirstOptions> firstOptions, Option<SqlPunctuator> comma, Option<TdModifyUserLastOptions> lastOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(modify, user, userName, aas)) ? modify : null, user, userName, aas, firstOptions, comma, lastOptions)
        {            
        }

        [ExcludeFromCodeCoverage]
        protected TdModifyUser(ref LocationInfo locationInfo, SqlKeyword modify, SqlKeyword user, SqlName userName, SqlKeyword aas, Option<TdModifyUserFirstOptions> firstOptions, Option<SqlPunctuator> comma, Option<TdModifyUserLastOptions> lastOptions)
            : base(ref locationInfo, false)
        {
            var init = InitToken;
            this.Modify = modify;
            this.User = user;
            this.UserName = userName;
            this.Aas = aas;
            this.FirstOptions = firstOptions;
            this.Comma = comma;
            this.LastOptions = lastOptions;
        }
        [ExcludeFromCodeCoverage]
        protected TdModifyUser(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var init = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdModifyUser(Sequence<PlainAtom> text)
            : base(text)
        {
            var init = InitToken;
        }
        #endregion

        #region Error constructors
        
        [ExcludeFromCodeCoverage]
        protected internal TdModifyUser(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var init = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected TdModifyUser(PlainAtom node)
            : base(node)
        {
            var init = InitToken;
        }

        #endregion

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.ModifyUser;
            }
        }
        #endregion

        #region Slots

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)Modify);
                case 1: return slot.Fill((Atom)User);
                case 2: return slot.Fill((ICompound)UserName);
                case 3: return slot.Fill((Atom)Aas);
                case 4: return FirstOptions.Fill(ref slot);
                case 5: return Comma.Fill(ref slot);
                case 6: return LastOptions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 7; }
        }
        #endregion

        #region Methods

        [ExcludeFromCodeCoverage]
        public static Factory<TdModifyUser, Builder> Factory
        {
            // Created on first access and cached in the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public TdModifyUser Copy(SqlName userName = null, Option<TdModifyUserFirstOptions>? firstOptions = null, bool? comma = null, Option<TdModifyUserLastOptions>? lastOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateModifyUser(Modify, User, userName ?? UserName, Aas, firstOptions.HasValue ? firstOptions.Value : FirstOptions, comma.HasValue ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : Option.Empty) : Comma, lastOptions.HasValue ? lastOptions.Value : LastOptions);
            // Registers the copy with the tracker source, which may be null, so the copy can be
            // related back to this node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over every child, optional ones included, and rebuilds through
            // TdEmit, which returns a new node rather than changing this one.
            return TdEmit.Instance.CreateModifyUser(ctx.Apply<SqlKeyword>(Modify), ctx.Apply<SqlKeyword>(User), ctx.Apply<SqlName>(UserName), ctx.Apply<SqlKeyword>(Aas), ctx.Apply<TdModifyUserFirstOptions>(FirstOptions), ctx.Apply<SqlPunctuator>(Comma), ctx.Apply<TdModifyUserLastOptions>(LastOptions));
        }
        #endregion

        #region Binding and Visitor support

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }
        #endregion

        #region NodeFactory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdModifyUser, Builder>
        {
            protected override TdModifyUser CreateErrorNode(ref LocationInfo location)
            {
                return new TdModifyUser(ref location);
            }
            protected override TdModifyUser CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdModifyUser(text);
            }
            public override Builder CreateBuilder(TdModifyUser node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdModifyUser>
        {
            /// <summary>
            /// Ties this serializer to the node's uniqueKey.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdModifyUser node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject exactly, because
                // the reader takes values by position.
                ctx.Write(node.Modify);
                ctx.Write(node.User);
                ctx.Write(node.UserName);
                ctx.Write(node.Aas);
                node.FirstOptions.Serialize(ctx);
                node.Comma.Serialize(ctx);
                node.LastOptions.Serialize(ctx);
            }
            protected override TdModifyUser CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads happen in the order they were
                // written. The filler constructor skips null validation on reload.
                TdModifyUser node = new TdModifyUser((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), Option<TdModifyUserFirstOptions>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TdModifyUserLastOptions>.Read(ctx), 0);
                return node;
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdModifyUser>
        {
            /// <summary>
            /// Holds only the parts a caller may change. The keywords come from Origin, or from
            /// TdEmit when there is no origin.
            /// </summary>
            Member<SqlName>                   userName;
            Member<TdModifyUserFirstOptions>  firstOptions;
            /// <summary>
            /// Null means the comma was never set. The constructor sets it to true when the origin
            /// has a comma.
            /// </summary>
            bool?                               comma = null;
            Member<TdModifyUserLastOptions>   lastOptions;

            public Builder(TdModifyUser origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    userName.Value = origin.UserName;
                    if(origin.FirstOptions.HasValue)
                    {
                        firstOptions.Value = origin.FirstOptions.Value;
                    }
                    if (origin.Comma.HasValue)
                    {
                        comma = origin.Comma.HasValue;
                    }
                    if(origin.LastOptions.HasValue)
                    {
                        lastOptions.Value = origin.LastOptions.Value;
                    }
                }
            }

            public override int TypeId { get { return TdConstants.ModifyUser; } }
            /// <summary>
            /// Rejects null, so UserName cannot be cleared once it has been set.
            /// </summary>
            public  SqlName UserName { get { return userName.Value; } set { userName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UserName value can't be null."), this); } }
            public  TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                                where TNode : SqlName 
                                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref userName);
            }

            public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder) 
                            where TNode : SqlName
            {
                userName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetUserNameSlot() { return CreateMemberProxy(this, m => ref m.userName); }
            public  TdModifyUserFirstOptions FirstOptions { get { return firstOptions.Value; } set { firstOptions.SetValue(value, this); } }
            public  TBuilder GetFirstOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                                where TNode : TdModifyUserFirstOptions 
                                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref firstOptions);
            }
            public TdModifyUserFirstOptions.Builder GetFirstOptionsBuilder()
            {
                return GetFirstOptionsBuilder<TdModifyUserFirstOptions, TdModifyUserFirstOptions.Builder>(TdModifyUserFirstOptions.Factory);
            }

            public void SetFirstOptionsBuilder<TNode>(IAstBuilder<TNode> builder) 
                            where TNode : TdModifyUserFirstOptions
            {
                firstOptions.SetBuilder(builder, this);
            }

            public MemberProxy<TdModifyUserFirstOptions> GetFirstOptionsSlot() { return CreateMemberProxy(this, m => ref m.firstOptions); }
            /// <summary>
            /// Assigning Comma also calls SetModified, because a plain bool? is not wrapped in a
            /// Member that tracks changes.
            /// </summary>
            public  bool? Comma { get { return comma; } set { comma = value; SetModified(); } }
            public  TdModifyUserLastOptions LastOptions { get { return lastOptions.Value; } set { lastOptions.SetValue(value, this); } }
            public  TBuilder GetLastOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                                where TNode : TdModifyUserLastOptions 
                                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref lastOptions);
            }
            public TdModifyUserLastOptions.Builder GetLastOptionsBuilder()
            {
                return GetLastOptionsBuilder<TdModifyUserLastOptions, TdModifyUserLastOptions.Builder>(TdModifyUserLastOptions.Factory);
            }

            public void SetLastOptionsBuilder<TNode>(IAstBuilder<TNode> builder) 
                            where TNode : TdModifyUserLastOptions
            {
                lastOptions.SetBuilder(builder, this);
            }

            public MemberProxy<TdModifyUserLastOptions> GetLastOptionsSlot() { return CreateMemberProxy(this, m => ref m.lastOptions); }
            protected override TdModifyUser BuildImpl()
            {
                // With an origin, the change is a Copy, so the origin's keywords are kept. For
                // each option, a nested builder, if present, takes priority over a stored value.
                if(Origin != null)
                    return Origin.Copy(userName: userName.GetValue(), firstOptions: firstOptions.Builder?.Build() ?? firstOptions.Value, comma: comma, lastOptions: lastOptions.Builder?.Build() ?? lastOptions.Value, trackerTokenSource: CopyTrackerToken);
                try
                {
                    // Without an origin, the node is emitted from scratch, and any comments
                    // gathered on the builder are passed along.
                    return TdEmit.Instance.ModifyUser( 
						userName: userName.GetValue()
                      ,firstOptions: firstOptions.Builder?.Build() ?? firstOptions.Value
                      ,comma: comma
                      ,lastOptions: lastOptions.Builder?.Build() ?? lastOptions.Value
                      , comments: Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // A null required member raised during emission is rethrown as a
                    // missing-member error built from the original exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
