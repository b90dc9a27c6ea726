using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdMacroArgument: SqlCompound, ITypedParameter, INonTopLevelUnit
    {
        public const string NodeName = "MacroArgument";
        public readonly SqlName ColumnName;
        public readonly Option<SqlPunctuator> Lpar;
        public readonly SqlDataType ColumnType;
        public readonly Sequence<TdMacroArgumentAttributes> ArgumentAttributes;
        public readonly Option<SqlPunctuator> Rpar;

        [SuppressMessage("Minor Code Smell", "S1481:Unused local variables should be removed", Justification = "Generated code.")]
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        #region implementing interfaces
        public ISqlDataType GetParameterType()
        {
            return this.ColumnType;
        }

        public string GetParameterName()
        {
            return this.ColumnName.GetName(NameFormat.Simple);
        }

        public bool IsDefaultValue()
        {
            return false;
        }

        public string GetName()
        {
            return this.ColumnName.GetName(NameFormat.Simple);
        }

        public SqlExpr GetExpression()
        {
            return null;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        internal TdMacroArgument(SqlName columnName, Option<SqlPunctuator> lpar, SqlDataType columnType, Sequence<TdMacroArgumentAttributes> argumentAttributes, Option<SqlPunctuator> rpar)
            : this(MemberValidation(columnName, columnType, argumentAttributes)
                  ? columnName
                  : null, lpar, columnType, argumentAttributes, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName, SqlDataType columnType, Sequence<TdMacroArgumentAttributes> argumentAttributes)
        {
            string member = columnName == null
                ? "ColumnName"
                : columnType == null
                ? "ColumnType"
                : argumentAttributes == null
                ? "ArgumentAttributes"
                : null;
            if (member != null )
            {
                throw new ArgumentNullException(member, "TdMacroArgument must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdMacroArgument(SqlName columnName, Option<SqlPunctuator> lpar, SqlDataType columnType, Sequence<TdMacroArgumentAttributes> argumentAttributes, Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {
            _ = TdMacroArgument.InitToken;
            this.ColumnName = columnName;
            this.Lpar = lpar;
            this.ColumnType = columnType;
            this.ArgumentAttributes = argumentAttributes;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal TdMacroArgument(SqlName columnName, Option<SqlPunctuator> lpar, SqlDataType columnType, Sequence<TdMacroArgumentAttributes> argumentAttributes, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnName, columnType, argumentAttributes)
                  ? columnName
                  : null, lpar, columnType, argumentAttributes, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdMacroArgument(ref LocationInfo locationInfo, SqlName columnName, Option<SqlPunctuator> lpar, SqlDataType columnType, Sequence<TdMacroArgumentAttributes> argumentAttributes, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            _ = TdMacroArgument.InitToken;
            this.ColumnName = columnName;
            this.Lpar = lpar;
            this.ColumnType = columnType;
            this.ArgumentAttributes = argumentAttributes;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdMacroArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = TdMacroArgument.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdMacroArgument(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = TdMacroArgument.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdMacroArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = TdMacroArgument.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdMacroArgument(PlainAtom node)
            : base(node)
        {
            _ = TdMacroArgument.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.MacroArgument; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ColumnName);
                case 1:
                    return this.Lpar.Fill(ref slot);
                case 2:
                    return slot.Fill(this.ColumnType);
                case 3:
                    return this.ArgumentAttributes.Fill(ref slot);
                case 4:
                    return this.Rpar.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdMacroArgument, TdMacroArgument.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdMacroArgument, TdMacroArgument.Builder>
        {
            protected override TdMacroArgument CreateErrorNode(ref LocationInfo location)
            {
                return new TdMacroArgument(ref location);
            }
            protected override TdMacroArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMacroArgument(text);
            }
            public override TdMacroArgument.Builder CreateBuilder(TdMacroArgument node)
            {
                return new TdMacroArgument.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Minor Code Smell", "S1192:String literals should not be duplicated", Justification = "Generated code.")]
        internal class Serializer: Compound.CompoundSerializer<TdMacroArgument>
        {
            public override long Key
            {
                get { return TdMacroArgument.uniqueKey; }
            }

            protected override void WriteChildren(TdMacroArgument node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                node.Lpar.Serialize(ctx);
                ctx.Write(node.ColumnType);
                node.ArgumentAttributes.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override TdMacroArgument CreateObject(SerializerContext ctx)
            {
                return new TdMacroArgument(
                    (SqlName)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    (SqlDataType)ctx.Read(),
                    Sequence<TdMacroArgumentAttributes>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    0);
            }
        }

        private const long uniqueKey = 639276723624123251L;

        [ExcludeFromCodeCoverage]
        public TdMacroArgument Copy(SqlName columnName = null, bool? lpar = null, SqlDataType columnType = null, Sequence<TdMacroArgumentAttributes> argumentAttributes = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var @copy = TdEmit.Instance.CreateMacroArgument(columnName ?? ColumnName, lpar == null ? Lpar : lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : Option.Empty, columnType ?? ColumnType, argumentAttributes ?? ArgumentAttributes, rpar == null ? Rpar : rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : Option.Empty);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateMacroArgument(ctx.Apply(this.ColumnName), ctx.Apply(this.Lpar), ctx.Apply(this.ColumnType), ctx.Apply(this.ArgumentAttributes), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Minor Code Smell", "S4487:Unread \"private\" fields should be removed", Justification = "Generated code.")]
        [SuppressMessage("Minor Code Smell", "S1234:\"GetHashCode\" and \"InitHashCode\" should be implemented together", Justification = "Generated code.")]
        [SuppressMessage("Usage", "CA2231", Justification = "Nothing to compare")]
        public class Builder: CompoundBuilder<TdMacroArgument>
        {
            public Builder(TdMacroArgument origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.columnName.Value = origin.ColumnName;
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }
                    this.columnType.Value = origin.ColumnType;
                    this.argumentAttributes = origin.ArgumentAttributes;
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.MacroArgument; }
            }

            private Member<SqlName> columnName;
            public SqlName ColumnName
            { 
                get
                {
                    return columnName.Value;
                }
                set
                {
                    columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a proxy that can be used to access the compound builder associated with the child slot that stores the ColumnName member.
            /// Automatically replaces the child node hosted in the slot with itself or with a new node built from itself if a modification is performed.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlName
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnName);
            }

            /// <summary>
            /// Associates a builder with the child slot of the ColumnName member.
            /// </summary>
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlName
            {
                columnName.SetBuilder(builder, this);
            }

            private static MemberAccessor<SqlName, TdMacroArgument.Builder> columnNameAccessor;

            /// <summary>
            /// Gets a proxy that can be used to access the node hosted by the ColumnName child slot.
            /// </summary>
            /// <remarks>
            /// You can use this proxy to read, write or observe the node child of the ColumnName member.
            /// </remarks>
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy(this, columnNameAccessor ?? (columnNameAccessor = new MemberAccessor<SqlName, TdMacroArgument.Builder>(builder => ref builder.columnName)));
            }

            private bool? lpar;
            public bool? Lpar
            { 
                get
                {
                    return lpar;
                }
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            private Member<SqlDataType> columnType;
            public SqlDataType ColumnType
            { 
                get
                {
                    return columnType.Value;
                }
                set
                {
                    columnType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnType value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a proxy that can be used to access the compound builder associated with the child slot that stores the ColumnType member.
            /// Automatically replaces the child node hosted in the slot with itself or with a new node built from itself if a modification is performed.
            /// </summary>
            public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlDataType
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnType);
            }

            /// <summary>
            /// Associates a builder with the child slot of the ColumnType member.
            /// </summary>
            public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlDataType
            {
                columnType.SetBuilder(builder, this);
            }

            private static MemberAccessor<SqlDataType, TdMacroArgument.Builder> columnTypeAccessor;

            /// <summary>
            /// Gets a proxy that can be used to access the node hosted by the ColumnType child slot.
            /// </summary>
            /// <remarks>
            /// You can use this proxy to read, write or observe the node child of the ColumnType member.
            /// </remarks>
            public MemberProxy<SqlDataType> GetColumnTypeSlot()
            {
                return CreateMemberProxy(this, columnTypeAccessor ?? (columnTypeAccessor = new MemberAccessor<SqlDataType, TdMacroArgument.Builder>(builder => ref builder.columnType)));
            }

            private SequenceBuilder<TdMacroArgumentAttributes> argumentAttributesBuilder = null;
            /// <summary>
            /// Gets the builder associated with the Sequence of TdMacroArgumentAttributes slot, allowing its manipulation in Builder form.
            /// </summary>
            public SequenceBuilder<TdMacroArgumentAttributes> ArgumentAttributesBuilder
            {
                get
                {
                    return argumentAttributesBuilder ?? (argumentAttributesBuilder = CreateSequenceBuilder(argumentAttributes));
                }
            }
            private Sequence<TdMacroArgumentAttributes> argumentAttributes;
            public Sequence<TdMacroArgumentAttributes> ArgumentAttributes
            { 
                get
                {
                    return argumentAttributes;
                }
                set
                {
                    argumentAttributes = value;
                    SetModified();
                    argumentAttributesBuilder = null;
                }
            }

            private bool? rpar;
            public bool? Rpar
            { 
                get
                {
                    return rpar;
                }
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            protected override TdMacroArgument BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(columnName.GetValue(), lpar, columnType.GetValue(), argumentAttributesBuilder?.Build() ?? argumentAttributes, rpar, this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.MacroArgument(columnName.GetValue(), columnType.GetValue(), lpar, argumentAttributesBuilder?.Build() ?? argumentAttributes, rpar, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
