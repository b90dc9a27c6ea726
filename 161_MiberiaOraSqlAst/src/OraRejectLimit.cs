/*
 * Represents a REJECT LIMIT clause as an OraCompound that holds two keyword children, Reject and
 * then Limit. Validating constructors serve normal creation, an unchecked filler constructor
 * serves the Serializer, and the error-node constructors serve NodeFactory. Slot access, Replace
 * and serialization all keep the Reject-then-Limit order. Copy goes through the virtual
 * CopyRejectLimit, and the Builder either copies its origin or asks OraEmit to build from its
 * comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraRejectLimit : OraCompound
    {
        /// <summary>
        /// Slot 0 and the first serialized value; it is null on error nodes.
        /// </summary>
        public readonly OraKeyword Reject;

        /// <summary>
        /// Slot 1 and the second serialized value; it is null on error nodes.
        /// </summary>
        public readonly SqlKeyword Limit;

        public const string NodeName = "RejectLimit";
        /// <summary>
        /// Serializer key returned by Serializer.Key; reading stored data needs the same value.
        /// </summary>
        private const long uniqueKey = 639276723778657506L;
        #region Initialization
        static NodeFactory factory;
        #region Construction

        /// <summary>
        /// Checks both keywords inside the initializer and throws ArgumentNullException before the
        /// base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRejectLimit(OraKeyword  reject, SqlKeyword  limit)
            : this(MemberValidation(reject, limit) ? reject : null, limit, 0)
        {
            
        }

        /// <summary>
        /// Reject is checked before Limit, so when both are null the exception names Reject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword  reject, SqlKeyword  limit)
        {
            string errorNode = reject == null ? "Reject" : limit == null ? "Limit" :null;
            
            if (errorNode != null)
            {
                throw new ArgumentNullException(errorNode, "OraRejectLimit must not contain null members.");
            }
            
            return true;
        }

        
        /// <summary>
        /// Skips validation; the int only separates the signature, and the Serializer relies on
        /// this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRejectLimit(OraKeyword  reject, SqlKeyword  limit, int __filler)
            : base(0)
        {
            
            Reject = reject;
            Limit = limit;
        }

        /// <summary>
        /// Validates, then forwards to the location-aware constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRejectLimit(OraKeyword  reject, SqlKeyword  limit, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(reject, limit) ? reject : null, limit)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRejectLimit(ref LocationInfo locationInfo, OraKeyword  reject, SqlKeyword  limit)
            : base(ref locationInfo, false)
        {
            
            Reject = reject;
            Limit = limit;
        }



        /// <summary>
        /// Sets no keywords and passes isError straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRejectLimit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRejectLimit(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Error node at a location, with isError true and both keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRejectLimit(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected OraRejectLimit(PlainAtom node)
            : base(node)
        {
            
        }
        #endregion
        #endregion
        #region Tree properties
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.RejectLimit;
            }
        }

        /// <summary>
        /// Index 0 is Reject, 1 is Limit and any other index throws, so this must stay in step with
        /// a SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        
                        return slot.Fill(Reject);
                    }
                case 1:
                    {
                        
                        return slot.Fill(Limit);
                    }
                

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public static Factory<OraRejectLimit,Builder> Factory
        {
            
            get
            {
                return factory ?? (factory = new NodeFactory());
            }

        }
        /// <summary>
        /// Delegates to CopyRejectLimit, so a subclass override also changes what this public Copy
        /// returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #region overload for Copy
        public OraRejectLimit Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyRejectLimit(trackerTokenSource);
        }

        /// <summary>
        /// Passes the current keyword instances to OraEmit and registers the result with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual OraRejectLimit CopyRejectLimit(ICopyTrackerTokenSource trackerTokenSource)
        {
           var newOne = OraEmit.Instance.CreateRejectLimit(Reject, Limit);
           TrackCopy(newOne, trackerTokenSource);
           return newOne;

        }

        /// <summary>
        /// Creates a new node from ctx.Apply on each keyword, Reject first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateRejectLimit(ctx.Apply(Reject), ctx.Apply(Limit));
        }

        #endregion


        /// <summary>
        /// Error nodes come from the location and text constructors and carry no keywords;
        /// CreateBuilder wraps an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraRejectLimit,Builder>
        {
            
            protected override OraRejectLimit CreateErrorNode(ref LocationInfo location)
            {
                return new OraRejectLimit(ref location);
            }

            protected override OraRejectLimit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRejectLimit(text);
            }

            public override Builder CreateBuilder(OraRejectLimit node)
            {
                return new Builder(node);
            }
        }
    }
    partial class OraRejectLimit
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRejectLimit>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraRejectLimit node, SerializerContext ctx)
            {
                ctx.Write(node.Reject);
                ctx.Write(node.Limit);
            }

            /// <summary>
            /// Left-to-right argument evaluation makes the first Read fill Reject and the second
            /// fill Limit, mirroring WriteChildren.
            /// </summary>
            protected override OraRejectLimit CreateObject(SerializerContext ctx)
            {
                
                return new OraRejectLimit((OraKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
            }
        }
        #region Builder Classes
        /// <summary>
        /// Has no keyword properties; BuildImpl works either from the origin node or from Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRejectLimit>
        {
            public Builder(OraRejectLimit origin = null)
                : base(origin)
            {
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.RejectLimit;
                }
            }

            #region Properties
            #endregion

            #region Build
            /// <summary>
            /// An origin is copied through Copy with the builder's tracker token. Without one,
            /// OraEmit builds from Comments alone, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraRejectLimit BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    
                    return OraEmit.Instance.RejectLimit(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion

        }
        #endregion
    }
}
