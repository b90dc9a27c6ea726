/*
 * Represents a macro-definition statement as an immutable syntax-tree node with eight ordered
 * children: a start clause, a name, an optional column list, a keyword, an opening punctuator, an
 * optional using request modifier, a sequence of statements and a closing punctuator. Nodes come
 * from constructors that check the required children, from the nested Builder, from Copy and
 * Replace (both through TdEmit.Instance), or from the Serializer when reading a stream. The
 * constructors, GetSlot, the Serializer's write and read steps and the Builder all share one child
 * order, so a change to one must be made in all of them. Error nodes carry only a location, raw
 * text or an atom and leave every child unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

// ReSharper disable CheckNamespace
namespace Miberia.T12Data.Sql.Ast;
// ReSharper enable CheckNamespace

[Category("DDL", true, false)]
public class TdCreateMacro : SqlDataDefinitionLanguage, IT12DataAst, IDynamicGrammarElement, ISqlNodeWithSignatureDefinition, ISqlTopLevelObject, ISqlNamedElement, ISqlCodeUnit
{
    /// <summary>
    /// Required children: the validating constructors reject null for MacroStart, MacroName, Aas,
    /// Lpar, SqlStatement and Rpar, but the error-node constructors leave them null.
    /// </summary>
    public readonly TdMacroStart MacroStart;
    public readonly SqlName MacroName;
    /// <summary>
    /// Optional child wrapped in Option; GetSlot, the serializer and the Builder handle the empty
    /// case through the Option itself rather than by null checks.
    /// </summary>
    public readonly Option<TdMacroColumns> MacroColumns;
    public readonly SqlKeyword Aas;
    public readonly SqlPunctuator Lpar;
    public readonly Option<TdUsingRequestModifier> UsingRequestModifier;
    /// <summary>
    /// Body statements in source order; the sequence must not be null, though nothing here requires
    /// it to hold any element.
    /// </summary>
    public readonly Sequence<ISqlStatement> SqlStatement;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "CreateMacro";

    /// <summary>
    /// Copied from TdLanguageServices.InitToken in the static constructor; every instance
    /// constructor reads it with a discard.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Created on the first access of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Serialization key returned by Serializer.Key; it identifies this node type in a serialized
    /// stream, so data written with a different key can't be read back as this type.
    /// </summary>
    private const long uniqueKey = 639276723623995049L;

    static TdCreateMacro()
    {
        // Reading a static field of TdLanguageServices makes sure that type is initialized before
        // any node of this type is built.
        InitToken = TdLanguageServices.InitToken;
    }

    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // The leading word comes from the start clause, so the result is that clause's type
        // followed by a space and MACRO.
        return MacroStart.GetMacroStartType() + " MACRO";
    }

    public string CodeUnitCategory => "MACRO";

    /// <summary>
    /// Parameters are the macro's column sequence; the null-conditional yields null when the
    /// option's Value is null, so callers must handle a null result.
    /// </summary>
    public IEnumerable<ITypedParameter> StatementParameters => MacroColumns.Value?.ColumnSequence;

    public ISqlName GetName()
    {
        return MacroName;
    }

    public ElementKind GetElementKind()
    {
        return ElementKind.CreateMacro;
    }

    /// <summary>
    /// Validation runs inside the chained-constructor argument list, before the base constructor;
    /// MemberValidation either returns true or throws, so the null branch of the conditional is
    /// never taken and each argument is checked once.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateMacro(TdMacroStart macroStart, SqlName macroName, Option<TdMacroColumns> macroColumns, SqlKeyword aas, SqlPunctuator lpar, Option<TdUsingRequestModifier> usingRequestModifier, Sequence<ISqlStatement> sqlStatement, SqlPunctuator rpar)
        : this(MemberValidation(macroStart, macroName, aas, lpar, sqlStatement, rpar) ? macroStart : null, macroName, macroColumns, aas, lpar, usingRequestModifier, sqlStatement, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdMacroStart macroStart, SqlName macroName, SqlKeyword aas, SqlPunctuator lpar, Sequence<ISqlStatement> sqlStatement, SqlPunctuator rpar)
    {
        // Checks run in declaration order and the first null wins: with both aas and rpar null,
        // the exception names Aas.
        string missing = macroStart is null ? "MacroStart"
            : macroName is null ? "MacroName"
            : aas is null ? "Aas"
            : lpar is null ? "Lpar"
            : sqlStatement is null ? "SqlStatement"
            : rpar is null ? "Rpar"
            : null;
        if (missing != null)
        {
            // The first argument of ArgumentNullException is the parameter name, so the missing
            // member's name is reported.
            throw new ArgumentNullException(missing, "TdCreateMacro must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Skips validation; the trailing int only tells this signature apart from the validating one
    /// and is not used. The Serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateMacro(TdMacroStart macroStart, SqlName macroName, Option<TdMacroColumns> macroColumns, SqlKeyword aas, SqlPunctuator lpar, Option<TdUsingRequestModifier> usingRequestModifier, Sequence<ISqlStatement> sqlStatement, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        // Discarded read of the static field, done in every constructor.
        _ = InitToken;
        MacroStart = macroStart;
        MacroName = macroName;
        MacroColumns = macroColumns;
        Aas = aas;
        Lpar = lpar;
        UsingRequestModifier = usingRequestModifier;
        SqlStatement = sqlStatement;
        Rpar = rpar;
    }

    /// <summary>
    /// Same check as the plain validating constructor, but the node also records its source
    /// location through the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateMacro(TdMacroStart macroStart, SqlName macroName, Option<TdMacroColumns> macroColumns, SqlKeyword aas, SqlPunctuator lpar, Option<TdUsingRequestModifier> usingRequestModifier, Sequence<ISqlStatement> sqlStatement, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(macroStart, macroName, aas, lpar, sqlStatement, rpar) ? macroStart : null, macroName, macroColumns, aas, lpar, usingRequestModifier, sqlStatement, rpar)
    {
    }

    /// <summary>
    /// Passing false marks the node as not an error; the location-only error constructor below
    /// passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateMacro(ref LocationInfo locationInfo, TdMacroStart macroStart, SqlName macroName, Option<TdMacroColumns> macroColumns, SqlKeyword aas, SqlPunctuator lpar, Option<TdUsingRequestModifier> usingRequestModifier, Sequence<ISqlStatement> sqlStatement, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        MacroStart = macroStart;
        MacroName = macroName;
        MacroColumns = macroColumns;
        Aas = aas;
        Lpar = lpar;
        UsingRequestModifier = usingRequestModifier;
        SqlStatement = sqlStatement;
        Rpar = rpar;
    }

    /// <summary>
    /// Builds a located node with every child unset; isError is forwarded to the base unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateMacro(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error node made from raw text atoms; NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCreateMacro(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error node at a location; passes true as isError and leaves every child null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCreateMacro(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Wraps a single plain atom; no child is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateMacro(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Same type id as Builder.TypeId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.CreateMacro;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indexes 0 to 7 follow the field order and must agree with SlotCount; single children are
        // filled directly, while the optionals and the statement sequence fill the slot
        // themselves, so index 5 with no modifier goes to the empty Option's Fill.
        switch (index)
        {
            case 0:
                return slot.Fill((ICompound)MacroStart);
            case 1:
                return slot.Fill((ICompound)MacroName);
            case 2:
                return MacroColumns.Fill(ref slot);
            case 3:
                return slot.Fill((Atom)Aas);
            case 4:
                return slot.Fill((Atom)Lpar);
            case 5:
                return UsingRequestModifier.Fill(ref slot);
            case 6:
                return SqlStatement.Fill(ref slot);
            case 7:
                return slot.Fill((Atom)Rpar);
            default:
                // Any index outside 0..7, such as 8 or -1, ends here.
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;

    /// <summary>
    /// Shared factory for builders and error nodes; the ??= creates it on first use.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCreateMacro, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Each null argument keeps the current child, while a supplied Option, even an empty one,
    /// replaces it. Aas, Lpar and Rpar can't be changed here and are always reused. The new node
    /// comes from TdEmit.Instance and is then passed with this node and the optional token source
    /// to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCreateMacro Copy(TdMacroStart macroStart = null, SqlName macroName = null, Option<TdMacroColumns>? macroColumns = null, Option<TdUsingRequestModifier>? usingRequestModifier = null, Sequence<ISqlStatement> sqlStatement = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TdEmit.Instance.CreateCreateMacro(
            macroStart ?? MacroStart,
            macroName ?? MacroName,
            macroColumns ?? MacroColumns,
            Aas,
            Lpar,
            usingRequestModifier ?? UsingRequestModifier,
            sqlStatement ?? SqlStatement,
            Rpar);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, keywords and punctuators included, goes through ctx.Apply, so a replacement
        // can reach any slot; the result is always a new node.
        return TdEmit.Instance.CreateCreateMacro(
            ctx.Apply<TdMacroStart>(MacroStart),
            ctx.Apply<SqlName>(MacroName),
            ctx.Apply<TdMacroColumns>(MacroColumns),
            ctx.Apply<SqlKeyword>(Aas),
            ctx.Apply<SqlPunctuator>(Lpar),
            ctx.Apply<TdUsingRequestModifier>(UsingRequestModifier),
            ctx.Apply<ISqlStatement>(SqlStatement),
            ctx.Apply<SqlPunctuator>(Rpar));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    /// <summary>
    /// Supplies the factory hooks: error nodes use the location or text constructors, and
    /// CreateBuilder starts a Builder seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdCreateMacro, Builder>
    {
        protected override TdCreateMacro CreateErrorNode(ref LocationInfo location)
        {
            return new TdCreateMacro(ref location);
        }

        protected override TdCreateMacro CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCreateMacro(text);
        }

        public override Builder CreateBuilder(TdCreateMacro node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Found through the Export attribute as an ISerializerDelegate. CreateObject reads children
    /// back by position, so its order must match WriteChildren; swapping two writes would make a
    /// cast such as (SqlName) receive the wrong child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdCreateMacro>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdCreateMacro node, SerializerContext ctx)
        {
            ctx.Write(node.MacroStart);
            ctx.Write(node.MacroName);
            node.MacroColumns.Serialize(ctx);
            ctx.Write(node.Aas);
            ctx.Write(node.Lpar);
            node.UsingRequestModifier.Serialize(ctx);
            node.SqlStatement.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override TdCreateMacro CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor (trailing 0), so a stream with a null required
            // child yields a node instead of an exception.
            return new TdCreateMacro(
                (TdMacroStart)ctx.Read(),
                (SqlName)ctx.Read(),
                Option<TdMacroColumns>.Read(ctx),
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Option<TdUsingRequestModifier>.Read(ctx),
                Sequence<ISqlStatement>.Read(ctx),
                (SqlPunctuator)ctx.Read(),
                0);
        }
    }

    /// <summary>
    /// Mutable counterpart used to edit or assemble a node. Each single child is a Member that
    /// holds either a plain value or a nested builder, and BuildImpl prefers the nested builder's
    /// output. The statement list is kept as a sequence plus a lazily created SequenceBuilder; the
    /// keywords and punctuators have no builder member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCreateMacro>
    {
        private BaseBuilder.Member<TdMacroStart> macroStart;
        private BaseBuilder.Member<SqlName> macroName;
        private BaseBuilder.Member<TdMacroColumns> macroColumns;
        private BaseBuilder.Member<TdUsingRequestModifier> usingRequestModifier;
        private Sequence<ISqlStatement> sqlStatement;
        private SequenceBuilder<ISqlStatement> sqlStatementBuilder;

        public Builder(TdCreateMacro origin = null)
            : base(origin)
        {
            // When editing an existing node, values are seeded from it; optional children are
            // copied only when present, so an empty Option leaves the member unset.
            if (origin is not null)
            {
                macroStart.Value = origin.MacroStart;
                macroName.Value = origin.MacroName;
                if (origin.MacroColumns.HasValue)
                {
                    macroColumns.Value = origin.MacroColumns.Value;
                }
                if (origin.UsingRequestModifier.HasValue)
                {
                    usingRequestModifier.Value = origin.UsingRequestModifier.Value;
                }
                sqlStatement = origin.SqlStatement;
            }
        }

        /// <summary>
        /// Must match AstType so that builders and nodes share one type id.
        /// </summary>
        public override int TypeId => TdConstants.CreateMacro;

        public TdMacroStart MacroStart
        {
            get => macroStart.Value;
            // Required child: null is rejected here rather than at build time.
            set => macroStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MacroStart value can't be null."), this);
        }

        /// <summary>
        /// Gets a nested builder for the start clause from the given factory, working on the member
        /// passed by ref, so BuildImpl can use its output.
        /// </summary>
        public TBuilder GetMacroStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdMacroStart
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdMacroStart, TNode, TBuilder>(factory, ref macroStart);
        }

        public void SetMacroStartBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdMacroStart
        {
            macroStart.SetBuilder((IAstBuilder<TdMacroStart>)builder, this);
        }

        /// <summary>
        /// The proxy reaches the field through a ref-returning lambda, so writes go to this
        /// builder's own member rather than to a copy of it.
        /// </summary>
        public MemberProxy<TdMacroStart> GetMacroStartSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TdMacroStart>(this, builder => ref builder.macroStart);
        }

        public SqlName MacroName
        {
            get => macroName.Value;
            set => macroName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MacroName value can't be null."), this);
        }

        public TBuilder GetMacroNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref macroName);
        }

        public void SetMacroNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            macroName.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }

        public MemberProxy<SqlName> GetMacroNameSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.macroName);
        }

        public TdMacroColumns MacroColumns
        {
            get => macroColumns.Value;
            // Optional child: null is accepted and clears the value.
            set => macroColumns.SetValue(value, this);
        }

        public TBuilder GetMacroColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdMacroColumns
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdMacroColumns, TNode, TBuilder>(factory, ref macroColumns);
        }

        /// <summary>
        /// Convenience overload that uses TdMacroColumns.Factory.
        /// </summary>
        public TdMacroColumns.Builder GetMacroColumnsBuilder()
        {
            return GetMacroColumnsBuilder<TdMacroColumns, TdMacroColumns.Builder>(TdMacroColumns.Factory);
        }

        public void SetMacroColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdMacroColumns
        {
            macroColumns.SetBuilder((IAstBuilder<TdMacroColumns>)builder, this);
        }

        public MemberProxy<TdMacroColumns> GetMacroColumnsSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TdMacroColumns>(this, builder => ref builder.macroColumns);
        }

        public TdUsingRequestModifier UsingRequestModifier
        {
            get => usingRequestModifier.Value;
            set => usingRequestModifier.SetValue(value, this);
        }

        public TBuilder GetUsingRequestModifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdUsingRequestModifier
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdUsingRequestModifier, TNode, TBuilder>(factory, ref usingRequestModifier);
        }

        public TdUsingRequestModifier.Builder GetUsingRequestModifierBuilder()
        {
            return GetUsingRequestModifierBuilder<TdUsingRequestModifier, TdUsingRequestModifier.Builder>(TdUsingRequestModifier.Factory);
        }

        public void SetUsingRequestModifierBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdUsingRequestModifier
        {
            usingRequestModifier.SetBuilder((IAstBuilder<TdUsingRequestModifier>)builder, this);
        }

        public MemberProxy<TdUsingRequestModifier> GetUsingRequestModifierSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TdUsingRequestModifier>(this, builder => ref builder.usingRequestModifier);
        }

        /// <summary>
        /// Created on first access from the current sequence; edits made through it take precedence
        /// over sqlStatement in BuildImpl.
        /// </summary>
        public SequenceBuilder<ISqlStatement> SqlStatementBuilder => sqlStatementBuilder ??= CreateSequenceBuilder(sqlStatement);

        public Sequence<ISqlStatement> SqlStatement
        {
            get => sqlStatement;
            set
            {
                // Replacing the sequence marks the builder modified and drops any pending
                // SequenceBuilder, so its old edits can't override the new value.
                sqlStatement = value;
                SetModified();
                sqlStatementBuilder = null;
            }
        }

        protected override TdCreateMacro BuildImpl()
        {
            // A nested builder, when set, wins over the stored value; with neither, the result is
            // null.
            var builtColumns = ((IBuilder<TdMacroColumns>)macroColumns.Builder)?.Build() ?? macroColumns.Value;
            var builtModifier = ((IBuilder<TdUsingRequestModifier>)usingRequestModifier.Builder)?.Build() ?? usingRequestModifier.Value;
            var builtStatements = ((BaseBuilder<Sequence<ISqlStatement>>)sqlStatementBuilder)?.Build() ?? sqlStatement;
            // When editing, Copy keeps the origin's keywords and punctuators. Each optional is
            // wrapped with Option.New, so Copy never sees null and always takes the builder's
            // value rather than the origin's.
            if (Origin is not null)
            {
                return Origin.Copy(
                    macroStart.GetValue(),
                    macroName.GetValue(),
                    Option.New(builtColumns),
                    Option.New(builtModifier),
                    builtStatements,
                    CopyTrackerToken);
            }
            // A fresh node gets no keyword or punctuator arguments, so CreateMacro supplies them;
            // the builder's Comments are passed along.
            try
            {
                return TdEmit.Instance.CreateMacro(
                    macroStart.GetValue(),
                    macroName.GetValue(),
                    builtColumns,
                    builtModifier,
                    builtStatements,
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException from a missing required child becomes the builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
