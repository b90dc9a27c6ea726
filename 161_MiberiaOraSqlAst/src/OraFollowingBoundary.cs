/*
 * Represents a window-frame boundary as an immutable syntax tree node with three members: a
 * following value, an And keyword and an end value. Nodes are created by the validating internal
 * constructors, by the serializer or by the nested Builder, and error nodes come from NodeFactory.
 * Tree walkers read the members by slot index 0 to 2, in the same order the serializer writes and
 * reads them. Copy and Replace never change this node; they produce new nodes through
 * OraEmit.Instance. The Builder either copies an origin node or asks OraEmit for a new one.
 */
#pragma warning disable 1591
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraFollowingBoundary : OraCompound
    {
        /// <summary>
        /// Slot 0. It holds one of two alternatives, and its wrapped Value must be non-null when
        /// the node is built through the validating constructors.
        /// </summary>
        public readonly Choice<OraCurrentMember, SqlWindowFrameFollowing> FollowingValue;
        /// <summary>
        /// Slot 1. The Builder has no setter for it, so a node built from an origin keeps the
        /// origin's keyword.
        /// </summary>
        public readonly SqlKeyword And;
        /// <summary>
        /// Slot 2. It follows the same null rule as FollowingValue.
        /// </summary>
        public readonly Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> PrecedingEnd;
        
        public const string NodeName = "FollowingBoundary";


        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key, which identifies this node type to the serialization
        /// framework.
        /// </summary>
        private const long uniqueKey = 639276723780030141L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue, SqlKeyword and, Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd)
        {
            // Checks the members in declaration order and reports only the first null one. For
            // example, if both And and PrecedingEnd are null, the exception names "And". For the
            // Choice members the test is on the wrapped Value, not on the struct itself.
            string failed = followingValue.Value == null ? "FollowingValue" : and == null ? "And" : precedingEnd.Value == null ? "PrecedingEnd" : null;
            if(failed is not null) throw new ArgumentNullException(failed, "OraFollowingBoundary must not contain null members.");
            // Returning true lets the constructor chains call this inside a ternary before
            // delegating. It either throws or lets followingValue through unchanged.
            return true;
        }

        /// <summary>
        /// Validates, then chains to the filler-int overload, which calls base(0) and records no
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraFollowingBoundary(Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue, SqlKeyword and, Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd) : this(MemberValidation(followingValue, and, precedingEnd) ? followingValue : default, and, precedingEnd, 0) { }

        /// <summary>
        /// Runs the same validation, but keeps the source location and passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraFollowingBoundary(Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue, SqlKeyword and, Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(followingValue, and, precedingEnd) ? followingValue : default, and, precedingEnd) { }

        /// <summary>
        /// The unused int only separates this unvalidated overload from the internal one with the
        /// same three members. The serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFollowingBoundary(Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue, SqlKeyword and, Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd, int __filler) : base(0)
        {
            FollowingValue = followingValue;
            And = and;
            PrecedingEnd = precedingEnd;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFollowingBoundary(ref LocationInfo locationInfo, Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue, SqlKeyword and, Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd) : base(ref locationInfo, false)
        {
            FollowingValue = followingValue;
            And = and;
            PrecedingEnd = precedingEnd;
        }

        /// <summary>
        /// General location constructor in which the caller chooses the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFollowingBoundary(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraFollowingBoundary(Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node that carries only a location; it passes isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraFollowingBoundary(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraFollowingBoundary(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.FollowingBoundary;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices follow the slot order: 0 is FollowingValue, 1 is And and 2 is PrecedingEnd.
            // This must stay in step with SlotCount and with the serializer order. Any other index
            // throws ArgumentException.
            switch(index)
            {
                // Choice members fill the slot through their own Fill, while the keyword is cast
                // to Atom and filled directly.
                case 0: return FollowingValue.Fill(ref slot);
                case 1: return slot.Fill((Atom)And);
                case 2: return PrecedingEnd.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<OraFollowingBoundary, Builder> Factory
        {
            get
            {
                // Created lazily on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraFollowingBoundary Copy(Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue = default,Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd = default,global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice argument has Kind ChoiceKind.Null and keeps the current member, so
            // Copy() with no arguments rebuilds the node from all three existing members. And can
            // never be replaced here.
            OraFollowingBoundary result = OraEmit.Instance.CreateFollowingBoundary(followingValue.Kind == ChoiceKind.Null ? FollowingValue : followingValue,And,precedingEnd.Kind == ChoiceKind.Null ? PrecedingEnd : precedingEnd);
            // Links the new node to this one through the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each of the three members through ctx, And included, and rebuilds the node
            // from the results. The keyword can therefore change here, though not through Copy.
            return OraEmit.Instance.CreateFollowingBoundary(ctx.Apply<OraCurrentMember,SqlWindowFrameFollowing>(FollowingValue),ctx.Apply<SqlKeyword>(And),ctx.Apply<SqlWindowFrameFollowing,SqlUnboundedFollowing>(PrecedingEnd));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : global::Zenletia.Common.AST.Factory<OraFollowingBoundary, Builder>
        {
            /// <summary>
            /// Builds an error node that carries only a location.
            /// </summary>
            protected override OraFollowingBoundary CreateErrorNode(ref LocationInfo location)
            {
                return new OraFollowingBoundary(ref location);
            }

            protected override OraFollowingBoundary CreateErrorNode(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraFollowingBoundary(text);
            }

            /// <summary>
            /// The builder is seeded with this node's members, so its BuildImpl takes the Copy
            /// path.
            /// </summary>
            public override Builder CreateBuilder(OraFollowingBoundary node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFollowingBoundary>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraFollowingBoundary node, SerializerContext ctx)
            {
                // The write order FollowingValue, And, PrecedingEnd must match the read order in
                // CreateObject.
                node.FollowingValue.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.And);
                node.PrecedingEnd.Serialize(ctx);
            }

            protected override OraFollowingBoundary CreateObject(SerializerContext ctx)
            {                
                // Arguments are evaluated left to right, so the three members are read back in the
                // order WriteChildren wrote them. The filler overload builds the node without null
                // checks.
                return new OraFollowingBoundary(Choice<OraCurrentMember, SqlWindowFrameFollowing>.Read(ctx),(SqlKeyword)ctx.Read(),Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing>.Read(ctx),0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFollowingBoundary>
        {
            /// <summary>
            /// Each Choice member keeps both a plain value and a lazily created ChoiceBuilder. Once
            /// the builder exists, BuildImpl builds from it instead of from the plain value.
            /// </summary>
            Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue;
            ChoiceBuilder<OraCurrentMember, SqlWindowFrameFollowing> followingValueBuilder;
            Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd;
            ChoiceBuilder<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEndBuilder;
            
            public Builder(OraFollowingBoundary origin = null) : base(origin)
            {
                if(origin != null) {
                    // Copies only the two Choice members. The builder does not keep And; Copy
                    // takes it from the origin.
                    followingValue = origin.FollowingValue; precedingEnd = origin.PrecedingEnd;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.FollowingBoundary; }
            }

            public global::Zenletia.Common.AST.ChoiceBuilder<OraCurrentMember, SqlWindowFrameFollowing> FollowingValueBuilder
            {
                // Created on first access from the current value. Edits made through it take
                // effect only when BuildImpl runs.
                get { return followingValueBuilder ?? (followingValueBuilder = CreateChoiceBuilder<OraCurrentMember, SqlWindowFrameFollowing>(followingValue)); }
            }

            public global::Zenletia.Common.AST.Choice<OraCurrentMember, SqlWindowFrameFollowing> FollowingValue
            {
                get
                {
                    return this.followingValue;
                }
                set
                {
                    // Null is rejected only when the builder has no origin. With an origin, a
                    // null-valued Choice is stored as given.
                    if(Origin == null && value.Value == null) throw new ArgumentNullException("value", "FollowingValue value can't be null.");
                    this.followingValue = value;
                    SetModified();
                    // Dropping the builder makes the value just set win over any earlier edits
                    // made through the builder.
                    this.followingValueBuilder = null;
                }
            }

            public global::Zenletia.Common.AST.ChoiceBuilder<SqlWindowFrameFollowing, SqlUnboundedFollowing> PrecedingEndBuilder
            {
                get { return precedingEndBuilder ?? (precedingEndBuilder = CreateChoiceBuilder<SqlWindowFrameFollowing, SqlUnboundedFollowing>(precedingEnd)); }
            }

            public global::Zenletia.Common.AST.Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> PrecedingEnd
            {
                get
                {
                    return this.precedingEnd;
                }
                set
                {
                    if(Origin == null && value.Value == null) throw new ArgumentNullException("value", "PrecedingEnd value can't be null.");
                    this.precedingEnd = value;
                    SetModified();
                    this.precedingEndBuilder = null;
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraFollowingBoundary BuildImpl()
            {
                // A builder made from an existing node copies that node. A builder made from
                // scratch creates a new node.
                if(Origin !=null)
                {
                    OraFollowingBoundary origin = Origin;
                    // Builds any choice builders and writes the results back into the fields, so
                    // the getters return the built values afterwards. It then copies the origin
                    // with those values.
                    var __followingValue = followingValueBuilder != null ? followingValue = followingValueBuilder.Build() : followingValue;var __precedingEnd = precedingEndBuilder != null ? precedingEnd = precedingEndBuilder.Build() : precedingEnd;
                    return origin.Copy(__followingValue,__precedingEnd,CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, OraEmit creates the node from the two choices and the
                        // builder's comments. No And is passed from here. A missing member's
                        // ArgumentNullException is rethrown through GetMissingMemberException.
                        return OraEmit.Instance.FollowingBoundary(followingValueBuilder != null ? followingValue = followingValueBuilder.Build() : followingValue,precedingEndBuilder != null ? precedingEnd = precedingEndBuilder.Build() : precedingEnd,Comments);
                    }
                    catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }


            
        }
#pragma warning restore 1591
    }
}
