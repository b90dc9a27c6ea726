/*
 * Represents a window frame BETWEEN clause in the SQL syntax tree as an immutable node with four
 * children: the BETWEEN keyword, a first bound, the AND keyword and a second bound. Checked
 * constructors reject null children and delegate to unchecked constructors that store the fields,
 * while the remaining constructors produce error placeholders. GetSlot exposes the children by
 * index in source order, and Copy and Replace build new nodes through SqlEmit. The nested
 * Serializer writes and reads the four children in one order. The mutable Builder edits only the
 * two bounds, so both keywords come from the origin node or from SqlEmit.
 */
#pragma warning disable 169
#pragma warning disable 162

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlWindowFrameBetween : SqlCompound
    {
        /// <summary>
        /// Slot 0; Copy and the Builder never change it, and only Replace can substitute it.
        /// </summary>
        public readonly SqlKeyword Between;
        /// <summary>
        /// Slot 1, the first bound.
        /// </summary>
        public readonly SqlWindowFrameBound Value1;
        /// <summary>
        /// Slot 2; like Between, it is kept as-is by Copy and the Builder.
        /// </summary>
        public readonly SqlKeyword And;
        /// <summary>
        /// Slot 3, the second bound.
        /// </summary>
        public readonly SqlWindowFrameBound Value2;
        public const string NodeName = "WindowFrameBetween";
        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723486586283L;

        /// <summary>
        /// MemberValidation runs inside the initializer, before the storing constructor, so a null
        /// child throws before any field is set; because it returns true or throws, between is
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameBetween(SqlKeyword between, SqlWindowFrameBound value1, SqlKeyword and, SqlWindowFrameBound value2) : 
            this(MemberValidation(between, value1, and, value2) ? between : default, value1, and, value2, 0)
        {
        }
        
        /// <summary>
        /// Only the first null member is reported, checked in the order Between, Value1, And,
        /// Value2; for example, with value1 and value2 both null the parameter name is Value1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword between, SqlWindowFrameBound value1, SqlKeyword and, SqlWindowFrameBound value2)
        {
            string? nullMember = 
                between == null? "Between" :
                value1 == null? "Value1" :
                and == null? "And" :
                value2 == null? "Value2" :
                null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlWindowFrameBetween must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// This constructor skips validation, and __filler only gives it a distinct signature.
        /// Serializer.CreateObject uses it, so deserialized children are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBetween(SqlKeyword between, SqlWindowFrameBound value1, SqlKeyword and, SqlWindowFrameBound value2, int __filler) : 
            base(0)
        {
            this.Between = between;
            this.Value1 = value1;
            this.And = and;
            this.Value2 = value2;
        }
        
        
        /// <summary>
        /// This is the checked variant that also records the source location, with validation done
        /// first as above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameBetween(SqlKeyword between, SqlWindowFrameBound value1, SqlKeyword and, SqlWindowFrameBound value2, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(between, value1, and, value2) ? between : default, value1, and, value2)
        {
        }
        
        /// <summary>
        /// The fields are stored with the base told this is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBetween(ref LocationInfo locationInfo, SqlKeyword between, SqlWindowFrameBound value1, SqlKeyword and, SqlWindowFrameBound value2) : 
            base(ref locationInfo, false)
        {
            this.Between = between;
            this.Value1 = value1;
            this.And = and;
            this.Value2 = value2;
        }

        /// <summary>
        /// All four children stay null; only subclasses can reach this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBetween(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text with null children; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameBetween(Sequence<PlainAtom> text) : 
            base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location: isError is always true and the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameBetween(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBetween(PlainAtom node) : 
            base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.WindowFrameBetween;
            }
        }
        
        /// <summary>
        /// Slots follow source order, so index 2 yields And, and index 4 throws ArgumentException.
        /// The cases must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Between);
                case 1:
                    return slot.Fill(this.Value1);
                case 2:
                    return slot.Fill(this.And);
                case 3:
                    return slot.Fill(this.Value2);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Equals the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// The null-coalescing assignment creates the factory once, and later reads share it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFrameBetween, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps the existing bound, so Copy(value2: b) keeps Between, Value1 and
        /// And and replaces only the second bound. The keywords cannot be replaced here. The result
        /// is registered through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWindowFrameBetween Copy(SqlWindowFrameBound? value1 = null, SqlWindowFrameBound? value2 = null, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var copyResult = SqlEmit.Instance.CreateWindowFrameBetween(this.Between, value1 ?? this.Value1, this.And, value2 ?? this.Value2);
            this.TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }
        
        /// <summary>
        /// All four children, the keywords included, pass through the replacer context before a new
        /// node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            
            return SqlEmit.Instance.CreateWindowFrameBetween(ctx.Apply(this.Between), ctx.Apply(this.Value1), ctx.Apply(this.And), ctx.Apply(this.Value2));
        }

        /// <summary>
        /// Supplies the error placeholders and builders behind the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFrameBetween, Builder>
        {
            protected override SqlWindowFrameBetween CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWindowFrameBetween(ref location);
            }
            
            protected override SqlWindowFrameBetween CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWindowFrameBetween(text);
            }
            
            public override Builder CreateBuilder(SqlWindowFrameBetween node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Made discoverable as an ISerializerDelegate through the MEF Export attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowFrameBetween>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Children are written in slot order, and CreateObject depends on that same order when
            /// reading.
            /// </summary>
            protected override void WriteChildren(SqlWindowFrameBetween node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Between);
                ctx.Write<SqlWindowFrameBound>(node.Value1);
                ctx.Write<SqlKeyword>(node.And);
                ctx.Write<SqlWindowFrameBound>(node.Value2);
            }
            
            /// <summary>
            /// Arguments are evaluated left to right, so the four Read calls match the order of
            /// WriteChildren. The unchecked constructor means null children are not rejected here.
            /// </summary>
            protected override SqlWindowFrameBetween CreateObject(SerializerContext ctx)
            {
                return new SqlWindowFrameBetween((SqlKeyword)ctx.Read(), (SqlWindowFrameBound)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlWindowFrameBound)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A mutable class used to build a new <see cref="SqlWindowFrameBetween"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFrameBetween>
        {
            /// <summary>
            /// Only the two bounds have members; the BETWEEN and AND keywords are not editable
            /// through the builder.
            /// </summary>
            private Member<SqlWindowFrameBound> value1;
            private Member<SqlWindowFrameBound> value2;

            /// <summary>
            /// With an origin, both bounds start as that node's values; without one, they start
            /// empty.
            /// </summary>
            public Builder(SqlWindowFrameBetween? origin = default) : 
                base(origin)
            {
                if (origin != null)
                {
                    this.value1.Value = origin.Value1;
                    this.value2.Value = origin.Value2;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.WindowFrameBetween;
                }
            }
            
            public SqlWindowFrameBound Value1
            {
                get
                {
                    return this.value1.Value;
                }
                set
                {
                    // Null is rejected here, so a bound can be missing only if it was never set.
                    this.value1.SetValue(value ?? throw new ArgumentNullException("value", "Value1 value can't be null."), this);
                }
            }
            
            /// <summary>
            /// The child builder is created through factory and bound by reference to the value1
            /// member.
            /// </summary>
            public TBuilder GetValue1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWindowFrameBound where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlWindowFrameBound, TNode, TBuilder>(factory, ref this.value1);
            }
            
            public void SetValue1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWindowFrameBound
            {
                this.value1.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlWindowFrameBound> GetValue1Slot()
            {
                // The static lambda returns a ref to the field, which gives the proxy access to
                // the member storage without capturing this builder.
                return CreateMemberProxy<Builder, SqlWindowFrameBound>(this, static (Builder builder) => ref builder.value1);
            }
            
            public SqlWindowFrameBound Value2
            {
                get
                {
                    return this.value2.Value;
                }
                set
                {
                    this.value2.SetValue(value ?? throw new ArgumentNullException("value", "Value2 value can't be null."), this);
                }
            }
            
            public TBuilder GetValue2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWindowFrameBound where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlWindowFrameBound, TNode, TBuilder>(factory, ref this.value2);
            }
            
            public void SetValue2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWindowFrameBound
            {
                this.value2.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlWindowFrameBound> GetValue2Slot()
            {
                return CreateMemberProxy<Builder, SqlWindowFrameBound>(this, static (Builder builder) => ref builder.value2);
            }
            
            /// <summary>
            /// With an origin, the node is built through Origin.Copy, so both keywords carry over
            /// and CopyTrackerToken tracks the copy. Without one, SqlEmit.WindowFrameBetween builds
            /// the node from the two bounds and receives Comments. Both bounds are read through
            /// GetValue.
            /// </summary>
            protected override SqlWindowFrameBetween BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(this.value1.GetValue(), this.value2.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.WindowFrameBetween(this.value1.GetValue(), this.value2.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                     // A null bound reaching SqlEmit surfaces as ArgumentNullException and is
                     // converted here; the origin path has no such conversion.
                     throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
