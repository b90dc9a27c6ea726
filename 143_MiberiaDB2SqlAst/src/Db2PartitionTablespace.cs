/*
 * A DB2 partition property node holding one required sequence of tablespace clauses. The internal
 * constructors check that the sequence is not null before the protected constructors store it. The
 * error-node constructors leave it unset. The sequence is the node's only traversal slot and its
 * only serialized child. The Builder holds either a plain sequence or a sequence builder created
 * on demand, and uses the builder's result whenever one exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast;

public class Db2PartitionTablespace : Db2PartitionProperty
{
    /// <summary>
    /// Required and never null on a node built through the validating constructors.
    /// </summary>
    public readonly Sequence<Db2TablespaceClause> Tablespace;

    /// <summary>
    /// Name of node that signals this class: PartitionTablespace
    /// </summary>
    public new const string NodeName = "PartitionTablespace";

    private static NodeFactory factory;
    private const long uniqueKey = 639276723740182943L;

    /// <summary>
    /// The check runs in the this(...) argument list, before the field is stored. The 0 only picks
    /// the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2PartitionTablespace(Sequence<Db2TablespaceClause> tablespace)
        : this(MemberValidation(tablespace) ? tablespace : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<Db2TablespaceClause> tablespace)
    {
        // Only a null reference is rejected; any non-null sequence passes.
        string missing = tablespace is null ? "Tablespace" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "Db2PartitionTablespace must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The filler int only tells this overload apart. It does no checking and is what the
    /// serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2PartitionTablespace(Sequence<Db2TablespaceClause> tablespace, int __filler)
        : base(0)
    {
        Tablespace = tablespace;
    }

    [ExcludeFromCodeCoverage]
    internal Db2PartitionTablespace(Sequence<Db2TablespaceClause> tablespace, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(tablespace) ? tablespace : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionTablespace(ref LocationInfo locationInfo, Sequence<Db2TablespaceClause> tablespace)
        : base(ref locationInfo, false)
    {
        Tablespace = tablespace;
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionTablespace(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2PartitionTablespace(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2PartitionTablespace(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionTablespace(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.PartitionTablespace;

    /// <summary>
    /// Index 0 is the only slot, which matches SlotCount of 1. Any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return Tablespace.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2PartitionTablespace, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps the current sequence, so Copy() with no arguments gives an equal node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2PartitionTablespace Copy(Sequence<Db2TablespaceClause> tablespace = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        Db2PartitionTablespace copy = Db2Emit.Instance.CreatePartitionTablespace(tablespace ?? Tablespace);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the context to every clause in the sequence and builds a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return Db2Emit.Instance.CreatePartitionTablespace(ctx.Apply<Db2TablespaceClause>(Tablespace));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2PartitionTablespace, Builder>
    {
        protected override Db2PartitionTablespace CreateErrorNode(ref LocationInfo location)
        {
            return new Db2PartitionTablespace(ref location);
        }

        protected override Db2PartitionTablespace CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new Db2PartitionTablespace(text);
        }

        public override Builder CreateBuilder(Db2PartitionTablespace node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2PartitionTablespace>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(Db2PartitionTablespace node, SerializerContext ctx)
        {
            // Writes the sequence as the single child. CreateObject reads it back in the same
            // position.
            SequenceExt.Serialize<Db2TablespaceClause>(node.Tablespace, ctx);
        }

        protected override Db2PartitionTablespace CreateObject(SerializerContext ctx)
        {
            return new Db2PartitionTablespace(Sequence<Db2TablespaceClause>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2PartitionTablespace>
    {
        /// <summary>
        /// tablespace is the plain value. tablespaceBuilder, when not null, holds pending edits and
        /// takes precedence at build time.
        /// </summary>
        private Sequence<Db2TablespaceClause> tablespace;
        private SequenceBuilder<Db2TablespaceClause> tablespaceBuilder;

        public Builder(Db2PartitionTablespace origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                tablespace = origin.Tablespace;
            }
        }

        public override int TypeId => Db2Constants.PartitionTablespace;

        /// <summary>
        /// Created on first access from the current tablespace value. It stays cached until the
        /// Tablespace setter clears it.
        /// </summary>
        public SequenceBuilder<Db2TablespaceClause> TablespaceBuilder =>
            tablespaceBuilder ?? (tablespaceBuilder = CreateSequenceBuilder<Db2TablespaceClause>(tablespace));

        public Sequence<Db2TablespaceClause> Tablespace
        {
            get => tablespace;
            set
            {
                tablespace = value;
                SetModified();
                // Drops the old builder so its edits do not override the new value. Example: set
                // Tablespace to S after editing TablespaceBuilder, and the build uses S.
                tablespaceBuilder = null;
            }
        }

        /// <summary>
        /// A built sequence builder wins over the plain field. With an origin, the new node comes
        /// from Copy. Without one, the emitter creates it, and an ArgumentNullException becomes the
        /// builder's missing-member exception.
        /// </summary>
        protected override Db2PartitionTablespace BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(((BaseBuilder<Sequence<Db2TablespaceClause>>)tablespaceBuilder)?.Build() ?? tablespace, CopyTrackerToken);
            }
            try
            {
                return Db2Emit.Instance.PartitionTablespace(((BaseBuilder<Sequence<Db2TablespaceClause>>)tablespaceBuilder)?.Build() ?? tablespace);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
