/*
 * Represents a DDL configuration value whose single child is a refresh-mode keyword,
 * RefreshModeType. The public constructors reject a null child, protected ones store it, and error
 * constructors build placeholders for the NodeFactory. Copy can swap in a new keyword, and a null
 * argument means keep the current one. Replace runs the child through a replacer context. The
 * nested Serializer round-trips the child. The Builder holds an editable RefreshModeType and
 * builds either by copying its origin with that value or through SfEmit when there is no origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.SnowFlake.Sql.Ast
{
    //Auto Generated

    [ExcludeFromCodeCoverage]
    public class SfRefreshModeConfigurationValue : SfDdlConfigurationValue
    {
        /// <summary>
        /// The only child, exposed as slot 0 and written by the serializer.
        /// </summary>
        public readonly SfRefreshModeTypeKeyword RefreshModeType;

        public const string NodeName = "RefreshModeConfigurationValue";

        #region Constructors
        /// <summary>
        /// The null check runs in the argument list of the chained call, so a null keyword throws
        /// before the base constructor is reached.
        /// </summary>
        internal SfRefreshModeConfigurationValue(SfRefreshModeTypeKeyword refreshModeType)
            : this(
                  MemberValidation(refreshModeType) ? refreshModeType : null
                  , 0)
        { }

        /// <summary>
        /// Either returns true or throws ArgumentNullException naming RefreshModeType. A false
        /// result cannot occur.
        /// </summary>
        static bool MemberValidation(SfRefreshModeTypeKeyword refreshModeType)
        {
            string nullName =
                refreshModeType == null ? nameof(RefreshModeType) :

                                   null;

            if (nullName != null)
                throw new ArgumentNullException(nullName, nameof(SfRefreshModeConfigurationValue) + " must not contain null members.");

            return true;
        }
        

        /// <summary>
        /// Stores the keyword unchecked. The int parameter only separates this overload from the
        /// validating one with the same first parameter.
        /// </summary>
        protected SfRefreshModeConfigurationValue(
              SfRefreshModeTypeKeyword refreshModeType
            , int __filler) : base(0)
        {
            this.RefreshModeType = refreshModeType;
        }
        /// <summary>
        /// Validates the child, then records the location and marks the node as not an error.
        /// </summary>
        internal SfRefreshModeConfigurationValue(
              SfRefreshModeTypeKeyword refreshModeType
            , ref LocationInfo locationInfo)
            : this(
                  ref locationInfo
                  , MemberValidation(refreshModeType) ? refreshModeType : null)
        { }

        protected SfRefreshModeConfigurationValue(
              ref LocationInfo locationInfo
            , SfRefreshModeTypeKeyword refreshModeType) : base(ref locationInfo, false)
        {
            this.RefreshModeType = refreshModeType;
        }

        protected SfRefreshModeConfigurationValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from text for NodeFactory. RefreshModeType is not assigned here and
        /// stays null.
        /// </summary>
        protected internal SfRefreshModeConfigurationValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with the error flag set to true and no child stored.
        /// </summary>
        protected internal SfRefreshModeConfigurationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected SfRefreshModeConfigurationValue(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Structure Properties

        protected override int AstType
        {
          get
          {
            return SfConstants.RefreshModeConfigurationValue;
          }
        }
        /// <summary>
        /// Only index 0 is valid, matching SlotCount. Any other index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                 case 0: return slot.Fill(RefreshModeType);


                default:
                    throw new ArgumentException("Index out of bounds");
            }

        }
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #endregion

        #region Factory
        class NodeFactory : Factory<SfRefreshModeConfigurationValue, Builder>
        {

            protected override SfRefreshModeConfigurationValue CreateErrorNode(ref LocationInfo location)
            {
                return new SfRefreshModeConfigurationValue(ref location);
            }

            protected override SfRefreshModeConfigurationValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfRefreshModeConfigurationValue(text);
            }

            public override Builder CreateBuilder(SfRefreshModeConfigurationValue node)
            {
                return new Builder(node);
            }

        }

        static NodeFactory factory;
        /// <summary>
        /// Built on the first read and reused afterwards.
        /// </summary>
        public static Factory<SfRefreshModeConfigurationValue, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// A null refreshModeType keeps the current value. For example, Copy() yields a node with
        /// the same keyword, while Copy(k) yields one holding k. Either way, TrackCopy then records
        /// the copy with the optional token source.
        /// </summary>
        public SfRefreshModeConfigurationValue Copy(
              SfRefreshModeTypeKeyword refreshModeType = null
            , ICopyTrackerTokenSource trackerTokenSource =null)
        {
            var copy = SfEmit.Instance.CreateRefreshModeConfigurationValue((refreshModeType == null) ? RefreshModeType : refreshModeType
            );

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Builds a new node around whatever the context returns for the child. This node itself is
        /// not changed.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateRefreshModeConfigurationValue(
            ctx.Apply(RefreshModeType)
            );
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serializer.Key returns this constant to identify the node type.
        /// </summary>
        const long uniqueKey = 639276724022698781;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfRefreshModeConfigurationValue>
        {
            public override long Key
            {
                get
                {
                    return SfRefreshModeConfigurationValue.uniqueKey;
                }
            }

            protected override void WriteChildren(SfRefreshModeConfigurationValue node, SerializerContext ctx)
            {
                ctx.Write(node.RefreshModeType);

            }

            /// <summary>
            /// Reads the child back in the order WriteChildren wrote it and stores it through the
            /// unchecked constructor.
            /// </summary>
            protected override SfRefreshModeConfigurationValue CreateObject(SerializerContext ctx)
            {
                return new SfRefreshModeConfigurationValue(
                   (SfRefreshModeTypeKeyword)ctx.Read()
                   , 0);
            }

        }

        #endregion

        #region Builder
        /// <summary>
        /// Starts from the origin's keyword when an origin is given, so reading RefreshModeType
        /// before any assignment returns that keyword. Without an origin it starts as null.
        /// </summary>
        public new class Builder : CompoundBuilder<SfRefreshModeConfigurationValue>
        {
            public Builder(SfRefreshModeConfigurationValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    refreshModeType = origin.RefreshModeType;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.RefreshModeConfigurationValue;
                }
            }

        SfRefreshModeTypeKeyword refreshModeType;
        public SfRefreshModeTypeKeyword RefreshModeType
        {
            get { return refreshModeType; }
            // A null value is rejected only when there is no origin. With an origin, null is
            // accepted, and building then falls back to the origin's keyword through Copy. Each
            // accepted assignment calls SetModified.
            set
            {
                if ((Origin == null) && (value == null))
                {
                    throw new ArgumentNullException(nameof(value), "RefreshModeType value can't be null.");
                }
                refreshModeType = value;
                SetModified();
            }
        }


            /// <summary>
            /// With an origin, Copy receives the builder's keyword. If it was set to null, Copy
            /// keeps the origin's value, so origin keyword A plus an assignment of null builds a
            /// node holding A. Without an origin, the keyword goes to SfEmit, and an
            /// ArgumentNullException from it is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfRefreshModeConfigurationValue BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(

                        this.refreshModeType
                        , CopyTrackerToken);

                try
                {

                    return SfEmit.Instance.RefreshModeConfigurationValue(

                        this.refreshModeType
                       );
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
        #endregion

    }

}
