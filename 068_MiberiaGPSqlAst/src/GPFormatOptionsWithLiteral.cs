/*
 * Represents a parsed external-table format option made of a keyword option, an optional `Aas`
 * keyword and a literal expression, as an immutable syntax-tree node. The validating constructors
 * check the two required children before any field is set. Error constructors build placeholder
 * nodes with empty members. Slot access, serialization and `Replace` all handle the children in
 * the same fixed order: keyword option, `Aas`, literal. `Copy`, `Replace` and the nested `Builder`
 * produce changed nodes through `GPEmit` rather than changing this one.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast {
///<summary>
/// GPFormatOptionsWithLiteral
///</summary>
public class GPFormatOptionsWithLiteral : GPExternalTableFormatOption {
    public readonly GPFormatOptionsKeyword KeywordOptions;
    public readonly Option<SqlKeyword> Aas;
    public readonly SqlExpr Literal;
    public const string NodeName = "FormatOptionsWithLiteral";

    /// <summary>
    /// Validation runs inside the constructor-chain argument, so it happens before the chained
    /// constructor assigns any field; `Aas` is not checked because an empty `Option` is a valid
    /// value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPFormatOptionsWithLiteral(GPFormatOptionsKeyword keywordOptions, Option<SqlKeyword> aas, SqlExpr literal) :
        this(MemberValidation(keywordOptions, literal) ? keywordOptions : null, aas, literal, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(GPFormatOptionsKeyword keywordOptions, SqlExpr literal) {
        // When both members are null, the message names `KeywordOptions`, since it is tested
        // first.
        var missingParam =
            (keywordOptions == null) ? "KeywordOptions" :
            (literal == null) ? "Literal" :
            null;
        if (missingParam != null) {
            throw new ArgumentNullException(missingParam,
                "GPFormatOptionsWithLiteral must not contain null members.");
        }
        // This returns true whenever it returns at all, so the conditional in the callers always
        // passes `keywordOptions` through unchanged.
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsWithLiteral(GPFormatOptionsKeyword keywordOptions, Option<SqlKeyword> aas, SqlExpr literal, int __filler) : base(0) {
        this.KeywordOptions = keywordOptions;
        this.Aas = aas;
        this.Literal = literal;
    }

    /// <summary>
    /// Same null validation as the parameterless-location constructor, then chains to the
    /// constructor that records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPFormatOptionsWithLiteral(GPFormatOptionsKeyword keywordOptions, Option<SqlKeyword> aas, SqlExpr literal, ref LocationInfo locationInfo) :
        this(ref locationInfo, MemberValidation(keywordOptions, literal) ? keywordOptions : null, aas, literal) {
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsWithLiteral(ref LocationInfo locationInfo, GPFormatOptionsKeyword keywordOptions, Option<SqlKeyword> aas, SqlExpr literal)
         : base(ref locationInfo, false) {
        this.KeywordOptions = keywordOptions;
        this.Aas = aas;
        this.Literal = literal;
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsWithLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPFormatOptionsWithLiteral(Sequence<PlainAtom> text) :
        base(text) {
    }

    /// <summary>
    /// Builds an error node flagged as such; the three member fields keep their default values
    /// (null and an empty-default `Option`).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal GPFormatOptionsWithLiteral(ref LocationInfo locationInfo) :
        base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsWithLiteral(PlainAtom node) :
         base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return GPConstants.FormatOptionsWithLiteral; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // The order 0 keyword option, 1 `Aas`, 2 literal must agree with `SlotCount` and with the
        // serializer's write and read order; `Aas` fills the slot through its own `Option` method.
        switch (index) {
            case 0: return slot.Fill(this.KeywordOptions);
            case 1: return this.Aas.Fill(ref slot);
            case 2: return slot.Fill(this.Literal);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<GPFormatOptionsWithLiteral, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPFormatOptionsWithLiteral, Builder>
    {
        protected override GPFormatOptionsWithLiteral CreateErrorNode(ref LocationInfo location) {
            return new GPFormatOptionsWithLiteral(ref location);
        }

        protected override GPFormatOptionsWithLiteral CreateErrorNode(Sequence<PlainAtom> text) {
            return new GPFormatOptionsWithLiteral(text);
        }

        public override Builder CreateBuilder(GPFormatOptionsWithLiteral node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public GPFormatOptionsWithLiteral Copy(GPFormatOptionsKeyword keywordOptions = null, bool? aas = null, SqlExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // A null argument keeps the current member; for `aas`, true sets the `Aas` keyword, false
        // empties it, and null keeps it, so `Copy(aas: false)` on a node with the keyword yields
        // one without it.
        var result = GPEmit.Instance.CreateFormatOptionsWithLiteral(keywordOptions == null ? this.KeywordOptions : keywordOptions, aas.HasValue ? (aas.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option.Empty) : (Option<SqlKeyword>)this.Aas, literal == null ? this.Literal : literal);
        // Records the new node as a copy of this one, using the optional token source.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Each child goes through the replacer context and the node is rebuilt through the
        // emitter, so the validation in `GPEmit` applies to the result.
        return GPEmit.Instance.CreateFormatOptionsWithLiteral(
            ctx.Apply<GPFormatOptionsKeyword>(this.KeywordOptions),
            ctx.Apply<SqlKeyword>(this.Aas),
            ctx.Apply<SqlExpr>(this.Literal));
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : GP.Sql.Ast.GPExternalTableFormatOption.CompoundSerializer<GPFormatOptionsWithLiteral> {

        public override long Key { get { return uniqueKey; } }
        private const long uniqueKey = 639276723827942098;

        /// <summary>
        /// The write order here must match the read order in `CreateObject`, or the children would
        /// be read into the wrong members.
        /// </summary>
        protected override void WriteChildren(GPFormatOptionsWithLiteral node, SerializerContext ctx) {
            ctx.Write(node.KeywordOptions);
            node.Aas.Serialize(ctx);
            ctx.Write(node.Literal);
        }

        protected override GPFormatOptionsWithLiteral CreateObject(SerializerContext ctx) {
            // Uses the non-validating constructor, so nulls read from the stream are not rejected
            // here.
            return new GPFormatOptionsWithLiteral(
(GPFormatOptionsKeyword)ctx.Read(),
Option<SqlKeyword>.Read(ctx),
(SqlExpr)ctx.Read(),
            0);
        }
    }

    /// <summary>
    /// <see cref="GPFormatOptionsWithLiteral"/> typed <see cref="IAstBuilder"/> implementation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<GPFormatOptionsWithLiteral> {
        /// <summary>
        /// Seeds the builder from an existing node; `aas` is set only when the origin has the
        /// keyword, otherwise it stays null rather than false.
        /// </summary>
        public Builder(GPFormatOptionsWithLiteral origin = null) : base(origin) {
            if (origin != null) {
                this.keywordOptions = origin.KeywordOptions;
                if (origin.Aas.HasValue) {
                    this.aas = origin.Aas.HasValue;
                }
                // Assigns the member directly, bypassing the `Literal` setter's null check and
                // `SetModified`.
                this.literal.Value = origin.Literal;
            }
        }

        public override int TypeId { get { return GPConstants.FormatOptionsWithLiteral; } }

        private GPFormatOptionsKeyword keywordOptions;

        /// <summary>
        /// Gets or sets the <see cref="KeywordOptions"/> value.
        /// </summary>
        public GPFormatOptionsKeyword KeywordOptions {
            get { return this.keywordOptions; }
            set {
                // Null is accepted only when there is an origin, because `BuildImpl` then passes
                // it to `Copy`, where null means keep the origin's value.
                if (this.Origin == null && value == null) {
                    throw new ArgumentNullException("value", "KeywordOptions value can't be null.");
                }
                this.keywordOptions = value;
                this.SetModified();
            }
        }

        private bool? aas;

        /// <summary>
        /// Gets or sets the optional <see cref="Aas"/> value.
        /// </summary>
        public bool? Aas {
            get { return this.aas; }
            set {
                this.aas = value;
                this.SetModified();
            }
        }

        private BaseBuilder.Member<SqlExpr> literal;

        /// <summary>
        /// Gets or sets the <see cref="Literal"/> value.
        /// </summary>
        public SqlExpr Literal {
            get { return this.literal.Value; }
            set {
                // Unlike `KeywordOptions`, a null literal throws even when the builder has an
                // origin.
                this.literal.SetValue(value ?? throw new ArgumentNullException("value", "Literal value can't be null."), this);
            }
        }

        /// <summary>
        /// Creates a new or gets an existing <see cref="IAstBuilder{T}"/> that allows to modify the <see cref="Literal"/> in a recursive way.
        /// </summary>
        public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.literal);
        }

        /// <summary>
        /// Sets a builder-ready instance to use it when the <see cref="Literal"/> value is created.
        /// </summary>
        public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
            this.literal.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a <see cref="MemberProxy{TVal}"/> that can be used to get the value, the builder or set the value for the <see cref="Literal"/>.
        /// </summary>
        public MemberProxy<SqlExpr> GetLiteralSlot() {
            // The static lambda returns a reference to the `literal` field, so the proxy reads and
            // writes the builder's own storage.
            return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.literal);
        }

        protected override GPFormatOptionsWithLiteral BuildImpl() {
            if (this.Origin != null) {
                // `aas` is passed as null when it equals the origin's presence flag: with an
                // origin that has `Aas` and `aas` true, `true == true` gives null and `Copy` keeps
                // the existing keyword.
                return this.Origin.Copy(keywordOptions, aas == this.Origin.Aas.HasValue ? null : aas, literal.GetValue(), this.CopyTrackerToken);
            }
            try {
                // Without an origin, a fresh node is emitted with the builder's comments; a
                // missing required member surfaces from the emitter as `ArgumentNullException`.
                return GPEmit.Instance.FormatOptionsWithLiteral(keywordOptions, literal.GetValue(), aas, base.Comments);
            } catch (ArgumentNullException ex) {
                // The null exception is converted into the builder's missing-member exception
                // before rethrowing.
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
}
