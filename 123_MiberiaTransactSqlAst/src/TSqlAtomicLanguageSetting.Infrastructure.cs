/*
 * Supplies construction, slot access, serialization, copying and rewriting for
 * TSqlAtomicLanguageSetting, a node with one child, Language. The internal constructors check
 * Language for null, then delegate to protected constructors that only assign it. The serializer
 * and error-node factory call the protected constructors directly. Copy and Replace both rebuild
 * the node through TSqlEmit instead of changing the existing one.
 */
#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public partial class TSqlAtomicLanguageSetting
{
    #region Construction
    /// <summary>
    /// The ternary always picks language; it only serves to run MemberValidation first, which
    /// throws ArgumentNullException naming Language when it is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAtomicLanguageSetting(SqlKeyword language)
        : this(MemberValidation(language) ? language : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword language)
    {
        string nullPart = language == null ? "Language" : null;
        if (nullPart != null)
        {
            throw new System.ArgumentNullException(nullPart, "TSqlAtomicLanguageSetting must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns without validation; the serializer reaches this constructor with whatever value it
    /// read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAtomicLanguageSetting(
        SqlKeyword language,
        int __filler)
        : base(0)
    {
        this.Language = language;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlAtomicLanguageSetting(SqlKeyword language, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(language) ? language : null)
    {
    }

    /// <summary>
    /// Assigns the same field as the filler constructor, but passes the location and a false error
    /// flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAtomicLanguageSetting(ref LocationInfo locationInfo, SqlKeyword language)
        : base(ref locationInfo, false)
    {
        this.Language = language;
    }

    #endregion Construction

    #region Extra construction

    /// <summary>
    /// These constructors leave Language null; the ref LocationInfo overload below flags the node
    /// as an error by passing true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAtomicLanguageSetting(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlAtomicLanguageSetting(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlAtomicLanguageSetting(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAtomicLanguageSetting(PlainAtom node) : base(node)
    {
    }
    #endregion Extra construction

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TSqlConstants.AtomicLanguageSetting; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Only index 0 exists, and it holds Language; index 1 or higher throws, consistent with
        // SlotCount of 1.
        if (index == 0)
        {
            return slot.Fill(this.Language);
        }
        else
        {
            throw new System.ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    /// <summary>
    /// Serves as the serializer's Key for this node type.
    /// </summary>
    const long uniqueKey = 639276723842439429L;

    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAtomicLanguageSetting, TSqlAtomicLanguageSetting.Builder> Factory
    {
        // The factory is created on first access and reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlAtomicLanguageSetting, TSqlAtomicLanguageSetting.Builder>
    {
        protected override TSqlAtomicLanguageSetting CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAtomicLanguageSetting(ref location);
        }
        protected override TSqlAtomicLanguageSetting CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlAtomicLanguageSetting(text);
        }
        public override TSqlAtomicLanguageSetting.Builder CreateBuilder(TSqlAtomicLanguageSetting node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAtomicLanguageSetting>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TSqlAtomicLanguageSetting node, SerializerContext ctx)
        {
            ctx.Write(node.Language);
        }

        protected override TSqlAtomicLanguageSetting CreateObject(SerializerContext ctx)
        {
            // Reads back the one child that WriteChildren wrote, through the unvalidated filler
            // constructor.
            return new TSqlAtomicLanguageSetting((SqlKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public TSqlAtomicLanguageSetting Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // No member can be overridden here: the copy reuses Language, and TrackCopy records it
        // against the optional token source.
        TSqlAtomicLanguageSetting result = TSqlEmit.Instance.CreateAtomicLanguageSetting(Language);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from Language after the replacer context has been applied to it.
        return TSqlEmit.Instance.CreateAtomicLanguageSetting(
            ctx.Apply(Language));
    }
}
