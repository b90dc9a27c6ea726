/*
 * Defines an immutable syntax-tree node for a clause made of a VtKeyword, a name, a second keyword
 * and a parenthesized regex. It is checked for nulls on construction unless the Serializer or the
 * error paths create it. GetSlot, SlotCount and the Serializer all use the order Pattern, Name,
 * Aas, Regex. Copy and Replace rebuild the node through VtEmit.Instance. The nested Builder stores
 * Name and Regex in BaseBuilder.Member slots that can carry a node or a nested builder, and
 * BuildImpl resolves them before calling Copy on an origin or VtEmit.Instance.PatternClause.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;  
    
    public partial class VtPatternClause : VtCompound
    {
        /// <summary>
        /// MemberValidation runs in the initializer and either throws or returns true, so pattern
        /// always reaches the unvalidated constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtPatternClause(VtKeyword pattern, SqlName name, SqlKeyword aas, VtParenthesizedRegex regex)
            : this(
                MemberValidation(pattern, name, aas, regex) ? pattern : null, name, aas, regex, default(int))/* Non Interned & Non Terminal Version*/
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword pattern, SqlName name, SqlKeyword aas, VtParenthesizedRegex regex)
        {
            // Only the first null in the order Pattern, Name, Aas, Regex is named; with pattern
            // and name set but aas null, the exception names Aas even if regex is null too.
            var resultNameof = (pattern is null) ? "Pattern" : (name is null) ? "Name" : (aas is null) ? "Aas" : (regex is null) ? "Regex" : null;
            if (resultNameof != null)
                throw new ArgumentNullException(resultNameof, "VtPatternClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unvalidated overload from the internal
        /// four-member one; the Serializer calls it with 0, so no null check happens on this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtPatternClause(VtKeyword pattern, SqlName name, SqlKeyword aas, VtParenthesizedRegex regex, int __filler) : base(/*Token=*/0)
        {
            Pattern = pattern;
            Name = name;
            Aas = aas;
            Regex = regex;
        }
        
        /// <summary>
        /// Validates like the first constructor and also keeps the source location, building a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtPatternClause(VtKeyword pattern, SqlName name, SqlKeyword aas, VtParenthesizedRegex regex, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(pattern, name, aas, regex) ? pattern : null, name, aas, regex)/* Non Interned Version*/
        { }

        [ExcludeFromCodeCoverage]
        protected VtPatternClause(ref LocationInfo locationInfo, VtKeyword pattern, SqlName name, SqlKeyword aas, VtParenthesizedRegex regex) : base(ref locationInfo, isError: false)/* Non Interned Version*/
        {
            Pattern = pattern;
            Name = name;
            Aas = aas;
            Regex = regex;
        }

        /// <summary>
        /// No children are assigned here, so all four fields stay null whatever isError says.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtPatternClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text, as NodeFactory creates it; its children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtPatternClause(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal VtPatternClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected VtPatternClause(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.PatternClause; } }

        /// <summary>
        /// Indexes 0 to 3 map to Pattern, Name, Aas and Regex and must match SlotCount; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Pattern),
                1 => slot.Fill(Name),
                2 => slot.Fill(Aas),
                3 => slot.Fill(Regex),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        public readonly VtKeyword Pattern;
        public readonly SqlName Name;
        public readonly SqlKeyword Aas;
        public readonly VtParenthesizedRegex Regex;
        public const string NodeName = "PatternClause";

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<VtPatternClause, VtPatternClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only Name and Regex can be replaced. A null argument keeps the current child, and
        /// Pattern and Aas always come from this node, so Copy cannot clear any child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtPatternClause Copy(SqlName name = null, VtParenthesizedRegex regex = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var cloned = VtEmit.Instance.CreatePatternClause(
                Pattern,
                name == null ? Name : name,
                Aas,
                regex == null ? Regex : regex);
            TrackCopy(cloned, trackerTokenSource);
            return cloned;
        }

        /// <summary>
        /// Each child goes through the replacer context in slot order before a new node is emitted
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return VtEmit.Instance.CreatePatternClause(
                ctx.Apply(Pattern),
                ctx.Apply(Name),
                ctx.Apply(Aas),
                ctx.Apply(Regex));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Zenletia.Common.AST.Factory<VtPatternClause, VtPatternClause.Builder>
        {
            protected override VtPatternClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtPatternClause(ref location);
            }

            protected override VtPatternClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtPatternClause(text);
            }

            public override Builder CreateBuilder(VtPatternClause node)
            {
                return new VtPatternClause.Builder(node);
            }
        }

        /// <summary>
        /// Serialization delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<VtPatternClause>
        {
            private const long uniqueKey = 639276723730752001L;
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// The write order must match the read order in CreateObject, which hands the children
            /// to the unvalidated constructor with 0. A stored node is therefore rebuilt without
            /// MemberValidation.
            /// </summary>
            protected override void WriteChildren(VtPatternClause node, SerializerContext ctx)
            {
                ctx.Write(node.Pattern);
                ctx.Write(node.Name);
                ctx.Write(node.Aas);
                ctx.Write(node.Regex);
            }

            protected override VtPatternClause CreateObject(SerializerContext ctx)
            {
                return new VtPatternClause(
                    /*Pattern*/(VtKeyword)ctx.Read(),
                    /*Name*/(SqlName)ctx.Read(),
                    /*Aas*/(SqlKeyword)ctx.Read(),
                    /*Regex*/(VtParenthesizedRegex)ctx.Read(),
                    0);
            }

            /// <summary>
            /// Auto-Generated Constructor.
            /// </summary>
            public Serializer(){ }
        }

        /// <summary>
        /// Represents a builder for <see cref="VtPatternClause" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtPatternClause>
        {
            /// <summary>
            /// Each Member can carry a plain value and a nested builder. BuildImpl reads Regex as
            /// the built nested builder when one is attached, and otherwise as the stored value.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<VtParenthesizedRegex> regex;

            /// <summary>
            /// With an origin, the slots start from its Name and Regex, so an untouched builder
            /// reproduces those children.
            /// </summary>
            public Builder(VtPatternClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    regex.Value = origin.Regex;
                }

            }

            public override int TypeId { get { return VtConstants.PatternClause; } }
        
            public SqlName Name
            {
                get
                {
                    return name.Value;
                }

                // This setter throws on null whether or not there is an origin, so a null can
                // never be stored this way; SetValue also receives this builder.
                set
                {
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            /// <summary>
            /// Asks the given factory for a child builder of the requested node type and works on
            /// the name field by reference, so the slot itself is updated.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes this
            /// builder's name slot directly without capturing any state.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }
            public VtParenthesizedRegex Regex
            {
                get
                {
                    return regex.Value;
                }

                set
                {
                    regex.SetValue(value ?? throw new ArgumentNullException("value", "Regex value can't be null."), this);
                }
            }
            public TBuilder GetRegexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : VtParenthesizedRegex
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<VtParenthesizedRegex, TNode, TBuilder>(factory, ref regex);
            }

            /// <summary>
            /// Convenience overload that uses VtParenthesizedRegex's own factory.
            /// </summary>
            public VtParenthesizedRegex.Builder GetRegexBuilder()
            {
                return GetRegexBuilder(VtParenthesizedRegex.Factory);
            }

            public void SetRegexBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : VtParenthesizedRegex
            {
                // Attaches a nested builder to the regex slot; BuildImpl builds it later in place
                // of the stored value.
                regex.SetBuilder(builder, this);
            }

            public MemberProxy<VtParenthesizedRegex> GetRegexSlot()
            {
                // Same by-reference proxy as GetNameSlot, but over the regex slot.
                return CreateMemberProxy<Builder, VtParenthesizedRegex>(this, static builder => ref builder.regex);
            }

            /// <summary>
            /// A nested regex builder, if attached, is built now and takes precedence over the
            /// stored Regex value. With an origin, the results go to Copy, which keeps Pattern and
            /// Aas. Otherwise they go to VtEmit.Instance.PatternClause with the builder's comments,
            /// and an ArgumentNullException from it becomes the base builder's missing-member
            /// exception.
            /// </summary>
            protected override VtPatternClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        regex.Builder?.Build() ?? regex.Value,
                        CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.PatternClause(
                        name.GetValue(),
                        regex.Builder?.Build() ?? regex.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
