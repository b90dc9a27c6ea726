/*
 * Represents the opening part of a create-type statement as an immutable AST node with three
 * children in fixed order: a SqlKeyword, a sequence of SqlStartOption and a
 * SqlTypeOrDomainKeyword. The validating constructors check all three for null and report the
 * first missing one before chaining to the constructors that assign them; other constructors build
 * error nodes. GetSlot, the Serializer and Replace all visit the members in that same order. Copy
 * and the nested Builder only let the start-option sequence change, carrying both keywords over
 * from an existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTypeStart : SqlCompound
    {
        /// <summary>
        /// All three members stay null on error nodes, whose constructors never assign them.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly Sequence<SqlStartOption> StartOptions;
        public readonly SqlTypeOrDomainKeyword Type;

        /// <summary>
        /// Validation runs inside the initializer, and the ternary only ever yields create because
        /// MemberValidation throws rather than returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypeStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type) :
            this(MemberValidation(create, startOptions, type) ? create : null, startOptions, type, 0) { }
        /// <summary>
        /// Checks Create, StartOptions and Type in that order and names only the first null; with
        /// create set and both others null, the exception names "StartOptions".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type)
        {
            var missingParamName =
                create == null ? "Create" :
                startOptions == null ? "StartOptions" :
                type == null ? "Type" :
                null;
            if (missingParamName != null)
                throw new ArgumentNullException(missingParamName, "SqlCreateTypeStart must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only gives this unchecked overload a distinct signature;
        /// Serializer.CreateObject calls it directly without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, int __filler) : base(0)
        {
            Create = create;
            StartOptions = startOptions;
            Type = type;
        }

        /// <summary>
        /// Assigning create inside the argument list runs validation before the location-bearing
        /// constructor, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypeStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, ref LocationInfo locationInfo) :
            this(ref locationInfo, create = MemberValidation(create, startOptions, type) ? create : null, startOptions, type) {}

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeStart(ref LocationInfo locationInfo, SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type) :
            base(ref locationInfo, false)
        {
            Create = create;
            StartOptions = startOptions;
            Type = type;
        }

        /// <summary>
        /// These constructors build error or raw-text nodes and leave all three members unassigned;
        /// the single-location overload fixes isError to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeStart(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeStart(PlainAtom node) : base(node) {}

        /// <summary>
        /// Retrieves the literal AST node type kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTypeStart;

        /// <summary>
        /// Slots follow declaration order: 0 is the keyword, 1 is the sequence, which fills the
        /// slot itself, and 2 is the type-or-domain keyword; index 3 throws, matching SlotCount 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return StartOptions.Fill(ref slot);
                case 2: return slot.Fill(Type);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Retrieves the number of children of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The node's name. Used for serialization.
        /// </summary>
        public const string NodeName = "CreateTypeStart";

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypeStart, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the sequence can be replaced here; Create and Type always come from this node, and
        /// a null startOptions keeps the current sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTypeStart Copy(Sequence<SqlStartOption> startOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCreateTypeStart(Create, startOptions ?? StartOptions, Type);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every member goes through the context, so a replacement in any of the three children
        /// shows up in the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateTypeStart(ctx.Apply(Create), ctx.Apply(StartOptions), ctx.Apply(Type));
        }         

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTypeStart, Builder>
        {
            protected override SqlCreateTypeStart CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateTypeStart(ref location);
            }
            protected override SqlCreateTypeStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateTypeStart(text);
            }
            public override Builder CreateBuilder(SqlCreateTypeStart node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTypeStart>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order Create, StartOptions, Type must match the read order in
            /// CreateObject, which also uses the unchecked filler constructor.
            /// </summary>
            protected override void WriteChildren(SqlCreateTypeStart node, SerializerContext ctx)
            {
                 ctx.Write(node.Create);
                 SequenceExt.Serialize<SqlStartOption>(node.StartOptions, ctx);
                 ctx.Write(node.Type);
            }
            protected override SqlCreateTypeStart CreateObject(SerializerContext ctx)
            {
                return new SqlCreateTypeStart((SqlKeyword)ctx.Read(), Sequence<SqlStartOption>.Read(ctx), (SqlTypeOrDomainKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serialization key.
        /// </summary>
        private const long uniqueKey = 639276723485441021;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTypeStart>
        {
            /// <summary>
            /// The builder tracks only the start options, as a plain sequence plus an optional
            /// sequence builder whose output takes precedence in BuildImpl.
            /// </summary>
            private Sequence<SqlStartOption> startOptions;

            private SequenceBuilder<SqlStartOption> startOptionsBuilder;

            public Builder(SqlCreateTypeStart origin = null) : base(origin)
            {
                if(origin != null)
                {
                    startOptions = origin.StartOptions;
                }
            }

            /// <summary>
            /// Retrieves the type of the result.
            /// </summary>
            public override int TypeId => SqlConstants.CreateTypeStart;

            /// <summary>
            /// Retrieves the list of `startOptions`'s builder.
            /// </summary>
            public SequenceBuilder<SqlStartOption> StartOptionsBuilder => startOptionsBuilder ?? (startOptionsBuilder = CreateSequenceBuilder(startOptions));

            /// <summary>
            /// Retrieves or sets `startOptions`'s value.
            /// </summary>
            public Sequence<SqlStartOption> StartOptions
            {
                get => startOptions;
                // Setting the sequence marks the builder modified and drops any sequence builder,
                // so edits made through an earlier StartOptionsBuilder no longer reach the build.
                set
                {
                    startOptions = value;
                    SetModified();
                    startOptionsBuilder = null;
                }
            }

            /// <summary>
            /// With an Origin, the copy keeps the origin's two keywords and, when no new sequence
            /// was supplied, its start options. Without one, the sequence and Comments go to
            /// SqlEmit.Instance.CreateTypeStart, and an ArgumentNullException from it is rethrown
            /// via GetMissingMemberException.
            /// </summary>
            protected override SqlCreateTypeStart BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(startOptionsBuilder?.Build() ?? startOptions, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CreateTypeStart(startOptionsBuilder?.Build() ?? startOptions, Comments);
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
