/*
 * Defines a syntax-tree node holding one child, StName, which is a choice between a SqlExpr and a
 * SqlExtendedStatementName. Nodes come from internal constructors that reject a choice whose Value
 * is null, or from error constructors that carry only a location or raw text. The nested Builder
 * either copies an origin node through Copy or emits a fresh one through SqlEmit. Tree walkers see
 * the child as slot 0, and the nested Serializer writes and reads that same child so a node can
 * round-trip.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    
    using R = Zenletia.Common.AST;
    using S = Zenletia.Common.Serialization;
    using I = Zenletia.Common.Visitor;
    using T = Zenletia.Common.Tools;
    
    [R.CompoundNodeType(typeof(SqlConstants))]
    public partial class SqlStatementName : SqlCompound
    {
        /// <summary>
        /// Set once in a constructor; error-node constructors leave it at its default.
        /// </summary>
        public readonly R.Choice<SqlExpr, SqlExtendedStatementName> StName;

        #region Constructors

        /// <summary>
        /// The int argument only tells this overload apart from the validating one, and its value
        /// is never read. No null check happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStatementName(R.Choice<SqlExpr, SqlExtendedStatementName> stName, 
            int __filler)
            : base(0)
        {
            StName = stName;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional passes stName through
        /// unchanged once it has been checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStatementName(R.Choice<SqlExpr, SqlExtendedStatementName> stName)
            : this(MemberValidation(stName) ? stName : default, 
            0)
        {
        }
        #endregion

        #region Validation

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(R.Choice<SqlExpr, SqlExtendedStatementName> stName)
        {
            // Only the Value inside the choice is checked, and the parameter name reported is the
            // member name StName.
            var __parameter = stName.Value == null? "StName": null;
            if (__parameter != null)
            {
                throw new System.ArgumentNullException(__parameter, "SqlStatementName must not contain null members.");
            }
            
            return true;
        }

        #endregion

        /// <summary>
        /// Builds a located, non-error node, storing the choice without checking it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStatementName(ref R.LocationInfo locationInfo, R.Choice<SqlExpr, SqlExtendedStatementName> stName)
            : base(ref locationInfo, false)
        {
            StName = stName;
        }

        [ExcludeFromCodeCoverage]
        protected SqlStatementName(ref R.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlStatementName(R.Choice<SqlExpr, SqlExtendedStatementName> stName, ref R.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stName) ? stName : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlStatementName(R.Sequence<R.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with no children, so StName stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlStatementName(ref R.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlStatementName(R.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// The serialization name for the node kind <see cref="SqlStatementName"/>.
        /// </summary>
        public const string NodeName = "StatementName";

        /// <summary>
        /// The type id reported here matches Builder.TypeId; both come from
        /// SqlConstants.StatementName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.StatementName;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref R.Slot slot)
        {
            // Slot 0 is the only slot, in line with SlotCount; the choice fills it itself, and any
            // other index throws ArgumentException.
            if (index == 0) return StName.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : R.Factory<SqlStatementName, Builder>
        {
            protected override SqlStatementName CreateErrorNode(ref R.LocationInfo location)
            {
                return new SqlStatementName(ref location);
            }
            
            protected override SqlStatementName CreateErrorNode(R.Sequence<R.PlainAtom> text)
            {
                return new SqlStatementName(text);
            }
            
            public override Builder CreateBuilder(SqlStatementName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static new R.Factory<SqlStatementName, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Emit/Parse

        [ExcludeFromCodeCoverage]
        public SqlStatementName Copy(R.Choice<SqlExpr, SqlExtendedStatementName> stName = default, 
            T.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A choice with Kind 0 keeps the node's own StName, and any other choice replaces it.
            // For example, Copy() with no arguments emits a node with the same StName and then
            // records the copy through TrackCopy.
            var newNode = SqlEmit.Instance.CreateStatementName(stName.Kind == 0 ? StName : stName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override R.Compound Replace(T.ReplacerContext ctx)
        {
            // Rebuilds the node around whatever ctx.Apply returns for the child.
            return 
                SqlEmit.Instance.CreateStatementName(ctx.Apply(this.StName));
        }

        #endregion
        
        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it,
        /// and identified by uniqueKey.
        /// </summary>
        [Export(typeof(S.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : SqlStatementName.CompoundSerializer<SqlStatementName>
        {
            #region Overrides of CompoundSerializer<SqlStatementName>

            public override long Key
            {
                get { return SqlStatementName.uniqueKey; }
            }

            /// <inheritdoc />
            protected override void WriteChildren(SqlStatementName node, S.SerializerContext ctx)
            {
                node.StName.Serialize(ctx);
            }

            protected override SqlStatementName CreateObject(S.SerializerContext ctx)
            {
                // Reads the choice from the same position where WriteChildren wrote it, then
                // builds through the filler constructor.
                return new SqlStatementName(R.Choice<SqlExpr, SqlExtendedStatementName>.Read(ctx), 0);
            }
            
            #endregion
        }

        private const long uniqueKey = 639276723486415978L;

        #endregion

        #region Builders

        [ExcludeFromCodeCoverage]
        public new class Builder : R.CompoundBuilder<SqlStatementName>
        {
            #region Members

            /// <summary>
            /// Plain value of the child; a non-null stNameBuilder takes precedence over it when
            /// building.
            /// </summary>
            private R.Choice<SqlExpr, SqlExtendedStatementName> stName;
            private R.ChoiceBuilder<SqlExpr, SqlExtendedStatementName> stNameBuilder;

            #endregion

            #region Constructors
            
            public Builder(SqlStatementName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    stName = origin.StName;
                }
            }

            #endregion

            #region Members Properties

            public override int TypeId
            {
                get { return SqlConstants.StatementName; }
            }

            public R.ChoiceBuilder<SqlExpr, SqlExtendedStatementName> StNameBuilder
            {
                get
                {
                    // Created lazily from the current stName value.
                    return (stNameBuilder ?? (stNameBuilder = CreateChoiceBuilder(this.stName)));
                }
            }

            public R.Choice<SqlExpr, SqlExtendedStatementName> StName
            {
                get
                {
                    return stName;
                }

                set
                {
                    // A null Value is rejected only when the builder has no Origin.
                    if (Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "StName value can't be null.");
                    this.stName = value;
                    this.SetModified();
                    // Drops any choice builder so that BuildImpl uses the value just set.
                    this.stNameBuilder = null;
                }
            }

            #endregion

            protected override SqlStatementName BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = Origin;
                    // With an origin, the node is copied; a pending choice builder is built first
                    // and its result is stored back into stName.
                    return origin.Copy(stNameBuilder != null ? stName = stNameBuilder.Build() : stName, CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.StatementName(stNameBuilder != null ? stName = stNameBuilder.Build() : stName);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
