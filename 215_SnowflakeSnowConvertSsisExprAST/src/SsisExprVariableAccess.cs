/*
 * Tree node for a variable reference in an SSIS expression, holding a single identifier child in
 * one slot. It serves as a named operand: the identifier's text gives its simple and qualified
 * names and can be split into namespace and variable parts. When visited, it becomes a parameter
 * named by that text. The remaining members create, validate, copy, replace, serialize and build
 * the node through SsisExprEmit, the same way as other compound nodes.
 */
#region

using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Testbed.Contracts;

#endregion

namespace Snowflake.SnowConvert.SsisExpr.AST
{
    public class SsisExprVariableAccess : SsisExprExpression, INamedOperand
    {
        /// <summary>
        /// The error-node constructors never assign Id, so code reading it has to allow for null.
        /// </summary>
        public readonly SsisExprIdent Id;
        public const string NodeName = "VariableAccess";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723397381774;

        #region INamedOperand Implementation

        /// <summary>
        /// Attempts to extract namespace and variable name from SSIS variable reference format: @[namespace::variable]
        /// </summary>
        public bool TryGetParts(out object ns, out object name)
        {
            // Both outputs start as null, so every false return leaves them null.
            ns = null;
            name = null;

            if (Id == null)
            {
                return false;
            }

            // Parse SSIS variable reference format: @[namespace::variable]
            var match = Regex.Match(Id.Text, @"@\[([^:]*)::([^:]*)\]");
            // The pattern is not anchored, so the first match anywhere in the text is used. For
            // example, "@[User::Count]" gives ns "User" and name "Count". Either part may be
            // empty, as in "@[::x]", but neither may contain a colon.
            if (match.Success)
            {
                ns = match.Groups[1].Value;
                name = match.Groups[2].Value;
                return true;
            }

            // Text without the bracketed form, such as a plain "Count", yields false.
            return false;
        }

        /// <summary>
        /// Gets the simple name from VariableAccess nodes
        /// </summary>
        public string GetSimpleName()
        {
            // Returns the identifier's full text, including any @[ ] wrapper, or null when Id is
            // null.
            return Id?.Text;
        }

        /// <summary>
        /// Gets the qualified name from VariableAccess nodes
        /// </summary>
        public string GetQualifiedName()
        {
            // No separate qualified form exists, so this returns the same text as GetSimpleName.
            return GetSimpleName();
        }
        #endregion

        /// <summary>
        /// The visitor gets the identifier's raw text as the parameter name, or null for an error
        /// node without an Id.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            return visitor.Parameter(Id?.Text);
        }
        
        [ExcludeFromCodeCoverage]
        internal SsisExprVariableAccess(
            SsisExprIdent id)
            : this(MemberValidation(id) ? id : null, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SsisExprIdent id)
        {
            // The only member checked is Id; a null Id throws naming "Id".
            var __nullTest = id == null ? "Id" : null;
            if (__nullTest != null)
            {
                throw new System.ArgumentNullException(__nullTest, "SsisExprVariableAccess must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only sets this signature apart from the validating
        /// overload. The serializer uses it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprVariableAccess(
            SsisExprIdent id,
            int __filler)
            : base(0)
        {
            this.Id = id;
        }

        /// <summary>
        /// Validates id first, then stores it along with the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprVariableAccess(
            SsisExprIdent id,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(id) ? id : null)
        {

        }

        /// <summary>
        /// Passes false to the base, so a node built here is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprVariableAccess(
            ref LocationInfo locationInfo,
            SsisExprIdent id)
            : base(ref locationInfo, false)
        {
            this.Id = id;
        }

        /// <summary>
        /// These constructors build error nodes and leave Id null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprVariableAccess(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal SsisExprVariableAccess(
            Sequence<PlainAtom> text)
            : base(text)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal SsisExprVariableAccess(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SsisExprVariableAccess(
            PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SsisExprConstants.VariableAccess;

        /// <summary>
        /// Index 0 is the only valid slot; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Id);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SsisExprVariableAccess, SsisExprVariableAccess.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null id keeps this node's own Id, so Copy cannot clear it. TrackCopy then records the
        /// link from this node to the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SsisExprVariableAccess Copy(
            SsisExprIdent id = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __copy__ = SsisExprEmit.Instance.CreateVariableAccess(
                id == null ? this.Id : id);
            this.TrackCopy(__copy__, trackerTokenSource);
            return __copy__;
        }

        /// <summary>
        /// Rebuilds the node from the replacer context's result for Id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SsisExprEmit.Instance.CreateVariableAccess(
                ctx.Apply(this.Id));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SsisExprVariableAccess, SsisExprVariableAccess.Builder>
        {
            protected override SsisExprVariableAccess CreateErrorNode(ref LocationInfo location)
            {
                return new SsisExprVariableAccess(
                    ref location);
            }

            protected override SsisExprVariableAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SsisExprVariableAccess(
                    text);
            }

            public override SsisExprVariableAccess.Builder CreateBuilder(SsisExprVariableAccess node)
            {
                return new SsisExprVariableAccess.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SsisExprVariableAccess>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SsisExprVariableAccess node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Id);
            }

            /// <summary>
            /// Reads back the single child written by WriteChildren and skips validation through
            /// the filler constructor.
            /// </summary>
            protected override SsisExprVariableAccess CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SsisExprVariableAccess(
                    (SsisExprIdent)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Builds a new variable access, or edits a copy of an existing one given as origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SsisExprVariableAccess>
        {
            private SsisExprIdent id;

            public Builder(
                SsisExprVariableAccess origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.id = origin.Id;
                }
            }

            public override int TypeId => SsisExprConstants.VariableAccess;
            public SsisExprIdent Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    // Null is refused only without an origin; with an origin, a null Id later
                    // falls back to the origin's Id inside Copy.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Id value can't be null.");
                    }

                    this.id = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// With an origin, the node is copied; otherwise the emitter creates it, and a missing
            /// Id surfaces through GetMissingMemberException.
            /// </summary>
            protected override SsisExprVariableAccess BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.id,
                        this.CopyTrackerToken);
                }

                try
                {
                    return SsisExprEmit.Instance.VariableAccess(
                        this.id);
                }
                catch (System.ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
