/*
 * Immutable syntax-tree node that pairs a RETURNS keyword with a choice between a single SqlName
 * and a TdColumnNameDataTypeList, and serves as a table-function option. Nodes come from one of
 * four places: the validating internal constructors, the serializer (which uses the non-validating
 * constructor), the nested NodeFactory (which makes error nodes with no members), or the nested
 * Builder. The Builder either copies an origin node through Copy or asks TdEmit for a new one. The
 * two children are exposed in one fixed order, 0 = Returns and 1 = ReturnsValue. GetSlot,
 * WriteChildren, CreateObject and Replace all depend on that order, so they have to change
 * together.
 */
using System;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdReturnsNameOrList : TdCompound, ITdTableFunctionOption
    {
        /// <summary>
        /// Gets the returns.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Returns;
        
        /// <summary>
        /// Gets the returns value.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> ReturnsValue;
        public const string NodeName = "ReturnsNameOrList";
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// On type initialization this copies TdLanguageServices.InitToken, which also forces the
        /// static initialization of TdLanguageServices the first time this class is used.
        /// </summary>
        static TdReturnsNameOrList()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the chained call's argument list, so a null Returns or an
        /// empty ReturnsValue throws ArgumentNullException before any field is stored. The
        /// conditional always yields returns, because MemberValidation either returns true or
        /// throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReturnsNameOrList(Miberia.AnsiSql.AST.SqlKeyword returns, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValue)
            : this((MemberValidation(returns, returnsValue)) ? returns : default, returnsValue, 0)
        {
        }

        /// <summary>
        /// Members are checked in declaration order and only the first missing one is named. For
        /// example, a null returns together with an empty choice reports "Returns", not
        /// "ReturnsValue". An empty choice is recognised by its Value being null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword returns, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValue)
        {
            string argument =
                (returns == null) ? "Returns"
                : (returnsValue.Value == null) ? "ReturnsValue"
                : default;
            if (argument is not null)
            {
                throw new ArgumentNullException(argument, "TdReturnsNameOrList must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without any checks. The unused __filler parameter only gives this
        /// constructor a signature distinct from the validating internal overload;
        /// Serializer.CreateObject calls it with 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturnsNameOrList(Miberia.AnsiSql.AST.SqlKeyword returns, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValue, int __filler)
            : base(0)
        {
            Returns = returns;
            ReturnsValue = returnsValue;
        }

        /// <summary>
        /// Validates the same way as the two-argument constructor, then chains to the constructor
        /// that records the source location and passes isError: false to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReturnsNameOrList(Miberia.AnsiSql.AST.SqlKeyword returns, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValue, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(returns, returnsValue)) ? returns : default, returnsValue)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturnsNameOrList(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword returns, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValue)
            : base(ref locationInfo, isError: false)
        {
            Returns = returns;
            ReturnsValue = returnsValue;
        }

        /// <summary>
        /// Base constructor for error nodes: it keeps only the location and the error flag, so
        /// Returns and ReturnsValue stay unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturnsNameOrList(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from a sequence of raw atoms, with no members set; the text overload of
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReturnsNameOrList(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only constructor that marks the node as an error;
        /// NodeFactory.CreateErrorNode(ref location) uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReturnsNameOrList(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturnsNameOrList(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.ReturnsNameOrList;
            }
        }

        /// <summary>
        /// Slot 0 is Returns, filled through slot.Fill. Slot 1 is ReturnsValue, which fills the
        /// slot through the Choice's own Fill method. Any index other than 0 or 1 throws
        /// ArgumentException, which is why SlotCount below reports 2.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Returns),
                1 => ReturnsValue.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory machinery; both error overloads
        /// leave the node's members unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdReturnsNameOrList, Builder>
        {
            protected override TdReturnsNameOrList CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdReturnsNameOrList(ref location);
            }

            protected override TdReturnsNameOrList CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdReturnsNameOrList(text);
            }

            public override Builder CreateBuilder(TdReturnsNameOrList node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Key that the nested Serializer reports for this node type; TdSplitToTable has a
        /// different key.
        /// </summary>
        private const long uniqueKey = 639276723623638174L;
        /// <summary>
        /// Gets the factory.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdReturnsNameOrList, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and the cached instance is returned
                // after that.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;


        /// <summary>
        /// Only ReturnsValue can be replaced; Returns is reused from this node. A default argument
        /// has Kind None, so Copy() with no arguments rebuilds an equal node through
        /// TdEmit.CreateReturnsNameOrList. TrackCopy then receives the copy and the optional token
        /// source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReturnsNameOrList Copy(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValue = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdReturnsNameOrList copy = TdEmit.Instance.CreateReturnsNameOrList(Returns, (returnsValue.Kind == Zenletia.Common.AST.ChoiceKind.None) ? ReturnsValue : returnsValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs each child through the replacer context and builds a new node from the results,
            // keeping slot order.
            return TdEmit.Instance.CreateReturnsNameOrList(ctx.Apply(Returns), ctx.Apply(ReturnsValue));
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
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdReturnsNameOrList>
        {
            public override long Key
            {
                get
                {
                    return TdReturnsNameOrList.uniqueKey;
                }
            }
            protected override void WriteChildren(TdReturnsNameOrList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes Returns first and then ReturnsValue; CreateObject must read them back in
                // this same order.
                ctx.Write(node.Returns);
                node.ReturnsValue.Serialize(ctx);
            }
            protected override TdReturnsNameOrList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a deserialized node is not rechecked for
                // null members.
                return new TdReturnsNameOrList((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// With an origin, the Builder starts from that node's ReturnsValue and BuildImpl returns a
        /// modified copy of it; with no origin, BuildImpl creates a fresh node through TdEmit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdReturnsNameOrList>
        {
            /// <summary>
            /// returnsValue holds the plain choice, and returnsValueBuilder holds an editable
            /// builder for it that is created lazily; whenever that builder exists, BuildImpl
            /// builds from it in preference to the plain field.
            /// </summary>
            private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValue;
            private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> returnsValueBuilder;
            public Builder(TdReturnsNameOrList origin = default(TdReturnsNameOrList))
                : base(origin)
            {
                if (origin is not null)
                {
                    returnsValue = origin.ReturnsValue;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.ReturnsNameOrList;
                }
            }

            public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> ReturnsValueBuilder
            {
                get
                {
                    // Created from the current returnsValue on first access; later edits go to
                    // this builder until the ReturnsValue setter discards it.
                    return returnsValueBuilder ?? (returnsValueBuilder = CreateChoiceBuilder(returnsValue));
                }
            }

            public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> ReturnsValue
            {
                get
                {
                    return returnsValue;
                }
                set
                {
                    // An empty choice is rejected only when the builder has no origin; with an
                    // origin it is accepted and handed on to Copy.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "ReturnsValue value can't be null.");
                    }
                    returnsValue = value;
                    SetModified();
                    // Dropping the cached builder lets the newly set value win; otherwise
                    // BuildImpl would build from the old builder and overwrite it.
                    returnsValueBuilder = null;
                }
            }

            protected override TdReturnsNameOrList BuildImpl()
            {
                if (Origin is not null)
                {
                    var origin = Origin;
                    Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> newReturnsValue;
                    if (returnsValueBuilder is not null)
                    {
                        // Building the child builder also stores the result back into
                        // returnsValue, so the field matches what was built.
                        newReturnsValue = returnsValue = returnsValueBuilder.Build();
                    }
                    else
                    {
                        newReturnsValue = returnsValue;
                    }
                    // Copy keeps the origin's Returns keyword and takes the new choice, passing
                    // along the builder's copy-tracker token.
                    return origin.Copy(newReturnsValue, CopyTrackerToken);
                }
                try
                {
                    var emit = TdEmit.Instance;
                    Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, TdColumnNameDataTypeList> newReturnsValue;
                    if (returnsValueBuilder is not null)
                    {
                        newReturnsValue = returnsValue = returnsValueBuilder.Build();
                    }
                    else
                    {
                        newReturnsValue = returnsValue;
                    }
                    // For a fresh node, only the choice and the builder's Comments are passed; no
                    // Returns keyword is supplied from the builder.
                    return emit.ReturnsNameOrList(newReturnsValue, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node is converted into
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
