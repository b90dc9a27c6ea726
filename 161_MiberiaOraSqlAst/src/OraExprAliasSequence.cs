/*
 * Models an Oracle list of expressions, each with an optional alias, separated by commas, as a
 * single-child node. Public construction validates that the sequence is not null, while the
 * serializer and the error-node factory use constructors that skip this check. Changes produce new
 * nodes through Copy, Replace or a Builder that holds either a whole sequence or a lazily created
 * sequence builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.Compound;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Miberia.Ora.Sql.Ast.OraConstants;

namespace Miberia.Ora.Sql.Ast;

[SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
public class OraExprAliasSequence
    : OraCompound
{
    /// <summary>
    /// The only child and the only slot; the constructors reached through OraEmit do not accept
    /// null for it.
    /// </summary>
    public readonly Sequence<OraExprAndAlias, SqlComma> ExprAliasSeq;

    public const string NodeName = "ExprAliasSequence";

    [ExcludeFromCodeCoverage]
    internal OraExprAliasSequence(Sequence<OraExprAndAlias, SqlComma> exprAliasSeq)
        : this(MemberValidation(exprAliasSeq) ? exprAliasSeq : null, __filler: 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<OraExprAndAlias, SqlComma> exprAliasSeq)
    {
        // Returns the member name only for a null sequence, so a non-null sequence, even an empty
        // one, passes.
        string member = exprAliasSeq is null ? nameof(ExprAliasSeq) : null;

        if (member is not null)
            throw new ArgumentNullException(member, $"{nameof(OraExprAliasSequence)} must not contain null members.");

        return true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the validating internal one; it
    /// performs no null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraExprAliasSequence(
        Sequence<OraExprAndAlias, SqlComma> exprAliasSeq,
        int __filler)
        : base(0)
    {
        ExprAliasSeq = exprAliasSeq;
    }

    [ExcludeFromCodeCoverage]
    internal OraExprAliasSequence(
        Sequence<OraExprAndAlias, SqlComma> exprAliasSeq,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(exprAliasSeq) ? exprAliasSeq : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraExprAliasSequence(
        ref LocationInfo locationInfo,
        Sequence<OraExprAndAlias, SqlComma> exprAliasSeq)
        : base(
            ref locationInfo,
            false)
    {
        ExprAliasSeq = exprAliasSeq;
    }

    [ExcludeFromCodeCoverage]
    protected OraExprAliasSequence(
        ref LocationInfo locationInfo,
        bool isError)
        : base(
            ref locationInfo,
            isError)
    {
    }

    [ExcludeFromCodeCoverage]
    internal protected OraExprAliasSequence(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always builds an error node, since it passes true as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal protected OraExprAliasSequence(ref LocationInfo locationInfo)
        : base(
            ref locationInfo,
            true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraExprAliasSequence(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.ExprAliasSequence;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the sequence; any other index throws, which matches SlotCount of 1.
        switch (index)
        {
            case 0: return ExprAliasSeq.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<OraExprAliasSequence, Builder> Factory =>
        factory ??= new NodeFactory();
    private class NodeFactory : Factory<OraExprAliasSequence, Builder>
    {
        protected override OraExprAliasSequence CreateErrorNode(ref LocationInfo location) => new OraExprAliasSequence(ref location);
        protected override OraExprAliasSequence CreateErrorNode(Sequence<PlainAtom> text) => new OraExprAliasSequence(text);
        public override Builder CreateBuilder(OraExprAliasSequence node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    public new OraExprAliasSequence Copy(Sequence<OraExprAndAlias, SqlComma> exprAliasSeq = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // A null argument keeps the current sequence, so Copy() with no arguments creates an
        // equivalent new node.
        var copy = OraEmit.Instance.CreateExprAliasSequence(exprAliasSeq ?? ExprAliasSeq);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        OraEmit.Instance.CreateExprAliasSequence(ctx.Apply(this.ExprAliasSeq));

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraExprAliasSequence>
    {
        public override long Key => OraExprAliasSequence.uniqueKey;

        protected override void WriteChildren(OraExprAliasSequence node, SerializerContext ctx)
        {
            SequenceExt.Serialize(node.ExprAliasSeq, ctx);
        }

        protected override OraExprAliasSequence CreateObject(SerializerContext ctx)
        {
            // Reads back the single sequence written by WriteChildren and uses the non-validating
            // constructor.
            return new OraExprAliasSequence(Sequence<OraExprAndAlias, SqlComma>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OraExprAliasSequence>
    {
        private Sequence<OraExprAndAlias, SqlComma> exprAliasSeq;
        /// <summary>
        /// Created only when ExprAliasSeqBuilder is first read, and seeded from the current
        /// sequence; once it exists, its output takes precedence over exprAliasSeq at build time.
        /// </summary>
        private SequenceBuilder<OraExprAndAlias, SqlComma> exprAliasSeqBuilder;

        public Builder(OraExprAliasSequence origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                // Starting from the origin's sequence means a build with no edits reproduces the
                // same list.
                this.exprAliasSeq = origin.ExprAliasSeq;
            }
        }

        public override int TypeId => OraConstants.ExprAliasSequence;

        public SequenceBuilder<OraExprAndAlias, SqlComma> ExprAliasSeqBuilder =>
            exprAliasSeqBuilder ??= CreateSequenceBuilder(exprAliasSeq);

        public Sequence<OraExprAndAlias, SqlComma> ExprAliasSeq
        {
            get
            {
                return exprAliasSeq;
            }

            set
            {
                exprAliasSeq = value;
                SetModified();
                // Discards any pending sequence builder, so edits made through it before this
                // assignment are dropped and the newly assigned sequence wins.
                exprAliasSeqBuilder = null;
            }
        }

        protected override OraExprAliasSequence BuildImpl()
        {
            // With an origin node the build is a Copy; a null result from both sources falls back
            // to the origin's own sequence.
            if (Origin is not null)
                return Origin.Copy(exprAliasSeq: this.exprAliasSeqBuilder?.Build() ?? exprAliasSeq, trackerTokenSource: CopyTrackerToken);

            try
            {
                return OraEmit.Instance.ExprAliasSequence(exprAliasSeq: this.exprAliasSeqBuilder?.Build() ?? exprAliasSeq);
            }
            catch (ArgumentNullException ex)
            {
                // A null sequence without an origin is reported as a missing-member error of this
                // builder.
                throw GetMissingMemberException(ex);
            }
        }
    }

    private const long uniqueKey = 639276723780789626L;
}
