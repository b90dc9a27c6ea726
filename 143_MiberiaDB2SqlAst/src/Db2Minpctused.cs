using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Immutable syntax node for the MINPCTUSED index option: a keyword followed by a signed
    /// numeric literal, both required on a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Db2Minpctused : Db2Compound, Miberia.AnsiSql.AST.ISqlCreateIndexOption
    {
        public readonly Db2Keyword MINPCTUSED;
        public readonly Miberia.AnsiSql.AST.SqlSignedNumericLiteral Value;
        public const string NodeName = "Minpctused";
        static NodeFactory factory;
        const long uniqueKey = 639276723740056161L;
        [ExcludeFromCodeCoverage]
        internal Db2Minpctused(Db2Keyword mINPCTUSED, Miberia.AnsiSql.AST.SqlSignedNumericLiteral value)
            : this(Db2Minpctused.MemberValidation(mINPCTUSED, value) ? mINPCTUSED : null, value, 0)
        {
        }
        
        /// <summary>
        /// Reports only the first null member, checked in declaration order, so a node missing both
        /// members names MINPCTUSED.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword mINPCTUSED, Miberia.AnsiSql.AST.SqlSignedNumericLiteral value)
        {
            string result;
            if (mINPCTUSED is null)
            {
                result = "MINPCTUSED";
            }
            else if (value is null)
            {
                result = "Value";
            }
            else
            {
                result = null;
            }
            string paramName = result;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "Db2Minpctused must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2Minpctused(Db2Keyword mINPCTUSED, Miberia.AnsiSql.AST.SqlSignedNumericLiteral value, int __filler)
            : base(0)
        {
            this.MINPCTUSED = mINPCTUSED;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal Db2Minpctused(Db2Keyword mINPCTUSED, Miberia.AnsiSql.AST.SqlSignedNumericLiteral value, ref LocationInfo locationInfo)
            : this(ref locationInfo, Db2Minpctused.MemberValidation(mINPCTUSED, value) ? mINPCTUSED : null, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2Minpctused(ref LocationInfo locationInfo, Db2Keyword mINPCTUSED, Miberia.AnsiSql.AST.SqlSignedNumericLiteral value)
            : base(ref locationInfo, false)
        {
            this.MINPCTUSED = mINPCTUSED;
            this.Value = value;
        }

        /// <summary>
        /// Error-node constructors leave both members null, so code reading an error node must not
        /// assume MINPCTUSED or Value is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Minpctused(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2Minpctused(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2Minpctused(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected Db2Minpctused(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.Minpctused; } }

        /// <summary>
        /// Slot order must match SlotCount and the serializer's write order: 0 is the keyword, 1 is
        /// the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(MINPCTUSED);
                case 1:
                    return slot.Fill(Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2Minpctused, Builder> Factory
        {
            get
            {
                // Lazy creation without locking; concurrent first calls may build two factories,
                // but they hold no state.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only Value can be replaced; a null argument keeps the current value rather than clearing
        /// it, so a copy can never drop Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2Minpctused Copy(Miberia.AnsiSql.AST.SqlSignedNumericLiteral value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateMinpctused(MINPCTUSED, value ?? Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateMinpctused(ctx.Apply(MINPCTUSED), ctx.Apply(Value));
        }

        /// <summary>
        /// The <see cref="Factory{T, TBuilder}"/> for <see cref="Db2Minpctused"/>  nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2Minpctused, Builder>
        {
            protected override Db2Minpctused CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Minpctused(ref location);
            }

            protected override Db2Minpctused CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Minpctused(text);
            }

            public override Builder CreateBuilder(Db2Minpctused node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Custom serializer for <see cref="Db2Minpctused"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2Minpctused>
        {
            /// <summary> Gets a unique key for the pass serialized.  </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children of the <see cref="Db2Minpctused"/> to the <see cref="SerializerContext"/>
            /// </summary>
            protected override void WriteChildren(Db2Minpctused node, SerializerContext ctx)
            {
                ctx.Write(node.MINPCTUSED);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Creates an instance of Db2Minpctused
            /// </summary>
            protected override Db2Minpctused CreateObject(SerializerContext ctx)
            {
                // Reads must follow the WriteChildren order, keyword then value; the
                // non-validating constructor is used so a stored node is rebuilt as written.
                return new Db2Minpctused((Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlSignedNumericLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Provides a mechanism for building instances of the <see cref="Db2Minpctused"/> type.  
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Minpctused>
        {
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlSignedNumericLiteral> value;
            /// <summary> Makes a copy of an origin node or creates a new <see cref="Builder"/>.  </summary>
            /// <remarks>
            /// If <paramref name="origin"/> is <b>null</b>, this constructor builds a new 
            /// <see cref="Builder"/> to build a node of type <see cref="Db2Minpctused"/>.
            /// <para> If copying, the copy includes all attributes of the origin node. </para>
            /// </remarks>
            /// <param name="origin"> The original <see cref="Db2Minpctused"/> node from which to obtain the info to construct a new node of the same type. </param>
            public Builder(Db2Minpctused origin = null)
                : base(origin)
            {
                // Only Value is staged; the keyword is not settable and comes from the origin or
                // from the emitter.
                if (origin is not null)
                {
                    this.value.Value = origin.Value;
                }
            }

            /// <summary> The unique type id of the <see cref="Db2Minpctused"/> node.  </summary>
            public override int TypeId
            {
                get { return Db2Constants.Minpctused; }
            }

            /// <summary> Gets a value of type <see cref="Miberia.AnsiSql.AST.SqlSignedNumericLiteral"/> which is the new value in the builder.  </summary>
            public Miberia.AnsiSql.AST.SqlSignedNumericLiteral Value
            {
                get { return this.value.Value; }
                // Null is rejected here so the missing member surfaces at assignment rather than
                // at build time.
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }

            /// <summary> Gets the builder slot for <see cref="Value"/> </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlSignedNumericLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.value);
            }

            /// <summary> Sets a value of type <see cref="Miberia.AnsiSql.AST.SqlSignedNumericLiteral"/> which is the new value in the builder.  </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlSignedNumericLiteral
            {
                value.SetBuilder(builder, this);
            }

            /// <summary> Gets the builder slot for <see cref="Value"/> </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlSignedNumericLiteral> GetValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlSignedNumericLiteral>(this, builder => ref builder.value);
            }

            protected override Db2Minpctused BuildImpl()
            {
                // With an origin, building copies it so the keyword and comments come from the
                // origin and only Value changes.
                if (Origin is not null)
                {
                    return Origin.Copy(value.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return Db2Emit.Instance.Minpctused(
                            value.GetValue(),
                            Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // Turns the emitter's null-argument failure into the builder's
                        // missing-member error, for example when Value was never set.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
