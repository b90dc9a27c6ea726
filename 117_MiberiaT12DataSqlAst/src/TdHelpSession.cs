/*
 * Builds and carries a syntax-tree node for a help-session statement, made only of a Help keyword
 * and a Session keyword. The internal constructors reject null keywords. The serializer
 * round-trips both keywords in slot order through an unvalidated constructor. Copy and Replace
 * rebuild through TdEmit.Instance. Because the Builder holds no members, building either copies an
 * origin node or asks the emitter for a node from the comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using TypedAst = Zenletia.Common.AST;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Sql.Ast
{
    using SnowFlake.Common.Script.Ast;
    
    public class TdHelpSession : SqlStat, ISqlTopLevelStatement, IT12DataAst
    {
        #region Inner Members
        /// <summary>
        /// The two keywords have different types: Help is a TdKeyword and Session is a SqlKeyword.
        /// Casts in the serializer must follow the same split.
        /// </summary>
        public readonly TdKeyword Help;
        public readonly SqlKeyword Session;
        #endregion

        #region Node
        
        public const string NodeName = "HelpSession";

        static readonly Nil InitToken;

        static TdHelpSession()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation is evaluated in the constructor initializer, so a null keyword throws
        /// before the base constructor runs. When it returns true, help is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpSession(TdKeyword help, SqlKeyword session)
        :
            this(MemberValidation(help, session) ? help : null, session, 0)
        {
        }
        
        /// <summary>
        /// Checks Help before Session. If both are null, the exception's parameter name is "Help".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword help, SqlKeyword session)
        {
            var memberName =
                null == help ? "Help" :
                null == session ? "Session" :
                 null;
            if (null != memberName)
            {
                throw new ArgumentNullException(memberName, "TdHelpSession must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this unvalidated constructor from the validating one. The
        /// serializer calls it with 0, and the children are stored as read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpSession(TdKeyword help, SqlKeyword session, int __filler)
        :
            base(0)
        {
            _ = InitToken;
            this.Help = help;
            this.Session = session;
        }        

        [ExcludeFromCodeCoverage]
        internal TdHelpSession(TdKeyword help, SqlKeyword session, ref LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(help, session) ? help : null, session)
        {
        }

        /// <summary>
        /// A false error flag means this builds a normal node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpSession(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword session)
        :
            base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Help = help;
            this.Session = session;
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpSession(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }        

        [ExcludeFromCodeCoverage]
        protected internal TdHelpSession(Sequence<PlainAtom> text)
        :
            base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The base is told this is an error node, so Help and Session stay null. NodeFactory uses
        /// this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpSession(ref LocationInfo locationInfo)
        :
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpSession(PlainAtom node)
        :
            base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.HelpSession; } }

        /// <summary>
        /// Index 0 is Help and index 1 is Session, matching a SlotCount of 2 and the serializer's
        /// write order. Index 2 or above throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Help);
                case 1: return slot.Fill(this.Session);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion /Node

        #region Factory
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdHelpSession, Builder>
        {
            protected override TdHelpSession CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpSession(ref location);
            }

            protected override TdHelpSession CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpSession(text);
            }
            
            public override Builder CreateBuilder(TdHelpSession node)
            {
                return new Builder(node);
            }
        }
        
        static TdHelpSession.NodeFactory factory;

        /// <summary>
        /// The NodeFactory is created lazily on the first read of this property and reused
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static TypedAst.Factory<TdHelpSession, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

        #region Serializer
        
        /// <summary>
        /// CreateObject reads two children in the same order WriteChildren wrote them and casts
        /// each one. Keeping the two methods aligned is required for round-tripping.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TdHelpSession>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdHelpSession node, SerializerContext ctx)
            {
                ctx.Write(node.Help);
                ctx.Write(node.Session);
            }

            protected override TdHelpSession CreateObject(SerializerContext ctx)
            {
                return new TdHelpSession(
                            (TdKeyword)ctx.Read(),
                            (SqlKeyword)ctx.Read(),
                            0);
            }
        }        
        #endregion

        /// <summary>
        /// Serializer.Key returns this value, which differs from those of the other two node types
        /// here.
        /// </summary>
        const long uniqueKey = 639276723624063076L;

        #region Emition Methods

        /// <summary>
        /// There is nothing to replace, so the copy always reuses both keywords. It is passed to
        /// TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpSession Copy(
                                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copyRes = TdEmit.Instance.CreateHelpSession(
                                                            this.Help,
                                                            this.Session);
            this.TrackCopy(copyRes, trackerTokenSource);
            return copyRes;
        }

        /// <summary>
        /// Both keywords go through ctx.Apply, so a replacer can substitute either one in the
        /// rebuilt node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           return TdEmit.Instance.CreateHelpSession(
                                                    ctx.Apply(this.Help),
                                                    ctx.Apply(this.Session));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        #region Builder
        
        /// <summary>
        /// No member fields exist here, so the builder contributes only its comments and any
        /// origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHelpSession>
        {
            public Builder(TdHelpSession origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return TdConstants.HelpSession; } }
            

            /// <summary>
            /// An origin is copied with its tracker token. Otherwise the emitter builds the node
            /// from the comments alone, and an ArgumentNullException from it is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdHelpSession BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.HelpSession(
                                                    this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
