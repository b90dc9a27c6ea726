/*
 * Models the SCOPE clause with a GLOBAL, PRIVATE or SHARED keyword as an Oracle specialization of
 * the ANSI SqlTableScope node, holding that one keyword in a single slot. The internal
 * constructors check the keyword and forward to protected constructors that assign it, and Copy
 * and Replace build new nodes through OraEmit. The Builder stores the scope as a TableScopeKeyword
 * enum value instead of a keyword node. It converts from the origin keyword's Kind when it is
 * created, and back into a keyword node through OraEmit.TableScopeKeyword when Copy runs.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using System;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>Represents the ANSI SQL <c>tableScope</c> optional.</summary>
    /// <remarks>Grammar: <c>SCOPE tableScopeKeyword</c></remarks>
    public class OraTableScope : SqlTableScope
    {
        /// <summary>Gets the keyword <c>GLOBAL</c> / <c>PRIVATE</c> / <c>SHARED</c>.</summary>
        public readonly OraTableScopeKeyword Scope;

        /// <summary>The name of this node type.</summary>
        public const string NodeName = "TableScope";

        /// <summary>
        /// MemberValidation throws when scope is null and otherwise returns true, so scope is
        /// always forwarded unchanged.
        /// </summary>
        internal OraTableScope(OraTableScopeKeyword scope)
            : this(MemberValidation(scope) ? scope : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraTableScopeKeyword scope)
        {
            string missing =
                    scope == null ? "Scope" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "OraTableScope must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns Scope without validation; the int only separates this overload, which is the one
        /// the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableScope(OraTableScopeKeyword scope, int __filler)
            : base(0)
        {
            // The value is discarded; the read only touches the static InitToken, as in every
            // instance constructor here.
            _ = InitToken;
            Scope = scope;
        }

        /// <summary>
        /// Validates like the first constructor and also keeps the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableScope(OraTableScopeKeyword scope, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(scope) ? scope : null) { }

        [ExcludeFromCodeCoverage]
        protected OraTableScope(ref LocationInfo locationInfo, OraTableScopeKeyword scope)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Scope = scope;
        }

        /// <summary>
        /// Error-node constructor; Scope stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableScope(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <internaltoBeRevised="never" />
        [ExcludeFromCodeCoverage]
        protected internal OraTableScope(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <internaltoBeRevised="never" />
        [ExcludeFromCodeCoverage]
        protected internal OraTableScope(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a plain atom, leaving Scope null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableScope(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TableScope;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid index and returns the scope keyword; anything else throws,
            // which matches SlotCount of 1.
            if (index == 0)
                return slot.Fill(Scope);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory<OraTableScope, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraTableScope, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTableScope, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override OraTableScope CreateErrorNode(ref LocationInfo location)
            {
                return new OraTableScope(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override OraTableScope CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTableScope(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(OraTableScope node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key identifies this node type among
        /// serializer delegates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTableScope>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraTableScope node, SerializerContext ctx)
            {
                ctx.Write(node.Scope);
            }

            protected override OraTableScope CreateObject(SerializerContext ctx)
            {
                // Reads back the single child that WriteChildren wrote; the filler overload
                // bypasses MemberValidation.
                return new OraTableScope((OraTableScopeKeyword)ctx.Read()!, 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723778694763;

        /// <summary>Creates a node equal to this with the given members substituted.</summary>
        /// <returns>The replacement node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTableScope Copy(TableScopeKeyword? scope = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null scope keeps the existing keyword node. Any value, even the one the node
            // already holds, produces a new keyword node from OraEmit.TableScopeKeyword.
            OraTableScope replacement = OraEmit.Instance.CreateTableScope(scope == null ? this.Scope : OraEmit.Instance.TableScopeKeyword(scope.Value));
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the keyword through the replacer context and builds a new node around the
            // result.
            return OraEmit.Instance.CreateTableScope(ctx.Apply(this.Scope));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Its static constructor copies it from OraLanguageServices.InitToken, so creating the
        /// first node of this type also reaches into OraLanguageServices.
        /// </summary>
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        static OraTableScope()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>Enables creation of type <see cref="OraTableScope"/></summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTableScope>
        {
            /// <summary>
            /// Holds the scope as an enum value; until it is set or seeded from an origin, it is
            /// the enum's default.
            /// </summary>
            private TableScopeKeyword scope;
            public Builder(OraTableScope origin = null)
                :
                base(origin)
            {
                if (origin != null)
                {
                    // Turns the origin's keyword node into the enum value the builder edits by
                    // casting its Kind.
                    this.scope = (TableScopeKeyword)origin.Scope.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TableScope;
                }
            }

            /// <summary>Gets or sets the keyword <c>GLOBAL</c> / <c>PRIVATE</c> / <c>SHARED</c>.</summary>
            public TableScopeKeyword Scope
            {
                get { return this.scope; }
                set
                {
                    // Reads Origin and discards it. There is no null check here because the enum
                    // value cannot be null.
                    _ = Origin;
                    this.scope = value;
                    SetModified();
                }
            }

            protected override OraTableScope BuildImpl()
            {
                if (this.Origin != null)
                {
                    // scope is a non-nullable field, so the value passed to Copy is never null.
                    // Building from an origin therefore always swaps in a new keyword node, even
                    // when Scope was never changed.
                    return this.Origin.Copy(this.scope, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the factory builds the node from the enum value and the
                    // builder's comments; if Scope was never set, the enum's default value is
                    // used.
                    return OraEmit.Instance.TableScope(this.scope, this.Comments);
                }
                catch (ArgumentNullException error)
                {
                    // Turns a null-argument failure from the factory into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(error);
                }
            }
        }
    }
}
