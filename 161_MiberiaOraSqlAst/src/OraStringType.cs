/*
 * Represents an Oracle character data type in the syntax tree as two children, a keyword and a
 * size, and reports itself as SqlType.Character, printing only the keyword's text. Nodes are made
 * through OraEmit, copied with Copy, rebuilt child by child through Replace, and written and read
 * by the nested Serializer in String-then-Size order. The nested Builder edits only the size; the
 * keyword comes from the origin node or from OraEmit.StringType. The internal constructors reject
 * null children, while the error-node constructors used by NodeFactory leave both fields unset.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Ora.Sql.Ast
{
[Category("Data Type", true, false)]
public partial class OraStringType : SqlDataType, IDynamicGrammarElement
{
    public const string NodeName = "StringType";
/// <summary>
/// Fixed to Character whatever the keyword or size holds, so callers branching on Value cannot tell
/// string types apart by it.
/// </summary>
public override SqlType Value => SqlType.Character;

    public override ITypeSize GetSize() => Size;
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // The grammar element is the simple name, which is the keyword text as written, with no
        // case change.
        return GetName(NameFormat.Simple);
    }

    public override string GetName(NameFormat format)
    {
        // The format is ignored: every format yields the keyword text alone, without the size.
        return String.Text;
    }

    public override IEnumerable<string> Names
    {
        get
        {
            // Yields exactly one entry, the empty string, rather than the keyword text.
            yield return string.Empty;
        }
    }

}
}

namespace Miberia.Ora.Sql.Ast
{
public partial class OraStringType
{
    public readonly SqlKeyword String;
    public readonly SqlDataTypeSize Size;
    /// <summary>
    /// Set from OraLanguageServices.InitToken in the static constructor; reading that static field
    /// makes OraLanguageServices initialize before this type's first node is created.
    /// </summary>
    private static readonly Nil InitToken;

    static OraStringType()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    internal OraStringType(SqlKeyword @string, SqlDataTypeSize size) : this(MemberValidation(@string, size) ? @string : default, size, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @string, SqlDataTypeSize size)
    {
        // String is checked before Size, so when both are null the exception names String.
        var arg =
            @string == null ? nameof(String) :
            size == null ? nameof(Size) :
            null;
        if (arg != null) throw new ArgumentNullException(arg, "OraStringType must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraStringType(SqlKeyword @string, SqlDataTypeSize size, int __filler) : base(0)
    {
        var __token = InitToken;
        String = @string;
        Size = size;
    }

    [ExcludeFromCodeCoverage]
    internal OraStringType(SqlKeyword @string, SqlDataTypeSize size, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@string, size) ? @string : default, size) { }

    [ExcludeFromCodeCoverage]
    protected OraStringType(ref LocationInfo locationInfo, SqlKeyword @string, SqlDataTypeSize size) : base(ref locationInfo, false)
    {
        var __token = InitToken;
        String = @string;
        Size = size;
    }

    [ExcludeFromCodeCoverage]
    protected OraStringType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        var __token = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraStringType(Sequence<PlainAtom> text) : base(text) { var __token = InitToken; }
    [ExcludeFromCodeCoverage]
    protected internal OraStringType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var __token = InitToken; }
    [ExcludeFromCodeCoverage]
    protected OraStringType(PlainAtom node) : base(node) { var __token = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.StringType;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order matches the serializer: 0 is the keyword, 1 the size; any other index throws.
        if (index == 0)
            return slot.Fill(String);
        if (index == 1)
            return slot.Fill(Size);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraStringType, Builder>
    {
        protected override OraStringType CreateErrorNode(ref LocationInfo location) => new OraStringType(ref location);
        protected override OraStringType CreateErrorNode(Sequence<PlainAtom> text) => new OraStringType(text);
        public override Builder CreateBuilder(OraStringType node) => new Builder(node);
    }

    static Factory<OraStringType, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraStringType, Builder> Factory => factory == null ? factory = new NodeFactory() : factory;

    [ExcludeFromCodeCoverage]
    public OraStringType Copy(SqlDataTypeSize size = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null size argument keeps the current Size, and String is always carried over; so
        // Copy() rebuilds with both existing children, while Copy(s) swaps in s.
        var newNode = OraEmit.Instance.CreateStringType(String, size ?? Size);
        // Links the new node to this one for copy tracking, using the given token source if one is
        // passed.
        base.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is passed through the replacer separately and a fresh node is made from the
        // results.
        return OraEmit.Instance.CreateStringType(ctx.Apply(String), ctx.Apply(Size));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;

    private const long uniqueKey = 639276723780898813L;

    [ExcludeFromCodeCoverage]

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraStringType>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraStringType node, SerializerContext ctx)
        {
            ctx.Write(node.String);
            ctx.Write(node.Size);
        }

        /// <summary>
        /// Reads the children back in the order WriteChildren wrote them, through the constructor
        /// that skips validation.
        /// </summary>
        protected override OraStringType CreateObject(SerializerContext ctx) => new OraStringType((SqlKeyword)ctx.Read(), (SqlDataTypeSize)ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraStringType>
    {
        public Builder(OraStringType origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Starts from the origin's size so an unchanged builder rebuilds the same size.
                size.Value = origin.Size;
            }
        }

        public override int TypeId => OraConstants.StringType;

        Member<SqlDataTypeSize> size;
        /// <summary>
        /// Null is refused here, so the builder holds either a real size or nothing set yet.
        /// </summary>
        public SqlDataTypeSize Size { get => size.Value; set => size.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Size value can't be null."), this); }
        public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref size);
        public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize => size.SetBuilder(builder, this);
        public MemberProxy<SqlDataTypeSize> GetSizeSlot() => CreateMemberProxy(this, new MemberAccessor<SqlDataTypeSize, Builder>(builder => ref builder.size));

        protected override OraStringType BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, a pending size builder wins over the stored size, and the result
                // is a tracked copy keeping the origin's keyword.
                var newNode = Origin.Copy(size.Builder?.Build() ?? size.Value, CopyTrackerToken);
                return newNode;
            }
            try
            {
                // Without an origin, OraEmit.StringType gets the size and the builder's comments;
                // an ArgumentNullException from it is turned into the builder's missing-member
                // exception.
                return OraEmit.Instance.StringType(size.Builder?.Build() ?? size.Value, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
