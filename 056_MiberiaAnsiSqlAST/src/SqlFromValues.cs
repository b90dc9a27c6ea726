/*
 * Models a VALUES table factor: an immutable node that holds a keyword, a comma-separated sequence
 * of expressions, and the table-factor options from SqlTableFactor. The internal constructors
 * check every member for null before the protected constructors store them. The error constructors
 * build placeholder nodes with no members. GetSlot exposes the keyword, then the arguments, then
 * the options, and the nested Serializer uses the same order. Copy and the Builder can change only
 * the arguments and options. Copy always reuses the existing keyword, while a Builder without an
 * origin emits a fresh node through SqlEmit.Instance.FromValues.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Visitor;

    public class SqlFromValues : SqlTableFactor
    {
        [Compound.First]
        public readonly SqlKeyword Values;

        /// <summary>
        /// Expressions separated by SqlComma entries; slot 1.
        /// </summary>
        [Compound.After(nameof(Values))]
        public readonly Sequence<SqlExpr, SqlComma> Arguments;

        public const string NodeName = "FromValues";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723485837407L;

        /// <summary>
        /// Validation runs inside the initializer, so a null member throws before any base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlFromValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> arguments, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(values, arguments, options) ? values : null, arguments, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword values, Sequence<SqlExpr, SqlComma> arguments, Sequence<ISqlTableFactorOption> options)
        {
            // The first null member in the order Values, Arguments, Options is named in the
            // exception; for example, a null keyword together with null options reports Values.
            string missingMember = values == null ? "Values" : arguments == null ? "Arguments" : options == null ? "Options" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlFromValues must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members unchecked; the Serializer calls this overload, and the __filler argument
        /// only keeps its signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFromValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> arguments, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0)
        {
            Values = values;
            Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        internal SqlFromValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> arguments, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(values, arguments, options) ? values : null, arguments, options)
        {
        }

        /// <summary>
        /// Keeps the source location; its parameter order differs from the validating overload so
        /// the signatures do not clash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFromValues(ref LocationInfo locationInfo, SqlKeyword values, Sequence<SqlExpr, SqlComma> arguments, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            Values = values;
            Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFromValues(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text: Values and Arguments stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlFromValues(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlFromValues(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFromValues(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FromValues;

        /// <summary>
        /// Index 0 fills the keyword as an atom, and indices 1 and 2 let the sequences fill the
        /// slot; this order must match SlotCount and the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Values);
                case 1:
                    return Arguments.Fill(ref slot);
                case 2:
                    return Options.Fill(ref slot);
                default:
                    // Any index outside 0 to 2 is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlFromValues, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The null passed for arguments keeps this node's arguments, so only the options
            // change.
            return Copy(null, options, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlFromValues Copy(Sequence<SqlExpr, SqlComma> arguments = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Values is always taken from this node, because Copy has no keyword parameter; null
            // arguments or options fall back to the current ones.
            SqlFromValues copy = SqlEmit.Instance.CreateFromValues(Values, arguments ?? Arguments, options ?? Options);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace also passes the keyword through ctx.Apply, so a replacer can
            // swap it.
            return SqlEmit.Instance.CreateFromValues(ctx.Apply<SqlKeyword>(Values), ctx.Apply<SqlExpr, SqlComma>(Arguments), ctx.Apply<ISqlTableFactorOption>(Options));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlFromValues, Builder>
        {
            protected override SqlFromValues CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFromValues(ref location);
            }

            protected override SqlFromValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFromValues(text);
            }

            public override Builder CreateBuilder(SqlFromValues node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlFromValues>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlFromValues node, SerializerContext ctx)
            {
                // Writes the keyword, arguments and options in order; CreateObject must read them
                // in the same order.
                ctx.Write<SqlKeyword>(node.Values);
                node.Arguments.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            protected override SqlFromValues CreateObject(SerializerContext ctx)
            {
                // Reads through the non-validating constructor, so values read back are stored as
                // read.
                return new SqlFromValues((SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlFromValues>
        {
            /// <summary>
            /// There is no keyword field, so the builder can never set Values.
            /// </summary>
            private Sequence<SqlExpr, SqlComma> arguments;
            private SequenceBuilder<SqlExpr, SqlComma> argumentsBuilder;
            private Sequence<ISqlTableFactorOption> options;
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            public Builder(SqlFromValues origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    arguments = origin.Arguments;
                    options = origin.Options;
                }
            }

            public override int TypeId => SqlConstants.FromValues;

            /// <summary>
            /// Created lazily from arguments; once it exists, BuildImpl builds from it instead of
            /// from the plain sequence.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ArgumentsBuilder => argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(arguments));

            public Sequence<SqlExpr, SqlComma> Arguments
            {
                get => arguments;
                set
                {
                    // Replacing the sequence discards any pending ArgumentsBuilder, so edits made
                    // through that builder earlier are lost.
                    arguments = value;
                    SetModified();
                    argumentsBuilder = null;
                }
            }

            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlTableFactorOption>(options));

            public Sequence<ISqlTableFactorOption> Options
            {
                get => options;
                set
                {
                    // The same rule applies to options: assigning here resets OptionsBuilder.
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is produced by Copy and keeps the origin's keyword; without
            /// one, SqlEmit.FromValues receives no keyword, only the sequences and Comments.
            /// </summary>
            protected override SqlFromValues BuildImpl()
            {
                if (Origin != null)
                {
                    // A sequence that resolves to null makes Copy keep the origin's value.
                    return Origin.Copy(argumentsBuilder?.Build() ?? arguments, optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    // Comments are passed only on this path; the Copy path above takes no comments
                    // argument.
                    return SqlEmit.Instance.FromValues(argumentsBuilder?.Build() ?? arguments, optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from a missing member is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
