/*
 * Builds and handles a syntax node for a parenthesized form: `Lpar`, an optional keyword `Type`,
 * an optional operator `NamedAnnotation`, a required `ScalarTable`, and `Rpar`. Constructors,
 * slots, `Copy`, `Replace` and `Serializer` follow one pattern: the internal constructors check
 * only the three required members, and the protected filler constructors store values unchecked.
 * `Builder` does not hold the optional tokens as nodes. It keeps them as `bool?` flags, and `Copy`
 * turns a true flag into the fixed keyword or operator token and a false flag into `Option.Empty`.
 * The punctuators are never held by the builder: `Copy` reuses the origin's, and a fresh build
 * leaves them to `OraEmit.SqlMacroType`.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSqlMacroType : OraCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        /// <summary>
        /// Either of these two options may be empty. `MemberValidation` does not check them.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Type;
        public readonly Option<Miberia.AnsiSql.AST.SqlOperator> NamedAnnotation;
        public readonly OraScalarTableKeyword ScalarTable;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        public const string NodeName = "SqlMacroType";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as `Serializer.Key` to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780503815L;

        /// <summary>
        /// Only `lpar`, `scalarTable` and `rpar` are validated before chaining to the filler
        /// constructor. `type` and `namedAnnotation` pass through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSqlMacroType(Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<Miberia.AnsiSql.AST.SqlOperator> namedAnnotation, OraScalarTableKeyword scalarTable, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : this(
            MemberValidation(lpar, scalarTable, rpar)? lpar : default, type, namedAnnotation, scalarTable, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, OraScalarTableKeyword scalarTable, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // The nested conditional reports the first null in the order `Lpar`, `ScalarTable`,
            // `Rpar`. For example, if `lpar` and `rpar` are both null, the exception names "Lpar".
            string firstNull = lpar == null ? "Lpar" :
            scalarTable == null ? "ScalarTable" :
            rpar == null ? "Rpar" :
            default;

            if (firstNull != default)
                throw new ArgumentNullException(firstNull, "OraSqlMacroType must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter keeps this signature apart from the internal one. Nothing is
        /// validated, which is why `CreateObject` can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSqlMacroType(Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<Miberia.AnsiSql.AST.SqlOperator> namedAnnotation, OraScalarTableKeyword scalarTable, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            Type = type;
            NamedAnnotation = namedAnnotation;
            ScalarTable = scalarTable;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraSqlMacroType(Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<Miberia.AnsiSql.AST.SqlOperator> namedAnnotation, OraScalarTableKeyword scalarTable, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(lpar, scalarTable, rpar)? lpar : default, type, namedAnnotation, scalarTable, rpar)
        {
        }

        /// <summary>
        /// Passing false marks a normal node with location info, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSqlMacroType(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<Miberia.AnsiSql.AST.SqlOperator> namedAnnotation, OraScalarTableKeyword scalarTable, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Type = type;
            NamedAnnotation = namedAnnotation;
            ScalarTable = scalarTable;
            Rpar = rpar;
        }


        /// <summary>
        /// Error-node constructors leave all five members at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSqlMacroType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraSqlMacroType(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraSqlMacroType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraSqlMacroType(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.SqlMacroType;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows source order. The two optional members are filled through
            // `Option.Fill` rather than `slot.Fill`.
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return Type.Fill(ref slot);
                case 2: return NamedAnnotation.Fill(ref slot);
                case 3: return slot.Fill(ScalarTable);
                case 4: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in `GetSlot`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        public static Factory<OraSqlMacroType, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each flag is tri-state. Null keeps the current option, true puts in the fixed
        /// `Keyword.Type` or `Operator.NamedAnnotation` token, and false gives `Option.Empty`. For
        /// example, `Copy(type: false)` on a node that has `Type` returns one without it, with
        /// `NamedAnnotation` unchanged. `Lpar` and `Rpar` are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSqlMacroType Copy(bool? type = default, bool? namedAnnotation = default, OraScalarTableKeyword scalarTable = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var r = OraEmit.Instance.CreateSqlMacroType(
                Lpar,
                type.HasValue? type.Value? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Type : Option.Empty : Type,
                namedAnnotation.HasValue? namedAnnotation.Value? (Option<Miberia.AnsiSql.AST.SqlOperator>)(Miberia.AnsiSql.AST.SqlOperator)Miberia.AnsiSql.AST.Operator.NamedAnnotation : Option.Empty : NamedAnnotation,
                scalarTable ?? ScalarTable,
                Rpar
                );
            TrackCopy(r, trackerTokenSource);

            return r;

        }

        /// <summary>
        /// Rebuilds the node with the context applied to every member, including the two options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSqlMacroType(

                lpar: ctx.Apply(Lpar),
                type: ctx.Apply(Type),
                namedAnnotation: ctx.Apply(NamedAnnotation),
                scalarTable: ctx.Apply(ScalarTable),
                rpar: ctx.Apply(Rpar)
                );
        }


        /// <summary>
        /// Supplies error nodes in both forms, location-based or text-based, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSqlMacroType, Builder>
        {
            protected override OraSqlMacroType CreateErrorNode(ref LocationInfo location) => new OraSqlMacroType(ref location);

            protected override OraSqlMacroType CreateErrorNode(Sequence<PlainAtom> text) => new OraSqlMacroType(text);

            public override Builder CreateBuilder(OraSqlMacroType node) => new Builder(node);
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSqlMacroType>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in `CreateObject`. The options
            /// serialize themselves, so an empty option still takes its place in the stream.
            /// </summary>
            protected override void WriteChildren(OraSqlMacroType node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Type.Serialize(ctx);
                node.NamedAnnotation.Serialize(ctx);
                ctx.Write(node.ScalarTable);
                ctx.Write(node.Rpar);
            }

            protected override OraSqlMacroType CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so required members read back as null are stored
                // without a check.
                return new OraSqlMacroType(
                    (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    Option<Miberia.AnsiSql.AST.SqlOperator>.Read(ctx),
                    (OraScalarTableKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSqlMacroType>
        {
            /// <summary>
            /// A null flag means "not set", which `Copy` treats as keeping the origin's option.
            /// </summary>
            private bool? type;
            private bool? namedAnnotation;
            private OraScalarTableKeyword scalarTable;

            public Builder(OraSqlMacroType origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Flags are set only when the option is present. An origin with an empty
                    // option leaves the flag null rather than false, and `Copy` then keeps it
                    // empty anyway.
                    if(origin.Type.HasValue) type = origin.Type.HasValue;
                    if(origin.NamedAnnotation.HasValue) namedAnnotation = origin.NamedAnnotation.HasValue;
                    scalarTable = origin.ScalarTable;
                }
            }

            public override int TypeId => OraConstants.SqlMacroType;
            public bool? Type { get => type; set { type = value; SetModified(); } }
            public bool? NamedAnnotation { get => namedAnnotation; set { namedAnnotation = value; SetModified(); } }
            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, null makes `Copy`
            /// keep the origin's `ScalarTable` through its `??`.
            /// </summary>
            public OraScalarTableKeyword ScalarTable { get => scalarTable; set { if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "ScalarTable value can't be null."); scalarTable = value; SetModified(); } }
            protected override OraSqlMacroType BuildImpl()
            {
                // Flags and `scalarTable` go to `Copy`, so only the values that were set replace
                // the origin's members. `Comments` is not passed on this path.
                if (Origin != null) return Origin.Copy(type, namedAnnotation, scalarTable, CopyTrackerToken);
                try
                {
                    // Without an origin, the punctuators are not supplied from here. Any
                    // `ArgumentNullException` thrown while emitting is rethrown below as a
                    // missing-member exception.
                    return OraEmit.Instance.SqlMacroType(
                   scalarTable,
                   type,
                   namedAnnotation,
                   comments: Comments
               );
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
