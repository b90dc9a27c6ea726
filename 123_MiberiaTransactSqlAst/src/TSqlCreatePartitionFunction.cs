/*
 * Represents a T-SQL CREATE PARTITION FUNCTION statement as a syntax-tree node with read-only
 * fields. It keeps every keyword and punctuator token, the function name, the parameter data type,
 * an optional outer-join-type keyword and the comma-separated boundary values. Internal
 * constructors check that the required children are non-null before the protected constructors
 * store them. Error constructors build placeholder nodes from a location or from raw text. GetSlot
 * exposes the 15 children by index in source order, and the nested Serializer writes and reads
 * them in that same order. The Builder edits only the name, type, keyword choice and boundary
 * list, then makes a new node through Copy or TSqlEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Fields follow the statement's token order, CREATE PARTITION FUNCTION name ( type ) AS RANGE
    /// [keyword] FOR VALUES ( values ). GetSlot, WriteChildren, CreateObject and Replace all depend
    /// on that same order.
    /// </summary>
    public class TSqlCreatePartitionFunction : SqlDataDefinitionLanguage, ITSqlAst
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Partition;
        public readonly SqlKeyword Function;
        public readonly SqlName Name;
        public readonly SqlPunctuator Lpar;
        public readonly SqlDataType ParameterType;
        public readonly SqlPunctuator Rpar;
        public readonly SqlKeyword Aas;
        public readonly SqlKeyword Range;
        /// <summary>
        /// Option is a struct here, since Copy wraps it in System.Nullable. So this field is never
        /// null; an absent keyword is an Option with no value.
        /// </summary>
        public readonly Option<SqlOuterJoinTypeKeyword> LeftRight;
        public readonly SqlKeyword For;
        public readonly SqlKeyword Values;
        public readonly SqlPunctuator Lpar2;
        public readonly Sequence<SqlExpr, SqlComma> BoundaryValues;
        public readonly SqlPunctuator Rpar2;

        public const string NodeName = "CreatePartitionFunction";

        /// <summary>
        /// Copies TSqlLanguageServices.InitToken into a static of this class. The constructors read
        /// it so that this class's static initializer, and with it TSqlLanguageServices', has run
        /// before any instance is set up.
        /// </summary>
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Validating entry point. Arguments are evaluated before the chained constructor runs, so
        /// MemberValidation throws before any field is set. When validation passes it returns true
        /// and create is passed through unchanged; the null branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreatePartitionFunction(SqlKeyword create, SqlKeyword partition, SqlKeyword function, SqlName name, SqlPunctuator lpar, SqlDataType parameterType, SqlPunctuator rpar, SqlKeyword aas, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValues, SqlPunctuator rpar2)
            :this(MemberValidation(create, partition, function, name, lpar, parameterType, rpar, aas, range, @for, values, lpar2, boundaryValues, rpar2) ? create : null, partition, function, name, lpar, parameterType, rpar, aas, range, leftRight, @for, values, lpar2, boundaryValues, rpar2, 0)
        {
        }

        /// <summary>
        /// Checks every required child except LeftRight, which is a struct and needs no check. It
        /// returns true only so it can sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, SqlKeyword partition, SqlKeyword function, SqlName name, SqlPunctuator lpar, SqlDataType parameterType, SqlPunctuator rpar, SqlKeyword aas, SqlKeyword range, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValues, SqlPunctuator rpar2)
        {
            // Names the first null member in declaration order. For example, if both name and rpar
            // are null, the result is "Name". It stays null when every member is set.
            var noNullChildMsg =
                create is null ? "Create" :
                partition is null ? "Partition" :
                function is null ? "Function" :
                name is null ? "Name" :
                lpar is null ? "Lpar" :
                parameterType is null ? "ParameterType" :
                rpar is null ? "Rpar" :
                aas is null ? "Aas" :
                range is null ? "Range" :
                @for is null ? "For" :
                values is null ? "Values" :
                lpar2 is null ? "Lpar2" :
                boundaryValues is null ? "BoundaryValues" :
                rpar2 is null ? "Rpar2" :
                null;
            // The name string is passed as paramName, so the exception's ParamName tells the
            // caller which child was missing.
            if (noNullChildMsg != null) {
                throw new System.ArgumentNullException(noNullChildMsg, "TSqlCreatePartitionFunction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating store constructor. The trailing int is never read; it only gives this
        /// signature a different shape from the validating internal one. The serializer calls this
        /// constructor with 0, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreatePartitionFunction(SqlKeyword create, SqlKeyword partition, SqlKeyword function, SqlName name, SqlPunctuator lpar, SqlDataType parameterType, SqlPunctuator rpar, SqlKeyword aas, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValues, SqlPunctuator rpar2, int __filler) :
            base(default(int))
        {
            // Reading the static field makes sure its initializer has run before the fields below
            // are assigned.
            _ = InitToken;
            Create = create;
            Partition = partition;
            Function = function;
            Name = name;
            Lpar = lpar;
            ParameterType = parameterType;
            Rpar = rpar;
            Aas = aas;
            Range = range;
            LeftRight = leftRight;
            For = @for;
            Values = values;
            Lpar2 = lpar2;
            BoundaryValues = boundaryValues;
            Rpar2 = rpar2;
        }
        
        /// <summary>
        /// Same validation as the first internal constructor, but the node also carries a source
        /// location that is handed to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreatePartitionFunction(SqlKeyword create, SqlKeyword partition, SqlKeyword function, SqlName name, SqlPunctuator lpar, SqlDataType parameterType, SqlPunctuator rpar, SqlKeyword aas, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValues, SqlPunctuator rpar2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, partition, function, name, lpar, parameterType, rpar, aas, range, @for, values, lpar2, boundaryValues, rpar2) ? create : null, partition, function, name, lpar, parameterType, rpar, aas, range, leftRight, @for, values, lpar2, boundaryValues, rpar2)
        {
        }

        /// <summary>
        /// Passes false as the base flag that the two-argument constructor calls isError, marking a
        /// normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreatePartitionFunction(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword partition, SqlKeyword function, SqlName name, SqlPunctuator lpar, SqlDataType parameterType, SqlPunctuator rpar, SqlKeyword aas, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValues, SqlPunctuator rpar2)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Create = create;
            Partition = partition;
            Function = function;
            Name = name;
            Lpar = lpar;
            ParameterType = parameterType;
            Rpar = rpar;
            Aas = aas;
            Range = range;
            LeftRight = leftRight;
            For = @for;
            Values = values;
            Lpar2 = lpar2;
            BoundaryValues = boundaryValues;
            Rpar2 = rpar2;
        }

        /// <summary>
        /// Lets callers choose the error flag themselves. No child fields are set, so every token
        /// field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreatePartitionFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        

        /// <summary>
        /// Error node built from raw text; the NodeFactory uses it for input that could not be
        /// parsed into the fifteen children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreatePartitionFunction(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node from a location alone. It always passes true as the error flag, and all child
        /// fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreatePartitionFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlCreatePartitionFunction(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Must agree with Builder.TypeId, which returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.CreatePartitionFunction;
            }
        }

        /// <summary>
        /// Index runs from 0 to 14, matching SlotCount. Each case returns whatever Fill returns for
        /// that child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Create);
            case 1:
                return slot.Fill(Partition);
            case 2:
                return slot.Fill(Function);
            case 3:
                return slot.Fill(Name);
            case 4:
                return slot.Fill(Lpar);
            case 5:
                return slot.Fill(ParameterType);
            case 6:
                return slot.Fill(Rpar);
            case 7:
                return slot.Fill(Aas);
            case 8:
                return slot.Fill(Range);
            case 9:
                // The Option fills the slot itself, so a missing keyword can be handled
                // differently from a present token.
                return LeftRight.Fill(ref slot);
            case 10:
                return slot.Fill(For);
            case 11:
                return slot.Fill(Values);
            case 12:
                return slot.Fill(Lpar2);
            case 13:
                // The sequence fills the slot itself rather than going through slot.Fill with a
                // single node.
                return BoundaryValues.Fill(ref slot);
            case 14:
                return slot.Fill(Rpar2);
            // Any index outside 0 to 14 is rejected. Callers must stay below SlotCount.
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Counts all fifteen children, including the optional LeftRight slot even when it holds no
        /// value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        /// Creates error nodes and builders for the shared Factory property. Both error paths go
        /// through the constructors that leave every child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlCreatePartitionFunction, Builder>
        {
            protected override TSqlCreatePartitionFunction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCreatePartitionFunction(ref location);
            }
            protected override TSqlCreatePartitionFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCreatePartitionFunction(text);
            }
            public override TSqlCreatePartitionFunction.Builder CreateBuilder(TSqlCreatePartitionFunction node)
            {
                return new TSqlCreatePartitionFunction.Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate, so MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlCreatePartitionFunction>
        {
            /// <summary>
            /// Returns the constant uniqueKey, which identifies this node type to the serializer.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The write order here must match the read order in CreateObject exactly. Reordering
            /// only one side would hand each cast the wrong child.
            /// </summary>
            protected override void WriteChildren(TSqlCreatePartitionFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Partition);
                ctx.Write(node.Function);
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                ctx.Write(node.ParameterType);
                ctx.Write(node.Rpar);
                ctx.Write(node.Aas);
                ctx.Write(node.Range);
                // The Option and the sequence serialize themselves, and CreateObject reads them
                // back with their own static Read methods.
                node.LeftRight.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.Values);
                ctx.Write(node.Lpar2);
                node.BoundaryValues.Serialize(ctx);
                ctx.Write(node.Rpar2);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so each ctx.Read() takes the next child in
            /// write order. The trailing 0 selects the non-validating constructor.
            /// </summary>
            protected override TSqlCreatePartitionFunction CreateObject(SerializerContext ctx)
            {
                return new TSqlCreatePartitionFunction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlDataType)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlOuterJoinTypeKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        

        /// <summary>
        /// Mutable editor for the four parts that vary between statements. All keyword and
        /// punctuator tokens come either from the origin node or from TSqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCreatePartitionFunction>
        {
            /// <summary>
            /// Member fields hold either a plain value or a nested builder, set through the Value,
            /// SetValue and SetBuilder calls below.
            /// </summary>
            Member<SqlName> name;
            Member<SqlDataType> parameterType;
            /// <summary>
            /// Stored as a bare keyword, not an Option. It stays null when the origin has no
            /// keyword or when there is no origin.
            /// </summary>
            SqlOuterJoinTypeKeyword leftRight;
            Sequence<SqlExpr, SqlComma> boundaryValues;
            SequenceBuilder<SqlExpr, SqlComma> boundaryValuesBuilder;

            /// <summary>
            /// With no origin, every member starts empty, and BuildImpl later fails through
            /// GetMissingMemberException unless Name and ParameterType are set.
            /// </summary>
            public Builder(TSqlCreatePartitionFunction origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.parameterType.Value = origin.ParameterType;
                    // Only copies the keyword when the origin actually has one, since Value is
                    // read only under HasValue.
                    if (origin.LeftRight.HasValue) {
                        this.leftRight = origin.LeftRight.Value;
                    }
                    this.boundaryValues = origin.BoundaryValues;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CreatePartitionFunction;
                }
            }

            /// <summary>
            /// The setter rejects null at once and passes this to SetValue so the member can be
            /// tied to this builder.
            /// </summary>
            public SqlName Name {
                get {
                    return name.Value;
                }
                set {
                    name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder for the name, made by the given factory, so the name can be edited
            /// in place instead of replaced.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the name field by reference through the lambda, so writes through
            /// it change this builder's own member.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.name);
            }
            public SqlDataType ParameterType {
                get {
                    return parameterType.Value;
                }
                set {
                    parameterType.SetValue(value ?? throw new System.ArgumentNullException("value", "ParameterType value can't be null."), this);
                }
            }

            public TBuilder GetParameterTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.parameterType);
            }
            public void SetParameterTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                parameterType.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataType> GetParameterTypeSlot()
            {
                return CreateMemberProxy(this, b => ref b.parameterType);
            }
            /// <summary>
            /// Setting it calls SetModified but does no null check, so the keyword can be cleared
            /// by assigning null.
            /// </summary>
            public SqlOuterJoinTypeKeyword LeftRight {
                get {
                    return this.leftRight;
                }
                set {
                    this.leftRight = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created on first read from the current boundaryValues and then cached. Edits made
            /// through it win in BuildImpl over the plain field.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> BoundaryValuesBuilder {
                get {
                    return boundaryValuesBuilder ?? (boundaryValuesBuilder = CreateSequenceBuilder(this.boundaryValues));
                }
            }

            public Sequence<SqlExpr, SqlComma> BoundaryValues {
                get {
                    return this.boundaryValues;
                }
                // Assigning a whole sequence drops any cached sequence builder. Without that,
                // BuildImpl would keep using the builder's older contents; for example, if the
                // builder held an added value and the list was then set, the set list is what gets
                // built.
                set {
                    this.boundaryValues = value;
                    SetModified();
                    boundaryValuesBuilder = null;
                }
            }

            /// <summary>
            /// The boundary list comes from the sequence builder when one exists, and otherwise
            /// from the stored field.
            /// </summary>
            protected override TSqlCreatePartitionFunction BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps the origin's tokens and replaces only the four editable parts.
                    // CopyTrackerToken is passed along so the new node is tracked as a copy.
                    return Origin.Copy(name.GetValue(), parameterType.GetValue(), leftRight, boundaryValuesBuilder?.Build() ?? boundaryValues, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TSqlEmit supplies the fixed tokens, and the builder's
                    // comments are attached to the new node.
                    return TSqlEmit.Instance.CreatePartitionFunction(name.GetValue(), parameterType.GetValue(), leftRight, boundaryValuesBuilder?.Build() ?? boundaryValues, comments: this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null member such as an unset name surfaces as ArgumentNullException. It is
                    // rethrown as the exception GetMissingMemberException builds.
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Created on first read of Factory and then reused.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCreatePartitionFunction, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current value, so Copy cannot clear a member. For LeftRight, a
        /// null Nullable keeps the existing keyword, while a wrapped empty Option removes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreatePartitionFunction Copy(SqlName name = null, SqlDataType parameterType = null, System.Nullable<Option<SqlOuterJoinTypeKeyword>> leftRight = null, Sequence<SqlExpr, SqlComma> boundaryValues = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Every token other than the four editable parts is reused from this node as is.
            var result = TSqlEmit.Instance.CreateCreatePartitionFunction(Create, Partition, Function, name ?? Name, Lpar, parameterType ?? ParameterType, Rpar, Aas, Range, leftRight.HasValue ? leftRight.Value : LeftRight, For, Values, Lpar2, boundaryValues ?? BoundaryValues, Rpar2);
            // Records the new node against the token source, or against no source when
            // trackerTokenSource is null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer over each of the fifteen children in slot order and builds a fresh
        /// node from the results. The node is rebuilt through TSqlEmit, not by changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCreatePartitionFunction(ctx.Apply(Create), ctx.Apply(Partition), ctx.Apply(Function), ctx.Apply(Name), ctx.Apply(Lpar), ctx.Apply(ParameterType), ctx.Apply(Rpar), ctx.Apply(Aas), ctx.Apply(Range), ctx.Apply(LeftRight), ctx.Apply(For), ctx.Apply(Values), ctx.Apply(Lpar2), ctx.Apply(BoundaryValues), ctx.Apply(Rpar2));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        const long uniqueKey = 639283858058611137L;

    }
}
