/*
 * Defines a syntax tree node for a temporal MERGE statement: an optional valid-time qualifier and
 * a required merge statement, exposed as slot 0 and slot 1. Nodes come from several paths. The
 * internal constructors check that Merge is not null. The serializer rebuilds nodes through the
 * protected constructor with the int parameter, which runs no check. The nested Builder either
 * copies an origin node or emits a new one through TdEmit. A static token makes sure
 * TdLanguageServices is initialized before any instance is created.
 */
using System;
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.Tools;
using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTemporalMerge : SqlStat, IT12DataAst
    {
        #region Slot definitions

        public readonly Option<TdTimeOptionValidTime> ValidTime;
        public readonly TdMergeStatement Merge;
        #endregion


        #region Node creators

        [
            ExcludeFromCodeCoverage
        ]
        static bool MemberValidation(
            TdMergeStatement merge)
        {
            // The member's name, rather than a flag, is kept so the exception can report which
            // member was null.
            string missing = merge == null ? "Merge" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(
                    missing, "TdTemporalMerge must not contain null members.");
            }
            // Returning true lets the check sit inside a constructor-chaining expression; the only
            // other outcome is the throw above.
            return true;
        }


        [ExcludeFromCodeCoverage]
        internal TdTemporalMerge(Option<TdTimeOptionValidTime> validTime, TdMergeStatement merge) : this(MemberValidation(merge) ? validTime : default, merge, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdTemporalMerge(Option<TdTimeOptionValidTime> validTime, TdMergeStatement merge, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(merge) ? validTime : default, merge) { }

        [
            ExcludeFromCodeCoverage
        ]
        protected TdTemporalMerge(
            Option<TdTimeOptionValidTime> validTime,
            TdMergeStatement merge,
            int __filler)
            : base(0)
        {
            // Ensure initialization of the Token
            _ = InitToken;
            
            this.ValidTime = validTime;
            this.Merge = merge;
        }


        [
            ExcludeFromCodeCoverage
        ]
        protected TdTemporalMerge(
            ref LocationInfo locationInfo,
            Option<TdTimeOptionValidTime> validTime,
            TdMergeStatement merge)
            : base(ref locationInfo, false)
        {
            // Ensure initialization of the Token
            _ = InitToken;
            
            this.ValidTime = validTime;
            this.Merge = merge;
        }


        [
            ExcludeFromCodeCoverage
        ]
        protected TdTemporalMerge(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Ensure initialization of the Token
            _ = InitToken;
            
        }


        [
            ExcludeFromCodeCoverage
        ]
        protected internal TdTemporalMerge(
            Sequence<PlainAtom> text)
            : base(text)
        {
            // Ensure initialization of the Token
            _ = InitToken;
            
        }


        /// <summary>
        /// Error-node form: passes true as the error flag to the base and leaves ValidTime and
        /// Merge unset. NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [
            ExcludeFromCodeCoverage
        ]
        protected internal TdTemporalMerge(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Ensure initialization of the Token
            _ = InitToken;
            
        }


        [
            ExcludeFromCodeCoverage
        ]
        protected TdTemporalMerge(
            PlainAtom node)
            : base(node)
        {
            // Ensure initialization of the Token
            _ = InitToken;
            
        }
        #endregion

        #region Factory type
        [
            ExcludeFromCodeCoverage
        ]
        private class NodeFactory : Factory<TdTemporalMerge, TdTemporalMerge.Builder>
        {
            protected override TdTemporalMerge CreateErrorNode(
                ref LocationInfo location)
                => new TdTemporalMerge(ref location);

            protected override TdTemporalMerge CreateErrorNode(
                Sequence<PlainAtom> text)
                => new TdTemporalMerge(text);

            public override TdTemporalMerge.Builder CreateBuilder(
                TdTemporalMerge node)
                => new TdTemporalMerge.Builder(node);
        }

        /// <summary>
        /// Stays null until the Factory property first reads it, and is reused after that.
        /// </summary>
        private static NodeFactory factory;

        [
            ExcludeFromCodeCoverage
        ]
        public static
        Factory<TdTemporalMerge, TdTemporalMerge.Builder> Factory
            => factory ??
                (factory = new NodeFactory());

        public const string NodeName = "TemporalMerge";
        /// <summary>
        /// Returned as Serializer.Key, so serialized data of this node type can be matched back to
        /// this serializer.
        /// </summary>
        private const Int64 uniqueKey = 639276723624302996L;
        #endregion

        #region Token Introduction

        /// <summary>
        /// This token enforces initialization order. Initialize it before any
        /// attempt to create a new instance.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Reading TdLanguageServices.InitToken forces that type's static initialization to run
        /// first. Each instance constructor then touches InitToken, so this constructor has run
        /// before any node exists.
        /// </summary>
        static TdTemporalMerge()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        #endregion

        #region Copy methods

        [
            ExcludeFromCodeCoverage
        ]
        public TdTemporalMerge Copy(
            Option<TdTimeOptionValidTime>? 
                validTime = default,
            TdMergeStatement merge = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null validTime argument means "keep the current one". To clear ValidTime, pass an
            // explicit empty Option. A null merge also means "keep the current one", so Merge
            // cannot be cleared through Copy.
            TdTemporalMerge copy =
                TdEmit.Instance.CreateTemporalMerge(
                    validTime == null ? 
                        this.ValidTime : validTime.Value,
                    merge ?? 
                        this.Merge);
            // Links the copy to this node through the optional tracker token source before it is
            // returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [
            ExcludeFromCodeCoverage
        ] 
        protected override Compound Replace(ReplacerContext ctx)
            => TdEmit.Instance.CreateTemporalMerge(
                ctx.Apply(this.ValidTime),
                ctx.Apply(this.Merge)
            );
        #endregion

        #region Meta-data methods

        [
            ExcludeFromCodeCoverage
        ]
        protected override int AstType
            => TdConstants.TemporalMerge;

        [
            ExcludeFromCodeCoverage
        ]
        public override LanguageServices Services
            => TdLanguageServices.Instance;

        [
            ExcludeFromCodeCoverage
        ]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order is fixed: 0 is ValidTime and 1 is Merge. SlotCount must stay in step
            // with these cases.
            switch (index)
            {
                case 0:
                    // Lets the Option fill the slot itself, so an absent valid time is reported
                    // through the slot without needing a null check here.
                    return this.ValidTime.Fill(ref slot);

                case 1:
                    return slot.Fill(this.Merge);

                default:
                    throw new System.ArgumentException(
                        "Index out of bounds");
            }
        }

        [
            ExcludeFromCodeCoverage
        ]
        protected override int SlotCount
        {
            get 
            {
                // Equals the number of cases GetSlot handles; any other index makes GetSlot throw.
                return 2;
            }
        }
        #endregion

        #region Serializer

        [
            ExcludeFromCodeCoverage,
            Export(typeof(ISerializerDelegate)),
        ]
        internal class Serializer : CompoundSerializer<TdTemporalMerge>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                TdTemporalMerge node, SerializerContext ctx)
            {
                // The write order, Option first and then Merge, must match the read order in
                // CreateObject or deserialization will misread the stream.
                node.ValidTime.Serialize(ctx);
                ctx.Write(node.Merge);
            }

            protected override TdTemporalMerge CreateObject(
                SerializerContext ctx)
                => new TdTemporalMerge(
                    Option<TdTimeOptionValidTime>.Read(ctx),
                    (TdMergeStatement)ctx.Read(),
                    __filler: 0
                );
        }
        #endregion

        #region Builder type

        [
            ExcludeFromCodeCoverage
        ]
        public class Builder : CompoundBuilder<TdTemporalMerge>
        {
            private BaseBuilder.Member<TdTimeOptionValidTime> validTime;
            private BaseBuilder.Member<TdMergeStatement> merge;

            public Builder(
                TdTemporalMerge origin = null)
                : base(origin)
            {
                // With no origin, both members start unset. With an origin, validTime is only set
                // when the origin has one, so an absent valid time stays absent.
                if (origin != null)
                {
                    if (origin.ValidTime.HasValue)
                    {
                        this.validTime.Value = origin.ValidTime.Value;
                    }
                    this.merge.Value = origin.Merge;
                }
            }

            public override Int32 TypeId
            {
                get { return TdConstants.TemporalMerge; }
            }

            public new TdTimeOptionValidTime ValidTime
            {
                get { return this.validTime.Value; }
                // Passing the builder as owner lets the member record the change against this
                // builder.
                set { this.validTime.SetValue(value, this); }
            }

            public TBuilder GetValidTimeBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdTimeOptionValidTime
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.validTime);

            public void SetValidTimeBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : TdTimeOptionValidTime
                => this.validTime.SetBuilder(builder, this);

            public MemberProxy<TdTimeOptionValidTime> GetValidTimeSlot()
                => CreateMemberProxy(
                    this,
                    (builder => ref builder.validTime));

            public new TdMergeStatement Merge
            {
                get { return this.merge.Value; }
                set 
                { 
                    // Rejects null at assignment time, so a missing Merge fails here instead of
                    // later during Build.
                    this.merge.SetValue(value ?? throw new ArgumentNullException(
                        paramName: "value",
                        message: "Merge value can't be null."), this); 
                }
            }

            public TBuilder GetMergeBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMergeStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.merge);

            public TdMergeStatement.Builder GetMergeBuilder()
                => GetMergeBuilder<TdMergeStatement, TdMergeStatement.Builder>(TdMergeStatement.Factory);

            public void SetMergeBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : TdMergeStatement
                => this.merge.SetBuilder(builder, this);

            public MemberProxy<TdMergeStatement> GetMergeSlot()
                => CreateMemberProxy(
                    this,
                    (builder => ref builder.merge));

            protected override TdTemporalMerge BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A nested valid-time builder, if one is present, wins over the stored value.
                    // The result is always wrapped in an Option, so Copy receives a non-null
                    // argument and takes this value instead of the origin's ValidTime.
                    return this.Origin.Copy(
                        validTime: Option.New(this.validTime.Builder?.Build() ?? this.validTime.Value),
                        merge: this.merge.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the node is emitted from the builder's current member
                    // values, with a nested builder again taking precedence over the stored valid
                    // time.
                    return 
                        TdEmit.Instance.TemporalMerge(merge: this.merge.GetValue(),
                            validTime: validTime.Builder?.Build() ?? validTime.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Converts an ArgumentNullException raised while building into the builder's
                    // missing-member exception, which is built from the original exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
