/*
 * Holds a syntax-tree node with one SqlLiteral child, the abort message, and makes it usable as a
 * rollback option of the ANSI SQL tree. Constructors that take a message run MemberValidation
 * first, which throws ArgumentNullException on null, and then chain to protected constructors that
 * store it. The error constructors store no message. The node exposes its one child through slot
 * 0, is rebuilt through TdEmit in Copy and Replace, and round-trips through the exported
 * Serializer. The nested Builder edits it: BuildImpl copies an existing node or creates a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdRollBackLiteral : TdCompound, Miberia.AnsiSql.AST.ISqlRollbackOption
    {
        /// <summary>
        /// The error constructors leave this null, while the internal constructors reject null
        /// before it is stored.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlLiteral AbortMessage;
        public const string NodeName = "RollBackLiteral";
        /// <summary>
        /// Built on first access by the Factory getter and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, which identifies the serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624256634L;
        /// <summary>
        /// Validation runs inside the constructor-chain argument, so a null message throws before
        /// the base constructor runs; the trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage ] internal TdRollBackLiteral (Miberia.AnsiSql.AST.SqlLiteral abortMessage) : this(MemberValidation(abortMessage) ? abortMessage : null , 0) {}
        /// <summary>
        /// Either returns true or throws, so at each call site the conditional always passes the
        /// message through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage ] private static bool MemberValidation(Miberia.AnsiSql.AST.SqlLiteral abortMessage)
        {
            String missingMember = 	abortMessage == null ? "AbortMessage" : null	;
            if (null != missingMember)
            {
                throw new ArgumentNullException(missingMember, "TdRollBackLiteral must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the message without checking it; the Serializer's CreateObject calls this
        /// overload directly with whatever ctx.Read() returns.
        /// </summary>
        [ExcludeFromCodeCoverage ] protected TdRollBackLiteral (Miberia.AnsiSql.AST.SqlLiteral abortMessage, int __filler) : base(0)
        {


            AbortMessage = abortMessage;
        }
        [ExcludeFromCodeCoverage ] internal TdRollBackLiteral (Miberia.AnsiSql.AST.SqlLiteral abortMessage, ref LocationInfo locationInfo) : this(ref locationInfo, 	MemberValidation(abortMessage) ? abortMessage : null	) {}
        [ExcludeFromCodeCoverage ] protected TdRollBackLiteral (ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlLiteral abortMessage) : base(ref locationInfo, false)
        {


            AbortMessage = abortMessage;
        }
        /// <summary>
        /// Error node: nothing is assigned, so AbortMessage stays null.
        /// </summary>
        [ExcludeFromCodeCoverage ] protected TdRollBackLiteral (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {

        }
        [ExcludeFromCodeCoverage ] protected internal TdRollBackLiteral(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage ] protected internal TdRollBackLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage ] protected TdRollBackLiteral(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage ] protected override int AstType
        {
            get { return TdConstants.RollBackLiteral; }
        }
        [ExcludeFromCodeCoverage ] protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
            if (index == 0) return slot.Fill(AbortMessage);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage ] protected override int SlotCount
        {
            get { return 1; }
        }
        [ExcludeFromCodeCoverage ] 
        public static new Factory<TdRollBackLiteral, Builder> Factory 
        {
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A null argument means "keep the current message", so Copy cannot clear it; the new node
        /// is then registered through TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage ] public TdRollBackLiteral Copy(Miberia.AnsiSql.AST.SqlLiteral abortMessage = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TdEmit.Instance.CreateRollBackLiteral(abortMessage == null ? AbortMessage : abortMessage);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage ] protected override Compound Replace (ReplacerContext ctx) {
            // Builds a new node from the replacer's result for the single child.
            return TdEmit.Instance.CreateRollBackLiteral( 
              ctx.Apply(AbortMessage));
        }
        [ExcludeFromCodeCoverage ] private class NodeFactory : Factory<TdRollBackLiteral, Builder>
        {
            protected override TdRollBackLiteral CreateErrorNode(ref LocationInfo location) 
            {
                return new TdRollBackLiteral(ref location);
            }
            protected override TdRollBackLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRollBackLiteral(text);
            }

            public override Builder CreateBuilder(TdRollBackLiteral node)
            {
                return new Builder(node);
            }

        }
        [ExcludeFromCodeCoverage ] [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRollBackLiteral> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdRollBackLiteral node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back in the same position.
                ctx.Write(node.AbortMessage);
            }
            protected override TdRollBackLiteral CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated overload, so a deserialized node gets exactly the value
                // that was read.
                return new TdRollBackLiteral((Miberia.AnsiSql.AST.SqlLiteral) ctx.Read(), 0);
            }

        }
        [ExcludeFromCodeCoverage ]
        public new class Builder : CompoundBuilder<TdRollBackLiteral>
        {
            private Miberia.AnsiSql.AST.SqlLiteral abortMessage;
            /// <summary>
            /// With an origin, the builder starts from its message; without one it starts empty and
            /// a message must be set before building.
            /// </summary>
            public Builder(TdRollBackLiteral origin = null) : base(origin) 
            { 
                if (origin != null) { 
                    abortMessage = origin.AbortMessage; } 
            }


            public override int TypeId { get { return TdConstants.RollBackLiteral; } }


            /// <summary>
            /// Null is rejected only when there is no origin; with an origin, a null passed on to
            /// Copy keeps the origin's message.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlLiteral AbortMessage { get { return abortMessage; } set { if (Origin == null && value == null) { throw new ArgumentNullException("value", "AbortMessage value can't be null."); } abortMessage = value; 
            SetModified(); } }
            protected override TdRollBackLiteral BuildImpl() 
            {
                if (Origin != null) {
                    // When editing an existing node, copies it with the builder's message and its
                    // copy-tracker token.
                    return Origin.Copy(abortMessage, CopyTrackerToken); }
                try 
                {
                    // Any ArgumentNullException raised while creating the node is rethrown as the
                    // exception built by GetMissingMemberException.
                    return TdEmit.Instance.RollBackLiteral(abortMessage);
                }                
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
