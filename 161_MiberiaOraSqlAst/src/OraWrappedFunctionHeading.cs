/*
 * Represents the Oracle heading "CREATE [OR REPLACE] [EDITIONABLE | NONEDITIONABLE] FUNCTION name"
 * as an immutable syntax-tree node whose six children are Create, Or, REPLACE, EditionableKeyword,
 * Function and Name. Public construction goes through the validating constructors, OraEmit, the
 * nested Builder or Copy. The Serializer handles binary round-tripping. GetSlot, SlotCount, the
 * serializer's write and read order and Replace all list the children in that same order, so a
 * change to one must be made to all.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <remarks>
    ///     &lt;F_GUIDE&gt; = [EDITIONABLE | NONEDITIONABLE] FUNCTION 
    /// </remarks>
    public class OraWrappedFunctionHeading : OraCreateWrappedElement
    {
        /// <summary>
        /// The FUNCTION keyword, the only child declared here; the other five are inherited from
        /// OraCreateWrappedElement. The attribute places it after EditionableKeyword in the child
        /// sequence.
        /// </summary>
        [After("EditionableKeyword")]
        public readonly SqlKeyword Function;

        public const string NodeName = "WrappedFunctionHeading";

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static OraWrappedFunctionHeading.NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data through Serializer.Key, so it must stay
        /// distinct from other node types' keys.
        /// </summary>
        private const long uniqueKey = 639276723780909010L;

        /// <summary>
        /// The node's kind comes from its FUNCTION keyword, so Function must be non-null for this
        /// call to work.
        /// </summary>
        public override Miberia.AnsiSql.AST.Keyword GetKind()
        {
            return Function.Kind;
        }

        /// <summary>
        /// Returns the same text whatever the context.
        /// </summary>
        public override string GetPartialGrammarElement(IElementsContext context)
        {
            return "CREATE FUNCTION";
        }

        public override ElementKind GetElementKind()
        {
            return ElementKind.CreateFunction;
        }

        /// <summary>
        /// Validating entry point: MemberValidation either throws or returns true, so the
        /// conditional always passes create through unchanged. The trailing 0 selects the
        /// non-validating protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraWrappedFunctionHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword function, SqlName name) : this(
                OraWrappedFunctionHeading.MemberValidation(create, function, name) ? create : null,
                or,
                rEPLACE,
                editionableKeyword,
                function,
                name,
                0
        )
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in the order Create,
        /// Function, Name; Or, REPLACE and EditionableKeyword are Options and are not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword function, SqlName name)
        {
            var error = create is null ? nameof(Create) : 
                        function is null ? nameof(Function) : 
                        name is null ? nameof(Name) : null;
            
            // When nothing is null, true is returned, which lets the call sit inside a
            // constructor-chaining expression.
            return error is not null ? throw new ArgumentNullException(error, $"{nameof(OraWrappedFunctionHeading)} must not contain null members.") : true;
        }

        /// <summary>
        /// Non-validating constructor; the unused int parameter only separates its signature from
        /// the public-facing overload. The serializer uses it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWrappedFunctionHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword function, SqlName name, int __filler) : base(create, or, rEPLACE, editionableKeyword, name, 0)
        {
            this.Function = function;
        }

        /// <summary>
        /// Same validation as above, but also records source location information for the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraWrappedFunctionHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword function, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo,
                OraWrappedFunctionHeading.MemberValidation(create, function, name) ? create : null,
                or,
                rEPLACE,
                editionableKeyword,
                function,
                name
        )
        {
        }

        /// <summary>
        /// Location-aware, non-validating counterpart that assigns the fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWrappedFunctionHeading(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword function, SqlName name) : base(ref locationInfo, create, or, rEPLACE, editionableKeyword, name)
        {
            this.Function = function;
        }

        /// <summary>
        /// Builds a node that carries only location and an error flag; its children, including
        /// Function, are left unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWrappedFunctionHeading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the NodeFactory uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraWrappedFunctionHeading(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; passes true as the error flag to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraWrappedFunctionHeading(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWrappedFunctionHeading(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The type identifier that Builder.TypeId also returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.WrappedFunctionHeading;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices 0 to 5 follow source order. Optional children fill through their
            // Option, so an absent OR or REPLACE is handled there, not here.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Create);
                case 1:
                    return this.Or.Fill(ref slot);
                case 2:
                    return this.REPLACE.Fill(ref slot);
                case 3:
                    return this.EditionableKeyword.Fill(ref slot);
                case 4:
                    return slot.Fill(this.Function);
                case 5:
                    return slot.Fill(this.Name);
                // Any index outside 0 to 5 throws, matching SlotCount.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Lazily created shared factory for builders and error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraWrappedFunctionHeading, OraWrappedFunctionHeading.Builder> Factory
        {
            get
            {
                return OraWrappedFunctionHeading.factory ?? (OraWrappedFunctionHeading.factory = new OraWrappedFunctionHeading.NodeFactory());
            }
        }

        /// <summary>
        /// Lets base-class copy logic reach the typed Copy below. Function and Create cannot be
        /// overridden through this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override OraCreateWrappedElement CopyCreateWrappedElement(bool? @or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, SqlName name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(@or, rEPLACE, editionableKeyword, name, trackerTokenSource);
        }

        /// <summary>
        ///     Copies this node replacing the child nodes that are included.  
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraWrappedFunctionHeading Copy(bool? or = default, bool? rEPLACE = default, Option<OraNonEditionableKeyword>? editionableKeyword = default, SqlName name = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Null arguments keep the current child. For Or and REPLACE, true makes a new token
            // and false makes the child empty. For example, Copy(or: false) on "CREATE OR REPLACE
            // FUNCTION f" drops OR but keeps REPLACE. Create and Function are always reused from
            // this node.
            var result = OraEmit.Instance.CreateWrappedFunctionHeading(
                    this.Create,
                    or != null ? (or == true ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Or : Option.Empty) : this.Or,
                    rEPLACE != null ? (rEPLACE == true ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.REPLACE : Option.Empty) : this.REPLACE,
                    editionableKeyword ?? this.EditionableKeyword, 
                    this.Function,
                    name ?? this.Name 
            );
            // Records the copy against the tracker token source, if one is given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with every child passed through the replacer context, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateWrappedFunctionHeading(
                    ctx.Apply(this.Create),
                    ctx.Apply(this.Or),
                    ctx.Apply(this.REPLACE),
                    ctx.Apply(this.EditionableKeyword),
                    ctx.Apply(this.Function),
                    ctx.Apply(this.Name)
            );
        }

        /// <summary>
        /// Supplies error nodes and builders for the shared Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraWrappedFunctionHeading, OraWrappedFunctionHeading.Builder>
        {
            protected override OraWrappedFunctionHeading CreateErrorNode(ref LocationInfo location)
            {
                return new OraWrappedFunctionHeading(ref location);
            }

            protected override OraWrappedFunctionHeading CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraWrappedFunctionHeading(text);
            }

            public override Builder CreateBuilder(OraWrappedFunctionHeading node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that it can be discovered. It is keyed
        /// by uniqueKey.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraWrappedFunctionHeading>
        {
            public override long Key
            {
                get
                {
                    return OraWrappedFunctionHeading.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in exactly this
            /// order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(OraWrappedFunctionHeading node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Or.Serialize(ctx);
                node.REPLACE.Serialize(ctx);
                node.EditionableKeyword.Serialize(ctx);
                ctx.Write(node.Function);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized nodes skip null validation.
            /// </summary>
            protected override OraWrappedFunctionHeading CreateObject(SerializerContext ctx)
            {
                return new OraWrappedFunctionHeading(
                        (SqlKeyword)ctx.Read(),
                        Option<SqlOperator>.Read(ctx),
                        Option<SqlKeyword>.Read(ctx),
                        Option<OraNonEditionableKeyword>.Read(ctx),
                        (SqlKeyword)ctx.Read(),
                        (SqlName)ctx.Read(),
                        0
                );
            }
        }

        /// <summary>
        /// Mutable staging for a new node or an edited copy of an existing one. Create and Function
        /// are not exposed. Every setter marks the builder modified.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWrappedFunctionHeading>
        {
            /// <summary>
            /// Null means unspecified. With an origin, Copy keeps the origin's Or for null; without
            /// an origin, the null is passed to OraEmit.
            /// </summary>
            private bool? or;
            private bool? rEPLACE;
            private OraNonEditionableKeyword editionableKeyword;
            private Member<SqlName> name;

            /// <summary>
            /// Or and REPLACE become true only when present on the origin; otherwise they stay
            /// null. The editionable keyword is copied only when present. Name is always copied.
            /// </summary>
            public Builder(OraWrappedFunctionHeading origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Or.HasValue)
                    {
                        this.or = new bool?(origin.Or.HasValue);
                    }
                    if (origin.REPLACE.HasValue)
                    {
                        this.rEPLACE = new bool?(origin.REPLACE.HasValue);
                    }
                    if (origin.EditionableKeyword.HasValue)
                    {
                        this.editionableKeyword = origin.EditionableKeyword.Value;
                    }
                    // Name is stored as a Member so that it can later be backed by a child builder
                    // instead of a value.
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.WrappedFunctionHeading;
                }
            }

            public bool? Or
            {
                get
                {
                    return this.or;
                }
                set
                {
                    this.or = value;
                    base.SetModified();
                }
            }
            public bool? REPLACE
            {
                get
                {
                    return this.rEPLACE;
                }
                set
                {
                    this.rEPLACE = value;
                    base.SetModified();
                }
            }
            public OraNonEditionableKeyword EditionableKeyword
            {
                get
                {
                    return this.editionableKeyword;
                }
                set
                {
                    this.editionableKeyword = value;
                    base.SetModified();
                }
            }
            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Null is rejected at once instead of failing later in BuildImpl.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder associated with the node "Name"
            /// </summary>
            /// <param name="factory">The builder's factory</param>
            /// <typeparam name="TNode">The node's type</typeparam>
            /// <typeparam name="TBuilder">The builder's type</typeparam>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the child builder tied to the name slot, going through the base builder
                // interface.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            /// <summary>
            /// Associates the builder with the slot "Name"
            /// </summary>
            /// <param name="builder">The builder</param>
            /// <typeparam name="TNode">The node's type</typeparam>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Links the name slot to an external builder whose result is used when this
                // builder is built.
                this.name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// Creates the memberProxy for "Name"
            /// </summary>
            /// <returns>The memberProxy</returns>
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy gets at the name field by reference through the lambda, so changes
                // made through it update this builder.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);
            }

            /// <summary>
            /// With an origin, edits are applied through Copy, so Create and Function come from the
            /// origin. Without one, OraEmit builds a fresh node from the staged values and
            /// comments.
            /// </summary>
            protected override OraWrappedFunctionHeading BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.or, this.rEPLACE, (Option<OraNonEditionableKeyword>)this.editionableKeyword, this.name.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.WrappedFunctionHeading(this.name.GetValue(), this.or, this.rEPLACE, this.editionableKeyword, this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A missing required member, such as an unset Name, shows up as
                        // ArgumentNullException and is rethrown as the builder's missing-member
                        // exception.
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
