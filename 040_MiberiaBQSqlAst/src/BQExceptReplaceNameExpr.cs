/*
 * Defines an immutable syntax-tree node that wraps a single keyword child and reports that
 * keyword's text as its name. Nodes come from validating constructors, from the shared emitter
 * (which Copy and Replace both use), from the serializer reading the one child back, or from the
 * nested Builder, which either copies an existing node or emits a new one. Generic tree code
 * reaches the child through slot 0. A lazily created factory supplies error nodes and builders.
 */
namespace Miberia.BQ.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// A AST type representing an Except Replace Name Expression
    /// </summary>
    public class BQExceptReplaceNameExpr : SqlExprName
    {
        /// <summary>
        /// Except Replace Keyword
        /// </summary>
        public readonly BQExceptReplaceKeyword ExceptReplace;

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "ExceptReplaceNameExpr";

        /// <summary>
        /// Init token
        /// </summary>
        static readonly Nil InitToken = BQLanguageServices.InitToken;

        /// <summary>
        /// Node factory
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Serialization identifier
        /// </summary>
        private const long uniqueKey = 639276723730125845;

        /// <summary>
        /// Returns the keyword kind's text only when the Simple flag is in the format. For example,
        /// a format whose Simple bit is clear returns "", even if other flags are set.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            if (((format & NameFormat.Simple)) == 0)
            {
                return "";
            }
            return ExceptReplace.Kind.ToText();
        }

        /// <summary>
        /// Always yields exactly one entry, the keyword text, with no format check. GetName, by
        /// contrast, can return "".
        /// </summary>
        public override IEnumerable<string> Names
        {
            get
            {
                yield return ExceptReplace.Kind.ToText();
            }
        }

        /// <summary>
        /// Validation runs inside the constructor initializer because a chained call can hold no
        /// statements. MemberValidation either throws before any base constructor runs or returns
        /// true, so the ternary always forwards the original argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQExceptReplaceNameExpr(BQExceptReplaceKeyword exceptReplace)
            : this(MemberValidation(exceptReplace) ? exceptReplace : default(BQExceptReplaceKeyword), 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQExceptReplaceKeyword exceptReplace)
        {
            // The reported parameter name is the field's name, not the constructor argument's.
            if (exceptReplace == null) { throw new System.ArgumentNullException(nameof(ExceptReplace), @"BQExceptReplaceNameExpr must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one with the same first
        /// parameter. It stores the child without a null check, which lets the serializer rebuild
        /// nodes directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQExceptReplaceNameExpr(BQExceptReplaceKeyword exceptReplace, int __filler)
            : base(0)
        {
            // Reading the static field forces the class's static initializer to run, and with it
            // the read of BQLanguageServices.InitToken. The value itself is discarded.
            _ = InitToken;
            this.ExceptReplace = exceptReplace;
        }

        /// <summary>
        /// Validates the child first, then forwards to the location-carrying constructor as a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQExceptReplaceNameExpr(BQExceptReplaceKeyword exceptReplace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(exceptReplace) ? exceptReplace : default(BQExceptReplaceKeyword))
        {
        }

        /// <summary>
        /// Records the location with the error flag false and stores the child without checking it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQExceptReplaceNameExpr(ref LocationInfo locationInfo, BQExceptReplaceKeyword exceptReplace)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.ExceptReplace = exceptReplace;
        }

        /// <summary>
        /// Passes the caller's error flag through and leaves ExceptReplace null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQExceptReplaceNameExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The factory uses this for error nodes built from raw text. ExceptReplace stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQExceptReplaceNameExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Marks the node as an error at the given location. ExceptReplace stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQExceptReplaceNameExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQExceptReplaceNameExpr(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.ExceptReplaceNameExpr;

        /// <summary>
        /// Index 0 yields the keyword, and every other index throws. That matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(ExceptReplace);
            }
            throw new System.ArgumentException(@"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQExceptReplaceNameExpr, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null argument keeps this node's keyword, so Copy() clones the node and Copy(k) swaps
        /// in k. TrackCopy then links the new node to this one through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQExceptReplaceNameExpr Copy(BQExceptReplaceKeyword exceptReplace = default(BQExceptReplaceKeyword), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var newnode = BQEmit.Instance.CreateExceptReplaceNameExpr(exceptReplace ?? (BQExceptReplaceKeyword)this.ExceptReplace);
            this.TrackCopy(newnode, trackerTokenSource); ;;
            return newnode;
        }

        /// <summary>
        /// Rebuilds the node around whatever the replacer context returns for the keyword child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateExceptReplaceNameExpr(ctx.Apply(this.ExceptReplace));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQExceptReplaceNameExpr, Builder>
        {
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Node creation for error nodes
            /// </summary>
            protected override BQExceptReplaceNameExpr CreateErrorNode(ref LocationInfo location) => new BQExceptReplaceNameExpr(ref location);
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Node creation for error nodes
            /// </summary>
            protected override BQExceptReplaceNameExpr CreateErrorNode(Sequence<PlainAtom> text) => new BQExceptReplaceNameExpr(text);
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Builder creation
            /// </summary>
            public override Builder CreateBuilder(BQExceptReplaceNameExpr node) => new Builder(node);
        }

        /// <summary>
        /// Exported for composition-based discovery. It writes the single child and reads it back
        /// in the same order, then uses the non-validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQExceptReplaceNameExpr>
        {
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Serializer key
            /// </summary>
            public override long Key => BQExceptReplaceNameExpr.uniqueKey;
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Serializer's write compound elements
            /// </summary>
            protected override void WriteChildren(BQExceptReplaceNameExpr node, SerializerContext ctx) => ctx.Write(node.ExceptReplace);
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Object construction from the context
            /// </summary>
            protected override BQExceptReplaceNameExpr CreateObject(SerializerContext ctx) => new BQExceptReplaceNameExpr((BQExceptReplaceKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQExceptReplaceNameExpr>
        {
            /// <summary>
            /// Starts null for a fresh builder; otherwise it starts as the origin's keyword.
            /// </summary>
            BQExceptReplaceKeyword exceptReplace;

            public Builder(BQExceptReplaceNameExpr origin = default(BQExceptReplaceNameExpr)) : base(origin) 
            {
                if (origin != null)
                {
                    this.exceptReplace = origin.ExceptReplace;
                }
            }

            /// <summary time='2026-08-12T11:35:11Z'>
            /// Node EXPRESSION for the builder type
            /// </summary>
            public override int TypeId => BQConstants.ExceptReplaceNameExpr;
                        /// <summary time='2026-08-12T11:35:11Z'>
            /// ExceptReplace property
            /// </summary>
            public BQExceptReplaceKeyword ExceptReplace
            {
                get { return exceptReplace; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // accepted and makes the later Copy keep the origin's keyword.
                    if (this.Origin == default(BQExceptReplaceNameExpr) && value == default(BQExceptReplaceKeyword)) { throw new System.ArgumentNullException(nameof(value), @"ExceptReplace value can't be null."); }
                    exceptReplace = value; this.SetModified();
                }
            }
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Creates a new instance for BQExceptReplaceNameExpr
            /// </summary>
            protected override BQExceptReplaceNameExpr BuildImpl()
            {
                // Editing an existing node goes through Copy, so the copy is tracked with this
                // builder's token.
                if (this.Origin != default(BQExceptReplaceNameExpr))
                {
                    return this.Origin.Copy(exceptReplace, this.CopyTrackerToken);
                }
                // A fresh build with no keyword set makes the emitter throw. That exception is
                // turned into the builder's missing-member error.
                try{ return BQEmit.Instance.ExceptReplaceNameExpr(exceptReplace); }    
                catch(System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}    
