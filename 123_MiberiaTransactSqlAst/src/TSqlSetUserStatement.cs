/*
 * Represents a T-SQL SETUSER statement: a required SETUSER keyword, followed by an optional
 * user-name expression and optional WITH and NORESET keywords. Only the SETUSER keyword is
 * null-checked; the other three parts are Option values that may be empty. The children are
 * exposed through four slots and serialized in that same order. The nested Builder edits the user
 * name as an expression and WITH and NORESET as nullable flags. Copy or TSqlEmit turns those flags
 * back into keywords when the node is built.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Derives directly from SqlStat rather than from TSqlSetStatement. It supplies its own
    /// language services through Services.
    /// </summary>
    public class TSqlSetUserStatement : SqlStat, ITSqlAst
    {
        public readonly TSqlKeyword Setuser;
        /// <summary>
        /// Empty when no user name follows SETUSER.
        /// </summary>
        public readonly Option<SqlExpr> UserName;
        /// <summary>
        /// Present only when the statement contains the WITH keyword; the same holds for Noreset
        /// and NORESET.
        /// </summary>
        public readonly Option<SqlKeyword> With;
        public readonly Option<TSqlKeyword> Noreset;

        public const string NodeName = "SetUserStatement";

        #region Original constructors

        /// <summary>
        /// Validating constructor. Only setuser is checked, because the other parts are Options
        /// whose emptiness is allowed.
        /// </summary>
        internal TSqlSetUserStatement(TSqlKeyword setuser, Option<SqlExpr> userName, Option<SqlKeyword> with, Option<TSqlKeyword> noreset)
            : this((MemberValidation(setuser)) ? setuser : null, userName, with, noreset, 0)
        {
        }

        private static bool MemberValidation(TSqlKeyword setuser)
        {
            string ex = null;
            if (setuser == null)
            {
                ex = nameof(Setuser);
            }

            if (ex != null)
            {
                throw new System.ArgumentNullException(ex, "TSqlSetUserStatement must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetUserStatement(TSqlKeyword setuser, Option<SqlExpr> userName, Option<SqlKeyword> with, Option<TSqlKeyword> noreset, int __filler)
            : base(0)
        {
            // The discard reads the static InitToken. Its value is taken from
            // TSqlLanguageServices.InitToken by the static constructor, which C# runs before the
            // first instance is created. Every constructor repeats this read.
            _ = InitToken;
            Setuser = setuser;
            UserName = userName;
            With = with;
            Noreset = noreset;
        }

        internal TSqlSetUserStatement(TSqlKeyword setuser, Option<SqlExpr> userName, Option<SqlKeyword> with, Option<TSqlKeyword> noreset, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(setuser)) ? setuser : null, userName, with, noreset)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetUserStatement(ref LocationInfo locationInfo, TSqlKeyword setuser, Option<SqlExpr> userName, Option<SqlKeyword> with, Option<TSqlKeyword> noreset)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Setuser = setuser;
            UserName = userName;
            With = with;
            Noreset = noreset;
        }

        /// <summary>
        /// The constructors from here on build error or placeholder nodes and assign no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetUserStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected TSqlSetUserStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected TSqlSetUserStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetUserStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Node implementation

        protected override int AstType
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return TSqlConstants.SetUserStatement;
            }
        }

        /// <summary>
        /// Slot 0 is filled directly, while slots 1 to 3 hold Options that fill the slot
        /// themselves. Indexes outside 0 to 3 throw ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Setuser);
                case 1:
                    return UserName.Fill(ref slot);
                case 2:
                    return With.Fill(ref slot);
                case 3:
                    return Noreset.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return 4;
            }
        }

        #endregion

        #region Factory implementation

        public static Factory<TSqlSetUserStatement, Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                // Created on first access and cached in the static factory field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetUserStatement, Builder>
        {
            protected override TSqlSetUserStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetUserStatement(ref location);
            }

            protected override TSqlSetUserStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetUserStatement(text);
            }

            public override Builder CreateBuilder(TSqlSetUserStatement node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Static support

        /// <summary>
        /// Assigned once, in the static constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;

        static TSqlSetUserStatement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        #endregion

        #region Whole class copy

        /// <summary>
        /// A null argument keeps the current part, and Setuser is always carried over. For with and
        /// noreset, true inserts the keyword and false removes it. For example, Copy(with: false)
        /// on a node holding a user name, WITH and NORESET keeps the user name and NORESET but
        /// drops WITH.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlSetUserStatement Copy(Option<SqlExpr>? userName = null, bool? with = null, bool? noreset = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlSetUserStatement node = TSqlEmit.Instance.CreateSetUserStatement(Setuser,
                userName ?? UserName,
                with != null ? (with.Value ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With) : Option.Empty) : With,
                noreset != null ? (noreset.Value ? ((Option<TSqlKeyword>)(TSqlKeyword)Keyword.Noreset) : Option.Empty) : Noreset);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, in slot order.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetUserStatement(ctx.Apply(Setuser),
                ctx.Apply(UserName),
                ctx.Apply(With),
                ctx.Apply(Noreset));
        }

        #endregion

        #region LanguageServices

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }
        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetUserStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Each Option writes itself, and CreateObject reads them back in the same order.
            /// </summary>
            protected override void WriteChildren(TSqlSetUserStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Setuser);
                node.UserName.Serialize(ctx);
                node.With.Serialize(ctx);
                node.Noreset.Serialize(ctx);
            }

            protected override TSqlSetUserStatement CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the Setuser value read here is not
                // null-checked.
                return new TSqlSetUserStatement((TSqlKeyword)ctx.Read(),
                    Option<SqlExpr>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<TSqlKeyword>.Read(ctx),
                    0);
            }
        }

        const long uniqueKey = 639276723842588265L;
        #endregion

        #region Semantic Building
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetUserStatement>
        {
            /// <summary>
            /// Copies the user name when the origin has one. WITH and NORESET become true only when
            /// present; otherwise they stay null rather than false.
            /// </summary>
            public Builder(TSqlSetUserStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.UserName.HasValue)
                    {
                        userName.Value = origin.UserName.Value;
                    }
                    if (origin.With.HasValue)
                    {
                        with = origin.With.HasValue;
                    }
                    if (origin.Noreset.HasValue)
                    {
                        noreset = origin.Noreset.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.SetUserStatement;
                }
            }

            #region UserName

            #region Slot updaters

            public TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                         where TNode : SqlExpr
                         where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref userName);
            }

            public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder)
                         where TNode : SqlExpr
            {
                userName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetUserNameSlot()
            {
                // Returns a proxy over the userName field taken by reference, so edits through it
                // change this builder directly.
                return CreateMemberProxy<Builder, SqlExpr>(this, static (Builder builder) => ref builder.userName);
            }

            #endregion

            public SqlExpr UserName
            {
                get
                {
                    return userName.Value;
                }
                set
                {
                    // No null check is made here, because the user name is optional.
                    userName.SetValue(value, this);
                }
            }

            private Member<SqlExpr> userName;

            #endregion

            #region With

            /// <summary>
            /// Null leaves WITH unspecified, so Copy keeps the origin's keyword; false removes the
            /// keyword and true adds it.
            /// </summary>
            public bool? With
            {
                get
                {
                    return with;
                }
                set
                {
                    with = value;
                    SetModified();
                }
            }

            private bool? with;
            #endregion


            #region Noreset

            /// <summary>
            /// Follows the same null, true and false rules as With, applied to NORESET.
            /// </summary>
            public bool? Noreset
            {
                get
                {
                    return noreset;
                }
                set
                {
                    noreset = value;
                    SetModified();
                }
            }

            private bool? noreset;
            #endregion

            /// <summary>
            /// With an origin, the user name is wrapped with Option.New and passed to Copy together
            /// with the flags. A pending builder's result takes precedence over the stored value,
            /// and null flags keep the origin's keywords. Without an origin,
            /// TSqlEmit.SetUserStatement receives the expression, both flags and the comments.
            /// </summary>
            protected override TSqlSetUserStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<SqlExpr>(((userName.Builder?.Build()) ?? userName.Value)),
                        with,
                        noreset,
                        CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.SetUserStatement((userName.Builder?.Build()) ?? userName.Value,
                        with,
                        noreset,
                        Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null required member reported by TSqlEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
