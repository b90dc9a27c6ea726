/*
 * Represents the start of a REPLACE function definition as an immutable syntax-tree node. It holds
 * a REPLACE keyword, the start options kept by the SqlFunctionDefinitionStart base, and a Function
 * keyword. The validating constructors reject null children, and then the unchecked constructor
 * passes the options to the base and assigns the two keywords. GetSlot, the serializer and the
 * Compound ordering attributes all place the children as REPLACE, Options, Function. The nested
 * Builder edits only the options, either directly or through a lazily created sequence builder,
 * and hands the result to Copy or TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using Zenletia.Common.Tools;
    /// <summary>
    ///  TdReplaceFunctionStart
    /// </summary>
    public class TdReplaceFunctionStart : SqlFunctionDefinitionStart, IT12DataAst
    {
        /// <summary>
        /// Marks REPLACE as the first child, ahead of the inherited Options.
        /// </summary>
        [Compound.First]
        public readonly SqlKeyword REPLACE;

        /// <summary>
        /// Places Function after the inherited Options, which matches slot 2 in GetSlot.
        /// </summary>
        [Compound.After(nameof(Options))]
        public readonly SqlKeyword Function;

        public new const string NodeName = "ReplaceFunctionStart";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceFunctionStart(SqlKeyword rEPLACE, Sequence<SqlStartOption> options, SqlKeyword function) : this(MemberValidation(rEPLACE, options, function) ? rEPLACE : null, options, function, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rEPLACE, Sequence<SqlStartOption> options, SqlKeyword function)
        {
            var missing =
                rEPLACE is null ? "REPLACE" :
                options is null ? "Options" :
                function is null ? "Function" :
                null;

            if (missing is not null)
            {
                throw new global::System.ArgumentNullException(missing, "TdReplaceFunctionStart must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceFunctionStart(SqlKeyword rEPLACE, Sequence<SqlStartOption> options, SqlKeyword function, int __filler) : base(options, 0)
        {
            // Reading the static InitToken makes sure this class's static initialization, and with
            // it the read of TdLanguageServices.InitToken, has happened before the node is built.
            _ = InitToken;
            this.REPLACE = rEPLACE;
            this.Function = function;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceFunctionStart(SqlKeyword rEPLACE, Sequence<SqlStartOption> options, SqlKeyword function, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rEPLACE, options, function) ? rEPLACE : null, options, function)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceFunctionStart(ref LocationInfo locationInfo,
                SqlKeyword rEPLACE, Sequence<SqlStartOption> options, SqlKeyword function) : base(ref locationInfo, options)
        {
            _ = InitToken;
            this.REPLACE = rEPLACE;
            this.Function = function;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceFunctionStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceFunctionStart(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceFunctionStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceFunctionStart(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ReplaceFunctionStart;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.REPLACE);
                case 1:
                    return this.Options.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Function);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdReplaceFunctionStart, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdReplaceFunctionStart, Builder>
        {
            protected override TdReplaceFunctionStart CreateErrorNode(ref LocationInfo location)
            {
                return new TdReplaceFunctionStart(ref location);
            }

            protected override TdReplaceFunctionStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdReplaceFunctionStart(text);
            }

            public override Builder CreateBuilder(TdReplaceFunctionStart node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdReplaceFunctionStart>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes REPLACE, the options sequence, then Function; CreateObject must read in that
            /// same order, or the keyword casts would receive the wrong value.
            /// </summary>
            protected override void WriteChildren(TdReplaceFunctionStart node, SerializerContext ctx)
            {
                ctx.Write(node.REPLACE);
                node.Options.Serialize(ctx);
                ctx.Write(node.Function);
            }

            protected override TdReplaceFunctionStart CreateObject(SerializerContext ctx)
            {
                return new TdReplaceFunctionStart((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Sequence<SqlStartOption>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdReplaceFunctionStart>
        {
            /// <summary>
            /// Raw options value, used at build time only when optionsBuilder was never created or
            /// has been discarded.
            /// </summary>
            private Sequence<SqlStartOption> options;

            private SequenceBuilder<SqlStartOption> optionsBuilder;

            public Builder(TdReplaceFunctionStart origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.options = origin.Options;
                }
            }

            public override int TypeId => TdConstants.ReplaceFunctionStart;

            /// <summary>
            /// Created on first access from the current options; from then on BuildImpl prefers its
            /// built result over the raw field.
            /// </summary>
            public SequenceBuilder<SqlStartOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<SqlStartOption> Options
            {
                get => options;
                set
                {
                    options = value;
                    this.SetModified();
                    // Dropping the sequence builder lets the assigned value win at build time, and
                    // the next OptionsBuilder access starts from it. Without this, earlier builder
                    // edits would override the new value.
                    this.optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's REPLACE and Function keywords and takes the
            /// built options. Without one, TdEmit creates the node from the options and comments,
            /// and any ArgumentNullException from that call is rewrapped as a missing-member error.
            /// </summary>
            protected override TdReplaceFunctionStart BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.optionsBuilder?.Build() ?? this.options, CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ReplaceFunctionStart(this.optionsBuilder?.Build() ?? this.options, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReplaceFunctionStart Copy(Sequence<SqlStartOption> options = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Null options keeps the current sequence, so Copy cannot clear it; both keywords
            // always carry over.
            var result = TdEmit.Instance.CreateReplaceFunctionStart(this.REPLACE, options ?? this.Options, this.Function);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Lets code that works with the base SqlFunctionDefinitionStart copy with new options and
        /// still get a TdReplaceFunctionStart back.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlFunctionDefinitionStart CopyFunctionDefinitionStart(Sequence<SqlStartOption> options, ICopyTrackerTokenSource trackerTokenSource) => this.Copy(options, trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdEmit.Instance.CreateReplaceFunctionStart(ctx.Apply(this.REPLACE), ctx.Apply(this.Options), ctx.Apply(this.Function));

        /// <summary>
        /// Touched by each constructor so the static read of TdLanguageServices.InitToken has run
        /// before any node exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        private static NodeFactory factory;

        /// <summary>
        /// Key reported by Serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623468668L;
    }
}
