/*
 * Builds an immutable syntax-tree node with three children, two keywords and a name, in the fixed
 * order Using, Function, FunctionName, along with its factory, serializer, copy and builder
 * support. The internal constructors throw on any null child. Deserialization and error recovery
 * use protected constructors without that check. GetSlot, WriteChildren, CreateObject and Replace
 * all walk the children in that one order. Copy and the nested Builder let callers change only
 * FunctionName, and both keywords are taken from the existing node.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public class TdVaryingUsingFunctionOption: TdCompound, ITdVaryingClauseOption
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Using;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Function;
        public readonly Miberia.AnsiSql.AST.SqlName FunctionName;
        public new const string NodeName = "VaryingUsingFunctionOption";
        /// <summary>
        /// Assigned only in the static constructor. Reading TdLanguageServices.InitToken forces
        /// that type's static initialization before this node type is first used.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Read only by Serializer.Key, where it identifies this node type to the
        /// CompoundSerializer machinery.
        /// </summary>
        private const long uniqueKey = 639276723623478215L;

        static TdVaryingUsingFunctionOption()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        internal TdVaryingUsingFunctionOption(
              Miberia.AnsiSql.AST.SqlKeyword @using
            , Miberia.AnsiSql.AST.SqlKeyword function
            , Miberia.AnsiSql.AST.SqlName functionName
            )
            : this(MemberValidation(@using, function, functionName) ? @using : null, function, functionName, 0)
        {
        }

        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlKeyword function, Miberia.AnsiSql.AST.SqlName functionName)
        {
            var missingMember = 
                @using == null? "Using": 
                function == null? "Function": 
                functionName == null? "FunctionName": 
                null;

            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(TdVaryingUsingFunctionOption)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children with no null check and calls base(0), so the node has no location.
        /// The unused int only tells this overload apart from the validating internal constructor
        /// that takes the same three nodes; the serializer passes 0.
        /// </summary>
        protected TdVaryingUsingFunctionOption(
              Miberia.AnsiSql.AST.SqlKeyword @using
            , Miberia.AnsiSql.AST.SqlKeyword function
            , Miberia.AnsiSql.AST.SqlName functionName
            , int __filler
            ) : base(0)
        {
            this.Using = @using;
            this.Function = function;
            this.FunctionName = functionName;
        }

        /// <summary>
        /// Validates all three children, then forwards the location to the protected overload that
        /// marks the node as not an error.
        /// </summary>
        internal TdVaryingUsingFunctionOption(
              Miberia.AnsiSql.AST.SqlKeyword @using
            , Miberia.AnsiSql.AST.SqlKeyword function
            , Miberia.AnsiSql.AST.SqlName functionName
            , ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(@using, function, functionName) ? @using : null, function, functionName)
        {
        }

        /// <summary>
        /// Calls the base with isError false and stores the children as given; callers in this
        /// class reach it only after validation.
        /// </summary>
        protected TdVaryingUsingFunctionOption(
              ref LocationInfo locationInfo
            , Miberia.AnsiSql.AST.SqlKeyword @using
            , Miberia.AnsiSql.AST.SqlKeyword function
            , Miberia.AnsiSql.AST.SqlName functionName
            )
            : base(ref locationInfo, false)
        {
            this.Using = @using;
            this.Function = function;
            this.FunctionName = functionName;
        }

        protected TdVaryingUsingFunctionOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; no child field is assigned, so Using, Function and
        /// FunctionName are all null.
        /// </summary>
        protected internal TdVaryingUsingFunctionOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location with isError fixed to true; all three children stay
        /// null.
        /// </summary>
        protected internal TdVaryingUsingFunctionOption(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        protected TdVaryingUsingFunctionOption(PlainAtom node) : base(node)
        {
        }

        protected override int AstType { get { return TdConstants.VaryingUsingFunctionOption; } }

        /// <summary>
        /// Indexes 0, 1 and 2 return Using, Function and FunctionName, matching the serializer's
        /// order. Any other index, including a negative one, throws ArgumentException. Keep this in
        /// step with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Using);
                case 1: return slot.Fill(this.Function);
                case 2: return slot.Fill(this.FunctionName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Count of the indexes GetSlot accepts, 0 through 2.
        /// </summary>
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Supplies the generic Factory with error-node creation from a location or from text, and
        /// with builders seeded from an existing node.
        /// </summary>
        private class NodeFactory : Factory<TdVaryingUsingFunctionOption, Builder>
        {
            protected override TdVaryingUsingFunctionOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdVaryingUsingFunctionOption(ref location);
            }

            protected override TdVaryingUsingFunctionOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdVaryingUsingFunctionOption(text);
            }

            public override Builder CreateBuilder(TdVaryingUsingFunctionOption node)
            {
                return new Builder(node);
            }
        }

        private static Factory<TdVaryingUsingFunctionOption, Builder> factory;
        /// <summary>
        /// Created lazily on first access and reused on every later call.
        /// </summary>
        public static Factory<TdVaryingUsingFunctionOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdVaryingUsingFunctionOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the three children in slot order. CreateObject reads them back with no names
            /// or tags, so both methods must keep the same order.
            /// </summary>
            protected override void WriteChildren(TdVaryingUsingFunctionOption node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Function);
                ctx.Write(node.FunctionName);
            }

            /// <summary>
            /// Bypasses MemberValidation through the filler constructor and casts each read value
            /// to its expected node type. A value of a different type throws InvalidCastException.
            /// </summary>
            protected override TdVaryingUsingFunctionOption CreateObject(SerializerContext ctx)
            {
                return new TdVaryingUsingFunctionOption(
                      (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
                    , (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
                    , (Miberia.AnsiSql.AST.SqlName)ctx.Read()
                    , 0
                    );
            }
        }

        /// <summary>
        /// Only FunctionName can change; Using and Function are always reused from this node. A
        /// null argument keeps the current name, so Copy() reproduces all three children, and
        /// TrackCopy records the copy against the optional token source.
        /// </summary>
        public new TdVaryingUsingFunctionOption Copy(
              Miberia.AnsiSql.AST.SqlName functionName = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateVaryingUsingFunctionOption(this.Using, this.Function, functionName ?? this.FunctionName);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Applies ctx to every child in slot order and builds the result through TdEmit, so each
        /// child can be swapped out independently.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateVaryingUsingFunctionOption(
                  ctx.Apply(this.Using)
                , ctx.Apply(this.Function)
                , ctx.Apply(this.FunctionName));
        }

        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        
        /// <summary>
        /// Mutable helper for making or editing a node. It holds only FunctionName, so the two
        /// keywords cannot be changed through it.
        /// </summary>
        public class Builder : CompoundBuilder<TdVaryingUsingFunctionOption>
        {
            public Builder(TdVaryingUsingFunctionOption origin = null)
                : base(origin)
            {
                // Starts the member from the origin's FunctionName, so building without changes
                // keeps the original name.
                if (origin != null)
                {
                    this.functionName.Value = origin.FunctionName;
                }
            }

            public override int TypeId { get { return TdConstants.VaryingUsingFunctionOption; } }

            Member<Miberia.AnsiSql.AST.SqlName> functionName;
            public Miberia.AnsiSql.AST.SqlName FunctionName
            {
                get
                {
                    return this.functionName.Value;
                }

                set
                {
                    // Null is rejected with a message that names the property; the throw
                    // expression runs before SetValue would be called.
                    this.functionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(FunctionName)} value can't be null."), this);
                }
            }

            public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Uses the base GetBuilder with a ref to the member, so a nested builder made by
                // the given factory is tied to this builder's functionName.
                return GetBuilder(factory, ref this.functionName);
            }

            public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.functionName.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetFunctionNameSlot()
            {
                // The ref lambda lets the proxy read and write the builder's own functionName
                // storage directly.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.functionName);
            }

            /// <summary>
            /// The member's value comes from functionName.GetValue(). With an origin, the result is
            /// a Copy of that origin, so Using and Function carry over. Without an origin, TdEmit
            /// makes a new node from the name and the builder's Comments.
            /// </summary>
            protected override TdVaryingUsingFunctionOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                          this.functionName.GetValue()
                        , CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.VaryingUsingFunctionOption(
                          this.functionName.GetValue()
                        , this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while making the node becomes the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
