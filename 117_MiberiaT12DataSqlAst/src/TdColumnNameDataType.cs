/*
 * Represents a column name with an optional data type and an optional character-set clause as an
 * immutable syntax-tree node that extends SqlColumnNameDataType. Nodes come from the validating
 * constructors, which reject a null column name, or from Copy, Replace, the serializer and the
 * Builder, which route through TdEmit.Instance or the unchecked filler constructor. The three
 * children keep a fixed order (column name, data type, character set). GetSlot, the serializer's
 * write and read, and the Builder all follow that order, so a new member has to be added the same
 * way in each. Error nodes come only from NodeFactory and leave CharacterSet unassigned.
 */
#nullable enable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Data type of a column name in a column constraint specification.
/// </summary>
public class TdColumnNameDataType : SqlColumnNameDataType
                                  , ITdCompound
                                  , IT12DataAst
{
    /// <summary>
    /// An Option, so a node may hold no character set. The attribute orders it after DataType,
    /// which matches slot 2 in GetSlot and the serializer's write order.
    /// </summary>
    [Compound.After(nameof(SqlColumnNameDataType.DataType))]
    public readonly Option<TdAbstractCharacterDataType> CharacterSet;

    public new const string NodeName = "ColumnNameDataType";

    /// <summary>
    /// Copied from TdLanguageServices.InitToken in the static constructor. Each instance
    /// constructor reads it into a discard, so TdLanguageServices has been touched before any node
    /// of this type exists.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Cached NodeFactory, created on the first access of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory? factory;

    /// <summary>
    /// Returned as Serializer.Key so that serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723623612715L;

    static TdColumnNameDataType()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Validating constructor. MemberValidation runs inside the constructor initializer, before any
    /// base constructor, and it either throws or returns true. The null! branch is therefore never
    /// taken, and a null column name never reaches the base. The data type and the character set
    /// are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdColumnNameDataType(
        SqlName columnName
        , Option<SqlDataType> dataType
        , Option<TdAbstractCharacterDataType> characterSet
        ) : this(MemberValidation(columnName) ? columnName : null!, dataType, characterSet, 0)
    {
    }

    /// <summary>
    /// Only the column name is required. It returns a bool so that it can sit in a conditional
    /// expression inside a constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName columnName)
    {
        // Holds the name of the null member, which here can only be ColumnName, for use as the
        // exception's parameter name.
        string? paramName =
            columnName is null ? nameof(ColumnName) : null;
        if (paramName is not null)
        {
            throw new ArgumentNullException(
                paramName, $"{nameof(TdColumnNameDataType)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Unchecked constructor, told apart from the validating one by the trailing int. The
    /// validating constructor and the serializer's CreateObject both call it, so input that reaches
    /// it directly is not null-checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected TdColumnNameDataType(
        SqlName columnName
        , Option<SqlDataType> dataType
        , Option<TdAbstractCharacterDataType> characterSet
        , int __filler
        ) : base(columnName, dataType, 0)
    {
        _ = InitToken;
        this.CharacterSet = characterSet;
    }

    /// <summary>
    /// Runs the same validation as the plain constructor, then forwards to the location-carrying
    /// constructor so that the node records its source position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdColumnNameDataType(
        SqlName columnName
        , Option<SqlDataType> dataType
        , Option<TdAbstractCharacterDataType> characterSet
        , ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(columnName) ? columnName : null!, dataType, characterSet)
    {
    }

    /// <summary>
    /// Unchecked counterpart that passes the location, column name and data type to the base and
    /// stores the character set itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected TdColumnNameDataType(
        ref LocationInfo locationInfo
        , SqlName columnName
        , Option<SqlDataType> dataType
        , Option<TdAbstractCharacterDataType> characterSet
        ) : base(ref locationInfo, columnName, dataType)
    {
        _ = InitToken;
        this.CharacterSet = characterSet;
    }

    /// <summary>
    /// The error-node constructors from here on pass only a location, text or an atom to the base
    /// and never assign CharacterSet, which keeps its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdColumnNameDataType(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdColumnNameDataType(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory.CreateErrorNode. It passes true as the base's isError flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdColumnNameDataType(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnNameDataType(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Uses the same TdConstants value as Builder.TypeId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ColumnNameDataType;

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Maps child indices to members: 0 is the column name, 1 the data type and 2 the character
        // set. The optional members fill the slot through their own Option.Fill. SlotCount must
        // stay equal to the number of cases.
        switch (index)
        {
            case 0:
                return slot.Fill(ColumnName);
            case 1:
                return DataType.Fill(ref slot);
            case 2:
                return CharacterSet.Fill(ref slot);
            // Any index outside 0 to 2, for example 3 or -1, throws.
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Gets the TdColumnNameDataType factory instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdColumnNameDataType, Builder> Factory =>
        factory ??= new NodeFactory();

    /// <summary>
    /// Creates a copy of this TdColumnNameDataType instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    public TdColumnNameDataType Copy(
        SqlName? columnName = null
        , Option<SqlDataType>? dataType = default
        , Option<TdAbstractCharacterDataType>? characterSet = default
        , ICopyTrackerTokenSource? trackerTokenSource = null
        )
    {
        // Each argument left null keeps this node's member, and any supplied value replaces it. A
        // new node is always built through TdEmit.Instance, even when every argument is null.
        TdColumnNameDataType node = TdEmit.Instance.CreateColumnNameDataType(
          columnName ?? this.ColumnName
        , dataType ?? this.DataType
        , characterSet ?? this.CharacterSet
        );
        // Links the new node to this one through the optional tracker token source.
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Maintainability",
        "CA1502:Avoid excessive complexity",
        Justification = "Generated code.")]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with each child run through the replacer context, in slot order.
        return TdEmit.Instance.CreateColumnNameDataType(
          ctx.Apply<SqlName>(this.ColumnName)
        , ctx.Apply<SqlDataType>(this.DataType)
        , ctx.Apply<TdAbstractCharacterDataType>(this.CharacterSet)
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    [SuppressMessage(
        "Microsoft.Performance",
        "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Instantiated by factory instance.")]
    private class NodeFactory : Factory<TdColumnNameDataType, Builder>
    {
        /// <summary>
        /// Builds an error node from a location only; the chained constructor marks it as an error.
        /// </summary>
        protected override TdColumnNameDataType CreateErrorNode(ref LocationInfo location)
        {
            return new TdColumnNameDataType(ref location);
        }

        protected override TdColumnNameDataType CreateErrorNode(
          Sequence<PlainAtom> text
        )
        {
            // Builds an error node that holds raw text atoms.
            return new TdColumnNameDataType(text);
        }

        public override Builder CreateBuilder(TdColumnNameDataType node)
        {
            // Seeds the builder with this node as its origin, so BuildImpl takes the Copy path.
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdColumnNameDataType>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(
            TdColumnNameDataType node
            , SerializerContext ctx
        )
        {
            // The write order (column name, data type, character set) must match the read order in
            // CreateObject.
            ctx.Write(node.ColumnName);
            node.DataType.Serialize(ctx);
            node.CharacterSet.Serialize(ctx);
        }

        [SuppressMessage("Maintainability",
            "CA1502:Avoid excessive complexity",
            Justification = "Generated code.")]
        protected override TdColumnNameDataType CreateObject(SerializerContext ctx)
        {
            // Reads in write order and calls the filler constructor, so MemberValidation is not
            // run on deserialized data.
            return new TdColumnNameDataType(
                (SqlName)ctx.Read()
                , Option<SqlDataType>.Read(ctx)
                , Option<TdAbstractCharacterDataType>.Read(ctx)
                , 0
                );
        }
    }

    /// <summary>
    /// Builds TdColumnNameDataType abstract syntax tree instances.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdColumnNameDataType>
    {
        /// <summary>
        /// Each Member can hold a value and a child builder. BuildImpl prefers the child builder's
        /// result over the stored value.
        /// </summary>
        private Member<SqlName> columnName;
        private Member<SqlDataType> dataType;
        private Member<TdAbstractCharacterDataType> characterSet;

        /// <summary>
        /// With an origin, the column name is always copied, but the optional members are copied
        /// only when the origin's Option has a value, so absent ones stay unset in the builder.
        /// </summary>
        public Builder(TdColumnNameDataType? origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                this.columnName.Value = origin.ColumnName;
                if (origin.DataType.HasValue)
                {
                    this.dataType.Value = origin.DataType.Value;
                }
                if (origin.CharacterSet.HasValue)
                {
                    this.characterSet.Value = origin.CharacterSet.Value;
                }
            }
        }

        public override int TypeId => TdConstants.ColumnNameDataType;

        public SqlName ColumnName
        {
            get => this.columnName.Value;
            // Rejects null immediately. The DataType and CharacterSet setters pass their value on
            // without this check.
            set => this.columnName.SetValue(
              value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."),
              this
            );
        }      

        /// <summary>
        /// Gets a child builder for the column name from the factory, held in the columnName member
        /// by ref so that BuildImpl builds it.
        /// </summary>
        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.columnName);
        }

        /// <summary>
        /// Attaches an outside builder, whose result BuildImpl then uses in place of the stored
        /// value.
        /// </summary>
        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            this.columnName.SetBuilder(builder, this);
        }

        /// <summary>
        /// Proxy over the columnName member. The lambda reaches the field by ref, so edits through
        /// the proxy land in this builder.
        /// </summary>
        public MemberProxy<SqlName> GetColumnNameSlot() =>
            CreateMemberProxy(this, builder => ref builder.columnName);

       
        /// <summary>
        /// The data type and character set members repeat the column-name pattern of a value
        /// property, a child-builder getter, an attach method and a slot proxy.
        /// </summary>
        public SqlDataType DataType
        {
            get => this.dataType.Value;
            set => this.dataType.SetValue(value, this);
        }      

        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.dataType);
        }

        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDataType
        {
            this.dataType.SetBuilder(builder, this);
        }

        public MemberProxy<SqlDataType> GetDataTypeSlot() =>
            CreateMemberProxy(this, builder => ref builder.dataType);

        public TdAbstractCharacterDataType CharacterSet
        {
            get => this.characterSet.Value;
            set => this.characterSet.SetValue(value, this);
        }      

        public TBuilder GetCharacterSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdAbstractCharacterDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.characterSet);
        }

        public void SetCharacterSetBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdAbstractCharacterDataType
        {
            this.characterSet.SetBuilder(builder, this);
        }

        public MemberProxy<TdAbstractCharacterDataType> GetCharacterSetSlot() =>
            CreateMemberProxy(this, builder => ref builder.characterSet);

        [SuppressMessage("Maintainability",
            "CA1502:Avoid excessive complexity",
            Justification = "Generated code.")]
        protected override TdColumnNameDataType BuildImpl()
        {
            // An origin means this builder edits an existing node, so the result is a Copy of it,
            // linked through CopyTrackerToken.
            if (this.Origin is not null)
            {
                // Child builders win over stored values. The optional members are rewrapped with
                // Option.New because the builder stores them unwrapped.
                return this.Origin.Copy(
                      this.columnName.GetValue()
                      , Zenletia.Common.AST.Option.New(this.dataType.Builder?.Build() ?? this.dataType.Value)
                      , Zenletia.Common.AST.Option.New(this.characterSet.Builder?.Build() ?? this.characterSet.Value)
                      , this.CopyTrackerToken
                );
            }
            // Without an origin the node is built from scratch, and a missing required member
            // comes back from TdEmit as an ArgumentNullException.
            try
            {
                return TdEmit.Instance.ColumnNameDataType(
                      this.columnName.GetValue()
                      , this.dataType.Builder?.Build() ?? this.dataType.Value
                      , this.characterSet.Builder?.Build() ?? this.characterSet.Value
                );
            }
            catch (ArgumentNullException e)
            {
                // Rethrown through GetMissingMemberException, which receives the original
                // exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
