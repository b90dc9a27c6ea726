using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    ///   Represents a <see cref="PySyntaxTree"/> node for a group pattern delimited by <c>"("</c> and <c>")"</c>.
    /// </summary>
    public class PyGroupPattern : PyClosedPattern
    {
        /// <summary>
        ///   Contains the punctuator for the record delimiter <c>"("</c>.
        /// </summary>
        /// <remarks>
        /// The value of <see cref="Lpar"/> must not be null.
        /// </remarks>
        [Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly PyPunctuator Lpar;
        /// <summary>
        ///   Returns The representing <see cref="PyPattern"/> node.
        /// </summary>
        public readonly PyPattern Pattern;
        /// <summary>
        ///   Contains the punctuator for the record delimiter <c>")"</c>.
        /// </summary>
        /// <remarks>
        /// The value of <see cref="Rpar"/> must not be null.
        /// </remarks>
        [Zenletia.Common.AST.Compound.LastAttribute]
        public readonly PyPunctuator Rpar;
        /// <summary>
        ///   The name of the node type exposed by this class.
        /// </summary>
        /// <remarks>
        ///  This member is inteded for internal use only.
        /// </remarks>
        public const string NodeName = "GroupPattern";
        private static Factory394 factory;
        /// <summary>
        ///   Returns the node's name.
        /// </summary>
        /// <returns>
        ///   Returns <c>"GroupPattern"</c>.
        /// </returns>
        public override string GetName()
        {
            // The inner pattern's name is returned, so a group behaves like the pattern it wraps
            // wherever names are compared.
            return Pattern.GetName();
        }

        /// <summary>
        ///   Initializes a new instance of <see cref="PyGroupPattern"/> validating that no member is null.
        /// </summary>
        internal PyGroupPattern(PyPunctuator lpar, PyPattern pattern, PyPunctuator rpar) : this(MemberValidation(lpar, pattern, rpar) ? lpar : null, pattern, rpar, 0)
        {
        }
        private static bool MemberValidation(PyPunctuator lpar, PyPattern pattern, PyPunctuator rpar)
        {
            // Checks members in declaration order and reports only the first null one, so with
            // both Lpar and Rpar null the exception names Lpar.
            var nullMember = lpar == null ? nameof(Lpar) : pattern == null ? nameof(Pattern) : rpar == null ? nameof(Rpar) : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PyGroupPattern must not contain null members.");
            }

            return true;
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for binary serialization processes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected PyGroupPattern(PyPunctuator lpar, PyPattern pattern, PyPunctuator rpar, int __filler) : base(0)
        {
            Lpar = lpar;
            Pattern = pattern;
            Rpar = rpar;
        }

        /// <summary>
        ///   Initializes a new instance of <see cref="PyGroupPattern"/> at the given location validating that no member is null.
        /// </summary>
        internal PyGroupPattern(PyPunctuator lpar, PyPattern pattern, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, pattern, rpar) ? lpar : null, pattern, rpar)
        {
        }

        /// <summary>
        ///   Use this constructor if you are inheriting from <see cref="PyGroupPattern"/>
        ///   and deserializing a new instance of it
        /// </summary>
        protected PyGroupPattern(ref LocationInfo locationInfo, PyPunctuator lpar, PyPattern pattern, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Pattern = pattern;
            Rpar = rpar;
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for binary serialization processes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected PyGroupPattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for serialization purposes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected internal PyGroupPattern(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for serialization purposes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected internal PyGroupPattern(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Use this constructor if you are inheriting from <see cref="PyGroupPattern"/>
        /// and deserializing a new instance of it
        /// </summary>
        protected PyGroupPattern(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        ///   The node type id as specified in the grammar.
        /// </summary>
        protected override int AstType => PyConstants.GroupPattern;
        /// <summary>
        ///   A internal method that relates atoms with object slots based on index.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Lpar),
            1 => slot.Fill(Pattern),
            2 => slot.Fill(Rpar),
            _ => throw new ArgumentException("Index out of bounds"),
        };
        /// <summary>
        /// Must equal the number of non-throwing cases in GetSlot.
        /// </summary>
        protected override int SlotCount => 3;
        /// <summary>
        ///   The factory class of <see cref="PyGroupPattern"/> nodes.
        /// </summary>
        /// <remarks>
        ///   Use <see cref="PyGroupPattern.Factory"/> to create new builder instances.
        /// </remarks>
        public static Factory<PyGroupPattern, Builder> Factory => factory ?? (factory = new Factory394());

        /// <summary>
        ///   The unique key associated with this type to be used in binary serialization processes.
        /// </summary>
        private const long uniqueKey = 638309936253260760L;
        /// <summary>
        ///   Creates a copy of this instance replacing the specified members.
        /// </summary>
        public PyGroupPattern Copy(PyPattern pattern = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current Pattern", so Copy cannot clear the member.
            // The delimiters are always reused from this node.
            var result = PyEmit.Instance.CreateGroupPattern(Lpar, pattern ?? Pattern, Rpar);
            // Records the new node as a copy of this one so that later passes can relate the two.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// This member overrides the replace proccess in the tree for nested replacements
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, replacement is applied to the punctuators too, so a replacer can
            // substitute the parentheses themselves.
            return PyEmit.Instance.CreateGroupPattern(ctx.Apply(Lpar), ctx.Apply(Pattern), ctx.Apply(Rpar));
        }

        /// <summary>
        ///   The factory class of {see cref="GroupPattern"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory394 : Factory<PyGroupPattern, Builder>
        {
            protected override PyGroupPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyGroupPattern(ref location);
            }

            protected override PyGroupPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyGroupPattern(text);
            }

            /// <summary>
            ///   Creates a new pre-populated {see cref="Builder"/> instance as a copy of the specified node.
            /// </summary>
            public override Builder CreateBuilder(PyGroupPattern node) => new Builder(node);

        }

        /// <summary>
        ///   The serializer delegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyGroupPattern>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here is the on-disk layout for this node type; CreateObject depends
            /// on it.
            /// </summary>
            protected override void WriteChildren(PyGroupPattern node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.Pattern);
                ctx.Write(node.Rpar);
            }

            protected override PyGroupPattern CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads must stay in the same order as the writes in WriteChildren (Lpar, Pattern,
                // Rpar). Reordering either method corrupts every stored GroupPattern.
                return new PyGroupPattern((PyPunctuator)ctx.Read(), (PyPattern)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        ///   The builder class of {see cref="GroupPattern"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyGroupPattern>
        {
            private BaseBuilder.Member<PyPattern> pattern;

            /// <summary>
            ///   Creates a new builder, pre-populated from the given node when one is specified.
            /// </summary>
            public Builder(PyGroupPattern origin = null) : base(origin)
            {
                if (origin != null)
                {
                    pattern.Value = origin.Pattern;
                }
            }

            public override int TypeId => PyConstants.GroupPattern;
            public PyPattern Pattern
            {
                get { return pattern.Value; }
                set
                {
                    // Null is rejected at assignment so the error points at the caller rather than
                    // surfacing later inside Build.
                    pattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Pattern value can't be null."), this);
                }
            }
            /// <summary>
            ///   Returns a builder for inner parameter {see cref="Pattern"/>.
            /// </summary>
            /// <remarks>
            ///   Using this member prevents replacing the inner builder with a new compatible one given the builder factory.
            /// </remarks>
            /// <typeparam name="TNode">The compatible node type.</typeparam>
            /// <typeparam name="TBuilder">The compatible builder type.</typeparam>
            /// <param name="factory">An instance of a compatible builder factory.</param>
            public TBuilder GetPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyPattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Reuses an existing inner builder when one is compatible with the factory, so
                // edits made through an earlier call are not lost.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref pattern);
            }

            /// <summary>
            ///   Returns a builder for inner parameter {see cref="Pattern"/>.
            /// </summary>
            public PyPattern.Builder GetPatternBuilder() => GetPatternBuilder(PyPattern.Factory);
            /// <summary>
            ///   Replaces the inner builder of <see cref="Pattern"/> with a new one.
            /// </summary>
            public void SetPatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyPattern
            {
                // Once set, this builder takes precedence over Pattern when BuildImpl runs.
                pattern.SetBuilder(builder, this);
            }

            /// <summary>
            ///   Returns a proxy object to <see cref="Pattern"/>.
            /// </summary>
            /// <remarks>
            ///   A proxy is useful to replace a node member without the need for a new builder instance just to change a single member.
            /// </remarks>
            public MemberProxy<PyPattern> GetPatternSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyPattern>(this, static builder => ref builder.pattern);
            }
            /// <summary>
            ///   Builds a new instance of {see cref="GroupPattern"/> using this builder's current properties.
            /// </summary>
            protected override PyGroupPattern BuildImpl()
            {
                // When built from an existing node, Copy keeps that node's delimiters and copy
                // tracking. Otherwise a fresh node is emitted with new punctuators and this
                // builder's comments.
                if (Origin != null)
                {
                    // A pending inner builder wins over a plain value; the value is used only when
                    // no builder was requested.
                    return Origin.Copy(pattern: pattern.Builder?.Build() ?? pattern.Value, CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.GroupPattern(pattern.Builder?.Build() ?? pattern.Value, Comments) ;
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the emitter's null-argument failure into a builder-level
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    ///   Represents a <see cref="PySyntaxTree"/> node for a pattern guard given by <c>if</c>.
    /// </summary>
    public class PyGuard : PyCompound
    {
        /// <summary>
        ///   Contains the reserved keyword <c>"if"</c>.
        /// </summary>
        /// <remarks>
        /// The value of <see cref="If"/> must not be null.
        /// </remarks>
        public readonly PyKeyword If;
        /// <summary>
        ///   Returns The representing <see cref="PyNamedExpr"/> node.
        /// </summary>
        public readonly PyNamedExpr NamedExpr;
        /// <summary>
        ///   The name of the node type exposed by this class.
        /// </summary>
        /// <remarks>
        ///  This member is inteded for internal use only.
        /// </remarks>
        public const string NodeName = "Guard";
        private static Factory395 factory;
        /// <summary>
        ///   Returns the node's name.
        /// </summary>
        /// <returns>
        ///   Returns <c>"Guard"</c>.
        /// </returns>
        public override string GetName()
        {
            // The guard takes the name of its expression.
            return NamedExpr.GetName();
        }

        /// <summary>
        ///   Initializes a new instance of <see cref="PyGuard"/> validating that no member is null.
        /// </summary>
        internal PyGuard(PyKeyword @if, PyNamedExpr namedExpr) : this(MemberValidation(@if, namedExpr) ? @if : null, namedExpr, 0)
        {
        }
        private static bool MemberValidation(PyKeyword @if, PyNamedExpr namedExpr)
        {
            // Reports If before NamedExpr when both are null.
            var nullMember = @if == null ? nameof(If) : namedExpr == null ? nameof(NamedExpr) : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PyGuard must not contain null members.");
            }

            return true;
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for binary serialization processes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected PyGuard(PyKeyword @if, PyNamedExpr namedExpr, int __filler) : base(0)
        {
            If = @if;
            NamedExpr = namedExpr;
        }

        /// <summary>
        ///   Initializes a new instance of <see cref="PyGuard"/> at the given location validating that no member is null.
        /// </summary>
        internal PyGuard(PyKeyword @if, PyNamedExpr namedExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@if, namedExpr) ? @if : null, namedExpr)
        {
        }

        /// <summary>
        ///   Use this constructor if you are inheriting from <see cref="PyGuard"/>
        ///   and deserializing a new instance of it
        /// </summary>
        protected PyGuard(ref LocationInfo locationInfo, PyKeyword @if, PyNamedExpr namedExpr) : base(ref locationInfo, false)
        {
            If = @if;
            NamedExpr = namedExpr;
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for binary serialization processes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected PyGuard(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for serialization purposes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected internal PyGuard(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for serialization purposes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected internal PyGuard(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Use this constructor if you are inheriting from <see cref="PyGuard"/>
        /// and deserializing a new instance of it
        /// </summary>
        protected PyGuard(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        ///   The node type id as specified in the grammar.
        /// </summary>
        protected override int AstType => PyConstants.Guard;
        /// <summary>
        ///   A internal method that relates atoms with object slots based on index.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(If),
            1 => slot.Fill(NamedExpr),
            _ => throw new ArgumentException("Index out of bounds"),
        };
        protected override int SlotCount => 2;
        /// <summary>
        ///   The factory class of <see cref="PyGuard"/> nodes.
        /// </summary>
        /// <remarks>
        ///   Use <see cref="PyGuard.Factory"/> to create new builder instances.
        /// </remarks>
        public static Factory<PyGuard, Builder> Factory => factory ?? (factory = new Factory395());

        /// <summary>
        ///   The unique key associated with this type to be used in binary serialization processes.
        /// </summary>
        private const long uniqueKey = 638309936253261670L;
        /// <summary>
        ///   Creates a copy of this instance replacing the specified members.
        /// </summary>
        public PyGuard Copy(PyNamedExpr namedExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null namedExpr keeps the current expression, and the if keyword is always carried
            // over.
            var result = PyEmit.Instance.CreateGuard(If, namedExpr ?? NamedExpr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// This member overrides the replace proccess in the tree for nested replacements
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through the replacer as well, so it can be substituted along with
            // the expression.
            return PyEmit.Instance.CreateGuard(ctx.Apply(If), ctx.Apply(NamedExpr));
        }

        /// <summary>
        ///   The factory class of {see cref="Guard"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory395 : Factory<PyGuard, Builder>
        {
            protected override PyGuard CreateErrorNode(ref LocationInfo location)
            {
                return new PyGuard(ref location);
            }

            protected override PyGuard CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyGuard(text);
            }

            /// <summary>
            ///   Creates a new pre-populated {see cref="Builder"/> instance as a copy of the specified node.
            /// </summary>
            public override Builder CreateBuilder(PyGuard node) => new Builder(node);

        }

        /// <summary>
        ///   The serializer delegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyGuard>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyGuard node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.If);
                ctx.Write(node.NamedExpr);
            }

            protected override PyGuard CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The read order must match WriteChildren: keyword first, then the expression.
                return new PyGuard((PyKeyword)ctx.Read(), (PyNamedExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        ///   The builder class of {see cref="Guard"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyGuard>
        {
            private BaseBuilder.Member<PyNamedExpr> namedExpr;

            /// <summary>
            ///   Creates a new builder, pre-populated from the given node when one is specified.
            /// </summary>
            public Builder(PyGuard origin = null) : base(origin)
            {
                if (origin != null)
                {
                    namedExpr.Value = origin.NamedExpr;
                }
            }

            public override int TypeId => PyConstants.Guard;
            public PyNamedExpr NamedExpr
            {
                get { return namedExpr.Value; }
                set
                {
                    // A null assignment is rejected immediately rather than deferred to Build.
                    namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this);
                }
            }
            /// <summary>
            ///   Returns a builder for inner parameter {see cref="NamedExpr"/>.
            /// </summary>
            /// <remarks>
            ///   Using this member prevents replacing the inner builder with a new compatible one given the builder factory.
            /// </remarks>
            /// <typeparam name="TNode">The compatible node type.</typeparam>
            /// <typeparam name="TBuilder">The compatible builder type.</typeparam>
            /// <param name="factory">An instance of a compatible builder factory.</param>
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref namedExpr);
            }

            /// <summary>
            ///   Replaces the inner builder of <see cref="NamedExpr"/> with a new one.
            /// </summary>
            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr
            {
                namedExpr.SetBuilder(builder, this);
            }

            /// <summary>
            ///   Returns a proxy object to <see cref="NamedExpr"/>.
            /// </summary>
            /// <remarks>
            ///   A proxy is useful to replace a node member without the need for a new builder instance just to change a single member.
            /// </remarks>
            public MemberProxy<PyNamedExpr> GetNamedExprSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyNamedExpr>(this, static builder => ref builder.namedExpr);
            }
            /// <summary>
            ///   Builds a new instance of {see cref="Guard"/> using this builder's current properties.
            /// </summary>
            protected override PyGuard BuildImpl()
            {
                if (Origin != null)
                {
                    // The copy path keeps the original keyword and copy tracking.
                    return Origin.Copy(namedExpr: namedExpr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the keyword is produced by the emitter, and this
                    // builder's comments are attached.
                    return PyEmit.Instance.Guard( namedExpr.GetValue(), Comments) ;
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    ///   Represents a <see cref="PySyntaxTree"/> node for an literal items pattern in the form of <c>{key:pattern, ..., **rest}</c>.
    /// </summary>
    public class PyItemsPattern : PyCompound
    {
        /// <summary>
        ///   Returns The representing list of <see cref="PyKeyValuePattern"/> and <c>","</c> punctuator nodes.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> KeyValuePatterns;
        /// <summary>
        ///   The name of the node type exposed by this class.
        /// </summary>
        /// <remarks>
        ///  This member is inteded for internal use only.
        /// </remarks>
        public const string NodeName = "ItemsPattern";
        private static Factory396 factory;
        /// <summary>
        ///   Returns the node's name.
        /// </summary>
        /// <returns>
        ///   Returns <c>"ItemsPattern"</c>.
        /// </returns>
        public override string GetName()
        {
            // Returns null when the sequence is empty, because FirstOrDefault yields null and the
            // conditional access stops there.
            return KeyValuePatterns.FirstOrDefault()?.GetName();
        }

        /// <summary>
        ///   Initializes a new instance of <see cref="PyItemsPattern"/> validating that no member is null.
        /// </summary>
        internal PyItemsPattern(Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> keyValuePatterns) : this(MemberValidation(keyValuePatterns) ? keyValuePatterns : null, 0)
        {
        }
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> keyValuePatterns)
        {
            // Only a null sequence is rejected. An empty sequence is accepted, so `{}` is a valid
            // items pattern.
            var nullMember = keyValuePatterns == null ? nameof(KeyValuePatterns) : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PyItemsPattern must not contain null members.");
            }

            return true;
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for binary serialization processes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected PyItemsPattern(Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> keyValuePatterns, int __filler) : base(0)
        {
            KeyValuePatterns = keyValuePatterns;
        }

        /// <summary>
        ///   Initializes a new instance of <see cref="PyItemsPattern"/> at the given location validating that no member is null.
        /// </summary>
        internal PyItemsPattern(Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> keyValuePatterns, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyValuePatterns) ? keyValuePatterns : null)
        {
        }

        /// <summary>
        ///   Use this constructor if you are inheriting from <see cref="PyItemsPattern"/>
        ///   and deserializing a new instance of it
        /// </summary>
        protected PyItemsPattern(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> keyValuePatterns) : base(ref locationInfo, false)
        {
            KeyValuePatterns = keyValuePatterns;
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for binary serialization processes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected PyItemsPattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for serialization purposes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected internal PyItemsPattern(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        ///   Do not use this constructor. It is intended used only for serialization purposes.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected internal PyItemsPattern(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Use this constructor if you are inheriting from <see cref="PyItemsPattern"/>
        /// and deserializing a new instance of it
        /// </summary>
        protected PyItemsPattern(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        ///   The node type id as specified in the grammar.
        /// </summary>
        protected override int AstType => PyConstants.ItemsPattern;
        /// <summary>
        ///   A internal method that relates atoms with object slots based on index.
        /// </summary>
        /// <remarks>
        ///   This member is intended for internal use only.
        /// </remarks>
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => KeyValuePatterns.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };
        protected override int SlotCount => 1;
        /// <summary>
        ///   The factory class of <see cref="PyItemsPattern"/> nodes.
        /// </summary>
        /// <remarks>
        ///   Use <see cref="PyItemsPattern.Factory"/> to create new builder instances.
        /// </remarks>
        public static Factory<PyItemsPattern, Builder> Factory => factory ?? (factory = new Factory396());

        /// <summary>
        ///   The unique key associated with this type to be used in binary serialization processes.
        /// </summary>
        private const long uniqueKey = 638309936253262520L;
        /// <summary>
        ///   Creates a copy of this instance replacing the specified members.
        /// </summary>
        public PyItemsPattern Copy(Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> keyValuePatterns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence, so Copy cannot replace it with nothing.
            var result = PyEmit.Instance.CreateItemsPattern(keyValuePatterns ?? KeyValuePatterns);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// This member overrides the replace proccess in the tree for nested replacements
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateItemsPattern(ctx.Apply<PyKeyValuePattern, PyComma>(KeyValuePatterns));
        }

        /// <summary>
        ///   The factory class of {see cref="ItemsPattern"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory396 : Factory<PyItemsPattern, Builder>
        {
            protected override PyItemsPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyItemsPattern(ref location);
            }

            protected override PyItemsPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyItemsPattern(text);
            }

            /// <summary>
            ///   Creates a new pre-populated {see cref="Builder"/> instance as a copy of the specified node.
            /// </summary>
            public override Builder CreateBuilder(PyItemsPattern node) => new Builder(node);

        }

        /// <summary>
        ///   The serializer delegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyItemsPattern>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyItemsPattern node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The sequence serializes itself, commas included. CreateObject must read it back
                // with the matching Sequence.Read.
                node.KeyValuePatterns.Serialize(ctx);
            }

            protected override PyItemsPattern CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyItemsPattern(Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        ///   The builder class of {see cref="ItemsPattern"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyItemsPattern>
        {
            private Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> keyValuePatterns;
            private SequenceBuilder<PyKeyValuePattern, PyComma> keyValuePatternsBuilder;

            /// <summary>
            ///   Creates a new builder, pre-populated from the given node when one is specified.
            /// </summary>
            public Builder(PyItemsPattern origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyValuePatterns = origin.KeyValuePatterns;
                }
            }

            public override int TypeId => PyConstants.ItemsPattern;
            /// <summary>
            /// Created lazily from the sequence current at first access. From then on its Build
            /// result takes precedence over the plain KeyValuePatterns value.
            /// </summary>
            public SequenceBuilder<PyKeyValuePattern, PyComma> KeyValuePatternsBuilder {get { return keyValuePatternsBuilder ?? (keyValuePatternsBuilder = CreateSequenceBuilder(keyValuePatterns)); }}
            public Zenletia.Common.AST.Sequence<PyKeyValuePattern, PyComma> KeyValuePatterns
            {
                get { return keyValuePatterns; }
                set
                {
                    // Assigning a sequence discards any pending sequence builder, so edits made
                    // through an earlier KeyValuePatternsBuilder are dropped in favour of this
                    // value.
                    keyValuePatterns = value;
                    // Marks the builder dirty; this assignment does not go through a Member
                    // wrapper that would do so.
                    SetModified();
                    keyValuePatternsBuilder = null;
                }
            }

            /// <summary>
            ///   Builds a new instance of {see cref="ItemsPattern"/> using this builder's current properties.
            /// </summary>
            protected override PyItemsPattern BuildImpl()
            {
                if (Origin != null)
                {
                    // A pending sequence builder overrides the stored sequence.
                    return Origin.Copy(keyValuePatterns: keyValuePatternsBuilder?.Build() ?? keyValuePatterns, CopyTrackerToken);
                }
                try
                {
                    // No comments are passed here, unlike the group and guard builders.
                    return PyEmit.Instance.ItemsPattern( keyValuePatternsBuilder?.Build() ?? keyValuePatterns) ;
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
