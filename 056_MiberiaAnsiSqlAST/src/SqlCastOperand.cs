/*
 * Wraps the operand of a CAST as a syntax node with one child: a Choice holding either a general
 * expression or an implicitly typed value specification. Validating constructors reject a Choice
 * whose Value is null; serializer and error paths use overloads without that check. The slot, the
 * serializer and Replace all delegate to the Choice's own handling. The Builder replaces the
 * operand either directly or through a nested choice builder, and writes the built choice back
 * into its stored operand.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    public class SqlCastOperand : SqlCompound
    {
        public readonly Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> Operand;
        
        public const string NodeName = "CastOperand";
        const long uniqueKey = 639276723486219212L;

        /// <summary>
        /// Only the chosen Value is checked. A null Value throws ArgumentNullException naming
        /// Operand; otherwise the method returns true, so it can run inside a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand)
        {
            {
                string param = operand.Value == null ? "Operand" : null;
                if (param != null)
                {
                    throw new System.ArgumentNullException(param, "SqlCastOperand must not contain null members.");
                }
            }
            return true;
        }

        /// <summary>
        /// The conditional never yields default: validation either returns true, passing operand
        /// through, or it throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCastOperand(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand) : this(MemberValidation(operand) ? operand : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlCastOperand(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(operand) ? operand : default) { }

        /// <summary>
        /// Stores the operand unchecked. The int parameter only separates this overload, and the
        /// serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCastOperand(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand, int __filler) : base(0)
        {
            this.Operand = operand;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastOperand(ref LocationInfo locationInfo, Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand) : base(ref locationInfo, false)
        {
            this.Operand = operand;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastOperand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCastOperand(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error form with no operand; it always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCastOperand(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastOperand(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CastOperand;
            }
        }
        
        /// <summary>
        /// The only slot, index 0, is filled by the Choice itself. Any other index throws
        /// ArgumentException, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Operand.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        static NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlCastOperand, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCastOperand, Builder>
        {
            protected override SqlCastOperand CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCastOperand(ref location);
            }
            
            protected override SqlCastOperand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCastOperand(text);
            }
            
            public override Builder CreateBuilder(SqlCastOperand node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The code treats a Kind of 0 as "no operand supplied" and keeps the current operand; any
        /// other Kind replaces it. SqlEmit creates the result, which is then passed to TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCastOperand Copy(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand = default(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlCastOperand copy = SqlEmit.Instance.CreateCastOperand(operand.Kind == 0 ? this.Operand : operand);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            // The replacer context is applied to the whole Choice, not to each alternative
            // separately.
            return SqlEmit.Instance.CreateCastOperand(ctx.Apply(this.Operand));
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCastOperand>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCastOperand node, SerializerContext ctx)
            {
                node.Operand.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads the Choice through its own static reader, mirroring WriteChildren, and skips
            /// null validation through the int overload.
            /// </summary>
            protected override SqlCastOperand CreateObject(SerializerContext ctx)
            {
                return new SqlCastOperand(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlCastOperand>
        {
            /// <summary>
            /// Holds the operand set directly or taken from the origin. BuildImpl overwrites it
            /// with operandBuilder's result when that builder exists.
            /// </summary>
            Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand;
            ChoiceBuilder<SqlExpr, SqlImplicitlyTypedValueSpecification> operandBuilder;
            
            public Builder(SqlCastOperand origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.operand = origin.Operand;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.CastOperand;
                }
            }

            /// <summary>
            /// Created on first access from the current operand and kept until Operand is assigned.
            /// </summary>
            public ChoiceBuilder<SqlExpr, SqlImplicitlyTypedValueSpecification> OperandBuilder
            {
                get
                {
                    return operandBuilder ??
                        (operandBuilder = CreateChoiceBuilder<SqlExpr, SqlImplicitlyTypedValueSpecification>(this.operand));
                }
            }

            public Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> Operand
            {
                get
                {
                    return this.operand;
                }
                set
                {
                    // Null is refused only when building a new node. With an origin the check is
                    // skipped.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "Operand value can't be null.");
                    }
                    this.operand = value;
                    this.SetModified();
                    // Clearing the choice builder makes the assigned value the one BuildImpl uses.
                    this.operandBuilder = null;
                }
            }
            
            /// <summary>
            /// If a choice builder exists, its result is built and stored into operand before use,
            /// so a later read of Operand returns the built choice. With an origin the node is
            /// copied; otherwise SqlEmit creates it. A missing member reported as
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SqlCastOperand BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.operandBuilder != null ? this.operand = this.operandBuilder.Build() : this.operand, this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CastOperand(this.operandBuilder != null ? this.operand = this.operandBuilder.Build() : this.operand);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
