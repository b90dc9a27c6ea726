/*
 * Represents the DROP PROCEDURE keyword pair as a syntax-tree node so the locations of both
 * keywords can be reached. It follows the same pattern as the statement node. Validating internal
 * constructors check both keywords for null, protected constructors assign them, GetSlot exposes
 * Drop then Procedure, and the Serializer writes and reads them in that order. The Builder
 * declares no keyword members of its own, so BuildImpl either copies its origin or emits a node
 * from the builder's comments alone.
 */
namespace Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

/// <summary>The "Drop procedure" part of the drop procedure statement - use to access locations</summary>
/// <grammarType>sequence</grammarType>
/// <remarks>
/// <para><![CDATA[DropProcedureStart := Drop Procedure]]></para>
/// </remarks>
public class SqlDropProcedureStart : SqlProcedureStart
{
    /// <summary>
    /// Slot 0. Required and checked for null by MemberValidation.
    /// </summary>
    public readonly SqlKeyword Drop;
    /// <summary>
    /// Slot 1. Required and checked after Drop.
    /// </summary>
    public readonly SqlKeyword Procedure;

    public new const string NodeName = "DropProcedureStart";

    #region Generated Methods
    /// <summary>
    /// Validation runs in the constructor initializer, so a null keyword throws before any field is
    /// set. The 0 argument selects the field-assigning overload without location info.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropProcedureStart(SqlKeyword drop, SqlKeyword procedure) : this(MemberValidation(drop, procedure) ? drop : default, procedure, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    [MemberNotNullWhen(returnValue: true, nameof(Drop), nameof(Procedure))]
    private static bool MemberValidation(SqlKeyword drop, SqlKeyword procedure)
    {
        // Drop is checked first, so when both keywords are null the exception names Drop.
        if (drop is null) throw new ArgumentNullException(nameof(Drop), "SqlDropProcedureStart must not contain null members.");
        if (procedure is null) throw new ArgumentNullException(nameof(Procedure), "SqlDropProcedureStart must not contain null members.");
        return true;
    }
    /// <summary>
    /// Assigns the keywords without validation. The Serializer calls this overload with filler 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedureStart(SqlKeyword drop, SqlKeyword procedure, int __filler) : base(0)
    {
        this.Drop = drop;
        this.Procedure = procedure;
    }
    [ExcludeFromCodeCoverage]
    internal SqlDropProcedureStart(SqlKeyword drop, SqlKeyword procedure, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, procedure) ? drop : default, procedure)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedureStart(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword procedure) : base(ref locationInfo)
    {
        this.Drop = drop;
        this.Procedure = procedure;
    }
    /// <summary>
    /// Error-node constructors leave both keywords null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedureStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlDropProcedureStart(Sequence<PlainAtom> text) : base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlDropProcedureStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedureStart(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.DropProcedureStart;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Order must match SlotCount and the serializer order.
        switch (index)
        {
            case 0: return slot.Fill(this.Drop);
            case 1: return slot.Fill(this.Procedure);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlDropProcedureStart, Builder> Factory => factory ?? (factory = new NodeFactory());
    private static NodeFactory? factory;
    /// <summary>
    /// Takes no member arguments, so every copy reuses the same Drop and Procedure keywords, and
    /// only the tracker source varies.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDropProcedureStart Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var result = SqlEmit.Instance.CreateDropProcedureStart(
            drop: this.Drop,
            procedure: this.Procedure);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from both keywords after the replacer context has been applied to
        // each.
        return SqlEmit.Instance.CreateDropProcedureStart(
            drop: ctx.Apply(this.Drop),
            procedure: ctx.Apply(this.Procedure));
    }
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<SqlDropProcedureStart, Builder>
    {
        protected override SqlDropProcedureStart CreateErrorNode(ref LocationInfo location)
        {
            return new SqlDropProcedureStart(ref location);
        }
        protected override SqlDropProcedureStart CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlDropProcedureStart(text);
        }
        public override Builder CreateBuilder(SqlDropProcedureStart node)
        {
            return new Builder(node);
        }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal sealed class Serializer : CompoundSerializer<SqlDropProcedureStart>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlDropProcedureStart node, SerializerContext ctx)
        {
            ctx.Write(node.Drop);
            ctx.Write(node.Procedure);
        }
        protected override SqlDropProcedureStart CreateObject(SerializerContext ctx)
        {
            // Reads the two keywords in the order written, so the first becomes Drop. No null
            // check is made.
            return new SqlDropProcedureStart(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                0);
        }
    }
    private const long uniqueKey = 639276723486018640;
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropProcedureStart>
    {
        /// <summary>
        /// Passes the origin to the base. No keyword state is loaded here.
        /// </summary>
        public Builder(SqlDropProcedureStart origin = null)
            : base(origin)
        {
        }
        public override int TypeId => SqlConstants.DropProcedureStart;
        protected override SqlDropProcedureStart BuildImpl()
        {
            // With an origin, returns a tracked copy of it with the same keywords.
            if (this.Origin is object)
            {
                return this.Origin.Copy(
                    trackerTokenSource: this.CopyTrackerToken);
            }
            else
            {
                // Without an origin, only the builder's comments are passed. An
                // ArgumentNullException from emitting is rethrown as the missing-member exception.
                try
                {
                    return SqlEmit.Instance.DropProcedureStart(
                        comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
    #endregion
}
