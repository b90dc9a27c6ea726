using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Syntax node for a user-defined window function call, in the form function OVER window name
    /// or specification. All three members are required in a well-formed node, and only error and
    /// test nodes leave them null.
    /// </summary>
    public class TdWindowUDF : SqlExpr, IT12DataAst
    {
        /// <summary>
        /// Slot 0. The serializer writes it first and reads it back first, so this order must match
        /// GetSlot, WriteChildren and CreateObject.
        /// </summary>
        public readonly SqlFunctionExpr Function;
        /// <summary>
        /// Slot 1. It is kept on the node but has no builder member, so Copy always reuses the
        /// original keyword.
        /// </summary>
        public readonly SqlKeyword Over;
        /// <summary>
        /// Slot 2. It is the window name or inline window specification that follows OVER.
        /// </summary>
        public readonly SqlWindowNameOrSpecification NameOrSpecification;
        public const String NodeName = "WindowUDF";
        /// <summary>
        /// This is created lazily by Factory and is not locked. Two threads racing can each create
        /// a NodeFactory, and the last one written wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Precedence.Over tells the printer where parentheses are needed when this node is nested
        /// inside other expressions.
        /// </summary>
        protected override Precedence Precedence
        {
            get { return Precedence.Primary; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWindowUDF" /> class.
        /// </summary>
        /// <param name="function">Node of class <see cref="SqlFunctionExpr" />.</param>
        /// <param name="over">Node of class <see cref="SqlKeyword" />.</param>
        /// <param name="nameOrSpecification">Node of class <see cref="SqlWindowNameOrSpecification" />.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWindowUDF(SqlFunctionExpr function, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification)
        : this(MemberValidation(function, over, nameOrSpecification) ? function : null, over, nameOrSpecification, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlFunctionExpr function, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification)
        {
        // The first null member in declaration order is named. With two nulls, for example
        // Function and Over, only "Function" is reported.
        string diagnosticsPropertyName = function == null ? "Function" : over == null ? "Over" : nameOrSpecification == null ? "NameOrSpecification" : null;

        if (diagnosticsPropertyName != null)
        {
            // The exception is thrown before the chained constructor runs, so no partly built node
            // is ever created from null input.
            throw new ArgumentNullException(diagnosticsPropertyName, "TdWindowUDF must not contain null members.");
        }

        // This always returns true when it returns at all. The ternary in the constructor exists
        // only to run the check inside the this(...) initializer.
        return true;
        }
        /// <summary>
        /// Protected constructor for <see cref="TdWindowUDF" /> object.
        /// This constructor is used when either the node has syntactical errors.
        /// </summary>
        /// <param name="function">Node of class <see cref="SqlFunctionExpr" />.</param>
        /// <param name="over">Node of class <see cref="SqlKeyword" />.</param>
        /// <param name="nameOrSpecification">Node of class <see cref="SqlWindowNameOrSpecification" />.</param>
        /// <param name="__filler">Parameter only to differ from other constructors signatures.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowUDF(SqlFunctionExpr function, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification, int __filler)
            : base(0)
        {
            // Reading InitToken forces TdLanguageServices to initialize before the node is used.
            // The discard keeps the read from being removed.
            _ = InitToken;
            // No null check is done here. The serializer's CreateObject reaches this constructor
            // directly, so a stream holding null children produces a node with null members.
            this.Function = function;
            this.Over = over;
            this.NameOrSpecification = nameOrSpecification;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TdWindowUDF" /> class.
        /// </summary>
        /// <param name="function">Node of class <see cref="SqlFunctionExpr" />.</param>
        /// <param name="over">Node of class <see cref="SqlKeyword" />.</param>
        /// <param name="nameOrSpecification">Node of class <see cref="SqlWindowNameOrSpecification" />.</param>
        /// <param name="locationInfo">Location information.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWindowUDF(SqlFunctionExpr function, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(function, over, nameOrSpecification) ? function : null, over, nameOrSpecification)
        {
        }


        /// <summary>
        /// Protected constructor for <see cref="TdWindowUDF" /> object.
        /// This constructor is used when the scanner is reconstructing the node.
        /// </summary>
        /// <param name="function">Node of class <see cref="SqlFunctionExpr" />.</param>
        /// <param name="over">Node of class <see cref="SqlKeyword" />.</param>
        /// <param name="nameOrSpecification">Node of class <see cref="SqlWindowNameOrSpecification" />.</param>
        /// <param name="locationInfo">Location information.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowUDF(ref LocationInfo locationInfo, SqlFunctionExpr function, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification)
            : base(ref locationInfo, false)
        {
            // Reading InitToken makes sure language services are initialized before any members
            // are assigned.
            _ = InitToken;
            this.Function = function;
            this.Over = over;
            this.NameOrSpecification = nameOrSpecification;
        }



        /// <summary>
        /// Protected constructor for <see cref="TdWindowUDF" />.
        /// This constructor is used when the syntax of the node is invalid.
        /// </summary>
        /// <param name="locationInfo">Location information.</param>
        /// <param name="isError">If true the node is an error node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowUDF(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            // Error nodes leave all three members null. Code that walks the slots must allow for
            // this.
            _ = InitToken;
        }


        /// <summary>
        /// Protected constructor for <see cref="TdWindowUDF" />.
        /// Used by the testing infrastructure.
        /// </summary>
        /// <param name="text">Sequence of <see cref="PlainAtom" /> that describes the node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWindowUDF(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Protected constructor for a syntax error node in <see cref="TdWindowUDF" />.
        /// </summary>
        /// <param name="locationInfo">Location information</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWindowUDF(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Protected constructor for <see cref="TdWindowUDF" />.
        /// Used by the compiler.
        /// </summary>
        /// <param name="node"><see cref="PlainAtom" />.</param>

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowUDF(PlainAtom node)
        : base(node)
        {
            _ = InitToken;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // This must match Builder.TypeId so that a builder and its node are recognized as
                // the same type.
                return TdConstants.WindowUDF;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                // The slot indices follow the member order. A change here must also be made in
                // SlotCount and in the serializer.
                case 0: return slot.Fill(this.Function);
                case 1: return slot.Fill(this.Over);
                case 2: return slot.Fill(this.NameOrSpecification);
                default:
                    // Only indices 0 to 2 are valid. A negative index or one of 3 or more throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            // This must equal the number of cases in GetSlot.
            get { return 3; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdWindowUDF, TdWindowUDF.Builder>
        {
            protected override TdWindowUDF CreateErrorNode(ref LocationInfo location)
            {
                return new TdWindowUDF(ref location);
            }


            protected override TdWindowUDF CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdWindowUDF(text);
            }


            public override TdWindowUDF.Builder CreateBuilder(TdWindowUDF node)
            {
                return new TdWindowUDF.Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdWindowUDF, TdWindowUDF.Builder> Factory
        {
            get
            {
                // The factory is created on first access. See the note on the factory field about
                // concurrent first access.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// This key identifies the node type in serialized streams. Changing it means streams that
        /// were already written can no longer be matched to this serializer.
        /// </summary>
        private const Int64 uniqueKey = 639276723623653251L;


        /// <summary>
        /// The Export attribute lets MEF discover this serializer as an ISerializerDelegate, so no
        /// manual registration is needed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdWindowUDF>
        {
            public override Int64 Key
            {
                get
                {
                    return TdWindowUDF.uniqueKey;
                }
            }


            protected override void WriteChildren(TdWindowUDF node, SerializerContext ctx)
            {
                // The write order of Function, Over, NameOrSpecification must match the read order
                // in CreateObject.
                ctx.Write<SqlFunctionExpr>(node.Function);
                ctx.Write<SqlKeyword>(node.Over);
                ctx.Write<SqlWindowNameOrSpecification>(node.NameOrSpecification);
            }


            protected override TdWindowUDF CreateObject(SerializerContext ctx)
            {
            // C# evaluates arguments left to right, so the three Read calls consume the children
            // in the order they were written. This path skips MemberValidation.
            return new TdWindowUDF((SqlFunctionExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlWindowNameOrSpecification)ctx.Read(), 0);
		}
        }


        /// <summary>
        /// Builder for the node <see cref="TdWindowUDF"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdWindowUDF>
        {
            private BaseBuilder.Member<SqlFunctionExpr> function;
            /// <summary>
            /// There is no member for Over. The keyword always comes from Origin when copying, or
            /// from TdEmit when building from scratch.
            /// </summary>
            private BaseBuilder.Member<SqlWindowNameOrSpecification> nameOrSpecification;
            /// <summary>
            /// Constructor of the <see cref="TdWindowUDF.Builder" />.
            /// </summary>
            /// <param name="origin">Original object</param>
            public Builder(TdWindowUDF origin = null) : base(origin)
            {
                // When there is no origin, both members start unset. BuildImpl then needs them
                // set, or a missing-member exception follows.
                if (origin != null)
                {
                    function.Value = origin.Function;
                    nameOrSpecification.Value = origin.NameOrSpecification;
                }
            }


            public override Int32 TypeId
            {
                get { return TdConstants.WindowUDF; }
            }

            public SqlFunctionExpr Function
            {
                get
                {
                    return function.Value;
                }
                set
                {
                    // Null is rejected here, so a member can be cleared only by not setting it,
                    // never by assigning null.
                    function.SetValue(value ?? throw new ArgumentNullException("value", "Function value can't be null."), this);
                }
            }

            /// <summary>
            /// Method to get Function Builder.
            /// </summary>
            ///  <typeparam name="TNode">Member node type</typeparam>
            ///  <typeparam name="TBuilder">Type of member builder</typeparam>
            /// <param name="factory">Factory used to create missing builder</param>
            /// <returns>Gets the builder.</returns>
            public TBuilder GetFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlFunctionExpr
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This returns the existing child builder, or creates one through the factory and
                // stores it in the function member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlFunctionExpr, TNode, TBuilder>(factory, ref function);
            }

            /// <summary>
            /// Method to get Function Builder.
            /// </summary>
            /// <returns>Function Builder.</returns>
            public SqlFunctionExpr.Builder GetFunctionBuilder()
            {
                return this.GetFunctionBuilder<SqlFunctionExpr, SqlFunctionExpr.Builder>(SqlFunctionExpr.Factory);
            }

            /// <summary>
            /// Sets the node builder for the member Function.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member.</typeparam>
            /// <param name="builder">Builder of the member to set.</param>
            public void SetFunctionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFunctionExpr
            {
                function.SetBuilder(builder, this);
            }

            /// <summary>
            /// Provides access to the Function slot, encapsulated in a <see cref="MemberProxy"/> object.
            /// </summary>
            /// <returns>Member slot access.</returns>
            public MemberProxy<SqlFunctionExpr> GetFunctionSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's own member and not a copy.
                return CreateMemberProxy<Builder, SqlFunctionExpr>(this, builder => ref builder.function);
            }


            public SqlWindowNameOrSpecification NameOrSpecification
            {
                get
                {
                    return nameOrSpecification.Value;
                }
                set
                {
                    // This is rejected in the same way as Function, and null is never stored.
                    nameOrSpecification.SetValue(value ?? throw new ArgumentNullException("value", "NameOrSpecification value can't be null."), this);
                }
            }

            /// <summary>
            /// Method to get NameOrSpecification Builder.
            /// </summary>
            ///  <typeparam name="TNode">Member node type</typeparam>
            ///  <typeparam name="TBuilder">Type of member builder</typeparam>
            /// <param name="factory">Factory used to create missing builder</param>
            /// <returns>Gets the builder.</returns>
            public TBuilder GetNameOrSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlWindowNameOrSpecification
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlWindowNameOrSpecification, TNode, TBuilder>(factory, ref nameOrSpecification);
            }

            /// <summary>
            /// Method to get NameOrSpecification Builder.
            /// </summary>
            /// <returns>NameOrSpecification Builder.</returns>
            public SqlWindowNameOrSpecification.Builder GetNameOrSpecificationBuilder()
            {
                return this.GetNameOrSpecificationBuilder<SqlWindowNameOrSpecification, SqlWindowNameOrSpecification.Builder>(SqlWindowNameOrSpecification.Factory);
            }

            /// <summary>
            /// Sets the node builder for the member NameOrSpecification.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member.</typeparam>
            /// <param name="builder">Builder of the member to set.</param>
            public void SetNameOrSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWindowNameOrSpecification
            {
                nameOrSpecification.SetBuilder(builder, this);
            }

            /// <summary>
            /// Provides access to the NameOrSpecification slot, encapsulated in a <see cref="MemberProxy"/> object.
            /// </summary>
            /// <returns>Member slot access.</returns>
            public MemberProxy<SqlWindowNameOrSpecification> GetNameOrSpecificationSlot()
            {
                return CreateMemberProxy<Builder, SqlWindowNameOrSpecification>(this, builder => ref builder.nameOrSpecification);
            }
            /// <summary>
            /// Override of the Builder method that builds the corresponding AST node.
            /// </summary>
            /// <returns>The AST node.</returns>
            protected override TdWindowUDF BuildImpl()
            {
                // When there is an origin, the node is copied and keeps its Over keyword. Values
                // that are unset come back as null from GetValue, and Copy then falls back to the
                // origin's members.
                if (Origin != null)
                {
                    return Origin.Copy(function.GetValue(), nameOrSpecification.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // When there is no origin, TdEmit creates the OVER keyword. Any member that is
                    // still unset is expected to cause an ArgumentNullException here.
                    return TdEmit.Instance.WindowUDF(function.GetValue(), nameOrSpecification.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // The null-argument exception is turned into the builder's missing-member
                    // error, which names the member that was not set.
                    throw GetMissingMemberException(e);
                }
            }

        } // End of class TdWindowUDF.Builder

        /// <summary>
        /// Copies the structure.
        /// </summary>
        /// <param name="function">
        /// Value that will be set in the copy to Function member.
        /// If null the value of Function member in the original will be used.
        /// </param>
        /// <param name="nameOrSpecification">
        /// Value that will be set in the copy to NameOrSpecification member.
        /// If null the value of NameOrSpecification member in the original will be used.
        /// </param>
        /// <param name="trackerTokenSource">Copy tracker token source.</param>
        /// <returns>The copy of the subtree.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdWindowUDF Copy(SqlFunctionExpr function = null, SqlWindowNameOrSpecification nameOrSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means the original member is kept, so Copy() with no arguments gives
            // a structural copy. Over is always shared with the original.
            TdWindowUDF result = TdEmit.Instance.CreateWindowUDF(function ?? this.Function, this.Over, nameOrSpecification ?? this.NameOrSpecification);
            // Linking the copy to its source through the tracker token lets later passes map one
            // to the other.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children go through the replacer, including Over, unlike Copy.
            return TdEmit.Instance.CreateWindowUDF(ctx.Apply<SqlFunctionExpr>(this.Function), ctx.Apply<SqlKeyword>(this.Over), ctx.Apply<SqlWindowNameOrSpecification>(this.NameOrSpecification));
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

         /// <summary>
         /// This shared token is read in every constructor to trigger static initialization of the
         /// language services.
         /// </summary>
         private static readonly Nil InitToken = TdLanguageServices.InitToken;

    }
}
