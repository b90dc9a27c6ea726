/*
 * Represents the T-SQL WAIT_AT_LOW_PRIORITY index option as an immutable syntax-tree node with six
 * children in source order: the keyword, "(", the max-duration option, ",", the abort-after-wait
 * name and ")". Nodes come from the validating internal constructors, the Serializer, NodeFactory
 * for error nodes, or the Builder. The Builder edits only MaxDuration and AbortAfterWait. It keeps
 * each one in a BaseBuilder.Member, which can be given either a value (SetValue) or a child
 * builder (SetBuilder), and BuildImpl resolves both with GetValue. With an origin it calls Copy;
 * otherwise it calls TSqlEmit.Instance.WaitAtLowPriority. GetSlot, WriteChildren and CreateObject
 * share one child order and must stay aligned.
 */
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Sql Node for WaitAtLowPriority
    /// </summary>
    public class TSqlWaitAtLowPriority
        : TSqlIndexOption
        , ITSqlCompound
        , Miberia.AnsiSql.AST.ISqlCompound
    {
        #region Node Properties

        /// <summary>
        /// The WAIT_AT_LOW_PRIORITY keyword.
        /// </summary>
        public readonly TSqlKeyword Wait_At_Low_Priority;

        /// <summary>
        /// The left parenthesis.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        /// <summary>
        /// The Index Option child node.
        /// </summary>
        public readonly TSqlMaxDurationOption MaxDuration;

        /// <summary>
        /// The comma.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Comma;

        /// <summary>
        /// The name child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlNameExprValue AbortAfterWait;

        /// <summary>
        /// The right parenthesis.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        #endregion
        public const string NodeName = "WaitAtLowPriority";

        #region Factory
        /// <summary>The factory that defines how to create a new node and its builder.</summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the factory object that defines how to create a new node and its builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlWaitAtLowPriority, Builder> Factory
        {
            get
            {
                // Created on first read and then reused; NodeFactory has no fields.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The factory class to create a node and its builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlWaitAtLowPriority, Builder>
        {
            protected override TSqlWaitAtLowPriority CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                // Error node for a location: the base gets isError true, and all six child fields
                // stay null.
                return new TSqlWaitAtLowPriority(ref location);
            }

            protected override TSqlWaitAtLowPriority CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node from raw text atoms; no children are set.
                return new TSqlWaitAtLowPriority(text);
            }

            public override Builder CreateBuilder(TSqlWaitAtLowPriority node)
            {
                // The node becomes the builder's origin, so Build yields a copy with the builder's
                // edits applied.
                return new Builder(node);
            }
        } // NodeFactory
        #endregion

        /// <summary>
        /// Serializer.Key returns this value to tag serialized data as this node type.
        /// </summary>
        private const long uniqueKey = 639276723842085459L;

        #region Constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWaitAtLowPriority(TSqlKeyword wait_At_Low_Priority, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlMaxDurationOption maxDuration, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlNameExprValue abortAfterWait, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : this(MemberValidation(wait_At_Low_Priority, lpar, maxDuration, comma, abortAfterWait, rpar) ? wait_At_Low_Priority : default(TSqlKeyword), lpar, maxDuration, comma, abortAfterWait, rpar, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(TSqlKeyword wait_At_Low_Priority, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlMaxDurationOption maxDuration, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlNameExprValue abortAfterWait, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // Checks the members in declaration order and reports only the first null one. For
            // example, with comma and rpar both null, the exception names "Comma".
            var nullException = wait_At_Low_Priority is null ? nameof(Wait_At_Low_Priority) :
                                lpar is null ? nameof(Lpar) :
                                maxDuration is null ? nameof(MaxDuration) :
                                comma is null ? nameof(Comma) :
                                abortAfterWait is null ? nameof(AbortAfterWait) :
                                rpar is null ? nameof(Rpar) :
                                default;
            // The default of string is null, so this runs only when a check above matched.
            if (nullException != default)
            {
                throw new System.ArgumentNullException(nullException, $"{nameof(TSqlWaitAtLowPriority)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only sets this signature apart from the validating constructor.
        /// Nothing is null-checked here, and the Serializer's CreateObject calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWaitAtLowPriority(TSqlKeyword wait_At_Low_Priority, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlMaxDurationOption maxDuration, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlNameExprValue abortAfterWait, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Wait_At_Low_Priority = wait_At_Low_Priority;;
            Lpar = lpar;;
            MaxDuration = maxDuration;;
            Comma = comma;;
            AbortAfterWait = abortAfterWait;;
            Rpar = rpar;;
        }
        /// <summary>
        /// Validates like the location-free constructor and also records the node's source
        /// location. Putting the location first selects the protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWaitAtLowPriority(TSqlKeyword wait_At_Low_Priority, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlMaxDurationOption maxDuration, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlNameExprValue abortAfterWait, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(wait_At_Low_Priority, lpar, maxDuration, comma, abortAfterWait, rpar) ? wait_At_Low_Priority : default(TSqlKeyword), lpar, maxDuration, comma, abortAfterWait, rpar)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so this is a normal node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWaitAtLowPriority(ref Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeyword wait_At_Low_Priority, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlMaxDurationOption maxDuration, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlNameExprValue abortAfterWait, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Wait_At_Low_Priority = wait_At_Low_Priority;;
            Lpar = lpar;;
            MaxDuration = maxDuration;;
            Comma = comma;;
            AbortAfterWait = abortAfterWait;;
            Rpar = rpar;;
        }

        /// <summary>
        /// Lets derived types choose the error flag; the children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWaitAtLowPriority(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node path used by NodeFactory for text input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlWaitAtLowPriority(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The error flag is fixed to true, and no children are stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlWaitAtLowPriority(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom; all six child fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlWaitAtLowPriority(Zenletia.Common.AST.PlainAtom node)
        : base(node)
        {
        }
        #endregion

        #region AstNode Overrides

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Same identifier as Builder.TypeId.
                return TSqlConstants.WaitAtLowPriority;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Indexes 0 to 5 follow source order: keyword, "(", max duration, ",",
            // abort-after-wait, ")". Anything else throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Wait_At_Low_Priority);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(MaxDuration);
                case 3: return slot.Fill(Comma);
                case 4: return slot.Fill(AbortAfterWait);
                case 5: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot.
                return 6;
            }
        }

        #endregion

        #region Copy
        /// <summary>
        /// Only the two option values can be replaced, and a null argument keeps the current child.
        /// For example, Copy(abortAfterWait: x) keeps MaxDuration and swaps only the name. The
        /// keyword, parentheses and comma are always reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlWaitAtLowPriority Copy(TSqlMaxDurationOption maxDuration = default, Miberia.AnsiSql.AST.SqlNameExprValue abortAfterWait = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateWaitAtLowPriority(Wait_At_Low_Priority, Lpar, maxDuration ?? MaxDuration, Comma, abortAfterWait ?? AbortAfterWait, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion
        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, including the punctuation, goes through ctx.Apply, and a new node is
            // built from the six results.
            return TSqlEmit.Instance.CreateWaitAtLowPriority(ctx.Apply(Wait_At_Low_Priority), ctx.Apply(Lpar), ctx.Apply(MaxDuration), ctx.Apply(Comma), ctx.Apply(AbortAfterWait), ctx.Apply(Rpar));
        }

        #endregion
        #region Serialization
        /// <summary>
        /// The serializer delegate to store/load an instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlWaitAtLowPriority>
        {
            public override long Key
            {
                get { return TSqlWaitAtLowPriority.uniqueKey; }
            }
            /// <summary>
            /// This write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlWaitAtLowPriority node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Wait_At_Low_Priority);
                ctx.Write(node.Lpar);
                ctx.Write(node.MaxDuration);
                ctx.Write(node.Comma);
                ctx.Write(node.AbortAfterWait);
                ctx.Write(node.Rpar);
            }
            protected override TSqlWaitAtLowPriority CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads and casts the six children in write order; a mismatched type fails the
                // cast. It goes through the filler constructor, so null children are not rejected.
                return new TSqlWaitAtLowPriority((TSqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (TSqlMaxDurationOption)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.AnsiSql.AST.SqlNameExprValue)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        } // Serializer
        #endregion
        #region Builder
        /// <summary>
        /// The builder class to construct this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWaitAtLowPriority>
        {
            /// <summary>
            /// Seeds both editable members from the origin. Without an origin they start empty, and
            /// BuildImpl reports whichever one is missing.
            /// </summary>
            public Builder(TSqlWaitAtLowPriority origin= null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Writes Value directly instead of using the MaxDuration setter, so the
                    // setter's null check is not applied and this builder is not passed in as
                    // SetValue does.
                    maxDuration.Value = origin.MaxDuration;
                    abortAfterWait.Value = origin.AbortAfterWait;
                }
            }

            public override int TypeId
            {
                get
                {
                    // Must match the node's AstType.
                    return TSqlConstants.WaitAtLowPriority;
                }
            }

            #region Properties

            /// <summary>
            /// Passed by reference to GetBuilder and to the slot proxy, so both work on this field
            /// itself rather than on a copy of it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TSqlMaxDurationOption> maxDuration;
            public TSqlMaxDurationOption MaxDuration
            {
                get
                {
                    return maxDuration.Value;
                }
                set
                {
                    // Unlike the LOCK_ESCALATION builder, null is rejected here even when an
                    // origin exists, so a child can be replaced but not cleared through the
                    // property.
                    maxDuration.SetValue(value ?? throw new System.ArgumentNullException("value", "MaxDuration value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for MaxDuration.
            /// </summary>
            public TBuilder GetMaxDurationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlMaxDurationOption
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Goes through the IBaseBuilder interface, passing the factory and this member by
                // reference, and returns the resulting child builder of type TBuilder for
                // MaxDuration.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref maxDuration);
            }

            public void SetMaxDurationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : TSqlMaxDurationOption
            {
                // Attaches a separately made builder for MaxDuration. Its result is taken only
                // when BuildImpl calls GetValue.
                maxDuration.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the MaxDuration child builder in this builder tree. This should only be used to change the original node.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TSqlMaxDurationOption> GetMaxDurationSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's
                // maxDuration field in place.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TSqlMaxDurationOption>(this, (Builder builder) => ref builder.maxDuration);
            }

            /// <summary>
            /// Works like maxDuration, but holds the abort-after-wait name.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlNameExprValue> abortAfterWait;
            public Miberia.AnsiSql.AST.SqlNameExprValue AbortAfterWait
            {
                get
                {
                    return abortAfterWait.Value;
                }
                set
                {
                    // Same rule as MaxDuration: null throws whether or not an origin exists.
                    abortAfterWait.SetValue(value ?? throw new System.ArgumentNullException("value", "AbortAfterWait value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for AbortAfterWait.
            /// </summary>
            public TBuilder GetAbortAfterWaitBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlNameExprValue
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Same path as GetMaxDurationBuilder, but bound to the abortAfterWait member.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref abortAfterWait);
            }

            public void SetAbortAfterWaitBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlNameExprValue
            {
                // Attaches a builder for the abort-after-wait name, resolved when the node is
                // built.
                abortAfterWait.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the AbortAfterWait child builder in this builder tree. This should only be used to change the original node.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlNameExprValue> GetAbortAfterWaitSlot()
            {
                // The proxy writes straight into this builder's abortAfterWait field through the
                // ref-returning lambda.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlNameExprValue>(this, (Builder builder) => ref builder.abortAfterWait);
            }
            #endregion

            protected override TSqlWaitAtLowPriority BuildImpl()
            {
                if (Origin is not null)
                {
                    // GetValue resolves each member from its stored value or attached builder.
                    // Copy then reuses the origin's keyword and punctuation, and null results keep
                    // the origin's children.
                    return Origin.Copy(maxDuration.GetValue(), abortAfterWait.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // The builder holds only the two option values, so those and the collected
                    // Comments are all that is passed.
                    return TSqlEmit.Instance.WaitAtLowPriority(maxDuration.GetValue(), abortAfterWait.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null argument from the emit call, such as an unset MaxDuration, is turned
                    // into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        } //Builder
        #endregion
    } // TSqlWaitAtLowPriority
} // namespace Miberia.Transact.Sql.Ast
