/*
 * Immutable syntax node for a routine's DEPENDS ON EXTENSION clause, with an optional leading NO,
 * three fixed keywords and an extension name. Protected constructors assign the children. The
 * internal overloads forward to them with either a filler value or a location, and the error
 * constructors leave the children unset. GetSlot exposes the five children by position. Copy uses
 * a three-state flag to keep, add or drop NO, while Replace maps every child through a replacer
 * context. Both build the new node through PgEmit. The Serializer writes the optional NO through
 * the Option's own serializer and then the four other children, and reads them back in the same
 * order.
 */
using System;

using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

///<summary>
/// Per-routine DEPENDS ON EXTENSION.
///</summary>
///<remarks>
///SYNTAX ::= No? Depends On Extension ExtensionName
///</remarks>
public partial class PgDependsOnExtension : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption, IPgAst, ISqlAlterStatementAction
{
    /// <summary>
    /// Optional NO, then the DEPENDS, ON and EXTENSION keywords, then the name, matching the SYNTAX
    /// remark.
    /// </summary>
    public readonly Option<SqlKeyword> No;
    public readonly PgKeyword Depends;
    public readonly SqlKeyword On;
    public readonly PgKeyword Extension;
    public readonly SqlName ExtensionName;

    public const string NodeName = "DependsOnExtension";

    /// <summary>
    /// Set from PgLanguageServices.InitToken in the static constructor, and read by each instance
    /// constructor.
    /// </summary>
    private static readonly global::Zenletia.Common.Nil InitToken;

    #region Factory
    /// <summary>
    /// Created on the first access of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    // This will cause the NodeFactory constructor to be called.
    public static Factory<PgDependsOnExtension, Builder> Factory
    {
    [ExcludeFromCodeCoverage]
    get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgDependsOnExtension, Builder>
    {
        /// <summary>
        /// Error-node hooks that build error-flagged nodes from a location or from raw text, with
        /// no children assigned.
        /// </summary>
        protected override PgDependsOnExtension CreateErrorNode(ref LocationInfo location)
        {
            return new PgDependsOnExtension(ref location);
        }

        protected override PgDependsOnExtension CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PgDependsOnExtension(text);
        }

        public override PgDependsOnExtension.Builder CreateBuilder(PgDependsOnExtension node)
        {
            return new PgDependsOnExtension.Builder(node);
        }
    }
    #endregion

    #region Constructors

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgKeyword depends, SqlKeyword on, PgKeyword extension, SqlName extensionName)
    {
        var missingChild = 
            depends == null ? "Depends" :
            on == null ? "On" :
            extension == null ? "Extension" :
            extensionName == null ? "ExtensionName" : null;

        if (missingChild != null)
        {
            throw new ArgumentNullException(missingChild, "PgDependsOnExtension must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal PgDependsOnExtension(Option<SqlKeyword> no, PgKeyword depends, SqlKeyword on, PgKeyword extension, SqlName extensionName) : this(no, depends, on, extension, extensionName, 0) { }

    [ExcludeFromCodeCoverage]
    internal PgDependsOnExtension(Option<SqlKeyword> no, PgKeyword depends, SqlKeyword on, PgKeyword extension, SqlName extensionName, ref LocationInfo locationInfo) : this(ref locationInfo, no, depends, on, extension, extensionName) { }

    [ExcludeFromCodeCoverage]
    protected PgDependsOnExtension(Option<SqlKeyword> no, PgKeyword depends, SqlKeyword on, PgKeyword extension, SqlName extensionName, int __filler) : base(0)
    { 
        _ = InitToken;
        this.No = no;
        this.Depends = depends;
        this.On = on;
        this.Extension = extension;
        this.ExtensionName = extensionName;
    }

    [ExcludeFromCodeCoverage]
    protected PgDependsOnExtension(ref LocationInfo locationInfo, Option<SqlKeyword> no, PgKeyword depends, SqlKeyword on, PgKeyword extension, SqlName extensionName) :
        base(ref locationInfo, false)
    {
                _ = InitToken;
        this.No = no;
        this.Depends = depends;
        this.On = on;
        this.Extension = extension;
        this.ExtensionName = extensionName;
    }

    [ExcludeFromCodeCoverage]
    protected PgDependsOnExtension(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal PgDependsOnExtension(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal PgDependsOnExtension(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgDependsOnExtension(PlainAtom node) :
        base(node)
    {
        _ = InitToken;
    }
    #endregion

    #region AST overrides
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return PgConstants.DependsOnExtension; }
    }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
                case 0:   return this.No.Fill(ref slot);
                case 1:   return slot.Fill(this.Depends);
                case 2:   return slot.Fill(this.On);
                case 3:   return slot.Fill(this.Extension);
                case 4:   return slot.Fill(this.ExtensionName);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 5; }
    }

    #endregion

    #region Copy

    [ExcludeFromCodeCoverage]
    public PgDependsOnExtension Copy(bool? no = null, SqlName extensionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = PgEmit.Instance.CreateDependsOnExtension(no.HasValue? no.Value? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No: Option.Empty: this.No, this.Depends, this.On, this.Extension, extensionName ?? this.ExtensionName);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    #region IReplacerContextProvider Implementation
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PgEmit.Instance.CreateDependsOnExtension(ctx.Apply(this.No), ctx.Apply(this.Depends), ctx.Apply(this.On), ctx.Apply(this.Extension), ctx.Apply(this.ExtensionName));
    }
    #endregion
    #endregion

    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<PgDependsOnExtension>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// No is written first through its own Serialize method. CreateObject reads it back with
        /// Option&lt;SqlKeyword&gt;.Read, then reads the four casts in this same order.
        /// </summary>
        protected override void WriteChildren(PgDependsOnExtension node, SerializerContext ctx)
        {
                    node.No.Serialize(ctx);
                    ctx.Write(node.Depends);
                    ctx.Write(node.On);
                    ctx.Write(node.Extension);
                    ctx.Write(node.ExtensionName);
        }

        protected override PgDependsOnExtension CreateObject(SerializerContext ctx)
        {
            // The filler overload is used, so deserialized children are assigned without a null
            // check.
            return new PgDependsOnExtension(
            Option<SqlKeyword>.Read(ctx),
            (PgKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (PgKeyword)ctx.Read(),
            (SqlName)ctx.Read(),
            0
            );
        }
    }
    #endregion

    #region Language Services
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return PgLanguageServices.Instance; }
    }
    #endregion

    private const long uniqueKey = 639276723731489894;
    
    /// <summary>
    /// Copies the shared init token from PgLanguageServices when the type is initialized.
    /// </summary>
    static PgDependsOnExtension()
    {
        InitToken = PgLanguageServices.InitToken;
    }
}
