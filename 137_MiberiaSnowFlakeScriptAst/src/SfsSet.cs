/*
 * Models a set statement node whose five children appear in a fixed order: an exclamation-mark
 * punctuator, the keyword, a variable identifier, an assign punctuator and an expression
 * identifier. Internal constructors check every child for null and then hand off to protected
 * constructors that store the children; the remaining constructors create error nodes with no
 * children. GetSlot, Replace and the serializer all walk the children in that same order, so they
 * have to stay in step. New nodes come from SfsEmit, either through Copy or through the Builder,
 * which copies an origin node or builds a fresh one with comments attached.
 */
namespace Miberia.SnowFlake.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using global::SnowFlake.Common.Script.Ast;

    public class SfsSet : SfsScriptStatement
    {
        /// <summary>
        /// A constructor initializer cannot contain statements, so validation runs inside the
        /// argument list. MemberValidation either throws or returns true, which means the ternary
        /// always passes exclamationMark through. The trailing 0 picks the protected overload that
        /// has the __filler parameter, because otherwise both signatures would be identical.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfsSet(
            SfsPunctuator exclamationMark,
            SfsKeyword set,
            SfsIdent variable,
            SfsPunctuator assign,
            SfsIdent expression)
            : this(
                  MemberValidation(exclamationMark, set, variable, assign, expression) ? exclamationMark : null,
                  set,
                  variable,
                  assign,
                  expression,
                  0)
        {
        }

        /// <summary>
        /// Checks the children in slot order and throws for the first null one, using its name as
        /// the parameter name. A missing keyword is reported as NodeName, "Set". If both variable
        /// and assign are null, the exception names "Variable" because that check comes first.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
            SfsPunctuator exclamationMark,
            SfsKeyword set,
            SfsIdent variable,
            SfsPunctuator assign,
            SfsIdent expression)
        {
            var error =
                exclamationMark == null ? "ExclamationMark" :
                set == null ? NodeName :
                variable == null ? "Variable" :
                assign == null ? "Assign" :
                expression == null ? "Expression" :
                null;
            if (error != null)
            {
                throw new ArgumentNullException(
                    error,
                    "SfsSet must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without any null check, and the serializer's CreateObject rebuilds
        /// nodes through this overload. The exclamation mark goes to the base class, which exposes
        /// it as ExclamationMark.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfsSet(
            SfsPunctuator exclamationMark,
            SfsKeyword set,
            SfsIdent variable,
            SfsPunctuator assign,
            SfsIdent expression,
            int __filler)
            : base(exclamationMark, 0)
        {
            this.Set = set;
            this.Variable = variable;
            this.Assign = assign;
            this.Expression = expression;
        }

        /// <summary>
        /// Works the same way as the validating constructor above, but also records source
        /// location. Putting ref locationInfo first in the target overload keeps the two signatures
        /// distinct.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfsSet(
            SfsPunctuator exclamationMark,
            SfsKeyword set,
            SfsIdent variable,
            SfsPunctuator assign,
            SfsIdent expression,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(exclamationMark, set, variable, assign, expression) ? exclamationMark : null,
                  set,
                  variable,
                  assign,
                  expression)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSet(
            ref LocationInfo locationInfo,
            SfsPunctuator exclamationMark,
            SfsKeyword set,
            SfsIdent variable,
            SfsPunctuator assign,
            SfsIdent expression)
            : base(ref locationInfo, exclamationMark)
        {
            this.Set = set;
            this.Variable = variable;
            this.Assign = assign;
            this.Expression = expression;
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// The NodeFactory uses this constructor to build an error node from raw text. The child
        /// fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SfsSet(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location by passing true as isError to the base constructor.
        /// No children are set.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SfsSet(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSet(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Every child field is readonly and set only by a constructor. On error nodes the fields
        /// remain null.
        /// </summary>
        public readonly SfsKeyword Set;
        public readonly SfsIdent Variable;
        public readonly SfsPunctuator Assign;
        public readonly SfsIdent Expression;

        /// <summary>
        /// MemberValidation also uses this name as the parameter name when the keyword child is
        /// null.
        /// </summary>
        public const string NodeName = "Set";

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return SfsConstants.Set; }
        }

        /// <summary>
        /// Maps slot indexes 0 to 4 to the children in source order. An index outside that range
        /// triggers Debug.Fail and then throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch(index)
            {
                case 0: return slot.Fill(this.ExclamationMark);
                case 1: return slot.Fill(this.Set);
                case 2: return slot.Fill(this.Variable);
                case 3: return slot.Fill(this.Assign);
                case 4: return slot.Fill(this.Expression);
                default: 
                    Debug.Fail("Index out of bounds");
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 5; }
        }

        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SfsSet, Builder> Factory
        {
            // The factory is created on first access and then reused for every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds error nodes either from a location or from raw text, and creates builders seeded
        /// with an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfsSet, Builder> 
        {
            protected override SfsSet CreateErrorNode(ref LocationInfo location)
            {
                return new SfsSet(ref location);
            }

            protected override SfsSet CreateErrorNode(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SfsSet(text);
            }

            public override Builder CreateBuilder(SfsSet node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Forwards to Copy with no replacements, so the copy keeps all five children and passes on
        /// the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override SfsScriptStatement CopyScriptStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// Only Variable and Expression can be replaced, and null means keep the current child, so
        /// Copy can never clear them. For example, Copy(expression: e) reuses the exclamation mark,
        /// keyword, variable and assign and swaps in e.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfsSet Copy(
            SfsIdent variable = null,
            SfsIdent expression = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfsEmit.Instance.CreateSet(
                this.ExclamationMark,
                this.Set,
                variable ?? this.Variable,
                this.Assign,
                expression ?? this.Expression);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and rebuilds the node through
        /// SfsEmit.CreateSet.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfsEmit.Instance.CreateSet(
                ctx.Apply<SfsPunctuator>(this.ExclamationMark),
                ctx.Apply<SfsKeyword>(this.Set),
                ctx.Apply<SfsIdent>(this.Variable),
                ctx.Apply<SfsPunctuator>(this.Assign),
                ctx.Apply<SfsIdent>(this.Expression));
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren writes the five children
        /// in slot order, and CreateObject must read them back in exactly that order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfsSet>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(SfsSet node, SerializerContext ctx)
            {
                ctx.Write(node.ExclamationMark);
                ctx.Write(node.Set);
                ctx.Write(node.Variable);
                ctx.Write(node.Assign);
                ctx.Write(node.Expression);
            }
            
            /// <summary>
            /// Casts each value read to the type expected at that position. It uses the filler
            /// overload, so deserialized children are not checked for null.
            /// </summary>
            protected override SfsSet CreateObject(SerializerContext ctx)
            {
                return new SfsSet(
                    (SfsPunctuator)ctx.Read(),
                    (SfsKeyword)ctx.Read(),
                    (SfsIdent)ctx.Read(),
                    (SfsPunctuator)ctx.Read(),
                    (SfsIdent)ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276724058070526;
        
        /// <summary>
        /// Exposes only Variable and Expression for editing. The remaining children come from the
        /// origin node or are left to SfsEmit.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SfsSet>
        {
            private SfsIdent variable;
            private SfsIdent expression;
            
            /// <summary>
            /// With an origin, the editable fields start with the origin's values. Without one,
            /// they start null until a caller assigns them.
            /// </summary>
            public Builder(SfsSet origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.variable = origin.Variable;
                    this.expression = origin.Expression;
                }
            }
            
            public override int TypeId
            {
                get { return SfsConstants.Set; }
            }
            
            public SfsIdent Variable
            {
                get { return variable; }
                // Null is rejected only when there is no origin. With an origin, null is allowed
                // and makes BuildImpl keep the origin's value, because Copy treats null as keep.
                set
                {
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"Variable value can't be null.");
                    this.variable = value;
                    this.SetModified();
                }
            }
            
            public SfsIdent Expression
            {
                get { return expression; }
                // Follows the same rule as Variable: null is accepted only when an origin exists,
                // where it means the origin's expression is kept.
                set
                {
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"Expression value can't be null.");
                    this.expression = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, the node is built through Copy using the copy tracker token, and the
            /// builder's Comments are not passed along. Without an origin, SfsEmit.Set receives the
            /// fields plus Comments. Any ArgumentNullException it throws is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SfsSet BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.variable,
                        this.expression,
                        this.CopyTrackerToken);
                }
                try
                {
                    return SfsEmit.Instance.Set(
                        variable: variable,
                        expression: expression,
                        comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
