/*
 * Models a Db2 import option made of the MERIDIANDELIM keyword followed by an SQL expression
 * value. Both parts are required: the internal constructors check them and throw
 * ArgumentNullException naming the first missing one. The serializer rebuilds nodes through an
 * unchecked int-filler overload. Children are exposed as two slots, keyword then value. Copy,
 * Replace and the nested Builder all create new nodes through Db2Emit. Copy and the Builder vary
 * only the value and keep the existing keyword.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Sql = Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    
    /// <remarks>
    /// Class that represents the MeridianDelimOption production from the Db2's grammar.
    /// </remarks>
    public class Db2MeridianDelimOption : Db2ImportingOption
    {
        /// <summary>
        /// Keyword child, always slot 0 and written first by the serializer. Copy and the Builder
        /// never replace it.
        /// </summary>
        public readonly Db2Keyword MERIDIANDELIM;

        /// <summary>
        /// Required expression child, slot 1. Constructors that validate reject a null value.
        /// </summary>
        public readonly Sql::SqlExpr Value;

        /// <summary>
        /// Name of this node.
        /// </summary>
        public const string NodeName = "MeridianDelimOption";

        /// <summary>
        /// The ternary forces MemberValidation to run before the chained constructor. It throws or
        /// returns true, so mERIDIANDELIM is always what gets passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2MeridianDelimOption(Db2Keyword mERIDIANDELIM, Sql::SqlExpr value)
            : this(
                  MemberValidation(mERIDIANDELIM, value) ? mERIDIANDELIM : default(Db2Keyword), 
                  value, 
                  0)
        {
        }

        /// <summary>
        /// Reports only the first missing member: with both arguments null the exception names
        /// "MERIDIANDELIM", not "Value".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword mERIDIANDELIM, Sql::SqlExpr value)
        {
            string faultyMember =
                mERIDIANDELIM == default(Db2Keyword) ? "MERIDIANDELIM" :
                value == default(Sql::SqlExpr) ? "Value" :
                null;

            if (faultyMember != null)
            {
                throw new ArgumentNullException(faultyMember, "Db2MeridianDelimOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores both members without validation; the int only picks this overload. The serializer
        /// relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2MeridianDelimOption(Db2Keyword mERIDIANDELIM, Sql::SqlExpr value, int __filler)
            : base(0)
         {
             this.MERIDIANDELIM = mERIDIANDELIM;
             this.Value = value;
         }
        
        /// <remarks>The locationInfo object is not copied, neither stored directly inside the node: instead, its values are copied.</remarks>
        [ExcludeFromCodeCoverage]
        internal Db2MeridianDelimOption(Db2Keyword mERIDIANDELIM, Sql::SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(mERIDIANDELIM, value) ? mERIDIANDELIM : default(Db2Keyword), value)
        {
        }

        /// <remarks>The locationInfo object is not copied, neither stored directly inside the node: instead, its values are copied.</remarks>
        [ExcludeFromCodeCoverage]
        protected Db2MeridianDelimOption(ref LocationInfo locationInfo, Db2Keyword mERIDIANDELIM, Sql::SqlExpr value)
            : base(ref locationInfo, false)
         {
             this.MERIDIANDELIM = mERIDIANDELIM;
             this.Value = value;
         }

        /// <remarks>The locationInfo object is not copied, neither stored directly inside the node: instead, its values are copied.</remarks>
        [ExcludeFromCodeCoverage]
        protected Db2MeridianDelimOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        // <summary>
        // Initializes a new instance of the Db2MeridianDelimOption class.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2MeridianDelimOption(Sequence<PlainAtom> text) : base(text) { }
        
        // <summary>
        // Initializes a new instance of the Db2MeridianDelimOption class.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2MeridianDelimOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        
        /// <summary>
        /// Initializes a new instance of the Db2MeridianDelimOption class.
        /// </summary>
        [ExcludeFromCodeCoverage]        
        protected Db2MeridianDelimOption(PlainAtom node) : base(node) { }

        /// <summary>
        /// Same constant as the Builder's TypeId, so node and builder identify the same production.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.MeridianDelimOption; } 
        }

        /// <summary>
        /// Slot order matches the serializer's write order. Indices other than 0 and 1 throw
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                // The cast selects the Atom overload of Fill for the keyword.
                case 0: return slot.Fill((Atom)this.MERIDIANDELIM);
                case 1: return slot.Fill(this.Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; } 
        }
        
        /// <summary>
        /// Supplies error nodes from a location or raw text, and builders seeded with an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2MeridianDelimOption, Db2MeridianDelimOption.Builder>
        {
            protected override Db2MeridianDelimOption CreateErrorNode(ref LocationInfo location) => new Db2MeridianDelimOption(ref location);
            protected override Db2MeridianDelimOption CreateErrorNode(Sequence<PlainAtom> text) => new Db2MeridianDelimOption(text);
            public override Db2MeridianDelimOption.Builder CreateBuilder(Db2MeridianDelimOption node) => new Db2MeridianDelimOption.Builder(node);
        }

        
        private static NodeFactory factory;

        /// <summary>
        /// The factory is built on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2MeridianDelimOption, Db2MeridianDelimOption.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Unique identifier of this node object.
        /// </summary>
        private const long uniqueKey = 639276723740427960;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can find
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<Db2MeridianDelimOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Keyword then value; CreateObject must read in this same order.
            /// </summary>
            protected override void WriteChildren(Db2MeridianDelimOption node, SerializerContext ctx)
            {
                ctx.Write(node.MERIDIANDELIM);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized nulls are not caught here.
            /// </summary>
            protected override Db2MeridianDelimOption CreateObject(SerializerContext ctx)
            {
                return new Db2MeridianDelimOption(
                    (Db2Keyword)ctx.Read(), 
                    (Sql::SqlExpr)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Passing the default expression keeps the current value. Any other expression replaces
        /// it, while the keyword is always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2MeridianDelimOption Copy(Sql::SqlExpr value = default(Sql::SqlExpr), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newAst = Db2Emit.Instance.CreateMeridianDelimOption(
                this.MERIDIANDELIM, 
                value != default(Sql::SqlExpr) ? value : this.Value);

            // Links the new node to this one through the optional token source.
            this.TrackCopy(newAst, trackerTokenSource);
            return newAst;
        }

        /// <summary>
        /// Unlike Copy, the replacer context may also substitute the keyword, since both children
        /// pass through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateMeridianDelimOption(
                ctx.Apply<Db2Keyword>((this.MERIDIANDELIM)), 
                ctx.Apply<Sql::SqlExpr>((this.Value)));
        }

        /// <stereotype>builder</stereotype>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2MeridianDelimOption>
        {
            /// <summary>
            /// Holds either a direct value or a nested builder for the expression.
            /// </summary>
            private Member<Sql::SqlExpr> value;

            public Builder(Db2MeridianDelimOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's value so an unchanged build reproduces
                    // it.
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.MeridianDelimOption; }
            }

            public Sql::SqlExpr Value
            {
                get { return this.value.Value; }
                // Null is rejected immediately, matching the node's rule that Value is required.
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the value, created through the given factory and stored
            /// in the member.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Sql::SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Sql::SqlExpr
            {
                this.value.SetBuilder((IAstBuilder<Sql::SqlExpr>)builder, this);
            }

            public MemberProxy<Sql::SqlExpr> GetValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, Sql::SqlExpr>(this, b => ref b.value);
            }

            /// <summary>
            /// With an origin, builds a tracked copy that keeps the origin's keyword. Otherwise
            /// Db2Emit creates a fresh node with the builder's comments.
            /// </summary>
            protected override Db2MeridianDelimOption BuildImpl()
            {
                var builder = this;
                
                if (builder.Origin != null)
                {
                    return builder.Origin.Copy(
                        value: builder.value.GetValue(), 
                        trackerTokenSource: this.CopyTrackerToken);
                }
                try{
                    return Db2Emit.Instance.MeridianDelimOption(
                        builder.value.GetValue(), 
                        this.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // A missing value surfaces as the builder's missing-member exception rather
                    // than the raw ArgumentNullException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
