/*
 * Immutable expression node for a STRTOK_SPLIT_TO_TABLE call. It holds an optional TdSysfnlib
 * prefix, the function keyword, the Values expression, a RETURNS keyword, and a parenthesised,
 * comma-separated sequence of TdReturnsElements. Nodes are made by validating internal
 * constructors, by a non-validating constructor used by the serializer, by error constructors
 * reached through NodeFactory, or by a Builder that either copies an origin node or asks TdEmit
 * for a new one. The seven children keep one fixed order across GetSlot, WriteChildren,
 * CreateObject and Replace. Because it derives from SqlExpr, it can appear wherever an SqlExpr is
 * accepted.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Attributes from the assessment namespace tag the node with a category name and a grammar
    /// element name.
    /// </summary>
    [Category("Functions & Expressions", true)]
    [GrammarElement("STRTOK SPLIT TO TABLE", true)]
    public class TdSplitToTable : SqlExpr, IT12DataAst
    {

        /// <summary>
        /// Gets the sysfnlib.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdSysfnlib> Sysfnlib;
        
        /// <summary>
        /// Gets the strtok_split_to_table.
        /// </summary>
        public readonly TdKeyword Strtok_split_to_table;
        
        /// <summary>
        /// Gets the values.
        /// </summary>
        public readonly SqlExpr Values;
        
        /// <summary>
        /// Gets the returns.
        /// </summary>
        public readonly SqlKeyword Returns;
        
        /// <summary>
        /// Gets the lpar.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        
        /// <summary>
        /// Gets the returnsElements.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> ReturnsElements;
        
        /// <summary>
        /// Gets the rpar.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "SplitToTable";
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Reading TdLanguageServices.InitToken forces that class's static initialization before
        /// this type is used; every instance constructor also reads InitToken through a discard.
        /// </summary>
        static TdSplitToTable()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Reports Primary precedence, so the whole call is treated as a single primary operand by
        /// SqlExpr's precedence handling.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// Checks every member except Sysfnlib, which is an Option and may be empty. It stops at
        /// the first null in declaration order; for example, if both values and rpar are null, it
        /// reports "Values".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword strtok_split_to_table, SqlExpr values, SqlKeyword returns, SqlPunctuator lpar, 
            Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> returnsElements, SqlPunctuator rpar)
        {
            string argument =
                (strtok_split_to_table == null) ? "Strtok_split_to_table"
                : (values == null) ? "Values"
                : (returns == null) ? "Returns"
                : (lpar == null) ? "Lpar"
                : (returnsElements == null) ? "ReturnsElements"
                : (rpar == null) ? "Rpar"
                : default;
            if (argument is not null)
            {
                throw new ArgumentNullException(argument, "TdSplitToTable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs inside the chained call's arguments, so nothing is stored when a
        /// required member is null; once validation passes, sysfnlib is passed on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSplitToTable(Zenletia.Common.AST.Option<TdSysfnlib> sysfnlib, TdKeyword strtok_split_to_table, SqlExpr values, SqlKeyword returns, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> returnsElements, SqlPunctuator rpar) : this(MemberValidation(strtok_split_to_table, values, returns, lpar, returnsElements, rpar) ? sysfnlib : default, strtok_split_to_table, values, returns, lpar, returnsElements, rpar, 0) { }

        /// <summary>
        /// Validates like the previous constructor, then chains to the constructor that records the
        /// source location and marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSplitToTable(Zenletia.Common.AST.Option<TdSysfnlib> sysfnlib, TdKeyword strtok_split_to_table, SqlExpr values, SqlKeyword returns, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> returnsElements, SqlPunctuator rpar, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(strtok_split_to_table, values, returns, lpar, returnsElements, rpar) ? sysfnlib : default, strtok_split_to_table, values, returns, lpar, returnsElements, rpar) { }

        /// <summary>
        /// Stores the members without any checks. __filler only distinguishes this signature from
        /// the validating one; Serializer.CreateObject calls it with 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSplitToTable(Zenletia.Common.AST.Option<TdSysfnlib> sysfnlib, TdKeyword strtok_split_to_table, SqlExpr values, SqlKeyword returns, SqlPunctuator lpar, 
            Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> returnsElements, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // The discard reads the static InitToken field, so every construction path touches the
            // value set by the static constructor.
            _ = InitToken;
            Sysfnlib = sysfnlib;
            Strtok_split_to_table = strtok_split_to_table;
            Values = values;
            Returns = returns;
            Lpar = lpar;
            ReturnsElements = returnsElements;
            Rpar = rpar;
        }

        /// <summary>
        /// Location-aware counterpart of the constructor above: it stores the same seven members
        /// but passes the location to the base with isError: false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSplitToTable(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<TdSysfnlib> sysfnlib, TdKeyword strtok_split_to_table, SqlExpr values, SqlKeyword returns, SqlPunctuator lpar, 
            Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> returnsElements, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            Sysfnlib = sysfnlib;
            Strtok_split_to_table = strtok_split_to_table;
            Values = values;
            Returns = returns;
            Lpar = lpar;
            ReturnsElements = returnsElements;
            Rpar = rpar;
        }

        /// <summary>
        /// Base constructor for error nodes: only the location and the error flag are kept, so
        /// every member stays unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSplitToTable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw atoms; the text overload of NodeFactory.CreateErrorNode uses
        /// it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdSplitToTable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only constructor that marks the node as an error;
        /// NodeFactory.CreateErrorNode(ref location) uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdSplitToTable(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSplitToTable(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.SplitToTable;
            }
        }

        /// <summary>
        /// Slots follow the written order of the call: 0 Sysfnlib, 1 keyword, 2 Values, 3 Returns,
        /// 4 Lpar, 5 ReturnsElements, 6 Rpar. The Option and Sequence members fill the slot
        /// themselves, and the rest go through slot.Fill. Any index past 6 throws, which matches
        /// SlotCount 7.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            return index switch
            {
                0 => Sysfnlib.Fill(ref slot),
                1 => slot.Fill(Strtok_split_to_table),
                2 => slot.Fill(Values),
                3 => slot.Fill(Returns),
                4 => slot.Fill(Lpar),
                5 => ReturnsElements.Fill(ref slot),
                6 => slot.Fill(Rpar),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory machinery; the error nodes
        /// carry no members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdSplitToTable, Builder>
        {
            protected override TdSplitToTable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdSplitToTable(ref location);
            }

            protected override TdSplitToTable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdSplitToTable(text);
            }

            public override Builder CreateBuilder(TdSplitToTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Key that this node's Serializer reports; it differs from the key used by
        /// TdReturnsNameOrList.
        /// </summary>
        private const long uniqueKey = 639276723623639666L;
        /// <summary>
        /// Gets the factory.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdSplitToTable, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and reused after that.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;


        /// <summary>
        /// Only Sysfnlib, Values and ReturnsElements can be replaced; the keyword and punctuation
        /// tokens are reused from this node. Any argument left null keeps the current member, so a
        /// present Sysfnlib is dropped by passing an Option without a value rather than null. For
        /// example, Copy(values: e) gives a node equal to this one except that Values is e.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSplitToTable Copy(Zenletia.Common.AST.Option<TdSysfnlib>? sysfnlib = default, SqlExpr values = null, Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> returnsElements = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSplitToTable copy = TdEmit.Instance.CreateSplitToTable(sysfnlib ?? Sysfnlib, Strtok_split_to_table, values ?? Values, Returns, Lpar, returnsElements ?? ReturnsElements, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, this runs every child, including the fixed keyword and punctuation
            // tokens, through the replacer context before creating the new node.
            return TdEmit.Instance.CreateSplitToTable(ctx.Apply(Sysfnlib), ctx.Apply(Strtok_split_to_table), ctx.Apply(Values), ctx.Apply(Returns), ctx.Apply(Lpar), ctx.Apply(ReturnsElements), ctx.Apply(Rpar));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable by composition as an
        /// ISerializerDelegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdSplitToTable>
        {
            public override long Key
            {
                get
                {
                    return TdSplitToTable.uniqueKey;
                }
            }
            protected override void WriteChildren(TdSplitToTable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the seven children in slot order; CreateObject must read them in exactly
                // this order, with the Option and Sequence members using their own Serialize and
                // Read.
                node.Sysfnlib.Serialize(ctx);
                ctx.Write(node.Strtok_split_to_table);
                ctx.Write(node.Values);
                ctx.Write(node.Returns);
                ctx.Write(node.Lpar);
                node.ReturnsElements.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override TdSplitToTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a deserialized node is not rechecked for
                // null members.
                return new TdSplitToTable(Zenletia.Common.AST.Option<TdSysfnlib>.Read(ctx),
                    (TdKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The Builder holds only the replaceable members. For Sysfnlib and Values, each Member
        /// field stores either a plain value or a child builder. The keyword and punctuation tokens
        /// come from the origin through Copy, or are left to TdEmit when there is no origin.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdSplitToTable>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<TdSysfnlib> sysfnlib;

            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> values;

            private Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> returnsElements;
            private Zenletia.Common.AST.SequenceBuilder<TdReturnsElements, SqlComma> returnsElementsBuilder;
            public Builder(TdSplitToTable origin = default(TdSplitToTable))
                : base(origin)
            {
                if (origin is not null)
                {
                    // Sysfnlib is copied only when the origin has one, so a missing prefix leaves
                    // the member unset.
                    if (origin.Sysfnlib.HasValue)
                    {
                        sysfnlib.Value = origin.Sysfnlib.Value;
                    }
                    values.Value = origin.Values;
                    returnsElements = origin.ReturnsElements;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.SplitToTable;
                }
            }

            public TdSysfnlib Sysfnlib
            {
                get
                {
                    return sysfnlib.Value;
                }
                set
                {
                    sysfnlib.SetValue(value, this);
                }
            }

            /// <summary>
            /// Obtains a typed child builder for Sysfnlib from the given factory through the base
            /// GetBuilder helper, which updates the member by reference.
            /// </summary>
            public TBuilder GetSysfnlibBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdSysfnlib where TBuilder : 
                Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref sysfnlib);
            }

            public void SetSysfnlibBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdSysfnlib
            {
                sysfnlib.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<TdSysfnlib> GetSysfnlibSlot()
            {
                // The static lambda returns a ref to the builder's own sysfnlib field, so the
                // proxy reads and writes that field in place rather than a copy of it.
                return CreateMemberProxy(this, static (builder1) => ref builder1.sysfnlib);
            }

            public SqlExpr Values
            {
                get
                {
                    return values.Value;
                }
                set
                {
                    // A null Values is rejected as soon as it is set, with a message naming
                    // Values; the Sysfnlib setter has no such check.
                    values.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Values value can't be null."), this);
                }
            }

            public TBuilder GetValuesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : 
                Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref values);
            }

            public void SetValuesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                values.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetValuesSlot()
            {
                return CreateMemberProxy(this, static (builder1) => ref builder1.values);
            }

            public Zenletia.Common.AST.SequenceBuilder<TdReturnsElements, SqlComma> ReturnsElementsBuilder
            {
                get
                {
                    // Created from the current returnsElements on first access; the
                    // ReturnsElements setter discards it, so a newly set sequence is not
                    // overwritten by an old builder.
                    return returnsElementsBuilder ?? (returnsElementsBuilder = CreateSequenceBuilder(returnsElements));
                }
            }

            public Zenletia.Common.AST.Sequence<TdReturnsElements, SqlComma> ReturnsElements
            {
                get
                {
                    return returnsElements;
                }
                set
                {
                    // There is no null check here. With an origin, Copy treats a null sequence as
                    // "keep the origin's ReturnsElements".
                    returnsElements = value;
                    SetModified();
                    returnsElementsBuilder = null;
                }
            }

            protected override TdSplitToTable BuildImpl()
            {
                if (Origin is not null)
                {
                    // Each member prefers its child builder's result over its plain value.
                    // Option.New wraps the Sysfnlib result, so Copy receives a non-null Option and
                    // uses it instead of the origin's Sysfnlib.
                    return Origin.Copy(Zenletia.Common.AST.Option.New(sysfnlib.Builder?.Build() ?? sysfnlib.Value), values.GetValue(), returnsElementsBuilder?.Build() ?? returnsElements, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdEmit receives Values first, then Sysfnlib, the sequence
                    // and the Comments; the keyword and punctuation tokens are not passed from the
                    // builder.
                    return TdEmit.Instance.SplitToTable(values.GetValue(), sysfnlib.Builder?.Build() ?? sysfnlib.Value, returnsElementsBuilder?.Build() ?? returnsElements, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from node creation becomes the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
