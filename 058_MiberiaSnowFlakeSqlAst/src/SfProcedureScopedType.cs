/*
 * Models a Snowflake SQL scope-type node made of two optional keywords: a PROCEDURE keyword held
 * here and a SCOPED keyword held by the SfScopeType base. Nodes come from several constructor
 * chains. Plain ones serve parsed input with or without location info, a filler-tagged one serves
 * deserialization, and error and missing-node ones are reached through the lazily created
 * NodeFactory. Traversal reads the children through GetSlot in the order Procedure then Scoped,
 * and the serializer uses that same order. Copy and the Builder treat each keyword as a nullable
 * bool, where null keeps it, true inserts the predefined keyword and false removes it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Represents a  Ast node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SfProcedureScopedType 
        : SfScopeType
  {
        /// <summary>
        /// The name of this element.
        /// This value is used during serialization and should be equal 
        /// to the name of the variable holding this class.
        /// </summary>
        public const string NodeName = "ProcedureScopedType";

        /// <summary>
        /// Optional PROCEDURE keyword, the first child slot; an empty Option means the keyword is
        /// absent.
        /// </summary>
        [Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly Option<SqlKeyword> Procedure;

        private static bool MemberValidation()
        {
            string exception = null;

            if (exception != null)
            {
                throw new ArgumentNullException(exception, "SfProcedureScopedType must not contain null members.");
            }
            return true;
        }
    

        #region Constructors


        /// <summary>
        /// Chains to the filler constructor, so no location info is attached; the 0 only selects
        /// that overload.
        /// </summary>
        internal SfProcedureScopedType(
            Option<SqlKeyword> procedure,
            Option<SfKeyword> scoped)
            : this(procedure,
                   scoped,
                   0)
        {
        }

        /// <summary>
        /// Important: This constructor is used by the SoftCopy and does not initialize all members.
        /// </summary>
        protected SfProcedureScopedType(
            Option<SqlKeyword> procedure,
            Option<SfKeyword> scoped,
            int __filler)
            : base(scoped, 0)
        {
            Procedure = procedure;
        }


        /// <summary>
        /// Reorders the arguments to reach the location-carrying protected constructor, which hands
        /// the location and Scoped to the base.
        /// </summary>
        internal SfProcedureScopedType(
            Option<SqlKeyword> procedure,
            Option<SfKeyword> scoped,
                      ref LocationInfo locationInfo)
            : this(ref locationInfo,
                   procedure,
                   scoped)
        {
        }

       protected SfProcedureScopedType(ref LocationInfo locationInfo,
            Option<SqlKeyword> procedure,
            Option<SfKeyword> scoped)
            : base(ref locationInfo, 
                   scoped)
        {
            Procedure = procedure;
        }

        /// <summary>
        /// Passes only the error flag to the base and leaves Procedure unassigned.
        /// </summary>
        protected SfProcedureScopedType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// To be used only by the Parser class to instantiate error nodes.
        /// Other clients that wish to instantiate error nodes should use a Parser.
        /// </summary>
        protected internal SfProcedureScopedType(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// To be used only by the Parser class to instantiate missing nodes.
        /// Other clients that wish to instantiate missing nodes should use a Parser.
        /// </summary>
        protected internal SfProcedureScopedType(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base without assigning Procedure.
        /// </summary>
        protected SfProcedureScopedType(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Abstract member implementation

        /// <summary>
        /// Identifies this node kind with the same SfConstants value that the Builder's TypeId
        /// returns.
        /// </summary>
        protected override int AstType
        {
            get
            {
                return SfConstants.ProcedureScopedType;
            }
        }

        /// <summary>
        /// Fills the caller's slot with the child at the given position and returns what Fill
        /// returns. Index 0 is Procedure and 1 is Scoped, matching SlotCount of 2. Any other index,
        /// negatives included, throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return Procedure.Fill(ref slot);
            if (index == 1)
                return Scoped.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        #endregion

        #region Factory

        /// <summary>
        /// Built on first access and cached in the static field; the check-then-assign has no lock,
        /// so simultaneous first reads may each build a NodeFactory.
        /// </summary>
        public static Factory<SfProcedureScopedType, SfProcedureScopedType.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Gives the generic factory its node-specific pieces: error nodes built from a location
        /// (the missing-node constructor) or from raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        private class NodeFactory : Factory<SfProcedureScopedType, SfProcedureScopedType.Builder>
        {
            protected override SfProcedureScopedType CreateErrorNode(ref LocationInfo location)
            {
                return new SfProcedureScopedType(
                    ref location);
            }

            protected override SfProcedureScopedType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfProcedureScopedType(text);
            }

            public override SfProcedureScopedType.Builder CreateBuilder(SfProcedureScopedType node)
            {
                return new SfProcedureScopedType.Builder(node);
            }
        }

        private static NodeFactory factory;

        #endregion

        #region Operations

        /// <summary>
        /// Lets SfScopeType-level code change only SCOPED; Procedure is left null here, so Copy
        /// keeps it.
        /// </summary>
        protected override SfScopeType CopyScopeType(bool? scoped, ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(
                scoped: scoped,
                trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Each nullable bool picks its keyword independently: null keeps the current Option, true
        /// inserts the predefined keyword, and false gives an empty Option. For example,
        /// Copy(procedure: false) on a node holding both keywords yields one with only SCOPED. The
        /// result is built through SfEmit and then registered with TrackCopy under the given token
        /// source.
        /// </summary>
        public SfProcedureScopedType Copy(
            bool? procedure = null,
            bool? @scoped = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateProcedureScopedType(
                procedure.HasValue
                    ? (procedure.Value
                        ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Procedure
                        : Option<SqlKeyword>.Empty)
                    : Procedure,
                @scoped.HasValue
                    ? (@scoped.Value
                        ? (SfKeyword)Keyword.Scoped
                        : Option<SfKeyword>.Empty)
                    : Scoped);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    

        /// <summary>
        /// Runs the replacer context over each child and rebuilds the node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateProcedureScopedType(
                procedure: ctx.Apply<SqlKeyword>(Procedure),
                @scoped: ctx.Apply<SfKeyword>(Scoped));
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder :
               CompoundBuilder<SfProcedureScopedType>

        {
            /// <summary>
            /// Null means no change is requested. The constructor sets it to true when the origin
            /// has PROCEDURE.
            /// </summary>
            private bool? procedure;
            /// <summary>
            /// A present keyword on the origin becomes true, so building reinserts the predefined
            /// keyword rather than the origin's own instance. An absent one leaves the flag null,
            /// and Copy then keeps the empty Option.
            /// </summary>
            public Builder(SfProcedureScopedType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Procedure.HasValue)
                        procedure = origin.Procedure.HasValue;
                    if (origin.Scoped.HasValue)
                        scoped = origin.Scoped.HasValue;
                }
            }

            public override int TypeId
            {
                get { return SfConstants.ProcedureScopedType; }
            }

            public bool? Procedure
            {
                get
                {
                    return procedure;
                }
                // Every setter calls SetModified so the base builder records that the flags
                // changed.
                set
                {
                    procedure = value;
                    SetModified();
                }
            }

            private bool? scoped;

            public bool? Scoped
            {
                get
                {
                    return scoped;
                }
                set
                {
                    scoped = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flags go through Copy, so null flags keep the origin's keywords
            /// and the copy is tracked with CopyTrackerToken. Without an origin, a new node is made
            /// from the flags and the builder's comments. An ArgumentNullException from that call
            /// becomes the base's missing-member exception.
            /// </summary>
            protected override SfProcedureScopedType BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(
                        procedure: procedure,
                        @scoped: @scoped,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.ProcedureScopedType(
                        procedure: procedure,
                        @scoped: @scoped,
                        comments: this.Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must
        /// process the children in the same order, Procedure then Scoped.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfProcedureScopedType>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfProcedureScopedType node, SerializerContext ctx)
            {
                node.Procedure.Serialize(ctx);
                node.Scoped.Serialize(ctx);
            }

            /// <summary>
            /// Reads the two Options in write order and uses the filler constructor, so the result
            /// has no location info.
            /// </summary>
            protected override SfProcedureScopedType CreateObject(SerializerContext ctx)
            {
                return new SfProcedureScopedType(
                    Option<SqlKeyword>.Read(ctx),
                    Option<SfKeyword>.Read(ctx),
                    0);
            }
        }

        #endregion
    
    
        #region UniqueKey

        /// <summary>
        /// Reported by the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724022738389L;

        #endregion
    }
}
