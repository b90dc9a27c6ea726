/*
 * Holds a comma-separated list of expression nodes as a single child sequence. The public
 * constructors reject a null sequence, while the int-filler overload used by the serializer skips
 * that check. The Builder keeps either a whole sequence or a lazily created sequence builder.
 * Assigning Exprs discards the sequence builder; otherwise, once a sequence builder exists, its
 * result is what gets built.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyExprs : PyCompound
    {
        /// <summary>
        /// Expressions interleaved with comma separators, stored as one sequence.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<PyExpr, PyComma> Exprs;
        public const string NodeName = "Exprs";
        private static Factory360 factory;
        private const long uniqueKey = 638309936253227330L;

        /// <summary>
        /// Name of the first expression, or null when the list is empty or that expression has no
        /// name.
        /// </summary>
        public override string? GetName() => this.Exprs.FirstOrDefault()?.GetName();

        [ExcludeFromCodeCoverage]
        internal PyExprs(Zenletia.Common.AST.Sequence<PyExpr, PyComma> exprs) : this(MemberValidation(exprs) ? exprs : default!, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with parameter name Exprs when the sequence is null. It
        /// returns true so it can run inside the constructor initializer, before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<PyExpr, PyComma> exprs)
        {
            string?[] nullMembers = [exprs is null ? nameof(Exprs) : null!];
            if (nullMembers.Any(memberName => memberName is not null))
            {
                throw new ArgumentNullException(nullMembers.First(memberName => memberName is not null), $"{nameof(PyExprs)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor; the int argument only separates it from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExprs(Zenletia.Common.AST.Sequence<PyExpr, PyComma> exprs, int __filler)
          : base(0)
        {
            this.Exprs = exprs;
        }

        [ExcludeFromCodeCoverage]
        internal PyExprs(Zenletia.Common.AST.Sequence<PyExpr, PyComma> exprs, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exprs) ? exprs : default !)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExprs(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyExpr, PyComma> exprs)
          : base(ref locationInfo, false)
        {
            this.Exprs = exprs;
        }

        /// <summary>
        /// Error constructors leave Exprs unassigned, so it is null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExprs(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyExprs(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyExprs(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExprs(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Exprs;

        /// <summary>
        /// The whole sequence occupies slot 0 and Exprs.Fill decides how it fills that slot;
        /// SlotCount is 1 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Exprs.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PyExprs, PyExprs.Builder> Factory => factory ?? (factory = new Factory360());

        /// <summary>
        /// Passing null keeps the current sequence, so a copy cannot drop the list through this
        /// parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyExprs Copy(Zenletia.Common.AST.Sequence<PyExpr, PyComma> exprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateExprs(exprs ?? this.Exprs);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for the whole sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateExprs(ctx.Apply(this.Exprs));
        }

        [ExcludeFromCodeCoverage]
        private class Factory360 : Factory<PyExprs, PyExprs.Builder>
        {
            protected override PyExprs CreateErrorNode(ref LocationInfo location) => new PyExprs(ref location);

            protected override PyExprs CreateErrorNode(Sequence<PlainAtom> text) => new PyExprs(text);

            public override PyExprs.Builder CreateBuilder(PyExprs node) => new PyExprs.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyExprs>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the sequence as a whole. CreateObject reads it back with Sequence.Read and
            /// passes it to the unchecked constructor.
            /// </summary>
            protected override void WriteChildren(PyExprs node, SerializerContext ctx)
            {
                node.Exprs.Serialize(ctx);
            }

            protected override PyExprs CreateObject(SerializerContext ctx)
            {
                return new PyExprs(Zenletia.Common.AST.Sequence<PyExpr, PyComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyExprs>
        {
            /// <summary>
            /// Whole sequence, either assigned directly or taken from the origin.
            /// </summary>
            private Zenletia.Common.AST.Sequence<PyExpr, PyComma> exprs;
            /// <summary>
            /// Item-level editor, created on the first read of ExprsBuilder and starting from the
            /// current exprs value.
            /// </summary>
            private SequenceBuilder<PyExpr, PyComma> exprsBuilder;
            public Builder(PyExprs origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.exprs = origin.Exprs;
                }
            }

            public override int TypeId => PyConstants.Exprs;

            public SequenceBuilder<PyExpr, PyComma> ExprsBuilder => 
                exprsBuilder 
                ?? (exprsBuilder = this.CreateSequenceBuilder(exprs));

            public Zenletia.Common.AST.Sequence<PyExpr, PyComma> Exprs
            { 
                get => exprs;
                // Assigning replaces the list, marks the builder modified and drops any sequence
                // builder, so later builds use this value.
                set
                {
                    exprs = value;
                    this.SetModified();
                    exprsBuilder = null;
                }
            }

            /// <summary>
            /// Uses the sequence builder's result when one exists. With an origin, a null result
            /// falls back to the origin's list inside Copy. Without an origin, an
            /// ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override PyExprs BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.exprsBuilder?.Build() ?? this.exprs, CopyTrackerToken);
                }

                try { return PyEmit.Instance.Exprs(this.exprsBuilder?.Build() ?? this.exprs); }
                catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
            }
        }
    }
}
