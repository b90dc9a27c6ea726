/*
 * An immutable syntax-tree node for a role option made of a keyword and a name. Public
 * construction paths check both children for null and then hand off to protected constructors that
 * only assign, while the error constructors build a node whose children stay null. GetSlot, the
 * serializer and Replace all visit the children in the same order, ExternalId then Name, and that
 * order has to stay aligned. Copy and the nested Builder both create new nodes through RSEmit, and
 * the Builder lets a caller change only Name.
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

    public class RSExternalIdRoleOption : RSCompound, IPgRoleOption
    {
        #region Data Members

        #region ExternalId: RSKeyword
        /// <summary>
        /// Holds a RSKeyword for RSExternalIdRoleOption.ExternalId
        /// </summary>
        public readonly RSKeyword ExternalId;
        #endregion ExternalId: RSKeyword
        #region Name: SqlName
        /// <summary>
        /// Holds a SqlName for RSExternalIdRoleOption.Name
        /// </summary>
        public readonly SqlName Name;
        #endregion Name: SqlName

        #endregion Data Members

        public const string NodeName = "ExternalIdRoleOption";
        private static NodeFactory factory;

        #region Constructor

        /// <summary>
        /// The validation call sits inside the this(...) argument list so that it runs before the
        /// protected constructor body. MemberValidation either throws or returns true, so the
        /// ternary always passes externalId on. The trailing 0 only selects the overload that takes
        /// __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSExternalIdRoleOption(RSKeyword externalId
            , SqlName name
            )
            : this(MemberValidation(externalId, name) ? externalId : null, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword externalId
            , SqlName name
            )
        {
            // The checks run in order, so when both children are null the exception names
            // "ExternalId" and not "Name".
            var memberName =
                null == externalId ? "ExternalId" :
                null == name ? "Name" :
                    null;
            if (null != memberName)
            {
                throw new ArgumentNullException(memberName, "RSExternalIdRoleOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without any null check. The serializer calls this constructor directly, so
        /// children read from a stream are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSExternalIdRoleOption(RSKeyword externalId
            , SqlName name
            , int __filler
            )
            : base(0)
        {
            this.ExternalId = externalId;
            this.Name = name;
        }

        #endregion //Constructor

        #region With Location Initialization

        /// <summary>
        /// Does the same validation as the constructor without a location, but forwards the
        /// location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSExternalIdRoleOption(RSKeyword externalId, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(externalId, name) ? externalId : null, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSExternalIdRoleOption(ref LocationInfo locationInfo, RSKeyword externalId, SqlName name)
            : base(ref locationInfo, false)
        {
            this.ExternalId = externalId;
            this.Name = name;
        }

        /// <summary>
        /// The isError flag goes to the base, and ExternalId and Name are left null whatever the
        /// flag is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSExternalIdRoleOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion //With Location Initialization

        #region Error Constructors

        /// <summary>
        /// Every error constructor leaves ExternalId and Name null, so code that reads them from an
        /// error node must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSExternalIdRoleOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSExternalIdRoleOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSExternalIdRoleOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion Error Constructors

        #region Overridden Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.ExternalIdRoleOption; }
        }

        /// <summary>
        /// Index 0 is ExternalId and index 1 is Name. Any other index throws, so SlotCount has to
        /// stay at 2 to match this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ExternalId);
                case 1: return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion Overridden Methods

        #region Factory
        /// <summary>
        /// Creates the NodeFactory lazily on first access and reuses it after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSExternalIdRoleOption, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        #region class RSExternalIdRoleOptionNodeFactory
        /// <summary>
        /// The factory creates error nodes from a location or from raw text, and it creates
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<RSExternalIdRoleOption,Builder>
        {
            protected override RSExternalIdRoleOption CreateErrorNode(ref LocationInfo location)
            {
                return new RSExternalIdRoleOption(ref location);
            }

            protected override RSExternalIdRoleOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSExternalIdRoleOption(text);
            }

            public override Builder CreateBuilder(RSExternalIdRoleOption node)
            {
                return new Builder(node);
            }
        }
        #endregion class RSExternalIdRoleOptionNodeFactory
        #endregion Factory

        #region Copy Method

        /// <summary>
        /// ExternalId is always kept from this node. A null name means "keep the current Name", so
        /// Copy can never clear Name. TrackCopy then links the new node to this one through the
        /// token source, if one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSExternalIdRoleOption Copy(
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var copy = RSEmit.Instance.CreateExternalIdRoleOption(
                this.ExternalId
                , name ?? this.Name
                );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion //Copy Method

        #region Replace Method

        /// <summary>
        /// Passes each child through the context in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateExternalIdRoleOption(
                ctx.Apply(ExternalId)
                , ctx.Apply(Name)
                );
        }
        #endregion Replace Method


        #region Serialization
        #region class RSExternalIdRoleOptionSerializer
        /// <summary>
        /// Exported for composition as an ISerializerDelegate, and Key picks this serializer for
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSExternalIdRoleOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or the children end
            /// up in the wrong fields.
            /// </summary>
            protected override void WriteChildren(RSExternalIdRoleOption node, SerializerContext ctx)
            {
                ctx.Write(node.ExternalId);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Each Read is cast to the expected child type, so a stream written in a different
            /// order fails with an InvalidCastException.
            /// </summary>
            protected override RSExternalIdRoleOption CreateObject(SerializerContext ctx)
            {
                return new RSExternalIdRoleOption(
                    (RSKeyword)ctx.Read()
                    , (SqlName)ctx.Read()
                    , 0
                );
            }
        }
        #endregion class RSExternalIdRoleOptionSerializer

        /// <summary>
        /// The value that Serializer.Key returns for this node type.
        /// </summary>
        private const long uniqueKey = 639276723832937940L;
        #endregion Serialization

        #region Builder
        /// <summary>
        /// A Builder for the RSExternalIdRoleOption node class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSExternalIdRoleOption>
        {

            #region Members

            #region NameMember
            /// <summary>
            /// Name is the only child the builder tracks, because ExternalId is taken either from
            /// Origin or from RSEmit.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;

            #endregion NameMember

            #endregion Members

            #region Constructor

            /// <summary>
            /// When an origin is given, Name starts with the origin's value, and BuildImpl later
            /// copies from that origin.
            /// </summary>
            public Builder(RSExternalIdRoleOption origin = null) : base(origin)
            {
                if (null != origin)
                {
                    this.name.Value = origin.Name;
                }
            }
            #endregion Constructor

            #region Properties

            public override int TypeId => RSConstants.ExternalIdRoleOption;
            #region NameProp
            public SqlName Name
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
            /// Gets or creates a nested builder for Name through GetBuilder, so Name can be built
            /// in place.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy reaches the name member through a ref-returning lambda, so edits go to
                // this builder's field itself and not to a copy.
                return CreateMemberProxy(this, (Builder builder) => ref builder.name);
            }
            #endregion //NameMethods
            #endregion Member Methods

            #region BuildImpl
            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's ExternalId. Without
            /// one, RSEmit builds a fresh node and the builder's Comments are attached.
            /// </summary>
            protected override RSExternalIdRoleOption BuildImpl()
            {
                if (null != this.Origin)
                {
                    return Origin.Copy(
                        this.name.GetValue()
                        , CopyTrackerToken
                        );
                }
                // A null Name raises an ArgumentNullException inside RSEmit, and here it is turned
                // into the builder's missing-member exception.
                try
                {
                    return RSEmit.Instance.ExternalIdRoleOption(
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
