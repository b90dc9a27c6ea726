/*
 * Represents an UNNEST call as an immutable expression node with three children: the UNNEST
 * keyword, a required argument list and an optional WITH ORDINALITY clause. Nodes come either from
 * the internal constructors, which reject a null keyword or argument list, or from the nested
 * Builder. The Builder either copies an existing node with changed children or emits a new node
 * through SqlEmit. Traversal sees the children through GetSlot in a fixed order, and the nested
 * Serializer writes and reads them in that same order, so the two must stay aligned. Copy and
 * Replace both produce new nodes instead of altering this one.
 */
using System;

namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    
    [CategoryAttribute("Functions & Expressions", true, false)]
    [GrammarElementAttribute("UNNEST", true, false)]
    public class SqlUnnestFunction: SqlExpr
    {
        /// <summary>
        /// Required child: the validating constructors throw if it is null, and Copy reuses it
        /// unchanged.
        /// </summary>
        public readonly SqlKeyword Unnest;
        public readonly SqlArgumentList ArgList;
        /// <summary>
        /// Unlike the other two children this one may be absent, so it is held in an Option and
        /// MemberValidation does not check it.
        /// </summary>
        public readonly Option<SqlWithOrdinality> WithOrdinality;

        public const string NodeName = "UnnestFunction";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723485802203L;

        /// <summary>
        /// This node reports Unary precedence whatever its arguments are.
        /// </summary>
        protected internal override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get
            {
                return Miberia.AnsiSql.AST.Precedence.Unary;
            }
        }



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.UnnestFunction;
            }
        }

        /// <summary>
        /// Builder for this class
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlUnnestFunction>
        {
            /// <summary>
            /// Each member holds either a finished child value or a child builder, and BuildImpl
            /// prefers the builder's output when one is set. The keyword has no member here, so a
            /// builder cannot change it.
            /// </summary>
            private Member<SqlArgumentList> argList;
            private Member<SqlWithOrdinality> withOrdinality;

            public Builder(SqlUnnestFunction origin = null) : base(origin)
            {
                // With an origin, the members start from its children, so children that are never
                // edited carry over into the copy. An absent WITH ORDINALITY leaves that member
                // unset.
                if (origin != null)
                {
                    this.argList.Value = origin.ArgList;
                    if (origin.WithOrdinality.HasValue)
                    {
                        this.withOrdinality.Value = origin.WithOrdinality.Value;
                    }
                }
            }
            public override Int32 TypeId
            {
                get
                {
                    return SqlConstants.UnnestFunction;
                }
            }

            public SqlArgumentList ArgList
            {
                get
                {
                    return this.argList.Value;
                }
                set
                {
                    // Null is rejected because ArgList is a required child; the WithOrdinality
                    // setter below has no such check.
                    this.argList.SetValue(value ?? throw new System.ArgumentNullException("value", "ArgList value can't be null."), this);
                }
            }

            public TBuilder GetArgListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The argList member is passed by ref, so the shared helper can update this
                // builder's member in place and not a copy of it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref this.argList);
            }

            public SqlArgumentList.Builder GetArgListBuilder()
            {
                // Shortcut for the common case, using SqlArgumentList's own factory.
                return GetArgListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
            }

            public void SetArgListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                this.argList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgListSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's argList member itself.
                return CreateMemberProxy<Builder, SqlArgumentList>(this, (Builder builder) => ref builder.argList);
            }

            public SqlWithOrdinality WithOrdinality
            {
                get
                {
                    return this.withOrdinality.Value;
                }
                set
                {
                    // Null is accepted here because the clause is optional.
                    this.withOrdinality.SetValue(value, this);
                }
            }

            public TBuilder GetWithOrdinalityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithOrdinality where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlWithOrdinality, TNode, TBuilder>(factory, ref this.withOrdinality);
            }

            public void SetWithOrdinalityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithOrdinality
            {
                this.withOrdinality.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWithOrdinality> GetWithOrdinalitySlot()
            {
                return CreateMemberProxy<Builder, SqlWithOrdinality>(this, (Builder builder) => ref builder.withOrdinality);
            }

            protected override SqlUnnestFunction BuildImpl()
            {
                // An origin means this builder edits an existing node. Copy keeps the origin's
                // keyword and receives CopyTrackerToken so the copy is tracked. For each child,
                // the result of a set child builder's Build() wins; if no builder is set, the
                // stored value is used.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        ((IBuilder<SqlArgumentList>)this.argList.Builder)?.Build() ?? this.argList.Value,
                        Option.New<SqlWithOrdinality>(((IBuilder<SqlWithOrdinality>)this.withOrdinality.Builder)?.Build() ?? this.withOrdinality.Value),
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // Without an origin a new node is emitted, and the keyword is not passed
                        // from this builder. A missing required member shows up as an
                        // ArgumentNullException, which is rethrown through
                        // GetMissingMemberException.
                        return SqlEmit.Instance.UnnestFunction(
                            ((IBuilder<SqlArgumentList>)this.argList.Builder)?.Build() ?? this.argList.Value,
                            ((IBuilder<SqlWithOrdinality>)this.withOrdinality.Builder)?.Build() ?? this.withOrdinality.Value,
                            this.Comments
                        );
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw GetMissingMemberException(ane);
                    }
                }
            }
        }

        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Unnest, ArgList, WithOrdinality. The Serializer uses the same order,
            // and SlotCount must equal the highest index plus one.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Unnest);
                case 1:
                    return slot.Fill(this.ArgList);
                case 2:
                    return this.WithOrdinality.Fill(ref slot);
                default:
                    // Any index outside 0 to 2 is rejected, for example 3 when SlotCount is 3.
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        
        /// <summary>
        /// MemberValidation runs while the arguments to the chained constructor are evaluated, so a
        /// null keyword or argument list throws before any field is set. It only ever returns true,
        /// so the ternary always passes unnest through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUnnestFunction(SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality)
            : this(MemberValidation(unnest, argList) ? unnest : default, argList, withOrdinality, 0)
        {
        }

        /// <summary>
        /// The keyword is checked first. If both are null the exception names Unnest, and ArgList
        /// is reported only when the keyword is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword unnest, SqlArgumentList argList)
        {
            string missingMember = unnest == null ? "Unnest" : argList == null ? "ArgList" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlUnnestFunction must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns the fields without validation. The __filler parameter only gives this
        /// constructor a signature distinct from the internal three-argument one, and the
        /// Serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUnnestFunction(SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality, int __filler)
            : base(0)
        {
            this.Unnest = unnest;
            this.ArgList = argList;
            this.WithOrdinality = withOrdinality;
        }
        
        /// <summary>
        /// Applies the same validation as above, then records the source location through the base
        /// constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUnnestFunction(SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unnest, argList) ? unnest : default, argList, withOrdinality)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUnnestFunction(ref LocationInfo locationInfo, SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality)
            : base(ref locationInfo, false)
        {
            this.Unnest = unnest;
            this.ArgList = argList;
            this.WithOrdinality = withOrdinality;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUnnestFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// These constructors create nodes without children. NodeFactory.CreateErrorNode uses this
        /// text variant and the location variant below, which passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUnnestFunction(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlUnnestFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUnnestFunction(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Supplies error nodes and builders to the shared factory machinery. CreateBuilder passes
        /// the node as origin, so the resulting builder produces edited copies of it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlUnnestFunction, Builder>
        {
            protected override SqlUnnestFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUnnestFunction(ref location);
            }
            protected override SqlUnnestFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUnnestFunction(text);
            }
            public override Builder CreateBuilder(SqlUnnestFunction node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlUnnestFunction, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Arguments left at default keep the current child: a null argList keeps ArgList, and a
        /// withOrdinality without a value keeps WithOrdinality. Because the parameter is a nullable
        /// Option, passing any Option, even an empty one, replaces the clause, and this is how a
        /// caller can drop it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUnnestFunction Copy(
            SqlArgumentList argList = default,
            System.Nullable<Option<SqlWithOrdinality>> withOrdinality = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SqlEmit.Instance.CreateUnnestFunction(
                this.Unnest,
                argList ?? this.ArgList,
                withOrdinality ?? this.WithOrdinality
            );
            // Registers the new node with the optional tracker token source; this node is left
            // unchanged.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to every child, including the keyword, and rebuilds the node
            // from the results.
            return SqlEmit.Instance.CreateUnnestFunction(
                ctx.Apply(this.Unnest),
                ctx.Apply(this.ArgList),
                ctx.Apply(this.WithOrdinality)
            );
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlUnnestFunction>
        {
            // This unique key should be the same across different versions of this compiler 
            public override Int64 Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in exactly
            /// this sequence.
            /// </summary>
            protected override void WriteChildren(SqlUnnestFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Unnest);
                ctx.Write(node.ArgList);
                node.WithOrdinality.Serialize(ctx);
            }
            protected override SqlUnnestFunction CreateObject(SerializerContext ctx)
            {
                // Reads the keyword, the argument list and then the Option, and uses the
                // unvalidated constructor, so the fields take whatever was stored.
                return new SqlUnnestFunction(
                    (SqlKeyword)ctx.Read(),
                    (SqlArgumentList)ctx.Read(),
                    Zenletia.Common.AST.Option<SqlWithOrdinality>.Read(ctx),
                    0
                );
            }
        }
    }
}
