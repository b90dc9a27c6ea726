/*
 * An immutable syntax-tree node for a role option made of two keywords and an expression, stored
 * in order as Session, Timeout and Name. The public constructors reject any null child before the
 * protected constructors assign them. The error constructors leave all three children null. Slot
 * access, serialization and Replace walk the children in the same order. Copy and the nested
 * Builder go through RSEmit, and the Builder lets a caller edit only the Name expression, while
 * Session and Timeout come from the origin or from RSEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.RS.Sql.Ast
{

    public class RSSessionTimeoutRoleOption : RSCompound, IPgRoleOption
    {
        #region Data Members

        #region Session: SqlKeyword
        /// <summary>
        /// Holds a SqlKeyword for RSSessionTimeoutRoleOption.Session
        /// </summary>
        public readonly SqlKeyword Session;
        #endregion Session: SqlKeyword
        #region Timeout: RSKeyword
        /// <summary>
        /// Holds a RSKeyword for RSSessionTimeoutRoleOption.Timeout
        /// </summary>
        public readonly RSKeyword Timeout;
        #endregion Timeout: RSKeyword
        #region Name: SqlExpr
        /// <summary>
        /// Holds a SqlExpr for RSSessionTimeoutRoleOption.Name
        /// </summary>
        public readonly SqlExpr Name;
        #endregion Name: SqlExpr

        #endregion Data Members

        public const string NodeName = "SessionTimeoutRoleOption";
        private static NodeFactory factory;

        #region Constructor

        /// <summary>
        /// Validation runs inside the argument list, before the protected constructor body. It
        /// either throws or returns true, so session is always passed on unchanged. The trailing 0
        /// selects the overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSSessionTimeoutRoleOption(SqlKeyword session
            , RSKeyword timeout
            , SqlExpr name
            )
            : this(MemberValidation(session, timeout, name) ? session : null, timeout, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword session
            , RSKeyword timeout
            , SqlExpr name
            )
        {
            // The checks run Session, Timeout, Name in that order, so the first null child is the
            // one named. For example, if both timeout and name are null, the exception names
            // "Timeout".
            var memberName =
                null == session ? "Session" :
                null == timeout ? "Timeout" :
                null == name ? "Name" :
                    null;
            if (null != memberName)
            {
                throw new ArgumentNullException(memberName, "RSSessionTimeoutRoleOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without any null check. The serializer calls this constructor directly, so
        /// children read from a stream skip the check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSSessionTimeoutRoleOption(SqlKeyword session
            , RSKeyword timeout
            , SqlExpr name
            , int __filler
            )
            : base(0)
        {
            this.Session = session;
            this.Timeout = timeout;
            this.Name = name;
        }

        #endregion //Constructor

        #region With Location Initialization

        /// <summary>
        /// The same validation and delegation as the constructor without a location, but the
        /// location is forwarded and the node is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSSessionTimeoutRoleOption(SqlKeyword session, RSKeyword timeout, SqlExpr name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(session, timeout, name) ? session : null, timeout, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSSessionTimeoutRoleOption(ref LocationInfo locationInfo, SqlKeyword session, RSKeyword timeout, SqlExpr name)
            : base(ref locationInfo, false)
        {
            this.Session = session;
            this.Timeout = timeout;
            this.Name = name;
        }

        /// <summary>
        /// The isError flag goes to the base, and all three children are left null whatever the
        /// flag is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSSessionTimeoutRoleOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion //With Location Initialization

        #region Error Constructors

        /// <summary>
        /// Each error constructor leaves Session, Timeout and Name null, so code that reads them
        /// from an error node must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSSessionTimeoutRoleOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSSessionTimeoutRoleOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSSessionTimeoutRoleOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion Error Constructors

        #region Overridden Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.SessionTimeoutRoleOption; }
        }

        /// <summary>
        /// Index 0 is Session, 1 is Timeout and 2 is Name. Any other index throws, so SlotCount has
        /// to stay at 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Session);
                case 1: return slot.Fill(Timeout);
                case 2: return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        #endregion Overridden Methods

        #region Factory
        /// <summary>
        /// Creates the NodeFactory lazily on first access and reuses it after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSSessionTimeoutRoleOption, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        #region class RSSessionTimeoutRoleOptionNodeFactory
        /// <summary>
        /// The factory creates error nodes from a location or from raw text, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<RSSessionTimeoutRoleOption,Builder>
        {
            protected override RSSessionTimeoutRoleOption CreateErrorNode(ref LocationInfo location)
            {
                return new RSSessionTimeoutRoleOption(ref location);
            }

            protected override RSSessionTimeoutRoleOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSSessionTimeoutRoleOption(text);
            }

            public override Builder CreateBuilder(RSSessionTimeoutRoleOption node)
            {
                return new Builder(node);
            }
        }
        #endregion class RSSessionTimeoutRoleOptionNodeFactory
        #endregion Factory

        #region Copy Method

        /// <summary>
        /// Session and Timeout always come from this node. A null name means "keep the current
        /// Name", so Copy cannot clear it. TrackCopy links the new node to this one through the
        /// token source, if one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSSessionTimeoutRoleOption Copy(
            SqlExpr name = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var copy = RSEmit.Instance.CreateSessionTimeoutRoleOption(
                this.Session
                , this.Timeout
                , name ?? this.Name
                );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion //Copy Method

        #region Replace Method

        /// <summary>
        /// Passes each child through the context in slot order and builds a new node from the three
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateSessionTimeoutRoleOption(
                ctx.Apply(Session)
                , ctx.Apply(Timeout)
                , ctx.Apply(Name)
                );
        }
        #endregion Replace Method


        #region Serialization
        #region class RSSessionTimeoutRoleOptionSerializer
        /// <summary>
        /// Exported for composition as an ISerializerDelegate, and Key picks this serializer for
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSSessionTimeoutRoleOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, or the children would be
            /// assigned to the wrong fields.
            /// </summary>
            protected override void WriteChildren(RSSessionTimeoutRoleOption node, SerializerContext ctx)
            {
                ctx.Write(node.Session);
                ctx.Write(node.Timeout);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// The reads are cast in the same order the children were written. A stream in a
            /// different shape fails with an InvalidCastException.
            /// </summary>
            protected override RSSessionTimeoutRoleOption CreateObject(SerializerContext ctx)
            {
                return new RSSessionTimeoutRoleOption(
                    (SqlKeyword)ctx.Read()
                    , (RSKeyword)ctx.Read()
                    , (SqlExpr)ctx.Read()
                    , 0
                );
            }
        }
        #endregion class RSSessionTimeoutRoleOptionSerializer

        /// <summary>
        /// The value that Serializer.Key returns for this node type.
        /// </summary>
        private const long uniqueKey = 639276723832939954L;
        #endregion Serialization

        #region Builder
        /// <summary>
        /// A Builder for the RSSessionTimeoutRoleOption node class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSSessionTimeoutRoleOption>
        {

            #region Members

            #region NameMember
            /// <summary>
            /// Only the Name expression is tracked. Session and Timeout are never set through the
            /// builder.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> name;

            #endregion NameMember

            #endregion Members

            #region Constructor

            /// <summary>
            /// When an origin is given, Name starts with the origin's expression, and BuildImpl
            /// later copies from that origin.
            /// </summary>
            public Builder(RSSessionTimeoutRoleOption origin = null) : base(origin)
            {
                if (null != origin)
                {
                    this.name.Value = origin.Name;
                }
            }
            #endregion Constructor

            #region Properties

            public override int TypeId => RSConstants.SessionTimeoutRoleOption;
            #region NameProp
            public SqlExpr Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Null is rejected here, so a value that has been set is never null.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            #endregion NameProp
            #endregion Properties

            #region Member Methods

            #region NameMethods

            /// <summary>
            /// Gets or creates a nested builder for the Name expression through GetBuilder, so any
            /// SqlExpr subtype can be built in place.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's name field
                // itself and not a copy of it.
                return CreateMemberProxy(this, (Builder builder) => ref builder.name);
            }
            #endregion //NameMethods
            #endregion Member Methods

            #region BuildImpl
            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's Session and Timeout.
            /// Without one, RSEmit builds a fresh node and the builder's Comments are attached.
            /// </summary>
            protected override RSSessionTimeoutRoleOption BuildImpl()
            {
                if (null != this.Origin)
                {
                    return Origin.Copy(
                        this.name.GetValue()
                        , CopyTrackerToken
                        );
                }
                // A missing Name shows up as an ArgumentNullException from RSEmit, and here it is
                // turned into the builder's missing-member exception.
                try
                {
                    return RSEmit.Instance.SessionTimeoutRoleOption(
                        this.name.GetValue()
                        , Comments
                    );
                }
                catch (ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
            #endregion BuildImpl

        }
        #endregion Builder
    }

}
