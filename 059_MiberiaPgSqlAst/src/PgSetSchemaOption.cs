/*
 * Defines the syntax-tree node for a PostgreSQL SET SCHEMA option that implements the
 * routine-characteristic interface and wraps a single required PgSetSchema child. Validated
 * internal constructors check the child and chain to unchecked protected ones, and the error
 * constructors hold no child. GetSlot, the serializer and Replace each handle that one member. A
 * static constructor reads a token from PgLanguageServices, and the nested Builder always builds a
 * fresh node through PgEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Nil = Zenletia.Common.Nil;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents "SET SCHEMA"
    /// </summary>
    public class PgSetSchemaOption : SqlCompound, ISqlRoutineCharacteristic, IPgAst
    {
        public readonly PgSetSchema Value;

        private static readonly Nil InitToken;

        /// <summary>
        /// An explicit static constructor runs before the first instance is created or static
        /// member accessed. So PgLanguageServices.InitToken is read, and that type initialized,
        /// before any PgSetSchemaOption exists.
        /// </summary>
        static PgSetSchemaOption()
        {
            InitToken = PgLanguageServices.InitToken;
        }
        
        #region Constructor
        /// <summary>
        /// Represents "SET SCHEMA"
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgSetSchemaOption(PgSetSchema value)
            : this(MemberValidation(value) ? value : null, 0)
        {
        }
		
        /// <summary>
        /// Throws ArgumentNullException naming Value when the child is null. Returning true lets
        /// the check run in the constructor initializer ahead of the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgSetSchema value)
        {
            string fieldName =
                    value == null ? nameof(Value) : null;

            if (fieldName != null)
            {
            	throw new ArgumentNullException(fieldName, "PgSetSchemaOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Represents "SET SCHEMA"
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgSetSchemaOption(PgSetSchema value, int __filler) : base(0)
        {
            // The int parameter only separates this unchecked constructor's signature from the
            // validated one; the serializer calls it, so deserialized nodes are not null-checked.
            _ = InitToken;
            Value = value;
        }
		
		/// <summary>
		/// Represents "SET SCHEMA"
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgSetSchemaOption(PgSetSchema value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(value) ? value : null)
        {
        }

        /// <summary>
        /// Represents "SET SCHEMA"
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgSetSchemaOption(ref LocationInfo locationInfo, PgSetSchema value)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Value = value;
        }

        /// <summary>
        /// Represents "SET SCHEMA"
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgSetSchemaOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Represents "SET SCHEMA"
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgSetSchemaOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
		
        /// <summary>
        /// Error node: the flag is true and Value is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgSetSchemaOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgSetSchemaOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        
        public const string NodeName = "SetSchemaOption";
        
        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => PgConstants.SetSchemaOption;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Only index 0 is valid, matching SlotCount of 1.
                case 0: return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 1;

        private static Factory<PgSetSchemaOption, PgSetSchemaOption.Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgSetSchemaOption, PgSetSchemaOption.Builder> Factory => factory 
                ?? (factory = new PgSetSchemaOption.NodeFactory());
		
        [ExcludeFromCodeCoverage]
        public PgSetSchemaOption Copy(SqlName newName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copies the child by passing newName and the token source to Value.Copy, then reports
            // this node's copy to TrackCopy with the same source. Both the child copy and the
            // outer copy are therefore tracked through one source.
            var newNode = PgEmit.Instance.CreateSetSchemaOption(Value.Copy(newName, trackerTokenSource));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the context's replacement for the single child.
            return PgEmit.Instance.CreateSetSchemaOption(ctx.Apply(Value));
        }

        /// <summary>
        /// Ties this node to the PostgreSQL language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgSetSchemaOption, PgSetSchemaOption.Builder>
        {
            protected sealed override PgSetSchemaOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgSetSchemaOption(ref location);
            }

            protected sealed override PgSetSchemaOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgSetSchemaOption(text);
            }

            public sealed override Builder CreateBuilder(PgSetSchemaOption node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgSetSchemaOption>
        {
            public override long Key => 639276723731509305L;
            protected override void WriteChildren(PgSetSchemaOption node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back in the same position.
                ctx.Write(node.Value);
            }

            protected override PgSetSchemaOption CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null child read from the stream is not
                // rejected here.
                return new PgSetSchemaOption((PgSetSchema)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgSetSchemaOption>
        {
            private Member<PgSetSchema> value;

            public Builder(PgSetSchemaOption origin = null)
                    : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's child so an unchanged builder reproduces
                    // it.
                    this.value.Value = origin.Value;
                }
            }

            public sealed override int TypeId => PgConstants.SetSchemaOption;

            public PgSetSchema Value
            {
                get { return this.value.Value; }
                // Rejects null at once, because the child is required in the built node.
                set { this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this); }
            }

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgSetSchema
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.value);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgSetSchema
            {
                value.SetBuilder(builder, this);
            }
            
            public MemberProxy<PgSetSchema> GetValueSlot()
            {
                return CreateMemberProxy<PgSetSchemaOption.Builder, PgSetSchema>(this, __a => ref __a.value );
            }

            /// <summary>
            /// There is no origin branch: even a builder made from an existing node builds a new
            /// node through PgEmit.SetSchemaOption without Copy or TrackCopy. An
            /// ArgumentNullException from that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected sealed override PgSetSchemaOption BuildImpl()
            {
                try
                {
                    return PgEmit.Instance.SetSchemaOption(value.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
