// --------------------------------------------------------------------------------------------------------------------
// <summary>
//   This source code has been automatically generated
// </summary>
// --------------------------------------------------------------------------------------------------------------------

namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;    
    
    using OraAst = Miberia.Ora.Sql.Ast;

    using static OraConstants;

    /// <summary>
    /// OraPosSpecIncrement part of the OraSql language Domain Model.
    /// </summary>
    public class OraPosSpecIncrement : OraCompound
    {
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly Option<SqlPunctuator> Pointer;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly Option<SqlOperator> Plus;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly Option<SqlOperator> Minus;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly Option<SqlKeyword> Increment;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly Option<SqlLiteral> IncrementValue;

        /// <summary>
        /// Perform null validation (if any). This method is executed on a call before
        /// the actual object constructor. Override this method if the class requires
        /// null validation. This method should throw an exception to perform the 
        /// validation.
        /// </summary>
        /// <returns>true, if initialization is successful; otherwise, false</returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            // Every member is an Option, so there is never a null member to report and this check
            // always returns true.
            string memberName =
                null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, $"OraPosSpecIncrement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructs an instance of this class passing the values
        /// its containing members.
        /// </summary>
        /// <param name="pointer">The pointer.</param>
        /// <param name="plus">The plus.</param>
        /// <param name="minus">The minus.</param>
        /// <param name="increment">The increment.</param>
        /// <param name="incrementValue">The incrementValue.</param>
        /// <param name="__filler"></param>
        [ExcludeFromCodeCoverage]
        internal OraPosSpecIncrement(Option<SqlPunctuator> pointer, Option<SqlOperator> plus, Option<SqlOperator> minus, Option<SqlKeyword> increment, Option<SqlLiteral> incrementValue) : this(pointer, plus, minus, increment, incrementValue, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPosSpecIncrement(Option<SqlPunctuator> pointer, Option<SqlOperator> plus, Option<SqlOperator> minus, Option<SqlKeyword> increment, Option<SqlLiteral> incrementValue, ref LocationInfo locationInfo) : this(ref locationInfo, pointer, plus, minus, increment, incrementValue) { }

        [ExcludeFromCodeCoverage]
        protected OraPosSpecIncrement(
            Option<SqlPunctuator> pointer,
            Option<SqlOperator> plus,
            Option<SqlOperator> minus,
            Option<SqlKeyword> increment,
            Option<SqlLiteral> incrementValue,
            int __filler)
        : base(0)
        {
            // No validation runs here; the serializer constructs the node through this
            // constructor.
            this.Pointer = pointer;
            this.Plus = plus;
            this.Minus = minus;
            this.Increment = increment;
            this.IncrementValue = incrementValue;
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraPosSpecIncrement class.
        /// </summary>
        /// <param name="pointer">The pointer.</param>
        /// <param name="plus">The plus.</param>
        /// <param name="minus">The minus.</param>
        /// <param name="increment">The increment.</param>
        /// <param name="incrementValue">The incrementValue.</param>
        /// <param name="locationInfo">The location information of the source code the node was parsed from.</param>
        [ExcludeFromCodeCoverage]
        protected OraPosSpecIncrement(
            ref LocationInfo locationInfo,
            Option<SqlPunctuator> pointer,
            Option<SqlOperator> plus,
            Option<SqlOperator> minus,
            Option<SqlKeyword> increment,
            Option<SqlLiteral> incrementValue)
        : base(ref locationInfo, false)
        {
            this.Pointer = pointer;
            this.Plus = plus;
            this.Minus = minus;
            this.Increment = increment;
            this.IncrementValue = incrementValue;
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraPosSpecIncrement class.
        /// </summary>
        /// <param name="locationInfo">The location information of the source code the node was parsed from.</param>
        /// <param name="isError">if set to <c>true</c> [is error].</param>
        [ExcludeFromCodeCoverage]
        protected OraPosSpecIncrement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraPosSpecIncrement class.
        /// </summary>
        /// <param name="text">The string values corresponding to some text in the source program.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraPosSpecIncrement(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraPosSpecIncrement class.
        /// </summary>
        /// <param name="locationInfo">The location information of the source code the node was parsed from.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraPosSpecIncrement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraPosSpecIncrement class.
        /// </summary>
        /// <param name="node">The node used to initialize this node (only PlainAtom supported).</param>
        [ExcludeFromCodeCoverage]
        protected OraPosSpecIncrement(PlainAtom node)
        : base(node)
        {
        }

        /// <summary>
        /// Gets the node name.
        /// </summary>
        public const string NodeName = "PosSpecIncrement";

        /// <summary>
        /// Gets the type of this concrete Ast class instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.PosSpecIncrement; }
        }

        /// <summary>
        /// Gets the node given its slot index.
        /// </summary>
        /// <param name="index">The slot index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>The slot count</returns>
        /// <exception cref="System.ArgumentException">If the slot index is not in bounds.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Each Option fills its own slot, so an empty option still takes up its index and
                // the positions of later slots stay fixed.
                case 0: return this.Pointer.Fill(ref slot);
                case 1: return this.Plus.Fill(ref slot);
                case 2: return this.Minus.Fill(ref slot);
                case 3: return this.Increment.Fill(ref slot);
                case 4: return this.IncrementValue.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots this node has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Factory for OraPosSpecIncrement node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPosSpecIncrement, OraPosSpecIncrement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Implements the Factory pattern for creating and building
        /// OraPosSpecIncrement instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPosSpecIncrement, OraPosSpecIncrement.Builder>
        {
            /// <summary>
            /// Overrides the CreateErrorNode.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>A new  error instance created with the specified location information.</returns>
            protected override OraPosSpecIncrement CreateErrorNode(ref LocationInfo location)
            {
                return new OraPosSpecIncrement(ref location);
            }

            /// <summary>
            /// Overrides the CreateErrorNode.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>A new instance created with the specified text.</returns>
            protected override OraPosSpecIncrement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPosSpecIncrement(text);
            }

            /// <summary>
            /// Overrides the CreateBuilder.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <returns></returns>
            public override Builder CreateBuilder(OraPosSpecIncrement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for the OraPosSpecIncrement class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPosSpecIncrement>
        {
            /// <summary>
            /// Gets the serialization key.
            /// </summary>
            /// <value>The serialization key.</value>
            public override long Key { get { return OraPosSpecIncrement.uniqueKey; } }

            /// <summary>
            /// Manually serializes an instance of the OraPosSpecIncrement class.
            /// </summary>
            /// <param name="node">An instance of OraPosSpecIncrement.</param>
            /// <param name="ctx">Serialization context.</param>
            protected override void WriteChildren(OraPosSpecIncrement node, SerializerContext ctx)
            {
                // The write order must match the Read order in CreateObject.
                node.Pointer.Serialize(ctx);
                node.Plus.Serialize(ctx);
                node.Minus.Serialize(ctx);
                node.Increment.Serialize(ctx);
                node.IncrementValue.Serialize(ctx);
            }

            /// <summary>
            /// Manually deserializes and instance of the OraPosSpecIncrement class.
            /// </summary>
            /// <param name="ctx">Serialization context.</param>
            /// <returns>A new instance of OraPosSpecIncrement.</returns>
            protected override OraPosSpecIncrement CreateObject(SerializerContext ctx)
            {
                return new OraPosSpecIncrement(
                    Option<SqlPunctuator>.Read(ctx),
                    Option<SqlOperator>.Read(ctx),
                    Option<SqlOperator>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlLiteral>.Read(ctx),
	                0);
            }
        }

        /// <summary>
        /// This key identifies the type in the serialized stream; changing it orphans existing
        /// data.
        /// </summary>
        private const long uniqueKey = 639276723778551624L;

        /// <summary>
        /// The builder for OraPosSpecIncrement instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPosSpecIncrement>
        {
            private bool? pointer;
            private bool? plus;
            private bool? minus;
            private bool? increment;
            private SqlLiteral incrementValue;
            
            /// <summary>
            /// Builds a new OraPosSpecIncrement Builder object.
            /// </summary>
            public Builder(OraPosSpecIncrement origin = null) : base(origin)
            {
                // The builder stores presence as true and never false, so the fixed token types
                // are not kept. For example, an origin whose Plus is present gives plus = true,
                // and Build then rebuilds it as Operator.Plus.
                if (origin != null)
                {
                    if (origin.Pointer.HasValue) { this.pointer = origin.Pointer.HasValue; }
                    if (origin.Plus.HasValue) { this.plus = origin.Plus.HasValue; }
                    if (origin.Minus.HasValue) { this.minus = origin.Minus.HasValue; }
                    if (origin.Increment.HasValue) { this.increment = origin.Increment.HasValue; }
                    // IncrementValue is kept as a plain reference, so an empty option becomes null
                    // here.
                    if (origin.IncrementValue.HasValue) { this.incrementValue = origin.IncrementValue.Value; }
                }
            }

            /// <summary>
            /// Gets the AST type.
            /// </summary>
            public override int TypeId { get { return OraConstants.PosSpecIncrement; } }

            /// <summary>
            /// Gets the Pointer.
            /// </summary>
            public bool? Pointer { get { return this.pointer; } set { this.pointer = value; this.SetModified(); } }
            
            /// <summary>
            /// Gets the Plus.
            /// </summary>
            public bool? Plus { get { return this.plus; } set { this.plus = value; this.SetModified(); } }
            
            /// <summary>
            /// Gets the Minus.
            /// </summary>
            public bool? Minus { get { return this.minus; } set { this.minus = value; this.SetModified(); } }
            
            /// <summary>
            /// Gets the Increment.
            /// </summary>
            public bool? Increment { get { return this.increment; } set { this.increment = value; this.SetModified(); } }
            
            /// <summary>
            /// Gets the IncrementValue.
            /// </summary>
            public SqlLiteral IncrementValue { get { return this.incrementValue; } set { this.incrementValue = value; this.SetModified(); } }
            
            /// <summary>
            /// Builds the OraPosSpecIncrement class.
            /// </summary>
            /// <returns>A new instance of OraPosSpecIncrement class.</returns>
            protected override OraPosSpecIncrement BuildImpl()
            {
                if (this.Origin != null)
                {
                    // In Copy, null flags keep the origin's options, but incrementValue is always
                    // cast to an Option, so a null literal gives an empty option rather than
                    // keeping the origin's value.
                    return this.Origin.Copy(this.pointer, this.plus, this.minus, this.increment, (Option<SqlLiteral>)this.incrementValue, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a null flag and a false flag both produce an empty
                        // option.
                        return OraEmit.Instance.PosSpecIncrement(this.pointer, this.plus, this.minus, this.increment, this.incrementValue, this.Comments);
                    }
                    catch(System.ArgumentNullException exc)
                    {
                        throw this.GetMissingMemberException(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new instance of this class with the provided members. If some of the members is null, a copy of the current member is created and assigned.
        /// </summary>
        /// <param name="pointer">Optional. The Pointer.</param>
        /// <param name="plus">Optional. The Plus.</param>
        /// <param name="minus">Optional. The Minus.</param>
        /// <param name="increment">Optional. The Increment.</param>
        /// <param name="incrementValue">Optional. The IncrementValue.</param>
        /// <returns>A new OraPosSpecIncrement instance</returns>
        [ExcludeFromCodeCoverage]
        public OraPosSpecIncrement Copy(
            bool? pointer = null,
            bool? plus = null,
            bool? minus = null,
            bool? increment = null,
            Option<SqlLiteral>? incrementValue = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The three states are: null keeps the current option, true sets the fixed token, and
            // false clears it. For example Copy(minus: false) removes Minus and leaves the other
            // four options unchanged.
            var node = OraEmit.Instance.CreatePosSpecIncrement(
                    pointer == null ? this.Pointer : pointer.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Pointer : Option.Empty,
                    plus == null ? this.Plus : plus.Value ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Plus : Option.Empty,
                    minus == null ? this.Minus : minus.Value ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Minus : Option.Empty,
                    increment == null ? this.Increment : increment.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Increment : Option.Empty,
                    incrementValue ?? this.IncrementValue
                );

            this.TrackCopy(node, trackerTokenSource);

            return node;
        }

        /// <summary>
        /// Replaces the children of this node using the specified replacer context.
        /// </summary>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>A new Compund node with the replacement applied.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied in slot order, and empty options go through Apply as well.
            return OraEmit.Instance.CreatePosSpecIncrement(
                ctx.Apply<SqlPunctuator>(this.Pointer),
                ctx.Apply<SqlOperator>(this.Plus),
                ctx.Apply<SqlOperator>(this.Minus),
                ctx.Apply<SqlKeyword>(this.Increment),
                ctx.Apply<SqlLiteral>(this.IncrementValue));
        }
    }
}
