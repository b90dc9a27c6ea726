using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// AST node class Db2DecimalCharacterOption.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Generated identifier.")]
    public class Db2DecimalCharacterOption : Db2ImportingOption
    {
        #region Node slots
        /// <summary>
        /// The AST value for the node's slot DECIMAL_CHARACTER.
        /// Never null for a valid instance.
        /// </summary>
        public readonly Db2Keyword DECIMAL_CHARACTER;
        
        /// <summary>
        /// The AST value for the node's slot Name.
        /// Never null for a valid instance.
        /// </summary>
        public readonly SqlExpr Name;
        #endregion

        #region Node metadata
        /// <summary>
        /// Name of this node in the SQL metamodel.
        /// </summary>
        public new const string NodeName = "DecimalCharacterOption";
        #endregion

        #region Factory methods

        /// <summary>
        /// Created lazily by the Factory property; the check-then-assign there is not synchronized,
        /// so two threads may each create a NodeFactory, and the last one written wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Creates an instance of Db2DecimalCharacterOption with the given value.
        /// </summary>
        /// <param name="dECIMAL_CHARACTER">The AST value for slot DECIMAL_CHARACTER. Cannot be null.</param>
        /// <param name="name">The AST value for slot Name. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        internal Db2DecimalCharacterOption(Db2Keyword dECIMAL_CHARACTER, Miberia.AnsiSql.AST.SqlExpr name) : this(MemberValidation(dECIMAL_CHARACTER, name) ? dECIMAL_CHARACTER : null, name, 0){}

        /// <summary>
        /// Verifies the given members are not null.
        /// </summary>
        /// <param name="dECIMAL_CHARACTER">The AST value for slot DECIMAL_CHARACTER. Cannot be null.</param>
        /// <param name="name">The AST value for slot Name. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword dECIMAL_CHARACTER, Miberia.AnsiSql.AST.SqlExpr name)
        {
            // Reports only the first null member: DECIMAL_CHARACTER is checked before Name, so if
            // both are null the exception names DECIMAL_CHARACTER.
            string arg = (dECIMAL_CHARACTER is null ? "DECIMAL_CHARACTER" : name is null ? "Name" : null);
            if (arg != null) {
                // The parameter name in the exception is the slot name, not the constructor
                // parameter name, so callers see "DECIMAL_CHARACTER" or "Name".
                throw new ArgumentNullException(arg, "Db2DecimalCharacterOption must not contain null members.");
            }
            // Always true when it returns; the public constructors call this inside a conditional
            // only so validation runs before the chained constructor assigns the fields.
            return true;
        }

        /// <summary>
        /// Discriminates between constructors. Not meant to be called explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DecimalCharacterOption(Db2Keyword dECIMAL_CHARACTER, Miberia.AnsiSql.AST.SqlExpr name, int __filler) : base(0)
        {
            // This constructor does no null checks; the serializer calls it directly, so a stream
            // holding nulls yields an instance with null slots.
            this.DECIMAL_CHARACTER = dECIMAL_CHARACTER;
            this.Name = name;
        }

        /// <summary>
        /// Creates an instance of Db2DecimalCharacterOption with the given values and location.
        /// </summary>
        /// <param name="dECIMAL_CHARACTER">The AST value for slot DECIMAL_CHARACTER. Cannot be null.</param>
        /// <param name="name">The AST value for slot Name. Cannot be null.</param>
        /// <param name="locationInfo">The location info to be given to this node.</param>
        [ExcludeFromCodeCoverage]
        internal Db2DecimalCharacterOption(Db2Keyword dECIMAL_CHARACTER, Miberia.AnsiSql.AST.SqlExpr name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dECIMAL_CHARACTER, name) ? dECIMAL_CHARACTER : null, name){}
        
        /// <summary>
        /// Discriminates between constructors. Not meant to be called explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DecimalCharacterOption(ref LocationInfo locationInfo, Db2Keyword dECIMAL_CHARACTER, Miberia.AnsiSql.AST.SqlExpr name) : base(ref locationInfo, false)
        {
            // Also unchecked; only reached through the validating internal constructor or a
            // derived class.
            this.DECIMAL_CHARACTER = dECIMAL_CHARACTER;
            this.Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        protected Db2DecimalCharacterOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        [ExcludeFromCodeCoverage]
        protected internal Db2DecimalCharacterOption(Sequence<PlainAtom> text) : base(text){}

        /// <summary>
        /// Passes true as the error flag to the base, so nodes from this constructor are error
        /// nodes with no slot values set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DecimalCharacterOption(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

        [ExcludeFromCodeCoverage]
        protected Db2DecimalCharacterOption(PlainAtom node) : base(node){}


        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Generated code.")]
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.DecimalCharacterOption;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is DECIMAL_CHARACTER then Name; the serializer writes and reads in the
            // same order, so any change must be made in both places.
            if (index == 0) {
                return slot.Fill(this.DECIMAL_CHARACTER);
            }
            if (index == 1) {
                return slot.Fill(this.Name);
            }
            // Only indexes 0 and 1 are valid, in line with SlotCount.
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Gets the factory for this AST node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<Db2DecimalCharacterOption, Db2DecimalCharacterOption.Builder> Factory
        {
            get
            {
                return factory ??
                    (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Returns a cloned copy of this instance, with all members optionally replaced.
        /// </summary>
        /// <param name="name">The value to replace the equivalent member, null to keep the original.</param>
        /// <returns>The copied instance.</returns>
        [ExcludeFromCodeCoverage]
        public Db2DecimalCharacterOption Copy(Miberia.AnsiSql.AST.SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // DECIMAL_CHARACTER is never replaced on copy; a null name keeps the original, so Copy
            // cannot be used to clear Name.
            Db2DecimalCharacterOption result = Db2Emit.Instance.CreateDecimalCharacterOption(this.DECIMAL_CHARACTER, name ?? this.Name);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces members using the given replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both slots pass through the replacer, unlike Copy, which keeps the keyword as it is.
            return Db2Emit.Instance.CreateDecimalCharacterOption(ctx.Apply(this.DECIMAL_CHARACTER), ctx.Apply(this.Name));
        }

        #region Node factory class
        /// <summary>
        /// Manages initialization logic for Db2DecimalCharacterOption's AST node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DecimalCharacterOption, Db2DecimalCharacterOption.Builder>
        {
            protected override Db2DecimalCharacterOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DecimalCharacterOption(ref location);
            }

            protected override Db2DecimalCharacterOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DecimalCharacterOption(text);
            }

            public override Db2DecimalCharacterOption.Builder CreateBuilder(Db2DecimalCharacterOption node)
            {
                return new Db2DecimalCharacterOption.Builder(node);
            }
        }
        #endregion

        #region AST node serializer
        /// <summary>
        /// Defines serialization logic for AST node Db2DecimalCharacterOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DecimalCharacterOption>
        {
            public override long Key
            {
                get
                {
                    // This key identifies the node type in serialized data; changing it makes data
                    // written before the change unreadable as this type.
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(Db2DecimalCharacterOption node, SerializerContext ctx)
            {
                // Write order must match the two Read calls in CreateObject.
                ctx.Write(node.DECIMAL_CHARACTER);
                ctx.Write(node.Name);
            }

            protected override Db2DecimalCharacterOption CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the first Read fills
                // DECIMAL_CHARACTER and the second fills Name. The casts throw
                // InvalidCastException if the stream holds another node type there.
                return new Db2DecimalCharacterOption((Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion
        /// <summary>
        /// Value uniquely identifying this node at runtime.
        /// </summary>
        private const long uniqueKey = 639276723740353745L;
        #endregion

        #region Builder class

        /// <summary>
        /// The type of this AST nodes' builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2DecimalCharacterOption>
        {
            /// <summary>
            /// Initializes a new instance of the Builder class with default values.
            /// </summary>
            public Builder(Db2DecimalCharacterOption origin = null) : base(origin)
            {
                if (origin is not null) {
                    // Only Name is carried into the builder; the keyword slot is taken from Origin
                    // again at build time through Copy.
                    this.name.Value = origin.Name;
                }
            }


            /// <summary>
            /// Returns AST type ID for this builder.
            /// </summary>
            public override System.Int32 TypeId
            {
                get
                {
                    return Db2Constants.DecimalCharacterOption;
                }
            }

            #region Member Name
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> name;

            /// <summary>
            /// Gets the builder instance for the Name Node.
            /// Throws an exception if the instance has not been set and cannot be default constructed.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlExpr Name
            {
                get { return name.Value; }
                // Null is always rejected here, even when Origin is set, so Name cannot be cleared
                // through the builder.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            /// <summary>
            /// Retrieves or creates the builder instance for the Name node, and sets its type safely. Can't be null.
            /// Use this method to assign a new instance.
            /// Throws an exception if the instance has already been set, or if the argument is null.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Sets the instance for the Name node, with type safety. Can't be null.
            /// Throws an exception if the instance has already been set, or the argument is null.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Provides access to Name's existing or new builder for either replacing the value or tweaking it.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetNameSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.name);
            }
            #endregion

            #region Building & Copying
            protected override Db2DecimalCharacterOption BuildImpl()
            {
                if (this.Origin is not null) {
                    // With an origin, the copy keeps the origin's DECIMAL_CHARACTER and any
                    // location or tracking that TrackCopy attaches.
                    return this.Origin.Copy(name.GetValue(), this.CopyTrackerToken);
                }
                try {
                    // Without an origin, Db2Emit supplies the keyword; an unset Name turns into a
                    // missing-member error in the catch below.
                    return Db2Emit.Instance.DecimalCharacterOption(name.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
