/*
 * Models a grant node in the syntax tree built from two keyword children, a TdKeyword in Monitor
 * and a SqlKeyword in Session, which tree walkers see as slots 0 and 1. The internal constructors
 * reject null children through MemberValidation and then chain to protected constructors that only
 * assign fields. The error constructors produce child-less placeholder nodes from a location or
 * from raw text for NodeFactory. Copy and Replace rebuild nodes through TdEmit.Instance, and
 * Builder goes through Copy whenever it has an origin. The nested Serializer writes and reads the
 * two children in one fixed order and rebuilds through the unvalidated filler constructor.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdMonitorSessionGrant <br />
    /// Original Production: MonitorSessionGrant <br />
    ///  <br />
    /// Slot count: 2
    /// </summary>
    public class TdMonitorSessionGrant : TdCompound, ISqlGrant
    {
        // Trying to instantiate a type's static field from a
        // different type's static constructor may cause
        // an InvocationTargetException containing a nested
        // TypeInitializationException.
        //
        // To prevent this, we use a "forced" type initializer
        // to guarantee consistency across the entire codebase.
        private static readonly Nil InitToken =
            TdLanguageServices.InitToken;

        #region Fields

        /// <summary>Original field name = "Monitor"</summary>
        public readonly TdKeyword Monitor;
    
        /// <summary>Original field name = "Session"</summary>
        public readonly SqlKeyword Session;
            
        #endregion

        #region Node constructors

        /// <summary>
        /// Builds a fresh node. The validation call sits inside the ternary because a constructor
        /// initialiser cannot run statements first. MemberValidation either throws or returns true,
        /// so monitor always passes through unchanged, and the trailing 0 selects the filler
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMonitorSessionGrant(TdKeyword monitor, SqlKeyword session)
            : this(MemberValidation(monitor, session)
                ? monitor
                : null,
                   session,
                   0) {}

        /// <summary>
        /// Monitor is checked before Session, so when both are null the exception names "Monitor".
        /// The method returns only when both are non-null, and its bool result lets the check be
        /// embedded in constructor initialisers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword monitor, SqlKeyword session)
        {
            string invalidArgumentName =
                monitor == null ? "Monitor" : 
                session == null ? "Session" :
                null;
                
            if (invalidArgumentName != null)
                throw new ArgumentNullException(
                    invalidArgumentName, 
                    "TdMonitorSessionGrant must not contain null members.");
                
            return true;
        }
        
        /// <summary>
        /// The int parameter is never read. It only gives this overload a signature distinct from
        /// the validating constructor with the same two keyword parameters. Fields are assigned
        /// without a null check, which is the path the Serializer takes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMonitorSessionGrant(TdKeyword monitor, SqlKeyword session, int __filler) : base(0)
        {
            this.Monitor = monitor;
            this.Session = session;

            
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor but keeps the source
        /// position by chaining to the location-taking constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMonitorSessionGrant(TdKeyword monitor, SqlKeyword session, 
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(monitor, session)
                    ? monitor
                    : null, session) {}

        /// <summary>
        /// Passes false as the error flag, so nodes built here count as well-formed. No null check
        /// happens here, so non-null children depend on the caller validating first, as the
        /// internal overload does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMonitorSessionGrant(ref LocationInfo locationInfo, 
            TdKeyword monitor, SqlKeyword session) 
            : base(ref locationInfo, false)
        {
            Monitor = monitor;
            Session = session;
        }

        /// <summary>
        /// Lets subclasses pick the error flag themselves. No children are assigned, so Monitor and
        /// Session stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMonitorSessionGrant(ref LocationInfo locationInfo, 
            bool isError) 
            : base(ref locationInfo, isError) {}

        /// <summary>
        /// Error node built from raw text, returned by NodeFactory's text overload of
        /// CreateErrorNode; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMonitorSessionGrant(Sequence<PlainAtom> text) 
            : base(text) {}
            
        /// <summary>
        /// Location-only error node: true marks it as an error, and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMonitorSessionGrant(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) {}

        /// <summary>
        /// Wraps an existing PlainAtom through the base constructor without setting either child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMonitorSessionGrant(PlainAtom node) : base(node) {}
            
        #endregion

        #region Overrides

        /// <summary>
        /// Type tag; Builder.TypeId reads the same TdConstants member, so the two stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => 
            TdConstants.MonitorSessionGrant;
        
        /// <summary>
        /// Slot 0 maps to Monitor and slot 1 to Session, the same order the Serializer writes them.
        /// Any other index throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Monitor);
                    
            if (index == 1)
                return slot.Fill(Session);
                    
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must agree with the indices GetSlot accepts; raising it without adding a branch there
        /// makes the new index throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
            
        #endregion

        #region Interface members

        #region Factory

        /// <summary>
        /// Supplies this node type's hooks. Both CreateErrorNode overloads return nodes with null
        /// children, and CreateBuilder makes the given node the Builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdMonitorSessionGrant, 
            TdMonitorSessionGrant.Builder>
        {
            protected override TdMonitorSessionGrant CreateErrorNode
                (ref LocationInfo location)
            {
                return new TdMonitorSessionGrant(ref location);
            }
    
            protected override TdMonitorSessionGrant CreateErrorNode
                (Sequence<PlainAtom> text)
            {
                return new TdMonitorSessionGrant(text);
            }
    
            public override TdMonitorSessionGrant.Builder CreateBuilder
                (TdMonitorSessionGrant node)
            {
                return new TdMonitorSessionGrant.Builder(node);
            }
        }
            
        /// <summary>
        /// Stays null until Factory is first read, then holds the cached instance.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Creates NodeFactory on first read and returns the cached instance after that. The new
        /// modifier hides the inherited Factory with one typed for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdMonitorSessionGrant, TdMonitorSessionGrant.Builder> Factory => 
            factory ?? (factory = new NodeFactory());
            
        #endregion

        /// <summary>
        /// Builds a new node from the same Monitor and Session references through TdEmit, then
        /// records the link from this node to the copy with TrackCopy; trackerTokenSource defaults
        /// to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdMonitorSessionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateMonitorSessionGrant(Monitor, Session);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each child passed through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateMonitorSessionGrant(ctx.Apply(Monitor), ctx.Apply(Session));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services =>
            TdLanguageServices.Instance;

        /// <summary>
        /// Exported as an ISerializerDelegate so a MEF composition container can discover it; Key
        /// ties stored data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdMonitorSessionGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Monitor before Session. CreateObject reads in the same order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren
                (TdMonitorSessionGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Monitor);
                ctx.Write(node.Session);
            }

            /// <summary>
            /// Casts each value read back to its field type, so a stream written in another order
            /// or with other types fails with InvalidCastException here. Because the filler
            /// constructor is used, null children read from the stream are not rejected.
            /// </summary>
            protected override TdMonitorSessionGrant CreateObject(SerializerContext ctx)
            {
                var ctx0 = (TdKeyword) ctx.Read();
                var ctx1 = (SqlKeyword) ctx.Read();
                return new TdMonitorSessionGrant(ctx0, ctx1, 0);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key. Each grant node type in these files uses a different
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723623698137;
        
        /// <summary>
        /// Produces a node either from an existing origin or from the builder's collected state;
        /// TypeId matches AstType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdMonitorSessionGrant>
        {
            public Builder(TdMonitorSessionGrant origin = null) 
                : base(origin) {}

            public override int TypeId => 
                TdConstants.MonitorSessionGrant;

            /// <summary>
            /// With an Origin, the result is a tracked copy of it, and Comments are not used.
            /// Otherwise TdEmit builds the node from Comments, and an ArgumentNullException for a
            /// missing child is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdMonitorSessionGrant BuildImpl()
            {   
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.MonitorSessionGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
            
        #endregion

        /// <summary>Original Production Name = "MonitorSessionGrant"
        /// </summary>
        public const string NodeName = "MonitorSessionGrant";
    }
}
