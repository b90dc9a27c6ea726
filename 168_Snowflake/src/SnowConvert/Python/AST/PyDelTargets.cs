/*
 * Represents the target list of a Python del statement as a syntax node: a comma-separated
 * sequence of PyDelTarget items, followed by an optional PyComma slot. Only the sequence is
 * null-checked on construction, since the comma is an Option value. Serialization writes the
 * sequence and then the option, and reads them back in that order. Copy and the Builder treat the
 * comma as a three-way bool?: null keeps the current comma, true adds one, false removes it. The
 * Builder can hold either a whole sequence or a lazily created SequenceBuilder, and the latter
 * wins when the node is built.
 */
using Zenletia.Common.Tools;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Factory = Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyDelTargets, Snowflake.SnowConvert.Python.AST.PyDelTargets.Builder>;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyDelTargets : PyCompound
    {
        public const string NodeName = "DelTargets";

        /// <summary>
        /// Returns the first target's name, or null when the sequence is empty, because
        /// FirstOrDefault on an empty string array yields null.
        /// </summary>
        public override string GetName()
        {
            return GetNames().FirstOrDefault();
        }

        /// <summary>
        /// Produces one name per target, in sequence order; the separating commas contribute
        /// nothing.
        /// </summary>
        public override string[] GetNames()
        {
            return Target.Select(t => t.GetName()).ToArray();
        }

        /// <summary>
        /// Only the sequence can be null-checked; Option&lt;PyComma&gt; is passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTargets(Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma)
          : this(MemberValidation (target) ? target : null, comma, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (Sequence<PyDelTarget, PyComma> target)
        {
            string foundNull = target == null ? nameof(Target) : null;
            if (foundNull != null)
                throw new ArgumentNullException(foundNull, "PyDelTargets must not contain null members.");

            return true;
        }

        /// <summary>
        /// The __filler argument is never read; it only tells this unchecked constructor apart from
        /// the internal overload with the same member types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDelTargets(Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma, int __filler)
          : base(0)
        {
            Target = target;
            Comma = comma;
        }

        public readonly Sequence<PyDelTarget, PyComma> Target;
        public readonly Option<PyComma> Comma;

        [ExcludeFromCodeCoverage]
        internal PyDelTargets(Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation (target) ? target : null, comma) { }

        /// <summary>
        /// Keeps the supplied location and marks the node as not an error. Validation has already
        /// run in the internal overload that chains here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDelTargets(ref LocationInfo locationInfo, Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma)
          : base(ref locationInfo, false)
        {
            Target = target;
            Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyDelTargets(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-node constructors leave Target null and Comma at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDelTargets(Sequence<PlainAtom> text)
          : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyDelTargets(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyDelTargets(PlainAtom node)
          : base (node) { }

        private static Factory282 factory;

        /// <summary>
        /// Returned as the Serializer's Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 638309936253138770L;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.DelTargets;
            }
        }

        /// <summary>
        /// Index 0 lets the sequence fill the slot with its items and separators. Index 1 fills it
        /// from the optional comma. Both must stay in step with SlotCount, which is 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Target.Fill(ref slot);
                case 1:
                    return Comma.Fill(ref slot);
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

        [ExcludeFromCodeCoverage]
        private class Factory282 : Factory
        {
            protected override PyDelTargets CreateErrorNode(ref LocationInfo location)
            {
                return new PyDelTargets(ref location);
            }

            protected override PyDelTargets CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDelTargets(text);
            }

            public override PyDelTargets.Builder CreateBuilder(PyDelTargets node)
            {
                return new PyDelTargets.Builder(node);
            }
        }
        /// <summary>
        /// Creates the factory on first access, then reuses the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory
        {
            get
            {
                return factory ?? (factory = new Factory282());
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyDelTargets>
        {
            public override long Key
            {
                get
                {
                    return PyDelTargets.uniqueKey;
                }
            }

            /// <summary>
            /// Written as sequence then option; CreateObject reads Sequence.Read and then
            /// Option.Read, so the two orders must match.
            /// </summary>
            protected override void WriteChildren(PyDelTargets node, SerializerContext ctx)
            {
                node.Target.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override PyDelTargets CreateObject(SerializerContext ctx)
            {
                return new PyDelTargets(Sequence<PyDelTarget, PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The comma argument has three states. Null keeps this.Comma, true builds a fresh comma
        /// with PyEmit.Instance.Comma(default), and false gives Option.Empty. For example,
        /// Copy(comma: false) on "del a, b," yields targets a, b with no trailing comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTargets Copy(Sequence<PyDelTarget, PyComma> target = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDelTargets reuseOrCreate = PyEmit.Instance.CreateDelTargets(target ?? this.Target, comma.HasValue ? comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma(default) : Option.Empty : this.Comma);
            TrackCopy(reuseOrCreate, trackerTokenSource);
            return reuseOrCreate;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateDelTargets(ctx.Apply<PyDelTarget, PyComma>(this.Target), ctx.Apply<PyComma>(this.Comma));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDelTargets>
        {
            /// <summary>
            /// The comma flag is copied only when the origin has one, so it becomes true or stays
            /// null. Null later tells Copy to keep the origin's Comma.
            /// </summary>
            public Builder(PyDelTargets origin = null) : base(origin)
            {
                if (origin != null)
                {
                    target = origin.Target;
                    if (origin.Comma.HasValue)
                    {
                        comma = origin.Comma.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DelTargets; }
            }


            private Sequence<PyDelTarget, PyComma> target;

            /// <summary>
            /// Created lazily from the current target sequence on first access to TargetBuilder.
            /// </summary>
            private SequenceBuilder<PyDelTarget, PyComma> targetBuilder;

            public SequenceBuilder<PyDelTarget, PyComma> TargetBuilder
            {
                get
                {
                    return targetBuilder ?? (targetBuilder = CreateSequenceBuilder(target));
                }
            }

            public Sequence<PyDelTarget, PyComma> Target
            {
                get
                {
                    return target;
                }

                // Dropping targetBuilder makes the newly assigned sequence win in BuildImpl over
                // edits made through an earlier builder.
                set
                {
                    target = value;
                    SetModified();
                    targetBuilder = null;
                }
            }

            private bool? comma;

            public bool? Comma
            {
                get
                {
                    return comma;
                }

                // Setting null restores keep-as-is with an origin. Without one, it is passed
                // unchanged to PyEmit.Instance.DelTargets.
                set
                {
                    comma = value;
                    SetModified();
                }
            }

            /// <summary>
            /// A builder obtained through TargetBuilder takes precedence over the plain target
            /// field. With an origin, Copy applies the result; otherwise PyEmit.Instance.DelTargets
            /// builds the node. An ArgumentNullException, for example from a missing target, is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyDelTargets BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(targetBuilder?.Build() ?? target, comma, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.DelTargets(targetBuilder?.Build() ?? target, comma, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
