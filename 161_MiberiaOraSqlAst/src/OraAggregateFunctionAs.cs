/*
 * Represents an aggregate call: either a general function expression or a set function, plus an
 * optional alias. The internal constructors check that the chosen function is not null, then chain
 * to protected constructors that only assign the fields. The error-node constructors leave both
 * members at their defaults. Generic traversal reads the members through slots 0 and 1, and the
 * nested Serializer writes and reads them in that same order. The nested Builder collects members
 * and produces a node either by copying its origin or through OraEmit, which NodeFactory exposes
 * along with error nodes.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    ///<summary>
    ///Ast: OraAggregateFunctionAs
    ///Syntax: AggregateFunctionAs : SqlFunctionExpr | SqlGeneralSetFunction, OraAsAlias?
    ///Base Class: @OraCompound {@OraAggregateFunctionAs}
    ///Inherits: @OraAggregateFunctionAs
    ///Type ID: OraAggregateFunctionAs
    ///Node Name: AggregateFunctionAs
    /// </summary>
    public class OraAggregateFunctionAs : OraCompound
    {


        /// <summary>
        /// Holds exactly one of the two alternatives. Only the internal constructors reject a null
        /// Value; deserialized and error nodes bypass that check.
        /// </summary>
        public readonly Choice<SqlFunctionExpr, SqlGeneralSetFunction> Function;
        /// <summary>
        /// Optional and never validated, so a node with no alias is valid.
        /// </summary>
        public readonly Option<OraAsAlias> Aas;
        

        /// <summary>
        /// Returns true so it can sit inside a constructor-initializer ternary: it either throws or
        /// returns true, so the default branch of that ternary is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<SqlFunctionExpr, SqlGeneralSetFunction> function)
        {
            {
                string paramName;
                if (null != (paramName = (null == function.Value ? "Function" : null)))
                    throw new ArgumentNullException(paramName, "OraAggregateFunctionAs must not contain null members.");
            }
            return true;

        }
        /// <summary>
        /// The literal 0 selects the protected overload without location info, after validation has
        /// run.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAggregateFunctionAs(Choice<SqlFunctionExpr, SqlGeneralSetFunction> function, Option<OraAsAlias> aas) : this(MemberValidation(function) ? function : default, aas, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraAggregateFunctionAs(Choice<SqlFunctionExpr, SqlGeneralSetFunction> function, Option<OraAsAlias> aas, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(function) ? function : default, aas) { }

        /// <summary>
        /// The int parameter only makes this signature differ from the internal two-argument
        /// constructor; it performs no validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAggregateFunctionAs(Choice<SqlFunctionExpr, SqlGeneralSetFunction> function, Option<OraAsAlias> aas, int __filler) : base(0)
        {
            Function = function;
            Aas = aas;

        }

        /// <summary>
        /// Same as the filler overload but records source location; isError is false because real
        /// members are supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAggregateFunctionAs(ref LocationInfo locationInfo, Choice<SqlFunctionExpr, SqlGeneralSetFunction> function, Option<OraAsAlias> aas) : base(ref locationInfo, isError: false)
        {
            Function = function;
            Aas = aas;
        }


        /// <summary>
        /// Lets derived types decide the error flag, with members left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAggregateFunctionAs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal OraAggregateFunctionAs(Sequence<PlainAtom> text) : base(text)
        {
        }


        /// <summary>
        /// Error node at a location: Function and Aas stay default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAggregateFunctionAs(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAggregateFunctionAs(PlainAtom node) : base(node)
        {
        }

        public const string NodeName = "AggregateFunctionAs";


        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AggregateFunctionAs;
        /// <summary>
        /// The slot order (Function at 0, Aas at 1) must stay in step with SlotCount; any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return Function.Fill(ref slot);
            if (index == 1) return Aas.Fill(ref slot);

            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created lazily on first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAggregateFunctionAs, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returned as the serializer Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723780780279L;



        /// <summary>
        /// Properties:
        /// Function: function
        /// Aas: aas
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAggregateFunctionAs Copy(Choice<SqlFunctionExpr, SqlGeneralSetFunction> function = default(Choice<SqlFunctionExpr, SqlGeneralSetFunction>), Option<OraAsAlias>? aas = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice (Kind 0) means "keep the current Function". A null aas keeps the
            // current alias, while a supplied Option replaces it, even one without a value.
            var clone = OraEmit.Instance.CreateAggregateFunctionAs(function.Kind == 0 ? Function : function, aas.HasValue ? aas.Value : Aas);
            // Registers the clone against this node through the optional token source.
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through the replacer context before a fresh node is emitted,
            // so unchanged members come back as they were.
            return OraEmit.Instance.CreateAggregateFunctionAs(ctx.Apply(Function), ctx.Apply(Aas));
        }


        // Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraAggregateFunctionAs>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraAggregateFunctionAs node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Function first, then
                // Aas.
                node.Function.Serialize(ctx);
                node.Aas.Serialize(ctx);
            }

            protected override OraAggregateFunctionAs CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so a deserialized null Function is not
                // rejected here.
                return new OraAggregateFunctionAs(
                    Choice<SqlFunctionExpr, SqlGeneralSetFunction>.Read(ctx),
                     Option<OraAsAlias>.Read(ctx), default(int));
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAggregateFunctionAs>
        {
            /// <summary>
            /// When an origin is given, its members seed the builder. The alias is set only when
            /// present, so an absent alias leaves the member empty.
            /// </summary>
            public Builder(OraAggregateFunctionAs origin = null): base(origin)
            {
                if (null != origin)
                {
                    function = origin.Function;
                    if (origin.Aas.HasValue) aas.Value = origin.Aas.Value;
                }
            }

            public override int TypeId => OraConstants.AggregateFunctionAs;



            Choice<SqlFunctionExpr, SqlGeneralSetFunction> function;
            /// <summary>
            /// Created on demand from function. Setting Function drops it, so an explicitly set
            /// value wins over stale builder edits.
            /// </summary>
            ChoiceBuilder<SqlFunctionExpr, SqlGeneralSetFunction> functionBuilder;
            public ChoiceBuilder<SqlFunctionExpr, SqlGeneralSetFunction> FunctionBuilder
            {
                get { return functionBuilder ?? (functionBuilder = CreateChoiceBuilder(function)); }
            }
            public Choice<SqlFunctionExpr, SqlGeneralSetFunction> Function
            {
                get { return function; }
                // The null check applies only when there is no Origin. SetModified marks the
                // builder as changed.
                set { if (null == Origin && null == value.Value) throw new ArgumentNullException("value", "Function value can't be null."); function = value; SetModified(); functionBuilder = null; }
            }

            /// <summary>
            /// Holds either a plain alias value or a nested builder for it.
            /// </summary>
            Member<OraAsAlias> aas = default;

            public OraAsAlias Aas
            {
                get { return aas.Value; }
                set { aas.SetValue(value, this); }
            }

            public TBuilder GetAasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraAsAlias where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref aas);
            }
            public void SetAasBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraAsAlias
            {
                aas.SetBuilder(builder, this);
            }
            public MemberProxy<OraAsAlias> GetAasSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's aas field
                // in place.
                return CreateMemberProxy(this, (Builder builder) => ref builder.aas);
            }

            protected override OraAggregateFunctionAs BuildImpl()
            {
                if (null != Origin)
                {
                    var origin = Origin;
                    // Aas is always passed as an Option, so Copy never falls back to the origin's
                    // alias; the builder's own member, seeded from the origin, decides it. The
                    // built function is stored back into function.
                    return origin.Copy(null != functionBuilder ? function = functionBuilder.Build() : function, Option.New<OraAsAlias>(aas.Builder?.Build() ?? aas.Value), CopyTrackerToken);
                }

                try
                {
                    var md = OraEmit.Instance;
                    // Without an origin, the emitter constructs the node. A nested builder's
                    // result takes priority over a stored alias value.
                    return md.AggregateFunctionAs(null != functionBuilder ? function = functionBuilder.Build() : function, aas.Builder?.Build() ?? aas.Value);
                }
                catch (ArgumentNullException ane)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAggregateFunctionAs, Builder>
        {
            /// <summary>
            /// Error nodes come from either a location or raw text, and builders wrap an existing
            /// node as their origin.
            /// </summary>
            protected override OraAggregateFunctionAs CreateErrorNode(ref LocationInfo location)
            {
                return new OraAggregateFunctionAs(ref location);
            }
            protected override OraAggregateFunctionAs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAggregateFunctionAs(text);
            }
            public override Builder CreateBuilder(OraAggregateFunctionAs node)
            {
                return new Builder(node);
            }
        }
    }
}
