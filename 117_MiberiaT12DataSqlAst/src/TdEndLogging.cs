/*
 * Models a parsed END LOGGING statement as an immutable syntax-tree node, storing the leading END
 * keyword and the operations list on top of the logging members kept by TdLoggingBase. The node
 * exposes its ten children through slots in a fixed order (END, LOGGING, DENIALS, WITH, TEXT, ON,
 * operations, FOR CONSTRAINT, BY users, objects), and the copy, replace and serializer code all
 * walk the children in that same order. Changed nodes are never edited in place: Copy, Replace and
 * the nested Builder each produce a new node through TdEmit.Instance. A MEF-exported serializer
 * writes and reads the children, and the Builder lets callers modify or create a node member by
 * member.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Tags the node as a DDL element for the END LOGGING grammar form.
    /// </summary>
    [Category("DDL"), GrammarElement("END LOGGING")]
    public class TdEndLogging : TdLoggingBase
    {
        /// <summary>
        /// The leading END keyword, marked as the first element of the statement.
        /// </summary>
        [First]
        public readonly SqlKeyword End_;
        /// <summary>
        /// Declared to follow the inherited On keyword, matching slot 6 coming right after slot 5
        /// in GetSlot.
        /// </summary>
        [After(nameof(On))]
        public readonly TdOperations Operations;

        public const string NodeName = "EndLogging";

        /// <summary>
        /// Holds the NodeFactory instance; the Factory property creates it on first access and then
        /// reuses it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key to identify this node type among serialized nodes.
        /// </summary>
        private const long uniqueKey = 639276723623788300L;


        /// <summary>
        /// Validating entry point: MemberValidation runs inside the argument list so it can throw
        /// before any base constructor executes, and because it only ever returns true, end_ is
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndLogging(
            SqlKeyword end_,
            TdKeyword logging,
            Option<TdKeyword> denials,
            Option<SqlKeyword> with,
            Option<SqlKeyword> text,
            SqlKeyword on,
            TdOperations operations,
            Option<TdForConstraint> forConstraint,
            Option<TdByUsers> byUsers,
            Option<TdOnLogAccessObjects> objectsLogAccess)
            : this(MemberValidation(end_, logging, on, operations) ? end_ : null,
                   logging,
                   denials,
                   with,
                   text,
                   on,
                   operations,
                   forConstraint,
                   byUsers,
                   objectsLogAccess,
                   0) { }

        /// <summary>
        /// Throws ArgumentNullException for the first null among the four required members; the
        /// optional members are Option values and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword end_, TdKeyword logging, SqlKeyword on, TdOperations operations)
        {
            // Checked in slot order, so when both End_ and On are null the exception names End_.
            var n = end_ == null ? $"{nameof(End_)}" :
                    logging == null ? $"{nameof(Logging)}" :
                    on == null ? $"{nameof(On)}" :
                    operations == null ? $"{nameof(Operations)}" :
                    null; 

            if (n != null)
                throw new ArgumentNullException(n, "TdEndLogging must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor; the trailing int exists only to give it a signature distinct
        /// from the internal overload, and callers pass 0 (the serializer does this too).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEndLogging(
            SqlKeyword end_,
            TdKeyword logging,
            Option<TdKeyword> denials,
            Option<SqlKeyword> with,
            Option<SqlKeyword> text,
            SqlKeyword on,
            TdOperations operations,
            Option<TdForConstraint> forConstraint,
            Option<TdByUsers> byUsers,
            Option<TdOnLogAccessObjects> objectsLogAccess,
            int __filler)
            : base(logging,
                   denials,
                   with,
                   text,
                   on,
                   forConstraint,
                   byUsers,
                   objectsLogAccess,
                   0)
        {
            // Only the two members this class declares are assigned here; all others are passed to
            // TdLoggingBase.
            End_ = end_;
            Operations = operations;
        }

        /// <summary>
        /// Same null checking as the first internal constructor, but it also carries source
        /// location information, which goes to the base class by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndLogging(
            SqlKeyword end_,
            TdKeyword logging,
            Option<TdKeyword> denials,
            Option<SqlKeyword> with,
            Option<SqlKeyword> text,
            SqlKeyword on,
            TdOperations operations,
            Option<TdForConstraint> forConstraint,
            Option<TdByUsers> byUsers,
            Option<TdOnLogAccessObjects> objectsLogAccess,
            ref LocationInfo locationInfo) : this(ref locationInfo,
                                                  MemberValidation(end_, logging, on, operations) ? end_ : null,
                                                  logging,
                                                  denials,
                                                  with,
                                                  text,
                                                  on,
                                                  operations,
                                                  forConstraint,
                                                  byUsers,
                                                  objectsLogAccess)
        {
        }

        /// <summary>
        /// Location-carrying counterpart of the non-validating constructor, with no null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEndLogging(
            ref LocationInfo locationInfo,
            SqlKeyword end_,
            TdKeyword logging,
            Option<TdKeyword> denials,
            Option<SqlKeyword> with,
            Option<SqlKeyword> text,
            SqlKeyword on,
            TdOperations operations,
            Option<TdForConstraint> forConstraint,
            Option<TdByUsers> byUsers,
            Option<TdOnLogAccessObjects> objectsLogAccess)
            : base(ref locationInfo,
                   logging,
                   denials,
                   with,
                   text,
                   on,
                   forConstraint,
                   byUsers,
                   objectsLogAccess)
        {
            End_ = end_;
            Operations = operations;
        }

        /// <summary>
        /// Builds a node that only has a location, with isError chosen by the caller; none of the
        /// members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEndLogging(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {        
        }

        /// <summary>
        /// Error-node form built from raw text atoms; NodeFactory uses it for unparseable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEndLogging(Sequence<PlainAtom> text)
           : base(text)
        {
        }

        /// <summary>
        /// Always passes isError = true, so nodes created through NodeFactory's location path are
        /// marked as errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEndLogging(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdEndLogging(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.EndLogging;

        /// <summary>
        /// Maps a child index (0 to 9) to its member in grammar order; required members fill the
        /// slot directly, while Option members fill it themselves, so an absent option produces
        /// whatever Fill does for an empty option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(End_);
                case 1:
                    return slot.Fill(Logging);
                case 2:
                    return Denials.Fill(ref slot);
                case 3:
                    return With.Fill(ref slot);
                case 4:
                    return Text.Fill(ref slot);
                case 5:
                    return slot.Fill(On);
                case 6:
                    return slot.Fill(Operations);
                case 7:
                    return ForConstraint.Fill(ref slot);
                case 8:
                    return ByUsers.Fill(ref slot);
                case 9:
                    return ObjectsLogAccess.Fill(ref slot);

                // Any index outside 0..9 is rejected; SlotCount tells callers where the range
                // ends.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to stay equal to the number of cases in GetSlot; a new member needs both a case and
        /// an updated count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 10;

        /// <summary>
        /// Shadows the base Factory so callers get a factory typed for TdEndLogging and its
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdEndLogging, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes from a location or from text, plus a Builder pre-filled from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEndLogging, Builder>
        {
            protected override TdEndLogging CreateErrorNode(ref LocationInfo location)
            {
                return new TdEndLogging(ref location);
            }

            protected override TdEndLogging CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEndLogging(text);
            }

            public override Builder CreateBuilder(TdEndLogging node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copy hook used through the base type; it has no operations parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdLoggingBase CopyLoggingBase(
            bool? denials,
            bool? with,
            bool? text,
            Option<TdForConstraint>? forConstraint,
            Option<TdByUsers>? byUsers,
            Option<TdOnLogAccessObjects>? objectsLogAccess,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for operations makes Copy keep the current Operations.
            return Copy(denials, with, text, null, forConstraint, byUsers, objectsLogAccess, trackerTokenSource);
        }

        /// <summary>
        /// Parameters left at null keep the existing child. A bool flag set to true inserts its
        /// keyword and false removes it. An Option? that has a value replaces the child, including
        /// with an empty option, and a non-null operations replaces Operations. End_, Logging and
        /// On are always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdEndLogging Copy(
            bool? denials = default,
            bool? with = default,
            bool? text = default,
            TdOperations operations = null,
            Option<TdForConstraint>? forConstraint = default,
            Option<TdByUsers>? byUsers = default,
            Option<TdOnLogAccessObjects>? objectsLogAccess = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(with: false, text: true) produces a node with no WITH, a TEXT keyword
            // whether or not one was there before, and every other child unchanged.
            var newNode = TdEmit.Instance.CreateEndLogging(
                End_,
                Logging,
                denials.HasValue ? (denials.Value ? (TdKeyword)Keyword.Denials : Option.Empty) : Denials,
                with.HasValue ? (with.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : Option.Empty) : With,
                text.HasValue ? (text.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Text : Option.Empty) : Text,
                On,
                operations ?? Operations,
                forConstraint.HasValue ? forConstraint.Value : ForConstraint,
                byUsers.HasValue ? byUsers.Value : ByUsers,
                objectsLogAccess.HasValue ? objectsLogAccess.Value : ObjectsLogAccess);
            // Registers the new node as a copy of this one under the optional tracker token
            // source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order and builds a fresh node
            // from the results, so any substitution for a child shows up in the returned node.
            return TdEmit.Instance.CreateEndLogging(
                ctx.Apply(End_),
                ctx.Apply(Logging),
                ctx.Apply(Denials),
                ctx.Apply(With),
                ctx.Apply(Text),
                ctx.Apply(On),
                ctx.Apply(Operations),
                ctx.Apply(ForConstraint),
                ctx.Apply(ByUsers),
                ctx.Apply(ObjectsLogAccess));
        }

        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover it without explicit
        /// registration.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdEndLogging>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order has to match the read order in CreateObject exactly; reordering
            /// either side misaligns every later child.
            /// </summary>
            protected override void WriteChildren(TdEndLogging node, SerializerContext ctx)
            {
                ctx.Write(node.End_);
                ctx.Write(node.Logging);
                // Option members serialize themselves, including whether a value is present, which
                // Option<T>.Read consumes on the way back in.
                node.Denials.Serialize(ctx);
                node.With.Serialize(ctx);
                node.Text.Serialize(ctx);
                ctx.Write(node.On);
                ctx.Write(node.Operations);
                node.ForConstraint.Serialize(ctx);
                node.ByUsers.Serialize(ctx);
                node.ObjectsLogAccess.Serialize(ctx);
            }

            protected override TdEndLogging CreateObject(SerializerContext ctx)
            {
                // Passes the 0 filler to reach the protected constructor, so deserialized nodes
                // are not run through MemberValidation.
                return new (
                    (SqlKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    Option<TdKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (TdOperations)ctx.Read(),
                    Option<TdForConstraint>.Read(ctx),
                    Option<TdByUsers>.Read(ctx),
                    Option<TdOnLogAccessObjects>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Mutable builder for TdEndLogging: it either edits an existing node (Origin) or assembles
        /// a new one from its stored state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEndLogging>
        {
            /// <summary>
            /// Tri-state flags for the keyword options: null means keep the origin's keyword, true
            /// means add it, false means drop it, following Copy's rules.
            /// </summary>
            private bool? denials;
            private bool? with;
            private bool? text;
            /// <summary>
            /// Member wrappers can hold either a finished node or a nested builder, and BuildImpl
            /// prefers the builder's result.
            /// </summary>
            private Member<TdOperations> operations;
            private Member<TdForConstraint> forConstraint;
            private Member<TdByUsers> byUsers;
            private Member<TdOnLogAccessObjects> objectsLogAccess;

            public Builder(TdEndLogging origin = null)
                : base(origin)
            {
                // With an origin, the builder starts from that node's state so later setters only
                // change what they touch.
                if (origin != null)
                {
                    // Sets the flag only when the keyword is present, so it becomes true;
                    // otherwise it stays null, which keeps the origin's empty option.
                    if (origin.Denials.HasValue)
                        denials = origin.Denials.HasValue;
                    if (origin.With.HasValue)
                        with = origin.With.HasValue;
                    if (origin.Text.HasValue)
                        text = origin.Text.HasValue;
                    // Operations is required on the node, so it is copied every time rather than
                    // only when present.
                    operations.Value = origin.Operations;
                    if (origin.ForConstraint.HasValue)
                        forConstraint.Value = origin.ForConstraint.Value;
                    if (origin.ByUsers.HasValue)
                        byUsers.Value = origin.ByUsers.Value;
                    if (origin.ObjectsLogAccess.HasValue)
                        objectsLogAccess.Value = origin.ObjectsLogAccess.Value;
                }
            }

            public override int TypeId => TdConstants.EndLogging;

            public bool? Denials
            {
                get => denials;
                // Each setter records the change through SetModified.
                set
                {
                    denials = value;
                    SetModified();
                }
            }

            public bool? With
            {
                get => with;
                set
                {
                    with = value;
                    SetModified();
                }
            }

            public bool? Text
            {
                get => text;
                set
                {
                    text = value;
                    SetModified();
                }
            }

            public TdOperations Operations
            {
                get => operations.Value;
                // Null is rejected here right away instead of surfacing later as a missing member
                // at build time.
                set => operations.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Operations value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the operations member, created through the given
            /// factory; GetBuilder works on the field by reference, so the link is stored in this
            /// builder.
            /// </summary>
            public TBuilder GetOperationsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOperations
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref operations);
            }

            /// <summary>
            /// Attaches an external builder whose Build result BuildImpl uses in place of a stored
            /// Operations value.
            /// </summary>
            public void SetOperationsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdOperations
            {
                operations.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives a proxy that reads and writes the operations field by reference through this
            /// builder.
            /// </summary>
            public MemberProxy<TdOperations> GetOperationsSlot()
            {
                return CreateMemberProxy(this, x => ref x.operations);
            }

            public TdForConstraint ForConstraint
            {
                get => forConstraint.Value;
                // Unlike Operations, null is accepted here, since the member is optional.
                set => forConstraint.SetValue(value, this);
            }

            public TBuilder GetForConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdForConstraint
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref forConstraint);
            }

            public void SetForConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdForConstraint
            {
                forConstraint.SetBuilder(builder, this);
            }

            public MemberProxy<TdForConstraint> GetForConstraintSlot()
            {
                return CreateMemberProxy(this, x => ref x.forConstraint);
            }

            public TdByUsers ByUsers
            {
                get => byUsers.Value;
                set => byUsers.SetValue(value, this);
            }

            public TBuilder GetByUsersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdByUsers
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref byUsers);
            }

            /// <summary>
            /// Convenience overload that uses TdByUsers' own factory.
            /// </summary>
            public TdByUsers.Builder GetByUsersBuilder()
            {
                return GetByUsersBuilder(TdByUsers.Factory);
            }

            public void SetByUsersBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdByUsers
            {
                byUsers.SetBuilder(builder, this);
            }

            public MemberProxy<TdByUsers> GetByUsersSlot()
            {
                return CreateMemberProxy(this, x => ref x.byUsers);
            }

            public TdOnLogAccessObjects ObjectsLogAccess
            {
                get => objectsLogAccess.Value;
                set => objectsLogAccess.SetValue(value, this);
            }

            public TBuilder GetObjectsLogAccessBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOnLogAccessObjects
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref objectsLogAccess);
            }

            /// <summary>
            /// Convenience overload that uses TdOnLogAccessObjects' own factory.
            /// </summary>
            public TdOnLogAccessObjects.Builder GetObjectsLogAccessBuilder()
            {
                return GetObjectsLogAccessBuilder(TdOnLogAccessObjects.Factory);
            }

            public void SetObjectsLogAccessBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdOnLogAccessObjects
            {
                objectsLogAccess.SetBuilder(builder, this);
            }

            public MemberProxy<TdOnLogAccessObjects> GetObjectsLogAccessSlot()
            {
                return CreateMemberProxy(this, x => ref x.objectsLogAccess);
            }

            /// <summary>
            /// Two paths: edit an existing origin through Copy, or create a new node through TdEmit
            /// from the builder's state and comments.
            /// </summary>
            protected override TdEndLogging BuildImpl()
            {
                // On the origin path every optional member is wrapped with Option.New, so Copy
                // always takes the builder's current value for them, even when it matches the
                // origin's, while the null bool flags keep the origin's keywords.
                if (Origin != null)
                    return Origin.Copy(
                        denials,
                        with,
                        text,
                        operations.GetValue(),
                        Option.New(forConstraint.Builder?.Build() ?? forConstraint.Value),
                        Option.New(byUsers.Builder?.Build() ?? byUsers.Value),
                        Option.New(objectsLogAccess.Builder?.Build() ?? objectsLogAccess.Value),
                        CopyTrackerToken);

                // Missing required members surface as ArgumentNullException from node creation, so
                // the call is wrapped to convert that exception.
                try
                {
                    // Only the builder state is passed in, with operations first and comments
                    // last; the END, LOGGING and ON keywords are not supplied by the builder.
                    return TdEmit.Instance.EndLogging(
                        operations.GetValue(),
                        denials,
                        with,
                        text,
                        forConstraint.Builder?.Build() ?? forConstraint.Value,
                        byUsers.Builder?.Build() ?? byUsers.Value,
                        objectsLogAccess.Builder?.Build() ?? objectsLogAccess.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-argument failure into the builder's missing-member exception,
                    // for example when a new node is built without Operations being set.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
