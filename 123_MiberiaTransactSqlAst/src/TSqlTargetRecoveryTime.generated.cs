/*
 * Represents a SQL option as an immutable tree node: a keyword, an equals operator, a literal
 * recovery-time value and an optional seconds-or-minutes keyword. The internal constructors check
 * the three required children and then pass them to protected constructors, which fill the
 * readonly fields. Traversal reads the children by slot index. Copy and Replace never change this
 * node; they build a new one through TSqlEmit.Instance. The nested Serializer writes and reads the
 * children in one fixed order, and the nested Builder edits only the recovery time and the unit
 * keyword before it produces a node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder;
using Contracts = Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlTargetRecoveryTime: TSqlCompound, ITSqlOptionSpec
    {
        public readonly TSqlKeyword Target_Recovery_Time;

        public readonly AnsiSql.AST.SqlOperator Equal;

        public readonly AnsiSql.AST.SqlLiteralExpr RecoveryTime;

        /// <summary>
        /// Optional, and MemberValidation does not check it. An empty Option means no seconds or
        /// minutes keyword follows the value.
        /// </summary>
        public readonly Option<TSqlSecondsMinutesKeyword> Keyword;

        public const string NodeName = "TargetRecoveryTime";

        private static Factory<TSqlTargetRecoveryTime, Builder> factory;

        /// <summary>
        /// Returned as Serializer.Key, which identifies this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723841983873L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null child is rejected
        /// before the protected constructor stores anything. It either returns true or throws, so
        /// the conditional always passes target_Recovery_Time through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTargetRecoveryTime(TSqlKeyword target_Recovery_Time, AnsiSql.AST.SqlOperator equal, AnsiSql.AST.SqlLiteralExpr recoveryTime, Option<TSqlSecondsMinutesKeyword> keyword) : 
                this(MemberValidation(target_Recovery_Time, equal, recoveryTime) ? target_Recovery_Time : default(TSqlKeyword), equal, recoveryTime, keyword, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword target_Recovery_Time, AnsiSql.AST.SqlOperator equal, AnsiSql.AST.SqlLiteralExpr recoveryTime)
        {
            // Members are checked in declaration order and only the first null is reported. For
            // example, if both equal and recoveryTime are null, paramName is "Equal".
            string paramName; if ((paramName = 
          target_Recovery_Time == null ? "Target_Recovery_Time" 
          :equal == null ? "Equal" 
          :recoveryTime == null ? "RecoveryTime" : (string)null) != null) 
            {
                throw new System.ArgumentNullException(paramName, "TSqlTargetRecoveryTime must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this unvalidated constructor a different
        /// signature from the internal one. Serializer.CreateObject reaches it directly with 0, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTargetRecoveryTime(TSqlKeyword target_Recovery_Time, AnsiSql.AST.SqlOperator equal, AnsiSql.AST.SqlLiteralExpr recoveryTime, Option<TSqlSecondsMinutesKeyword> keyword, int __filler) : 
                base(default(int))
        {
            Target_Recovery_Time = target_Recovery_Time;
            Equal = equal;
            RecoveryTime = recoveryTime;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTargetRecoveryTime(TSqlKeyword target_Recovery_Time, AnsiSql.AST.SqlOperator equal, AnsiSql.AST.SqlLiteralExpr recoveryTime, Option<TSqlSecondsMinutesKeyword> keyword, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(target_Recovery_Time, equal, recoveryTime) ? target_Recovery_Time : default(TSqlKeyword), equal, recoveryTime, keyword)
        {
        }

        /// <summary>
        /// Passes false as the base isError flag, which marks a well-formed node with location,
        /// unlike the LocationInfo-only constructor below that passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTargetRecoveryTime(ref LocationInfo locationInfo, TSqlKeyword target_Recovery_Time, AnsiSql.AST.SqlOperator equal, AnsiSql.AST.SqlLiteralExpr recoveryTime, Option<TSqlSecondsMinutesKeyword> keyword) : 
                base(ref locationInfo, false)
        {
            Target_Recovery_Time = target_Recovery_Time;
            Equal = equal;
            RecoveryTime = recoveryTime;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTargetRecoveryTime(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTargetRecoveryTime(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory. It passes true for isError and leaves every
        /// child field null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTargetRecoveryTime(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTargetRecoveryTime(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TargetRecoveryTime;

        /// <summary>
        /// Slots are 0 keyword, 1 equals operator, 2 recovery time and 3 optional unit keyword.
        /// This order and SlotCount must change together. Slot 3 is filled through the Option,
        /// which handles the empty case, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Target_Recovery_Time);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return slot.Fill(RecoveryTime);
                case 3:
                    return this.Keyword.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTargetRecoveryTime, Builder> Factory => TSqlTargetRecoveryTime.factory ?? (TSqlTargetRecoveryTime.factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TSqlTargetRecoveryTime Copy(
            AnsiSql.AST.SqlLiteralExpr recoveryTime = null,
            Option<TSqlSecondsMinutesKeyword>? keyword = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Target_Recovery_Time and Equal are always reused from this node, and a null argument
            // keeps the current value. Because keyword is a nullable Option, passing null keeps
            // this.Keyword, while passing an empty Option gives a copy with no unit keyword.
            var result = TSqlEmit.Instance.CreateTargetRecoveryTime(Target_Recovery_Time, Equal, recoveryTime ?? this.RecoveryTime, keyword != null ? keyword.Value : this.Keyword);
            ((Compound)this).TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional keyword, goes through ctx.Apply, and the results
            // build a fresh node instead of changing this one.
            return TSqlEmit.Instance.CreateTargetRecoveryTime(ctx.Apply(Target_Recovery_Time),
                ctx.Apply(Equal),
                ctx.Apply(RecoveryTime),
                ctx.Apply(Keyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTargetRecoveryTime, Builder>
        {
            protected override TSqlTargetRecoveryTime CreateErrorNode(ref LocationInfo location) => new TSqlTargetRecoveryTime(ref location);

            protected override TSqlTargetRecoveryTime CreateErrorNode(Sequence<PlainAtom> text) => new TSqlTargetRecoveryTime(text);

            public override Builder CreateBuilder(TSqlTargetRecoveryTime node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTargetRecoveryTime>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject: keyword, operator,
            /// literal, then the Option.
            /// </summary>
            protected override void WriteChildren(TSqlTargetRecoveryTime node, SerializerContext ctx)
            {
                ctx.Write(node.Target_Recovery_Time);
                ctx.Write(node.Equal);
                ctx.Write(node.RecoveryTime);
                node.Keyword.Serialize(ctx);
            }

            protected override TSqlTargetRecoveryTime CreateObject(SerializerContext ctx)
            {
                // Calls the protected constructor with the filler 0, so null children read from
                // the stream are not rejected here.
                return new TSqlTargetRecoveryTime((TSqlKeyword)ctx.Read(), (AnsiSql.AST.SqlOperator)ctx.Read(), (AnsiSql.AST.SqlLiteralExpr)ctx.Read(), Option<TSqlSecondsMinutesKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTargetRecoveryTime>
        {
            /// <summary>
            /// Held as a BaseBuilder.Member, so it can carry either a finished value (SetValue) or
            /// a child builder (SetBuilder). BuildImpl reads it through GetValue.
            /// </summary>
            private BaseBuilder.Member<AnsiSql.AST.SqlLiteralExpr> recoveryTime;
            /// <summary>
            /// A plain reference rather than an Option. It stays null when the origin had no
            /// keyword and is cast to an Option only in BuildImpl.
            /// </summary>
            private TSqlSecondsMinutesKeyword keyword;

            public Builder(TSqlTargetRecoveryTime origin = null) : base(origin)
            {
                if (origin != null)
                {
                    recoveryTime.Value = origin.RecoveryTime;
                    if (origin.Keyword.HasValue)
                    {
                        keyword = origin.Keyword.Value;
                    }
                }
            }

            public override int TypeId => TSqlConstants.TargetRecoveryTime;

            public AnsiSql.AST.SqlLiteralExpr RecoveryTime
            {
                get
                {
                    return this.recoveryTime.Value;
                }
                set
                {
                    // A null recovery time is refused here, so this setter cannot clear the
                    // member.
                    this.recoveryTime.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "RecoveryTime value can't be null."), this);
                }
            }

            public TBuilder GetRecoveryTimeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: AnsiSql.AST.SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<AnsiSql.AST.SqlLiteralExpr, TNode, TBuilder>(factory, ref recoveryTime);
            }

            public void SetRecoveryTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: AnsiSql.AST.SqlLiteralExpr
            {
                recoveryTime.SetBuilder((IAstBuilder<AnsiSql.AST.SqlLiteralExpr>)builder, this);
            }

            public MemberProxy<AnsiSql.AST.SqlLiteralExpr> GetRecoveryTimeSlot()
            {
                // The proxy reaches the recoveryTime field through a ref-returning lambda, so
                // reads and writes through it act on this builder's field.
                return BaseBuilder.CreateMemberProxy<TSqlTargetRecoveryTime.Builder, AnsiSql.AST.SqlLiteralExpr>(this, (TSqlTargetRecoveryTime.Builder builder) => ref builder.recoveryTime);
            }

            public TSqlSecondsMinutesKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    this.keyword = value;
                    // Unlike a raw field write, the setter calls SetModified after storing the new
                    // value.
                    this.SetModified();
                }
            }

            protected override TSqlTargetRecoveryTime BuildImpl()
            {
                // With an origin, Copy keeps the origin's keyword and equals operator and passes
                // CopyTrackerToken so the new node is linked to it.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.recoveryTime.GetValue(), (Option<TSqlSecondsMinutesKeyword>)keyword, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the value, the unit keyword and Comments are
                    // supplied. An ArgumentNullException, for example from an unset recovery time,
                    // is rethrown as the exception built by GetMissingMemberException.
                    return TSqlEmit.Instance.TargetRecoveryTime(this.recoveryTime.GetValue(), keyword, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
