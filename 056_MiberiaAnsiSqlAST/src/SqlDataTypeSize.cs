/*
 * Represents the parenthesized size suffix of a SQL data type: left and right punctuators around
 * an optional precision, an optional comma, an optional scale and an optional length unit. Through
 * ITypeSize it exposes the precision and scale as numbers, using -1 when an argument's text does
 * not parse as a long. The six members appear in one fixed order in GetSlot, in the serializer's
 * writes and in CreateObject's reads. Builder seeds its fields from an existing node, and
 * BuildImpl either copies that origin with the edited members or creates a fresh node through
 * SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using PlainAtom = Zenletia.Common.AST.PlainAtom;

namespace Miberia.AnsiSql.AST
{
    public class SqlDataTypeSize : SqlCompound, ITypeSize
    {
        /// <summary>
        /// Only the parentheses are required: the validating constructors reject a null Lpar or
        /// Rpar, while the other members are Option wrappers that may be empty.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        public readonly Option<SqlDataTypeSizeArgument> Precision;
        public readonly Option<SqlPunctuator> Comma;
        public readonly Option<SqlDataTypeSizeArgument> Scale;
        public readonly Option<SqlLengthUnitBase> LengthUnit;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// True only when the precision argument's text parses as a long. long.TryParse returns
        /// false for a null string, so a null TypePrecision gives false. Example: text "10" gives
        /// true.
        /// </summary>
        public bool HasPrecision
        {
            get
            {
                return long.TryParse(TypePrecision?.GetPrecisionValue(), out _);
            }
        }

        /// <summary>
        /// Same test as HasPrecision, applied to the scale argument's text.
        /// </summary>
        public bool HasScale
        {
            get
            {
                return long.TryParse(TypeScale?.GetPrecisionValue(), out _);
            }
        }

        /// <summary>
        /// Unwraps the Option with no HasValue check; HasPrecision and the ITypeSize members read
        /// the precision through this property.
        /// </summary>
        public SqlDataTypeSizeArgument TypePrecision { get => Precision.Value; }

        public SqlDataTypeSizeArgument TypeScale { get => Scale.Value; }

        public const string NodeName = "DataTypeSize";

        /// <summary>
        /// Parsed precision for ITypeSize consumers, or -1 when the text does not parse. For
        /// example, "12" yields 12 and a non-numeric text yields -1. Digits beyond the long range
        /// also fail TryParse and give -1.
        /// </summary>
        long ITypeSize.Precision => long.TryParse(TypePrecision?.GetPrecisionValue(), out var precision)? precision: -1;

        /// <summary>
        /// Parsed scale under the same -1 rule, so a size written as (10, 2) reports Precision 10
        /// and Scale 2.
        /// </summary>
        long ITypeSize.Scale => long.TryParse(TypeScale?.GetPrecisionValue(), out var scale)? scale : -1;

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the argument list, so a null Lpar
        /// or Rpar throws before the base constructor runs. Because it returns true, lpar passes
        /// through unchanged, and the trailing 0 selects the protected overload that only assigns
        /// fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDataTypeSize(SqlPunctuator lpar, Option<SqlDataTypeSizeArgument> precision, Option<SqlPunctuator> comma, Option<SqlDataTypeSizeArgument> scale, Option<SqlLengthUnitBase> lengthUnit, SqlPunctuator rpar)
            : this(MemberValidation(lpar, rpar) ? lpar : null, precision, comma, scale, lengthUnit, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, SqlPunctuator rpar)
        {
            // Lpar is checked first, so when both are null the exception names Lpar.
            string argname = lpar==null? "Lpar" : rpar == null? "Rpar" : null;
            if (argname != null) throw new System.ArgumentNullException(argname, "SqlDataTypeSize must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating overload. The unused int parameter only gives it a signature distinct
        /// from the internal constructor. Serializer.CreateObject uses it, so deserialized nodes
        /// skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSize(SqlPunctuator lpar, Option<SqlDataTypeSizeArgument> precision, Option<SqlPunctuator> comma, Option<SqlDataTypeSizeArgument> scale, Option<SqlLengthUnitBase> lengthUnit, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            Precision = precision;
            Comma = comma;
            Scale = scale;
            LengthUnit = lengthUnit;
            Rpar = rpar;
        }

        /// <summary>
        /// Validating variant that also records a source location; it runs the same
        /// MemberValidation before delegating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDataTypeSize(SqlPunctuator lpar, Option<SqlDataTypeSizeArgument> precision, Option<SqlPunctuator> comma, Option<SqlDataTypeSizeArgument> scale, Option<SqlLengthUnitBase> lengthUnit, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, precision, comma, scale, lengthUnit, rpar)
        {
        }

        /// <summary>
        /// Location-carrying counterpart of the assigning constructor. It passes false so the node
        /// is not flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSize(ref LocationInfo locationInfo, SqlPunctuator lpar, Option<SqlDataTypeSizeArgument> precision, Option<SqlPunctuator> comma, Option<SqlDataTypeSizeArgument> scale, Option<SqlLengthUnitBase> lengthUnit, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Precision = precision;
            Comma = comma;
            Scale = scale;
            LengthUnit = lengthUnit;
            Rpar = rpar;
        }

        /// <summary>
        /// These error and text-backed constructors assign no members; the overload taking only a
        /// LocationInfo passes true for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSize(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDataTypeSize(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDataTypeSize(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSize(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DataTypeSize; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow declaration order and must agree with SlotCount and with the
            // serializer's write order. Optional members delegate to Option.Fill, while the
            // required parentheses fill the slot directly.
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return Precision.Fill(ref slot);
                case 2: return Comma.Fill(ref slot);
                case 3: return Scale.Fill(ref slot);
                case 4: return LengthUnit.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                // Any index outside 0 to 5 throws, since SlotCount is 6.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        static NodeFactory factory;

        /// <summary>
        /// Key that Serializer reports through its Key property.
        /// </summary>
        const long uniqueKey = 639276723486531229L;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDataTypeSize, Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDataTypeSize, Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that assign no members.
            /// </summary>
            protected override SqlDataTypeSize CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDataTypeSize(ref location);
            }
            protected override SqlDataTypeSize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDataTypeSize(text);
            }

            public override Builder CreateBuilder(SqlDataTypeSize node)
            {
                return new Builder(node);
            }
        }

        #region Copier Methods

        /// <summary>
        /// A null argument keeps this node's member. The comma is a tri-state flag: true inserts
        /// Punctuator.Comma, false empties it and null keeps the current one. Lpar and Rpar are
        /// always taken from this node. Example: Copy(comma: false) on (10, 2) gives the same
        /// precision and scale with no comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDataTypeSize Copy(Option<SqlDataTypeSizeArgument>? precision = null, bool? comma = null, Option<SqlDataTypeSizeArgument>? scale = null, Option<SqlLengthUnitBase>? lengthUnit = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var NewNode = SqlEmit.Instance.CreateDataTypeSize(Lpar, precision.HasValue? precision.Value : Precision, comma.HasValue ? comma.Value ? Punctuator.Comma : Zenletia.Common.AST.Option.Empty : Comma, scale.HasValue ? scale.Value : Scale, lengthUnit.HasValue ? lengthUnit.Value : LengthUnit, Rpar);
            // Hands the new node and the token source to TrackCopy so the copy can be linked back
            // to this node.
            TrackCopy(NewNode, trackerTokenSource);
            return NewNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Builds the replacement from all six members after ctx.Apply, in slot order.
            return SqlEmit.Instance.CreateDataTypeSize(ctx.Apply(Lpar), ctx.Apply(Precision), ctx.Apply(Comma), ctx.Apply(Scale), ctx.Apply(LengthUnit), ctx.Apply(Rpar));
        }
        #endregion

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlDataTypeSize>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlDataTypeSize node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: Lpar, precision,
                // comma, scale, length unit, Rpar.
                ctx.Write(node.Lpar);
                node.Precision.Serialize(ctx);
                node.Comma.Serialize(ctx);
                node.Scale.Serialize(ctx);
                node.LengthUnit.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SqlDataTypeSize CreateObject(SerializerContext ctx)
            {
                // Reads in write order and passes 0 to reach the non-validating constructor.
                return new SqlDataTypeSize((SqlPunctuator)ctx.Read(), Option<SqlDataTypeSizeArgument>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlDataTypeSizeArgument>.Read(ctx), Option<SqlLengthUnitBase>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDataTypeSize>
        {
            /// <summary>
            /// Each optional member can hold either a node or a nested builder. BuildImpl prefers
            /// the nested builder's result over the stored value.
            /// </summary>
            BaseBuilder.Member<SqlDataTypeSizeArgument> precision;
            public SqlDataTypeSizeArgument Precision
            {
                get { return precision.Value; }
                set { precision.SetValue(value, this); }
            }

            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSizeArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref precision);
            }

            public  void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSizeArgument
            {
                precision.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataTypeSizeArgument> GetPrecisionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.precision);
            }


            /// <summary>
            /// Tri-state, as in Copy: null leaves the comma as the origin had it, true adds one and
            /// false removes it. The setter marks the builder modified.
            /// </summary>
            bool? comma;
            public bool? Comma
            {
                get { return comma; }
                set { comma = value; SetModified(); }
            }

            BaseBuilder.Member<SqlDataTypeSizeArgument> scale;
            public SqlDataTypeSizeArgument Scale
            {
                get { return scale.Value; }
                set { scale.SetValue(value, this); }
            }

            public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSizeArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref scale);
            }

            public  void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSizeArgument
            {
                scale.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataTypeSizeArgument> GetScaleSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.scale);
            }

            BaseBuilder.Member<SqlLengthUnitBase> lengthUnit;
            public SqlLengthUnitBase LengthUnit
            {
                get { return lengthUnit.Value; }
                set { lengthUnit.SetValue(value, this); }
            }

            public TBuilder GetLengthUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLengthUnitBase where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref lengthUnit);
            }

            public  void SetLengthUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLengthUnitBase
            {
                lengthUnit.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLengthUnitBase> GetLengthUnitSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.lengthUnit);
            }


            /// <summary>
            /// Seeds only the members present in the origin; absent ones stay unset. The comma is
            /// seeded only with true, because the flag is assigned only inside the HasValue branch.
            /// </summary>
            public Builder(SqlDataTypeSize origin = null):base(origin)
            {
                if (origin == null) return;
                if (origin.Precision.HasValue)
                {
                    precision.Value = origin.Precision.Value;
                }
                if (origin.Comma.HasValue)
                {
                    comma = origin.Comma.HasValue;
                }
                if (origin.Scale.HasValue)
                {
                    scale.Value = origin.Scale.Value;
                }
                if (origin.LengthUnit.HasValue)
                {
                    lengthUnit.Value = origin.LengthUnit.Value;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.DataTypeSize; }
            }

            [ExcludeFromCodeCoverage]
            protected override SqlDataTypeSize BuildImpl()
            {
                // With an origin, the builder copies it, so Lpar and Rpar come from the origin.
                // Each member is wrapped in an Option built from the nested builder's result or
                // else the stored value.
                if (Origin != null)
                {
                    return Origin.Copy(Zenletia.Common.AST.Option.New(precision.Builder?.Build() ?? precision.Value), comma, Zenletia.Common.AST.Option.New(scale.Builder?.Build() ?? scale.Value), Zenletia.Common.AST.Option.New(lengthUnit.Builder?.Build() ?? lengthUnit.Value), CopyTrackerToken);
                }
               // Without an origin, SqlEmit creates the node and attaches Comments. A missing
               // required member surfaces as ArgumentNullException and is rethrown as the
               // builder's missing-member exception.
               try
                {
                    return SqlEmit.Instance.DataTypeSize(precision.Builder?.Build() ?? precision.Value, comma, scale.Builder?.Build() ?? scale.Value, lengthUnit.Builder?.Build() ?? lengthUnit.Value, Comments);
                }
                catch (System.ArgumentNullException argEx)
                {
                    throw GetMissingMemberException(argEx);
                }
            }
        }
    }
}
