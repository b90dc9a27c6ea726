/*
 * Represents an ordered sequence of inline column constraints as a single immutable syntax node,
 * and can return the first DEFAULT clause found among them. The validating constructors reject a
 * null sequence, while the error constructors build placeholder nodes from a location or raw text.
 * New nodes come from OraEmit, either directly or through Copy, Replace or the nested Builder. The
 * Builder starts from an existing node or from scratch. The Serializer writes and reads the node's
 * single child slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast;
public class OraColumnConstraintSequence : OraCompound, ISqlDefaultValueColumnOption, ISqlColumnDefinitionOption, ISqlCompound, ISqlOrderSensitiveOption, ISqlWrappedColumnConstraintOption
{
    /// <summary>
    /// This is the only child slot (index 0). It stays null on error nodes, because their
    /// constructors never assign it.
    /// </summary>
    public readonly Sequence<OraColumnInlineConstraint> ColumnConstraint;
    public const string NodeName = "ColumnConstraintSequence";
    private static NodeFactory? factory;
    /// <summary>
    /// Serializer.Key returns this value to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723778627509L;

    [SuppressMessage("Sonar", "S3358", Justification = "Auto-generated code")]
    public System.Collections.Generic.IEnumerable<SqlColumnConstraint> GetWrappedColumnConstraints()
    {
        foreach (OraColumnInlineConstraint item in ColumnConstraint)
        {
            yield return item.ColumnConstraint;
        }
    }
    public SqlExpr? GetDefaultValueExpression()
    {
        // Returns null when no DEFAULT constraint is present; otherwise returns that clause's
        // expression.
        return this.GetDefaultClause()?.GetExpressionValue();
    }

    public SqlDefaultClause? GetDefaultClause()
    {
        // The first match wins. For [NOT NULL, DEFAULT 1, DEFAULT 2], the clause of DEFAULT 1 is
        // returned and DEFAULT 2 is never reached.
        foreach (var constraint in ColumnConstraint)
        {
            if (constraint.ColumnConstraint is SqlDefaultColumnConstraint defaultColumnConstraint)
            {
                return defaultColumnConstraint.DefaultClause;
            }
        }
        return null;
    }

    /// <summary>
    /// The check runs inside the constructor initializer. A null sequence therefore throws
    /// ArgumentNullException naming "ColumnConstraint" before any base construction happens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraColumnConstraintSequence(Sequence<OraColumnInlineConstraint> columnConstraint)
        : this(MemberValidation(columnConstraint) ? columnConstraint : null!, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<OraColumnInlineConstraint> columnConstraint)
    {
        string? missingMember = columnConstraint is null ? "ColumnConstraint" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "OraColumnConstraintSequence must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter only separates this non-validating overload from the validating one. The
    /// Serializer's CreateObject builds through this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraColumnConstraintSequence(Sequence<OraColumnInlineConstraint> columnConstraint, int __filler) : base(0)
    {
        ColumnConstraint = columnConstraint;
    }

    /// <summary>
    /// Validates the sequence first, then delegates to the protected overload, whose parameters are
    /// in swapped order so that the two signatures stay distinct.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraColumnConstraintSequence(Sequence<OraColumnInlineConstraint> columnConstraint, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(columnConstraint) ? columnConstraint : null!)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraColumnConstraintSequence(ref LocationInfo locationInfo, Sequence<OraColumnInlineConstraint> columnConstraint) : base(ref locationInfo, false)
    {
        ColumnConstraint = columnConstraint;
    }

    /// <summary>
    /// This and the following constructors make error nodes, which leave ColumnConstraint
    /// unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraColumnConstraintSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraColumnConstraintSequence(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraColumnConstraintSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraColumnConstraintSequence(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.ColumnConstraintSequence;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only valid slot, which matches SlotCount of 1; any other index throws.
        if (index == 0)
        {
            return ColumnConstraint.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraColumnConstraintSequence, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public OraColumnConstraintSequence Copy(Sequence<OraColumnInlineConstraint>? columnConstraint = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Passing null keeps the current sequence. TrackCopy then links the new node to this one,
        // using the optional token source.
        OraColumnConstraintSequence copy = OraEmit.Instance.CreateColumnConstraintSequence(columnConstraint ?? ColumnConstraint);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with the replacer applied to the constraint sequence.
        return OraEmit.Instance.CreateColumnConstraintSequence(ctx.Apply<OraColumnInlineConstraint>(ColumnConstraint));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraColumnConstraintSequence, Builder>
    {
        protected override OraColumnConstraintSequence CreateErrorNode(ref LocationInfo location)
        {
            return new OraColumnConstraintSequence(ref location);
        }

        protected override OraColumnConstraintSequence CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraColumnConstraintSequence(text);
        }

        public override Builder CreateBuilder(OraColumnConstraintSequence node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraColumnConstraintSequence>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraColumnConstraintSequence node, SerializerContext ctx)
        {
            // This write must mirror the read in CreateObject, which takes back one sequence.
            node.ColumnConstraint.Serialize(ctx);
        }

        protected override OraColumnConstraintSequence CreateObject(SerializerContext ctx)
        {
            return new OraColumnConstraintSequence(Sequence<OraColumnInlineConstraint>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraColumnConstraintSequence>
    {
        private Sequence<OraColumnInlineConstraint>? columnConstraint;
        /// <summary>
        /// Once created, the sequence builder takes precedence over the plain sequence in
        /// BuildImpl.
        /// </summary>
        private SequenceBuilder<OraColumnInlineConstraint>? columnConstraintBuilder;

        public Builder(OraColumnConstraintSequence? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                columnConstraint = origin.ColumnConstraint;
            }
        }

        public override int TypeId => OraConstants.ColumnConstraintSequence;

        /// <summary>
        /// Created on first use and seeded with the current plain sequence, so it starts from the
        /// origin's constraints.
        /// </summary>
        public SequenceBuilder<OraColumnInlineConstraint> ColumnConstraintBuilder =>
            columnConstraintBuilder ??= CreateSequenceBuilder<OraColumnInlineConstraint>(columnConstraint);

        public Sequence<OraColumnInlineConstraint>? ColumnConstraint
        {
            get => columnConstraint;
            set
            {
                // Assigning a sequence discards any pending sequence builder, so the assigned
                // value is the one used at build time.
                columnConstraint = value;
                SetModified();
                columnConstraintBuilder = null;
            }
        }

        protected override OraColumnConstraintSequence BuildImpl()
        {
            if (Origin is not null)
            {
                // With an origin, the node is built by copying it. If both sources are null, Copy
                // falls back to the origin's sequence.
                return Origin.Copy(columnConstraintBuilder?.Build() ?? columnConstraint, CopyTrackerToken);
            }
            try
            {
                // Without an origin, a missing sequence surfaces as ArgumentNullException, which
                // is converted into the builder's missing-member exception.
                return OraEmit.Instance.ColumnConstraintSequence(columnConstraintBuilder?.Build() ?? columnConstraint);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
