/*
 * Builds an immutable syntax-tree node with two children, a keyword and a parenthesized
 * expression, plus the factory, serializer, copy and builder support around it. The internal
 * constructors reject null children before storing them. Deserialization and error recovery go
 * through protected constructors that skip that check. Slot access, serialization and Replace all
 * take the children in one order: Columns, then NumericParameter. Copy and the nested Builder let
 * callers change only NumericParameter and carry Columns over from an existing node.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public class TdVaryingColumnsOption: TdCompound, ITdVaryingClauseOption
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Columns;
        public readonly Miberia.AnsiSql.AST.SqlParenthesizedExpr NumericParameter;
        public new const string NodeName = "VaryingColumnsOption";
        /// <summary>
        /// Set once in the static constructor and not read anywhere else in this class. Reading the
        /// static TdLanguageServices.InitToken makes the runtime run TdLanguageServices' type
        /// initialization before this type is first used.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Exposed only through Serializer.Key, which gives the CompoundSerializer machinery a
        /// value tied to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623476300L;

        static TdVaryingColumnsOption()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so a null child
        /// throws before any base constructor runs. It either returns true or throws, so columns
        /// always passes through unchanged.
        /// </summary>
        internal TdVaryingColumnsOption(
              Miberia.AnsiSql.AST.SqlKeyword columns
            , Miberia.AnsiSql.AST.SqlParenthesizedExpr numericParameter
            )
            : this(MemberValidation(columns, numericParameter) ? columns : null, numericParameter, 0)
        {
        }

        /// <summary>
        /// Checks the children in declaration order and names only the first null one as the
        /// ArgumentNullException ParamName. For example, columns set with numericParameter null
        /// gives "NumericParameter", and both null gives "Columns".
        /// </summary>
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword columns, Miberia.AnsiSql.AST.SqlParenthesizedExpr numericParameter)
        {
            var missingMember = 
                columns == null? "Columns": 
                numericParameter == null? "NumericParameter": 
                null;

            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(TdVaryingColumnsOption)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children with no null check and calls base(0), so the node has no
        /// LocationInfo. The int parameter only sets this overload apart from the validating
        /// two-argument one; Serializer.CreateObject calls it with 0.
        /// </summary>
        protected TdVaryingColumnsOption(
              Miberia.AnsiSql.AST.SqlKeyword columns
            , Miberia.AnsiSql.AST.SqlParenthesizedExpr numericParameter
            , int __filler
            ) : base(0)
        {
            this.Columns = columns;
            this.NumericParameter = numericParameter;
        }

        /// <summary>
        /// Runs the same validation as the location-free constructor, then passes the location to
        /// the overload below.
        /// </summary>
        internal TdVaryingColumnsOption(
              Miberia.AnsiSql.AST.SqlKeyword columns
            , Miberia.AnsiSql.AST.SqlParenthesizedExpr numericParameter
            , ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(columns, numericParameter) ? columns : null, numericParameter)
        {
        }

        /// <summary>
        /// Passes isError false to the base, so nodes made here are never error nodes.
        /// </summary>
        protected TdVaryingColumnsOption(
              ref LocationInfo locationInfo
            , Miberia.AnsiSql.AST.SqlKeyword columns
            , Miberia.AnsiSql.AST.SqlParenthesizedExpr numericParameter
            )
            : base(ref locationInfo, false)
        {
            this.Columns = columns;
            this.NumericParameter = numericParameter;
        }

        protected TdVaryingColumnsOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for raw text; neither child field is
        /// assigned, so both stay null.
        /// </summary>
        protected internal TdVaryingColumnsOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor from a location: isError is fixed to true and both children stay
        /// null.
        /// </summary>
        protected internal TdVaryingColumnsOption(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        protected TdVaryingColumnsOption(PlainAtom node) : base(node)
        {
        }

        protected override int AstType { get { return TdConstants.VaryingColumnsOption; } }

        /// <summary>
        /// Index 0 is Columns and 1 is NumericParameter, the same order the serializer writes. Any
        /// other index, including a negative one, throws ArgumentException. SlotCount must match
        /// the cases here.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Columns);
                case 1: return slot.Fill(this.NumericParameter);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Plugs this type into the generic Factory: it makes error nodes from a location or from
        /// text, and makes builders seeded from an existing node.
        /// </summary>
        private class NodeFactory : Factory<TdVaryingColumnsOption, Builder>
        {
            protected override TdVaryingColumnsOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdVaryingColumnsOption(ref location);
            }

            protected override TdVaryingColumnsOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdVaryingColumnsOption(text);
            }

            public override Builder CreateBuilder(TdVaryingColumnsOption node)
            {
                return new Builder(node);
            }
        }

        private static Factory<TdVaryingColumnsOption, Builder> factory;
        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance after that.
        /// </summary>
        public static Factory<TdVaryingColumnsOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdVaryingColumnsOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in that same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdVaryingColumnsOption node, SerializerContext ctx)
            {
                ctx.Write(node.Columns);
                ctx.Write(node.NumericParameter);
            }

            /// <summary>
            /// Goes through the unvalidated filler constructor, so each value ctx.Read returns is
            /// stored as-is after the cast. A value of another node type makes the cast throw
            /// InvalidCastException.
            /// </summary>
            protected override TdVaryingColumnsOption CreateObject(SerializerContext ctx)
            {
                return new TdVaryingColumnsOption(
                      (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
                    , (Miberia.AnsiSql.AST.SqlParenthesizedExpr)ctx.Read()
                    , 0
                    );
            }
        }

        /// <summary>
        /// Only NumericParameter can be replaced; Columns always comes from this node. Passing null
        /// keeps the current value, so Copy() gives a node with the same two children. The copy is
        /// then recorded through TrackCopy with the optional token source.
        /// </summary>
        public new TdVaryingColumnsOption Copy(
              Miberia.AnsiSql.AST.SqlParenthesizedExpr numericParameter = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateVaryingColumnsOption(this.Columns, numericParameter ?? this.NumericParameter);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Applies ctx to each child in slot order and builds the new node through TdEmit rather
        /// than a constructor.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateVaryingColumnsOption(
                  ctx.Apply(this.Columns)
                , ctx.Apply(this.NumericParameter));
        }

        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        
        /// <summary>
        /// Mutable counterpart for making or editing a node. It tracks only NumericParameter, so
        /// Columns cannot be set from here.
        /// </summary>
        public class Builder : CompoundBuilder<TdVaryingColumnsOption>
        {
            public Builder(TdVaryingColumnsOption origin = null)
                : base(origin)
            {
                // Seeds the member from the origin, so a builder that is left unchanged rebuilds
                // with the same value.
                if (origin != null)
                {
                    this.numericParameter.Value = origin.NumericParameter;
                }
            }

            public override int TypeId { get { return TdConstants.VaryingColumnsOption; } }

            Member<Miberia.AnsiSql.AST.SqlParenthesizedExpr> numericParameter;
            public Miberia.AnsiSql.AST.SqlParenthesizedExpr NumericParameter
            {
                get
                {
                    return this.numericParameter.Value;
                }

                set
                {
                    // The throw expression inside the argument stops a null from reaching
                    // SetValue.
                    this.numericParameter.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(NumericParameter)} value can't be null."), this);
                }
            }

            public TBuilder GetNumericParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.numericParameter);
            }

            public Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetNumericParameterBuilder()
            {
                return GetNumericParameterBuilder(Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
            }

            public void SetNumericParameterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
            {
                this.numericParameter.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetNumericParameterSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's
                // numericParameter storage.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlParenthesizedExpr>(this, builder => ref builder.numericParameter);
            }

            /// <summary>
            /// A nested builder, when one is set, takes priority: its Build() result is used, and
            /// Value is used otherwise. With an origin, the result is a Copy of that origin and
            /// keeps its Columns. Without one, TdEmit makes the node from NumericParameter and the
            /// builder's Comments.
            /// </summary>
            protected override TdVaryingColumnsOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                          this.numericParameter.Builder?.Build() ?? this.numericParameter.Value
                        , CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.VaryingColumnsOption(
                          this.numericParameter.Builder?.Build() ?? this.numericParameter.Value
                        , this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns an ArgumentNullException raised while making the node into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
