/*
 * Represents a list of options for creating a type, as an immutable AST node whose single child
 * slot holds a sequence of SqlCreateTypeBaseOption. The validating constructors reject a null
 * sequence and then chain to the filler or location-bearing constructors that assign the field.
 * The remaining constructors build error nodes from a location or from raw text. GetSlot exposes
 * the sequence to generic tree walkers, and Copy and Replace rebuild the node through
 * SqlEmit.Instance. The nested Serializer writes and reads the sequence, and the nested Builder
 * lets callers edit it directly or through a lazily created sequence builder before producing a
 * new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTypeOptionList : SqlCompound
    {
        /// <summary>
        /// Holds the child sequence; it stays null on the error-node constructors, which never
        /// assign it.
        /// </summary>
        public readonly Sequence<SqlCreateTypeBaseOption> Options;

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null sequence throws before any
        /// base constructor executes; MemberValidation either throws or returns true, so the
        /// ternary always passes the original argument through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypeOptionList(Sequence<SqlCreateTypeBaseOption> options) :
            this(MemberValidation(options) ? options : null, 0) { }
        /// <summary>
        /// Reports a null member by name in an ArgumentNullException, here only "Options";
        /// returning bool lets it be called inside expression-only contexts such as constructor
        /// arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlCreateTypeBaseOption> options)
        {
            var missingParamName =
                options == null ? "Options" :
                null;
            if (missingParamName != null)
                throw new ArgumentNullException(missingParamName, "SqlCreateTypeOptionList must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this unchecked overload a signature distinct from
        /// the validating one; Serializer.CreateObject calls it directly, so deserialized sequences
        /// are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeOptionList(Sequence<SqlCreateTypeBaseOption> options, int __filler) : base(0)
        {
            Options = options;
        }

        /// <summary>
        /// The assignment inside the argument list makes validation run before the location-bearing
        /// constructor is entered.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypeOptionList(Sequence<SqlCreateTypeBaseOption> options, ref LocationInfo locationInfo) :
            this(ref locationInfo,  options = MemberValidation(options) ? options : null ) {}

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeOptionList(ref LocationInfo locationInfo, Sequence<SqlCreateTypeBaseOption> options) :
            base(ref locationInfo, false)
        {
            Options = options;
        }

        /// <summary>
        /// These constructors leave Options unassigned and pass error state, a location or raw text
        /// to the base; the single-location overload fixes isError to true, and NodeFactory uses it
        /// and the text overload for its error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeOptionList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeOptionList(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeOptionList(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeOptionList(PlainAtom node) : base(node) {}

        /// <summary>
        /// Retrieves the literal AST node type kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTypeOptionList;

        /// <summary>
        /// Slot 0 is the only child and the sequence fills the slot itself; any other index, e.g.
        /// 1, throws ArgumentException, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) {
                return Options.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Retrieves the number of children of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The node's name. Used for serialization.
        /// </summary>
        public const string NodeName = "CreateTypeOptionList";

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypeOptionList, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means keep the current value, so Copy() yields a new node with the same
        /// Options; the result is created through SqlEmit.Instance and then registered with
        /// TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTypeOptionList Copy(Sequence<SqlCreateTypeBaseOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCreateTypeOptionList(options ?? Options);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to the sequence and builds a fresh node from the result,
        /// leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateTypeOptionList(ctx.Apply(Options));
        }         

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTypeOptionList, Builder>
        {
            protected override SqlCreateTypeOptionList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateTypeOptionList(ref location);
            }
            protected override SqlCreateTypeOptionList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateTypeOptionList(text);
            }
            public override Builder CreateBuilder(SqlCreateTypeOptionList node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTypeOptionList>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// WriteChildren and CreateObject must handle members in the same order; here there is
            /// only the sequence.
            /// </summary>
            protected override void WriteChildren(SqlCreateTypeOptionList node, SerializerContext ctx)
            {
                 SequenceExt.Serialize<SqlCreateTypeBaseOption>(node.Options, ctx);
            }
            protected override SqlCreateTypeOptionList CreateObject(SerializerContext ctx)
            {
                return new SqlCreateTypeOptionList(Sequence<SqlCreateTypeBaseOption>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Serialization key.
        /// </summary>
        private const long uniqueKey = 639276723485437186;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTypeOptionList>
        {
            /// <summary>
            /// The builder keeps a plain sequence plus an optional sequence builder; once that
            /// builder exists, BuildImpl uses its output instead of the plain value.
            /// </summary>
            private Sequence<SqlCreateTypeBaseOption> options;

            private SequenceBuilder<SqlCreateTypeBaseOption> optionsBuilder;

            public Builder(SqlCreateTypeOptionList origin = null) : base(origin)
            {
                if(origin != null)
                {
                    options = origin.Options;
                }
            }

            /// <summary>
            /// Retrieves the type of the result.
            /// </summary>
            public override int TypeId => SqlConstants.CreateTypeOptionList;

            /// <summary>
            /// Retrieves the list of `options`'s builder.
            /// </summary>
            public SequenceBuilder<SqlCreateTypeBaseOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            /// <summary>
            /// Retrieves or sets `options`'s value.
            /// </summary>
            public Sequence<SqlCreateTypeBaseOption> Options
            {
                get => options;
                // Setting Options marks the builder modified and drops any sequence builder, so
                // edits made through a previously obtained OptionsBuilder no longer reach the
                // build and the new value is used.
                set
                {
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an Origin the result is Origin.Copy, where a null sequence falls back to the
            /// origin's Options; without one, an ArgumentNullException thrown during creation is
            /// rethrown as the exception GetMissingMemberException builds from it.
            /// </summary>
            protected override SqlCreateTypeOptionList BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CreateTypeOptionList(optionsBuilder?.Build() ?? options);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
