/*
 * Holds an immutable clause node with six children: With, Lpar, Track_Columns_Updated, Equals,
 * OnOff and Rpar, always kept in that order. The internal constructors reject null children, while
 * the protected filler and error-node constructors set members directly or leave them null.
 * GetSlot exposes the children by position to the shared AST machinery, and Copy and Replace
 * rebuild the node through TSqlEmit. A lazily created NodeFactory supplies error nodes and
 * builders, and the serializer writes and reads the six children in matching order. The Builder
 * lets only the OnOff kind be edited.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Compound = Zenletia.Common.AST.Compound;
using Text = Zenletia.Common.Text;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlWithTrackColumnsClause: TSqlCompound
    {
        #region Components
        public readonly SqlKeyword With;
        
        public readonly SqlPunctuator Lpar;
        
        /// <summary>
        /// This member is typed as the general TSqlKeyword, unlike OnOff, which has its own keyword
        /// type, and the serializer writes and reads it as TSqlKeyword.
        /// </summary>
        public readonly TSqlKeyword Track_Columns_Updated;
        
        public readonly SqlOperator Equals;
        
        public readonly SqlOnOffKeyword OnOff;
        
        public readonly SqlPunctuator Rpar;
        #endregion
        
        public const string NodeName = "WithTrackColumnsClause";
        
        /// <summary>
        /// Created on the first access to Factory and reused for every later access.
        /// </summary>
        static NodeFactory factory;
        
        private const long uniqueKey = 639276723842089266;
        
        /// <summary>
        /// Validation runs in the constructor initializer, before the base constructor. Because
        /// MemberValidation either returns true or throws, the first argument passed on is always
        /// with.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithTrackColumnsClause(SqlKeyword with, SqlPunctuator lpar, TSqlKeyword track_Columns_Updated, SqlOperator equals, SqlOnOffKeyword onOff, SqlPunctuator rpar)
        :
            this(MemberValidation(with, lpar, track_Columns_Updated, equals, onOff, rpar)? with: null, lpar, track_Columns_Updated, equals, onOff, rpar, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlPunctuator lpar, TSqlKeyword track_Columns_Updated, SqlOperator equals, SqlOnOffKeyword onOff, SqlPunctuator rpar)
        {
            // Only the first null member, in declaration order, is named. For example, if With is
            // set but both Lpar and Rpar are null, the exception names Lpar.
            String compName = (with == null? "With":
                (lpar == null? "Lpar":
                (track_Columns_Updated == null? "Track_Columns_Updated":
                (equals == null? "Equals":
                (onOff == null? "OnOff":
                (rpar == null? "Rpar": null))))));
            if (compName != null)
                throw new ArgumentNullException(compName, "TSqlWithTrackColumnsClause must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns the members without any null check. The int parameter only separates this
        /// overload from the validating one, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTrackColumnsClause(SqlKeyword with, SqlPunctuator lpar, TSqlKeyword track_Columns_Updated, SqlOperator equals, SqlOnOffKeyword onOff, SqlPunctuator rpar, int __filler)
        :
            base(0)
        {
            this.With = with;
            this.Lpar = lpar;
            this.Track_Columns_Updated = track_Columns_Updated;
            this.Equals = equals;
            this.OnOff = onOff;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Applies the same null validation as the constructor without a location, then passes the
        /// location to the base with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithTrackColumnsClause(SqlKeyword with, SqlPunctuator lpar, TSqlKeyword track_Columns_Updated, SqlOperator equals, SqlOnOffKeyword onOff, SqlPunctuator rpar, ref LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(with, lpar, track_Columns_Updated, equals, onOff, rpar)? with: null, lpar, track_Columns_Updated, equals, onOff, rpar)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlWithTrackColumnsClause(ref LocationInfo locationInfo, SqlKeyword with, SqlPunctuator lpar, TSqlKeyword track_Columns_Updated, SqlOperator equals, SqlOnOffKeyword onOff, SqlPunctuator rpar)
        :
            base(ref locationInfo, false)
        {
            this.With = with;
            this.Lpar = lpar;
            this.Track_Columns_Updated = track_Columns_Updated;
            this.Equals = equals;
            this.OnOff = onOff;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Leaves all six members null. The caller chooses, through isError, the flag the base
        /// receives.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTrackColumnsClause(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from a run of raw atoms. NodeFactory uses it, and every member
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTrackColumnsClause(Sequence<PlainAtom> text)
        :
            base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node for a location alone, passing true as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTrackColumnsClause(ref LocationInfo locationInfo)
        :
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlWithTrackColumnsClause(PlainAtom node)
        :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.WithTrackColumnsClause;
            }
        }

        /// <summary>
        /// Exposes the members as slots 0 to 5 in source order, so slot 2 is Track_Columns_Updated.
        /// Any index outside that range throws, and SlotCount must stay at 6 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.Track_Columns_Updated);
                case 3:
                    return slot.Fill(this.Equals);
                case 4:
                    return slot.Fill(this.OnOff);
                case 5:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithTrackColumnsClause, TSqlWithTrackColumnsClause.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Only OnOff can be changed. A non-null onOff becomes a fresh keyword through
        /// SqlEmit.Instance, while null keeps the existing OnOff node, and the other five members
        /// are passed on as the existing instances. TrackCopy then relates the result to the token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        public TSqlWithTrackColumnsClause Copy(OnOffKeyword? onOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateWithTrackColumnsClause(this.With, this.Lpar, this.Track_Columns_Updated, this.Equals, (onOff != null)? SqlEmit.Instance.OnOffKeyword(onOff.Value): this.OnOff, this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the context to each member in slot order and builds a new clause from the
        /// results through TSqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWithTrackColumnsClause(ctx.Apply(this.With), ctx.Apply(this.Lpar), ctx.Apply(this.Track_Columns_Updated), ctx.Apply(this.Equals), ctx.Apply(this.OnOff), ctx.Apply(this.Rpar));
        }
        
        /// <summary>
        /// Supplies error nodes for the two failure shapes, a location or a run of atoms, and
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlWithTrackColumnsClause, TSqlWithTrackColumnsClause.Builder>
        {
            protected override TSqlWithTrackColumnsClause CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithTrackColumnsClause(ref location);
            }
            
            protected override TSqlWithTrackColumnsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithTrackColumnsClause(text);
            }
            
            public override Builder CreateBuilder(TSqlWithTrackColumnsClause node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TSqlWithTrackColumnsClause>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must match the read order in CreateObject, because the reader takes
            /// the six children by position.
            /// </summary>
            protected override void WriteChildren(TSqlWithTrackColumnsClause node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.With);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<TSqlKeyword>(node.Track_Columns_Updated);
                ctx.Write<SqlOperator>(node.Equals);
                ctx.Write<SqlOnOffKeyword>(node.OnOff);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }
            
            /// <summary>
            /// Uses the filler constructor, so deserialized children are assigned without the null
            /// check.
            /// </summary>
            protected override TSqlWithTrackColumnsClause CreateObject(SerializerContext ctx)
            {
                return new TSqlWithTrackColumnsClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TSqlWithTrackColumnsClause>
        {
            /// <summary>
            /// This is the only member the builder holds, so OnOff is the only part that can be
            /// edited through it.
            /// </summary>
            OnOffKeyword onOff;
            
            public Builder(TSqlWithTrackColumnsClause origin = null)
            :
                base(origin)
            {
                // Given an origin, the builder starts from the origin's current kind, read from
                // its OnOff keyword and cast to OnOffKeyword.
                if (origin != null)
                {
                    this.onOff = (OnOffKeyword)origin.OnOff.Kind;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.WithTrackColumnsClause;
                }
            }
            
            public new OnOffKeyword OnOff
            {
                get
                {
                    return this.onOff;
                }
                // Records the new kind and marks the builder as modified. The value is applied
                // only when BuildImpl runs.
                set
                {
                    var origin = this.Origin;
                    this.onOff = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the stored kind is always passed to Copy, so OnOff is emitted again
            /// even when unchanged. Without an origin, a new clause is emitted from the kind and
            /// the comments, and a missing-argument error is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlWithTrackColumnsClause BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.onOff, this.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.WithTrackColumnsClause(this.onOff, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
