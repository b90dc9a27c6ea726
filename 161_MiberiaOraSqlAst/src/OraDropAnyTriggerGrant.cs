/*
 * Represents the Oracle DROP ANY TRIGGER privilege as a syntax-tree node that adds an Any keyword
 * between the inherited Drop and Trigger keywords of the plain trigger-drop grant. Its internal
 * constructors refuse null keywords. The filler overload and the error-node overloads store
 * whatever they receive, or nothing, without checking. GetSlot, Serializer.WriteChildren and
 * Serializer.CreateObject all agree on the child order Drop, Any, Trigger. New instances for Copy,
 * Replace and Builder.BuildImpl are all obtained from OraEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
#pragma warning disable CA1200
    /// <summary>
    /// <para>Grammar definition: </para>
    /// <para>DROP ANY TRIGGER</para>
    /// </summary>
    public class OraDropAnyTriggerGrant : SqlDropTriggerGrant
    {
        /// <summary>
        /// Set only by the constructors that take keywords; all error-node constructors leave it
        /// null.
        /// </summary>
        [After("Drop")]
        public readonly SqlKeyword Any;

        public new const string NodeName = "DropAnyTriggerGrant";
        private static readonly Nil InitToken;
        private static OraDropAnyTriggerGrant.NodeFactory factory;
        /// <summary>
        /// Serves as Serializer.Key and marks nodes of this type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723779498627L;

        /// <summary>
        /// Validation happens in the constructor initializer, so a null keyword throws before the
        /// base constructor runs. On success, the ternary simply yields drop.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyTriggerGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword trigger)
          : this(OraDropAnyTriggerGrant.MemberValidation(drop, any, trigger) ? drop : null, any, trigger, 0)
        {
        }

        /// <summary>
        /// Tests drop, any, then trigger and reports only the first null in ArgumentNullException's
        /// parameter name. For example, with all three null, the parameter name is "Drop".
        /// Returning true lets the call be embedded in a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword trigger)
        {
            string str = drop == null ? "Drop" : (any == null ? "Any" : (trigger == null ? "Trigger" : null));
            if (str != null)
                throw new ArgumentNullException(str, "OraDropAnyTriggerGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation entirely. The unused int only separates this signature from the
        /// validating internal one, and deserialization calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyTriggerGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword trigger,
          int __filler)
          : base(drop, trigger, 0)
        {
            Nil initToken = InitToken;
            this.Any = any;
        }

        /// <summary>
        /// Same null check as above, plus the source location handed to the location-aware base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAnyTriggerGrant(
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword trigger,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, OraDropAnyTriggerGrant.MemberValidation(drop, any, trigger) ? drop : null, any, trigger)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAnyTriggerGrant(
          ref LocationInfo locationInfo,
          SqlKeyword drop,
          SqlKeyword any,
          SqlKeyword trigger)
          : base(ref locationInfo, drop, trigger)
        {
            Nil initToken = InitToken;
            this.Any = any;
        }

        /// <summary>
        /// Builds an error node from a location and flag only; Any remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropAnyTriggerGrant(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyTriggerGrant(Sequence<PlainAtom> text)
          : base(text)
        {
            Nil initToken = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag unconditionally, so every node built here is an error
        /// node; NodeFactory calls it for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropAnyTriggerGrant(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAnyTriggerGrant(PlainAtom node)
          : base(node)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropAnyTriggerGrant;

        /// <summary>
        /// Slot 0 is Drop, 1 is Any, 2 is Trigger, following the grammar order. Indices outside 0
        /// to 2 throw ArgumentException, consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Drop);
                case 1:
                    return slot.Fill((Atom)this.Any);
                case 2:
                    return slot.Fill((Atom)this.Trigger);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// A NodeFactory is built the first time this getter runs and is stored in the static field
        /// for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraDropAnyTriggerGrant, OraDropAnyTriggerGrant.Builder> Factory
        {
            get => OraDropAnyTriggerGrant.factory ?? (OraDropAnyTriggerGrant.factory = new OraDropAnyTriggerGrant.NodeFactory());
        }

        /// <summary>
        /// Produces a new node via OraEmit using the same keyword references, then hands it and the
        /// optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropAnyTriggerGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDropAnyTriggerGrant node = OraEmit.Instance.CreateDropAnyTriggerGrant(this.Drop, this.Any, this.Trigger);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each child goes through ctx.Apply, and the results form a new node; this node is not
        /// modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDropAnyTriggerGrant(ctx.Apply<SqlKeyword>(this.Drop), ctx.Apply<SqlKeyword>(this.Any), ctx.Apply<SqlKeyword>(this.Trigger));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Touching OraLanguageServices.InitToken makes that type initialize before this node type
        /// is first used.
        /// </summary>
        static OraDropAnyTriggerGrant() => InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// Supplies the generic factory with error-node creation from a location or from raw text,
        /// and with builders seeded by an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : 
          Zenletia.Common.AST.Factory<OraDropAnyTriggerGrant, OraDropAnyTriggerGrant.Builder>
        {
            protected override OraDropAnyTriggerGrant CreateErrorNode(
              ref LocationInfo location)
            {
                return new OraDropAnyTriggerGrant(ref location);
            }

            protected override OraDropAnyTriggerGrant CreateErrorNode(
              Sequence<PlainAtom> text)
            {
                return new OraDropAnyTriggerGrant(text);
            }

            public override OraDropAnyTriggerGrant.Builder CreateBuilder(
              OraDropAnyTriggerGrant node)
            {
                return new OraDropAnyTriggerGrant.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization machinery can find
        /// it by composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : 
          CompoundSerializer<OraDropAnyTriggerGrant>
        {
            public override long Key => OraDropAnyTriggerGrant.uniqueKey;

            /// <summary>
            /// Drop, Any, Trigger is the order CreateObject reads back, so both methods must change
            /// together.
            /// </summary>
            protected override void WriteChildren(
              OraDropAnyTriggerGrant node,
              SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Trigger);
            }

            protected override OraDropAnyTriggerGrant CreateObject(
              SerializerContext ctx)
            {
                // Left-to-right argument evaluation assigns the three reads to drop, any and
                // trigger in that order. The filler overload performs no null check.
                return new OraDropAnyTriggerGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropAnyTriggerGrant>
        {
            public Builder(OraDropAnyTriggerGrant origin = null)
              : base(origin)
            {
            }

            public override int TypeId => OraConstants.DropAnyTriggerGrant;

            /// <summary>
            /// A builder with an origin returns a copy tagged with CopyTrackerToken. Without one,
            /// it asks OraEmit to build from the comments, and it converts a null-member
            /// ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override OraDropAnyTriggerGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DropAnyTriggerGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
#pragma warning restore CA1200
}
