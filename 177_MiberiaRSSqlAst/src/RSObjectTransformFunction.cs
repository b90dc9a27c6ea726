/*
 * Represents an OBJECT_TRANSFORM call as an immutable syntax node. The node holds the keyword,
 * both parentheses, the input expression, and optional KEEP and SET keywords, each followed by a
 * comma-separated field list. The internal constructors check every required member for null and
 * then hand off to protected constructors that only store fields; the error-node constructors
 * leave members unset. GetSlot, Replace, Copy and the serializer all visit the members in the same
 * order: keyword, lpar, input, Keep, KeepValues, Set, SetValues, rpar. New nodes are made through
 * RSEmit, and the nested Builder either copies an origin node or emits a fresh one.
 */
namespace Miberia.RS.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Object transform function: OBJECT_TRANSFORM(input [KEEP field [, field]...] [SET field [, field]...])
    /// </summary>
    public class RSObjectTransformFunction : SqlExpr, IRSAst
    {
        public const string NodeName = "ObjectTransformFunction";

        /// <summary>
        /// The static constructor assigns this from RSLanguageServices.InitToken, so building any
        /// node first touches RSLanguageServices; each instance constructor also reads it into a
        /// discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Left null until the Factory property is first read, then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key, identifying this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723832994707L;

        /// <summary>
        /// The OBJECT_TRANSFORM keyword.
        /// </summary>
        public readonly RSKeyword ObjectTransform;
        /// <summary>
        /// The left parenthesis.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The input expression.
        /// </summary>
        public readonly SqlExpr Input;
        /// <summary>
        /// Optional KEEP keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Keep;
        /// <summary>
        /// The field names after KEEP keyword.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> KeepValues;
        /// <summary>
        /// Optional SET keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Set;
        /// <summary>
        /// The field names after SET keyword.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> SetValues;
        /// <summary>
        /// The right parenthesis.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// The node is closed by its own parentheses, so it is treated as a primary expression when
        /// deciding precedence.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        static RSObjectTransformFunction()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check happens
        /// before any field is stored. It either throws or returns true, so objectTransform always
        /// passes through unchanged; the trailing 0 only picks the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSObjectTransformFunction(RSKeyword objectTransform, SqlPunctuator lpar, SqlExpr input, Option<SqlKeyword> keep, Sequence<SqlExpr, SqlComma> keepValues, Option<SqlKeyword> set, Sequence<SqlExpr, SqlComma> setValues, SqlPunctuator rpar) :
            this
            (
                MemberValidation(objectTransform, lpar, input, keepValues, setValues, rpar) ? objectTransform : null,
                lpar,
                input,
                keep,
                keepValues,
                set,
                setValues,
                rpar,
                0
            )
        {
        }

        /// <summary>
        /// Checks required members in parameter order and reports only the first null by name. For
        /// example, if both lpar and rpar are null, the ArgumentNullException names "Lpar". Keep
        /// and Set are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(RSKeyword objectTransform, SqlPunctuator lpar, SqlExpr input, Sequence<SqlExpr, SqlComma> keepValues, Sequence<SqlExpr, SqlComma> setValues, SqlPunctuator rpar)
        {
            string memberName =
                objectTransform == null ? "ObjectTransform" :
                lpar == null ? "Lpar" :
                input == null ? "Input" :
                keepValues == null ? "KeepValues" :
                setValues == null ? "SetValues" :
                rpar == null ? "Rpar" :
                null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "RSObjectTransformFunction must not contain null members.");
            }

            // Returns true only so the call can sit inside a conditional expression in the
            // constructor initializers.
            return true; 
        }

        /// <summary>
        /// Stores members as given, without null validation. The serializer's CreateObject reaches
        /// this overload through filler: 0, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSObjectTransformFunction(RSKeyword objectTransform, SqlPunctuator lpar, SqlExpr input, Option<SqlKeyword> keep, Sequence<SqlExpr, SqlComma> keepValues, Option<SqlKeyword> set, Sequence<SqlExpr, SqlComma> setValues, SqlPunctuator rpar, int filler) : 
            base(0)
        {
            _ = InitToken;
            ObjectTransform = objectTransform;
            Lpar = lpar;
            Input = input;
            Keep = keep;
            KeepValues = keepValues;
            Set = set;
            SetValues = setValues;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation path as the other internal constructor, but it also carries the source
        /// location through to the location-aware protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSObjectTransformFunction(RSKeyword objectTransform, SqlPunctuator lpar, SqlExpr input, Option<SqlKeyword> keep, Sequence<SqlExpr, SqlComma> keepValues, Option<SqlKeyword> set, Sequence<SqlExpr, SqlComma> setValues, SqlPunctuator rpar, ref LocationInfo locationInfo) :
            this
            (
                ref locationInfo,
                MemberValidation(objectTransform, lpar, input, keepValues, setValues, rpar) ? objectTransform : null,
                lpar,
                input,
                keep,
                keepValues,
                set,
                setValues,
                rpar
            )
        {
        }

        /// <summary>
        /// Passes false to the base so a node built from real members is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSObjectTransformFunction(ref LocationInfo locationInfo, RSKeyword objectTransform, SqlPunctuator lpar, SqlExpr input, Option<SqlKeyword> keep, Sequence<SqlExpr, SqlComma> keepValues, Option<SqlKeyword> set, Sequence<SqlExpr, SqlComma> setValues, SqlPunctuator rpar) : 
            base(ref locationInfo, false)
        {
            _ = InitToken;
            ObjectTransform = objectTransform;
            Lpar = lpar;
            Input = input;
            Keep = keep;
            KeepValues = keepValues;
            Set = set;
            SetValues = setValues;
            Rpar = rpar;
        }

        /// <summary>
        /// Lets derived types choose the error flag directly; every member field stays at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSObjectTransformFunction(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text atoms with no structured members. NodeFactory uses it for
        /// the text form of an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSObjectTransformFunction(Zenletia.Common.AST.Sequence<PlainAtom> text) 
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node at a location with all members unset; NodeFactory.CreateErrorNode
        /// uses it for the location form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSObjectTransformFunction(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom; no member fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSObjectTransformFunction(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.ObjectTransformFunction;

        /// <summary>
        /// Exposes the children by index 0 to 7, matching SlotCount of 8. The option and sequence
        /// members fill the slot themselves because they may be empty. Any other index, such as 8
        /// or -1, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ObjectTransform);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Input);
                case 3: return Keep.Fill(ref slot);
                case 4: return KeepValues.Fill(ref slot);
                case 5: return Set.Fill(ref slot);
                case 6: return SetValues.Fill(ref slot);
                case 7: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Creates the NodeFactory on first access and stores it in the static field for later
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSObjectTransformFunction, RSObjectTransformFunction.Builder> Factory => factory = factory ?? new NodeFactory();

        /// <summary>
        /// A null argument keeps the current member. For keep and set, true inserts the standard
        /// keyword, false gives Option.Empty, and null keeps the existing token. For example,
        /// Copy(keep: false) drops KEEP but leaves KeepValues unchanged unless a new list is also
        /// passed. The keyword and both parentheses are always reused, and Input cannot be cleared
        /// because null means keep it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSObjectTransformFunction Copy(SqlExpr input = null, bool? keep = default, Sequence<SqlExpr, SqlComma> keepValues = null, bool? set = default, Sequence<SqlExpr, SqlComma> setValues = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = 
                RSEmit.Instance.CreateObjectTransformFunction(
                    ObjectTransform, 
                    Lpar, 
                    input ?? Input, 
                    keep.HasValue ? keep.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Keep : Option.Empty : Keep, 
                    keepValues ?? KeepValues, 
                    set.HasValue ? set.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Set : Option.Empty : Set, 
                    setValues ?? SetValues, 
                    Rpar);

            // Records the link from this node to the copy, using the tracker token source when one
            // is supplied.
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Rebuilds the node by running ctx.Apply on every member in slot order, then emits a new
        /// node through RSEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return 
                RSEmit.Instance.CreateObjectTransformFunction(
                    ctx.Apply(ObjectTransform), 
                    ctx.Apply(Lpar),
                    ctx.Apply(Input),
                    ctx.Apply(Keep),
                    ctx.Apply(KeepValues),
                    ctx.Apply(Set),
                    ctx.Apply(SetValues),
                    ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => RSLanguageServices.Instance;
    
        /// <summary>
        /// Supplies the generic Factory with error nodes (from a location or from raw text) and
        /// with builders bound to an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSObjectTransformFunction, RSObjectTransformFunction.Builder>
        {
            /// <inheritdoc /> 
            protected override RSObjectTransformFunction CreateErrorNode(ref LocationInfo location)
            {
                return new RSObjectTransformFunction(ref location);
            }

            /// <inheritdoc />
            protected override RSObjectTransformFunction CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new RSObjectTransformFunction(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(RSObjectTransformFunction node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
        /// the same member order, or reads will cast the wrong values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSObjectTransformFunction>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSObjectTransformFunction node, SerializerContext ctx)
            {
                ctx.Write(node.ObjectTransform);
                ctx.Write(node.Lpar);
                ctx.Write(node.Input);
                node.Keep.Serialize(ctx);
                node.KeepValues.Serialize(ctx);
                node.Set.Serialize(ctx);
                node.SetValues.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads members back in the exact order WriteChildren wrote them. It uses the filler
            /// constructor, so no null check is made on the restored members.
            /// </summary>
            protected override RSObjectTransformFunction CreateObject(SerializerContext ctx)
            {
                return 
                    new RSObjectTransformFunction(
                        (RSKeyword)ctx.Read(),
                        (SqlPunctuator)ctx.Read(),
                        (SqlExpr)ctx.Read(),
                        Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
                        Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>.Read(ctx),
                        Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
                        Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>.Read(ctx),
                        (SqlPunctuator)ctx.Read(),
                        filler: 0);
            }
        }

        /// <summary>
        /// Represents a general purpose builder for <see cref="RSObjectTransformFunction"/>, friendly for the <see cref="Compound.Replace(ReplacerContext)"/> infrastructure.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSObjectTransformFunction>
        {
            /// <summary>
            /// Backing field of the <see cref="Input"/>.
            /// </summary>
            Member<SqlExpr> input;
            /// <summary>
            /// Backing field of the <see cref="Keep"/>.
            /// </summary>
            bool? keep;
            /// <summary>
            /// Backing field of the <see cref="KeepValues"/>.
            /// </summary>
            Sequence<SqlExpr, SqlComma> keepValues;
            /// <summary>
            /// Backing field of the <see cref="KeepValuesBuilder"/>.
            /// </summary>
            SequenceBuilder<SqlExpr, SqlComma> keepValuesBuilder;
            /// <summary>
            /// Backing field of the <see cref="Set"/>.
            /// </summary>
            bool? set;
            /// <summary>
            /// Backing field of the <see cref="SetValues"/>.
            /// </summary>
            Sequence<SqlExpr, SqlComma> setValues;
            /// <summary>
            /// Backing field of the <see cref="SetValuesBuilder"/>.
            /// </summary>
            SequenceBuilder<SqlExpr, SqlComma> setValuesBuilder;

            /// <summary>
            /// With an origin, copies Input, KeepValues and SetValues. Keep and Set become true
            /// when the origin has the keyword and null otherwise. The keyword and parenthesis
            /// tokens are not held here; BuildImpl gets them from Origin through Copy.
            /// </summary>
            public Builder(RSObjectTransformFunction origin = null) : base(origin)
            {
                if (origin != null)
                {
                    input.Value = origin.Input;
                    // Inside this branch HasValue is already true, so keep ends up true or null,
                    // never false. A null later means "leave as the origin has it" when passed to
                    // Copy.
                    keep = origin.Keep.HasValue ? new bool?(origin.Keep.HasValue) : null;
                    keepValues = origin.KeepValues;
                    set = origin.Set.HasValue ? new bool?(origin.Set.HasValue) : null;
                    setValues = origin.SetValues;
                }
            }

            /// <summary>
            /// Gets <see cref="RSConstants.ObjectTransformFunction"/>.
            /// </summary>
            public override int TypeId => RSConstants.ObjectTransformFunction;

            /// <summary>
            /// Gets or sets the value indicated by <see cref="RSObjectTransformFunction.Input" />.
            /// </summary>
            public SqlExpr Input 
            { 
                get => input.Value; 
                // Null is rejected here, so Input can only be left unset, never cleared to null
                // once set.
                set { input.SetValue(value ?? throw new ArgumentNullException("value", "Input value can't be null."), this); }
            }
            /// <summary>
            /// Gets a specialized builder for the <see cref="Input"/>.
            /// </summary>                
            public TBuilder GetInputBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed builder for the input member, going through the shared
                // GetBuilder helper by reference to the backing field.
                return GetBuilder(factory, ref input);
            }
            /// <summary>
            /// Assigns a specialized builder for the <see cref="Input"/>.
            /// </summary>                
            public void SetInputBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                input.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the proxy for the <see cref="RSObjectTransformFunction.Input" />.
            /// </summary>
            public MemberProxy<SqlExpr> GetInputSlot()
            {
                // The static lambda returns a ref to the input field, so the proxy reads and
                // writes the builder's own storage without capturing it.
                return  CreateMemberProxy(this, static (Builder builder) => ref builder.input);
            }

            /// <summary>
            /// Gets or sets the value indicated by <see cref="RSObjectTransformFunction.Keep" />.
            /// </summary>
            public bool? Keep
            {
                get => keep;
                // Marks the builder as changed after storing the new flag.
                set { keep = value; SetModified(); }
            }

            /// <summary>
            /// Gets the value indicated by <see cref="RSObjectTransformFunction.KeepValues" />.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> KeepValuesBuilder => keepValuesBuilder = keepValuesBuilder ?? CreateSequenceBuilder(keepValues);
            /// <summary>
            /// Gets or sets the value indicated by <see cref="RSObjectTransformFunction.KeepValues" />.
            /// </summary>
            public Sequence<SqlExpr, SqlComma> KeepValues
            {
                get => keepValues;
                // Dropping the sequence builder makes BuildImpl use this assigned list instead of
                // output from an earlier builder.
                set { keepValues = value; SetModified(); keepValuesBuilder = null; }
            }

            /// <summary>
            /// Gets or sets the value indicated by <see cref="RSObjectTransformFunction.Set" />.
            /// </summary>
            public bool? Set
            {
                get => set;
                set { set = value; SetModified(); }
            }

            /// <summary>
            /// Gets the value indicated by <see cref="RSObjectTransformFunction.SetValues" />.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> SetValuesBuilder => setValuesBuilder = setValuesBuilder ?? CreateSequenceBuilder(setValues);
            /// <summary>
            /// Gets or sets the value indicated by <see cref="RSObjectTransformFunction.SetValues" />.
            /// </summary>
            public Sequence<SqlExpr, SqlComma> SetValues
            {
                get => setValues;
                // Same rule as KeepValues: a whole-list assignment discards any pending
                // SetValuesBuilder.
                set { setValues = value; SetModified(); setValuesBuilder = null; }
            }

            /// <inheritdoc />
            protected override RSObjectTransformFunction BuildImpl()
            {   
                // With an origin, building goes through Copy, so null members keep the origin's
                // values and its keyword and parenthesis tokens are reused.
                if (Origin != null)
                {
                    // A pending sequence builder wins over the stored list; the stored list is
                    // used only when no builder was requested.
                    return Origin.Copy(input.GetValue(), keep, keepValuesBuilder?.Build() ?? keepValues, set, setValuesBuilder?.Build() ?? setValues, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, RSEmit creates a fresh node that also takes the builder's
                    // Comments. An ArgumentNullException from emission is rethrown through
                    // GetMissingMemberException, so a missing Input is reported as a missing
                    // member.
                    return RSEmit.Instance.ObjectTransformFunction(input.GetValue(), keep, keepValuesBuilder?.Build() ?? keepValues, set, setValuesBuilder?.Build() ?? setValues, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
