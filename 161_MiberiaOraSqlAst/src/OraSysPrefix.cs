/*
 * Holds the SYS schema prefix of a qualified name as two children, a keyword and the dot that
 * follows it. Nodes come from validating internal constructors or OraEmit; copies and replacements
 * rebuild the node through OraEmit.CreateSysPrefix, and the nested Serializer writes and reads Sys
 * then Dot. Its Builder has no editable members: it either copies its origin or asks
 * OraEmit.SysPrefix for a fresh prefix, passing only the collected comments.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
public partial class OraSysPrefix : SqlCompound, IOraAst
{
    public const string NodeName = "SysPrefix";
}
}

namespace Miberia.Ora.Sql.Ast
{
public partial class OraSysPrefix
{
    public readonly OraKeyword Sys;
    public readonly SqlOperator Dot;
    private static readonly Nil InitToken;

    static OraSysPrefix()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    internal OraSysPrefix(OraKeyword sys, SqlOperator dot) : this(MemberValidation(sys, dot) ? sys : default, dot, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OraKeyword sys, SqlOperator dot)
    {
        // Sys is checked before Dot, so with both null the exception names Sys.
        var arg =
            sys == null ? nameof(Sys) :
            dot == null ? nameof(Dot) :
            null;
        if (arg != null) throw new ArgumentNullException(arg, "OraSysPrefix must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraSysPrefix(OraKeyword sys, SqlOperator dot, int __filler) : base(0)
    {
        var __token = InitToken;
        Sys = sys;
        Dot = dot;
    }

    [ExcludeFromCodeCoverage]
    internal OraSysPrefix(OraKeyword sys, SqlOperator dot, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sys, dot) ? sys : default, dot) { }

    [ExcludeFromCodeCoverage]
    protected OraSysPrefix(ref LocationInfo locationInfo, OraKeyword sys, SqlOperator dot) : base(ref locationInfo, false)
    {
        var __token = InitToken;
        Sys = sys;
        Dot = dot;
    }

    [ExcludeFromCodeCoverage]
    protected OraSysPrefix(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        var __token = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraSysPrefix(Sequence<PlainAtom> text) : base(text) { var __token = InitToken; }
    [ExcludeFromCodeCoverage]
    protected internal OraSysPrefix(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var __token = InitToken; }
    [ExcludeFromCodeCoverage]
    protected OraSysPrefix(PlainAtom node) : base(node) { var __token = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.SysPrefix;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the keyword and 1 the dot, the same order the serializer uses; other indexes
        // throw.
        if (index == 0)
            return slot.Fill(Sys);
        if (index == 1)
            return slot.Fill(Dot);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraSysPrefix, Builder>
    {
        protected override OraSysPrefix CreateErrorNode(ref LocationInfo location) => new OraSysPrefix(ref location);
        protected override OraSysPrefix CreateErrorNode(Sequence<PlainAtom> text) => new OraSysPrefix(text);
        public override Builder CreateBuilder(OraSysPrefix node) => new Builder(node);
    }

    static Factory<OraSysPrefix, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraSysPrefix, Builder> Factory => factory == null ? factory = new NodeFactory() : factory;

    [ExcludeFromCodeCoverage]
    public OraSysPrefix Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Reuses both existing children; there is nothing to override, so a copy differs from this
        // node only by identity and tracking.
        var newNode = OraEmit.Instance.CreateSysPrefix(Sys, Dot);
        base.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer to each child and builds a new prefix from the results.
        return OraEmit.Instance.CreateSysPrefix(ctx.Apply(Sys), ctx.Apply(Dot));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;

    private const long uniqueKey = 639276723780900653L;

    [ExcludeFromCodeCoverage]

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraSysPrefix>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraSysPrefix node, SerializerContext ctx)
        {
            ctx.Write(node.Sys);
            ctx.Write(node.Dot);
        }

        /// <summary>
        /// Reads back in WriteChildren order through the constructor that skips validation.
        /// </summary>
        protected override OraSysPrefix CreateObject(SerializerContext ctx) => new OraSysPrefix((OraKeyword)ctx.Read(), (SqlOperator)ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraSysPrefix>
    {
        public Builder(OraSysPrefix origin = null) : base(origin)
        {
        }

        public override int TypeId => OraConstants.SysPrefix;


        protected override OraSysPrefix BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin the builder only makes a tracked copy, since it carries no member
                // values of its own.
                var newNode = Origin.Copy(CopyTrackerToken);
                return newNode;
            }
            try
            {
                // Without an origin only the comments are passed and the children come from
                // OraEmit.SysPrefix; a null-argument failure becomes the builder's missing-member
                // exception.
                return OraEmit.Instance.SysPrefix(Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
