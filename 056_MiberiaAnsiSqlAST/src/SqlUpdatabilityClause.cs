/*
 * Holds a node with a keyword member For and a member ForValue that is one of SqlReadOnly or
 * SqlUpdateOfColumnName, both fixed at construction. The internal constructors run
 * MemberValidation before storing, while the protected overloads and the serializer store values
 * unchecked. GetSlot and SlotCount expose the two members to the base class by index, and the
 * Serializer writes and reads them in that same order. Copy, Replace and the nested Builder all
 * produce new nodes through SqlEmit.Instance rather than changing an existing one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
#pragma warning disable 1591

namespace Miberia.AnsiSql.AST
{
    public class SqlUpdatabilityClause : SqlCompound
    {
        public readonly SqlKeyword For;
        /// <summary>
        /// ForValue is a two-way choice; MemberValidation rejects it when its Value is null, so a
        /// node built through a validating constructor carries one of the two alternatives.
        /// </summary>
        public readonly Choice<SqlReadOnly, SqlUpdateOfColumnName> ForValue;
        public const string NodeName = "UpdatabilityClause";
        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property and reused on
        /// every later read.
        /// </summary>
        private static SqlUpdatabilityClause.NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; the SqlUpdateOfColumnName file uses a different value,
        /// so each of these node types reports its own key.
        /// </summary>
        private const long uniqueKey = 639276723486431344L;
        [ExcludeFromCodeCoverage]
        internal SqlUpdatabilityClause(SqlKeyword @for, Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue) : this(MemberValidation(@for, forValue) ? @for : null, forValue, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue)
        {
            // For is checked first, so when both members are missing the exception names "For";
            // with For set and a choice whose Value is null it names "ForValue".
            string argumentName = @for == null ? "For" : (forValue.Value == null ? "ForValue" : null);
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "SqlUpdatabilityClause must not contain null members.");
            
            return true;
        }
        
        /// <summary>
        /// The int parameter is never read and only separates this overload from the validating one
        /// with the same first two parameters; the Serializer calls it with 0 to rebuild nodes
        /// without rechecking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdatabilityClause(SqlKeyword @for, Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue, int __filler) : base(0)
        {
            this.For = @for;
            this.ForValue = forValue;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlUpdatabilityClause(SqlKeyword @for, Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, forValue) ? @for : null, forValue)
        {
        }
        
        /// <summary>
        /// Location-aware counterpart of the constructor above: it stores members that the internal
        /// overload has already validated and passes false as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdatabilityClause(ref LocationInfo locationInfo, SqlKeyword @for, Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue) : base(ref locationInfo, false)
        {
            this.For = @for;
            this.ForValue = forValue;
        }
        
        /// <summary>
        /// The constructors from here on set no members, leaving For null and ForValue at its
        /// default; NodeFactory uses the LocationInfo and text forms to make error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdatabilityClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdatabilityClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdatabilityClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUpdatabilityClause(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.AnsiSql.AST.SqlConstants.UpdatabilityClause;
            }
        }
        
        /// <summary>
        /// Index 0 yields For and index 1 yields ForValue; any other index throws, so this switch
        /// and SlotCount must be changed together when a member is added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.For);
            case 1:
                return this.ForValue.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SqlUpdatabilityClause, SqlUpdatabilityClause.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                
                return factory;
            }
        }
        
        /// <summary>
        /// A choice whose Kind is ChoiceKind.None keeps the current ForValue, and any other choice
        /// replaces it; For is always reused, and TrackCopy records the new node against the given
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUpdatabilityClause Copy(Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var emitter = SqlEmit.Instance;
            var result = emitter.CreateUpdatabilityClause(this.For, forValue.Kind == global::Zenletia.Common.AST.ChoiceKind.None ? this.ForValue : forValue);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Each member is passed through ctx.Apply and the node is rebuilt from the results, so
        /// replacing a descendant yields a new clause instead of modifying this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override  Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateUpdatabilityClause(ctx.Apply(this.For), ctx.Apply(this.ForValue));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUpdatabilityClause, SqlUpdatabilityClause.Builder>
        {
            protected override SqlUpdatabilityClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUpdatabilityClause(ref location);
            }
            
            protected override SqlUpdatabilityClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUpdatabilityClause(text);
            }
            
            public override Builder CreateBuilder(SqlUpdatabilityClause node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlUpdatabilityClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes For and then ForValue; CreateObject reads them back in the same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlUpdatabilityClause node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                node.ForValue.Serialize(ctx);
            }
            
            protected override SqlUpdatabilityClause CreateObject(SerializerContext ctx)
            {
                // Uses the overload with the filler argument, so deserialized members are stored
                // without MemberValidation.
                return new SqlUpdatabilityClause((SqlKeyword)ctx.Read(), Choice<SqlReadOnly, SqlUpdateOfColumnName>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlUpdatabilityClause>
        {
            /// <summary>
            /// Starts as the origin's ForValue when editing an existing node and stays at its
            /// default for a fresh builder.
            /// </summary>
            private Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue;
            private ChoiceBuilder<SqlReadOnly, SqlUpdateOfColumnName> forValueBuilder;
            
            public Builder(SqlUpdatabilityClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.forValue = origin.ForValue;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.UpdatabilityClause;
                }
            }
            
            /// <summary>
            /// Created on first access from the current forValue; BuildImpl uses its built result
            /// instead of forValue whenever it exists.
            /// </summary>
            public ChoiceBuilder<SqlReadOnly, SqlUpdateOfColumnName> ForValueBuilder
            {
                get
                {
                    if ((forValueBuilder == null))
                    {
                        forValueBuilder = base.CreateChoiceBuilder(this.forValue);
                    }
                    return forValueBuilder;
                }
            }
            
            public Choice<SqlReadOnly, SqlUpdateOfColumnName> ForValue
            {
                get
                {
                    return this.forValue;
                }
                // A choice with a null Value is rejected only for a builder without an origin;
                // setting also discards any ForValueBuilder, so edits made through an earlier
                // builder are lost.
                set
                {
					if (this.Origin == null && value.Value == null)
						throw new ArgumentNullException(nameof(value), "ForValue value can't be null." );

                    this.forValue = value;
                    this.SetModified();
                    this.forValueBuilder = null;
                }
            }
            
            /// <summary>
            /// With an origin, the node comes from Origin.Copy, so For is kept and the copy is
            /// tracked through CopyTrackerToken; without one, the emitter builds the node from the
            /// choice and the collected Comments.
            /// </summary>
            protected override SqlUpdatabilityClause BuildImpl()
            {
                if ((this.Origin != null))
                {
                    SqlUpdatabilityClause origin = this.Origin;
                    global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlReadOnly, global::Miberia.AnsiSql.AST.SqlUpdateOfColumnName> by;
                    // Storing the built choice back into forValue keeps the ForValue getter in
                    // step with what was built.
                    if ((forValueBuilder != null))
                    {
                        by = this.forValue = forValueBuilder.Build();
                    }
                    else
                    {
                        by = this.forValue;
                    }
                    return origin.Copy(by, CopyTrackerToken);
                }
                try
                {
                    var emitter = SqlEmit.Instance;
                    global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlReadOnly, global::Miberia.AnsiSql.AST.SqlUpdateOfColumnName> is_;
                    if ((forValueBuilder != null))
                    {
                        is_ = this.forValue = forValueBuilder.Build();
                    }
                    else
                    {
                        is_ = this.forValue;
                    }
                    return emitter.UpdatabilityClause(is_, this.Comments);
                } catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter is turned into the base class's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
