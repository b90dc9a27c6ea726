/*
 * Represents an OVER keyword followed by a parenthesized window clause as an immutable syntax node
 * with four required children. The internal constructors check for null children before chaining
 * to protected constructors that store them. The error-node constructors set none of the children.
 * GetSlot exposes the children in source order, and the serializer writes and reads them back in
 * that same order. Copy and Replace rebuild the node through OraEmit. The nested Builder can
 * change only the window clause; when it is built from an existing node, the other tokens come
 * from that node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    public partial class OraOverAvWindowClause: OraCompound, ISqlPostFunction
    {
        /// <summary>
        /// Children in source order, matching slots 0 to 3 in GetSlot and the serializer order;
        /// they stay null on error nodes.
        /// </summary>
        public readonly SqlKeyword Over;
        public readonly SqlPunctuator Lpar;
        public readonly OraAvWindowClause WindowsClause;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "OverAvWindowClause";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key, so it must not be
        /// shared with another node type.
        /// </summary>
        private const long uniqueKey = 639276723779816128L;

        /// <summary>
        /// Runs MemberValidation inside the chained argument so it happens before any field is
        /// stored; the conditional always yields over, because MemberValidation either returns true
        /// or throws. The trailing 0 selects the protected non-validating overload.
        /// </summary>
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        internal OraOverAvWindowClause(SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar):
            this(MemberValidation(over, lpar, windowsClause, rpar) ? over : null, lpar, windowsClause, rpar, 0) { }
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar)
        {
            // Checks the members in source order and reports only the first null one; with lpar
            // and rpar both null, the exception names "Lpar".
            var memberName = over is null ? "Over" : lpar is null ? "Lpar" : windowsClause is null ? "WindowsClause" : rpar is null ? "Rpar" : null;
            if(!(memberName is null))
                throw new ArgumentNullException(memberName, "OraOverAvWindowClause must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the children without checking them; the serializer's CreateObject reaches this
        /// overload directly by passing 0.
        /// </summary>
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        protected OraOverAvWindowClause(SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar, int __filler) : base(0)
        {
            Over = over;
            Lpar = lpar;
            WindowsClause = windowsClause;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the constructor without location, but the node also records where it
        /// came from.
        /// </summary>
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        internal OraOverAvWindowClause(SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(over, lpar, windowsClause, rpar) ? over : null, lpar, windowsClause, rpar) { }

        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        protected OraOverAvWindowClause(ref LocationInfo locationInfo, SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Over = over;
            Lpar = lpar;
            WindowsClause = windowsClause;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves all children null; the caller decides through isError whether the node is marked
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOverAvWindowClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }

                /// <summary>
                /// Builds an error node from raw text with no children set; NodeFactory uses it for
                /// unparsable input.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected internal OraOverAvWindowClause(Sequence<PlainAtom> text): base(text) { }

        /// <summary>
        /// Error node with only a location, always passing true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOverAvWindowClause(ref LocationInfo locationInfo): base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraOverAvWindowClause(PlainAtom node): base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OverAvWindowClause;

        [SuppressMessage("Microsoft.Style", "IDE0010:Unused assignment")]
        [SuppressMessage("Microsoft.Style", "IDE0080:Unused assignment")]
        [SuppressMessage("Microsoft.Style", "IDE1006:Naming Rule Violation")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Valid indexes are 0 to 3, matching SlotCount; any other index throws
            // ArgumentException.
            switch(index)
            {
                case 0: return slot.Fill(Over);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(WindowsClause);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraOverAvWindowClause, OraOverAvWindowClause.Builder> Factory => factory ?? (factory = new NodeFactory());

        

        [ExcludeFromCodeCoverage]
        public OraOverAvWindowClause Copy(OraAvWindowClause windowsClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tNode = OraEmit.Instance.CreateOverAvWindowClause(Over, Lpar, windowsClause ?? WindowsClause, Rpar);
            TrackCopy(tNode, trackerTokenSource);
            return tNode;

        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the context to every child, tokens included, so a replacer can swap the OVER
            // keyword or the parentheses as well.
            return OraEmit.Instance.CreateOverAvWindowClause(ctx.Apply(Over), ctx.Apply(Lpar), ctx.Apply(WindowsClause), ctx.Apply(Rpar));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraOverAvWindowClause, OraOverAvWindowClause.Builder>
        {
            protected override OraOverAvWindowClause CreateErrorNode(ref LocationInfo location) {
                return new OraOverAvWindowClause(ref location);
            }
            protected override OraOverAvWindowClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraOverAvWindowClause(text);
            }
            
            public override OraOverAvWindowClause.Builder CreateBuilder(OraOverAvWindowClause node) => new OraOverAvWindowClause.Builder(node);
        }

        [ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraOverAvWindowClause> {
            public override long Key => uniqueKey;
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Style", "IDE0080:Remove unnecessary suppression", Justification = "<Pending>")]
            protected override void WriteChildren(OraOverAvWindowClause node, SerializerContext ctx) 
            {
                // This write order must match the read order in CreateObject, or the children
                // would be cast to the wrong types when read back.
                ctx.Write<SqlKeyword>(node.Over);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<OraAvWindowClause>(node.WindowsClause);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }
            protected override OraOverAvWindowClause CreateObject(SerializerContext ctx) 
            {
                // Reads the children in the order WriteChildren wrote them and uses the
                // non-validating constructor.
                return new OraOverAvWindowClause((SqlKeyword)ctx.Read(),
(SqlPunctuator)ctx.Read(),
(OraAvWindowClause)ctx.Read(),
(SqlPunctuator)ctx.Read(),
0);
            }
        }
    }

    public partial class OraOverAvWindowClause
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOverAvWindowClause> {
            /// <summary>
            /// With an origin, seeds the window clause from it so a builder that is left unchanged
            /// rebuilds an equal node.
            /// </summary>
            public Builder(OraOverAvWindowClause origin = null) : base(origin) {
                if(origin is object) {
                    this.windowsClause.Value = origin.WindowsClause;
                }
            }
            
            public override int TypeId => OraConstants.OverAvWindowClause;
            
            public OraAvWindowClause WindowsClause {
                get => this.windowsClause.Value;
                // Rejects null at the moment of assignment, instead of failing later in BuildImpl.
                set => this.windowsClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "WindowsClause value can't be null."), this);
            }
            
            /// <summary>
            /// Returns a nested builder for the window clause, created through the given factory
            /// and kept in the windowsClause member.
            /// </summary>
            public TBuilder GetWindowsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAvWindowClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<OraAvWindowClause, TNode, TBuilder>(factory, ref this.windowsClause);
            }

            public OraAvWindowClause.Builder GetWindowsClauseBuilder() {
                return GetWindowsClauseBuilder(OraAvWindowClause.Factory);
            }

            public void SetWindowsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAvWindowClause {
                this.windowsClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraAvWindowClause> GetWindowsClauseSlot() {
                return CreateMemberProxy(this, _ => ref _.windowsClause);
            }

            private Member<OraAvWindowClause> windowsClause;


            /// <summary>
            /// With an origin, copies it, so the keyword and parentheses come from the original
            /// node. Without one, OraEmit creates fresh tokens and attaches the builder's comments.
            /// An ArgumentNullException from a missing window clause is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraOverAvWindowClause BuildImpl() {
                if(this.Origin != null) {
                    return this.Origin.Copy(this.windowsClause.GetValue(), CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.OverAvWindowClause(this.windowsClause.GetValue(), this.Comments);
                }
                catch( ArgumentNullException anex ) {
                    throw this.GetMissingMemberException(anex);
                }
            }
        }
    }
}
