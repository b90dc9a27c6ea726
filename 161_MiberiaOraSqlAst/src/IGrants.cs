/*
 * Defines Oracle syntax tree nodes for three GRANT privilege forms, each made of exactly three
 * keyword children in a fixed order: DROP, ANY, and then INDEX, PROCEDURE or ROLE. All three
 * classes follow one pattern. The internal constructors reject null keywords and then chain to a
 * protected constructor that only stores them. Each serializer writes the children in slot order
 * and reads them back through that unchecked constructor. The builder, factory, Copy and Replace
 * all create nodes through OraEmit.Instance. The index node derives from OraCompound and stores
 * all three keywords itself, while the procedure and role nodes hand DROP and their last keyword
 * to SQL base classes and add only Any.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Stores Drop, Any and Index directly as its own readonly fields, unlike the two classes
    /// below, which inherit part of their state.
    /// </summary>
    public class OraDropAnyIndexGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes drop
        /// through unchanged. Its only purpose is to run the null checks inside the constructor
        /// initializer, before chaining to the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyIndexGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword index
            ) : this(MemberValidation(drop, any, index) ? drop : null, any, index, 0) 
            { }

        /// <summary>
        /// Checks the members in order Drop, Any, Index and throws ArgumentNullException naming the
        /// first null one. If all are present it returns true, which lets it be called from an
        /// initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static 
            bool MemberValidation(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword index
            ) 
        {
            if (drop == null) { throw new ArgumentNullException("Drop", "OraDropAnyIndexGrant must not contain null members."); }
            if (any == null) { throw new ArgumentNullException("Any", "OraDropAnyIndexGrant must not contain null members."); }
            if (index == null) { throw new ArgumentNullException("Index", "OraDropAnyIndexGrant must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The trailing int is ignored and passes no null checks. The serializer and the first
        /// constructor call this overload, and the base is given 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Use semantics require a different argument tuple type than the constructor's.
        protected OraDropAnyIndexGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword index, int __filler) : base (0)
        {
            this.Drop = drop;
            this.Any = any;
            this.Index = index;
        }

        /// <summary>
        /// Runs the same null validation as the first constructor but keeps the parser's source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyIndexGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword index,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, index) ? drop : null, any, index) { }

        /// <summary>
        /// Assigns members without checks; passing false to the base marks the node as a normal,
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyIndexGrant(
            ref LocationInfo locationInfo,
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword index) : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Any = any;
            this.Index = index;
        }

        /// <summary>
        /// Error-node constructors leave Drop, Any and Index null, so code reading these fields on
        /// an error node must expect nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyIndexGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyIndexGrant(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; always marks the node as an error by passing true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyIndexGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// Builds the node from a PlainAtom, leaving the three keyword fields unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyIndexGrant(PlainAtom node) : base(node) { }

        /// <summary>
        /// Type id shared with Builder.TypeId, so the builder and the node report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DropAnyIndexGrant; } }

        /// <summary>
        /// Maps slot 0 to Drop, 1 to Any and 2 to Index, which is the source keyword order and the
        /// serializer's write order. Any other index throws, so SlotCount must stay at 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Index);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Returned as the serializer's Key; each of the three classes here uses a different value
        /// for its own serializer.
        /// </summary>
        const long uniqueKey = 639276723779487104L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without an explicit registration call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropAnyIndexGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or the keywords
            /// would come back in the wrong fields.
            /// </summary>
            protected override void WriteChildren(OraDropAnyIndexGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Index);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the three reads fill Drop, Any and Index in
            /// the order they were written. The filler overload skips validation, so null children
            /// stored in an error node deserialize without throwing.
            /// </summary>
            protected override OraDropAnyIndexGrant CreateObject(SerializerContext ctx)
            {
                return new OraDropAnyIndexGrant(
                (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Creates an OraDropAnyIndexGrant either from an existing node or through the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropAnyIndexGrant>
        {
            public Builder(OraDropAnyIndexGrant origin = null) : base(origin) { }

            public override int TypeId { get { return OraConstants.DropAnyIndexGrant; } }

            protected override OraDropAnyIndexGrant BuildImpl()
            {
                // When the builder was given an origin node, building returns a tracked copy of it
                // and ignores other builder state.
                if(Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try
                {
                    // Otherwise the emitter builds the node from Comments. A missing member
                    // surfaces as ArgumentNullException, which is turned into the builder's
                    // missing-member exception so callers see which part was absent.
                    return OraEmit.Instance.DropAnyIndexGrant(Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Supplies error nodes for a location or raw text and builders for existing nodes, routing
        /// each to the matching constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropAnyIndexGrant, OraDropAnyIndexGrant.Builder>
        {
            protected override OraDropAnyIndexGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDropAnyIndexGrant(ref location);
            }
            protected override OraDropAnyIndexGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDropAnyIndexGrant(text);
            }
            public override OraDropAnyIndexGrant.Builder CreateBuilder(OraDropAnyIndexGrant node)
            {
                return new OraDropAnyIndexGrant.Builder(node);
            }
        }

        /// <summary>
        /// Hides the inherited NodeName constant so this type reports its own name.
        /// </summary>
        public new const string NodeName = "DropAnyIndexGrant";
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropAnyIndexGrant, OraDropAnyIndexGrant.Builder> Factory
        {
            // The factory is created on first access and the same instance is returned afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Hides the base Copy. The copy reuses the same child keyword references through the
        /// emitter, and TrackCopy links it to the source via the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraDropAnyIndexGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateDropAnyIndexGrant(this.Drop, this.Any, this.Index);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply before the node is rebuilt, so replacing any keyword
        /// yields a new node, not an edited one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDropAnyIndexGrant(ctx.Apply(this.Drop), ctx.Apply(this.Any), ctx.Apply(this.Index));
        }

        /// <summary>
        /// These fields are readonly, so once constructed a node's children never change; Copy and
        /// Replace make new nodes instead.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Index;
    }

    /// <summary>
    /// Drop and Procedure live in SqlDropProcedureGrant, and this class adds only Any, which sits
    /// between them in slot order.
    /// </summary>
    public class OraDropAnyProcedureGrant : SqlDropProcedureGrant
    {
        [ExcludeFromCodeCoverage]
        internal OraDropAnyProcedureGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword procedure
            ) : this(MemberValidation(drop, any, procedure) ? drop : null, any, procedure, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static
            bool MemberValidation(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword procedure
            )
        {
            // Same checking order as the index node: Drop, then Any, then Procedure; the first
            // null one is named in the exception.
            if (drop == null) { throw new ArgumentNullException("Drop", "OraDropAnyProcedureGrant must not contain null members."); }
            if (any == null) { throw new ArgumentNullException("Any", "OraDropAnyProcedureGrant must not contain null members."); }
            if (procedure == null) { throw new ArgumentNullException("Procedure", "OraDropAnyProcedureGrant must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The base receives drop and procedure with 0, and Any is assigned here after the base
        /// constructor has run.
        /// </summary>
        [ExcludeFromCodeCoverage]
                                  // Use semantics require a different argument tuple type than the constructor's.
        protected OraDropAnyProcedureGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword procedure, int __filler)
            : base(drop, procedure, 0)
        {
            // Every constructor in this class reads InitToken, which the static constructor sets
            // from OraLanguageServices.InitToken.
            var _ = InitToken;
            Any = any;
        }

        [ExcludeFromCodeCoverage]
        internal OraDropAnyProcedureGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword procedure,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, procedure) ? drop : null, any, procedure) { }

        /// <summary>
        /// Location-carrying unchecked constructor; the base stores location, Drop and Procedure.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyProcedureGrant(
            ref LocationInfo locationInfo,
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword procedure) : base(ref locationInfo, drop, procedure)
        {
            var _ = InitToken;
            Any = any;
        }

        /// <summary>
        /// Error and text constructors set no members, so Any stays null, as do the inherited
        /// keywords unless the base sets them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyProcedureGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyProcedureGrant(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyProcedureGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropAnyProcedureGrant(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DropAnyProcedureGrant; } }

        /// <summary>
        /// The slot order Drop, Any, Procedure mixes inherited fields with the local Any and must
        /// match the serializer below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Procedure);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Serializer key for this node type, distinct from the other two in this file.
        /// </summary>
        const long uniqueKey = 639276723779489956L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropAnyProcedureGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Drop, Any, then Procedure, matching slot indices 0 to 2.
            /// </summary>
            protected override void WriteChildren(OraDropAnyProcedureGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Procedure);
            }
            /// <summary>
            /// Reads back in the same order through the filler constructor, so no validation runs
            /// during deserialization.
            /// </summary>
            protected override OraDropAnyProcedureGrant CreateObject(SerializerContext ctx)
            {
                return new OraDropAnyProcedureGrant(
                (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropAnyProcedureGrant>
        {
            public Builder(OraDropAnyProcedureGrant origin = null) : base(origin) { }

            public override int TypeId { get { return OraConstants.DropAnyProcedureGrant; } }

            /// <summary>
            /// Same flow as the index builder: copy the origin if present, otherwise emit from
            /// Comments and map a missing member to GetMissingMemberException.
            /// </summary>
            protected override OraDropAnyProcedureGrant BuildImpl()
            {
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try
                {
                    return OraEmit.Instance.DropAnyProcedureGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropAnyProcedureGrant, OraDropAnyProcedureGrant.Builder>
        {
            protected override OraDropAnyProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDropAnyProcedureGrant(ref location);
            }
            protected override OraDropAnyProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDropAnyProcedureGrant(text);
            }
            public override OraDropAnyProcedureGrant.Builder CreateBuilder(OraDropAnyProcedureGrant node)
            {
                return new OraDropAnyProcedureGrant.Builder(node);
            }
        }

        public new const string NodeName = "DropAnyProcedureGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Static Nil value, assigned once in the static constructor and read by each instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropAnyProcedureGrant, OraDropAnyProcedureGrant.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Rebuilds through the emitter using both inherited and local children, then records the
        /// copy relationship.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraDropAnyProcedureGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateDropAnyProcedureGrant(this.Drop, this.Any, this.Procedure);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to all three children, including the inherited Drop and
            // Procedure, before rebuilding.
            return OraEmit.Instance.CreateDropAnyProcedureGrant(ctx.Apply(this.Drop), ctx.Apply(this.Any), ctx.Apply(this.Procedure));
        }

        /// <summary>
        /// AfterAttribute places Any after the inherited Drop member, matching slot index 1.
        /// </summary>
        [AfterAttribute("Drop")]
        public readonly SqlKeyword Any;

        /// <summary>
        /// Copies the shared init token from OraLanguageServices when the type is initialized,
        /// before any instance constructor reads it.
        /// </summary>
        static OraDropAnyProcedureGrant() { InitToken = OraLanguageServices.InitToken; }

        /// <summary>
        /// Overrides the inherited services so this node answers with the Oracle language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }


    }

    /// <summary>
    /// Drop and Role come from SqlDropRoleGrant, and this class adds Any between them, mirroring
    /// the procedure node.
    /// </summary>
    public class OraDropAnyRoleGrant : SqlDropRoleGrant
    {
        [ExcludeFromCodeCoverage]
        internal OraDropAnyRoleGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword role
            ) : this(MemberValidation(drop, any, role) ? drop : null, any, role, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static
            bool MemberValidation(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword role
            )
        {
            // Checked in order Drop, Any, Role; the first null member is named in the
            // ArgumentNullException.
            if (drop == null) { throw new ArgumentNullException("Drop", "OraDropAnyRoleGrant must not contain null members."); }
            if (any == null) { throw new ArgumentNullException("Any", "OraDropAnyRoleGrant must not contain null members."); }
            if (role == null) { throw new ArgumentNullException("Role", "OraDropAnyRoleGrant must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The base takes drop and role with 0, and Any is stored afterwards, without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
                                    // Use semantics require a different argument tuple type than the constructor's.
        protected OraDropAnyRoleGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword role, int __filler)
            : base(drop, role, 0)
        {
            var _ = InitToken;
            Any = any;
        }

        [ExcludeFromCodeCoverage]
        internal OraDropAnyRoleGrant(
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword role,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, role) ? drop : null, any, role) { }

        /// <summary>
        /// Location-carrying unchecked constructor; the base gets location, Drop and Role.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyRoleGrant(
            ref LocationInfo locationInfo,
            SqlKeyword drop,
            SqlKeyword any,
            SqlKeyword role) : base(ref locationInfo, drop, role)
        {
            var _ = InitToken;
            Any = any;
        }

        /// <summary>
        /// Error-node constructors leave Any unset, so it reads as null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyRoleGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyRoleGrant(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyRoleGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropAnyRoleGrant(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DropAnyRoleGrant; } }

        /// <summary>
        /// Slot 0 is Drop, 1 is Any and 2 is Role, and any other index throws; SlotCount below must
        /// agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Role);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Serializer key for the role node, distinct from the index and procedure keys.
        /// </summary>
        const long uniqueKey = 639276723779492972L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropAnyRoleGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order Drop, Any, Role must stay in step with the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraDropAnyRoleGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Role);
            }
            /// <summary>
            /// The left-to-right argument evaluation restores the keywords in write order, using
            /// the unchecked filler constructor.
            /// </summary>
            protected override OraDropAnyRoleGrant CreateObject(SerializerContext ctx)
            {
                return new OraDropAnyRoleGrant(
                (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropAnyRoleGrant>
        {
            public Builder(OraDropAnyRoleGrant origin = null) : base(origin) { }

            public override int TypeId { get { return OraConstants.DropAnyRoleGrant; } }

            /// <summary>
            /// Copies the origin when one exists; otherwise it emits from Comments and rethrows a
            /// missing member as the builder's exception.
            /// </summary>
            protected override OraDropAnyRoleGrant BuildImpl()
            {
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try
                {
                    return OraEmit.Instance.DropAnyRoleGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Creates role error nodes from a location or text and wraps existing nodes in builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropAnyRoleGrant, OraDropAnyRoleGrant.Builder>
        {
            protected override OraDropAnyRoleGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDropAnyRoleGrant(ref location);
            }
            protected override OraDropAnyRoleGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDropAnyRoleGrant(text);
            }
            public override OraDropAnyRoleGrant.Builder CreateBuilder(OraDropAnyRoleGrant node)
            {
                return new OraDropAnyRoleGrant.Builder(node);
            }
        }

        public new const string NodeName = "DropAnyRoleGrant";
        private static NodeFactory factory;
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropAnyRoleGrant, OraDropAnyRoleGrant.Builder> Factory
        {
            // Created on first access and reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a fresh node from the current child references and records it with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraDropAnyRoleGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateDropAnyRoleGrant(this.Drop, this.Any, this.Role);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds with each child passed through the replacer context; the original node is left
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDropAnyRoleGrant(ctx.Apply(this.Drop), ctx.Apply(this.Any), ctx.Apply(this.Role));
        }

        /// <summary>
        /// Orders Any after the inherited Drop, matching slot index 1 and the serializer order.
        /// </summary>
        [AfterAttribute("Drop")]
        public readonly SqlKeyword Any;

        /// <summary>
        /// Sets InitToken from OraLanguageServices.InitToken when the type is first initialized.
        /// </summary>
        static OraDropAnyRoleGrant() { InitToken = OraLanguageServices.InitToken; }

        /// <summary>
        /// Reports the Oracle language services for this node instead of the inherited ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }


    }
}
