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
    /// AST node class Db2DecimalDelimOption.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Generated identifier.")]
    public class Db2DecimalDelimOption : Db2ImportingOption
    {
        #region Node slots
        /// <summary>
        /// The AST value for the node's slot DECIMALDELIM.
        /// Never null for a valid instance.
        /// </summary>
        public readonly Db2Keyword DECIMALDELIM;
        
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
        public new const string NodeName = "DecimalDelimOption";
        #endregion

        #region Factory methods

        /// <summary>
        /// Lazily created by Factory without locking; a race may create more than one NodeFactory
        /// instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Creates an instance of Db2DecimalDelimOption with the given value.
        /// </summary>
        /// <param name="dECIMALDELIM">The AST value for slot DECIMALDELIM. Cannot be null.</param>
        /// <param name="name">The AST value for slot Name. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        internal Db2DecimalDelimOption(Db2Keyword dECIMALDELIM, Miberia.AnsiSql.AST.SqlExpr name) : this(MemberValidation(dECIMALDELIM, name) ? dECIMALDELIM : null, name, 0){}

        /// <summary>
        /// Verifies the given members are not null.
        /// </summary>
        /// <param name="dECIMALDELIM">The AST value for slot DECIMALDELIM. Cannot be null.</param>
        /// <param name="name">The AST value for slot Name. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword dECIMALDELIM, Miberia.AnsiSql.AST.SqlExpr name)
        {
            // DECIMALDELIM is checked before Name, so if both are null the exception names
            // DECIMALDELIM.
            string arg = (dECIMALDELIM is null ? "DECIMALDELIM" : name is null ? "Name" : null);
            if (arg != null) {
                // The parameter name in the exception is the slot name, such as "DECIMALDELIM",
                // not the constructor parameter name.
                throw new ArgumentNullException(arg, "Db2DecimalDelimOption must not contain null members.");
            }
            // Always true when it returns; it exists so validation runs inside the constructor
            // chain before the fields are assigned.
            return true;
        }

        /// <summary>
        /// Discriminates between constructors. Not meant to be called explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DecimalDelimOption(Db2Keyword dECIMALDELIM, Miberia.AnsiSql.AST.SqlExpr name, int __filler) : base(0)
        {
            // No null checks here; the serializer constructs through this constructor, so nulls in
            // the stream go through unchecked.
            this.DECIMALDELIM = dECIMALDELIM;
            this.Name = name;
        }

        /// <summary>
        /// Creates an instance of Db2DecimalDelimOption with the given values and location.
        /// </summary>
        /// <param name="dECIMALDELIM">The AST value for slot DECIMALDELIM. Cannot be null.</param>
        /// <param name="name">The AST value for slot Name. Cannot be null.</param>
        /// <param name="locationInfo">The location info to be given to this node.</param>
        [ExcludeFromCodeCoverage]
        internal Db2DecimalDelimOption(Db2Keyword dECIMALDELIM, Miberia.AnsiSql.AST.SqlExpr name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dECIMALDELIM, name) ? dECIMALDELIM : null, name){}
        
        /// <summary>
        /// Discriminates between constructors. Not meant to be called explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DecimalDelimOption(ref LocationInfo locationInfo, Db2Keyword dECIMALDELIM, Miberia.AnsiSql.AST.SqlExpr name) : base(ref locationInfo, false)
        {
            this.DECIMALDELIM = dECIMALDELIM;
            this.Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        protected Db2DecimalDelimOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        [ExcludeFromCodeCoverage]
        protected internal Db2DecimalDelimOption(Sequence<PlainAtom> text) : base(text){}

        /// <summary>
        /// Marks the node as an error node through the base flag; both slots stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DecimalDelimOption(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

        [ExcludeFromCodeCoverage]
        protected Db2DecimalDelimOption(PlainAtom node) : base(node){}


        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Generated code.")]
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.DecimalDelimOption;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is DECIMALDELIM then Name and must match WriteChildren and CreateObject.
            if (index == 0) {
                return slot.Fill(this.DECIMALDELIM);
            }
            if (index == 1) {
                return slot.Fill(this.Name);
            }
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
        public new static Factory<Db2DecimalDelimOption, Db2DecimalDelimOption.Builder> Factory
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
        public Db2DecimalDelimOption Copy(Miberia.AnsiSql.AST.SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always kept from this instance; a null name keeps the existing Name.
            Db2DecimalDelimOption result = Db2Emit.Instance.CreateDecimalDelimOption(this.DECIMALDELIM, name ?? this.Name);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces members using the given replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer may substitute both slots, including the keyword.
            return Db2Emit.Instance.CreateDecimalDelimOption(ctx.Apply(this.DECIMALDELIM), ctx.Apply(this.Name));
        }

        #region Node factory class
        /// <summary>
        /// Manages initialization logic for Db2DecimalDelimOption's AST node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DecimalDelimOption, Db2DecimalDelimOption.Builder>
        {
            protected override Db2DecimalDelimOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DecimalDelimOption(ref location);
            }

            protected override Db2DecimalDelimOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DecimalDelimOption(text);
            }

            public override Db2DecimalDelimOption.Builder CreateBuilder(Db2DecimalDelimOption node)
            {
                return new Db2DecimalDelimOption.Builder(node);
            }
        }
        #endregion

        #region AST node serializer
        /// <summary>
        /// Defines serialization logic for AST node Db2DecimalDelimOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DecimalDelimOption>
        {
            public override long Key
            {
                get
                {
                    // The serialized type identity; it must stay stable and distinct from the keys
                    // of other nodes.
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(Db2DecimalDelimOption node, SerializerContext ctx)
            {
                // Order must match the reads in CreateObject.
                ctx.Write(node.DECIMALDELIM);
                ctx.Write(node.Name);
            }

            protected override Db2DecimalDelimOption CreateObject(SerializerContext ctx)
            {
                // The first Read gives DECIMALDELIM and the second gives Name; a wrong node type
                // in the stream fails at the cast.
                return new Db2DecimalDelimOption((Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion
        /// <summary>
        /// Value uniquely identifying this node at runtime.
        /// </summary>
        private const long uniqueKey = 639276723740355694L;
        #endregion

        #region Builder class

        /// <summary>
        /// The type of this AST nodes' builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2DecimalDelimOption>
        {
            /// <summary>
            /// Initializes a new instance of the Builder class with default values.
            /// </summary>
            public Builder(Db2DecimalDelimOption origin = null) : base(origin)
            {
                if (origin is not null) {
                    // Only Name is seeded from the origin; DECIMALDELIM comes from Origin through
                    // Copy in BuildImpl.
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
                    return Db2Constants.DecimalDelimOption;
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
                // Rejects null even when Origin is set.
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
            protected override Db2DecimalDelimOption BuildImpl()
            {
                if (this.Origin is not null) {
                    // Origin path: Copy keeps the keyword and records the copy with the builder's
                    // tracker token.
                    return this.Origin.Copy(name.GetValue(), this.CopyTrackerToken);
                }
                try {
                    // An ArgumentNullException from a missing Name is rewrapped as a
                    // missing-member error.
                    return Db2Emit.Instance.DecimalDelimOption(name.GetValue(), this.Comments);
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
