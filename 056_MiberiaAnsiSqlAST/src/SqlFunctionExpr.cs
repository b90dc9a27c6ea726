/*
 * Represents a SQL function call as an AST node made of a name expression and an argument list,
 * and lets later stages read its name and arguments for reporting, lineage and visitors. Eval
 * attempts a partial constant evaluation of a few string functions (CONCAT, QUOTE_LITERAL, CHR,
 * REPLACE), passing each step to the evaluation context and returning Unresolvable for any other
 * function or argument shape. Nodes are created in three ways: by building, by parsing with
 * location info, or as error nodes. The build and parse constructors first run MemberValidation,
 * so a null child throws before any field is set. Copying, child replacement, serialization and
 * the nested Builder all produce new nodes through SqlEmit or the constructors, and always handle
 * the children in the same order: Name, then ArgumentList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    [Category("Functions & Expressions", true)]
    public class SqlFunctionExpr : SqlExpr, IDynamicGrammarElement, ISqlNodeWithSignatureCall, IArgumentListOperand
    {
        /// <summary>
        /// Any SqlExpr is accepted here, not only a name node, so GetName and GetGrammarElement
        /// have to cope with a Name that implements neither name interface.
        /// </summary>
        public readonly SqlExpr Name;
        public readonly SqlArgumentList ArgumentList;

        public const string NodeName = "FunctionExpr";

        // Builder-related code

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723485866608L;

        public override bool IsValueCall => true;

        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            // The visitor gets the resolved full name, or an empty string when no name can be
            // resolved, along with the arguments without GetExpr unwrapping.
            return visitor.Call(GetNodeName(), GetArguments());
        }

        /// <summary>
        /// A call binds as tightly as a unary operator, so the printer need not wrap it in
        /// parentheses next to weaker operators.
        /// </summary>
        protected internal override Precedence Precedence { get => Precedence.Unary; }

        // IDynamicGrammarElement.GetGrammarElement implementation.
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if (Name is ISqlName funcName)
            {
                // The full name is upper-cased with the invariant culture, so "my_schema.fn" and
                // "MY_SCHEMA.FN" report as the same grammar element.
                return funcName.GetName(NameFormat.Fullname).ToUpperInvariant();
            }
            else
            {
                // Used as a fixed placeholder when Name does not implement ISqlName, such as a
                // computed expression in the name position.
                return "<SqlFunctionExpr-UNKNOWN>";
            }
        }

        /// <summary>
        /// IDynamicGrammarElement.GetParameterExpressions implementation
        /// Returns those expressions that will be at the service param level when reporting.
        ///
        /// For SqlFunctionExpr, this is the entire ArgumentList. Parameters.
        /// </summary>
        /// <returns>IEnumerable collection of the arguments</returns>
        public IEnumerable<IParameterExpression> GetParameterExpressions()
        {
            // Returns the argument entries as stored. Unlike the Eval helpers, it does not unwrap
            // them with GetExpr.
            return ArgumentList.Arguments;
        }

        public ISqlName GetName()
        {
            // A named element's own name takes priority. Otherwise Name itself is used if it is an
            // ISqlName, and the result is null if it is neither.
            return (Name as ISqlNamedElement)?.GetName() ?? Name as ISqlName;
        }

        public IEnumerable<ICompound> GetSkippedChildrenOnLineage()
        {
            // Only the Name child is yielded; the arguments are not listed as skipped children.
            yield return Name;
        }

        /// <summary>
        /// An empty string stands in for a missing name, so every function comparison in Eval fails
        /// and the result is Unresolvable.
        /// </summary>
        public string GetNodeName() => GetName()?.GetName(NameFormat.Fullname) ?? string.Empty;

        public IEnumerable<SqlExpr> GetArguments() => ArgumentList.Arguments;
        
        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            // All of the name checks below use OrdinalIgnoreCase, so "concat", "Concat" and
            // "CONCAT" take the same branch.
            var functionName = GetNodeName();

            // CONCAT('''', _tmp.name, '''') -> '<_tmp.name>'
            // Every operand is evaluated and the results are concatenated
            // in order; operands that can't be evaluated are unresolvable.
            if (functionName.Equals("CONCAT", StringComparison.OrdinalIgnoreCase))
            {
                return EvalConcat(context);
            }

            // quote_literal(x) -> x wrapped in '
            if (functionName.Equals("QUOTE_LITERAL", StringComparison.OrdinalIgnoreCase))
            {
                return EvalQuoteLiteral(context);
            }

            // chr(39) -> '
            // The single-quote literal
            if (functionName.Equals("CHR", StringComparison.OrdinalIgnoreCase))
            {
                return EvalChr(context);
            }

            // replace(x, find, repl) -> x with the literal-substring
            // replaced by the literal, e.g.
            //   REPLACE(query, 'EXECUTE PROCEDURE ', 'CALL ')
            // We can only resolve when the subject arg is a name and
            // both other args are literals; for any other shape we
            // bail with Unresolvable rather than guess.
            if (functionName.Equals("REPLACE", StringComparison.OrdinalIgnoreCase))
            {
                return EvalReplace(context);
            }
            // Any function not listed above is left unevaluated.
            return context.Unresolvable();
        }

        private IExpressionEvalResult EvalReplace(IExpressionEvaluationContext context)
        {
            // Each argument is unwrapped with GetExpr, so the type tests below look at the inner
            // expression.
            var args = GetArgumentExpressions();
            if (args.Count != 3)
            {
                return context.Unresolvable();
            }
            // The subject must be a name, and both the search text and the replacement must be
            // literals with a non-null Literal. Their raw Literal.Text is passed to the context
            // unchanged.
            if (args[0] is not ISqlName subject
                || args[1] is not SqlLiteralExpr find || find.Literal is null
                || args[2] is not SqlLiteralExpr replacement || replacement.Literal is null)
            {
                return context.Unresolvable();
            }
            return context.Replace(subject, find.Literal.Text, replacement.Literal.Text);
        }

        private IExpressionEvalResult EvalConcat(IExpressionEvaluationContext context)
        {
            var args = GetArgumentExpressions();
            // A call with zero or one argument is Unresolvable, so CONCAT(x) is not evaluated even
            // though it has a single operand.
            if (args.Count < 2)
            {
                return context.Unresolvable();
            }

            // An operand that cannot be evaluated becomes Unresolvable instead of stopping the
            // loop. How that result spreads is left to context.Concat.
            IExpressionEvalResult combined =
                args[0] is ISqlEvaluableExpression e0 ? e0.Eval(context) : context.Unresolvable();
            for (var i = 1; i < args.Count; i++)
            {
                var next =
                    args[i] is ISqlEvaluableExpression e
                    ? e.Eval(context)
                    : context.Unresolvable();
                // The fold runs left to right, so CONCAT(a, b, c) evaluates as Concat(Concat(a,
                // b), c).
                combined = context.Concat(combined, next);
            }
            return combined;
        }

        private IExpressionEvalResult EvalQuoteLiteral(IExpressionEvaluationContext context)
        {
            var args = GetArgumentExpressions();
            if (args.Count != 1)
            {
                return context.Unresolvable();
            }
            var inner =
                args[0] is ISqlEvaluableExpression e ? e.Eval(context) : context.Unresolvable();
            // The inner result is wrapped as Concat(Concat("'", inner), "'"). An inner value of
            // abc gives 'abc'. Quotes already inside the inner value are passed through as they
            // are.
            return context.Concat(
                context.Concat(context.FromLiteral("'"), inner), context.FromLiteral("'"));
        }

        private IExpressionEvalResult EvalChr(IExpressionEvaluationContext context)
        {
            var args = GetArgumentExpressions();
            if (args.Count != 1)
            {
                return context.Unresolvable();
            }
            // chr(K) where K is the ASCII code. Only chr(39)
            // (single quote) is resolved.
            if (args[0] is not SqlLiteralExpr literal || literal.Literal is null)
            {
                return context.Unresolvable();
            }
            // int.TryParse allows surrounding whitespace and leading zeros, so literal text such
            // as "039" parses to 39 and is accepted. Text such as "39.0" fails and gives
            // Unresolvable.
            if (!int.TryParse(literal.Literal.Text, out var code))
            {
                return context.Unresolvable();
            }
            // Every code other than 39 is Unresolvable, even a valid ASCII value such as 65.
            if (code != 39)
            {
                return context.Unresolvable();
            }
            return context.FromLiteral("'");
        }

        private List<SqlExpr> GetArgumentExpressions()
        {
            // A new list is built on each call, so callers can index into it without changing
            // ArgumentList.
            var list = new List<SqlExpr>();
            foreach (var arg in ArgumentList.Arguments)
            {
                list.Add(arg.GetExpr());
            }
            return list;
        }

        public IEnumerable<IPredicateOperand> GetListArguments()
        {
            // Gives the same sequence as GetArguments, typed as predicate operands for
            // argument-list predicates.
            return GetArguments();
        }

        /// <summary>
        /// The check uses the resolved full name, so a function whose name cannot be resolved never
        /// matches.
        /// </summary>
        public bool IsNullCoalescing => SqlNullCoalescingFunctions.Matches(GetNodeName());

        /// <summary>
        /// True when this is a SQL case-folding function, i.e. one that
        /// case-folds its operand.
        /// </summary>
        public bool IsCaseFolding => SqlCaseFoldingFunctions.Matches(GetNodeName());

        [ExcludeFromCodeCoverage]
        public SqlFunctionExpr Copy(
            SqlExpr? name = null,
            SqlArgumentList? argumentList = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null argument keeps this node's current child, so Copy() with no arguments gives a
            // node with the same Name and ArgumentList.
            return CopyFunctionExpr(name, argumentList, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual SqlFunctionExpr CopyFunctionExpr(
            SqlExpr? name,
            SqlArgumentList? argumentList,
            ICopyTrackerTokenSource trackerTokenSource
        )
        {
            // The copy is created through SqlEmit and not the constructors. TrackCopy then links
            // it to this node using the given token source.
            var copyInstance = SqlEmit.Instance.CreateFunctionExpr(
                name ?? Name,
                argumentList ?? ArgumentList
            );
            TrackCopy(copyInstance, trackerTokenSource);
            return copyInstance;
        }

        // Constructor "for building". Gets used typically from node Factories (and sometimes from Builders)
        // when constructing an AST from scratch, rather than by parsing SQL tokens.
        // Can leverage `SqlEmit.Instance.CreateFunctionExpr(...)` rather than calling this constructor explicitly.
        [ExcludeFromCodeCoverage]
        internal SqlFunctionExpr(SqlExpr name, SqlArgumentList argumentList)
            : this(
                MemberValidation(name, argumentList) ? name : null,
                argumentList,
                0
            ) { }

        // Throws an exception for null members.
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr name, SqlArgumentList argumentList)
        {
            // Name is checked first, so if both children are null the exception names "Name".
            string? nullMember =
                name == null ? "Name"
                : argumentList == null ? "ArgumentList"
                : null;

            if (nullMember is not null)
                throw new ArgumentNullException(
                    nullMember,
                    $"SqlFunctionExpr must not contain null members."
                );

            // The method only returns true. Its job is to run inside the constructor-chaining
            // ternary, so validation happens before the protected constructor stores anything.
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this constructor a different signature from the internal
        /// two-argument build constructor. Calling it skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFunctionExpr(SqlExpr name, SqlArgumentList argumentList, int __filler)
            : base(0)
        {
            // This constructor is for building a new node.
            Name = name;
            // Both children are stored without null checks here; the public build path has already
            // validated them.
            ArgumentList = argumentList;
        }

        // Constructor "for parsing". Used by parser code to build an AST from a SQL "script".
        [ExcludeFromCodeCoverage]
        internal SqlFunctionExpr(
            SqlExpr name,
            SqlArgumentList argumentList,
            ref LocationInfo locationInfo
        )
            : this(ref locationInfo, MemberValidation(name, argumentList) ? name : null, argumentList)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFunctionExpr(
            ref LocationInfo locationInfo,
            SqlExpr name,
            SqlArgumentList argumentList
        )
            : base(ref locationInfo, false)
        {
            // This constructor is for parsing nodes from SQL.
            Name = name;
            // Same as the build path, but base receives the parsed location information and marks
            // the node as not an error.
            ArgumentList = argumentList;
        }

        /// <summary>
        /// This constructor and the error-node constructors below leave Name and ArgumentList null,
        /// so code that reads them from an error node must expect null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFunctionExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Creates an error node from raw text, used by NodeFactory when parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlFunctionExpr(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Creates an error node carrying only location information, marked with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlFunctionExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected SqlFunctionExpr(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FunctionExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Name and slot 1 is ArgumentList, which matches SlotCount of 2. Any other
            // index throws.
            if (index == 0)
                return slot.Fill(Name);
            if (index == 1)
                return slot.Fill(ArgumentList);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public new static Factory<SqlFunctionExpr, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children are rewritten by the replacer, and a new node is created from the
            // results through SqlEmit.
            return SqlEmit.Instance.CreateFunctionExpr(
                ctx.Apply(Name),
                ctx.Apply(ArgumentList)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlFunctionExpr, Builder>
        {
            protected override SqlFunctionExpr CreateErrorNode(ref LocationInfo location)
            {
                // Both CreateErrorNode overloads use the error constructors, so the nodes they
                // return have no children.
                return new SqlFunctionExpr(ref location);
            }

            protected override SqlFunctionExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFunctionExpr(text);
            }

            public override Builder CreateBuilder(SqlFunctionExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlFunctionExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlFunctionExpr node, SerializerContext ctx)
            {
                // The write order, Name then ArgumentList, must match the read order in
                // CreateObject, or the casts there will fail.
                ctx.Write(node.Name);
                ctx.Write(node.ArgumentList);
            }

            protected override SqlFunctionExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialization bypasses MemberValidation.
                return new SqlFunctionExpr(
                    (SqlExpr)ctx.Read(),
                    (SqlArgumentList)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlFunctionExpr>
        {
            private Member<SqlExpr> name;
            private Member<SqlArgumentList> argumentList;

            public Builder(SqlFunctionExpr? origin = null)
                : base(origin)
            {
                // When an origin is given, the members are seeded from its children, so building
                // without changes gives a copy of it.
                if (origin is not null)
                {
                    name.Value = origin.Name;
                    argumentList.Value = origin.ArgumentList;
                }
            }

            public override int TypeId => SqlConstants.FunctionExpr;

            public SqlExpr Name
            {
                get { return name.Value; }
                set
                {
                    // Null is rejected at assignment time, so a missing Name appears when it is
                    // set and not only at build time.
                    name.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value),
                            $"Name value can't be null."),
                        this
                    );
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gives a nested builder for the Name member through the given factory, which
                // makes edits to the child build into this node.
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetNameSlot()
            {
                // The proxy points to the builder's name field by reference, so writing through it
                // changes this builder's member.
                return CreateMemberProxy(this, b => ref b.name);
            }
            public SqlArgumentList ArgumentList
            {
                get { return argumentList.Value; }
                set
                {
                    argumentList.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value),
                            $"ArgumentList value can't be null."),
                        this
                    );
                }
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref argumentList);
            }

            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                // A shortcut that uses SqlArgumentList's own factory.
                return GetArgumentListBuilder(SqlArgumentList.Factory);
            }
            
            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
            {
                argumentList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                return CreateMemberProxy(this, b => ref b.argumentList);
            }

            protected override SqlFunctionExpr BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so the copy is tracked with
                // CopyTrackerToken. A pending argument-list builder takes priority over the stored
                // value.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        argumentList.Builder?.Build() ?? argumentList.Value,
                        CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.FunctionExpr(
                            name.GetValue(),
                            argumentList.Builder?.Build() ?? argumentList.Value
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        // The ArgumentNullException from a missing member is turned into the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
