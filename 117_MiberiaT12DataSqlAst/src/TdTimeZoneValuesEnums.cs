/*
 * Defines an AST node holding one TdTimeZoneKeywordEnum child, together with its constructors,
 * slot access, copying, serialization and a mutable builder. The internal constructors call
 * MemberValidation to reject a null child and then chain to protected constructors that store it,
 * while the error, text and atom constructors leave the child null. The serializer writes the
 * single child and reads it back through the unvalidated filler constructor. The builder either
 * copies an existing node through Copy or asks TdEmit.Instance for a new one, turning a
 * null-argument failure into a missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using CONTEXT = Zenletia.Common.Serialization.SerializerContext;
using SERIALIZER_DELEGATE = Zenletia.Common.Serialization.ISerializerDelegate;

// This file is auto-generated.
namespace Miberia.T12Data.Sql.Ast
{
    public class TdTimeZoneValuesEnums : TdTimeZoneValues
    {
        public const string NodeName = "TimeZoneValuesEnums";
        /// <summary>
        /// Filled on the first read of Factory and then reused by later reads.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624445612;
        /// <summary>
        /// MemberValidation runs inside the chained this(...) call, so a null child throws before
        /// any base constructor runs. The ternary always forwards timeZoneEnums because validation
        /// either returns true or throws. The 0 only selects the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTimeZoneValuesEnums(TdTimeZoneKeywordEnum timeZoneEnums)
        :
        this(MemberValidation(timeZoneEnums) ? timeZoneEnums : null, /*unused*/ 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdTimeZoneKeywordEnum timeZoneEnums)
        {
            // Produces the name of the first null member, or null when none is null. Only
            // TimeZoneEnums is checked here, so a null argument gives "TimeZoneEnums" as the
            // exception's parameter name.
            string missingMemberName = null
                ?? (Object.ReferenceEquals(timeZoneEnums, null) ? "TimeZoneEnums" : null);
            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "TdTimeZoneValuesEnums must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the child with no null check. Both the validating constructor and
        /// Serializer.CreateObject reach this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeZoneValuesEnums(TdTimeZoneKeywordEnum timeZoneEnums, int /*unused*/ __filler)
        :
        base(/*unused*/ 0)
        {
            this.TimeZoneEnums = timeZoneEnums;
        }

        /// <summary>
        /// Validates like the other internal constructor, but also passes the source location to
        /// the non-error base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTimeZoneValuesEnums(TdTimeZoneKeywordEnum timeZoneEnums, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, MemberValidation(timeZoneEnums) ? timeZoneEnums : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeZoneValuesEnums(ref LocationInfo locationInfo, TdTimeZoneKeywordEnum timeZoneEnums)
        :
        base(ref locationInfo, /* isError */ false)
        {
            this.TimeZoneEnums = timeZoneEnums;
        }

        /// <summary>
        /// Leaves TimeZoneEnums null. The caller chooses whether the node is flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeZoneValuesEnums(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// NodeFactory uses this raw-text form for error nodes. TimeZoneEnums stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTimeZoneValuesEnums(Sequence<PlainAtom> text)
        :
        base(text)
        {
        }

        /// <summary>
        /// Builds a location-only error node with isError true. TimeZoneEnums stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTimeZoneValuesEnums(ref LocationInfo locationInfo)
        :
        base(ref locationInfo, /* isError */ true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeZoneValuesEnums(PlainAtom node)
        :
        base(node)
        {
        }

        /// <summary>
        /// Set only by the constructors that take a timeZoneEnums argument. It is null on error,
        /// text, atom and location-only nodes.
        /// </summary>
        public readonly TdTimeZoneKeywordEnum TimeZoneEnums;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.TimeZoneValuesEnums;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws
            // ArgumentException.
            switch (index)
            {
                case /*TimeZoneEnums*/ 0:
                    return slot.Fill(this.TimeZoneEnums);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdTimeZoneValuesEnums, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTimeZoneValuesEnums Copy(TdTimeZoneKeywordEnum timeZoneEnums = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, so calling Copy() with no arguments
            // reproduces this node's child. The new node comes from TdEmit and is then passed to
            // TrackCopy with the optional token source.
            var result = TdEmit.Instance.CreateTimeZoneValuesEnums(timeZoneEnums == null ? this.TimeZoneEnums : timeZoneEnums);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the single child and creates a fresh node from the
            // result.
            return TdEmit.Instance.CreateTimeZoneValuesEnums(ctx.Apply(this.TimeZoneEnums));
        }

        /// <summary>
        /// Gives the generic Factory the constructors this type uses for error nodes and the
        /// builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTimeZoneValuesEnums, Builder>
        {
            /// <summary>
            /// Creates error AST instance.
            /// </summary>
            protected override TdTimeZoneValuesEnums CreateErrorNode(ref LocationInfo location)
            {
                return new TdTimeZoneValuesEnums(ref location);
            }

            /// <summary>
            /// Creates AST instance with the given text.
            /// </summary>
            protected override TdTimeZoneValuesEnums CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTimeZoneValuesEnums(text);
            }

            /// <summary>
            /// Creates builder.
            /// </summary>
            public override Builder CreateBuilder(TdTimeZoneValuesEnums node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate. WriteChildren and CreateObject must
        /// handle the child in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdTimeZoneValuesEnums>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdTimeZoneValuesEnums node, SerializerContext ctx)
            {
                ctx.Write(node.TimeZoneEnums);
            }

            protected override TdTimeZoneValuesEnums CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a child read back as null is stored without
                // validation.
                return new TdTimeZoneValuesEnums((TdTimeZoneKeywordEnum)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTimeZoneValuesEnums>
        {
            public Builder(TdTimeZoneValuesEnums origin = default(TdTimeZoneValuesEnums))
            :
            base(origin)
            {
                // With an origin, the builder starts from the origin's child, so building without
                // changes yields an equivalent copy.
                if (origin != default(TdTimeZoneValuesEnums))
                {
                    this.timeZoneEnums = origin.TimeZoneEnums;
                }
            }

            /// <summary>
            /// Null until it is set or copied from an origin. Without an origin it must be set
            /// before building, or the build fails.
            /// </summary>
            private /* optional */ TdTimeZoneKeywordEnum timeZoneEnums;

            public override int TypeId
            {
                get
                {
                    return TdConstants.TimeZoneValuesEnums;
                }
            }      

            /// <summary>
            /// Gets or Sets the timeZoneEnums.
            /// </summary>
            public TdTimeZoneKeywordEnum TimeZoneEnums
            {
                get
                {
                    return timeZoneEnums;
                }
                set
                {
                    // Null is accepted only when editing an existing node, because Copy then
                    // treats null as keeping the origin's child.
                    if (this.Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "TimeZoneEnums value can't be null.");
                    timeZoneEnums = value;
                    SetModified();
                }
            }          

            protected override TdTimeZoneValuesEnums BuildImpl()
            {
                // With an origin, the build goes through Copy, so a null field keeps the origin's
                // child.
                if (this.Origin != null)
                    return Origin.Copy(timeZoneEnums, this.CopyTrackerToken);
                try
                {
                    // Without an origin, TdEmit creates the node. Any ArgumentNullException it
                    // raises is replaced by the exception that GetMissingMemberException returns.
                    return TdEmit.Instance.TimeZoneValuesEnums(timeZoneEnums);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
